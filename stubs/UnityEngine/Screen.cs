// Stand-in for UnityEngine.Screen (Unity engine): a 1280x720 window that keeps the settings it is given.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static bool fullScreen { get; set; }
		public static int sleepTimeout { get; set; }
		public static ScreenOrientation orientation { get; set; }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }

		/// <summary>
		/// The new size applies at once in this stub; Unity applies it when the current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}
}
