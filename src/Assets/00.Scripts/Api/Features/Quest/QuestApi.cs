/*
 * Builds GET requests for the quest endpoints and wraps several of them in Request* helpers that
 * send the request through RequestDelegate.request and route the outcome to caller callbacks.
 * Helpers that show the loading overlay before sending hide it as the first step of the response
 * delegate, so it closes on both the error path and the success path. On error, every helper logs
 * the message and skips resCallback. RequestListAll and RequestClear also tell the caller about
 * the failure. The nested classes are the typed results those delegates receive.
 */
using System;
using System.Collections.Generic;
using BlackSurvival.Model;
using Neptune.Http;

public static class QuestApi
{
 	public static HttpRequest GemEventList()
	{
		return HttpRequestFactory.Get(ApiConstants.Url("/quest/gemEvent", new object[0]), null);
	}

    public static HttpRequest VoteEventList()
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/quest/voteEvent", new object[0]), null);
    }
	
    public static HttpRequest ListAll()
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/quest/all", new object[0]), null);
    }

    public static HttpRequest Clear(QuestProgress questProgress)
    {
        // The quest's questProgressId is concatenated into the path. A null questProgress throws a
        // NullReferenceException before any request is built.
        return HttpRequestFactory.Get(ApiConstants.Url("/quest/clear/" + questProgress.questProgressId, new object[0]), null);
    }

    public static HttpRequest ClearAll(QuestRenewalType renewalType)
    {
        // The enum is cast to int, so the path carries its numeric value. For example, a renewal
        // type with underlying value 2 yields "/quest/allClear/2".
        return HttpRequestFactory.Get(ApiConstants.Url("/quest/allClear/" + ((int) renewalType), new object[0]), null);
    }

    public static HttpRequest GetShareGameResult()
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/quest/shareGameResult", new object[0]), null);
    }

    public static HttpRequest ReplaceProgress(QuestProgress questProgress)
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/quest/replaceProgress/" + questProgress.questProgressId, new object[0]), null);
    }
    
    public static HttpRequest clearCheck()
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/quest/clear/check", new object[0]), null);
    }

    /// <summary>
    /// Uses two callbacks. On success, resCallback receives the list and then callback(true) runs.
    /// On error, only callback(false) runs, so resCallback never sees a failed result.
    /// </summary>
    public static void RequestListAll(Action<ListResult> resCallback, Action<bool> callback)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);

        RequestDelegate.request(
            QuestApi.ListAll(),
            delegate (RequestDelegateError err, ListResult res)
            {
                // The overlay is hidden before the error check, so both branches leave it closed.
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false);

                if (null != err)
                {
                    AcLogger.LogError(err.message);
                    
                    if (null != callback)
                    {
                        callback(false);
                    }
                    return;
                }

                if (null != resCallback)
                {
                    resCallback(res);
                }

                if (null != callback)
                {
                    callback(true);
                }
            });
    }
    
    /// <summary>
    /// There is no loading overlay here, and a failure is only logged. The caller gets no callback
    /// at all when the check fails.
    /// </summary>
    public static void RequestClearCheck(Action<clearCheckResult> resCallback)
    {
        RequestDelegate.request(
            QuestApi.clearCheck(),
            delegate (RequestDelegateError err, clearCheckResult res)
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
    
    /// <summary>
    /// errCallback must be non-null, because it is invoked on error without a null check.
    /// resCallback may be null.
    /// </summary>
    public static void RequestClear(QuestProgress questProgress, Action<ClearResult> resCallback, Action<RequestDelegateError> errCallback)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);

        RequestDelegate.request(
            QuestApi.Clear(questProgress),
            delegate (RequestDelegateError err, ClearResult res)
            {
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false);

                if (null != err)
                {
                    AcLogger.LogError(err.message);
                    // Hands the error to the caller after logging. This lets the caller react to a
                    // failed clear.
                    errCallback(err);
                    return;
                }

                if (null != resCallback)
                {
                    resCallback(res);
                }
            });
    }
    
    public static void RequestShareGameResult(Action<ShareGameResult> resCallback)
    {
        RequestDelegate.request(
            QuestApi.GetShareGameResult(),
            delegate (RequestDelegateError err, ShareGameResult res)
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
    
    /// <summary>
    /// The response is typed as ShareGameResult, the same single-flag class that
    /// RequestShareGameResult uses.
    /// </summary>
    public static void RequestReplaceProgress(QuestProgress questProgress, Action<ShareGameResult> resCallback)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);

        RequestDelegate.request(
            QuestApi.ReplaceProgress(questProgress),
            delegate (RequestDelegateError err, ShareGameResult res)
            {
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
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

    public class GemEventListResult
    {
        public List<QuestProgress> progressList;
    }

    /// <summary>
    /// Carries the progress list together with a flag for whether expired rewards exist.
    /// </summary>
    public class ListResult
    {
        public bool isExistExpiredReward;
        public List<QuestProgress> progressList;
    }

    /// <summary>
    /// Pairs the granted reward with the updated progress of the cleared quest.
    /// </summary>
    public class ClearResult
    {
        public Goods reward;
        public QuestProgress progress;
    }

    public class ClearAllResult
    {
        public bool isExistExpiredReward;
        public List<QuestProgress> progressList;
    }

    public class ShareGameResult
    {
        public bool quest;
    }
    
    /// <summary>
    /// Holds one completion flag per quest category, as returned by the clear-check endpoint.
    /// </summary>
    public class clearCheckResult
    {
        public bool dailyQuestClear;
        public bool weeklyQuestClear;
        public bool tutorialQuestClear;
        public bool dailyEventQuestClear;
        public bool aPassQuestClear;
    }
}
