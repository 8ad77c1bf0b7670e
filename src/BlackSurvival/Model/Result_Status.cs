/*
 * Four result statuses: NONE is 0, NORMAL is 1, NO_ACTION is 2 and SCENARIO is 3.
 */
namespace BlackSurvival.Model
{
	public enum Result_Status
	{
		NONE,
		NORMAL,
		NO_ACTION,
		SCENARIO
	}
}
