/*
 * Two reward values: None is 0 and Gem is 1.
 */
namespace BlackSurvival.Model
{
	public enum Reward
	{
		None,
		Gem
	}
}
