/*
 * Fills one shop banner card from a banner config and its product: texture, title, promotion,
 * description and worth labels, an optional extra goods line, an expiry countdown and a buy button
 * that shows either a price or a purchased state. Init must run once first to find the child
 * widgets and hide the card, and RenderItem then binds data and shows it. The promotion end time
 * is kept in a field so OnEnable can restart the countdown whenever the card becomes active, and
 * OnDisable clears the countdown.
 */
using UnityEngine;
using BlackSurvival.Model;

public class AcUIL_ShopBannerItem : MonoBehaviour
{
    private UITexture _bannerTexture;
    private UILabel _titleLabel;
    private UILabel _promotionLabel;
    private UILabel _descLabel;
    private GameObject _goodsDescLabelObj;
    
    private AcUIButton _buyButton;
    private UISprite _buttonBackgroundSprite;
    private UITable _table;
    private UILabel _priceLabel;
    private UISprite _assetIconSprite;

    private AcUIL_ExpiredTimeLabel _expiredTimeLabel;
    
    private GameObject _valueTag;
    private UILabel _valueLabel;
    
    private AcBannerConfig _bindConfig;
    private ProductName _bindProductName;

    /// <summary>
    /// Holds the promotion end time for the countdown; it stays DateTime.MinValue until RenderItem
    /// sees a promotion that has an end date.
    /// </summary>
    private System.DateTime _bindExpiredTime = System.DateTime.MinValue;
    
    /// <summary>
    /// Passes the bound end time to the label's timer each time the card is enabled, so hiding and
    /// reshowing the card during banner rotation restarts the countdown.
    /// </summary>
    private void OnEnable()
    {
        if (_bindExpiredTime.Second != -1 && _expiredTimeLabel != null)
        {
            _expiredTimeLabel.SetTimer(_bindExpiredTime);
        }
    }

    private void OnDisable()
    {
        if (_expiredTimeLabel != null)
        {
            _expiredTimeLabel.Clear();
        }
    }
    
    /// <summary>
    /// Looks up child widgets by name, so the prefab's child names must match these strings; the
    /// sprite, table, icon and price are searched under the buy button and its table. Leaves the
    /// card, expiry label and value tag hidden until RenderItem shows them, and points the drag
    /// component at the given scroll view so dragging a banner scrolls that view.
    /// </summary>
    public void Init(AcUIScrollView scrollView)
    {
        AcGameObject.FindComponent(gameObject, "BannerTexture", ref _bannerTexture);
        AcGameObject.FindComponent(gameObject, "Label_Title", ref _titleLabel);
        AcGameObject.FindComponent(gameObject, "Label_Promotion", ref _promotionLabel);
        AcGameObject.FindComponent(gameObject, "Label_Desc", ref _descLabel);
        _goodsDescLabelObj = AcGameObject.FindChild(gameObject, "Label_GoodsDesc");
        // The extra goods line gets its text only here; RenderItem just toggles whether it is
        // shown.
        AcSingleton<AcUIManager>.Instance.SetUILabel(_goodsDescLabelObj, _goodsDescLabelObj.name, "Lobby_LUI/Shop_Banner_Promotion_Add/ElephantPack");
        
        AcGameObject.FindComponent(gameObject, "Btn_Buy", ref _buyButton);
        AcGameObject.FindComponent(_buyButton.gameObject, "Sprite_Btn", ref _buttonBackgroundSprite);
        AcGameObject.FindComponent(_buyButton.gameObject, "Table", ref _table);
        AcGameObject.FindComponent(_table.gameObject, "Sprite_AssetIcon", ref _assetIconSprite);
        AcGameObject.FindComponent(_table.gameObject, "Label_Price", ref _priceLabel);

        AcGameObject.FindComponent(gameObject, "Label_ExpiredTime", ref _expiredTimeLabel);
        
        _valueTag = AcGameObject.FindChild(gameObject, "Value");
        AcGameObject.FindComponent(_valueTag, "Label_Value", ref _valueLabel);
        
        gameObject.SetActive(false);
        _expiredTimeLabel.gameObject.SetActive(false);
        _valueTag.SetActive(false);
        
        GetComponent<UIDragScrollView>().scrollView = scrollView;
    }

