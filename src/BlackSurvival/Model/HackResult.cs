/*
 * Values are implicit: NONE is 0, then zero to five in declared order.
 */
namespace BlackSurvival.Model
{
	public enum HackResult
	{
		NONE,
		COOL_TIME,
		DEAD,
		FAIL,
		PC_BROKEN,
		SUCCESS
	}
}
