/// <summary>
/// 입력 메세지 박스에 보여줄 정보.
/// </summary>
public class AcMessageBoxInfo_Input
{
    public string message;
    public string textOK;
    public string textCancel;
    public AcE_MESSAGE_BOX_TYPE type;
    public Callback_MESSAGE_BOX handler;
    public UIInput.KeyboardType keyboardType;
    public System.Action<string> onChangeCallback;
}
