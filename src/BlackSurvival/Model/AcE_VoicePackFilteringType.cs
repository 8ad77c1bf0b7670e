/*
 * Voice pack filters: ALL is 0, BUY is 1, OWN is 2.
 */
namespace BlackSurvival.Model
{
	public enum AcE_VoicePackFilteringType
	{
		ALL,
		BUY,
		OWN
	}
}
