/*
 * How a character was obtained, with NONE at zero as the default.
 */
namespace BlackSurvival.Model
{
	public enum CharacterPurchaseType
	{
		NONE,
		FREE,
		ORIGINAL,
		PURCHASED,
		TRIAL
	}
}
