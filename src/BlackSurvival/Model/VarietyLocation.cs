/*
 * None is an alias of NONE, so the two compare equal. PublicMark follows.
 */
namespace BlackSurvival.Model
{
	public enum VarietyLocation
	{
		NONE,
		None = NONE,
		PublicMark
	}
}
