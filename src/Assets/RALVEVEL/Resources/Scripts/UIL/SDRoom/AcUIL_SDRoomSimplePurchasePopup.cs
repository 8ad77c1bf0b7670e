/*
 * Shows a purchase confirmation that takes its message, currency icon and price from a Product in
 * a four-part tuple. _isOk records whether purchase was pressed. _Close runs the cancel action
 * only when it was not, and then drops both actions.
 */
using System;
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_SDRoomSimplePurchasePopup : AcUIPopup
{
    private const int MIN_PANEL_DEPTH = 61;

    private UILabel _messageLabel;

    private UITable _priceTable;

    private UISprite _assetSprite;

    private UILabel _priceLabel;

    private UIPanel _mainPanel;

    private bool _isOk;

    private Action _bindOkCallback;

    private Action _bindCancelCallback;

    private void Awake()
    {
        AcGameObject.FindComponent<UILabel>(AcGameObject.FindChild(base.gameObject, "OnlyMessage"), "Label_Message", ref _messageLabel, false);
        GameObject gameObject = AcUIButton.EventClick(base.gameObject, "Button_Purchase", OnClickPurchaseButton, AcE_SOUND_FX_TYPE.UI_BTN);
        AcGameObject.FindComponent<UITable>(gameObject, "Table", ref _priceTable, false);
        AcGameObject.FindComponent<UISprite>(gameObject, "Sprite_Icon", ref _assetSprite, false);
        AcGameObject.FindComponent<UILabel>(gameObject, "Label", ref _priceLabel, false);
        _mainPanel = GetComponent<UIPanel>();
        AcUIButton.EventClick(base.gameObject, "Button_Purchase", OnClickPurchaseButton, AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(base.gameObject, "BTN_Close", Close, AcE_SOUND_FX_TYPE.UI_BTN);
    }

    protected override void _SetData(object data)
    {
        if (!(data is Tuple<Product, string, Action, Action> tuple))
        {
            return;
        }
        (Product purchaseProduct, string message, Action okCallback, Action cancelCallback) = tuple;
        _messageLabel.text = message;
        // The icon comes from the product's purchase method, and the price is its plain number.
        _assetSprite.spriteName = purchaseProduct.purchaseMethod.GetSpriteName();
        _priceLabel.text = purchaseProduct.price.ToString();
        _priceTable.Reposition();
        _mainPanel.depth = 61;
        _bindOkCallback = okCallback;
        _bindCancelCallback = cancelCallback;
        // Clears the flag for each new purchase, so a dismissal counts as a cancel.
        _isOk = false;
    }

    protected override void _Close()
    {
        if (!_isOk)
        {
            _bindCancelCallback?.Invoke();
        }
        _bindOkCallback = null;
        _bindCancelCallback = null;
    }

    private void OnClickPurchaseButton()
    {
        // Set before the OK action runs, so _Close skips the cancel action for this purchase.
        _isOk = true;
        _bindOkCallback?.Invoke();
        Close();
    }
}
