/*
 * Stance values, with NONE at zero before avoid or battle is chosen.
 */
namespace BlackSurvival.Model
{
	public enum CharacterStance
	{
		NONE,
		AVOID,
		BATTLE
	}
}
