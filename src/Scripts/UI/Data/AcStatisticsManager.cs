/*
 * Fetches season battle records and battle history, and keeps each successful response for 60
 * seconds of real time under a string key. Every public request goes through Request, which either
 * answers from that store at once or calls the server and stores the result.
 * RequestCharacterPlayCount reuses the stored current-season record to find the most played
 * character. ClearRequestTimeTable empties the store, so the next call goes to the server.
 */
using System;
using System.Collections.Generic;
using BlackSurvival.Model;
using Neptune.Http;
using UnityEngine;

/// <summary>
/// 전적 통계 요청: 같은 요청은 잠시 저장해 두고 다시 쓴다.
/// </summary>
public class AcStatisticsManager : AcSingleton<AcStatisticsManager>
{
    private const float REQUEST_INTERVAL = 60f;

    public class CharacterPlayCount
    {
        public int mostPlayedCharacter;
        public int mostPlayedCharacterCount;
    }

    private Dictionary<string, float> _requestTimeTable = new Dictionary<string, float>();
    private Dictionary<string, object> _results = new Dictionary<string, object>();

    /// <summary>
    /// The season is the first dot-separated part of the app version, so a version starting with 5
    /// gives season 5 and previous season 4. int.Parse throws if that part is not a number.
    /// </summary>
    public int GetCurrentSeason()
    {
        return int.Parse(BsConstants.appVersion.Split('.')[0]);
    }

    public int GetPreviousSeason()
    {
        return GetCurrentSeason() - 1;
    }

    public void ClearRequestTimeTable()
    {
        _requestTimeTable.Clear();
        _results.Clear();
    }

    private void Request<T>(string key, HttpRequest req, Action<T, RequestDelegateError> callback) where T : class
    {
        float requestTime;
        // A hit needs a stored time less than 60 s old by realtimeSinceStartup, and the callback
        // then runs synchronously with a null error. The stored object is cast to T, so each key
        // must always be used with the same T.
        if (_requestTimeTable.TryGetValue(key, out requestTime) && Time.realtimeSinceStartup - requestTime < REQUEST_INTERVAL)
        {
            callback((T)_results[key], null);
            return;
        }

        RequestDelegate.request<T>(req, (err, res) =>
        {
            // Only successful responses are stored, so a failed request goes to the server again
            // on the next call.
            if (err == null)
            {
                _requestTimeTable[key] = Time.realtimeSinceStartup;
                _results[key] = res;
            }
            callback(res, err);
        });
    }

    public void RequestSeasonBattleRecord(AcE_STATISTICS_TYPE type, Action<BattleApi.AllBattleRecordResult, RequestDelegateError> callback)
    {
        int season = type == AcE_STATISTICS_TYPE.PREVIOUS_SEASON_BATTLE_RECORD ? GetPreviousSeason() : GetCurrentSeason();
        // The enum name is the key, so current and previous season records are stored separately.
        Request(type.ToString(), BattleApi.SeasonAllBattleRecord(season, AcSingleton<AcPlayerInfo>.Instance.p_user.userNum), callback);
    }

    public void RequestBattleHistory(Action<List<BattleHistory>, RequestDelegateError> callback)
    {
        Request<UserApi.HistoriesResult>("BattleHistory", UserApi.histories(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum),
            (res, err) => callback(res == null ? null : res.battleHistories, err));
    }

    // 이번 시즌 가장 많이 플레이한 캐릭터
    public void RequestCharacterPlayCount(Action<CharacterPlayCount, RequestDelegateError> callback)
    {
        RequestSeasonBattleRecord(AcE_STATISTICS_TYPE.CURRENT_SEASON_BATTLE_RECORD, (res, err) =>
        {
            if (err != null || res == null || res.recordDetailList == null)
            {
                callback(null, err);
                return;
            }

            Dictionary<int, int> counts = new Dictionary<int, int>();
            CharacterPlayCount most = new CharacterPlayCount();
            foreach (BattleRecordDetail detail in res.recordDetailList)
            {
                int count;
                // Rows for the same characterClass are added together. The running best is enough
                // because totals only grow. Example: class 3 with 4 plays, then class 7 with 5,
                // then class 3 with 2 gives class 3 with 6. A tie does not replace the earlier
                // leader, and an empty list returns 0 and 0.
                counts.TryGetValue(detail.characterClass, out count);
                counts[detail.characterClass] = count += detail.playCount;
                if (count > most.mostPlayedCharacterCount)
                {
                    most.mostPlayedCharacter = detail.characterClass;
                    most.mostPlayedCharacterCount = count;
                }
            }
            callback(most, null);
        });
    }
}
