/// <summary>
/// 글자를 입력 받는 메세지 박스. 확인을 누르면 입력한 글자를 onChangeCallback 으로 넘겨준다.
/// 다시 입력받는 handler 가 있으면 빈 입력은 실패: 에러 박스의 확인(ERROR_OK)을 handler 에 넘긴다.
/// </summary>
public class AcUIG_MessageBox_Input : AcUIG_MessageBox
{
    private UIInput _input;
    private System.Action<string> _onChangeCallback;
    private Callback_MESSAGE_BOX _handler;

    protected override void _Awake()
    {
        AcGameObject.FindComponent(gameObject, "Input", ref _input);
    }

    public void ShowMessage(AcMessageBoxInfo_Input info)
    {
        ShowCustomMessage(info.message, string.Empty, GameText(info.textOK), GameText(info.textCancel), info.type, info.handler);
        _input.value = string.Empty;
        _input.keyboardType = info.keyboardType;
        _onChangeCallback = info.onChangeCallback;
        _handler = info.handler;
    }

    protected override void OnClick_OK()
    {
        string value = _input.value;
        System.Action<string> onChange = _onChangeCallback;
        if (_handler != null && string.IsNullOrWhiteSpace(value))
        {
            Callback_MESSAGE_BOX handler = _handler;
            string message = _lblMessage.text;
            Close();
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(message, AcE_MESSAGE_BOX_TYPE.ERROR_OK, handler);
            return;
        }
        base.OnClick_OK();
        if (onChange != null)
            onChange(value);
    }

    // 뒤로 가기는 입력 없이 닫는다 (CANCEL)
    public override bool OnBack()
    {
        if (!gameObject.activeSelf)
            return false;
        OnClick_Cancel();
        return true;
    }

    static string GameText(string key)
    {
        return string.IsNullOrEmpty(key) ? null : LocalizationDB.Dynamic(key);
    }
}
