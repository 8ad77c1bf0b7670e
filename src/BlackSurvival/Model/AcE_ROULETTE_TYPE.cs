/*
 * Roulette kinds: AGLAIA_ROULETTE is 0 and SEASON_ROULETTE is 1.
 */
namespace BlackSurvival.Model
{
	public enum AcE_ROULETTE_TYPE
	{
		AGLAIA_ROULETTE,
		SEASON_ROULETTE
	}
}
