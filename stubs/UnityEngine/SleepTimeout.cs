// Stand-in for UnityEngine.SleepTimeout (Unity engine).
namespace UnityEngine
{
	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
