/*
 * Builds GET requests for scenario endpoints keyed by a task number. Two of them are sent through
 * RequestGetTaskStatus and RequestGetTaskList, which log failures and forward only successful
 * results, without a loading overlay. The nested classes are the response shapes.
 */
using System;
using System.Collections.Generic;
using BlackSurvival.Model;
using Neptune.Http;

public class ScenarioApi
{
    public static HttpRequest GetTaskList()
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/scenario/clearedScenario", new object[0]), null);
    }

    public static HttpRequest GetTaskStatus(int taskNum)
    {
        // The path is formatted locally and then passed with no extra arguments. For example,
        // taskNum 3 gives "/scenario/3/rewardAndClearedCount".
        return HttpRequestFactory.Get(ApiConstants.Url(string.Format("/scenario/{0}/rewardAndClearedCount", taskNum), new object[0]), null);
    }

    public static HttpRequest ScenarioStart(int taskNum)
    {
        // Here taskNum is passed to Url as an argument for the {0} placeholder instead of being
        // formatted locally.
        return HttpRequestFactory.Get(ApiConstants.Url("/scenario/{0}/start", new object[] { taskNum }), null);
    }

    public static HttpRequest ScenarioClear(int taskNum)
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/scenario/{0}/clear", new object[] { taskNum }), null);
    }

    public static HttpRequest ScenarioClearedTask()
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/scenario/clearedTask", new object[0]), null);
    }

    /// <summary>
    /// The scenario code's numeric value is used directly as the task number in the request path.
    /// </summary>
    public static void RequestGetTaskStatus(AcUIL_GameReadyPart_SinglePlay.AcE_SCENARIO_CODE scenarioCode, Action<TaskInfoResult> resCallback)
    {
        RequestDelegate.request(
            GetTaskStatus((int)scenarioCode),
            delegate (RequestDelegateError err, TaskInfoResult res)
            {
                // A failure is only logged. resCallback is not called, so the caller receives
                // nothing on error.
                if (null != err)
                {
                    AcLogger.LogError(err.message);
                    return;
                }

                if (null != resCallback)
                {
                    resCallback(res);
                }
            });
    }

    public static void RequestGetTaskList(Action<TaskResult> resCallback)
    {
        RequestDelegate.request(
            GetTaskList(),
            delegate (RequestDelegateError err, TaskResult res)
            {
                if (null != err)
                {
                    AcLogger.LogError(err.message);
                    return;
                }

                if (null != resCallback)
                {
                    resCallback(res);
                }
            });
    }

    public class TaskResult
    {
        public List<TaskSummary> tasks;
    }

    public class TaskInfoResult
    {
        public TaskInfo clearedTask;
    }

    public class StagePlayStatusResult
    {
        public List<TaskSummary> tasks;
    }

    /// <summary>
    /// Returns the reward for a cleared scenario together with a serverCheck flag.
    /// </summary>
    public class ScenarioClearResult
    {
        public TaskReward taskReward;
        public bool serverCheck;
    }
    
    /// <summary>
    /// Carries server-check flags and the message to accompany them.
    /// </summary>
    public class ServerTimeResult
    {
        public bool serverCheck;
        public bool beforeServerCheck;

        public string serverCheckMessage;
    }

    public class ScenarioClearedTaskResult
    {
        public List<int> clearedTask;
    }
}
