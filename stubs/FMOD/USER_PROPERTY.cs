// Stand-in for FMOD.Studio.USER_PROPERTY (FMOD Studio API): a named value set on an event in FMOD Studio.
namespace FMOD.Studio
{
	public struct USER_PROPERTY
	{
		public string name;
		public float value;

		public int intValue()
		{
			return (int)value;
		}

		public float floatValue()
		{
			return value;
		}
	}
}
