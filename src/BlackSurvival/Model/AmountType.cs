/*
 * Amount kinds: NONE 0, COUNT 1, PERIOD_DAYS 2, PERSIST 3.
 */
namespace BlackSurvival.Model
{
	public enum AmountType
	{
		NONE,
		COUNT,
		PERIOD_DAYS,
		PERSIST
	}
}
