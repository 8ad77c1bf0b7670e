/*
 * Six game info event kinds, from ARRIVE_LEVEL at 0 to RANDOM_ITEM_DROP at 5.
 */
namespace BlackSurvival.Model
{
	public enum GameInfoType
	{
		ARRIVE_LEVEL,
		MASTERY_ARRIVE,
		MONSTER_APPEAR,
		MONSTER_DEAD,
		MONSTER_REGEN,
		RANDOM_ITEM_DROP
	}
}
