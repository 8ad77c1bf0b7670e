// Stand-in for GooglePlayDownloader (Google Play APK expansion file plugin): the desktop player is not Android and has no expansion storage.
using System.IO;
using System.Linq;
using UnityEngine;

public static class GooglePlayDownloader
{
	public static bool RunningOnAndroid() { return false; }

	public static string GetExpansionFilePath() { return null; }

	public static string GetMainOBBPath(string expansionFilePath)
	{
		return expansionFilePath != null && Directory.Exists(expansionFilePath) ? Directory.GetFiles(expansionFilePath, "main.*.obb").FirstOrDefault() : null;
	}

	public static void FetchOBB() { Debug.Log("GooglePlayDownloader.FetchOBB: no expansion file on this platform"); }
}