    /// <summary>
    /// Binds a banner config and shows the card. If GameDB has no product for the id taken from the
    /// config, the method returns early and the card keeps whatever visibility it had.
    /// </summary>
    public void RenderItem(AcBannerConfig bannerConfig, bool isPurchased)
    {
        var product = GameDB.product.Find(AcProductConfig.GetProductId(bannerConfig.GetProductName()));
        _bindConfig = bannerConfig;

        if (product is null || _bindConfig is null)
        {
            return;
        }
        
        if (_bannerTexture != null)
        {
            _bannerTexture.mainTexture = _bindConfig.GetTexture();
        }
        
        SetLabel(_bindConfig, AcE_BannerLabelType.TITLE, _titleLabel);
        SetLabel(_bindConfig, AcE_BannerLabelType.PROMOTION, _promotionLabel);
        SetLabel(_bindConfig, AcE_BannerLabelType.DESCRIPTION, _descLabel);
        SetLabel(_bindConfig, AcE_BannerLabelType.WORTH, _valueLabel);

        _goodsDescLabelObj.SetActive(_bindConfig.GetProductName() == ProductName.LEAGUE_UP_ELEPHANT);

        // The worth tag is shown only when the config gave the value label non-empty text.
        if (string.IsNullOrEmpty(_valueLabel.text) is false)
        {
            _valueTag.gameObject.SetActive(true);
        }
        
        var promotion = AcSingleton<AcProductManager>.Instance.GetPromotion(product.productId);
        
        if (promotion is not null && promotion.endDtm.HasValue && _expiredTimeLabel != null)
        {
            // Stored before the card is activated below, so the OnEnable that fires when the card
            // goes from inactive to active already sees this end time.
            _bindExpiredTime = promotion.endDtm ?? System.DateTime.Now;
        }
        
        gameObject.SetActive(true);
        
        // A purchased card shows a fixed localized text instead of a price, hides the currency
        // icon, greys the button and disables its collider so it can no longer be clicked.
        if (isPurchased)
        {
            _priceLabel.text = LocalizationDB.Dynamic("구매완료");
            _assetIconSprite.gameObject.SetActive(false);
            _buttonBackgroundSprite.GrayScale(true);
            _buyButton.GetComponent<Collider2D>().enabled = false;
        }
        else
        {
            _buttonBackgroundSprite.GrayScale(false);
            // Uses the promotion's sale price when a promotion exists; otherwise the list price is
            // rounded down, so a price of 4.99 becomes 4.
            var salePrice = promotion?.getSalePrice(product) ?? Mathf.FloorToInt(product.price);
            SetButton(product, salePrice);    
        }
        
        // Re-lays out the button's table after the icon may have been shown or hidden, so the
        // price and icon stay aligned.
        _table.Reposition();
        AcSingleton<AcShopItemBuildManager>.Instance.AddOnClickItem(product, _buyButton);
        
        _bindProductName = bannerConfig.GetProductName();
    }

    private void SetLabel(AcBannerConfig bannerConfig, AcE_BannerLabelType labelType, UILabel label)
    {
        if (label != null)
        {
            label.text = bannerConfig.GetLabel(labelType);
        }
    }
    
    /// <summary>
    /// In-app purchases show a store-localized price string and no icon; cash and gold show the
    /// bare number with the matching currency sprite. Any other purchase method leaves the label
    /// and icon as they were.
    /// </summary>
    private void SetButton(Product product, int salePrice)
    {
        switch (product.purchaseMethod)
        {
            case PurchaseMethod.IAP:
                _priceLabel.text = AcSingleton<AcProductManager>.Instance.GetLocalizedPrice(product, salePrice);
                _assetIconSprite.gameObject.SetActive(false);
                return;
            case PurchaseMethod.CASH:
            case PurchaseMethod.GOLD:
                _priceLabel.text = salePrice.ToString();
                _assetIconSprite.spriteName = product.purchaseMethod.GetSpriteName();
                _assetIconSprite.gameObject.SetActive(true);
                return;
        }
    }
}
