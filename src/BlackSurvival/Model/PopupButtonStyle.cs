/*
 * Six popup button styles declared alphabetically, from BUY_GEM_BUTTON at 0.
 */
namespace BlackSurvival.Model
{
	public enum PopupButtonStyle
	{
		BUY_GEM_BUTTON,
		BUY_GOLD_BUTTON,
		NEGATIVE_LARGE,
		NEGATIVE_SMALL,
		POSITIVE_LARGE,
		POSITIVE_SMALL
	}
}
