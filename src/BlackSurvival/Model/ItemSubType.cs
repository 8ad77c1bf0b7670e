/*
 * Two values: NONE is 0 and the default, and EVOLUTION is 1.
 */
namespace BlackSurvival.Model
{
	public enum ItemSubType
	{
		NONE,
		EVOLUTION
	}
}
