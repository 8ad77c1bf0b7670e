/*
 * Enemy status kinds; Wound is the only member, at zero.
 */
namespace BlackSurvival.Model
{
	public enum EnemyStatusType
	{
		Wound
	}
}
