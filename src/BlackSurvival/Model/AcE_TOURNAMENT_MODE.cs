/*
 * Tournament modes: None is 0, then four named modes 1 to 4.
 */
namespace BlackSurvival.Model
{
	public enum AcE_TOURNAMENT_MODE
	{
		None,
		Nadja,
		Tomas,
		Angelica,
		Mage
	}
}
