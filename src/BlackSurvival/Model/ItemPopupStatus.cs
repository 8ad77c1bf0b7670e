/*
 * NONE is 0 and the default; CALL through SUCCESS take 1 to 4.
 */
namespace BlackSurvival.Model
{
	public enum ItemPopupStatus
	{
		NONE,
		CALL,
		FAILED,
		OPENED,
		SUCCESS
	}
}
