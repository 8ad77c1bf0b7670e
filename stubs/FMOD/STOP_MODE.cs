// Stand-in for FMOD.Studio.STOP_MODE (FMOD Studio API).
namespace FMOD.Studio
{
	public enum STOP_MODE
	{
		ALLOWFADEOUT,
		IMMEDIATE
	}
}
