/*
 * Same three names and values as Monster: NONE, WILD_DOG and WICKLINE.
 */
namespace BlackSurvival.Model
{
	public enum MonsterClass
	{
		NONE,
		WILD_DOG,
		WICKLINE
	}
}
