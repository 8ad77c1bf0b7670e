/*
 * Static builders for the HTTP requests of the pass feature. They cover progress per user or
 * episode, status and payment updates, and rewards. Each method only builds a request through
 * HttpRequestFactory and leaves sending it to the caller. The nested result classes hold the data
 * of the matching responses.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using Neptune.Http;

public static class AglaiaPassApi
{
    public static HttpRequest getProgressList(long userNum)
    {
        // Progress of every episode for the given user.
        return HttpRequestFactory.Get(ApiConstants.Url("/aglaiaPass/{0}/progress", userNum));
    }

    public static HttpRequest getProgress(long userNum, int episode)
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/aglaiaPass/{0}/progress/{1}", userNum, episode));
    }

    public static HttpRequest addProgress(long userNum, int episode)
    {
        // Creates progress for the user's episode.
        return HttpRequestFactory.Post(ApiConstants.Url("/aglaiaPass/{0}/progress/{1}", userNum, episode));
    }

    public static HttpRequest updateProgressStatus(AglaiaPassProgress progress, AcE_AGLAIA_PASS_STATUS status)
    {
        // The status goes into the path as its integer value.
        return HttpRequestFactory.Put(ApiConstants.Url("/aglaiaPass/progress/{0}/status/{1}", progress.episode, (int)status));
    }

    public static HttpRequest paidProgress(AglaiaPassProgress progress, bool isPremium)
    {
        // Written as "true" or "false" in lower case, because bool.ToString gives "True" or
        // "False".
        return HttpRequestFactory.Put(ApiConstants.Url("/aglaiaPass/progress/{0}/paid/{1}", progress.episode, isPremium.ToString().ToLower()));
    }

    public static HttpRequest paidPoint(AglaiaPassProgress progress, int point, bool isPackage)
    {
        // Point amount and package flag both go into the path, the flag in lower case.
        return HttpRequestFactory.Put(ApiConstants.Url("/aglaiaPass/progress/{0}/point/{1}/{2}", progress.episode, point, isPackage.ToString().ToLower()));
    }

    public static HttpRequest addReward(int episode, int step, bool isPaid)
    {
        // Step and paid flag select the reward; the flag is lower case.
        return HttpRequestFactory.Post(ApiConstants.Url("/aglaiaPass/reward/{0}/{1}/{2}", episode, step, isPaid.ToString().ToLower()));
    }

    public static HttpRequest addRewardAvailable(int episode, AglaiaPassProgress progress)
    {
        // The only builder here that sends a body: the progress object itself.
        return HttpRequestFactory.Post(ApiConstants.Url("/aglaiaPass/reward/{0}/available", episode), progress);
    }

    public class ProgressListResult
    {
        public List<AglaiaPassProgress> aglaiaPassProgressList;
    }

    public class ProgressResult
    {
        public AglaiaPassProgress aglaiaPassProgress;
    }

    /// <summary>
    /// Response holding one progress and the rewards listed with it.
    /// </summary>
    public class getProgressResult
    {
        public AglaiaPassProgress aglaiaPassProgress;
        public List<AglaiaPassReward> aglaiaPassRewardList;
    }

    public class RewardResult
    {
        public AglaiaPassReward aglaiaPassReward;
    }
}
