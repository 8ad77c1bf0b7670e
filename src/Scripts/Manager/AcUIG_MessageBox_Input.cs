/// <summary>
/// 글자를 입력 받는 메세지 박스. 확인을 누르면 입력한 글자를 onChangeCallback 으로 넘겨준다.
/// </summary>
public class AcUIG_MessageBox_Input : AcUIG_MessageBox
{
    private UIInput _input;
    private System.Action<string> _onChangeCallback;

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
    }

    protected override void OnClick_OK()
    {
        string value = _input.value;
        System.Action<string> onChange = _onChangeCallback;
        base.OnClick_OK();
        if (onChange != null)
            onChange(value);
    }

    static string GameText(string key)
    {
        return string.IsNullOrEmpty(key) ? null : LocalizationDB.Dynamic(key);
    }
}
