/*
 * Enumerates the outcomes a field search can report, with NONE at zero.
 */
namespace BlackSurvival.Model
{
	public enum BattleSearchResultType
	{
		NONE,
		FIND_FIELD_ITEM,
		EXP_ACQUISITION,
		ENCOUNTER_ENEMY,
		ENCOUNTER_MONSTER,
		FIND_DEAD_ENEMY,
		FIND_DEAD_MONSTER,
		TRAP,
		FIND_CLUE,
		BURNOUT
	}
}
