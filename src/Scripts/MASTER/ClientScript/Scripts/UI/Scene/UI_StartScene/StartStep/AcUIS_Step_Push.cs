/// <summary>
/// 푸시 알림 등록 단계.
/// </summary>
public class AcUIS_Step_Push : AcUIS_StepBase
{
    protected override void _Excute()
    {
        SetStateUI("Doing push registration");
        End();
    }
}
