/*
 * Act kinds: PRACTICE is 0 and TUTORIAL is 1.
 */
namespace BlackSurvival.Model
{
	public enum ActType
	{
		PRACTICE,
		TUTORIAL
	}
}
