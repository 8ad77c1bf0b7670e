// Stand-in for UnityEngine.Application (Unity engine): a desktop player in the build output folder.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
		public static string persistentDataPath { get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "BlackSurvival")).FullName; } }
		/// <summary>
		/// Settable and Korean by default here; Unity's is read-only and reports the operating
		/// system's language.
		/// </summary>
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Korean;
		public static bool isMobilePlatform { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }

		/// <summary>
		/// Only logged here; Unity opens the URL.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); EngineLoop.Quit(); }
	}
}
