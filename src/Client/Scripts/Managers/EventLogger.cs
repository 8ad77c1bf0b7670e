/*
 * Records analytics events through AcLogger. Each public method passes a fixed event name and its
 * arguments to Record, which writes them as one log line. Nothing goes anywhere beyond that log
 * call.
 */
using BlackSurvival.Model;

/// <summary>
/// 분석용 게임 이벤트 기록
/// </summary>
public class EventLogger : AcSingleton<EventLogger>
{
    public enum NewUserEventType
    {
        GoogleLoginSuccess,
        GoogleLoginFailed,
        TutorialBegin,
        BattleJoin,
        BattleStart,
        BattleEnd,
    }

    private void Record(string eventName, params object[] values)
    {
        // Join calls ToString on each value and treats null as empty. For example,
        // LogLogin("guest", true, null) logs "login guest / True / ". With no values, only the
        // name and a trailing space remain.
        AcLogger.Log("[EventLogger] {0} {1}", eventName, string.Join(" / ", values));
    }

    /// <summary>
    /// Enum values log by name, for example "new_user TutorialBegin".
    /// </summary>
    public void NewUserEvent(NewUserEventType type) { Record("new_user", type); }
    public void LogInitSucceed() { Record("init_succeed"); }
    public void LogSignUp(string authProvider, bool isSuccess, string error) { Record("sign_up", authProvider, isSuccess, error); }
    public void LogLogin(string authProvider, bool isSuccess, string error) { Record("login", authProvider, isSuccess, error); }
    public void LogNickNameEnter() { Record("nickname_enter"); }
    public void LogNickNameResult(bool isSuccess, string error) { Record("nickname_result", isSuccess, error); }
    public void LogBattleStart(PlayMode playMode, bool isObserver) { Record("battle_start", playMode, isObserver); }
    public void LogBattleEnd(PlayMode playMode, bool isObserver) { Record("battle_end", playMode, isObserver); }
    /// <summary>
    /// The default empty error still adds a trailing slash slot, as in "battle_resume True / ".
    /// </summary>
    public void LogBattleResume(bool isSuccess, string error = "") { Record("battle_resume", isSuccess, error); }
    public void LogGameResult(int skinType, int rank) { Record("game_result", skinType, rank); }
    public void AchievedRank(League league) { Record("achieved_rank", league); }
    public void LogWaitingTime(long seconds, League league, PlayMode playMode) { Record("waiting_time", seconds, league, playMode); }
    public void LogInviteAI(bool isSuccess, string error = "") { Record("invite_ai", isSuccess, error); }
    public void LogMatchingApiError(string error) { Record("matching_api_error", error); }
    public void LogMatchingSocketError(string error) { Record("matching_socket_error", error); }
    public void LogPurchaseResult(bool isSuccess, string productId, string error) { Record("purchase_result", isSuccess, productId, error); }
    /// <summary>
    /// Reads item.definition.id, so a null product throws instead of logging.
    /// </summary>
    public void LogPurchaseOnFailed(UnityEngine.Purchasing.Product item, UnityEngine.Purchasing.PurchaseFailureReason reason) { Record("purchase_failed", item.definition.id, reason); }
    /// <summary>
    /// Each scenario method logs only scenario.id and throws on a null scenario.
    /// </summary>
    public void LogScenarioStart(ScenarioInfo scenario) { Record("scenario_start", scenario.id); }
    public void LogScenarioClear(ScenarioInfo scenario) { Record("scenario_clear", scenario.id); }
    public void LogScenarioFailed(ScenarioInfo scenario) { Record("scenario_failed", scenario.id); }
}
