/*
 * Kinds of cast actions, with NONE at zero as the default value.
 */
namespace BlackSurvival.Model
{
	public enum CastingType
	{
		NONE,
		ST_CURE,
		HP_CURE,
		BANDAGE,
		BULLET_LOAD,
		ARROW_LOAD,
		USE_ITEM_SKILL,
		TRAP,
		DURATION_POTENTIAL
	}
}
