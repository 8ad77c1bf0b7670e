/*
 * Two room modes: Classic is 0 and Team is 1.
 */
namespace BlackSurvival.Model
{
	public enum RoomMode
	{
		Classic,
		Team
	}
}
