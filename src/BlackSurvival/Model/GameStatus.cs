/*
 * Three game statuses: NONE is 0, OPEN is 1 and CLOSE is 2.
 */
namespace BlackSurvival.Model
{
	public enum GameStatus
	{
		NONE,
		OPEN,
		CLOSE
	}
}
