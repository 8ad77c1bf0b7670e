/*
 * Shows a one-step purchase confirmation. _Awake looks up the labels, sprites and buttons once,
 * and _SetData fills them from a PopupData. The purchase button closes the popup and then runs the
 * caller's callback. _data is held from _SetData until _Close, and both click handlers read it, so
 * they need _SetData to have run first.
 */
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 간단 구매 팝업. 상품 아이콘, 설명, 가격을 보여주고 구매를 누르면 callback 을 부른다.
/// </summary>
public class AcUIL_Simple_Purchase_Popup : AcUIPopup
{
    /// <summary>
    /// The content for one showing. A null atlas hides the goods sprite, and isFree hides the price
    /// icon and replaces the price with localized text.
    /// </summary>
    public class PopupData
    {
        public string message;
        public INGUIAtlas atlas;
        public string spriteName;
        public PurchaseMethod purchaseMethod;
        public string price;
        public System.Action callback;
        public bool isShowBpTag;
        public bool isFree;
        public bool isShowToolTip;
        public string toolTipKey;
    }

    private UILabel _lblMessage;
    private UISprite _sprGoods;
    private UISprite _sprPriceIcon;
    private UILabel _lblPrice;
    private UITable _priceTable;
    private GameObject _bpTagObj;
    private GameObject _toolTipBtnObj;
    private PopupData _data;

    protected override void _Awake()
    {
        AcGameObject.FindComponent(gameObject, "Label_Message", ref _lblMessage);
        AcGameObject.FindComponent(gameObject, "Sprite_Goods", ref _sprGoods);
        _bpTagObj = AcGameObject.FindChild(gameObject, "BpTag");
        _toolTipBtnObj = AcUIButton.EventClick(gameObject, "Btn_ToolTip", OnClick_ToolTip, AcE_SOUND_FX_TYPE.UI_BTN);
        GameObject purchaseBtn = AcUIButton.EventClick(gameObject, "Button_Purchase", OnClick_Purchase, AcE_SOUND_FX_TYPE.UI_BTN);
        // The price table, price icon and price label are found under the purchase button, not
        // under the popup root.
        AcGameObject.FindComponent(purchaseBtn, "Table", ref _priceTable);
        AcGameObject.FindComponent(purchaseBtn, "Sprite_Icon", ref _sprPriceIcon);
        AcGameObject.FindComponent(purchaseBtn, "Label", ref _lblPrice);
    }

    protected override void _SetData(object data)
    {
        _data = (PopupData)data;
        _lblMessage.text = _data.message;
        _sprGoods.gameObject.SetActive(_data.atlas != null);
        if (_data.atlas != null)
        {
            _sprGoods.atlas = _data.atlas;
            _sprGoods.spriteName = _data.spriteName;
        }
        _sprPriceIcon.gameObject.SetActive(!_data.isFree);
        // The icon's sprite name is set even when isFree has just hidden the icon.
        _sprPriceIcon.spriteName = _data.purchaseMethod.GetSpriteName();
        _lblPrice.text = _data.isFree ? LocalizationDB.Dynamic("무료") : _data.price;
        // Runs after the icon is toggled and the price text changes, so the table lays out its
        // children again for the new sizes.
        _priceTable.Reposition();
        _bpTagObj.SetActive(_data.isShowBpTag);
        _toolTipBtnObj.SetActive(_data.isShowToolTip);
    }

    protected override void _Close()
    {
        _data = null;
    }

    private void OnClick_ToolTip()
    {
        // The tooltip is anchored to the tooltip button and opens above it.
        AcSingleton<AcUIManager>.Instance.p_tooltipBox.ShowMessageFromGameText(_data.toolTipKey, _toolTipBtnObj, E_DIRECTION.Top);
    }

    private void OnClick_Purchase()
    {
        // The callback is copied to a local before Close because _Close sets _data to null. The
        // popup is already closed by the time the callback runs.
        System.Action callback = _data.callback;
        Close();
        if (callback != null)
            callback();
    }
}
