/*
 * DEAD is zero, so a status left at its default reads as dead.
 */
namespace BlackSurvival.Model
{
	public enum CharacterStatus
	{
		DEAD,
		NORMAL
	}
}
