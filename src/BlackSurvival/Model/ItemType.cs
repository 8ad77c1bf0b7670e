/*
 * Explicit values declared out of numeric order: ARM_PROTECTOR is 1 and WEAPON is 8; no member
 * holds 11.
 */
namespace BlackSurvival.Model
{
	public enum ItemType
	{
		NONE,
		WEAPON = 8,
		HEAD_PROTECTOR = 3,
		CHEST_PROTECTOR = 2,
		ARM_PROTECTOR = 1,
		LEG_PROTECTOR = 4,
		TRINKET = 5,
		AMMO = 10,
		HEALTH_FOOD = 6,
		STAMINA_FOOD = 7,
		TRAP = 12,
		MATERIAL = 9,
		SPECIAL = 13,
		ENHANCEMENT = 14
	}
}
