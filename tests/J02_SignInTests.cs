using System;
using GameServer;
using UnityEngine;
using Xunit;

// Sign-in at the program's start, against what the server holds for the account: a block, a maintenance, an account
// of another platform.
public class J02_SignInTests
{
	const int Frames = 180 * Play.Second;

	// Starts the program with the server holding what `before` sets; what the game shows, and the accounts the server
	// then holds.
	static string Start(string nickname, Action<Account> before, out int accounts)
	{
		try
		{
			string shown = Host.Program.Start(nickname, Frames, before);
			accounts = Play.Server.Accounts;
			return shown;
		}
		finally
		{
			GameServerHost.Stop();
			EngineLoop.Reset();
		}
	}

	[Fact]
	public void ABlockedAccountIsToldOfItsBlockAtStart()
	{
		DateTime until = DateTime.Now.AddDays(3);

		string shown = Start("Survivor", me => me.Block(until), out _);

		Assert.Equal("the game shows a message: 정지 계정: 사용 정지된 아이디입니다.\n ~ " + until, shown);
	}

	[Fact]
	public void AServerUnderMaintenanceTellsUntilWhen()
	{
		DateTime start = DateTime.Now.AddHours(-1), end = DateTime.Now.AddHours(2);

		string shown = Start("Survivor", me => Play.Server.Maintenance(start, end), out _);

		Assert.Equal("the game shows a message: 점검안내: 서버 점검이 진행중입니다.\n" + start + " ~ " + end, shown);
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
