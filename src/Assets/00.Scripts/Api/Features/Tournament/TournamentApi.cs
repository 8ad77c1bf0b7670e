/*
 * Builds requests for tournament endpoints: summary, entry check and entry as POSTs with a
 * TournamentEnter body, rank summaries, paged rank lists, and the shop. Only
 * RequestCheckEnterTournament sends its request, behind the loading overlay, forwarding the result
 * only on success. The nested classes model responses. Several map short JSON keys through
 * JsonProperty and read timestamps with MicrosecondEpochConverter. They add helpers that derive
 * rank percentages, participation and page counts from the received data.
 */
using System;
using System.Collections.Generic;
using BlackSurvival.Model;
using Neptune.Http;
using Newtonsoft.Json;

public static class TournamentApi
{
    public static HttpRequest ResetTournament()
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/tournament/reset", new object[0]), null);
    }

    public static HttpRequest getTournamentSummery()
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/tournament/summary", new object[0]), null);
    }

    /// <summary>
    /// Posts the entry data to the lastUpdate path. RequestCheckEnterTournament reads the reply as
    /// a TournamentEntry.
    /// </summary>
    public static HttpRequest checkEnterTournament(TournamentEnter tournamentEnter)
    {
        return HttpRequestFactory.Post(ApiConstants.Url("/tournament/lastUpdate", new object[0]), tournamentEnter, null);
    }

    public static HttpRequest enterTournament(TournamentEnter tournamentEnter)
    {
        return HttpRequestFactory.Post(ApiConstants.Url("/tournament/enter", new object[0]), tournamentEnter, null);
    }

    public static HttpRequest getTournamentRank()
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/tournament/rank/summary", new object[0]), null);
    }

    public static HttpRequest getTournamentAccrueRank()
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/tournament/rank/summary/accrue", new object[0]), null);
    }

    public static HttpRequest getTournamentRankAll(LeagueBorder league, int offset, int limit)
    {
        // The league's numeric value, the offset and the limit form the path. For example, league
        // value 2, offset 0 and limit 20 give "/tournament/rank/2/0/20".
        return HttpRequestFactory.Get(ApiConstants.Url(string.Format("/tournament/rank/{0}/{1}/{2}", (int)league, offset, limit), new object[0]), null);
    }

    public static HttpRequest getTournamentAccrueRankAll(LeagueBorder league, int offset, int limit)
    {
        return HttpRequestFactory.Get(ApiConstants.Url(string.Format("/tournament/rank/accrue/{0}/{1}/{2}", (int)league, offset, limit), new object[0]), null);
    }

    public static HttpRequest getTournamentShopProducts()
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/tournament/shop", new object[0]), null);
    }
    
    public static HttpRequest purchase(string productId)
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/tournament/shop/purchase/{0}", productId), null);
    }

    /// <summary>
    /// The overlay is hidden first in the delegate. On error, the message is logged and resCallback
    /// is skipped, so the caller is not notified of the failure.
    /// </summary>
    public static void RequestCheckEnterTournament(TournamentEnter enter, Action<TournamentEntry> resCallback)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
        RequestDelegate.request(
            checkEnterTournament(enter),
            delegate (RequestDelegateError err, TournamentEntry res)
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

    public class TournamentSummary
    {
        public Tournament tournament;
        public LeagueBorder leagueBorder;
        public int stage;
        /// <summary>
        /// Deserialized through MicrosecondEpochConverter instead of the default DateTime parsing.
        /// </summary>
        [JsonConverter(typeof(MicrosecondEpochConverter))]
        public DateTime serverTime;
        public TournamentModeSetting modeSetting;
        public List<TournamentState> stateList;
        public List<TournamentEntry> userEntryList;
        public int rank;
        public int totalParticipant;
        public bool isFinished;
        //타입 별 토너먼트 이용권 소유개수
        public Dictionary<int, int> typeTicketMap;

        /// <summary>
        /// Returns 100 when rank or totalParticipant is not positive. Otherwise it returns rank
        /// divided by total as a percent; the float cast avoids integer division. For example, rank
        /// 5 of 200 gives 2.5, where integer math would give 0. The result is not capped at 100.
        /// </summary>
        public float GetRankPercent()
        {
            float result = 100f;
            if (rank > 0 && totalParticipant > 0)
            {
                result = ((float)rank / totalParticipant) * 100f;
            }
            
            return result;
        }
        
        /// <summary>
        /// Two or more entries always count as participation. A single entry counts only if it is
        /// at stage 1 with a positive ranking, so a lone stage-1 entry with ranking 0 returns
        /// false.
        /// </summary>
        public bool IsParticipated()
        {
            return userEntryList != null// 토너먼트 참여개체가 있고,
                   && userEntryList.Count > 0// 참여개체가 있고,
                   && (userEntryList.Count != 1 || (userEntryList[0].stage == 1 && userEntryList[0].ranking > 0));
        }
        
        /// <summary>
        /// Requires overall participation first, then looks for any entry at the given stage. A
        /// lone unranked stage-1 entry therefore gives false even for stage 1.
        /// </summary>
        public bool IsParticipated(int stage)
        {
            if (IsParticipated())
            {
                foreach (var entry in userEntryList)
                {
                    if (entry.stage == stage)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    public class Tournament
    {
        /// <summary>
        /// The short keys are per class. "md" and "sd" here map to the mode and start time, but in
        /// TournamentModeSetting they map to durations.
        /// </summary>
        [JsonProperty("md")]public TournamentMode mode;
        [JsonProperty("sd")][JsonConverter(typeof(MicrosecondEpochConverter))] public DateTime startDtm;   
    }

    public class TournamentModeSetting
    {
        [JsonProperty("md")] public int matchingDuration;
        [JsonProperty("sd")] public int stageDuration;
        [JsonProperty("ms")] public int maxStage;
    }

    public class TournamentRankEntry
    {
        [JsonProperty("un")]public long userNum;
        [JsonProperty("nn")]public string nickname;
        [JsonProperty("lg")]public LeagueBorder leagueBorder;
        [JsonProperty("rk")]public int ranking;
        [JsonProperty("sc")]public int score;
        [JsonProperty("wc")]public int winCount;
        [JsonProperty("tel")]public List<TournamentEntry> tournamentEntryList;
    }
    
    public class TournamentRankResult
    {
        public TournamentRankEntry rankEntry;
        public Dictionary<LeagueBorder, int> rankEntryCount;
        public List<TournamentRankEntry> rankEntryList;
        
        /// <summary>
        /// Returns true as soon as any league count is positive. A null map, an empty map, or
        /// all-zero counts give false.
        /// </summary>
        public bool IsExistData()
        {
            if (rankEntryCount != null && rankEntryCount.Count > 0)
            {
                foreach (var count in rankEntryCount.Values)
                {
                    if (count > 0)
                    {
                        return true;
                    }
                }
            }
                    
            return false;
        }
        
        /// <summary>
        /// rankEntry is dereferenced without a null check, so it must be present before this or the
        /// league helpers are called.
        /// </summary>
        public bool IsParticipated()
        {
            return rankEntry.tournamentEntryList != null
                   && rankEntry.tournamentEntryList.Count > 0;
        }
        
        public LeagueBorder GetParticipatedLeague()
        {
            if (IsParticipated())
            {
                return rankEntry.tournamentEntryList[0].leagueBorder;
            }
            return LeagueBorder.DRAGON;// 기본리그는 드래곤리그(최상급)
        }
        
        /// <summary>
        /// Returns an empty string when there are no entries, instead of the DRAGON default that
        /// GetParticipatedLeague uses.
        /// </summary>
        public string GetParticipatedLeagueName()
        {
            if (IsParticipated())
            {
                return rankEntry.tournamentEntryList[0].leagueBorder.GetName();
            }
            return string.Empty;
        }

        /// <summary>
        /// 리그 별 총 개수 / 아이템 갯수(페이지 노출 Item 갯수)
        /// </summary>
        public int GetRankingLastPage(LeagueBorder league, int showingItemCount)
        {
            // Uses ceiling division with a floor of 1. For example, a count of 45 with 20 per page
            // gives 2 plus a remainder, so 3 pages. A count of 40 gives 2, and a count of 0 or a
            // missing league gives 1. A showingItemCount of 0 throws DivideByZeroException when
            // the league is present.
            if (rankEntryCount != null && rankEntryCount.ContainsKey(league))
            {
                var result = rankEntryCount[league] / showingItemCount;

                if (rankEntryCount[league] % showingItemCount > 0)
                {
                    return result + 1;
                }

                if (result > 0)
                {
                    return result;
                }
            }

            return 1;
        }
        
        /// <summary>
        /// The percentage is taken against the count of the league from the first tournament entry,
        /// or DRAGON if there are none. It is capped at 100. For example, ranking 30 in a league of
        /// 20 gives 150, which is reported as 100.
        /// </summary>
        public float GetRankPercentForRealTime()
        {
            float result = 100f;
            LeagueBorder participatedLeague = GetParticipatedLeague();
            if (rankEntry.ranking > 0 && rankEntryCount != null)
            {
                if (rankEntryCount.ContainsKey(participatedLeague) && rankEntryCount[participatedLeague] > 0)
                {
                    result = ((float)rankEntry.ranking / rankEntryCount[participatedLeague]) * 100f;
                }
            }

            return result < 100 ? result : 100;
        }
        
        /// <summary>
        /// Same formula and cap as the real-time variant. It divides by the count of rankEntry's
        /// own leagueBorder instead of the league taken from its entry list.
        /// </summary>
        public float GetRankPercentForAccumulate()
        {
            float result = 100f;
            LeagueBorder leagueBorder = rankEntry.leagueBorder;
            if (rankEntry.ranking > 0 && rankEntryCount != null)
            {
                if (rankEntryCount.ContainsKey(leagueBorder) && rankEntryCount[leagueBorder] > 0)
                {
                    result = ((float)rankEntry.ranking / rankEntryCount[leagueBorder]) * 100f;
                }
            }
            
            return result < 100 ? result : 100;
        }
    }
    
    public class TournamentRankAllResult 
    {
        public List<TournamentRankEntry> rankEntryList;
    }

    public class TournamentParticipantInfo
    {
        public int count;
        public long reward;
    }

    public class TournamentShopResult
    {
        public List<Product> productList;
        public List<string> showList;
    }
}
