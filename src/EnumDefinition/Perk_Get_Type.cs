/*
 * Two members, NORMAL_0 and NORMAL_1, with values 0 and 1.
 */
namespace EnumDefinition
{
	public enum Perk_Get_Type
	{
		NORMAL_0,
		NORMAL_1
	}
}
