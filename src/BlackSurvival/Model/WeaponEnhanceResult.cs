/*
 * Lists weapon enhancement outcomes: none, failed or succeeded.
 */
namespace BlackSurvival.Model
{
	public enum WeaponEnhanceResult
	{
		NONE,
		FAILED,
		SUCCEED
	}
}
