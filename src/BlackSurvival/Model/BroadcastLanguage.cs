/*
 * Language codes for broadcasts, numbered from 1, so a default zero names none.
 */
namespace BlackSurvival.Model
{
	public enum BroadcastLanguage
	{
		ko = 1,
		en,
		ja
	}
}
