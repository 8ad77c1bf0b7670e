/*
 * Five league filters declared alphabetically, starting with ALL at 0.
 */
namespace BlackSurvival.Model
{
	public enum NewProductLeagueType
	{
		ALL,
		CARNIVORE,
		CARNIVOROUS,
		HERBIVORE,
		HERBIVOROUS
	}
}
