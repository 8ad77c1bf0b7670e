/*
 * Lists tournament modes, with None as the zero default.
 */
namespace BlackSurvival.Model
{
	public enum TournamentMode
	{
		None,
		Nadja,
		Tomas,
		Angelica,
		Mage
	}
}
