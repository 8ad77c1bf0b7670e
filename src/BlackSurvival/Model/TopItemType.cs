/*
 * Lists top-level item categories such as weapon, protector, food, recipe and trap.
 */
namespace BlackSurvival.Model
{
	public enum TopItemType
	{
		HEALTH_FOOD,
		MISC,
		PROTECTOR,
		RECIPE,
		STAMINA_FOOD,
		TRAP,
		WEAPON
	}
}
