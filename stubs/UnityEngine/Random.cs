// Stand-in for UnityEngine.Random (Unity engine): random numbers (int range excludes max, float range includes it).
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random _random = new System.Random();

		public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)_random.NextDouble() * (max - min); }
	}
}
