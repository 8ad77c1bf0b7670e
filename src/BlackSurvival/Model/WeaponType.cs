/*
 * Holds one constant, NONE, which aliases ItemType.NONE.
 */
namespace BlackSurvival.Model
{
	public static class WeaponType
	{
		public const ItemType NONE = ItemType.NONE;
	}
}
