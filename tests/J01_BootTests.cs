using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The program's start: the start scene's steps against the server stand-in, to the lobby, the story for a new player,
// and the start again when the server has ended the session.
public class J01_BootTests
{
	static AcE_GAMESCENE_TYPE Scene { get { return (AcE_GAMESCENE_TYPE)SceneManager.GetActiveScene().buildIndex; } }

	[Fact]
	public void AReturningPlayerReachesTheLobbyAsTheServerKnowsThem()
	{
		using (new Play("Tester"))
		{
			Assert.Equal(AcE_GAMESCENE_TYPE.LobbyScene, Scene);
			Assert.Equal("Tester", Play.Text("UIL_LobbyGlobalUI/NaviBar/Btn_Profile/Label_NickName"));
			Assert.Equal(PlayerPrefs.GetString("GuestPlayerId"), Play.Me.playerId);
			Assert.Equal("Y", PlayerPrefs.GetString("TermsAgree"));
			Assert.Null(Play.Shown("UIL_Lobby/Btn_Admin"));
			Assert.Null(Play.Shown("UIL_Lobby/Btn_Ban"));
		}
	}

	[Fact]
	public void ANewPlayerIsSentToTheStory()
	{
		using (new Play(null))
		{
			Assert.Equal(AcE_GAMESCENE_TYPE.Story, Scene);
			Assert.Equal(string.Empty, Play.Me.nickname);
		}
	}

	// A player whose match still runs when the game starts goes back into it from the start, not to the lobby.
	[Fact]
	public void APlayerWhoseMatchStillRunsGoesBackIntoItAtTheStart()
	{
		const string Terms = "UI_Root/UIS_StartSceneUI/UIS_AccessTerms";
		MatchState running = null;
		try
		{
			Host.Program.Start("Survivor", 1, account => running = GameServerHost.Current.Sockets.RunningMatch(account));
			Play.Until(() => Play.Shown(Terms) != null);
			Play.Press(Terms + "/BTN_AccessTerms_1");
			Play.Press(Terms + "/BTN_AccessTerms_2");
			Play.Until(() => Scene == AcE_GAMESCENE_TYPE.Ingame && AcSingleton<AcGameManager>.Instance.p_modeStatus == AcE_GAME_MODE.PLAYING, 60 * Play.Second);
			MatchPlayer me = running.Player(Play.Me.userNum);
			Assert.Equal(me.Health + " / " + me.MaxHealth, Play.Text("Basic/CharacterStatus/Container/HealthObject/Label_Point"));
		}
		finally
		{
			GameServerHost.Stop();
			EngineLoop.Reset();
		}
	}

	// A program closed in a private team waiting room, or after the queue made its match but before the battle joined it,
	// starts again to the lobby: a match not started is no running match.
	[Fact]
	public void AProgramClosedBeforeItsMatchStartedStartsAgainToTheLobby()
	{
		using (new Play())
		{
			Play.PrivateTeamRoom();
			Assert.Null(Host.Program.Restart(60 * Play.Second));
			Assert.Null(Play.Me.RunningPlayer());

			Play.ClassicGame();
			Play.Press("UIL_GameReady/Grid_Btn_Limited/Btn_Main_01");
			Account me = Play.Me;
			Play.Until(() => me.match != null && me.match.Queue && !me.match.Started, 40 * Play.Second);
			Assert.Null(Host.Program.Restart(60 * Play.Second));
			Assert.Equal(AcE_GAMESCENE_TYPE.LobbyScene, Scene);
			Assert.Null(me.RunningPlayer());
		}
	}

	[Fact]
	public void WhenTheServerHasEndedTheSessionItsOkStartsTheGameAgain()
	{
		using (new Play())
		{
			Play.Me.sessionKey = null;
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Hamburger");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/HamburgerWindow/BTN_Setting");
			Play.Press("UIL_SettingPopup/Btn_Game");
			Play.Type("UIL_SettingPopup/Setting_Game/Input_WatchWord", "Run while you can");
			Play.Press("UIL_SettingPopup/Setting_Game/Btn_WatchWord");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.Equal("서버와 세션이 만료되었습니다.", Play.Text("UIG_MessageBox/Label_Message"));

			Play.Press("UIG_MessageBox/Button_OK");
			Play.Restarted();
			Assert.NotNull(Play.Me.sessionKey);
			Assert.Equal(string.Empty, Play.Me.watchword);
		}
	}
}
