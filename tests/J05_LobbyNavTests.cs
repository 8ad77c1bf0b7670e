/*
 * Checks the lobby's nav bar: its three currency icons in order, a fresh account's zero gems and
 * its nickname, and the hamburger menu's labels and close button. It also checks that the gem
 * purchase button opens the shop on its IAP tab and that Home brings the lobby back.
 */
using System.Linq;
using Xunit;

public class J05_LobbyNavTests
{
	/// <summary>
	/// Path prefix shared by every nav bar element the test reads or presses.
	/// </summary>
	const string Nav = "UIL_LobbyGlobalUI/NaviBar/";

	[Fact]
	public void NaviBarShowsTheCurrenciesItsMenuAndLeadsToTheShopAndBack()
	{
		using (new Play())
		{
			Assert.Equal(new[] { "Common_Icon_Gem", "Common_Icon_Gold", "Common_Icon_BearPoint" },
				Enumerable.Range(1, 3).Select(i => Play.Shown<UISprite>(Nav + "Tb_MainGoods/Goods_" + i + "/Sprite_Icon").spriteName));
			Assert.Equal("0", Play.Text(Nav + "Tb_MainGoods/Goods_1/Label_Count"));
			Assert.Equal("Survivor", Play.Text(Nav + "Btn_Profile/Label_NickName"));

			Play.Press(Nav + "BTN_Hamburger");
			Assert.Equal(T("LOBBY_COLLAPSED_03"), Play.Text(Nav + "HamburgerWindow/BTN_MailBox/Label"));
			Assert.Equal(T("LOBBY_COLLAPSED_09"), Play.Text(Nav + "HamburgerWindow/BTN_Setting/Label"));
			Play.Press(Nav + "HamburgerWindow/Btn_HamburgerClose");
			Assert.Null(Play.Shown(Nav + "HamburgerWindow"));

			Play.Press(Nav + "Tb_MainGoods/Goods_1/Btn_Purchase");
			Assert.NotNull(Play.Shown("UIL_Shop/Grid_Tab/BTN_IAP/Selected"));
			// The profile button is hidden while the shop is open, so its absence shows that the
			// shop view has replaced the lobby's.
			Assert.Null(Play.Shown(Nav + "Btn_Profile"));
			Play.Press(Nav + "BTN_Home");
			Assert.Null(Play.Shown("UIL_Shop"));
			Assert.NotNull(Play.Shown("UIL_Lobby/BTN_Shop"));
		}
	}

	// The text the game's table holds for a key in the player's language.
	static string T(string key)
	{
		return LocalizationDB.Dynamic(key);
	}
}
