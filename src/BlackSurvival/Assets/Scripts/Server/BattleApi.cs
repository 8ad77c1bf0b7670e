/*
 * Builds HttpRequests for battle endpoints from ApiConstants.Url paths and holds the result types
 * that fill the envelope's payload. Only RequestPingServerList sends its request itself: through
 * RequestDelegate, with a loading indicator around the call.
 */
using BlackSurvival.Model;
using BlackSurvival.Model.Models;
using Neptune.Http;
using System.Collections.Generic;

public static class BattleApi
{
    public static HttpRequest GetPingServerList()
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/pingServerList"));
    }
    public static HttpRequest BattleRunning()
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/battle/running/request"));
    }
    public static HttpRequest BattleReward(LatencyBattleResultModel log)
    {
        return HttpRequestFactory.Post(ApiConstants.Url("/battle/result"), log);
    }
    public static HttpRequest DoubtHacking(bool isRooted, int maxAbuseTick)
    {
        // The bool is lowercased for the path, so (true, 5) gives "/battle/doubtHacking/true/5",
        // sent as a PUT with no body.
        var url = string.Format("/battle/doubtHacking/{0}/{1}", isRooted.ToString().ToLower(), maxAbuseTick);
        AcLogger.Log(url);
        return HttpRequestFactory.Put(ApiConstants.Url(url));
    }
    public static HttpRequest IsEnterableBetaMode()
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/battle/decisionStartGame"));
    }

    public static HttpRequest AllBattleRecord(int season, int userNum, int battleMode)
    {
        // Segments are season/userNum/battleMode; for example (3, 42, 1) gives
        // "/battle/record/all/3/42/1".
        return HttpRequestFactory.Get(ApiConstants.Url(string.Format("/battle/record/all/{0}/{1}/{2}", season, userNum, battleMode)));
    }

    public static HttpRequest CharacterBattleRecord(int season, long userNum, int battleMode, int characterCode)
    {
        return HttpRequestFactory.Get(ApiConstants.Url(string.Format("/battle/record/character/{0}/{1}/{2}/{3}", season, userNum, battleMode, characterCode)));
    }

    public static HttpRequest SeasonAllBattleRecord(int season, long userNum)
    {
        return HttpRequestFactory.Get(ApiConstants.Url(string.Format("/battle/record/detailAll/{0}/{1}", season, userNum)));
    }

    public static void RequestPingServerList()
    {
        // Shown here and hidden first thing in the callback, with the same second argument, so it
        // closes on success and failure alike.
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10);
        RequestDelegate.request<PingServerResult>(GetPingServerList(), (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10);
            // 실패하면 패스
            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }

            // Hands the server list to the ping checker to measure and record.
            SingletonMonoBehaviour<ArchPingChecker>.Instance.PingAndRecord(res.serverList);
        });
    }

    public class BattleEnterableResult
    {
        public BattleTime timeRange;
    }
    public class BattleRewardResult
    {
        public BattleResult battleResult;
    }
    public class BattleRunningResult
    {
        public bool isChatRestricted;
        public string battleHost;
        public bool isStarted; // 배틀 진행 여부
        public string battleSeatKey;
        public string roomKey;
    }

    public class AllBattleRecordResult
    {
        /// <summary>
        /// These stay null when the response omits them, which the lookups below allow for.
        /// </summary>
        public List<BattleRecordDetail> recordDetailList = null;
        public List<UserRadarInfo> userRadarInfoList = null;
        public List<UserRadarInfo> myRadarInfoList = null;

        public BattleRecord battleRecord;

        /// <summary>
        /// Returns the first entry for the given league. A null list or no match gives an empty
        /// UserRadarInfo, never null.
        /// </summary>
        public UserRadarInfo GetLeagueAverageRadarInfo(League league)
        {
            if (userRadarInfoList != null)
            {
                foreach (UserRadarInfo userRadarInfo in userRadarInfoList)
                {
                    if (userRadarInfo.league == league)
                        return userRadarInfo;
                }
            }

            return new UserRadarInfo();
        }

        public UserRadarInfo GetMyAverageRadarInfo()
        {

            if (myRadarInfoList != null)
            {
                foreach (UserRadarInfo userRadarInfo in myRadarInfoList)
                {
                    // The player's overall entry is the one with the default league and character
                    // class 0.
                    if (userRadarInfo.league == default(League) && userRadarInfo.characterClass == 0)
                    {
                        return userRadarInfo;
                    }
                }
            }

            return new UserRadarInfo();
        }
    }

    public class PingServerResult
    {
        public List<BlackSurvival.Model.Models.PingServerData> serverList = null;
    }

    public class CharacterBattleRecordResult
    {
        public BattleRecordDetail recordDetail;
    }
}
