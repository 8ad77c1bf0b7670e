/*
 * Drives one shared popup object. Child references and button handlers are connected once. Each
 * show method first resets the popup through CustomSimplePopup, which hides the input, reward and
 * price sections, and then turns on only the section it needs. A button press hides the popup and
 * then runs the callback most recently stored for that button.
 */
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 게임 화면의 공용 팝업. 제목, 설명, 한두 개의 버튼을 보여주고, 글자 입력, 보상, 가격 표시를 더할 수 있다.
/// 버튼을 누르면 팝업을 닫고 그 버튼의 콜백을 부른다.
/// </summary>
public class PopUpControl : MonoBehaviour
{
    public static PopUpControl inst;

    /// <summary>
    /// Guards InitConnectObject so lookups and click handlers are registered only once, even though
    /// Awake and every CustomSimplePopup call it.
    /// </summary>
    private bool _isConnected;
    private GameObject _titleObj;
    private GameObject _errorObj;
    private UILabel _titleLabel;
    private UILabel _descLabel;
    private GameObject _leftBtnObj;
    private GameObject _rightBtnObj;
    private UIInput _input;
    private GameObject _rewardObj;
    private UISprite _rewardSprite;
    private UILabel _rewardLabel;
    private GameObject _priceObj;
    private UISprite _priceSprite;
    private UILabel _priceLabel;
    /// <summary>
    /// Both callbacks are replaced, possibly with null, on every CustomSimplePopup call, so a new
    /// popup drops the previous popup's handlers.
    /// </summary>
    private EventDelegate.Callback _onLeft;
    private EventDelegate.Callback _onRight;

    private void Awake()
    {
        InitConnectObject();
    }

    public void InitConnectObject()
    {
        if (_isConnected)
            return;
        _isConnected = true;
        _titleObj = AcGameObject.FindChild(gameObject, "Title");
        _errorObj = AcGameObject.FindChild(gameObject, "Sprite_Error");
        AcGameObject.FindComponent(gameObject, "Label_Title", ref _titleLabel);
        AcGameObject.FindComponent(gameObject, "Label_Desc", ref _descLabel);
        // The lambdas read _onLeft and _onRight at click time, so handlers registered once still
        // run whatever callbacks the latest popup stored.
        _leftBtnObj = AcUIButton.EventClick(gameObject, "Btn_Left", () => OnClick(_onLeft), AcE_SOUND_FX_TYPE.UI_BTN);
        _rightBtnObj = AcUIButton.EventClick(gameObject, "Btn_Right", () => OnClick(_onRight), AcE_SOUND_FX_TYPE.UI_BTN);
        AcGameObject.FindComponent(gameObject, "Input", ref _input);
        _rewardObj = AcGameObject.FindChild(gameObject, "Reward");
        AcGameObject.FindComponent(_rewardObj, "Sprite_Icon", ref _rewardSprite);
        AcGameObject.FindComponent(_rewardObj, "Label", ref _rewardLabel);
        _priceObj = AcGameObject.FindChild(gameObject, "Price");
        AcGameObject.FindComponent(_priceObj, "Sprite_Icon", ref _priceSprite);
        AcGameObject.FindComponent(_priceObj, "Label", ref _priceLabel);
    }

    public bool IsOpen()
    {
        return gameObject.activeSelf;
    }

    public void ClosePopUp()
    {
        gameObject.SetActive(false);
    }

    public string GetInputValue()
    {
        return _input.value;
    }

    public void ClearInput()
    {
        _input.value = string.Empty;
    }

