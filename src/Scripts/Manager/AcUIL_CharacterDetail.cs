/*
 * Shows the selected character's stats and skins, with a purchase button. SelectCharacter stores
 * the class data, picks the skin that starts selected and clears any pending skin purchase, then
 * can redraw a frame later. SelectCharacterSkin updates the selection and the pending purchase.
 * GetPurchaseProduct uses the owned-character list and that pending skin to choose what the button
 * sells, and the button hides when it finds nothing. After a purchase, products, skins and
 * characters are requested in turn and the screen is redrawn.
 */
using System.Collections;
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 캐릭터 상세 화면. 고른 캐릭터의 스탯과 스킨 목록을 보여준다.
/// </summary>
public class AcUIL_CharacterDetail : AcUIScene
{
    private AcUIL_CharacterDetail_Stat _stat;
    private AcUIL_CharacterDetail_Skin _skin;
    private AcUIL_Share _share;
    private GameObject _purchaseBtn;

    public AcUIL_CharacterDetail_Skin p_characterDetailSkin { get { return _skin; } }
    /// <summary>
    /// This is the player info's own list, so UpdateSelectedCharacter writes straight into it.
    /// </summary>
    public List<Character> p_characters { get { return AcSingleton<AcPlayerInfo>.Instance.p_characters; } }
    public CharacterClassData p_selectedCharacterClassData { get; private set; }

    public override void _Awake()
    {
        AcGameObject.FindComponent(gameObject, "Stat", ref _stat);
        AcGameObject.FindComponent(gameObject, "Skin", ref _skin);
        // 고른 스킨 자랑하기: 화면 안의 공유 창을 연다.
        AcGameObject.FindComponent(gameObject, "UIL_Share", ref _share);
        _share.gameObject.SetActive(false);
        AcUIButton.EventClick(gameObject, "Button_Boast", () => _share.Show());
        // 구매: 고른 캐릭터나 보유하지 않은 스킨의 상품을 구매 팝업으로 연다.
        _purchaseBtn = AcUIButton.EventClick(gameObject, "Button_Purchase", OnClick_Btn_Purchase);
        _purchaseBtn.SetActive(false);
    }

    public override bool _OnBack()
    {
        // Back is taken only while the share window is open; otherwise returning false leaves back
        // to the caller.
        if (!_share.gameObject.activeSelf)
            return false;
        _share._OnBack();
        return true;
    }

    /// <summary>
    /// 캐릭터를 고른다. isUpdateUI 면 스탯과 스킨을 다시 그리고, isEnterSkin 이면 입장 캐릭터의 스킨을 고른다.
    /// </summary>
    public void SelectCharacter(int characterClass, bool isUpdateUI, bool isEnterSkin = false)
    {
        SetSelectedCharacterClassData(characterClass);
        Character character = p_characters.Find(x => x.characterClass == characterClass);
        // The starting skin is the owned character's active skin, or the class default when it is
        // not owned. With isEnterSkin and a matching entry character, that character's active skin
        // wins.
        int skinType = character != null ? character.activeCharacterSkinType : p_selectedCharacterClassData.defaultSkinCode;
        if (isEnterSkin && AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.characterClass == characterClass)
            skinType = AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.activeCharacterSkinType;
        _skin.p_entrySkinType = skinType;
        _skin.p_selectedSkinType = skinType;
        // Zero marks no pending skin purchase, which GetPurchaseProduct reads as nothing to sell
        // for an owned character.
        _skin.p_purchaseSkinType = 0;

        if (isUpdateUI)
            StartCoroutine(UpdateUI(character, characterClass));
    }

    // 스탯 항목과 스킨 목록은 화면이 처음 열린 다음 프레임(Start)에 만들어진다.
    private IEnumerator UpdateUI(Character character, int characterClass)
    {
        yield return null;
        _stat.SetData(p_selectedCharacterClassData);
        _stat.UpdateSkinName();
        if (character != null && character.characterPurchaseType == CharacterPurchaseType.TRIAL)
            _stat.UpdateData_FreeTrial();
        else if (IsHaveCharacterForSelectedCharacter())
            _stat.UpdateData_Promotion();
        // Only skins whose skin data belongs to this class are passed, taken from every product
        // skin.
        _skin.SetData(character, AcSingleton<AcProductManager>.Instance.GetAllSkinList.FindAll(x => GameDB.character.FindSkinData(x.characterSkinType).p_characterClass == characterClass));
        _purchaseBtn.SetActive(GetPurchaseProduct() != null);
    }

