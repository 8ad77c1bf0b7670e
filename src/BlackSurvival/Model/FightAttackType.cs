/*
 * Attack kinds numbered from 1, so zero matches none.
 */
namespace BlackSurvival.Model
{
	public enum FightAttackType
	{
		Normal = 1,
		Combat,
		Skill,
		Trap
	}
}
