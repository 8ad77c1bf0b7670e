/// <summary>
/// 시나리오 정보 요청 단계.
/// </summary>
public class AcUIS_Step_ScenarioRequest : AcUIS_StepBase
{
    protected override void _Excute()
    {
        SetStateUI("Doing scenario request");
        // Two requests in sequence: first the task list, saved to player info, then the cleared
        // tasks, which set the tutorial flag before End.
        RequestDelegate.request<ScenarioApi.TaskResult>(ScenarioApi.GetTaskList(), (err, res) =>
        {
            if (err != null)
            {
                // Any error reruns the whole step after 1 s, fetching the task list again, with no
                // retry limit.
                DelayCall(_Excute, 1f);
                return;
            }
            AcSingleton<AcPlayerInfo>.Instance.p_tasksSummaries = res.tasks;
            RequestDelegate.request<ScenarioApi.ScenarioClearedTaskResult>(ScenarioApi.ScenarioClearedTask(), (clearedErr, cleared) =>
            {
                if (clearedErr != null)
                {
                    DelayCall(_Excute, 1f);
                    return;
                }
                // True only when the cleared task ids include the tutorial scenario code.
                AcSingleton<AcTutorialManager>.Instance.ingameTutorialClear = cleared.clearedTask.Contains((int)AcUIL_GameReadyPart_SinglePlay.AcE_SCENARIO_CODE.TutorialMode);
                End();
            });
        });
    }
}
