using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;
using Xunit;
using static TestScene_testa;

public class J17_LeagueTests
{
	[Fact]
	public void LobbyLeagueButtonShowsLeagueRankPointsPromotionAndPlacement()
	{
		EngineLoop.Reset();
		try
		{
			StartServerWithGameDB();
			SignInGuest();
			AcPlayerInfo player = AcSingleton<AcPlayerInfo>.Instance;
			player.p_user.league = League.FOX1;
			player.p_upgradeLeagueInfo = null;
			player.p_carnivorousTenPlay = 10;

			GameObject go = new GameObject("LeagueButton");
			UITable table = Child<UITable>(go, "Table_RP");
			UILabel promotion = Child<UILabel>(table.gameObject, "Label_PromotionRP");
			LeagueButton button = go.AddComponent<LeagueButton>();
			button.leagueIcon = Child<UISprite>(go, "Icon");
			button.leagueNumber = Child<UISprite>(go, "Number");
			button.leagueLabel = Child<UILabel>(go, "Label_League");
			button.leagueRP = Child<UILabel>(table.gameObject, "Label_RP");
			Assert.Same(promotion, button.leaguePromotionRP);

			button.UpdateLeague(League.FOX1, 1300, false);
			Assert.Equal("LeagueIcon_FOX1", button.leagueIcon.spriteName);
			Assert.Equal("League_Level_1", button.leagueNumber.spriteName);
			Assert.Equal("RP : 300", button.leagueRP.text);
			Assert.False(promotion.gameObject.activeSelf);

			player.p_upgradeLeagueInfo = new UpgradeLeagueInfo { gainPoints = new List<int> { 30, 45 } };
			button.UpdateLeague(League.FOX2, 1100, false);
			Assert.Equal("Promotion_System_01", button.leagueLabel.text);
			Assert.Equal("RP : 75", button.leagueRP.text);
			Assert.True(promotion.gameObject.activeSelf);
			Assert.Equal("Promotion_Carnovire_Quest_RP : 200RP", promotion.text);

			player.p_carnivorousTenPlay = 3;
			button.UpdateLeague(League.FOX2, 1100, player.IsAssigningLeague);
			Assert.Equal("LeagueIcon_NONE", button.leagueIcon.spriteName);
			Assert.False(button.leagueNumber.gameObject.activeSelf);
			Assert.Equal("7판 남음", button.leagueRP.text);
		}
		finally
		{
			GameServer.GameServerHost.Stop();
		}
	}
}
