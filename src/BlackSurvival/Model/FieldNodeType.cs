/*
 * Field node kinds; SpecialRoom is the only member, at zero.
 */
namespace BlackSurvival.Model
{
	public enum FieldNodeType
	{
		SpecialRoom
	}
}
