/*
 * Starts the game while a process named cheatengine is running. The start is expected to stop on
 * the hack detector's warning box, and the server is expected to receive a report that names the
 * process. Pressing OK should then let the start go on to the lobby.
 */
using System.Diagnostics;
using System.IO;
using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class J03_HackDetectionTests
{
	[Fact]
	public void ARunningHackToolIsReportedAndWarnedOfBeforeTheBootGoesOn()
	{
		string dir = Path.Combine(Path.GetTempPath(), "j03_" + Path.GetRandomFileName());
		Directory.CreateDirectory(dir);
		string tool = Path.Combine(dir, "cheatengine");
		// A copy of sleep, run with 60, gives a process under the name cheatengine that stays
		// alive while the game starts and looks.
		File.Copy("/bin/sleep", tool);
		Process hack = Process.Start(tool, "60");
		try
		{
			string stopped = Host.Program.Start("Tester", 180 * Play.Second);
			// Gone as soon as the game has looked: other games on this machine would see it too.
			hack.Kill();
			hack.WaitForExit();

			// Start returns the box the start stopped on, with the box's title and message joined
			// by ": ".
			Assert.Equal("the game shows a message: " + LocalizationDB.Dynamic("알림") + ": " + AcHackProcessDetector.popupMessage, stopped);
			Account account = Play.Me;
			Play.Until(() => account.hackReports.Count > 0);
			// The report is a comma-separated list, and the tool's name must be one of its items.
			Assert.Contains("cheatengine", account.hackReports[0].Split(','));

			Play.Press("UIS_MessageBox/Button_OK");
			Play.Until(() => SceneManager.GetActiveScene().buildIndex == (int)AcE_GAMESCENE_TYPE.LobbyScene, 180 * Play.Second);
		}
		finally
		{
			// The Kill inside the try is skipped if Start or an assert threw, so the process is
			// ended here instead.
			if (!hack.HasExited)
				hack.Kill();
			Directory.Delete(dir, true);
			GameServerHost.Stop();
			EngineLoop.Reset();
		}
	}
}
