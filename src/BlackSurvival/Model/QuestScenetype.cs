/*
 * Single-member enum whose only value, COMMON, is 0.
 */
namespace BlackSurvival.Model
{
	public enum QuestScenetype
	{
		COMMON
	}
}
