/*
 * Single-member enum whose only value, VERYEASY, is 0.
 */
namespace BlackSurvival.Model
{
	public enum QuestDifficulty
	{
		VERYEASY
	}
}
