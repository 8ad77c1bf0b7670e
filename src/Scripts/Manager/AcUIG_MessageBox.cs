/*
 * Shows one reusable modal box. Every Show overload funnels into the six-argument
 * ShowCustomMessage, which stores the box type and callback, then sets the title, message, button
 * visibility and labels. The stored type decides how many buttons show, what back does, which
 * confirm value a press reports and the default labels. A press goes through Confirm, which closes
 * the box before calling the callback. Subclasses add setup through _Awake and may override
 * OnClick_OK.
 */
using UnityEngine;

/// <summary>
/// 알림 메세지 박스. 제목, 내용, 버튼을 보여주고 누른 버튼을 콜백으로 알려준다.
/// </summary>
public class AcUIG_MessageBox : AcUIGlobal
{
    protected UILabel _lblTitle;
    protected UILabel _lblMessage;
    protected GameObject _goBtnOK;
    protected GameObject _goBtnCancel;
    protected UILabel _lblOK;
    protected UILabel _lblCancel;
    protected AcE_MESSAGE_BOX_TYPE _type;
    private Callback_MESSAGE_BOX _callback;

    protected void Awake()
    {
        AcGameObject.FindComponent(gameObject, "Label_Title", ref _lblTitle);
        AcGameObject.FindComponent(gameObject, "Label_Message", ref _lblMessage);
        _goBtnOK = AcUIButton.EventClick(gameObject, "Button_OK", OnClick_OK, AcE_SOUND_FX_TYPE.UI_BTN);
        _goBtnCancel = AcUIButton.EventClick(gameObject, "Button_Cancel", OnClick_Cancel, AcE_SOUND_FX_TYPE.UI_BTN);
        AcGameObject.FindComponent(_goBtnOK, "Label", ref _lblOK);
        AcGameObject.FindComponent(_goBtnCancel, "Label", ref _lblCancel);
        // _Awake runs after the shared labels and buttons are found, so subclasses can search
        // under _goBtnOK.
        _Awake();
    }

    protected virtual void _Awake() { }

    public void ShowMessage(string message, AcE_MESSAGE_BOX_TYPE type = AcE_MESSAGE_BOX_TYPE.OK, Callback_MESSAGE_BOX callback = null)
    {
        ShowMessage(message, string.Empty, type, callback);
    }

    public void ShowMessage(string message, string title, AcE_MESSAGE_BOX_TYPE type, Callback_MESSAGE_BOX callback = null)
    {
        ShowCustomMessage(message, title, null, null, type, callback);
    }

    public void ShowMessageFromGameText(string message, AcE_MESSAGE_BOX_TYPE type = AcE_MESSAGE_BOX_TYPE.OK, Callback_MESSAGE_BOX callback = null)
    {
        ShowMessage(LocalizationDB.Dynamic(message), type, callback);
    }

    public void ShowMessageFromGameText(string message, string title, AcE_MESSAGE_BOX_TYPE type, Callback_MESSAGE_BOX callback = null)
    {
        ShowMessage(LocalizationDB.Dynamic(message), LocalizationDB.Dynamic(title), type, callback);
    }

    public void ShowCustomMessage(string message, string title, string textOK, AcE_MESSAGE_BOX_TYPE type, Callback_MESSAGE_BOX callback)
    {
        ShowCustomMessage(message, title, textOK, null, type, callback);
    }

    /// <summary>
    /// 버튼 글자를 지정해서 보여준다. null 이면 기본 글자를 쓴다.
    /// </summary>
    public void ShowCustomMessage(string message, string title, string textOK, string textCancel, AcE_MESSAGE_BOX_TYPE type, Callback_MESSAGE_BOX callback)
    {
        gameObject.SetActive(true);
        _type = type;
        _callback = callback;
        _lblTitle.text = string.IsNullOrEmpty(title) ? LocalizationDB.Dynamic("알림") : title;
        _lblMessage.text = message;

        // None hides both buttons, so only back can close the box; two-button types add Cancel
        // next to OK.
        _goBtnOK.SetActive(type != AcE_MESSAGE_BOX_TYPE.None);
        _goBtnCancel.SetActive(IsTwoButton());
        // Both labels are set even when Cancel is hidden; null picks the type's default text,
        // while an empty string stays empty.
        _lblOK.text = textOK ?? DefaultText(true);
        _lblCancel.text = textCancel ?? DefaultText(false);
    }

