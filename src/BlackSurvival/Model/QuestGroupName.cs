/*
 * Single-member enum whose only value, S, is 0.
 */
namespace BlackSurvival.Model
{
	public enum QuestGroupName
	{
		S
	}
}
