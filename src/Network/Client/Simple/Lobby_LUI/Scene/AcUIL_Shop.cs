/*
 * Drives the lobby shop scene: a row of tab buttons, six shop parts, and two scroll view areas,
 * one shown at a time. _Awake finds the anchors, scroll views, title bar and each part; _Start
 * must follow it, wiring every tab from _tabInfoList and giving each part the scroll view it lives
 * in. A tab click marks the tab, asks the UI manager to switch the shop scene to that part and
 * swaps the visible scroll area, and _ChangeScene does the same marking and swapping when the part
 * changes without a click. CategoryTypeExtension supplies localized headings for shop categories.
 */
using System.Collections.Generic;
using UnityEngine;
using BlackSurvival.Model;

public class AcUIL_Shop : AcUIScene
{
    /// <summary>
    /// Maps each shop part to the name of its tab button object and the localization key for its
    /// label; _Start creates one tab per entry and _ChangeScene ignores any part not listed here.
    /// </summary>
    private readonly Dictionary<AcE_UI_PART, (string tabName, string localizedKey)> _tabInfoList = new Dictionary<AcE_UI_PART, (string, string)>()
    {
        {AcE_UI_PART.L_Shop_Recommend, ("BTN_Recommend", "추천")},
        {AcE_UI_PART.L_Shop_IAP, ("BTN_IAP", "금화&보석")},
        {AcE_UI_PART.L_Shop_Item, ("BTN_Item", "아이템")},
        {AcE_UI_PART.L_Shop_Skin, ("BTN_Skin", "스킨")},
        {AcE_UI_PART.L_Shop_VoicePack, ("BTN_VoicePack", "GoodsType/Name/CHARACTER_VOICE")},
        {AcE_UI_PART.L_Shop_Potential, ("BTN_Potential", "잠재력")}
    };

    private GameObject _tabelScrollViewAnchorObj;
    private AcUIScrollView _tableScrollView;
    private GameObject _wrapScrollViewAnchorObj;
    private AcUIScrollView _wrapScrollView;

    private GameObject _wrapScrollTitle;
    private UILabel _wrapScrollTitleLabel;
    private AcUIL_SimpleComboBox _shopComboBox;
    
    private UIGrid _tabGrid;
    
    public AcUIL_ShopPart_Recommend p_partRecommend { get; private set; }
    public AcUIL_ShopPart_IAP p_partIAP { get; private set; }
    public AcUIL_ShopPart_Item p_partItem { get; private set; }
    public AcUIL_ShopPart_Skin p_partSkin { get; private set; }
    public AcUIL_ShopPart_VoicePack p_partVoicePack { get; private set; }
    public AcUIL_ShopPart_Potential p_partPotential { get; private set; }

    public override void _Awake()
    {
        _tabelScrollViewAnchorObj = AcGameObject.FindChild(gameObject, "TableScrollViewAnchor");
        AcGameObject.FindComponent(_tabelScrollViewAnchorObj, "ScrollView", ref _tableScrollView);
        _wrapScrollViewAnchorObj = AcGameObject.FindChild(gameObject, "WrapScrollViewAnchor");
        AcGameObject.FindComponent(_wrapScrollViewAnchorObj, "ScrollView", ref _wrapScrollView);

        _wrapScrollTitle = AcGameObject.FindChild(_wrapScrollViewAnchorObj, "WrapScrollViewTitle");
        AcGameObject.FindComponent(_wrapScrollTitle, "Label_Title", ref _wrapScrollTitleLabel);
        AcGameObject.FindComponent(_wrapScrollTitle, "DropDownBox", ref _shopComboBox);

        AcGameObject.FindComponent(gameObject, "Grid_Tab", ref _tabGrid, true);
        
        // Each part is looked up by its child object name together with its part value.
        p_partRecommend = FindPart<AcUIL_ShopPart_Recommend>(AcE_UI_PART.L_Shop_Recommend, "Part_Recommend");
        p_partIAP = FindPart<AcUIL_ShopPart_IAP>(AcE_UI_PART.L_Shop_IAP, "Part_IAP");
        p_partItem = FindPart<AcUIL_ShopPart_Item>(AcE_UI_PART.L_Shop_Item, "Part_Item");
        p_partSkin = FindPart<AcUIL_ShopPart_Skin>(AcE_UI_PART.L_Shop_Skin, "Part_Skin");
        p_partVoicePack = FindPart<AcUIL_ShopPart_VoicePack>(AcE_UI_PART.L_Shop_VoicePack, "Part_VoicePack");
        p_partPotential = FindPart<AcUIL_ShopPart_Potential>(AcE_UI_PART.L_Shop_Potential, "Part_Potential");
    }

