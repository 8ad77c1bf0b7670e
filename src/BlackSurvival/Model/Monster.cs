/*
 * Three monsters: NONE is 0, WILD_DOG is 1 and WICKLINE is 2.
 */
namespace BlackSurvival.Model
{
	public enum Monster
	{
		NONE,
		WILD_DOG,
		WICKLINE
	}
}
