/*
 * Three popup title kinds: DEFAULT is 0, ERROR is 1 and NOTITLE is 2.
 */
namespace BlackSurvival.Model
{
	public enum PopupTitleType
	{
		DEFAULT,
		ERROR,
		NOTITLE
	}
}
