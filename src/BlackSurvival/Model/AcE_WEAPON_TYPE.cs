/*
 * Weapon kinds from NONE 0; BattleHistory returns NONE when no familiarity wins.
 */
namespace BlackSurvival.Model
{
	public enum AcE_WEAPON_TYPE
	{
		NONE,
		PUNCH,
		BLADE,
		BLADE_STAB,
		STAB,
		BLUNT,
		THROW,
		BOW,
		GUN
	}
}
