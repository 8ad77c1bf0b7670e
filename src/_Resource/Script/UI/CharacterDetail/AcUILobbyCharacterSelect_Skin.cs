/*
 * Builds the skin list for the character detail screen. SetData sorts the given skins by skin type
 * and turns each one into an item SkinData with a status or price label, an ownership flag and a
 * Live2D flag. It then hands that list to a scroll view whose item prefab is assigned in Start.
 * UpdateSkins records which skin type to mark as clicked and re-runs SetData with the stored skins
 * and the character matching the detail screen's selected class.
 */
using System;
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_CharacterDetail_Skin : MonoBehaviour
{
    #region Properties

    /// <summary>
    /// Returns the list last passed to SetData, which is the same instance SetData sorted in place.
    /// </summary>
    public List<CharacterSkin> p_characterSkins
    {
        get { return _characterSkins; }
    }

    public int p_selectedSkinType { get; set; }
    public int p_entrySkinType { get; set; }
    public int p_purchaseSkinType { get; set; }

    #endregion
    
    #region Member Variables

    AcUIScrollView _scrollView;
    public List<CharacterSkin> _characterSkins;
    /// <summary>
    /// Skin type whose item gets isClicked on the next SetData; only UpdateSkins sets it, so it is
    /// zero until then.
    /// </summary>
    int _needClickedSkinType;

    #endregion
    
    #region MonoBehaviour & Initialize

    void Awake()
    {
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Title", "스킨", true);
        // The scroll view is found here and gets its item prefab in Start, so both must have run
        // before SetData fills it.
        AcGameObject.FindComponent(gameObject, "ScrollView", ref _scrollView, false);
    }

    void Start()
    {
        _scrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_CharacterDetail_Item"));
    }

    #endregion

    #region CreateUI_Functions

    /// <summary>
    /// Rebuilds every item from scratch, and returns without touching the view when character is
    /// null. The character's purchase type only changes the label of the entry skin.
    /// </summary>
    public void SetData(Character character, List<CharacterSkin> characterSkins)
    {
        if(character == null)
        {
            AcLogger.LogError("[AcUIL_CharacterDetail_Skin.SetData] character is null");
            return;
        }

        _characterSkins = characterSkins;
        // Sorting in place also reorders the caller's list, so both lists end up in ascending
        // skin-type order.
        if(_characterSkins.Count > 1)
            _characterSkins.Sort((x, y) => x.characterSkinType.CompareTo(y.characterSkinType));
        
        List<AcUIL_CharacterDetail_Item.SkinData> skinDataList = new List<AcUIL_CharacterDetail_Item.SkinData>();
        foreach(CharacterSkin characterSkin in _characterSkins)
        {
            AcUIL_CharacterDetail_Item.SkinData skinData = new AcUIL_CharacterDetail_Item.SkinData();
            skinData.skinType = (int)characterSkin.characterSkinType;
            // 현재 사용중인 스킨일때
            if(characterSkin.characterSkinType == p_entrySkinType)
            {    
                // The entry skin is always marked owned for display, even when the character is
                // neither purchased nor free; only its label differs.
                skinData.price = character.characterPurchaseType == CharacterPurchaseType.PURCHASED || character.characterPurchaseType == CharacterPurchaseType.FREE ? LocalizationDB.Dynamic("사용중") : LocalizationDB.Dynamic("미보유");
                skinData.isHaveLive2D = characterSkin.activeLive2D;
                skinData.isOwn = true;
            }
            // 보유한 스킨일때
            else if(GameDB.character.IsDefaultSkin(characterSkin.characterSkinType) ||
                    characterSkin.owned ||
                    ((characterSkin.skinEnableType == SkinEnableType.EXPERIENCE) && CheckExperianceSkin(characterSkin)))
            {
                // Reached for a default skin, a skin flagged owned, or an experience skin whose
                // enableDtm is still in the future.
                skinData.price = LocalizationDB.Dynamic("보유중");
                skinData.isHaveLive2D = characterSkin.activeLive2D;
                skinData.isOwn = true;
            }
            // 보유하지 않은 스킨일때
            else
            {
                // Only unowned skins look up a product. GEM products get a price icon and a
                // numeric price, and every other purchase method gets a fixed label.
                Product skinProduct = GameDB.product.FindCharacterSkin(characterSkin.characterSkinType);
                // 코인으로 구입하는 상품
                if(skinProduct.purchaseMethod == PurchaseMethod.GEM)
                {
                    skinData.priceIconSpriteName = skinProduct.purchaseMethod.GetSpriteName();
                    
                    // With a promotion, originPrice keeps the list price and price shows the sale
                    // price. For example, a price of 1000 with a sale price of 800 gives
                    // originPrice "1000" and price "800".
                    if(AcSingleton<AcProductManager>.Instance.IsExistPromotion(skinProduct.productId))
                    {
                        Promotion promotion = AcSingleton<AcProductManager>.Instance.GetPromotion(skinProduct.productId);
                        skinData.discountPercent = promotion.discountPercent;
                        skinData.originPrice = skinProduct.price.ToString();
                        skinData.price = promotion.getSalePrice(skinProduct).ToString();
                    }
                    else
                    {
                        skinData.price = skinProduct.price.ToString();
                    }
                    
                    // For unowned GEM skins, Live2D availability comes from the game database
                    // rather than from the skin's activeLive2D flag.
                    skinData.isHaveLive2D = GameDB.character.ExistLive2D(characterSkin.characterSkinType);
                }
                // 이벤트 구입 or 코인 이외의 재화로 구입해야 하는 상품(보석X)
                else
                {
                    skinData.price = LocalizationDB.Dynamic("한정 스킨");
                    skinData.isHaveLive2D = characterSkin.activeLive2D;
                }

                skinData.isOwn = false;
            }

            if(skinData.skinType == _needClickedSkinType)
                skinData.isClicked = true;
            
            skinDataList.Add(skinData);
        }
        
        _scrollView.SetData(skinDataList, false);
    }
    
    /// <summary>
    /// True only while enableDtm is later than the current local time; equal times count as
    /// expired.
    /// </summary>
    public bool CheckExperianceSkin(CharacterSkin skin)
    {
        return new TimeSpan(skin.enableDtm.Ticks - DateTime.Now.Ticks).Ticks > 0;
    }

    /// <summary>
    /// True when every experience skin in the stored list is still active, including when there are
    /// none. It stops at the first expired skin and needs SetData to have stored a list first.
    /// </summary>
    public bool CheckAllExperianceSkin()
    {
        List<CharacterSkin> experienceSkins = _characterSkins.FindAll(x => x.skinEnableType == SkinEnableType.EXPERIENCE);
        foreach(var skin in experienceSkins)
        {
            if(CheckExperianceSkin(skin) == false)
                return false;
        }

        return true;
    }

    #endregion
    
    #region Skin Related Functions

    /// <summary>
    /// Reuses the last list given to SetData, and finds the character in the detail UI's list by
    /// the selected class number.
    /// </summary>
    public void UpdateSkins(int skinType)
    {
        _needClickedSkinType = skinType;
        SetData(AcSingleton<AcUIManager>.Instance.p_characterDetailUI.p_characters.Find(x => x.characterClass == AcSingleton<AcUIManager>.Instance.p_characterDetailUI.p_selectedCharacterClassData.characterNum), p_characterSkins);
    }

    #endregion
}