    // 살 상품: 고른 캐릭터를 보유하지 않았으면 그 캐릭터(보석, 골드 순), 보유했으면 고른 미보유 스킨.
    private Product GetPurchaseProduct()
    {
        int characterClass = p_selectedCharacterClassData.characterNum;
        Character character = p_characters.Find(x => x.characterClass == characterClass);
        // Only PURCHASED and FREE count as owned here. A missing entry, or any other type such as
        // TRIAL or NONE, sells the character, preferring the gem product and falling back to gold.
        if (character == null || (character.characterPurchaseType != CharacterPurchaseType.PURCHASED && character.characterPurchaseType != CharacterPurchaseType.FREE))
            return GameDB.product.FindCharacter(characterClass, PurchaseMethod.GEM) ?? GameDB.product.FindCharacter(characterClass, PurchaseMethod.GOLD);
        return _skin.p_purchaseSkinType != 0 ? GameDB.product.FindCharacterSkin(_skin.p_purchaseSkinType) : null;
    }

    private void OnClick_Btn_Purchase()
    {
        // The class is read now, so the redraw after the purchase targets this character even if
        // the selection changes meanwhile.
        int characterClass = p_selectedCharacterClassData.characterNum;
        // 산 다음 보유 캐릭터와 스킨을 다시 받아 화면을 다시 그린다.
        AcSingleton<AcUIPopupManager>.Instance.p_purchase.SetData(new AcUIL_Purchase_Popup.PopupData
        {
            product = GetPurchaseProduct(),
            purchasedCallback = res => AcSingleton<AcProductManager>.Instance.UpdateAllProduct(all => CharacterApi.RequestAllCharacterSkinList(skins => SetDataRequestCharacters(characterClass)))
        });
    }

    public void SelectCharacterSkin(int skinType)
    {
        if (_skin.p_selectedSkinType == skinType)
            return;
        _skin.p_selectedSkinType = skinType;
        CharacterSkin skin = _skin.p_characterSkins.Find(x => x.characterSkinType == skinType);
        // A skin becomes the pending purchase only if it is listed, not owned and not the default
        // skin. For example, picking an owned skin resets it to 0 and, for an owned character,
        // hides the button.
        _skin.p_purchaseSkinType = skin != null && !skin.owned && !GameDB.character.IsDefaultSkin(skinType) ? skinType : 0;
        _skin.UpdateSkins(skinType);
        _stat.UpdateSkinName();
        _purchaseBtn.SetActive(GetPurchaseProduct() != null);
    }

    public void SetSelectedCharacterClassData(int characterClass)
    {
        p_selectedCharacterClassData = GameDB.character.Find(characterClass);
    }

    public void SetDataRequestCharacters(int characterClass)
    {
        // Once the character list request answers, the character is reselected with a redraw;
        // isEnterSkin stays false, so the character's own active skin is shown.
        CharacterApi.RequestAllCharacterList(res => SelectCharacter(characterClass, true));
    }

    public void UpdateSelectedCharacter(Character character)
    {
        int index = p_characters.FindIndex(x => x.characterClass == character.characterClass);
        // A character that is not in the list is not added, but the reselect and redraw still run.
        if (index >= 0)
            p_characters[index] = character;
        SelectCharacter(character.characterClass, true);
    }

    public bool IsHaveCharacterForSelectedCharacter()
    {
        // Any entry other than NONE counts here, including TRIAL, unlike the ownership check in
        // GetPurchaseProduct.
        return p_characters.Exists(x => x.characterClass == p_selectedCharacterClassData.characterNum && x.characterPurchaseType != CharacterPurchaseType.NONE);
    }

    public CharacterStatus GetEnterCharacterStatus(int characterClass)
    {
        return p_characters.Find(x => x.characterClass == characterClass).characterStatus;
    }
}
