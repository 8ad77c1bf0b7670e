/*
 * Ten payment methods, from NONE at 0 to TOURNAMENT_POINT at 9; their names are used in sprite and
 * text keys.
 */
namespace BlackSurvival.Model
{
	public enum PurchaseMethod
	{
		NONE,
		IAP,
		GEM,
		GOLD,
		EXPERIMENT_MEMORY,
		BEARPOINT,
		CREDIT,
		MILEAGE,
		CASH,
		TOURNAMENT_POINT
	}
}
