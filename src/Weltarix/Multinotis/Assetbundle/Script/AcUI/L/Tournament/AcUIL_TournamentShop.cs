/*
 * Runs the tournament shop scene. Entering the scene requests the shop products from the server,
 * and the result drives a rotating banner of skin products, a category drop-down and a sorted
 * goods scroll view. SetData stores the product list first, because CreateDropBoxItems and
 * UpdateProducts both filter it. The banner advances on its own every AUTO_SHOW_BANNER_COOLTIME
 * seconds through Invoke, and also on horizontal swipes through a coroutine; closing the scene
 * stops both. Backing out refreshes the tournament summary and only then returns to the tournament
 * scene.
 */
using System; // enum.getvalues
using System.Collections.Generic;
using UnityEngine;

using BlackSurvival.Model;

/// <summary>
/// 
/// 토너먼트 UI - 상점
/// 
/// </summary>
public class AcUIL_TournamentShop : AcUIScene
{
    /// <summary>
    /// Holds the drop-down items by category. Each is created once and kept for the life of the
    /// scene, so a later product list never removes an entry.
    /// </summary>
    Dictionary<AcUIL_Tournament_Shop_DropBox_Item.AcE_TYPE, AcUIL_Tournament_Shop_DropBox_Item> _dropBoxItemDic = new Dictionary<AcUIL_Tournament_Shop_DropBox_Item.AcE_TYPE, AcUIL_Tournament_Shop_DropBox_Item>();

    /// <summary>
    /// Holds the Sprite_Select object of each banner tab in tab order, so index i lights up for
    /// banner product i.
    /// </summary>
    List<GameObject> _bannerTabSelectObj_list = new List<GameObject>();
    List<Product> _bannerProductList = new List<Product>();

    List<Product> _productList = new List<Product>();

    UILabel _selectedCategoryLabel;
    UIPanel _dropBoxPanel;
    UIGrid _dropBoxGrid;
    AcUIScrollView _goodsScrollView;
    TouchGesture _bannerTouchGesture;
    AcUIL_TournamentShop_Banner_Item _bannerItem;
    UILabel _skinNameLabel;
    UIGrid _bannerTabGrid;
    UIWidget _bannerLineSpriteWidget;

    AcUIL_Tournament_Shop_DropBox_Item.AcE_TYPE _selectCategory;

    /// <summary>
    /// Seconds between automatic banner advances.
    /// </summary>
    const int AUTO_SHOW_BANNER_COOLTIME = 5;

    /// <summary>
    /// Line height read in _Awake before any tabs are added; CreateBannerTabItems shortens the line
    /// relative to this value.
    /// </summary>
    int _default_bannerLineSpriteHeight;
    int _curBannerProductIdx;
    
    public override void _Awake()
    {
        AcGameObject.FindComponent<UILabel>(gameObject, "Label_Selected", ref _selectedCategoryLabel);
        AcUIButton.EventClick(gameObject, "Btn_Select", OnClick_Btn_Category, AcE_SOUND_FX_TYPE.UI_BTN);
        AcGameObject.FindComponent<UIPanel>(gameObject, "DropBox", ref _dropBoxPanel);
        AcGameObject.FindComponent<UIGrid>(_dropBoxPanel.gameObject, "Grid", ref _dropBoxGrid);
        AcGameObject.FindComponent<AcUIScrollView>(gameObject, "ScrollView", ref _goodsScrollView);
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Recommend", "TOURNAMENT_44");
        AcGameObject.FindComponent<TouchGesture>(gameObject, "Banner", ref _bannerTouchGesture);
        AcGameObject.FindComponent<AcUIL_TournamentShop_Banner_Item>(_bannerTouchGesture.gameObject, "Item", ref _bannerItem);
        AcGameObject.FindComponent<UILabel>(gameObject, "Label_SkinName", ref _skinNameLabel);
        AcGameObject.FindComponent<UIGrid>(gameObject, "Grid_BannerTab", ref _bannerTabGrid);
        AcGameObject.FindComponent<UIWidget>(gameObject, "Sprite_BannerTabLine", ref _bannerLineSpriteWidget);

        _default_bannerLineSpriteHeight = _bannerLineSpriteWidget.height;
    }
    
    public override void _Start()
    {
        _goodsScrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_TournamentShop_Item"));
    }
    
