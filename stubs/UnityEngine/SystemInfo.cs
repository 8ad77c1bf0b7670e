// Stand-in for UnityEngine.SystemInfo (Unity engine): the machine's description.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceModel { get { return System.Environment.MachineName; } }
	}
}
