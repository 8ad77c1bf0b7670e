// Stand-in for FMOD.RESULT (FMOD Studio API): what each call reports.
namespace FMOD
{
	public enum RESULT
	{
		OK,
		ERR_INVALID_HANDLE,
		ERR_EVENT_NOTFOUND
	}
}
