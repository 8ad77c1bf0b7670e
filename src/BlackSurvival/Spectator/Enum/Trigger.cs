/*
 * Lists spectator trigger kinds, with NONE as zero and UNKNOWN last.
 */
namespace BlackSurvival.Spectator.Enum
{
	public enum Trigger
	{
		NONE,
		ENEMY_COUNTER,
		TARGET_COUNTER,
		UNKNOWN
	}
}
