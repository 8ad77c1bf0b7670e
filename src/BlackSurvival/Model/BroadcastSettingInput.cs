/*
 * Names which broadcast setting is being entered: address, platform or title.
 */
namespace BlackSurvival.Model
{
	public enum BroadcastSettingInput
	{
		ADDRESS,
		PLATFORM,
		TITLE
	}
}
