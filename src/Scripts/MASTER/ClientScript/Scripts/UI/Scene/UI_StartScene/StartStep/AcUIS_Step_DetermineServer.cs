using UnityEngine;

/// <summary>
/// 서버 분류 단계
/// </summary>
public class AcUIS_Step_DetermineServer : AcUIS_StepBase
{
    protected override void _Excute()
    {
        End();
    }

}
