/*
 * Four membership kinds declared alphabetically, starting at 0.
 */
namespace BlackSurvival.Model
{
	public enum MembershipType
	{
		EXPERT_RESEARCH_SUPPORT,
		REVIVE,
		RESEARCH_SUPPORT,
		TOURNAMENT_TICKET_SUPPORT
	}
}
