/*
 * Character class enum whose one member, Echion, is set to 59.
 */
namespace BlackSurvival.Model
{
	public enum AcE_CharacterClass
	{
		Echion = 59
	}
}
