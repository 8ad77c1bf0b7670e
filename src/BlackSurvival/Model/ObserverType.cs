/*
 * Observer switch values: Off is 0 and On is 1.
 */
namespace BlackSurvival.Model
{
	public enum ObserverType
	{
		Off,
		On
	}
}