    public override void _Start()
    {
        _shopComboBox.Init();
        
        foreach (var tab in _tabInfoList)
        {
            // The foreach variable is a fresh copy per iteration, so each click handler keeps its
            // own tab's part and button name. The selected and unselected labels get the same
            // localized text.
            var buttonObj = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Shop, gameObject, tab.Value.tabName, () => OnClickTabButton(tab.Key, tab.Value.tabName));
            AcSingleton<AcUIManager>.Instance.SetUILabel(buttonObj, "Label_Selected", tab.Value.localizedKey);
            AcSingleton<AcUIManager>.Instance.SetUILabel(buttonObj, "Label_UnSelected", tab.Value.localizedKey);
        }
        
        // Skin and voice pack use the wrap scroll view and the other parts use the table scroll
        // view, matching the area ShowScrollViewAnchor makes visible for each part.
        p_partRecommend.Init(_tableScrollView);
        p_partIAP.Init(_tableScrollView);
        p_partItem.Init(_tableScrollView);
        p_partSkin.Init(_wrapScrollView);
        p_partVoicePack.Init(_wrapScrollView);
        p_partPotential.Init(_tableScrollView);
        
        _tabGrid.Reposition();
    }

    public override void _ChangeScene(AcE_UI_PART partType)
    {
        if (_tabInfoList.ContainsKey(partType) == false)
        {
            return;
        }

        // Keeps the tab highlight and visible scroll area in step when the part changes without a
        // tab click.
        AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Shop, _tabInfoList[partType].tabName);
        ShowScrollViewAnchor(partType);
    }

    public override void _CloseScene()
    {
    }

    public override bool _OnBack()
    {
        return false;
    }

    /// <summary>
    /// Shows the wrap area's heading with the given category name and fills the combo box with the
    /// given drop-down entries, passing callback on to it. Each step is skipped if its widget was
    /// not found.
    /// </summary>
    public void ShowWrapContentCategory(string categoryName, List<AcUIL_DropDown_Panel.DropDownData> dataList, 
        System.Action<System.Enum, bool> callback = null)
    {
        if (_wrapScrollTitle != null)
        {
            _wrapScrollTitle.SetActive(true);
            _wrapScrollTitleLabel.text = categoryName;
        }

        if (_shopComboBox != null)
        {
            _shopComboBox.SetData(dataList, callback);    
        }
    }

    /// <summary>
    /// Only one of the two areas is active at a time; a part outside both case lists leaves both as
    /// they are.
    /// </summary>
    private void ShowScrollViewAnchor(AcE_UI_PART partType)
    {
        switch (partType)
        {
            case AcE_UI_PART.L_Shop_Recommend:
            case AcE_UI_PART.L_Shop_IAP:
            case AcE_UI_PART.L_Shop_Item:
            case AcE_UI_PART.L_Shop_Potential:
                _tabelScrollViewAnchorObj.SetActive(true);
                _wrapScrollViewAnchorObj.SetActive(false);
                break;
            case AcE_UI_PART.L_Shop_Skin:
            case AcE_UI_PART.L_Shop_VoicePack:
                _tabelScrollViewAnchorObj.SetActive(false);
                _wrapScrollViewAnchorObj.SetActive(true);
                break;
        }
    }
    
    /// <summary>
    /// Highlights the clicked tab, then has the UI manager switch the shop scene to that part and
    /// shows the scroll area that part uses.
    /// </summary>
    private void OnClickTabButton(AcE_UI_PART partType, string tabName)
    {
        AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Shop, tabName);
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Shop, partType);
        ShowScrollViewAnchor(partType);
    }
}

public static class CategoryTypeExtension
{
    /// <summary>
    /// Gives the localized heading for a category; NONE, BANNER and any value not listed yield an
    /// empty string, so the banner category has no heading.
    /// </summary>
    public static string GetCategoryName(this AcE_CATEGORY_TYPE categoryType)
    {
        return categoryType switch
        {
            AcE_CATEGORY_TYPE.NONE or AcE_CATEGORY_TYPE.BANNER => string.Empty,
            AcE_CATEGORY_TYPE.DAILY => LocalizationDB.Dynamic("일일 특가"),
            AcE_CATEGORY_TYPE.SPECIAL => LocalizationDB.Dynamic("기간 특별 상품"),
            AcE_CATEGORY_TYPE.NEW => LocalizationDB.Dynamic("새로 도착한 상품"),
            AcE_CATEGORY_TYPE.SALE_CHARACTER => LocalizationDB.Dynamic("캐릭터 세일"),
            AcE_CATEGORY_TYPE.SALE_SKIN => LocalizationDB.Dynamic("스킨 세일"),
            AcE_CATEGORY_TYPE.GEM => LocalizationDB.Dynamic("보석"),
            AcE_CATEGORY_TYPE.GOLD => LocalizationDB.Dynamic("금화"),
            AcE_CATEGORY_TYPE.ITEM => LocalizationDB.Dynamic("아이템"),
            AcE_CATEGORY_TYPE.POTENTIAL_NORMAL => LocalizationDB.Dynamic("STORE_POTENTIAL_01"),
            AcE_CATEGORY_TYPE.POTENTIAL_TEAM => LocalizationDB.Dynamic("STORE_POTENTIAL_02"),
            _ => string.Empty
        };
    }
}
