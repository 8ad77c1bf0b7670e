/*
 * Shows the shop's gem-purchasable character skins in a scroll view, filtered through a drop-down
 * with four choices. _ChangePart caches every skin whose product is bought with gems, then asks
 * the shop UI to show the drop-down with SelectComboBoxItem as its handler. Each selection clears
 * _filteredSkinList, runs one filter that fills or replaces that list and sorts it, then passes
 * the result to the scroll view through SetData. OnRefresh requests the skin list from the server
 * and, once it returns, shows every non-default skin.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_ShopPart_Skin : AcUIL_ShopPart
{
    private UIGrid _uiGrid;
    
    /// <summary>
    /// Source for the ALL and BUY filters; it is rebuilt on each _ChangePart from the product
    /// manager's full skin list.
    /// </summary>
    private List<CharacterSkin> _cacheAllGemSkinList = new List<CharacterSkin>();
    private List<CharacterSkin> _filteredSkinList = new List<CharacterSkin>();

    private enum AcE_SkinFilteringType
    {
        /// <summary>
        /// NONE is the default value and has no drop-down entry, so no filter branch handles it.
        /// </summary>
        NONE = default,
        ALL,
        BUY,
        OWN,
        SALE,
    }

    /// <summary>
    /// Each entry pairs a filter with a text key that goes through LocalizationDB.Dynamic before
    /// display.
    /// </summary>
    private readonly List<(AcE_SkinFilteringType, string)> comboBoxItemList = new List<(AcE_SkinFilteringType, string)>
    {
        { ( AcE_SkinFilteringType.ALL, "전체 보기" ) },
        { ( AcE_SkinFilteringType.BUY, "구입할 수 있는 스킨만 보기" ) },
        { ( AcE_SkinFilteringType.OWN, "보유하고 있는 스킨만 보기" ) },
        { ( AcE_SkinFilteringType.SALE, "세일하고 있는 스킨만 보기" ) },
    };

    /// <summary>
    /// Last applied filter; it is null until the first selection and is compared so the same filter
    /// is not rerun.
    /// </summary>
    private System.Enum _selectFilterType;

    public override void Init(AcUIScrollView scrollView)
    {
        base.Init(scrollView);
        
        _bindScrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_ShopItem"));
    }

    public override void _ChangePart()
    {
        // 젬 구매 스킨 리스트 캐싱
        _cacheAllGemSkinList = AcSingleton<AcProductManager>.Instance.GetAllSkinList.FindAll(skin =>
            GameDB.product.FindCharacterSkin(skin.characterSkinType).purchaseMethod == PurchaseMethod.GEM);

        base._ChangePart();

        SetComboBox();
    }

    public override bool _OnBack() // UI백키 핸들러
    {
        return false;
    }

    protected override void SetData()
    {
        if (_filteredSkinList != null)
        {
            _bindScrollView.SetData(_filteredSkinList);
        }
    }

    private void SetComboBox()
    {
        AcSingleton<AcUIManager>.Instance.p_shopUI.ShowWrapContentCategory(LocalizationDB.Dynamic("스킨"),
            comboBoxItemList.ConvertAll(x => new AcUIL_DropDown_Panel.DropDownData
                { type = x.Item1, text = LocalizationDB.Dynamic(x.Item2) }), SelectComboBoxItem);
    }

    private void SelectComboBoxItem(System.Enum type, bool isForceSelect)
    {
        if (!(type is AcE_SkinFilteringType))
        {
            AcLogger.LogError("[AcUIL_ShopPart_Skin.SelectComboBoxItem] type not same.");
            return;
        }
        
        // Choosing the active filter again does nothing unless the caller forces it.
        if (Equals(_selectFilterType, type) && !isForceSelect) return;
        
        _selectFilterType = type;

        // Cleared here because FilteringAll appends to the existing list; the other filters
        // replace it with a new list.
        _filteredSkinList?.Clear();
        
        switch (type)
        {
            case AcE_SkinFilteringType.ALL:
                FilteringAll();
                break;
            case AcE_SkinFilteringType.BUY:
                FilteringBuy();
                break;
            case AcE_SkinFilteringType.OWN:
                FilteringOwn();
                break;
            case AcE_SkinFilteringType.SALE:
                FilteringSale();
                break;
        }
        
        SetData();
    }

    private void FilteringAll()
    {
        _filteredSkinList.AddRange(_cacheAllGemSkinList);
        // Skins of owned characters come first, then unowned skins before owned ones. Next come
        // skins whose parent skin is owned or absent (parentSkin 0), then ascending skin type.
        // Example: of two unowned skins of an owned character, the one whose parent skin is not
        // owned sorts last.
        _filteredSkinList.Sort((x, y) =>
        {
            // 캐릭터 소유 여부
            int compareValue = (AcSingleton<AcProductManager>.Instance.IsOwnCharacter(x.characterClass) ? 0 : 1)
                .CompareTo(AcSingleton<AcProductManager>.Instance.IsOwnCharacter(y.characterClass) ? 0 : 1);
                
            // 스킨 소유 여부
            compareValue = compareValue == 0 ? (x.owned ? 1 : 0).CompareTo(y.owned ? 1 : 0) : compareValue;
            
            // 상위 스킨 보유 여부
            int hasNotOrderValue1 = x.parentSkin == 0 ||
                                    AcSingleton<AcProductManager>.Instance.GetOwnSkinList.Exists(z =>
                                        z.characterSkinType == x.parentSkin)
                ? 0
                : 1;
            int hasNotOrderValue2 = y.parentSkin == 0 ||
                                    AcSingleton<AcProductManager>.Instance.GetOwnSkinList.Exists(z =>
                                        z.characterSkinType == y.parentSkin)
                ? 0
                : 1;
            compareValue = compareValue == 0 ? hasNotOrderValue1.CompareTo(hasNotOrderValue2) : compareValue;
                
            // 스킨 타입
            compareValue = compareValue != 0 ? compareValue : x.characterSkinType.CompareTo(y.characterSkinType);

            return compareValue;
        });
    }

    private void FilteringBuy()
    {
        // Keeps skins the player can buy now: the character is owned, the skin is not, and any
        // parent skin (p_parentSkin not 0) is already owned.
        _filteredSkinList = _cacheAllGemSkinList.FindAll(skin =>
        {
            if (AcSingleton<AcProductManager>.Instance.IsOwnCharacter(skin.characterClass) && !skin.owned)
            {
                var skinData = GameDB.character.FindSkinData(skin.characterSkinType);

                if (skinData.p_parentSkin != 0)
                {
                    if (!AcSingleton<AcProductManager>.Instance.GetOwnSkinList.Exists(x =>
                            x.characterSkinType == skinData.p_parentSkin))
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        });
        _filteredSkinList.Sort(SkinDefaultSortRule);
    }

    private void FilteringOwn()
    {
        // Drawn from owned skins instead of the gem cache, keeping non-default skins of Uncommon
        // grade only.
        _filteredSkinList = AcSingleton<AcProductManager>.Instance.GetOwnSkinList.FindAll(d =>
        {
            var data = GameDB.character.FindSkinData(d.characterSkinType);
            return !data.p_defaultSkin && data.p_grade == CharacterSkinData.AcE_GRADE.Uncommon;
        });
        _filteredSkinList.Sort(SkinDefaultSortRule);
    }

    private void FilteringSale()
    {
        // Checks every skin from the product manager, not only the gem cache, and keeps those
        // whose product has a promotion.
        _filteredSkinList = AcSingleton<AcProductManager>.Instance.GetAllSkinList.FindAll(skin =>
            AcSingleton<AcProductManager>.Instance.GetPromotion(GameDB.product
                .FindCharacterSkin(skin.characterSkinType).productId) != null);
        _filteredSkinList.Sort(SkinDefaultSortRule);
    }

    /// <summary>
    /// compareValue starts at zero, so only the skin type comparison decides; e.g. types 3 and 7
    /// give -1.
    /// </summary>
    private int SkinDefaultSortRule(CharacterSkin x, CharacterSkin y)
    {
        var compareValue = 0;
        compareValue = compareValue != 0 ? compareValue : x.characterSkinType.CompareTo(y.characterSkinType);
        return compareValue;
    }

    protected override void OnRefresh()
    {
        base.OnRefresh();
        
        // The callback shows all non-default skins from the reloaded list whatever filter is
        // selected, without sorting them.
        CharacterApi.RequestAllCharacterSkinList(result =>
        {
            _filteredSkinList = AcSingleton<AcProductManager>.Instance.GetAllSkinList.FindAll(x => !GameDB.character.IsDefaultSkin(x.characterSkinType));
            SetData();
        });
    }
}
