/*
 * Builds the shop's recommended tab as a vertical table of category blocks. The blocks are a
 * banner, daily deals, special and new products, and discounted characters and skins. SetData
 * clears _recommendCategoryList, creates each block the first time it is needed and reuses it
 * afterwards, refills it, and records it in the list in display order; the table is then
 * repositioned. _ClosePart stops the banner and deactivates every block recorded in the list.
 * OnRefresh reloads all products from the product manager and then runs SetData again.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_ShopPart_Recommend : AcUIL_ShopPart
{
    /// <summary>
    /// Table under the bound scroll view that parents every category block; it is found in Init, so
    /// Init must run before SetData.
    /// </summary>
    private UITable _uiTable;

    /// <summary>
    /// Fixed daily deal products, converted to product ids through AcProductConfig when the daily
    /// block is filled.
    /// </summary>
    private readonly List<BlackSurvival.Model.ProductName> dailyProducts =
        new List<BlackSurvival.Model.ProductName>
        {
            ProductName.DALIY_CHARACTER_EXP,
            ProductName.DALIY_GOLD_1000,
            ProductName.DALIY_EM_3,
        };

    private AcUIL_ShopBannerViewer _shopBannerViewer;
    private AcUIL_ShopCategoryItem _dailyProductCategory;
    private AcUIL_ShopCategoryItem _specialProductCategory;
    private AcUIL_ShopCategoryItem _newProductCategory;
    private AcUIL_ShopCategoryItem _saleCharacterCategory;
    private AcUIL_ShopCategoryItem _saleSkinCategory;

    /// <summary>
    /// Blocks filled in the latest SetData pass, in insertion order; it is rebuilt from empty each
    /// pass, so a block skipped in that pass is not deactivated by _ClosePart.
    /// </summary>
    private List<AcUIL_ShopCategoryItem> _recommendCategoryList = new List<AcUIL_ShopCategoryItem>();

    public override void _ClosePart()
    {
        base._ClosePart();

        if (_shopBannerViewer != null)
        {
            _shopBannerViewer.StopViewer();
        }

        // Only blocks recorded by the last SetData are deactivated; the objects stay alive and are
        // reused on the next pass.
        _recommendCategoryList.ForEach(x => x.gameObject.SetActive(false));
    }

    public override bool _OnBack() // UI백키 핸들러
    {
        return false;
    }

    public override void Init(AcUIScrollView scrollView)
    {
        base.Init(scrollView);

        AcGameObject.FindComponentInChild(_bindScrollView.gameObject, ref _uiTable);
    }

    protected override void SetData()
    {
        // Cleared first so blocks from a previous pass are not listed twice.
        _recommendCategoryList.Clear();
        
        // 배너 생성
        {
            if (_shopBannerViewer == null)
            {
                _shopBannerViewer =
                    AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_ShopBannerViewer>(_uiTable.transform,
                        SHOP_BANNER_VIEWER_PREFAB);
                _shopBannerViewer.Init();
            }
            
            // The banner receives no product list and is always the first block recorded.
            _shopBannerViewer.SetData(AcE_CATEGORY_TYPE.BANNER, null);
            _recommendCategoryList.Add(_shopBannerViewer);
        }

        // 일일 특가 
        {
            if (_dailyProductCategory == null)
            {
                _dailyProductCategory =
                    AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_ShopCategoryItem>(_uiTable.transform,
                        SHOP_CATEGORY_ITEM_PREFAB);
                _dailyProductCategory.Init();
            }
            
            _dailyProductCategory.SetData(AcE_CATEGORY_TYPE.DAILY,
                dailyProducts.ConvertAll(product => AcProductConfig.GetProductId(product)));
            // Called without an argument here, while sale blocks pass the end time of their first
            // promotion.
            _dailyProductCategory.SetTimer();
            _recommendCategoryList.Add(_dailyProductCategory);
        }
        
        // 신규/스폐셜
        if (AcSingleton<AcProductManager>.Instance.GetNewProducts != null)
        {
            if (AcSingleton<AcProductManager>.Instance.IsExistSpecialProducts())
            {
                SetNewProduct(ref _specialProductCategory, AcE_CATEGORY_TYPE.SPECIAL, NewProductType.SPECIAL);
            }

            if (AcSingleton<AcProductManager>.Instance.IsExistNewProducts())
            {
                SetNewProduct(ref _newProductCategory, AcE_CATEGORY_TYPE.NEW, NewProductType.NEW);
            }
        }

        // 세일 캐릭터/스킨
        if (AcSingleton<AcProductManager>.Instance.GetAllPromotion != null)
        {
            SetSaleProduct(ref _saleCharacterCategory, AcE_CATEGORY_TYPE.SALE_CHARACTER, GoodsType.CHARACTER);
            SetSaleProduct(ref _saleSkinCategory, AcE_CATEGORY_TYPE.SALE_SKIN, GoodsType.CHARACTER_SKIN);
        }

        // Repositioned only after every block has been refilled, so the layout matches their final
        // contents.
        _uiTable.Reposition();
        base.SetData();
    }

    // 신규
    // 스폐셜
    private void SetNewProduct(ref AcUIL_ShopCategoryItem categoryItem, AcE_CATEGORY_TYPE categoryTypeType,
        NewProductType productType)
    {
        // Takes the new-product entries of the requested type; FindAll gives an empty list, not
        // null, when nothing matches.
        List<NewProduct> productList = AcSingleton<AcProductManager>.Instance.GetNewProducts.FindAll(x => { return x.type == productType; });

        // A block is created only when none exists yet and at least one matching product is within
        // its period; an existing block is refilled whatever the period.
        if (categoryItem == null && productList != null && productList.Count > 0)
        {
            if (productList.Exists(x => x.IsWithinPeriod()))
            {
                categoryItem = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_ShopCategoryItem>(_uiTable.transform,
                    SHOP_CATEGORY_ITEM_PREFAB);
                categoryItem.Init();
            }
        }
        
        // The block receives every matching product id, including ids outside their period.
        categoryItem.SetData(categoryTypeType, productList.ConvertAll(newProduct => newProduct.productId));
        _recommendCategoryList.Add(categoryItem);
    }

    // 할인 중인 캐릭터/스킨
    private void SetSaleProduct(ref AcUIL_ShopCategoryItem categoryItem,
        AcE_CATEGORY_TYPE categoryTypeType, GoodsType goodsType)
    {
        // Keeps promotions whose product is found in GameDB and has the requested goods type, e.g.
        // CHARACTER for the character block and CHARACTER_SKIN for the skin block.
        List<Promotion> productList = AcSingleton<AcProductManager>.Instance.GetAllPromotion.FindAll(x =>
        {
            Product product = GameDB.product.Find(x.productId);
            return product != null && product.goods.goodsType == goodsType;
        });

        // With no matching promotion, the block is neither refilled nor recorded in this pass.
        if (productList != null && productList.Count > 0)
        {
            if (categoryItem == null)
            {
                categoryItem = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_ShopCategoryItem>(_uiTable.transform,
                    SHOP_CATEGORY_ITEM_PREFAB);
                categoryItem.Init();
            }
            
            categoryItem.SetData(categoryTypeType,
                productList.ConvertAll(promotion => promotion.productId));
            // The countdown follows the first matching promotion's end time; when that promotion
            // has none, no timer is set.
            if (productList[0].endDtm.HasValue)
            {
                categoryItem.SetTimer(productList[0].endDtm ?? AcTime.GetMidnightInKst());
            }
            _recommendCategoryList.Add(categoryItem);
        }
    }

    protected override void OnRefresh()
    {
        // The block contents change only when the update callback fires, and SetData then rebuilds
        // every block.
        AcSingleton<AcProductManager>.Instance.UpdateAllProduct((res) =>
        {
            SetData();
        });
    }
}