    public override bool OnBack()
    {
        if (!gameObject.activeSelf)
            return false;

        // Back counts as Cancel on a two-button or None box and as OK otherwise, so an ERROR_OK
        // box reports ERROR_OK on back.
        if (IsTwoButton() || _type == AcE_MESSAGE_BOX_TYPE.None)
            OnClick_Cancel();
        else
            OnClick_OK();
        return true;
    }

    public void Close()
    {
        // Closing from outside drops the callback without calling it, so a later press can't fire
        // a stale one.
        _callback = null;
        gameObject.SetActive(false);
    }

    protected virtual void OnClick_OK()
    {
        Confirm(ConfirmType(true));
    }

    protected void OnClick_Cancel()
    {
        Confirm(ConfirmType(false));
    }

    protected void Confirm(AcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
    {
        // The callback is copied before Close clears the field. Close runs first, so a callback
        // that shows a new message in this box is not hidden right after.
        Callback_MESSAGE_BOX callback = _callback;
        Close();
        if (callback != null)
            callback(confirm);
    }

    bool IsTwoButton()
    {
        switch (_type)
        {
            case AcE_MESSAGE_BOX_TYPE.OK_CANCEL:
            case AcE_MESSAGE_BOX_TYPE.YES_NO:
            case AcE_MESSAGE_BOX_TYPE.ERROR_OK_CANCEL:
            case AcE_MESSAGE_BOX_TYPE.ERROR_YES_NO:
            // PURCHASE_RETRY_OK counts as two-button: OK is labeled retry and reports CONFIRM,
            // while the second button is labeled OK and reports CANCEL.
            case AcE_MESSAGE_BOX_TYPE.PURCHASE_RETRY_OK:
                return true;
        }
        return false;
    }

    /// <summary>
    /// 눌린 버튼이 어떤 확인 타입인지. 에러 박스의 확인은 ERROR_OK, 두번째 버튼은 CANCEL.
    /// </summary>
    AcE_MESSAGE_BOX_CONFIRM_TYPE ConfirmType(bool isOK)
    {
        // Any second-button press reports CANCEL, whatever the type; for example, No on YES_NO.
        if (!isOK)
            return AcE_MESSAGE_BOX_CONFIRM_TYPE.CANCEL;

        switch (_type)
        {
            case AcE_MESSAGE_BOX_TYPE.ERROR_OK:
            case AcE_MESSAGE_BOX_TYPE.ERROR_OK_CANCEL:
            case AcE_MESSAGE_BOX_TYPE.ERROR_YES_NO:
                return AcE_MESSAGE_BOX_CONFIRM_TYPE.ERROR_OK;
            case AcE_MESSAGE_BOX_TYPE.PURCHASE_RETRY_OK:
                return AcE_MESSAGE_BOX_CONFIRM_TYPE.CONFIRM;
        }
        // Types not matched above, such as OK, OK_CANCEL and YES_NO, report plain OK.
        return AcE_MESSAGE_BOX_CONFIRM_TYPE.OK;
    }

    string DefaultText(bool isOK)
    {
        switch (_type)
        {
            case AcE_MESSAGE_BOX_TYPE.YES_NO:
            case AcE_MESSAGE_BOX_TYPE.ERROR_YES_NO:
                return LocalizationDB.Dynamic(isOK ? "예" : "아니오");
            case AcE_MESSAGE_BOX_TYPE.PURCHASE_RETRY_OK:
                return LocalizationDB.Dynamic(isOK ? "재시도" : "확인");
        }
        return LocalizationDB.Dynamic(isOK ? "확인" : "취소");
    }
}
