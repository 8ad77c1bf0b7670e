/*
 * Category kinds numbered from NONE as 0 to SPECIAL as 11.
 */
namespace BlackSurvival.Model
{
	public enum AcE_CATEGORY_TYPE
	{
		NONE,
		BANNER,
		DAILY,
		GEM,
		GOLD,
		ITEM,
		NEW,
		POTENTIAL_NORMAL,
		POTENTIAL_TEAM,
		SALE_CHARACTER,
		SALE_SKIN,
		SPECIAL
	}
}
