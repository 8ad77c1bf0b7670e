/*
 * Builds a ranking around one player and checks the ranking screen's two tabs. It signs up three
 * other accounts on the test server, opens the ranking through the lobby's menu, and compares the
 * shown nicknames first for the player's own league and then for the top hundred.
 */
using System;
using System.Linq;
using GameServer;
using Xunit;

public class J17_LeagueTests
{
	const string Ranking = "UIL_Ranking/";

	/// <summary>
	/// Each call signs up a distinct account, because its id is a fresh GUID, then sets the
	/// nickname, league and points on the server's copy.
	/// </summary>
	static Account Other(string nickname, string league, int points)
	{
		Account account = Play.Server.SignUp((int)AuthProvider.NONE, Guid.NewGuid().ToString("N"));
		account.nickname = nickname;
		account.league = league;
		account.leaguePoint = points;
		return account;
	}

	/// <summary>
	/// Skips inactive rows, so only the rows shown count, in the grid's child order.
	/// </summary>
	static string[] Names()
	{
		return Play.Shown(Ranking + "ScrollView/Grid").GetComponentsInChildren<Top100Item>().Where(x => x.gameObject.activeInHierarchy)
			.Select(x => x.transform.Find("NickNameLabel").GetComponent<UILabel>().text).ToArray();
	}

	[Fact]
	public void TheRankingListsThePlayersLeagueAndTheTopHundredByTheServersLeaguePoints()
	{
		// The player's 60 points fall between Ace's 80 and Bee's 50.
		using (new Play("Survivor", a => a.leaguePoint = 60))
		{
			Other("Ace", "MOUSE1", 80);
			Other("Bee", "MOUSE1", 50);
			Other("Wolf", "FOX1", 1300);
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Hamburger");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/HamburgerWindow/BTN_Ranking");
			Play.Until(() => Names().Length > 0);
			// Wolf is missing here because it is in FOX1, not MOUSE1.
			Assert.Equal(new[] { "Ace", "Survivor", "Bee" }, Names());
			Assert.Equal("LeagueIcon_MOUSE1", Play.Shown<UISprite>(Ranking + "LeagueButton/Icon").spriteName);
			Assert.Equal(LocalizationDB.Dynamic("초식 리그"), Play.Text(Ranking + "MyRanking/PointLabel"));

			Play.Press(Ranking + "Tab_Top100");
			Play.Until(() => Names().Length == 4);
			Assert.Equal(new[] { "Wolf", "Ace", "Survivor", "Bee" }, Names());
			// Wolf's 1300 puts it first, so the first row found under that name is Wolf's.
			Assert.Equal("1300", Play.Text(Ranking + "ScrollView/Grid/UIL_Ranking_Item/PointLabel"));
		}
	}
}
