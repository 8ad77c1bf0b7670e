/*
 * Lists character voice pack products in the shop's scroll view, filtered through a drop-down of
 * all, buyable and owned packs. Init loads every voice pack product from GameDB and the player's
 * owned voice goods from inventory. _ChangePart sets the item prefab and shows the drop-down with
 * SelectComboBoxItem as its handler. Each selection clears the filtered list, rebuilds and sorts
 * it with one filter, and passes it to the scroll view. OnRefresh reloads both lists and forces
 * the current filter to run again.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_ShopPart_VoicePack : AcUIL_ShopPart
{
    /// <summary>
    /// Catalogue of all voice pack products; owned goods are matched against it by goods subType.
    /// </summary>
    private List<Product> _voicePackList;
    private List<InvenGoods> _ownVoicePackList;
    /// <summary>
    /// The list that is shown; FilteringAll and FilteringOwn append to it after the clear, while
    /// FilteringBuy replaces it.
    /// </summary>
    private List<Product> _filteredVoicePackList = new List<Product>();

    private readonly List<(AcE_VoicePackFilteringType, string)> comboBoxItemList = new List<(AcE_VoicePackFilteringType, string)>
    {
        { ( AcE_VoicePackFilteringType.ALL, "전체 보기" ) },
        { ( AcE_VoicePackFilteringType.BUY, "구입할 수 있는 보이스팩만 보기" ) },
        { ( AcE_VoicePackFilteringType.OWN, "보유하고 있는 보이스팩만 보기" ) },
    };

    /// <summary>
    /// Last applied filter, null until the first selection.
    /// </summary>
    private System.Enum _selectFilterType;

    public override void _ChangePart()
    {
        base._ChangePart();

        if (_bindScrollView != null)
        {
            _bindScrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_ShopItem"));
        }

        SetComboBox();
    }

    public override bool _OnBack() // UI백키 핸들러
    {
        return false;
    }

    protected override void SetData()
    {
        if (_filteredVoicePackList != null)
        {
            _bindScrollView.SetData(_filteredVoicePackList);
        }
    }

    public override void Init(AcUIScrollView scrollView)
    {
        base.Init(scrollView);
        
        _voicePackList = GameDB.product.FindAllByType(GoodsType.CHARACTER_VOICE);
        _ownVoicePackList = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoodsList(GoodsType.CHARACTER_VOICE);
    }

    private void SetComboBox()
    {
        AcSingleton<AcUIManager>.Instance.p_shopUI.ShowWrapContentCategory(LocalizationDB.Dynamic("GoodsType/Name/CHARACTER_VOICE"),
            comboBoxItemList.ConvertAll(x => new AcUIL_DropDown_Panel.DropDownData
                { type = x.Item1, text = LocalizationDB.Dynamic(x.Item2) }), SelectComboBoxItem);
    }
    
    private void SelectComboBoxItem(System.Enum type, bool isForceSelect)
    {
        if (!(type is AcE_VoicePackFilteringType))
        {
            AcLogger.LogError("[AcUIL_ShopPart_VoicePack.SelectComboBoxItem] type not same.");
            return;
        }
        
        // The same filter is skipped unless forced, as OnRefresh does after reloading.
        if (Equals(_selectFilterType, type) && !isForceSelect) return;
        
        _selectFilterType = type;
        
        _filteredVoicePackList?.Clear();
        
        switch (type)
        {
            case AcE_VoicePackFilteringType.ALL:
                FilteringAll();
                break;
            case AcE_VoicePackFilteringType.BUY:
                FilteringBuy();
                break;
            case AcE_VoicePackFilteringType.OWN:
                FilteringOwn();
                break;
        }
        
        SetData();
    }

    private void FilteringAll()
    {
        _filteredVoicePackList.AddRange(_voicePackList);
        // Unowned packs come first, then gem-priced packs before other purchase methods. Next come
        // packs of owned characters, then ascending skin code. Example: two unowned gem packs
        // whose characters are both owned are ordered by skin code, so 101 comes before 205.
        _filteredVoicePackList.Sort((x, y) =>
        {
            // 보유 여부
            int compareValue = (_ownVoicePackList.Exists(match => match.subType == x.goods.subType) ? 1 : 0).CompareTo(_ownVoicePackList.Exists(match => match.subType == y.goods.subType) ? 1 : 0);
                
            // 재화 타입
            compareValue = compareValue == 0 ? (x.purchaseMethod == PurchaseMethod.GEM ? 0 : 1).CompareTo(y.purchaseMethod == PurchaseMethod.GEM ? 0 : 1) : compareValue;
            
            // 캐릭터 소유 여부
            CharacterVoiceType voiceType = GameDB.product.FindCharacterVoice(x.goods.subType);
            CharacterVoiceType targetVoiceType = GameDB.product.FindCharacterVoice(y.goods.subType);
            // Each pack is tied to a character through the skin code of its voice type.
            CharacterClassData classData = GameDB.character.FindClassDataBySkinType(voiceType.p_skinCode);
            CharacterClassData targetClassData = GameDB.character.FindClassDataBySkinType(targetVoiceType.p_skinCode);
            compareValue = compareValue == 0 ? (AcSingleton<AcProductManager>.Instance.IsOwnCharacter(classData.characterNum) ? 0 : 1).CompareTo(AcSingleton<AcProductManager>.Instance.IsOwnCharacter(targetClassData.characterNum) ? 0 : 1) : compareValue;
                
            // 보이스 타입
            compareValue = compareValue != 0 ? compareValue : voiceType.p_skinCode.CompareTo(targetVoiceType.p_skinCode);

            return compareValue;
        });
    }

    private void FilteringBuy()
    {
        // Buyable means the character is owned, the pack is sold for gems and the player holds no
        // goods with the same subType.
        _filteredVoicePackList = _voicePackList.FindAll(voice =>
        {
            CharacterVoiceType voiceType = GameDB.product.FindCharacterVoice(voice.goods.subType);
            CharacterClassData data = GameDB.character.FindClassDataBySkinType(voiceType.p_skinCode);
            return AcSingleton<AcProductManager>.Instance.IsOwnCharacter(data.characterNum) &&
                   voice.purchaseMethod == PurchaseMethod.GEM &&
                   !_ownVoicePackList.Exists(x => x.subType == voice.goods.subType);
        });
        _filteredVoicePackList.Sort(VoicePackDefaultSortRule);
    }

    private void FilteringOwn()
    {
        // Owned goods are mapped back to products by goods type and subType; goods without a
        // product entry are left out.
        _ownVoicePackList.ForEach((goods) =>
        {
            Product product = GameDB.product.FindType(goods.goodsType, goods.subType);
            
            if (product != null)
            {
                _filteredVoicePackList.Add(product);
            }
        });
        _filteredVoicePackList.Sort(VoicePackDefaultSortRule);
    }

    private int VoicePackDefaultSortRule(Product x, Product y)
    {
        // compareValue starts at zero, so only the skin codes of the two voice types decide the
        // order.
        var compareValue = 0;

        CharacterVoiceType xVoiceType = GameDB.product.FindCharacterVoice(x.goods.subType);
        CharacterVoiceType yVoiceType = GameDB.product.FindCharacterVoice(y.goods.subType);

        compareValue = compareValue != 0 ? compareValue : xVoiceType.p_skinCode.CompareTo(yVoiceType.p_skinCode);
        return compareValue;
    }

    protected override void OnRefresh()
    {
        base.OnRefresh();

        // Reloaded here because Init loads these lists only once.
        _voicePackList = GameDB.product.FindAllByType(GoodsType.CHARACTER_VOICE);
        _ownVoicePackList = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoodsList(GoodsType.CHARACTER_VOICE);
        // Forced so the current filter reruns on the new data even though it is unchanged. If no
        // filter was ever chosen, the null type fails the type check and an error is logged.
        SelectComboBoxItem(_selectFilterType, true);
    }
}
