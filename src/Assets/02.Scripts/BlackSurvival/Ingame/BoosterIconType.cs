/// <summary>
/// Member names become sprite names such as BoosterIcon_BONUS, so renaming a member changes the
/// sprite looked up.
/// </summary>
public enum BoosterIconType
{
	NONE,
	BONUS,
	BOOSTER,
	BOOSTER_BONUS
}
