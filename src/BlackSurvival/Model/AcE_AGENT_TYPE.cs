/*
 * Agent type enum; its only member, INVINCIBLE_MONSTER, is 0.
 */
namespace BlackSurvival.Model
{
	public enum AcE_AGENT_TYPE
	{
		INVINCIBLE_MONSTER
	}
}
