/*
 * Tells whether a unit is a monster or a player.
 */
namespace BlackSurvival.Model
{
	public enum UnitType
	{
		MONSTER,
		PLAYER
	}
}
