using System;

/// <summary>
/// 레드닷 표시를 게임 로직상에서 체크하여 알려주는 static 클래스
/// </summary>
public static class AcRedDotChecker
{
    /// <summary>
    /// 로비 멤버십 고화질탭 레드닷 표시 필요 여부
    /// </summary>
    public static bool IsNeed_Lobby_Technology() => IsNeed_Technology_BearPointTab();

    /// <summary>
    /// 멤버십 곰 포인트 돌림판 레드닷 표시 필요 여부
    /// </summary>
    public static bool IsNeed_Technology_BearPointTab()
    {
        return AcSingleton<AcPlayerInfo>.Instance.p_user.lastFreeBpRouletteDtm.ToUniversalTime() < DateTime.Today.ToUniversalTime(); // datetime은 로컬, servertime은 UTC
    }

    /// <summary>
    /// 로비 퀘스트 탭 레드닷 표시 필요 여부
    /// </summary>
    public static bool IsNeed_Lobby_Quest()
    {
        return AcSingleton<AcLobbyQuestManager>.Instance.p_DailyQuestClear
            || AcSingleton<AcLobbyQuestManager>.Instance.p_DailyEventQuestClear
            || AcSingleton<AcLobbyQuestManager>.Instance.p_WeeklyQuestClear
            || AcSingleton<AcLobbyQuestManager>.Instance.p_APassQuestClear
            || AcSingleton<AcLobbyQuestManager>.Instance.p_TutorialQuestClear;
    }

    /// <summary>
    /// 로비 미니리그 레드닷 표시 필요 여부
    /// </summary>
    public static bool IsNeed_Lobby_MockTest()
    {
        if (AcSingleton<AcPlayerInfo>.Instance.IsHerbivoreLeague || AcSingleton<AcPlayerInfo>.Instance.IsAssigningLeague)
            return false;

        if (AcSingleton<AcPlayerInfo>.Instance.p_miniLeague == null)
            return true;

        return !AcSingleton<AcPlayerInfo>.Instance.p_miniLeague.leagueUser.groupId.HasValue || 
               AcSingleton<AcPlayerInfo>.Instance.p_miniLeague.group.IsExistReward();
    }
}
