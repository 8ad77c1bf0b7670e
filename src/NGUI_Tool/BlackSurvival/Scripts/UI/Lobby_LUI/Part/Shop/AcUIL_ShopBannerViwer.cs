/*
 * Runs an auto-rotating carousel of shop banners with matching page dots, arrow buttons and
 * horizontal swipes. SetData collects the banner configs to show, RenderBanner reuses or creates
 * one AcUIL_ShopBannerItem per product, the list is sorted by each config's order number and
 * RenderDotList brings the dot count to the banner count, after which RunViewer starts the
 * rotation. _bindBannerList and _dotList are matched by index, so both must have the same length
 * before MoveBanner runs. Rotation is a self-restarting coroutine that advances every five
 * seconds, and a manual move sets _delayRun so the next timed step is skipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BlackSurvival.Model;

public class AcUIL_ShopBannerViewer : AcUIL_ShopCategoryItem
{
    private GameObject _bannerListObject;
    private TouchGesture _touchGesture;
    private UIGrid _dotGrid;
    /// <summary>
    /// One entry per banner card, in display order once SetData sorts it; an index into this list
    /// is the banner index used by MoveBanner and by the dots.
    /// </summary>
    private List<(AcBannerConfig config, bool isPurchased, AcUIL_ShopBannerItem bannerItem)> _bindBannerList = new();
    private List<AcUI_Dot> _dotList = new();
    
    private readonly ProductName[] _fixBannerList =  { ProductName.BEGINNERS_PACK, ProductName.CHARACTER_PACK2 };
    
    private int _currentBannerIndex;
    private Coroutine _viewerCoroutine;
    /// <summary>
    /// Set by any direct move so the next timer tick is skipped instead of advancing right after an
    /// initial or user move.
    /// </summary>
    private bool _delayRun;

    private AcUIScrollView _bindScrollView;
    
    private const string SHOP_BANNER_ITEM_PREFAB = "UIL_ShopBannerItem";
    private const string DOT_PREFAB = "UI_Dot";
    private const float BANNER_COOL_TIME = 5f;
    
    /// <summary>
    /// Keeps the scroll view so banner items created later in RenderBanner can hook their drag to
    /// it.
    /// </summary>
    public override void Init(AcUIScrollView scrollView = null)
    {
        _bannerListObject = AcGameObject.FindChild(gameObject, "BannerList");
        AcGameObject.FindComponent(gameObject, ref _touchGesture, true);
        AcGameObject.FindComponent(gameObject, "DotGrid", ref _dotGrid, true);
        AcUIButton.EventClick(gameObject, "Btn_RightCursor", OnClickRightCursor);
        AcUIButton.EventClick(gameObject, "Btn_LeftCursor", OnClickLeftCursor);
        _currentBannerIndex = 0;

        _bindScrollView = scrollView;
    }

    private void InitTouch()
    {
        if (_touchGesture == null)
        {
            AcLogger.LogError($"[AcUIL_ShopBannerViwer.{nameof(InitTouch)}] TouchGesture is Null");
            return;
        }
        
        // Swipes reuse the arrow handlers, so a swipe and a button press move the banner the same
        // way.
        StartCoroutine(_touchGesture.CheckHorizontalSwipes(OnClickRightCursor, OnClickLeftCursor));
    }
    
    public void ClearBannerList()
    {
        _bindBannerList.Clear();
        NGUITools.DestroyChildren(_bannerListObject.transform);
    }
    
    /// <summary>
    /// Restarts the rotation from the first banner. If dot and banner counts differ it logs and
    /// returns without starting rotation, because MoveBanner indexes both lists together. Since
    /// MoveBanner(0, true) sets _delayRun, the first timer tick is skipped and the first banner
    /// stays up for two periods, about ten seconds.
    /// </summary>
    public void RunViewer()
    {
        AcLogger.DebugColor($"[{nameof(AcUIL_ShopBannerViewer)}.{nameof(RunViewer)}] RunViewer", Color.cyan);
        StopViewer();
        
        InitTouch();
        
        if (_dotList.Count != _bindBannerList.Count)
        {
            AcLogger.LogError($"[{nameof(AcUIL_ShopBannerViewer)}.{nameof(RunViewer)}] Count Not Same || {_dotList.Count} || {_bindBannerList.Count}");
            return;
        }

        _delayRun = false;
        _currentBannerIndex = 0;
        
        MoveBanner(0, true);
        _viewerCoroutine = StartCoroutine(NextBanner());
    }

    public void StopViewer()
    {
        if (_viewerCoroutine is not null)
        {
            AcLogger.DebugColor($"[{nameof(AcUIL_ShopBannerViewer)}.{nameof(StopViewer)}] StopViewer", Color.cyan);
            StopCoroutine(_viewerCoroutine);
            _viewerCoroutine = null;
        }
    }

    /// <summary>
    /// Waits the cool time, then either consumes a pending delay or advances one banner, and starts
    /// a fresh copy of itself; _viewerCoroutine is updated each time so StopViewer stops the
    /// current copy.
    /// </summary>
    private IEnumerator NextBanner()
    {
        yield return new WaitForSeconds(BANNER_COOL_TIME);

        if (_delayRun)
        {
            _delayRun = false;
        }
        else
        {
            MoveBanner();    
        }
        
        _viewerCoroutine = StartCoroutine(NextBanner());
    }

    /// <summary>
    /// A direct move jumps to the given index and wraps once at each end: with three banners,
    /// moving left from 0 gives -1, which becomes 2, and moving right from 2 gives 3, which becomes
    /// 0. A timed move advances by one and wraps to 0 after the last banner.
    /// </summary>
    private void MoveBanner(int index = 0, bool isDirect = false)
    {
        if (isDirect)
        {
            _delayRun = true;    
            _currentBannerIndex = index;

            if (_currentBannerIndex < 0)
            {
                _currentBannerIndex = _bindBannerList.Count - 1;
            }

            if (_currentBannerIndex >= _bindBannerList.Count)
            {
                _currentBannerIndex = 0;
            }
        }
        else if (_currentBannerIndex + 1 >= _bindBannerList.Count)
        {
            _currentBannerIndex = 0;
        }
        else
        {
            _currentBannerIndex++;
        }
        
        // Only the card at the current index is active and only its dot is selected.
        for (var i = 0; i < _bindBannerList.Count; i++)
        {
            _bindBannerList[i].bannerItem.gameObject.SetActive(i == _currentBannerIndex);
            _dotList[i].Select(i == _currentBannerIndex);
        }
    }

    private void OnClickRightCursor() => MoveBanner(_currentBannerIndex + 1, true);

    private void OnClickLeftCursor() => MoveBanner(_currentBannerIndex - 1, true);
    
    public override void SetData(AcE_CATEGORY_TYPE categoryType, object data)
    {
        // Only the banner category with no payload is accepted, because the banner list is built
        // here from configs rather than passed in.
        if (categoryType != AcE_CATEGORY_TYPE.BANNER || data is not null)
        {
            AcLogger.LogError($"[{nameof(AcUIL_ShopBannerViewer)}.{nameof(SetData)}] Input categoryType is Not BANNER or data is Not Null");
            return;
        }

        List<(AcBannerConfig config, bool isPurchased, AcUIL_ShopBannerItem bannerItem)> productList = new();

        // Fixed Package
        foreach (var productName in _fixBannerList)
        {
            // The fixed packs get their purchased flag from IsPurchased, while the new-character
            // and league-up lists carry their own flag.
            productList.Add((AcBannerConfig.Find(productName), IsPurchased(productName), null));
        }
        
        foreach (var (newCharacterProduct, newCharacterProductName, isPurchased) in AcBannerConfig.GetNewCharacterPackageList())
        {
            productList.Add((AcBannerConfig.Find(newCharacterProductName), isPurchased, null));       
        }
        
        foreach (var (elephantProduct, elephantProductName, isPurchased) in AcBannerConfig.GetLeagueUpPackageList())
        {
            productList.Add((AcBannerConfig.Find(elephantProductName), isPurchased, null));
        }
                
        RenderBanner(productList);
        // Sorting after rendering only reorders the list, so display order, index and dot order
        // follow each config's order number.
        _bindBannerList.Sort((x, y) => x.config.GetOrderNum().CompareTo(y.config.GetOrderNum()));
        
        RenderDotList();
        
        gameObject.SetActive(true);
        RunViewer();
    }

    /// <summary>
    /// The beginner pack counts as purchased once bought. Character pack 2 also counts as purchased
    /// when every goods entry in its pack is a character the player owns as a non-trial five-star,
    /// so any non-character goods entry keeps it unpurchased and an empty goods list counts as
    /// owned. Any other product name is reported as purchased.
    /// </summary>
    private bool IsPurchased(ProductName productName)
    {
        switch (productName)
        {
            case ProductName.BEGINNERS_PACK:
            {
                return AcSingleton<AcProductManager>.Instance.IsPurchasedProduct(
                    AcProductConfig.GetProductId(ProductName.BEGINNERS_PACK));
            }

            case ProductName.CHARACTER_PACK2:
            {
                if (AcSingleton<AcProductManager>.Instance.IsPurchasedProduct(
                        AcProductConfig.GetProductId(ProductName.CHARACTER_PACK2)))
                {
                    return true;
                }
            
                var product = GameDB.product.Find(AcProductConfig.GetProductId(ProductName.CHARACTER_PACK2));
                var packData = GameDB.product.FindPackData(product.goods.subType);
                return !packData.goodsList.Exists(x => !IsHaveFiveStartCharacter(x));
            }
        }
        
        return true;
    }
    
    private void RenderBanner(List<(AcBannerConfig config, bool isPurchased, AcUIL_ShopBannerItem bannerItem)> productList)
    {
        // Every existing card is hidden first; RenderItem below shows each card that appears in
        // the new list.
        _bindBannerList?.ForEach(x => x.bannerItem.gameObject.transform.gameObject.SetActive(false));

        foreach (var info in productList)
        {
            // Find returns a default tuple when no entry has this product name, and its null
            // bannerItem is what triggers creating a new card.
            var item = _bindBannerList.Find(x => x.config.GetProductName() == info.config.GetProductName()).bannerItem;
            
            if (item == null)
            {
                item = AcSingleton<AcUIManager>.Instance.CreateUI(_bannerListObject.transform, SHOP_BANNER_ITEM_PREFAB).GetComponent<AcUIL_ShopBannerItem>();
                item.Init(_bindScrollView);
                _bindBannerList.Add((info.config, info.isPurchased, item));
            }
            
            item.RenderItem(info.config, info.isPurchased);
        }
    }

    /// <summary>
    /// Creates or destroys dots until their count matches the banners, then rebuilds _dotList from
    /// the grid's children, which is how newly created dots enter the list in grid order.
    /// </summary>
    private void RenderDotList()
    {
        if (_dotList.Count == _bindBannerList.Count)
        {
            return;
        }

        if (_dotList.Count < _bindBannerList.Count)
        {
            var makeCount = _bindBannerList.Count - _dotList.Count;

            for (var i = 0; i < makeCount; i++)
            {
                AcSingleton<AcUIManager>.Instance.CreateUI<AcUI_Dot>(_dotGrid.transform, DOT_PREFAB);
            }
        }
        else if (_dotList.Count > _bindBannerList.Count)
        {
            var removeCount = _dotList.Count - _bindBannerList.Count;

            for (var i = 0; i < removeCount; i++)
            {
                var lastDot = _dotList[_dotList.Count - 1];
                _dotList.RemoveLastItem();
                NGUITools.Destroy(lastDot.gameObject);
            }
        }
        
        _dotGrid.Reposition();
        _dotList.Clear();
        
        foreach (Transform dot in _dotGrid.GetChildList())
        {
            _dotList.Add(dot.GetComponent<AcUI_Dot>());
        }
    }
    
    /// <summary>
    /// True only for character goods whose class matches an owned character that is five-star and
    /// not a trial.
    /// </summary>
    private bool IsHaveFiveStartCharacter(Goods goods)
    {
        if (goods.goodsType is not GoodsType.CHARACTER)
        {
            return false;
        }

        if (AcSingleton<AcProductManager>.Instance.GetOwnCharacterList.Exists(x =>
                x.characterClass == goods.GetIntSubType() &&
                x.characterPurchaseType is not CharacterPurchaseType.TRIAL &&
                x.characterGrade == CharacterGrade.FIVE_STAR))
        {
            return true;
        }

        return false;
    }
}
