using System.Linq;
using FMODUnity;
using GameServer;
using Newtonsoft.Json.Linq;
using UnityEngine.SceneManagement;
using Xunit;

public class J58_SpectatorCoreTests
{
	// The BGM playing now (the events of its bank).
	static string[] Bgm()
	{
		return RuntimeManager.PlayingEvents.Where(e => e.StartsWith("event:/AMB/")).ToArray();
	}

	[Fact]
	public void TheHostOfAnObserverRoomWatchesItsMatchToTheResultAndGoesBackToTheLobby()
	{
		using (new Play())
		{
			Play.ObserverRoom();
			MatchState match = Play.Me.match;
			Assert.Equal(Play.Me.userNum, match.ObserverUserNum);
			Assert.Equal("Survivor", Play.Text("UIL_GameWaiting/Sprite_ObserverOwner/Label_Nickname"));

			OtherPlayer[] others = Play.Watch(2);
			Assert.Null(match.Player(Play.Me.userNum));
			Assert.Equal(new[] { "Player_1", "Player_2" }, match.Players.Select(x => x.Nickname));
			Assert.Equal("2/2", Play.Text("SpectateCommonUI/Label_Alive"));
			// The second goes to the first's area, meets it and they fight until one stands.
			OtherPlayer.FightItOut(others);
			Play.Until(() => Play.Shown("Observer_EndEffect/ResultMessage") != null && Play.Text("Observer_EndEffect/ResultMessage") != string.Empty, 60 * Play.Second);
			MatchPlayer winner = match.Alive.Single();
			Assert.Equal(LocalizationDB.Dynamic("실험체가 생존에 성공하였습니다."), Play.Text("Observer_EndEffect/ResultMessage"));
			Assert.Equal(GameDB.character.FindClassDataBySkinType((int)winner.Character["activeCharacterSkinType"]).Code, Play.Text("Observer_EndEffect/SubjectCode"));
			// The map overview plays the start island's BGM, once however often the map is shown anew.
			Assert.Equal(new[] { "event:/AMB/AMB_Water" }, Bgm());

			Play.Press("Observer_EndEffect/Button");
			Play.Wait(1);
			Assert.Equal(1f, Play.Shown<UIPanel>("Ingame_Result_Players").alpha);
			Assert.Equal(winner.Nickname, Play.Text("Ingame_Result_Players/Panel_Rank/Grid/UserListInfo_01/Table/Label_Name"));
			Assert.True(winner.DamageToPlayer > 0);
			Assert.Equal(LocalizationDB.Dynamic("플레이어 데미지") + " " + (int)winner.DamageToPlayer, Play.Text("Ingame_Result_Players/Panel_Rank/Grid/UserListInfo_01/ParentView2/PlayerDamage"));
			// The other's row reads why it went out: the winner's blow.
			MatchPlayer fallen = match.Players.Single(x => x != winner);
			Assert.Equal(fallen.Nickname + "은(는) " + winner.Nickname + "의 식칼에 맞아 죽었다.", Play.Text("Ingame_Result_Players/Panel_Rank/Grid/UserListInfo_02/ParentView2/WinLose/LabelDeadReason"));

			Play.Press("Ingame_Result_Players/Btn_Left");
			Play.Until(() => SceneManager.GetActiveScene().name == "LobbyScene" && Play.Shown("UIL_Lobby") != null, 30 * Play.Second);
			Assert.Null(Play.Me.RunningPlayer());
			Play.Until(() => Bgm().SequenceEqual(new[] { "event:/AMB/Lobby" }));
		}
	}

	// One of the two players gives up: the other has won.
	[Fact]
	public void AMatchWhoseRivalGivesUpIsWonAndTheObserverWhoLeavesHoldsNoMatch()
	{
		using (new Play())
		{
			Play.ObserverRoom();
			System.IO.TextWriter log = System.Console.Error;
			System.IO.StringWriter errors = new System.IO.StringWriter();
			System.Console.SetError(errors);
			OtherPlayer[] others = Play.Watch(2);
			MatchPlayer winner = others[0].Player;
			others[1].Ask("gameExit", new JObject());
			Play.Until(() => Play.Shown("Observer_EndEffect/SubjectCode") != null && Play.Text("Observer_EndEffect/SubjectCode") != string.Empty, 20 * Play.Second);
			System.Console.SetError(log);
			// The observer's start runs through: the door opens and the view fades in.
			Assert.DoesNotContain("Exception", errors.ToString());
			Assert.Equal(GameDB.character.FindClassDataBySkinType((int)winner.Character["activeCharacterSkinType"]).Code, Play.Text("Observer_EndEffect/SubjectCode"));

			Play.Press("SpectateCommonUI/Btn_GiveUp");
			Play.Press("Panel_PopUp/Btn_Left");
			Play.Until(() => Play.Shown("UIL_Lobby") != null, 30 * Play.Second);
			Assert.Null(Play.Me.match);
		}
	}

	// A room of nine players: each starts in an area of the match's map, where the others can meet it.
	[Fact]
	public void InARoomOfNinePlayersEachStartsInAnAreaOfTheMap()
	{
		using (new Play())
		{
			Play.ObserverRoom();
			Play.Watch(9);
			MatchState match = Play.Me.match;
			Assert.All(match.Players, x => Assert.Contains(x.FieldType, Play.Server.Restriction()["closeOrder"].Values<int>()));
			Assert.Equal("9/9", Play.Text("SpectateCommonUI/Label_Alive"));
		}
	}

	// The observer's program restarts while its room plays: at the start it goes back into the room as its observer and
	// watches it to the end, after which it holds no match.
	[Fact]
	public void AnObserverWhoseProgramRestartsGoesBackIntoTheRoomItWatches()
	{
		const string Terms = "UI_Root/UIS_StartSceneUI/UIS_AccessTerms";
		using (new Play())
		{
			Play.ObserverRoom();
			OtherPlayer[] others = Play.Watch(3);
			Account me = Play.Me;
			MatchState match = me.match;
			System.IO.TextWriter log = System.Console.Error;
			System.IO.StringWriter errors = new System.IO.StringWriter();
			Host.Program.Restart(1);
			System.Console.SetError(errors);
			Play.Until(() => Play.Shown(Terms) != null);
			Play.Press(Terms + "/BTN_AccessTerms_1");
			Play.Press(Terms + "/BTN_AccessTerms_2");
			Play.Until(() => SceneManager.GetActiveScene().name == "Observer" && Play.Shown("SpectatorDefaultPanel") != null, 60 * Play.Second);
			Assert.Same(match, me.match);
			Assert.Null(match.Player(me.userNum));
			OtherPlayer.FightItOut(others);
			Play.Until(() => Play.Shown("Observer_EndEffect/SubjectCode") != null && Play.Text("Observer_EndEffect/SubjectCode") != string.Empty, 60 * Play.Second);
			System.Console.SetError(log);
			Assert.DoesNotContain("Exception", errors.ToString());
			MatchPlayer winner = match.Alive.Single();
			Assert.Equal(GameDB.character.FindClassDataBySkinType((int)winner.Character["activeCharacterSkinType"]).Code, Play.Text("Observer_EndEffect/SubjectCode"));
			Assert.Equal("1/3", Play.Text("SpectateCommonUI/Label_Alive"));
			Assert.Null(me.RunningPlayer());
		}
	}
}
