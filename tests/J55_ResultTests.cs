using GameServer;
using UnityEngine.SceneManagement;
using Xunit;

public class J55_ResultTests
{
	[Fact]
	public void GivingUpShowsGameOverThenTheResultWhoseEndButtonGoesBackToTheLobby()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();

			Play.Press("Basic/ProfileObject");
			Play.Press("Ingame_CharInfo/Btn_GiveUp");
			Play.Press("PopUp/Btn_Left");
			Play.Until(() => Play.Shown("GameOverEffect/Button") != null);
			Assert.True(match.Player(Play.Me.userNum).Dead);
			Play.Press("GameOverEffect/Button");
			Play.Until(() => Play.Shown("Ingame_Result/Panel/btn_end") != null);

			Assert.Equal(LocalizationDB.StringFormat("{0}위", SocketHub.MATCH_SIZE), Play.Text("Ingame_Result/Panel/bg_top/labelTitle"));
			Assert.Equal(10, Play.Me.gold);
			Assert.Equal(SocketHub.MATCH_SIZE, (int)Play.Me.battleHistories[0]["rank"]);
			Play.Press("Ingame_Result/Panel/btn_end");
			Play.Until(() => SceneManager.GetActiveScene().name == "LobbyScene" && Play.Shown("UIL_Lobby/Btn_GameReady") != null);
			Assert.Null(Play.Me.match);
		}
	}
}
