using System;
using System.Linq;
using Xunit;

public class J08_GachaTests
{
	const string Technology = "UIL_Technology/";

	[Fact]
	public void TechnologySpinsTheFreeBearPointRouletteAndTheSeasonRouletteForGemWithItsMileage()
	{
		using (new Play())
		{
			Play.Me.gem = 2000;
			Play.Me.AddAsset("BEARPOINT", 10000);
			Play.Press("UIL_Lobby/BTN_Technology");
			Assert.Equal(T("skinName_01002"), Play.Text(Technology + "Part_Season/ScrollView/Table/UIL_Technology_Item_Group(Clone)0/Table/Grid_Item/UIL_Technology_Item/Label_Name"));
			Assert.Equal("100", Play.Text(Technology + "Part_Season/Btn_Gacha1/Label_Price"));

			// Today's bear point roulette is free; its answer brings the gem the server holds.
			Play.Press(Technology + "Tabs/BTN_BearPoint");
			Play.Press(Technology + "Part_BearPoint/Btn_Roulette");
			Play.Until(() => Play.Text("UIL_TechnologyBearPoint/Btn_Spin/Label_Price") == T("무료"));
			Play.Press("UIL_TechnologyBearPoint/Btn_Spin");
			Play.Until(() => Play.Shown("UIL_TechnologyBearPoint/Result") != null);
			Assert.Equal(DateTime.Now.Date, Play.Me.lastFreeBpRoulette.Date);
			Play.Until(() => Play.Text("UIL_TechnologyBearPoint/Btn_Spin/Label_Price") == "100");
			// Turns for bear points until Angelica comes again: the server gives credit for her, and the result shows it.
			while (Play.Me.Asset("CREDIT") == 0)
			{
				Play.Press("UIL_TechnologyBearPoint/Btn_Spin");
				Play.Until(() => Play.Shown("UIL_TechnologyBearPoint/Result") != null);
			}
			Assert.Equal(T("Goods/ASSET/CREDIT/Name") + " x" + Play.Me.Asset("CREDIT"), Play.Text("UIL_TechnologyBearPoint/Result/Label_Result"));
			Play.Press("UIL_TechnologyBearPoint/Btn_Close");

			long gem = Play.Me.gem;
			Play.Press(Technology + "Tabs/BTN_Season");
			Play.Press(Technology + "Part_Season/Btn_Gacha1");
			Play.Hold("UIL_TechnologyGacha/GachaRoot/Lock/Box", 1);
			Play.Until(() => Play.Text("UIL_TechnologyGacha/GachaRoot/MainContent/Product/NameBox/Label") != "");
			Assert.Equal(gem - 100, Play.Me.gem);
			for (int i = 0; i < 2; i++)
				Play.Press("UIL_TechnologyGacha/GachaRoot/ProductQueue");
			Assert.NotNull(Play.Shown("UIL_TechnologyGacha/Result/One/Item"));
			Assert.Null(Play.Shown("UIL_TechnologyGacha/Result/Eleven"));
			Assert.Equal(10, Play.Me.Asset("MILEAGE"));

			Play.Press("UIL_TechnologyGacha/Result/Btn_Close");
			Assert.Equal((gem - 100).ToString("#,##0"), Play.Text("UIL_LobbyGlobalUI/NaviBar/Tb_MainGoods/Goods_1/Label_Count"));
			Assert.Equal("10", Play.Text("UIL_LobbyGlobalUI/NaviBar/Tb_MainGoods/Goods_2/Label_Count"));
			Play.Press(Technology + "Tabs/BTN_Mileage");
			Assert.Equal("50", Play.Text(Technology + "Part_Mileage/MileageAndCredit/ScrollView/Grid/UIL_Technology_Item(Clone)0/Label_Price"));
			// Mileage is not sold: lacking it, the box says so and offers no purchase.
			Play.Press(Technology + "Part_Mileage/MileageAndCredit/ScrollView/Grid/UIL_Technology_Item(Clone)0");
			Play.Press("UIL_Purchase_Popup/Button_Purchase");
			Assert.Equal("마일리지가 부족합니다.", Play.Text("UIG_MessageBox/Label_Message"));
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Press("UIL_Purchase_Popup/Button_Close");

			// Eleven turns: what the turns won is the player's as the server holds it, its skins (so no longer for sale) and goods.
			Play.Press(Technology + "Tabs/BTN_Season");
			Play.Press(Technology + "Part_Season/Btn_Gacha11");
			Play.Hold("UIL_TechnologyGacha/GachaRoot/Lock/Box", 1);
			while (Play.Shown("UIL_TechnologyGacha/Result/Btn_Close") == null)
				Play.Press("UIL_TechnologyGacha/GachaRoot/ProductQueue");
			Assert.Equal(gem - 1100, Play.Me.gem);
			AcPlayerInfo info = AcSingleton<AcPlayerInfo>.Instance;
			Assert.Equal(Play.Me.skins.Select(x => (int)x["characterSkinType"]).OrderBy(x => x), info.p_characterSkins.Select(x => x.characterSkinType).OrderBy(x => x));
			Assert.All(Play.Me.inven, x => Assert.NotNull(info.p_invenManager.GetInvenGoods(Enum.Parse<BlackSurvival.Model.GoodsType>((string)x["goodsType"]), (string)x["subType"])));
			// The shop and Nadja's detail show her second skin owned when the server holds it, and not for sale.
			bool won = Play.Me.skins.Any(x => (int)x["characterSkinType"] == 1002);
			Play.Press("UIL_TechnologyGacha/Result/Btn_Close");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Home");
			// The bag names each thing won: no text key shows.
			Assert.All(Bag(), x => Assert.DoesNotContain(x, t => t.Contains("/")));
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Home");
			Play.Press("UIL_Lobby/BTN_Shop");
			Play.Press("UIL_Shop/Grid_Tab/BTN_Skin");
			UILabel[] skin = Play.Shown("UIL_Shop/WrapScrollViewAnchor/ScrollView/Grid").GetComponentsInChildren<AcUIL_ShopItem>()
				.First(x => x.transform.Find("Label_GoodsName").GetComponent<UILabel>().text == T("skinName_01002")).GetComponentsInChildren<UILabel>();
			Assert.Equal(won ? T("보유중") : "", skin.First(x => x.name == "Label_Not_Img").text);
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Home");
			Play.Press("UIL_Lobby/BTN_Character");
			Play.Press(Play.Shown("UIL_Character/ScrollView/Grid").GetComponentsInChildren<AcUIL_Character_Item>()
				.First(x => x.transform.Find("Label_CharacterName").GetComponent<UILabel>().text == T("Character/1/Name")).gameObject);
			Play.Until(() => Play.Shown("UIL_CharacterDetail/Skin/ScrollView/Grid/UIL_CharacterDetail_Item(Clone)1") != null);
			Play.Press("UIL_CharacterDetail/Skin/ScrollView/Grid/UIL_CharacterDetail_Item(Clone)1");
			Assert.Equal(!won, Play.Shown("UIL_CharacterDetail/Button_Purchase") != null);
		}
	}

