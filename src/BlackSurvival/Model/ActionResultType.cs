/*
 * Action result enum whose single member, Lose, has value 0.
 */
namespace BlackSurvival.Model
{
	public enum ActionResultType
	{
		Lose
	}
}
