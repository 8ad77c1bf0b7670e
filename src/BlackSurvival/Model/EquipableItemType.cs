/*
 * WEAPON, the only member, is fixed at 8, so zero names none.
 */
namespace BlackSurvival.Model
{
	public enum EquipableItemType
	{
		WEAPON = 8
	}
}
