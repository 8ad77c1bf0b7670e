using System;
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

// Sign-in at the program's start, against what the server holds for the account: a block, a maintenance, an account
// of another platform.
public class J02_SignInTests
{
	const int Frames = 180 * Play.Second;

	// The player presses the start scene's box's OK: what the game printed meanwhile (the pages it opened, a quit).
	static string PressOk()
	{
		var printed = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(printed);
		try
		{
			Play.Press("UIS_MessageBox/Button_OK");
		}
		finally
		{
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	// Starts the program with the server holding what `before` sets, for so many frames at most, and goes on as `then`
	// says; what the game shows, and the accounts the server then holds.
	static string Start(string nickname, Action<Account> before, out int accounts, int frames = Frames, Action then = null)
	{
		try
		{
			string shown = Host.Program.Start(nickname, frames, before);
			accounts = Play.Server.Accounts;
			then?.Invoke();
			return shown;
		}
		finally
		{
			GameServerHost.Stop();
			EngineLoop.Reset();
		}
	}

	// Its contact button opens the server's support page for the account.
	[Fact]
	public void ABlockedAccountIsToldOfItsBlockAtStartAndItsContactOpensTheSupportPage()
	{
		DateTime until = DateTime.Now.AddDays(3);
		Account blocked = null;

		string shown = Start("Survivor", me => (blocked = me).Block(until), out _, then: () =>
			Assert.Contains("OpenURL " + GameServerHost.Current.Url + "/support?nickname=Survivor&userNum=" + blocked.userNum, PressOk()));

		Assert.Equal("the game shows a message: 정지 계정: 사용 정지된 아이디입니다.\n ~ " + until, shown);
	}

	[Fact]
	public void AServerUnderMaintenanceTellsUntilWhen()
	{
		DateTime start = DateTime.Now.AddHours(-1), end = DateTime.Now.AddHours(2);

		string shown = Start("Survivor", me => Play.Server.Maintenance(start, end), out _);

		Assert.Equal("the game shows a message: 점검안내: 서버 점검이 진행중입니다.\n" + start + " ~ " + end, shown);

		// A block that ended yesterday and a maintenance that ended an hour ago no longer keep the player out.
		Assert.Null(Start("Survivor", me => { me.Block(DateTime.Now.AddDays(-1)); Play.Server.Maintenance(start.AddHours(-2), start); }, out _));
	}

	// On an English device the start scene's own texts are in English before the game text loads: the terms the player
	// reads and agrees to, and the maintenance box, whose community button quits the game and opens the server's community
	// page, which tells the maintenance, as it closes.
	[Fact]
	public void OnAnEnglishDeviceTheTermsAndTheMaintenanceBoxAreInEnglish()
	{
		const string Terms = "UI_Root/UIS_StartSceneUI/UIS_AccessTerms";
		DateTime start = DateTime.Now.AddHours(-1), end = DateTime.Now.AddHours(2);
		Application.systemLanguage = SystemLanguage.English;
		try
		{
			Start("Survivor", null, out _, 1, () =>
			{
				Play.Until(() => Play.Shown(Terms) != null, 60 * Play.Second);
				Assert.Equal("You must agree to the Black Survival Terms of Service to play.", Play.Text(Terms + "/AccessTerms_1/Label_AccessTerms_Desc"));
				Assert.Equal("Privacy Policy", Play.Text(Terms + "/AccessTerms_2/Label_AccessTerms_Subtitle"));
				Play.Press(Terms + "/BTN_AccessTerms_1");
				Play.Press(Terms + "/BTN_AccessTerms_2");
				Assert.Equal("Y", PlayerPrefs.GetString("TermsAgree"));
			});

			string shown = Start("Survivor", me => Play.Server.Maintenance(start, end), out _, then: () =>
			{
				Assert.Equal("Community", Play.Text("UIS_MessageBox/Button_OK/Label"));
				Assert.EndsWith("Application.Quit\nOpenURL " + GameServerHost.Current.Url + "/community\n", PressOk());
				using (var http = new System.Net.Http.HttpClient())
					Assert.Equal(end, (DateTime)Newtonsoft.Json.Linq.JObject.Parse(http.GetStringAsync(GameServerHost.Current.Url + "/community").Result)["rst"]["serverCheckEnd"]);
			});

			Assert.Equal("the game shows a message: Maintenance: The server is under maintenance.\n" + start + " ~ " + end, shown);
		}
		finally
		{
			Application.systemLanguage = SystemLanguage.Korean;
		}
	}

	// A device that last signed in with a Google account signs in with Google again, not as a new guest.
	[Fact]
	public void ADeviceWhoseSavedUserIsAGoogleAccountSignsInWithGoogle()
	{
		string shown = Start(null, none =>
		{
			Account google = Play.Server.SignUp((int)AuthProvider.GOOGLE, "google-player");
			google.nickname = "Grace";
			PlayerPrefs.SetString("UserNum", google.userNum.ToString());
			PlayerPrefs.SetString("AuthProvider", "GOOGLE");
		}, out int accounts);

		Assert.Equal("the game shows a message: 계정 정보 요청 실패: 소셜 로그인에 실패했습니다.", shown);
		Assert.Equal(1, accounts);
	}
}
