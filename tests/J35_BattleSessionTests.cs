using GameServer;
using UnityEngine.SceneManagement;
using Xunit;

public class J35_BattleSessionTests
{
	[Fact]
	public void NormalMatchFromTheLobbyLoadsTheBattleWhoseReadyStartsTheMatch()
	{
		using (new Play())
		{
			Play.Press("UIL_Lobby/Btn_GameReady");
			Play.Press("UIL_GameReady/Part_MultiPlay/Table_MultiPlay/Btn_ClassicGame");
			Play.Until(() => Play.Shown("UIL_GameReady/Grid_Btn_Limited/Btn_Main_01") != null);
			Play.Press("UIL_GameReady/Grid_Btn_Limited/Btn_Main_01");
			Play.Until(() => SceneManager.GetActiveScene().name == "Ingame", 40 * Play.Second);
			MatchState match = Play.Me.match;
			Play.Until(() => match.Playing && Play.Shown("IntroEffect/Spr_Shade") == null, 20 * Play.Second);

			Assert.True(match.Player(Play.Me.userNum).Ready);
			Assert.Equal(SocketHub.MATCH_SIZE, match.Players.Count);
			Assert.Equal("100 / 100", Play.Text("Basic/CharacterStatus/Container/HealthObject/Label_Point"));
			Assert.Equal("100 / 100", Play.Text("Basic/CharacterStatus/Container/StaminaObject/Label_Point"));
			Assert.Contains(LocalizationDB.Dynamic("Item/Name/301"), Play.Text("Basic/Inventory/InvenScroll/Inven_01/Label_Name"));
			Assert.Null(Play.Shown("Basic/Inventory/InvenSlots/Inven_02/Spr_InvenFull"));
		}
	}
}
