/// <summary>
/// 기술실의 곰 포인트 탭: 곰 포인트 룰렛 화면으로 가는 입구. 오늘의 무료 룰렛이 남았는지, 다음 무료까지 남은 시간을 보여준다.
/// </summary>
public class AcUIL_TechnologyPart_BearPoint : AcUIPart
{
    private UILabel _freeLabel;

    private void Awake()
    {
        AcGameObject.FindComponent(AcUIButton.EventClick(gameObject, "Btn_Roulette", OnClick_Roulette, AcE_SOUND_FX_TYPE.UI_BTN), "Label_Free", ref _freeLabel);
    }

    public override void _ChangePart()
    {
        UserApi.RequestFreeBpRouletteTime(res =>
        {
            _freeLabel.text = res.remainTime <= 0 ? LocalizationDB.Dynamic("무료") : AcTime.GetTimeToString_AutoUseTwoUnit((int)res.remainTime, false);
        });
        p_scene._ChangeScene(p_scene.p_curPart);
    }

    public override void _ClosePart()
    {
    }

    public override bool _OnBack()
    {
        return false;
    }

    private void OnClick_Roulette()
    {
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_TechnologyBearPoint);
    }
}
