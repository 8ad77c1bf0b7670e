/*
 * Collection scene: it builds a filtered, sorted list of inventory goods, wraps each one in
 * AcCollectionItemInfo, and shows the subset for the chosen tab in a scroll view, with one
 * selected entry detailed in the info view. _Awake finds components, _Start wires the tabs and the
 * row prefab, and _ChangeScene subscribes to inventory updates. _ChangeScene then either requests
 * the inventory again or builds the list at once; _CloseScene unsubscribes. _infoList is the
 * shared state, and each entry's bindItem points back to the row widget that drew it, which is how
 * the scene reaches a row after filling the scroll view.
 */
using BlackSurvival.Model;

using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Per-entry state shared between the scene and its row: isSelected lets a redrawn row restore its
/// highlight, and bindItem is filled by AcUIL_CollectionItem.SetData.
/// </summary>
public class AcCollectionItemInfo {
    public InvenGoods                invenGoods;
    public bool                      isSelected;
    public AcUIL_CollectionItem bindItem;
}

public class AcUIL_Collection : AcUIScene {
    #region Const variables

    private const string COLLECTION_ITEM_PREFAB = "UIL_CollectionItem";

    #endregion Const variables

    #region Local variables

    private UIGrid                     _tabGrid;
    private UILabel               _noDataLabel;
    private AcUIScrollView        _scrollView;
    private UIDragScrollView      _dragScrollView;
    private AcUIL_CollectionItemInfoView _collectionItemInfoView;

    /// <summary>
    /// Kept across refreshes so that refiltering the same tab reselects the same row.
    /// </summary>
    private AcUIL_CollectionItem _selectedItem;
    private List<InvenGoods> _cacheList = new List<InvenGoods>();
    private List<AcCollectionItemInfo> _infoList = new List<AcCollectionItemInfo>();
    /// <summary>
    /// NONE means no tab has been shown since the scene opened; FilteringCollection updates it on
    /// every pass.
    /// </summary>
    private AcE_COLLECTION_SORT_TYPE _selectedSortType;

    //첫번째 string 타입은 UITabButton에서 쓰는 Object이름, 두번째 string 타입은 다국어 DB
    private readonly Dictionary<AcE_COLLECTION_SORT_TYPE, (string, string)> tabInfoList = new Dictionary<AcE_COLLECTION_SORT_TYPE, (string, string)>(){
        {AcE_COLLECTION_SORT_TYPE.ALL, ("BTN_All", "MYBAG_TAB_01")},
        {AcE_COLLECTION_SORT_TYPE.PERIOD, ("BTN_Period", "MYBAG_TAB_02")},
        {AcE_COLLECTION_SORT_TYPE.ITEM, ("BTN_Item", "MYBAG_TAB_03")},
        {AcE_COLLECTION_SORT_TYPE.LANTERN, ("BTN_Lantern", "MYBAG_TAB_04")},
        {AcE_COLLECTION_SORT_TYPE.VOICE_PACK, ("BTN_VoicePack", "MYBAG_TAB_05")},
        {AcE_COLLECTION_SORT_TYPE.BGM, ("BTN_Bgm", "MYBAG_TAB_06")},
        {AcE_COLLECTION_SORT_TYPE.EMOTICON, ("BTN_Emoticon", "MYBAG_TAB_07")},
        {AcE_COLLECTION_SORT_TYPE.SPECIAL_EFFECT, ("BTN_SpecialEffect", "MYBAG_TAB_08")},
    };

    #endregion // Local variables


#region AcUIScene

    public override void _Awake() {
        AcGameObject.FindComponent(gameObject, "Grid_Tab", ref _tabGrid);
        AcGameObject.FindComponent(gameObject, "Label_NoData", ref _noDataLabel);
        AcGameObject.FindComponent(gameObject, "ScrollView", ref _scrollView);
        AcGameObject.FindComponent(gameObject, "DragScrollView", ref _dragScrollView);
        AcGameObject.FindComponent(gameObject, "ItemInfo", ref _collectionItemInfoView);
    }

    /// <summary>
    /// Each lambda captures its own loop variable, so every button passes its own sort type. Both
    /// the selected and unselected labels get the same localization key.
    /// </summary>
    public override void _Start() {
        foreach (var tab in tabInfoList) {
            var tabButton = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Collection, gameObject, tab.Value.Item1, () => OnClickTabButton(tab.Key));
            AcSingleton<AcUIManager>.Instance.SetUILabel(tabButton, "Label_Selected", tab.Value.Item2, true);
            AcSingleton<AcUIManager>.Instance.SetUILabel(tabButton, "Label_UnSelected", tab.Value.Item2, true);
        }