    public void CustomSimplePopup(ButtonCountType buttonCount, PopupTitleType titleType, string title, string desc, string leftText, string rightText, EventDelegate.Callback onLeft = null, EventDelegate.Callback onRight = null)
    {
        // The popup is shown first; InitConnectObject then returns at once if Awake already
        // connected the children, and otherwise connects them before the fields below are used.
        gameObject.SetActive(true);
        InitConnectObject();
        _titleObj.SetActive(titleType != PopupTitleType.NOTITLE);
        _errorObj.SetActive(titleType == PopupTitleType.ERROR);
        _titleLabel.text = title;
        _descLabel.text = desc;
        AcSingleton<AcUIManager>.Instance.SetUILabel(_leftBtnObj, "Label", leftText);
        AcSingleton<AcUIManager>.Instance.SetUILabel(_rightBtnObj, "Label", rightText);
        // For one-button popups the right button is hidden, but its label text and callback are
        // still stored.
        _rightBtnObj.SetActive(buttonCount == ButtonCountType.TWO);
        _onLeft = onLeft;
        _onRight = onRight;
        // These sections are hidden on every call; InputPopup, NicknameChangePopup and
        // RewardPopup2 re-enable only their own section afterwards.
        _input.gameObject.SetActive(false);
        _rewardObj.SetActive(false);
        _priceObj.SetActive(false);
    }

    public void TwoButtonAlert(string title, string desc, EventDelegate.Callback onYes, EventDelegate.Callback onNo)
    {
        // The left button means yes and the right button means no.
        CustomSimplePopup(ButtonCountType.TWO, PopupTitleType.DEFAULT, title, desc, "예", "아니오", onYes, onNo);
    }

    public void Error(string title, string desc, EventDelegate.Callback onOK)
    {
        // One button only, so the right button's cancel label and its null callback are never
        // reachable.
        CustomSimplePopup(ButtonCountType.ONE, PopupTitleType.ERROR, title, desc, "확인", "취소", onOK);
    }

    /// <summary>
    /// 글자 입력 팝업. isShowCancel 이면 취소 버튼도 보여준다.
    /// </summary>
    public void InputPopup(UIInput.KeyboardType keyboardType, string title, string desc, string okText, bool isShowCancel, EventDelegate.Callback onOK, EventDelegate.Callback onCancel)
    {
        // When isShowCancel is false only the OK button shows, and onCancel is stored but cannot
        // be pressed.
        CustomSimplePopup(isShowCancel ? ButtonCountType.TWO : ButtonCountType.ONE, PopupTitleType.DEFAULT, title, desc, okText, "취소", onOK, onCancel);
        _input.gameObject.SetActive(true);
        _input.keyboardType = keyboardType;
        // Clearing after activation means each input popup starts empty, whatever was typed the
        // last time it was open.
        ClearInput();
    }

    public void NicknameChangePopup(UIInput.KeyboardType keyboardType, string title, string desc, int price, PurchaseMethod purchaseMethod, INGUIAtlas atlas, string spriteName, string okText, bool isShowCancel, EventDelegate.Callback onOK)
    {
        // No cancel callback is passed, so the cancel button only closes the popup.
        InputPopup(keyboardType, title, desc, okText, isShowCancel, onOK, null);
        _priceObj.SetActive(true);
        _priceSprite.atlas = atlas;
        _priceSprite.spriteName = spriteName;
        _priceLabel.text = price.ToString();
    }

    public void RewardPopup2(string desc, string rewardName, long amount, INGUIAtlas atlas, string spriteName)
    {
        // No callbacks are given, so OK only closes the popup.
        CustomSimplePopup(ButtonCountType.ONE, PopupTitleType.NOTITLE, string.Empty, desc, "확인", "취소");
        _rewardObj.SetActive(true);
        _rewardSprite.atlas = atlas;
        _rewardSprite.spriteName = spriteName;
        // For example, rewardName "Gold" with amount 500 shows "Gold x500".
        _rewardLabel.text = string.Format("{0} x{1}", rewardName, amount);
    }

    private void OnClick(EventDelegate.Callback callback)
    {
        // Closing before the callback lets the callback open another popup on this same object
        // without it being hidden straight after.
        ClosePopUp();
        if (callback != null)
            callback();
    }
}
