/// <summary>
/// 마케팅 플러그인으로 보내는 이벤트 기록
/// </summary>
public class AcPluginLogManager : AcSingleton<AcPluginLogManager>
{
    /// <summary>
    /// Enum names become event tokens through ToString, so renaming a member changes the logged
    /// token.
    /// </summary>
    public enum AcE_EVENT_LOG_TYPE
    {
        None,
        Launch,
        CompleteAuthentication,
        CompleteNickname,
        CompleteTutorial,
        CompleteCombatPractice,
        Complete1Game,
        LeagueUpRabbit,
        LeagueUpHorse,
        LeagueUpBuffalo,
        LeagueUpElephant,
        LeagueUpFox,
        TutorialGetLighter,
        TutorialGetWater,
        TutorialCraftBoilingWater,
    }

    public void TrackEvent(AcE_EVENT_LOG_TYPE eventType)
    {
        TrackEvent(eventType.ToString());
    }

    public void TrackEvent(string eventToken)
    {
        // Writes the token to AcLogger and does nothing else.
        AcLogger.Log("[AcPluginLogManager.TrackEvent] {0}", eventToken);
    }

    public void TrackEvent_Purchase(string productId, double price, string currency)
    {
        // Logs the product id, price and currency together on one line.
        AcLogger.Log("[AcPluginLogManager.TrackEvent_Purchase] {0} {1} {2}", productId, price, currency);
    }
}
