using BlackSurvival.Model;

/// <summary>
/// 게임 모드의 규칙.
/// </summary>
public static class PlayModeExtension
{
    public static string GetName(this PlayMode mode)
    {
        return LocalizationDB.Dynamic("PlayMode/" + mode);
    }

    public static bool IsTeamMode(this PlayMode mode)
    {
        return mode == PlayMode.TEAM || mode == PlayMode.TEAM_PRIVATE || mode == PlayMode.SQUAD_RAID;
    }

    /// <summary>대기열로 매칭하는 모드.</summary>
    public static bool IsQueueMatch(this PlayMode mode)
    {
        return mode == PlayMode.NORMAL || mode == PlayMode.RANK || mode == PlayMode.TEAM || mode == PlayMode.TOURNURMENT || mode == PlayMode.SOLO_RAID || mode == PlayMode.SQUAD_RAID;
    }

    /// <summary>방장이 만드는 방 (사설 방, AI 방, 시나리오 방).</summary>
    public static bool IsNecessaryRoomKey(this PlayMode mode)
    {
        return mode == PlayMode.FRIEND || mode == PlayMode.HIDDEN || mode == PlayMode.TEAM_PRIVATE || mode == PlayMode.AI || mode == PlayMode.SCENARIO;
    }

    /// <summary>방 코드가 있지만 보여 주지 않는 방: 대기열 매칭의 방, 혼자 만드는 AI 방.</summary>
    public static bool IsHideRoomKey(this PlayMode mode)
    {
        return mode.IsQueueMatch() || mode == PlayMode.AI;
    }

    /// <summary>다른 유저가 방 코드로 들어오는 방: 방장이 시작하고 강퇴한다.</summary>
    public static bool IsNecessaryCheckingOwner(this PlayMode mode)
    {
        return mode == PlayMode.FRIEND || mode == PlayMode.HIDDEN || mode == PlayMode.TEAM_PRIVATE;
    }

    public static bool IsAvailableBan(this PlayMode mode)
    {
        return mode.IsNecessaryCheckingOwner();
    }

    /// <summary>AI 상대의 난이도를 고르는 모드.</summary>
    public static bool IsExistDifficulty(this PlayMode mode)
    {
        return mode == PlayMode.AI;
    }

    public static MapType GetMapType(this PlayMode mode)
    {
        return mode.IsTeamMode() ? MapType.TEAM : MapType.LUMIA;
    }

    /// <summary>대기실 설정의 방 모드(RoomMode) 순번.</summary>
    public static int ConvertPlayMode(this PlayMode mode)
    {
        return (int)(mode.IsTeamMode() ? RoomMode.Team : RoomMode.Classic);
    }

    /// <summary>대기실 설정의 방 모드(RoomMode) 순번의 게임 모드.</summary>
    public static PlayMode ConvertPlayMode(this int roomMode)
    {
        return (RoomMode)roomMode == RoomMode.Team ? PlayMode.TEAM_PRIVATE : PlayMode.HIDDEN;
    }

    /// <summary>탐색 연출의 시간 배율: 스피드 모드는 절반.</summary>
    public static float GetSearchTimeScale(this PlayMode mode)
    {
        return GameDB.isSpeedMode ? 0.5f : 1f;
    }

    public static float GetAttackTimeScale(this PlayMode mode)
    {
        return mode.GetSearchTimeScale();
    }

    /// <summary>해킹 시전 시간(초).</summary>
    public static float GetHackingCastingTime(this PlayMode mode)
    {
        return 5f * mode.GetSearchTimeScale();
    }

    /// <summary>해킹이 들키기까지의 시간(초): 밤에는 짧다.</summary>
    public static float GetHackingWarningTime(this PlayMode mode, bool isNight)
    {
        return (isNight ? 2f : 3f) * mode.GetSearchTimeScale();
    }

    public static string GetHackingWarningMessage(this PlayMode mode, bool isNight)
    {
        return LocalizationDB.StringFormat("{0}초 뒤 해킹이 발각됩니다!", mode.GetHackingWarningTime(isNight));
    }
}
