/*
 * Sole member with value 0, so it is also the type's default.
 */
namespace BlackSurvival.Model
{
	public enum InstantType
	{
		CHARACTER_EXP_25
	}
}
