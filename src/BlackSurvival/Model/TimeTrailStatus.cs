/*
 * Lists time-trail filming states: none, filming, complete and ready.
 */
namespace BlackSurvival.Model
{
	public enum TimeTrailStatus
	{
		NONE,
		FILMING,
		FILMING_COMPLETE,
		FILMING_READY
	}
}
