/*
 * Alphabetical and implicit: EPIC is 0, so an unset grade reads as EPIC.
 */
namespace BlackSurvival.Model
{
	public enum ItemGrade
	{
		EPIC,
		HERO,
		LEGEND,
		RARE,
		SILVER,
		UNCOMMON
	}
}
