/*
 * Area item kinds; Count is 6, the number of members before it.
 */
namespace BlackSurvival.Model
{
	public enum AcE_AREA_ITEM_TYPE
	{
		WEAPON,
		PROTECTOR,
		FOOD,
		TRAP,
		MISC,
		SPECIAL,
		Count
	}
}
