/// <summary>
/// 게임 준비의 보급상자 도움말: 보급상자가 무엇이고 어떻게 쓰는지 보여준다.
/// </summary>
public class AcUIL_GameReady_Help_Popup : AcUIPopup
{
    private UILabel _descLabel;

    protected override void _Awake()
    {
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Title", "보급상자");
        AcGameObject.FindComponent(gameObject, "Label_Desc", ref _descLabel);
    }

    protected override void _SetData(object data)
    {
        _descLabel.text = LocalizationDB.Dynamic("LOBBY_START_READY_SUPPLYBOX_HELP");
    }

    protected override void _Close() { }
}
