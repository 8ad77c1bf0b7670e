/*
 * Alarm kinds: QuickRegist is 0 and Renewal is 1.
 */
namespace BlackSurvival.Model
{
	public enum AlarmType
	{
		QuickRegist,
		Renewal
	}
}
