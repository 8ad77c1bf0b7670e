/*
 * Runs two end-to-end flows through the character detail screen. The first seeds gold, gems and
 * one match record, then walks the stat popup, the diary and promotion, where held doses are
 * bought with gold. It finishes by buying a skin and an unowned character with gems. The second
 * buys the daily syringe with all the gold, sees it in the collection, and spends it in promotion
 * without any gold. Both read balances back from Play.Me, the server-side account, rather than
 * from the UI alone.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class J10_CharacterDetailTests
{
	/// <summary>
	/// Both prefixes end with '/' so child paths can be appended to them directly.
	/// </summary>
	const string Detail = "UIL_CharacterDetail/", Promotion = "UIL_CharacterDetail_Promotion_Popup/";

	[Fact]
	public void TheDetailShowsStatsTheDiaryOfTheMatchesPlayedAndPromotesWithAdaptationBoughtForGold()
	{
		using (new Play("Survivor", a =>
		{
			// 1000 gold less four doses leaves 600, the value asserted after promotion.
			a.gold = 1000;
			// 1300 gems less the 800-gem skin leaves 500, which the later character purchase must
			// use up to reach the asserted 0.
			a.gem = 1300;
			// The single battle record for class 1 is what the diary's record tab reads.
			a.battleHistories.Add(new JObject { ["characterClass"] = 1, ["rank"] = 1, ["isWin"] = true, ["playerKill"] = 2 });
		}))
		{
			Play.Press("UIL_Lobby/BTN_Character");
			Play.Press("UIL_Character/ScrollView/Grid/UIL_Character_Item(Clone)0");
			Play.Wait(0.5f);
			Assert.Equal(LocalizationDB.Dynamic("skinName_01001"), Play.Text(Detail + "Stat/Label_Name"));
			AcUIL_CharacterDetail_Mastery_Item[] masteries = Play.Shown(Detail + "Stat/Grid_Mastery").GetComponentsInChildren<AcUIL_CharacterDetail_Mastery_Item>();
			// Take(2) checks only the first two mastery icons, in hierarchy order.
			Assert.Equal(new[] { "WeaponIcon_BLADE", "WeaponIcon_STAB" }, masteries.Take(2).Select(x => x.transform.Find("Sprite_Icon").GetComponent<UISprite>().spriteName));
			Play.Press(Detail + "Stat/Button_CharacterAbility");
			// The stat popup opens on the one-star values; the Tab_TwoStar press switches the same
			// label from 16 to 18.
			Assert.Equal("16", Play.Text("UIL_CharacterDetail_Stat_Popup/Attack/Label_MinValue"));
			Play.Press("UIL_CharacterDetail_Stat_Popup/Tab_TwoStar");
			Assert.Equal("18", Play.Text("UIL_CharacterDetail_Stat_Popup/Attack/Label_MinValue"));
			Play.Press("UIL_CharacterDetail_Stat_Popup/Button_Close");

			Play.Press(Detail + "Stat/Button_Diary");
			// The diary loads before its tabs respond, so the test waits for the UI manager's
			// loading flag to clear before pressing.
			Play.Until(() => !AcSingleton<AcUIManager>.Instance.p_loading.p_isLoading);
			Play.Press("UIL_CharacterDetail_Story_Popup/Tab_Record");
			AcUIL_CharacterDetail_Story_Item[] records = Play.Shown("UIL_CharacterDetail_Story_Popup/Grid_Record").GetComponentsInChildren<AcUIL_CharacterDetail_Story_Item>();
			Assert.Equal(string.Format(LocalizationDB.Dynamic("Diary/Record/2"), 2, 3), records[1].transform.Find("Label").GetComponent<UILabel>().text);
			// The enabled colliders mark which record items can be pressed; only the first and
			// third are, in grid order.
			Assert.Equal(new[] { true, false, true, false, false }, records.Select(x => x.GetComponent<BoxCollider2D>().enabled));
			Play.Press("UIL_CharacterDetail_Story_Popup/Button_Close");

			// Four doses of adaptation, held on the plus and bought with gold, fill the grade; promotion raises it.
			Play.Press(Detail + "Stat/Promotion/Button_Promotion");
			GameObject plus = Play.Shown(Promotion + "Use/Button_Plus");
			// OnPress true and then false stands in for holding the button down. The 1.8-second
			// hold between them raises the count to 4.
			plus.SendMessage("OnPress", true);
			Play.Wait(1.8f);
			plus.SendMessage("OnPress", false);
			Assert.Equal("4", Play.Text(Promotion + "Use/Label_Count"));
			Play.Press(Promotion + "Use/Button_Use");
			// The result panel appears only after the purchase round-trip, hence the wait.
			Play.Until(() => Play.Shown(Promotion + "Result") != null);
			Assert.Equal("100", Play.Text(Promotion + "Result/Label_ToValue"));
			// 1000 − 600 = 400 gold for four doses.
			Assert.Equal(600, Play.Me.gold);
			Play.Press(Promotion + "Result/Button_Confirm");
			Play.Until(() => Play.Shown("UIL_CharacterDetail_Promotion_Popup") == null);
			// Goods_2 in the nav bar shows gold; it is read after the popup closes so it reflects
			// the new balance.
			Assert.Equal("600", Play.Text("UIL_LobbyGlobalUI/NaviBar/Tb_MainGoods/Goods_2/Label_Count"));
			// Once the grade is full the button's label switches to the promotion text. Pressing
			// before then would reopen the dose popup instead.
			Play.Until(() => Play.Text(Detail + "Stat/Promotion/Button_Promotion/Label_PromotionDesc") == LocalizationDB.Dynamic("진급"));
			Play.Press(Detail + "Stat/Promotion/Button_Promotion");
			Play.Until(() => Play.Shown("UIL_CharacterDetail_Promotion_Ani_Popup") != null);
			// Promotion raises the server's grade to 2 and empties the accumulated exp.
			Assert.Equal(2, (int)Play.Me.Character(1)["characterGrade"]);
			Assert.Equal(0, (int)Play.Me.Character(1)["enhanceExp"]);

			// The detail's buy button buys the chosen skin the player lacks, then a character the player lacks, with gems.
			Play.Until(() => Play.Shown("UIL_CharacterDetail_Promotion_Ani_Popup/Button_Confirm") != null);
			Play.Press("UIL_CharacterDetail_Promotion_Ani_Popup/Button_Confirm");
			// The purchase button stays hidden while an owned skin is selected.
			Assert.Null(Play.Shown(Detail + "Button_Purchase"));
			// The second skin item is skin 1002, which the player lacks.
			Play.Press(Detail + "Skin/ScrollView/Grid/UIL_CharacterDetail_Item(Clone)1");
			Play.Press(Detail + "Button_Purchase");
			Assert.Equal("800", Play.Text("UIL_Purchase_Popup/Button_Purchase/Price/Label"));
			Play.Press("UIL_Purchase_Popup/Button_Purchase");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Play.Press("UIG_MessageBox/Button_OK");
			// The button disappears once the server records the skin as owned.
			Play.Until(() => Play.Shown(Detail + "Button_Purchase") == null);
			Assert.Contains(Play.Me.skins, x => (int)x["characterSkinType"] == 1002);
			// Taken before the character purchase so the later assert can check exactly one was
			// added.
			int owned = Play.Me.characters.Count;
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Home");
			Play.Press("UIL_Lobby/BTN_Character");
			// The second list item is a character the player does not own, so its detail shows the
			// purchase button.
			Play.Press("UIL_Character/ScrollView/Grid/UIL_Character_Item(Clone)1");
			Play.Until(() => Play.Shown(Detail + "Button_Purchase") != null);
			Play.Press(Detail + "Stat/Button_CharacterAbility");
			// This character's one-star minimum attack is 14, checked before buying it.
			Assert.Equal("14", Play.Text("UIL_CharacterDetail_Stat_Popup/Attack/Label_MinValue"));
			Play.Press("UIL_CharacterDetail_Stat_Popup/Button_Close");
			Play.Press(Detail + "Button_Purchase");
			Play.Press("UIL_Purchase_Popup/Button_Purchase");
			Play.Until(() => Play.Shown(Detail + "Button_Purchase") == null);
			// The 500 gems left after the skin are all spent on the character.
			Assert.Equal(0, Play.Me.gem);
			Assert.Equal(owned + 1, Play.Me.characters.Count);
		}
	}

	// The daily Confidence Syringe bought for gold is a dose in the bag; the promotion injects the held dose before any
	// gold, and the bag then holds none.
	[Fact]
	public void TheDailySyringeIsADoseInTheBagThatThePromotionUsesBeforeGold()
	{
		// Exactly 1000 gold, so the syringe purchase reaching 0 shows its price and that the later
		// promotion spends no gold.
		using (new Play("Survivor", a => a.gold = 1000))
		{
			Play.Press("UIL_Lobby/BTN_Shop");
			// The second argument names the shop item by its localized title among items sharing
			// this path.
			Play.Press("UIL_Shop/TableScrollViewAnchor/ScrollView/Table/UIL_ShopCategoryItem/Table/UIL_ShopItem", LocalizationDB.Dynamic("Lobby_LUI/Shop_Item_Name/DCE25"));
			Play.Press("UIL_Simple_Purchase_Popup/Button_Purchase");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Play.Press("UIG_MessageBox/Button_OK");
			Assert.Equal(0, Play.Me.gold);
			// The purchase lands in the inventory as one ticket of this subtype.
			Assert.Equal(1, (int)Play.Me.InvenGoods("TICKET", "CHARACTER_EXP_25")["amount"]);

			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Home");
			Play.Press("UIL_Lobby/BTN_Collection");
			Play.Press("UIL_Collection/Grid_Tab/BTN_Item");
			Assert.Equal("자신감 주사", Play.Text("UIL_Collection/ItemInfo/Label_Name"));
			Assert.Equal(LocalizationDB.Dynamic("GoodsType/Name/TICKET"), Play.Text("UIL_Collection/ItemInfo/Label_Type"));
			Assert.Equal(LocalizationDB.Dynamic("Goods/TICKET/CHARACTER_EXP_25/Desc"), Play.Text("UIL_Collection/ItemInfo/Label_Desc"));

			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Home");
			Play.Press("UIL_Lobby/BTN_Character");
			Play.Press("UIL_Character/ScrollView/Grid/UIL_Character_Item(Clone)0");
			Play.Until(() => Play.Shown(Detail + "Stat/Promotion/Button_Promotion") != null);
			Play.Press(Detail + "Stat/Promotion/Button_Promotion");
			// A 0.1-second hold adds one dose, the single held ticket.
			Play.Hold(Promotion + "Use/Button_Plus", 0.1f);
			Assert.Equal("1", Play.Text(Promotion + "Use/Label_Count"));
			// With a held dose, the use button shows the inject label rather than a purchase.
			Assert.Equal(LocalizationDB.Dynamic("투여하기"), Play.Text(Promotion + "Use/Button_Use/Label_Use"));
			Play.Press(Promotion + "Use/Button_Use");
			Play.Until(() => Play.Shown(Promotion + "Result") != null);
			// One dose adds 25 exp. The ticket amount drops to 0 and gold stays at 0, so the held
			// dose was used before any gold.
			Assert.Equal("25", Play.Text(Promotion + "Result/Label_ToValue"));
			Assert.Equal(25, (int)Play.Me.Character(1)["enhanceExp"]);
			Assert.Equal(0, (int)Play.Me.InvenGoods("TICKET", "CHARACTER_EXP_25")["amount"]);
			Assert.Equal(0, Play.Me.gold);

			Play.Press(Promotion + "Result/Button_Confirm");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Home");
			Play.Press("UIL_Lobby/BTN_Collection");
			Play.Press("UIL_Collection/Grid_Tab/BTN_Item");
			// With the ticket consumed, the item tab has nothing left to show.
			Assert.NotNull(Play.Shown("UIL_Collection/Label_NoData"));
		}
	}
}
