// Stand-in for UnityEngine.Time (Unity engine): the frame clock, advanced by EngineLoop.
namespace UnityEngine
{
	public static class Time
	{
		internal static double _time, _unscaledTime;

		public static float time { get { return (float)_time; } }
		public static float realtimeSinceStartup { get { return (float)_unscaledTime; } }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}
}
