/*
 * Outcome of one side of a fight, with NONE at zero.
 */
namespace BlackSurvival.Model
{
	public enum FightResultType
	{
		NONE,
		DAMAGED,
		DEAD,
		NOT_ATTACKED,
		NOT_DAMAGED
	}
}
