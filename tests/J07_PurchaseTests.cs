/*
 * Checks that purchases go by the server's gem, not the one shown. After a free gift the shown gem
 * stays at 1,000, and the server's gem is then cut to 100. A 300-gem support is refused with
 * nothing given, and a real-money pack is never recorded. A skin of an unowned character leads to
 * that character's detail, where the character itself is offered.
 */
using System.Linq;
using Xunit;

public class J07_PurchaseTests
{
	const string Gem = "UIL_LobbyGlobalUI/NaviBar/Tb_MainGoods/Goods_1/Label_Count";
	const string Items = "UIL_Shop/TableScrollViewAnchor/ScrollView/Table/UIL_ShopCategoryItem/Table/UIL_ShopItem";

	[Fact]
	public void ServerRefusesAPurchaseItsGemCannotPayAndRealMoneyStaysUnpaid()
	{
		using (new Play())
		{
			Play.Me.gem = 1000;
			Play.Press("UIL_Lobby/BTN_Shop");
			Play.Press(Items, T("Lobby_LUI/Shop_Item_Name/DEM3"));
			Play.Press("UIL_Simple_Purchase_Popup/Button_Purchase");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			// The gift's answer leaves the shown gem at the 1,000 set before it.
			Assert.Equal("1,000", Play.Text(Gem));
			Play.Press("UIG_MessageBox/Button_OK");

			// Spent elsewhere: the shown gem still pays, the server's does not.
			Play.Me.gem = 100;
			Play.Press("UIL_Shop/Grid_Tab/BTN_Item");
			Play.Press(Items, T("Lobby_LUI/Shop_Item_Name/AR001"));
			// Waits until the popup's message names the support, so the price read next belongs to
			// that item.
			Play.Until(() => Play.Shown("UIL_Simple_Purchase_Popup/Label_Message")?.GetComponent<UILabel>().text.Contains(T("Lobby_LUI/Shop_Item_Name/AR001")) == true);
			Assert.Equal("300", Play.Text("UIL_Simple_Purchase_Popup/Button_Purchase/Table/Label"));
			Play.Press("UIL_Simple_Purchase_Popup/Button_Purchase");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.Equal("not enough GEM", Play.Text("UIG_MessageBox/Label_Title"));
			Assert.Equal(100, Play.Me.gem);
			Assert.DoesNotContain(Play.Me.inven, x => (string)x["goodsType"] == "MEMBERSHIP");
			Play.Press("UIG_MessageBox/Button_OK");

			Play.Press("UIL_Shop/Grid_Tab/BTN_IAP");
			Play.Press(Items, T("Lobby_LUI/Shop_Item_Name/GMIP001"));
			Play.Press("UIL_Simple_Purchase_Popup/Button_Purchase");
			// After a short wait, neither gems nor a GMIP001 purchase have reached the account.
			Play.Wait(3);
			Assert.Equal(100, Play.Me.gem);
			Assert.DoesNotContain(Play.Me.purchases, x => x.productId == "GMIP001");

			// A skin of a character the player lacks: the popup sends the player to that character's detail, not the one entered with.
			Play.Press("UIL_Shop/Grid_Tab/BTN_Skin");
			Play.Press("UIL_Shop/WrapScrollViewAnchor/ScrollView/Grid/UIL_ShopItem(Clone)1");
			// Row 1 on the skin tab is a skin of 토마스, a character the account does not own.
			Assert.Contains("토마스를 보유하고 있지 않아요.", Play.Text("UIL_Purchase_Popup/Label_Info"));
			Play.Press("UIL_Purchase_Popup/Button_Action");
			Play.Until(() => Play.Shown("UIL_CharacterDetail/Button_Purchase") != null);
			Assert.Equal(T("skinName_02001"), Play.Text("UIL_CharacterDetail/Stat/Label_Name"));
			Play.Press("UIL_CharacterDetail/Button_Purchase");
			// The detail's purchase button offers the character itself, not the skin.
			Assert.Equal("토마스를 구매하시겠습니까?", Play.Text("UIL_Purchase_Popup/Label_Info"));
		}
	}

	// The text the game's table holds for a key in the player's language.
	static string T(string key)
	{
		return LocalizationDB.Dynamic(key);
	}
}
