/// <summary>
/// 시나리오 정보 요청 단계.
/// </summary>
public class AcUIS_Step_ScenarioRequest : AcUIS_StepBase
{
    protected override void _Excute()
    {
        SetStateUI("Doing scenario request");
        End();
    }
}
