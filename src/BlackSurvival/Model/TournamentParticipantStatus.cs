/*
 * Lists a participant's tournament states: entry, participate and finish.
 */
namespace BlackSurvival.Model
{
	public enum TournamentParticipantStatus
	{
		ENTRY,
		FINISH,
		PARTICIPATE
	}
}
