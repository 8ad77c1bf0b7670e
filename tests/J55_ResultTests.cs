using System.Linq;
using GameServer;
using UnityEngine.SceneManagement;
using Xunit;

public class J55_ResultTests
{
	[Fact]
	public void GivingUpShowsGameOverThenTheResultWhoseEndButtonGoesBackToTheLobby()
	{
		// A fox league player just above its league's start: the last place of a rank game takes it down to the elephant league.
		using (new Play("Survivor", a => { a.league = "FOX2"; a.leaguePoint = 1005; a.carnivBattle = 10; }))
		{
			MatchState match = Play.IntoMatch("Grid_Btn_Normal/Btn_Main_01");

			Play.Press("Basic/ProfileObject");
			Play.Press("Ingame_CharInfo/Btn_GiveUp");
			Play.Press("PopUp/Btn_Left");
			Play.Until(() => Play.Shown("GameOverEffect/Button") != null && Play.Shown<UIPanel>("GameOverEffect").alpha == 1);   // the game over shown
			Assert.True(match.Player(Play.Me.userNum).Dead);
			Play.Press("GameOverEffect/Button");
			string down = LocalizationDB.StringFormat("{0}리그로 강등되었습니다!", GameDB.league.Find(BlackSurvival.Model.League.ELEPHANT1).name);
			Play.Until(() => Play.Shown("RankDownEffect/Label_RankDown_Desc")?.GetComponent<UILabel>().text == down);
			Play.Until(() => Play.Shown("Ingame_Result/Panel/btn_end") != null);

			Assert.Equal(LocalizationDB.StringFormat("{0}위", SocketHub.MATCH_SIZE), Play.Text("Ingame_Result/Panel/bg_top/labelTitle"));
			// The match ended with no human standing: the three others have no place yet, nor a reason.
			var places = Places();
			Assert.Equal(("4위", "Survivor은(는) 게임을 포기했다."), places[Play.Me.nickname]);
			Assert.Equal(new[] { ("게임중", ""), ("게임중", ""), ("게임중", "") }, places.Where(x => x.Key != Play.Me.nickname).Select(x => x.Value));
			Assert.Equal("-30", Play.Text("Ingame_Result/Left/Point/Desc"));
			Assert.Equal(10, Play.Me.gold);
			Assert.Equal(2, Play.Me.bearPoint);
			Assert.Equal(("ELEPHANT1", 975), (Play.Me.league, Play.Me.leaguePoint));
			Assert.Equal(SocketHub.MATCH_SIZE, (int)Play.Me.battleHistories[0]["rank"]);
			// The match's exp (no kill) goes to the researcher too.
			Assert.Equal(20, Play.Me.researcherExp);
			Assert.Equal(20, AcSingleton<AcPlayerInfo>.Instance.p_user.researcherExp);
			Play.Press("Ingame_Result/Panel/btn_end");
			Play.Until(() => SceneManager.GetActiveScene().name == "LobbyScene" && Play.Shown("UIL_Lobby/Btn_GameReady") != null);
			Assert.Null(Play.Me.match);
			// The lobby's currency bar shows what the match brought.
			Play.Until(() => Play.Text("UIL_LobbyGlobalUI/NaviBar/Tb_MainGoods/Goods_2/Label_Count") == "10");
			Assert.Equal("2", Play.Text("UIL_LobbyGlobalUI/NaviBar/Tb_MainGoods/Goods_3/Label_Count"));
		}
	}

