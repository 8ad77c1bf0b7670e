/*
 * Two league kinds: CARNIVOROUS is 0 and HERBIVOROUS is 1.
 */
namespace BlackSurvival.Model
{
	public enum LeagueType
	{
		CARNIVOROUS,
		HERBIVOROUS
	}
}
