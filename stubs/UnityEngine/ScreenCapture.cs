// Stand-in for UnityEngine.ScreenCapture (Unity engine): a screenshot is a blank image file (no rendering).
using System.IO;

namespace UnityEngine
{
	public static class ScreenCapture
	{
		public static void CaptureScreenshot(string filename) { File.WriteAllBytes(Path.Combine(Application.dataPath, filename), new byte[0]); }
	}
}
