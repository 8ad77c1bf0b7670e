// Stand-in for FMOD.Studio.EventDescription (FMOD Studio API): the event an instance plays. The banks here are blank,
// so no event carries user properties.
namespace FMOD.Studio
{
	public struct EventDescription
	{
		public string path;

		public bool isValid()
		{
			return path != null;
		}

		public RESULT getUserProperty(string name, out USER_PROPERTY property)
		{
			property = new USER_PROPERTY { name = name };
			return isValid() ? RESULT.ERR_EVENT_NOTFOUND : RESULT.ERR_INVALID_HANDLE;
		}
	}
}