        _dragScrollView.scrollView = _scrollView;
        _scrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab(COLLECTION_ITEM_PREFAB));

        _collectionItemInfoView.Init();
        _tabGrid.Reposition();
    }

    /// <summary>
    /// Resetting to NONE keeps OnClickTabButton from skipping the first filter and makes OnRefresh
    /// default to ALL. In the forced-refresh branch nothing is drawn here; the list is built by
    /// OnRefresh when OnUpdateInven fires.
    /// </summary>
    public override void _ChangeScene(AcE_UI_PART partType) {
        AcSingleton<AcPlayerInfo>.Instance.p_invenManager.OnUpdateInven += OnRefresh;

        _selectedSortType = AcE_COLLECTION_SORT_TYPE.NONE;

        if (AcSingleton<AcPlayerInfo>.Instance.p_invenManager.p_isInstantForceRefresh) {
            InvenApi.RequestInven(null);
        } else {
            SetData(AcE_COLLECTION_SORT_TYPE.ALL);
        }
    }

    public override void _CloseScene() {
        AcSingleton<AcPlayerInfo>.Instance.p_invenManager.OnUpdateInven -= OnRefresh;

        if (AcSingleton<AcSoundManager>.Instance != null) {
            AcSingleton<AcSoundManager>.Instance.StopAnnounce();
            AcSingleton<AcSoundManager>.Instance.StopVoice();
        }
    }

    public override bool _OnBack() {
        return false;
    }

