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
		EngineLoop.Reset();
		AcSingleton<AcNetworkManager>.Instance.isSigninSession = false;
		string dir = Path.Combine(Path.GetTempPath(), "j03_" + Path.GetRandomFileName());
		Directory.CreateDirectory(dir);
		string tool = Path.Combine(dir, "cheatengine");
		File.Copy("/bin/sleep", tool);
		Process hack = Process.Start(tool, "120");
		try
		{
			string stopped = Host.Program.Start("Tester", 60 * 180);

			Assert.Equal("the game shows a message: " + LocalizationDB.Dynamic("알림") + ": " + AcHackProcessDetector.popupMessage, stopped);
			Account account = GameServerHost.Current.Api.Find(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum);
			Assert.True(EngineLoop.RunUntil(() => account.hackReports.Count > 0, 600));
			Assert.Contains("cheatengine", account.hackReports[0].Split(','));

			(GameObject.Find("UIS_MessageBox") ?? GameObject.Find("UIG_MessageBox")).transform.Find("Button_OK").gameObject.SendMessage("OnClick");
			Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().buildIndex == (int)AcE_GAMESCENE_TYPE.LobbyScene, 60 * 180));
		}
		finally
		{
			hack.Kill();
			hack.WaitForExit();
			Directory.Delete(dir, true);
			GameServerHost.Stop();
			EngineLoop.Reset();
			// The next boot in this process is a fresh launch, not a session the game restores.
			AcSingleton<AcNetworkManager>.Instance.isSigninSession = false;
		}
	}
}
