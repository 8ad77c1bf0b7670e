/*
 * Drives the shop with the account's gem set to 1,300. The steps are a free daily gift, a 300-gem
 * research support that the bag then names, and an 800-gem skin that is bought and marked owned. A
 * second support is then refused for lack of gems, and its 구매하기 sends the player to the gem tab. A
 * theory also checks that the item tab lists the nine vote tokens only while the account's vote
 * phase has not ended.
 */
using System.Linq;
using Xunit;

public class J06_ShopTests
{
	/// <summary>
	/// The gem count in the nav bar, read after each purchase.
	/// </summary>
	const string Gem = "UIL_LobbyGlobalUI/NaviBar/Tb_MainGoods/Goods_1/Label_Count";
	/// <summary>
	/// Item rows on the table-view tabs; the skin tab uses a wrap view at another path.
	/// </summary>
	const string Items = "UIL_Shop/TableScrollViewAnchor/ScrollView/Table/UIL_ShopCategoryItem/Table/UIL_ShopItem";

	[Fact]
	public void ShopSellsASkinForGemAndTheGemShownFollowsTheServer()
	{
		using (new Play())
		{
			Play.Me.gem = 1300;
			Play.Press("UIL_Lobby/BTN_Shop");
			Assert.Equal("Banner_BEGINNERS_PACK", Play.Shown<UITexture>("UIL_Shop/TableScrollViewAnchor/ScrollView/Table/UIL_ShopBannerViewer/BannerList/UIL_ShopBannerItem/BannerTexture").mainTexture.name);
			// The day's free gift: its answer brings the gem the server holds.
			Play.Press("UIL_Shop/TableScrollViewAnchor/ScrollView/Table/UIL_ShopCategoryItem/Table/UIL_ShopItem", T("Lobby_LUI/Shop_Item_Name/DEM3"));
			Assert.Equal(T("무료"), Play.Text("UIL_Simple_Purchase_Popup/Button_Purchase/Table/Label"));
			Play.Press("UIL_Simple_Purchase_Popup/Button_Purchase");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			// The gift costs nothing, so the gem still shows 1,300 with a thousands separator,
			// while the server has added 3 EXPERIMENT_MEMORY.
			Assert.Equal("1,300", Play.Text(Gem));
			Assert.Equal(3, Play.Me.Asset("EXPERIMENT_MEMORY"));
			Play.Press("UIG_MessageBox/Button_OK");

			// Research support for 300 gem: the bag names it, and no text key shows for anything it holds.
			Play.Press("UIL_Shop/Grid_Tab/BTN_Item");
			Play.Press(Items, T("Lobby_LUI/Shop_Item_Name/AR001"));
			Play.Press("UIL_Simple_Purchase_Popup/Button_Purchase");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Home");
			Play.Press("UIL_Lobby/BTN_Collection");
			Play.Until(() => Play.Shown("UIL_Collection/ScrollView/Grid/UIL_CollectionItem(Clone)0") != null);
			string[] bag = Play.Shown("UIL_Collection/ScrollView/Grid").GetComponentsInChildren<AcUIL_CollectionItem>().SelectMany(x =>
			{
				Play.Press(x.gameObject);
				return new[] { "Label_Type", "Label_Name", "Label_Desc" }.Select(l => Play.Text("UIL_Collection/ItemInfo/" + l));
			}).ToArray();
			// A slash in any label means that a raw text key, such as Goods/..., showed instead of
			// a name.
			Assert.DoesNotContain(bag, t => t.Contains("/"));
			Assert.Contains(T("Goods/MEMBERSHIP/RESEARCH_SUPPORT/Name"), bag);
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Home");
			Play.Press("UIL_Lobby/BTN_Shop");

			Play.Press("UIL_Shop/Grid_Tab/BTN_Skin");
			const string skin = "UIL_Shop/WrapScrollViewAnchor/ScrollView/Grid/UIL_ShopItem(Clone)0";
			Assert.Equal(T("skinName_01002"), Play.Text(skin + "/Label_GoodsName"));
			Assert.Equal("800", Play.Text(skin + "/PriceCondition/Table_Price/Label_Price"));
			Play.Press(skin);
			Assert.Equal(T("skinName_01002"), Play.Text("UIL_Purchase_Popup/Label_Name"));
			Assert.Contains(T("skinName_01002"), Play.Text("UIL_Purchase_Popup/Label_Info"));
			Play.Press("UIL_Purchase_Popup/Button_Purchase");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.Equal(T("상품 구매 성공"), Play.Text("UIG_MessageBox/Label_Message").Trim());
			// 1,300 less 300 for the support and 800 for the skin leaves 200, shown here and held
			// by the server.
			Assert.Equal("200", Play.Text(Gem));
			Assert.Equal(200, Play.Me.gem);
			Assert.Contains(Play.Me.skins, s => (int)s["characterSkinType"] == 1002);

			Play.Press("UIG_MessageBox/Button_OK");
			// After the box closes, the skin row's Label_Not_Img reads 보유중.
			Play.Until(() => Play.Text(skin + "/Label_Not_Img") == T("보유중"));

			// 300 gem for a membership is more than the 200 left: the game offers gems and its 구매하기 opens the shop on them.
			Play.Press("UIL_Shop/Grid_Tab/BTN_Item");
			Play.Press(Items, T("Lobby_LUI/Shop_Item_Name/AR001"));
			Play.Press("UIL_Simple_Purchase_Popup/Button_Purchase");
			Assert.Equal("보석이 부족합니다. 구매하시겠습니까?", Play.Text("UIG_MessageBox/Label_Message"));
			Play.Press("UIG_MessageBox/Button_OK");
			Assert.NotNull(Play.Shown("UIL_Shop/Grid_Tab/BTN_IAP/Selected"));
			// Finding a gem pack row here confirms that the gem tab is the one now open.
			Play.Press(Items, T("Lobby_LUI/Shop_Item_Name/GMIP001"));
		}
	}