#endregion // AcUIScene

    /// <summary>
    /// Rebuilds everything from the inventory. It drops rank-point boosters outside the herbivore
    /// league, goods not shown in the inventory, and potential skills. It sorts what remains and
    /// wraps each item in a new, unselected info. Because the infos are new objects, old bindItem
    /// links are gone until rows redraw them. sortType must be a key of tabInfoList, so NONE would
    /// throw here.
    /// </summary>
    private void SetData(AcE_COLLECTION_SORT_TYPE sortType) {
        _cacheList.Clear();
        _cacheList.AddRange(AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoodsList().FindAll(invenGoods => {
            if (invenGoods.goodsType == GoodsType.BOOSTER || invenGoods.goodsType == GoodsType.BOOSTER_DURATION) {
                if (!AcSingleton<AcPlayerInfo>.Instance.IsHerbivoreLeague) {
                    if (invenGoods.subType == BoosterType.RANKPOINT.ToString()) {
                        return false;
                    }
                }
            }

            if (!invenGoods.isShowedInInven() || invenGoods.goodsType == GoodsType.POTENTIAL_SKILL) {
                return false;
            }

            return true;
        }));
        _cacheList.Sort(DefaultSortOrder);

        _infoList.Clear();
        _infoList.AddRange(_cacheList.ConvertAll(x => new AcCollectionItemInfo() { invenGoods = x, isSelected = false }));

        AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Collection, tabInfoList[sortType].Item1);
        FilteringCollection(sortType);
    }

    /// <summary>
    /// Clicking the tab that is already active does nothing.
    /// </summary>
    private void OnClickTabButton(AcE_COLLECTION_SORT_TYPE sortType) {
        if (_selectedSortType == sortType) return;

        FilteringCollection(sortType);
    }

    /// <summary>
    /// Sort types with no case, such as NONE, leave findList null, which is logged and shown as
    /// empty. Otherwise the selection is cleared and the scroll view is filled, which binds rows
    /// and sets bindItem. After that, the previous row is reselected if the tab is unchanged (for
    /// example, a refresh on the BGM tab); otherwise the first entry's row is selected.
    /// </summary>
    private void FilteringCollection(AcE_COLLECTION_SORT_TYPE sortType) {
        List<AcCollectionItemInfo> findList = null;

        switch (sortType) {
            case AcE_COLLECTION_SORT_TYPE.ALL: findList = OnClickAllTab(); break;
            case AcE_COLLECTION_SORT_TYPE.PERIOD: findList = OnClickPeriodTab(); break;
            case AcE_COLLECTION_SORT_TYPE.ITEM: findList = OnClickItemTab(); break;
            case AcE_COLLECTION_SORT_TYPE.LANTERN: findList = OnClickTab(GoodsType.LANTERN); break;
            case AcE_COLLECTION_SORT_TYPE.VOICE_PACK: findList = OnClickTab(GoodsType.CHARACTER_VOICE); break;
            case AcE_COLLECTION_SORT_TYPE.BGM: findList = OnClickTab(GoodsType.BGM); break;
            case AcE_COLLECTION_SORT_TYPE.EMOTICON: findList = OnClickTab(GoodsType.EMOTICON); break;
            case AcE_COLLECTION_SORT_TYPE.SPECIAL_EFFECT: findList = OnClickSpecialEffectTab(); break;
        }

        if (findList == null) {
            AcLogger.LogError("[AcUIL_Collection.FilteringCollection] findList is Null");
            SetNoData(true, sortType);
            return;
        }

        if (findList.Count <= 0) SetNoData(true, sortType);
        else {
            SetNoData(false);
            ClearSelectItem();
            _scrollView.SetData(findList);

            if (_selectedItem != null && sortType == _selectedSortType && findList.Count > 0) {
                OnSelectItem(_selectedItem);
            } else {
                OnSelectItem(findList[0].bindItem);
            }
        }

        _selectedSortType = sortType;
    }

    #region Tab OnClick

    /// <summary>
    /// Returns the shared list itself, not a copy.
    /// </summary>
    private List<AcCollectionItemInfo> OnClickAllTab() {
        return _infoList;
    }

    private List<AcCollectionItemInfo> OnClickTab(GoodsType goodsType) {
        return _infoList.FindAll(x => x.invenGoods.goodsType == goodsType);
    }

    private List<AcCollectionItemInfo> OnClickPeriodTab() {
        return _infoList.FindAll(x => x.invenGoods.IsPeriodCategory());
    }

    private List<AcCollectionItemInfo> OnClickItemTab() {
        return _infoList.FindAll(x => x.invenGoods.IsItemCategory());
    }

    private List<AcCollectionItemInfo> OnClickSpecialEffectTab() {
        return _infoList.FindAll(x => x.invenGoods.IsSpecialEffectCategory());
    }
    #endregion Tab OnClick

    /// <summary>
    /// The empty-message key is the enum's integer value padded to two digits, so a value of 3
    /// gives MYBAG_EMPTY_03. The info view is cleared in both cases; when data exists, the
    /// OnSelectItem call that follows refills it.
    /// </summary>
    private void SetNoData(bool isActive, AcE_COLLECTION_SORT_TYPE sortType = AcE_COLLECTION_SORT_TYPE.NONE) {
        if (isActive) {
            _noDataLabel.text = LocalizationDB.Dynamic($"MYBAG_EMPTY_{(int)sortType:00}");
        }

        _noDataLabel.gameObject.SetActive(isActive);
        _scrollView.gameObject.SetActive(!isActive);
        _collectionItemInfoView.gameObject.SetActive(!isActive);
        _collectionItemInfoView.Clear();
    }

    /// <summary>
    /// Goods of different types are ordered by InvenCompareTo. Within one type, period goods go by
    /// expiry (earliest first), voice packs by skin code, lanterns and BGM by num, and everything
    /// else by amount ascending.
    /// </summary>
    private int DefaultSortOrder(InvenGoods x, InvenGoods y) {
        if (x.goodsType == y.goodsType) {
            if (x.IsPeriodCategory()) {
                return x.expireDtm.CompareTo(y.expireDtm);
            }

            switch (x.goodsType) {
                case GoodsType.CHARACTER_VOICE:
                    var voiceX = GameDB.product.FindCharacterVoice(x.subType);
                    var voiceY = GameDB.product.FindCharacterVoice(y.subType);
                    return voiceX.p_skinCode.CompareTo(voiceY.p_skinCode);

                case GoodsType.LANTERN:
                case GoodsType.BGM:
                    return x.num.CompareTo(y.num);
                
                default:
                    return x.amount.CompareTo(y.amount);
            }
        }
        return x.goodsType.InvenCompareTo(y.goodsType);
    }

    /// <summary>
    /// Removes the highlight and all isSelected flags but keeps the _selectedItem reference, so
    /// FilteringCollection can still reselect it.
    /// </summary>
    private void ClearSelectItem() {
        if (_selectedItem != null) {
            _selectedItem.SetSelected(false);
        }
        _infoList.ForEach(x => {
            x.isSelected = false;
        });
    }
    /// <summary>
    /// When the row changes, the old highlight is removed and only the info whose invenGoods is the
    /// same object as the new row's is marked selected. The info view and highlight are refreshed
    /// even when the same row is picked again.
    /// </summary>
    public void OnSelectItem(AcUIL_CollectionItem item) {
        if (_selectedItem != item) {
            if (_selectedItem != null) {
                _selectedItem.SetSelected(false);
            }
            _infoList.ForEach(x => {
                x.isSelected = x.invenGoods == item.p_bindItemInfo.invenGoods;
            });
        }

        _selectedItem = item;
        
        _collectionItemInfoView.SetData(item.p_bindItemInfo.invenGoods);

        _selectedItem.SetSelected(true);
    }

    /// <summary>
    /// Inventory-update handler: rebuilds on the current tab, mapping NONE to ALL because
    /// tabInfoList has no NONE key.
    /// </summary>
    private void OnRefresh() {
        SetData(_selectedSortType == AcE_COLLECTION_SORT_TYPE.NONE ? AcE_COLLECTION_SORT_TYPE.ALL : _selectedSortType);
    }
}