	[Fact]
	public void ABearPointTurnOnTheSupplyBoxesGivesEachOfTheThreeKinds()
	{
		using (new Play())
		{
			Play.Me.AddAsset("BEARPOINT", 10000);
			long gem = Play.Me.gem, gold = Play.Me.gold;
			Play.Press("UIL_Lobby/BTN_Technology");
			Play.Press(Technology + "Tabs/BTN_BearPoint");
			Play.Press(Technology + "Part_BearPoint/Btn_Roulette");
			// Turns until the wheel lands on the supply boxes: the result names each of the three kinds, the bag holds that many of each.
			while (Play.Me.InvenGoods("SUPPLY_BOX", "ICE_BOX") == null)
			{
				Play.Press("UIL_TechnologyBearPoint/Btn_Spin");
				Play.Until(() => Play.Shown("UIL_TechnologyBearPoint/Result") != null);
			}
			string[] kinds = { "OFFENSIVE_BOX", "DEFENSIVE_BOX", "ICE_BOX" };
			int amount = (int)Play.Me.InvenGoods("SUPPLY_BOX", "ICE_BOX")["amount"];
			Assert.Equal(string.Join("\n", kinds.Select(x => T("Goods/SUPPLY_BOX/" + x + "/Name") + " x" + amount)), Play.Text("UIL_TechnologyBearPoint/Result/Label_Result"));
			Assert.All(kinds, x => Assert.Equal(amount, (int)Play.Me.InvenGoods("SUPPLY_BOX", x)["amount"]));

			// Turns until the wheel has given gems or gold too: the lobby shows what the server holds; the bag holds no currency
			// and names each thing it holds.
			while (Play.Me.gem == gem && Play.Me.gold == gold)
			{
				Play.Press("UIL_TechnologyBearPoint/Btn_Spin");
				Play.Until(() => Play.Shown("UIL_TechnologyBearPoint/Result") != null);
			}
			Play.Press("UIL_TechnologyBearPoint/Btn_Close");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Home");
			Assert.Equal(Play.Me.gem.ToString("#,##0"), Play.Text("UIL_LobbyGlobalUI/NaviBar/Tb_MainGoods/Goods_1/Label_Count"));
			Assert.Equal(Play.Me.gold.ToString("#,##0"), Play.Text("UIL_LobbyGlobalUI/NaviBar/Tb_MainGoods/Goods_2/Label_Count"));
			string[][] bag = Bag();
			Assert.All(bag, x => Assert.DoesNotContain(x, t => t.Contains("/")));
			Assert.DoesNotContain(bag, x => x[0] == T("GoodsType/Name/ASSET"));
			Assert.All(kinds, k => Assert.Contains(bag, x => x[1] == T("Goods/SUPPLY_BOX/" + k + "/Name")));
		}
	}

	// The bag, opened from the lobby: what each thing it holds shows when pressed (its type, name and description).
	static string[][] Bag()
	{
		Play.Press("UIL_Lobby/BTN_Collection");
		Play.Until(() => Play.Shown("UIL_Collection/ScrollView/Grid/UIL_CollectionItem(Clone)0") != null);
		return Play.Shown("UIL_Collection/ScrollView/Grid").GetComponentsInChildren<AcUIL_CollectionItem>().Select(x =>
		{
			Play.Press(x.gameObject);
			return new[] { "Label_Type", "Label_Name", "Label_Desc" }.Select(l => Play.Text("UIL_Collection/ItemInfo/" + l)).ToArray();
		}).ToArray();
	}

	// The text the game's table holds for a key in the player's language.
	static string T(string key)
	{
		return LocalizationDB.Dynamic(key);
	}
}