    public override void _ChangeScene(AcE_UI_PART partType)
    {
        // The loading overlay stays up until the request callback runs, whether it succeeds or
        // fails. On error, the scene keeps whatever data it last showed.
        AcSingleton<AcUIManager>.Instance.p_loading.Show();

        RequestDelegate.request<TournamentApi.TournamentShopResult>(TournamentApi.getTournamentShopProducts(), (RequestDelegateError err, TournamentApi.TournamentShopResult res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false);

            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }

            SetData(res);
        });
    }
    
    public override void _CloseScene()
    {
        // Stops the swipe-check coroutine started in SetBannerData and cancels the pending
        // auto-advance, so neither runs while the scene is closed.
        StopAllCoroutines();

        if (IsInvoking("ShowNextBanner"))
        {
            CancelInvoke("ShowNextBanner");
        }
    }
    
    public override bool _OnBack()
    {
        // The scene change waits for the summary request's callback, so the tournament scene opens
        // with fresh data; true is returned at once.
        AcSingleton<AcTournamentManager>.Instance.RequestApi_Summary(() =>
        {
            AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Tournament);
        });

        return true;
    }

    public void SetData(TournamentApi.TournamentShopResult result)
    {
        // A null result returns early and keeps the previous data.
        if (result == null)
        {
            return;
        }

        _productList = result.productList;

        SetBannerData(result.showList);

        CreateDropBoxItems();

        // Always applies All, even when All is already selected. ApplyCategory skips the
        // same-category check in SelectCategory, so the list is always refreshed.
        ApplyCategory(AcUIL_Tournament_Shop_DropBox_Item.AcE_TYPE.All);
    }

    void SetBannerData(List<string> bannerProductIdList)
    {
        _bannerProductList.Clear();

        foreach (var productId in bannerProductIdList)
        {
            // Drops ids not found in GameDB.product.products and products that are not character
            // or Live2D skins.
            var found = GameDB.product.products.Find(x => x.productId.Equals(productId));

            if (found != null)
            {
                if(found.goods.goodsType == GoodsType.CHARACTER_SKIN || found.goods.goodsType == GoodsType.LIVE2D_SKIN)
                {
                    _bannerProductList.Add(found);
                }
            }
        }

        // Reversing and then trimming from the end keeps the last ids. With skins A, B, C, D, E
        // and maxPerLine 3, the banner shows E, D, C.
        _bannerProductList.Reverse();

        while (_bannerProductList.Count > _bannerTabGrid.maxPerLine)
        {
            _bannerProductList.RemoveAt(_bannerProductList.Count - 1);
        }

        // The tabs exist before SetBannerData(0), so the first tab can be highlighted.
        CreateBannerTabItems();

        if (_bannerProductList.Count > 0)
        {
            SetBannerData(0);
            AutoShowNextBanner();
            // Swipes on the Item child step the banner forward or back; _CloseScene stops this
            // coroutine.
            StartCoroutine(_bannerTouchGesture.CheckHorizontalSwipes("Item", ShowNextBanner, ShowPrevBanner));
        }
        else
        {
            // With no skin products, the name label is cleared.
            _skinNameLabel.text = string.Empty;
            _bannerItem.SetData(null, null);
        }
    }

    /// <summary>
    /// _banner 리스트 만큼 탭 아이템 생성 해주기
    /// </summary>
    void CreateBannerTabItems()
    {
        // Tabs are only ever added, never removed. If the grid already has enough children,
        // nothing changes, and extra tabs from an earlier, longer list stay in place.
        if(_bannerTabGrid.transform.childCount >= _bannerProductList.Count)
        {
            return;
        }

        // The first child is the template for the clones. Its Sprite_Select is registered only
        // once, so repeated calls do not add it twice.
        var tabItem = _bannerTabGrid.transform.GetChild(0).gameObject;

        if(_bannerTabSelectObj_list.Count == 0)
        {
            _bannerTabSelectObj_list.Add(tabItem.transform.Find("Sprite_Select").gameObject);
        }

        for(int i = _bannerTabGrid.transform.childCount; i < _bannerProductList.Count; i++)
        {
            var newTabItem = UnityEngine.Object.Instantiate<GameObject>(tabItem, _bannerTabGrid.transform);
            _bannerTabSelectObj_list.Add(newTabItem.transform.Find("Sprite_Select").gameObject);
        }

        _bannerTabGrid.Reposition();
        // The line shrinks by one cell height for each tab beyond the first. A default of 300,
        // cellHeight 80 and 3 tabs give 300 - 80 * 2 = 140.
        _bannerLineSpriteWidget.height = _default_bannerLineSpriteHeight - (int)_bannerTabGrid.cellHeight * (_bannerTabGrid.transform.childCount - 1);
    }
    void SetBannerData(int idx)
    {
        // Mathf.Repeat wraps the index into 0..Count-1: with 3 products, -1 becomes 2 and 3
        // becomes 0. The checks below keep the index in range if Repeat returns a value outside
        // it.
        _curBannerProductIdx = (int)Mathf.Repeat(idx, _bannerProductList.Count);

        if(_curBannerProductIdx < 0)
        {
            _curBannerProductIdx = Mathf.Max(0, _bannerProductList.Count - 1);
        }
        else if(_curBannerProductIdx >= _bannerProductList.Count)
        {
            _curBannerProductIdx = 0;
        }

        if (_bannerProductList.Count > 0)
        {
            // UpdateBannerName is passed so the banner item can set the skin name label once its
            // move has played.
            _bannerItem.SetData(_bannerProductList[_curBannerProductIdx], new Action<string>(UpdateBannerName));

            for(int i = 0; i < _bannerTabSelectObj_list.Count; ++i)
            {
                _bannerTabSelectObj_list[i].SetActive(i == _curBannerProductIdx);
            }
        }
    }

    void UpdateBannerName(string name)
    {
        _skinNameLabel.text = name;
    }

    void AutoShowNextBanner()
    {
        if (IsInvoking("ShowNextBanner"))
        {
            CancelInvoke("ShowNextBanner");
        }

        // Every advance, automatic or by swipe, re-arms this timer. Banners therefore keep cycling
        // every 5 seconds, and a swipe restarts the wait.
        Invoke("ShowNextBanner", AUTO_SHOW_BANNER_COOLTIME);
    }

    void ShowPrevBanner()
    {
        AutoShowNextBanner();
        SetBannerData(_curBannerProductIdx - 1);
    }

    void ShowNextBanner()
    {
        AutoShowNextBanner();
        SetBannerData(_curBannerProductIdx + 1);
    }

    void CreateDropBoxItems()
    {
        // A category gets an item only when at least one product has its goods type; for example,
        // ArtBook needs an OFFLINE product. All needs any product at all.
        foreach (AcUIL_Tournament_Shop_DropBox_Item.AcE_TYPE t in Enum.GetValues(typeof(AcUIL_Tournament_Shop_DropBox_Item.AcE_TYPE)))
        {
            if (!_dropBoxItemDic.ContainsKey(t))
            {
                bool isValid = false;

                switch(t)
                {
                    case AcUIL_Tournament_Shop_DropBox_Item.AcE_TYPE.All:
                        isValid = _productList.Count > 0;
                        break;

                    case AcUIL_Tournament_Shop_DropBox_Item.AcE_TYPE.ArtBook:
                        isValid = _productList.Exists(x => x.goods.goodsType == GoodsType.OFFLINE);
                        break;

                    case AcUIL_Tournament_Shop_DropBox_Item.AcE_TYPE.Live2DSkin:
                        isValid = _productList.Exists(x => x.goods.goodsType == GoodsType.LIVE2D_SKIN);
                        break;

                    case AcUIL_Tournament_Shop_DropBox_Item.AcE_TYPE.Skin:
                        isValid = _productList.Exists(x => x.goods.goodsType == GoodsType.CHARACTER_SKIN);
                        break;

                    case AcUIL_Tournament_Shop_DropBox_Item.AcE_TYPE.Monologue:
                        isValid = _productList.Exists(x => x.goods.goodsType == GoodsType.MONOLOGUE);
                        break;

                    case AcUIL_Tournament_Shop_DropBox_Item.AcE_TYPE.Statue:
                        isValid = _productList.Exists(x => x.goods.goodsType == GoodsType.POWCAMP_DECO);
                        break;

                    case AcUIL_Tournament_Shop_DropBox_Item.AcE_TYPE.Title:
                        isValid = _productList.Exists(x => x.goods.goodsType == GoodsType.RESEARCHER_TITLE);
                        break;
                }

                if(isValid)
                {
                    AcUIL_Tournament_Shop_DropBox_Item newItem = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_Tournament_Shop_DropBox_Item>(_dropBoxGrid.transform, "UIL_TournamentShop_DropBox_Item");
                    newItem.Init(t);
                    newItem.SetClickCallback(SelectCategory);
                    _dropBoxItemDic.Add(t, newItem);
                }
            }
        }

        _dropBoxGrid.Reposition();
        // The panel's bottom anchor is set from the item count: cellHeight 40 and 4 items give
        // -(40 * 4 + 2) = -162.
        _dropBoxPanel.bottomAnchor.absolute = -(int)(_dropBoxGrid.cellHeight * _dropBoxGrid.transform.childCount + 2);
    }

    void UpdateProducts()
    {
        List<Product> updateList = new List<Product>();

        switch(_selectCategory)
        {
            case AcUIL_Tournament_Shop_DropBox_Item.AcE_TYPE.All:
                // All uses _productList itself, so the sort below also reorders the stored list.
                updateList = _productList;
                break;

            case AcUIL_Tournament_Shop_DropBox_Item.AcE_TYPE.ArtBook:
                updateList = _productList.FindAll(x => x.goods.goodsType == GoodsType.OFFLINE);
                break;

            case AcUIL_Tournament_Shop_DropBox_Item.AcE_TYPE.Live2DSkin:
                updateList = _productList.FindAll(x => x.goods.goodsType == GoodsType.LIVE2D_SKIN);
                break;

            case AcUIL_Tournament_Shop_DropBox_Item.AcE_TYPE.Skin:
                updateList = _productList.FindAll(x => x.goods.goodsType == GoodsType.CHARACTER_SKIN);
                break;

            case AcUIL_Tournament_Shop_DropBox_Item.AcE_TYPE.Monologue:
                updateList = _productList.FindAll(x => x.goods.goodsType == GoodsType.MONOLOGUE);
                break;

            case AcUIL_Tournament_Shop_DropBox_Item.AcE_TYPE.Statue:
                updateList = _productList.FindAll(x => x.goods.goodsType == GoodsType.POWCAMP_DECO);
                break;

            case AcUIL_Tournament_Shop_DropBox_Item.AcE_TYPE.Title:
                updateList = _productList.FindAll(x => x.goods.goodsType == GoodsType.RESEARCHER_TITLE);
                break;
        }


        // Sorts OFFLINE goods first, then by goodsType number, then by productId string order. An
        // OFFLINE product sorts ahead of a skin whatever their type numbers are.
        updateList.Sort(delegate(Product x, Product y)
        {
            if (x.goods.goodsType == GoodsType.OFFLINE && y.goods.goodsType != GoodsType.OFFLINE)
            {
                return -1;
            }
            if (y.goods.goodsType == GoodsType.OFFLINE && x.goods.goodsType != GoodsType.OFFLINE)
            {
                return 1;
            }

            int compareRet = ((int)x.goods.goodsType).CompareTo((int)y.goods.goodsType);

            compareRet = (compareRet == 0) ? x.productId.CompareTo(y.productId) : compareRet;

            return compareRet;
        });

        _goodsScrollView.SetData(updateList);
    }

    void SelectCategory(AcUIL_Tournament_Shop_DropBox_Item.AcE_TYPE type)
    {
        // Picking the category already shown returns without closing the drop-down or refreshing
        // the list.
        if(_selectCategory == type)
        {
            return;
        }

        ApplyCategory(type);
    }

    void ApplyCategory(AcUIL_Tournament_Shop_DropBox_Item.AcE_TYPE type)
    {
        _selectCategory = type;

        foreach (KeyValuePair<AcUIL_Tournament_Shop_DropBox_Item.AcE_TYPE, AcUIL_Tournament_Shop_DropBox_Item> temp in _dropBoxItemDic)
        {
            temp.Value.ActiveSelectObj(temp.Key == _selectCategory);
        }

        _dropBoxPanel.gameObject.SetActive(false);
        // The label key is built from the enum value as two digits, so value 3 gives
        // TOURNAMENT_SHOP_DROPDOWN_03.
        _selectedCategoryLabel.text = LocalizationDB.Dynamic("TOURNAMENT_SHOP_DROPDOWN_" + ((int)_selectCategory).ToString("00"));
        
        UpdateProducts();
    }
    
    void OnClick_Btn_Category()
    {
        // Toggles the drop-down; ApplyCategory closes it after a choice.
        _dropBoxPanel.gameObject.SetActive(_dropBoxPanel.gameObject.activeInHierarchy == false);
    }
}
