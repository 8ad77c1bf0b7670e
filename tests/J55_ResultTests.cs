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
}
