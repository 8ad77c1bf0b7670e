/*
 * Lists wounded body parts, with NONE as the zero default.
 */
namespace BlackSurvival.Model
{
	public enum WoundType
	{
		NONE,
		ARM,
		CHEST,
		HEAD,
		LEG
	}
}
