/*
 * Five matching states declared alphabetically, with Exited at 0.
 */
namespace BlackSurvival.Model
{
	public enum MatchingStatus
	{
		Exited,
		Idle,
		Matched,
		Matching,
		WaitingExit
	}
}
