using System.Linq;
using GameServer;
using Xunit;

public class J51_ChatIngameTests
{
	const string Lines = "Ingame_Chat/Panel_Chat/WrapContent";

	// A team match: what is typed goes to the team (in a solo match the game takes a public line for a field skill's notice),
	// which a player of the other team does not read.
	[Fact]
	public void ASaidLineAndAnEmojiComeBackFromTheServerIntoTheChatWindowBesideTheActionLog()
	{
		using (new Play())
		using (var fox = new OtherPlayer("Fox"))
		{
			MatchState match = J56_TeamTests.IntoTeamMatch(() =>
			{
				Play.Until(() => Play.Shown("UIL_LobbyGlobalUI/MatchingUI") != null);
				fox.Queue(0, MatchState.TEAM);
				Play.Until(() => Play.Me.match != null, 30 * Play.Second);
				fox.JoinMatch(Play.Me.match.RoomKey);
			});
			Assert.NotEqual(match.Player(Play.Me.userNum).TeamNumber, match.Player(fox.Account.userNum).TeamNumber);
			Play.Press("Basic/InfoCommand/Buttons/Btn_Chat");
			Play.Wait(0.5f);
			Play.Type("Ingame_Chat/Label_Input", "over here");
			Play.Shown<UIInput>("Ingame_Chat/Label_Input").Submit();
			Play.Wait(0.5f);
			Assert.Equal("Survivor : over here", Play.Text(Lines + "/00/Label"));
			Assert.Equal(string.Empty, Play.Shown<UIInput>("Ingame_Chat/Label_Input").value);
			// Escape closes the window, and so does a tap beside it.
			Play.Key(UnityEngine.KeyCode.Escape);
			Play.Wait(0.5f);
			Assert.Null(Play.Shown("Ingame_Chat/Label_Input"));
			Assert.Null(Play.Shown("PopUp"));
			Play.Press("Basic/InfoCommand/Buttons/Btn_Chat");
			Play.Press("MainCollider");
			Play.Wait(0.5f);
			Assert.Null(Play.Shown("Ingame_Chat/Label_Input"));

			// An emoji picked, then the chat window opened beside the picker.
			Play.Press("Basic/InfoCommand/Buttons/Emoji/Btn_Emoji");
			Play.Press("Emoji/SelectEmoji/Emoji_02");
			Play.Press("Basic/InfoCommand/Buttons/Btn_Chat");
			Play.Wait(0.5f);
			Assert.Equal("Survivor : ", Play.Text(Lines + "/00/Macro"));
			Assert.Equal(Play.Shown<UISprite>("Emoji/SelectEmoji/Emoji_02/Sprite").spriteName, Play.Shown<UISprite>(Lines + "/00/Macro/Sprite").spriteName);
			Assert.Equal("Survivor : over here", Play.Text(Lines + "/01/Label"));
			Play.Until(() => fox.Heard("userChat", p => (int)p["chatType"] == (int)BlackSurvival.Model.ChatType.Emoji));
			Assert.False(fox.Heard("userChat", p => (string)p["message"] == "over here"));

			// What happened in the match stands there too: the announcement that the way out of the start opened.
			Assert.Contains(LocalizationDB.Dynamic("통로가 개방되었습니다."), Play.Shown(Lines).GetComponentsInChildren<UILabel>().Select(x => x.text));
			// The start's shout says the player's watchword as the server holds it (none set).
			Assert.Contains("Survivor : " + Play.Me.watchword, Play.Shown(Lines).GetComponentsInChildren<UILabel>().Where(x => x.name == "Label").Select(x => x.text));

			// Escape closes the picker, then the window; the chat button opens it, and a tap on it (on what covers the HUD) closes it.
			Play.Key(UnityEngine.KeyCode.Escape);
			Play.Until(() => Play.Shown("Emoji/SelectEmoji") == null);
			Assert.NotNull(Play.Shown("Ingame_Chat/Label_Input"));
			Play.Key(UnityEngine.KeyCode.Escape);
			Play.Until(() => Play.Shown("Ingame_Chat/Label_Input") == null);
			Assert.Null(Play.Shown("PopUp"));
			Play.Press("Basic/InfoCommand/Buttons/Btn_Chat");
			Play.Until(() => Play.Shown("Ingame_Chat/Label_Input") != null);
			Play.Press("Basic/InfoCommand/Buttons/Btn_Chat");
			Play.Until(() => Play.Shown("Ingame_Chat/Label_Input") == null);
		}
	}

	// A classic match with another player: a line typed shows as said, and reaches the other so (not as a public line, which
	// the chat shows as a field skill's notice); and so does the other's.
	[Fact]
	public void InAClassicMatchTheLinesTypedReachTheOtherPlayerAsSaid()
	{
		using (new Play())
		using (var fox = new OtherPlayer("Fox"))
		{
			Play.ClassicGame();
			Play.Press("UIL_GameReady/Grid_Btn_Limited/Btn_Main_01");
			Play.Until(() => Play.Shown("UIL_LobbyGlobalUI/MatchingUI") != null);
			fox.Queue((int)AcSingleton<AcUIManager>.Instance.p_gameReadyUI.p_selectedNormalMatchingMode);
			Play.Until(() => Play.Me.match != null, 30 * Play.Second);
			MatchState match = Play.Me.match;
			fox.JoinMatch(match.RoomKey);
			Play.Until(() => match.Playing && Play.Shown("IntroEffect/Spr_Shade") == null, 60 * Play.Second);

			Play.Press("Basic/InfoCommand/Buttons/Btn_Chat");
			Play.Wait(0.5f);
			Play.Type("Ingame_Chat/Label_Input", "over here");
			Play.Shown<UIInput>("Ingame_Chat/Label_Input").Submit();
			Play.Until(() => Play.Text(Lines + "/00/Label") == "Survivor : over here");
			Play.Until(() => fox.Heard("userChat", p => (string)p["userNick"] == "Survivor" && (string)p["message"] == "over here" && (int)p["chatType"] == 10));
			fox.Say("coming");
			Play.Until(() => Play.Text(Lines + "/00/Label") == "Fox : coming");
		}
	}
}
