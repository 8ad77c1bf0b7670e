/// <summary>
/// Three daily mission kinds, valued 0 to 2 in order.
/// </summary>
public enum DailyMissionType
{
	TodayFirstLogin,
	TodayHighRank,
	TodayWin
}