	// A private room of seven: six friends join it by its code, its host starts it and they are ready. Two of them fight
	// until one falls; the first areas close on one who stays in them (the step's time up, as a test hook leaves it). The
	// player gives up then and takes the fifth place: the game over tells the defeat of the places 5 to 7 in words, and the
	// result's player list each one's place and why it went out.
	[Fact]
	public void GivingUpFifthOfSevenTellsTheDefeatOfTheMiddlePlacesAndWhyTheOthersWentOut()
	{
		using (new Play())
		{
			Play.PrivateRoom();
			OtherPlayer[] others = Play.Join(6);
			MatchState match = Play.StartRoom(others);
			// The last one in the first areas to close leaves them; the one who stays there dies when they close.
			others[5].GoTo(17);
			OtherPlayer.FightItOut(others[0], others[1]);
			MatchPlayer fallen = others[0].Player.Dead ? others[0].Player : others[1].Player;
			MatchPlayer killer = others[0].Player.Dead ? others[1].Player : others[0].Player;
			Assert.Contains(others[2].Player.FieldType, match.WillRestrict);
			match.NextRestriction = System.DateTime.UtcNow;
			Play.Until(() => others[2].Player.Dead);

			Play.Press("Basic/ProfileObject");
			Play.Press("Ingame_CharInfo/Btn_GiveUp");
			Play.Press("PopUp/Btn_Left");
			Play.Until(() => !string.IsNullOrEmpty(Play.Shown("GameOverEffect/Message")?.GetComponent<UILabel>().text), 10 * Play.Second);
			Assert.Equal(5, match.Player(Play.Me.userNum).Rank);
			Assert.Contains(Play.Text("GameOverEffect/Message"), Enumerable.Range(1, 7).Select(i => LocalizationDB.Dynamic(string.Format("5~7위 패배_{0:00}", i))));
			Assert.DoesNotContain("패배_", Play.Text("GameOverEffect/Message"));
			Play.LeaveGameOver();
			Play.Until(() => Play.Shown("Ingame_Result/Panel/btn_end") != null);
			var places = Places();
			Assert.Equal(("5위", "Survivor은(는) 게임을 포기했다."), places[Play.Me.nickname]);
			Assert.Equal(("7위", fallen.Nickname + "은(는) " + killer.Nickname + "의 식칼에 맞아 죽었다."), places[fallen.Nickname]);
			Assert.Equal(("6위", others[2].Player.Nickname + "은(는) 금지구역에 남아 죽었다."), places[others[2].Player.Nickname]);
			Assert.Equal(("게임중", ""), places[killer.Nickname]);
		}
	}

	[Fact]
	public void ASecondPlaceOverTheMouseLeaguesTopRisesToTheRabbitLeague()
	{
		// A mouse league player at its league's top gives up with one rival left standing: the second place's five points
		// take it up to the rabbit league, the next league of the ladder.
		using (new Play("Survivor", a => a.leaguePoint = 100))
		{
			MatchState match = Play.IntoMatch();
			foreach (MatchPlayer other in match.Players.Where(x => x.IsAI).Skip(1))
				other.Dead = true;
			Play.GiveUp();
			string up = LocalizationDB.StringFormat("{0}리그로 승급하셨습니다!", "토끼");
			Play.Until(() => Play.Shown("RankUpEffect/Panel/Label_RankUp_Desc")?.GetComponent<UILabel>().text == up);
			Play.Until(() => Play.Shown("RankUpEffect/Panel/Btn_RankUp_Confirm") != null);
			Play.Press("RankUpEffect/Panel/Btn_RankUp_Confirm");
			Play.Until(() => Play.Shown("Ingame_Result/Panel/btn_end") != null);
			Assert.Equal("5", Play.Text("Ingame_Result/Left/Point/Desc"));
			Assert.Equal("LeagueIcon_RABBIT1", Play.Shown<UISprite>("Ingame_Result/Left/League").spriteName);
			Assert.Equal(("RABBIT1", 105), (Play.Me.league, Play.Me.leaguePoint));
			// The last one standing won it.
			var places = Places();
			Assert.Equal("2위", places[Play.Me.nickname].Place);
			Assert.Equal("1위", places[match.Alive.Single().Nickname].Place);
		}
	}

	// The result's player list, opened from the result and closed again: the place each player's row reads ("게임중" for one
	// still in the game) and the reason under it, by nickname.
	public static System.Collections.Generic.Dictionary<string, (string Place, string Reason)> Places()
	{
		Play.Press("Ingame_Result/Panel/btn_players");
		Play.Until(() => Play.Shown<UIPanel>("Ingame_Result_Players").alpha == 1);
		string Text(ResultPlayerItem row, string label) => row.transform.Find("ParentView2/WinLose/" + label).GetComponent<UILabel>().text;
		var places = Play.Shown("Ingame_Result_Players/Panel_Rank/Grid").GetComponentsInChildren<ResultPlayerItem>().ToDictionary(x => x.GetNickName(),
			x => (Text(x, "LabelWin") + Text(x, "LabelLose"), Text(x, "LabelDeadReason")));
		Play.Press("Ingame_Result_Players/Btn_Close");
		return places;
	}
}