	// The text the game's table holds for a key in the player's language.
	// Vote tokens are on the item tab while the account's vote runs, and only then.
	[Theory]
	[InlineData(1, true)]
	[InlineData(-1, false)]
	public void VoteTokensAreSoldWhileTheVoteRuns(int daysLeft, bool sold)
	{
		// Times are in microseconds: milliseconds times 1000, and a day is 86,400 seconds times a
		// million. The vote began two days ago and ends daysLeft days from now, so 1 leaves a day
		// to run and -1 ended a day ago.
		long now = System.DateTimeOffset.Now.ToUnixTimeMilliseconds() * 1000, day = 86400L * 1000000;
		using (new Play("Survivor", a => a.votePhase = new Newtonsoft.Json.Linq.JObject
		{
			["snm"] = 1, ["pha"] = 100, ["vcn"] = 3, ["bdtm"] = now - 2 * day, ["edtm"] = now + daysLeft * day
		}))
		{
			Play.Press("UIL_Lobby/BTN_Shop");
			Play.Press("UIL_Shop/Grid_Tab/BTN_Item");
			// Only rows active in the hierarchy count, so hidden rows cannot add tokens.
			string[] names = UnityEngine.Object.FindObjectsOfType<AcUIL_ShopItem>().Where(i => i.gameObject.activeInHierarchy)
				.Select(i => i.transform.Find("Label_GoodsName").GetComponent<UILabel>().text).ToArray();
			// The nine token names are built from the prefixes SVGD, SVGM and SVBP, each with 001
			// to 003.
			string[] tokens = new[] { "SVGD", "SVGM", "SVBP" }.SelectMany(p => new[] { 1, 2, 3 }.Select(i => T("Lobby_LUI/Shop_Item_Name/" + p + "00" + i))).ToArray();
			// Counts the shown rows whose name is a token: all nine while the vote runs, and none
			// after it ends.
			Assert.Equal(sold ? 9 : 0, names.Count(n => tokens.Contains(n)));
		}
	}

	static string T(string key)
	{
		return LocalizationDB.Dynamic(key);
	}
}
