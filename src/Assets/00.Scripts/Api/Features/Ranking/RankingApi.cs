/*
 * Builds GET requests for the league and top ranking endpoints. RequestTopRankings sends the
 * top-rankings request behind the loading overlay and hands the result to the caller.
 */
using System;
using System.Collections.Generic;
using Neptune.Http;

public static class RankingApi
{
    public static HttpRequest leagueRankings()
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/rankings/league", new object[0]), null);
    }

    public static HttpRequest topRankings()
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/rankings/top", new object[0]), null);
    }
    
    public static void RequestTopRankings(Action<RankingResult> resCallback)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
        RequestDelegate.request(
            topRankings(),
            delegate(RequestDelegateError err, RankingResult res)
            {
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
                
                // Unlike the other helpers, an error is logged without returning. resCallback
                // therefore still runs on failure, and callers should not assume res holds data.
                if (null != err)
                {
                    AcLogger.LogError(err.message);
                }

                if (null != resCallback)
                {
                    resCallback(res);
                }
            });
    }

    /// <summary>
    /// Holds the ranking list plus the requesting player's own entry in myRanking.
    /// </summary>
    public class RankingResult
    {
        public List<Ranking> rankings;
        public Ranking myRanking;
    }
}
