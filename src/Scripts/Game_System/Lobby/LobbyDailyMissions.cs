/*
 * Refreshes the daily mission row by finding the entry for each mission type and setting whether
 * it is cleared.
 */
using UnityEngine;
using System.Collections.Generic;

public class LobbyDailyMissions : MonoBehaviour {
    public List<LobbyDailyMissionEntry> entries;

    private void Awake()
    {
        
    }

    public void UpdateView(bool isTodayWin, bool isTodayHighRank)
    {
        UpdateByType(DailyMissionType.TodayWin, isTodayWin);
        UpdateByType(DailyMissionType.TodayHighRank, isTodayHighRank);
        // The first-login mission is always passed as cleared.
        UpdateByType(DailyMissionType.TodayFirstLogin, true);
    }

    /// <summary>
    /// Only the first entry with a matching type is updated. A type with no entry is logged and
    /// skipped.
    /// </summary>
    private void UpdateByType(DailyMissionType missionType, bool isClear)
    {
        var targetEntry = entries.Find(x => x.missionType == missionType);

        if (targetEntry != null)
        {
            targetEntry.SetClear(isClear);
        }
        else
        {
            AcLogger.LogError("[LobbyDailyMission.UpdateByType] entry is null");
        }
    }
}
