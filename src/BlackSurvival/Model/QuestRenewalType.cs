/*
 * Eight quest renewal kinds, from NONE at 0 to TUTORIAL at 7.
 */
namespace BlackSurvival.Model
{
	public enum QuestRenewalType
	{
		NONE,
		AGLAIA_PASS,
		DAILY,
		DAILY_EVENT,
		GEM_EVENT,
		VOTE_SPEND_EVENT,
		WEEKLY,
		TUTORIAL
	}
}
