/*
 * Extra fight effects such as critical hits, weapon damage, wounds and guard attacks, with NONE at
 * zero.
 */
namespace BlackSurvival.Model
{
	public enum FightAddtionalEffect
	{
		NONE,
		CRITICAL,
		HALF_BROKEN,
		COMPLETE_BROKEN,
		UNSHAPENED,
		EXAUST_WEAPON,
		WOUND_HEAD,
		WOUND_ARM,
		WOUND_CHEST,
		WOUND_LEG,
		GUARD_ATTACK
	}
}
