/*
 * Lists team sides, with NONE as the zero default.
 */
namespace BlackSurvival.Model
{
	public enum TeamNumber
	{
		NONE,
		RED,
		BLUE
	}
}
