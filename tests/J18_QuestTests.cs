/*
 * Drives the quest window against a test server whose account, Play.Me, the tests change directly.
 * The first test marks quests as done on the server, claims a daily quest, uses "clear all", then
 * claims a weekly quest and its award, and opens the growth tab's help. Each step checks both the
 * labels and the server's gold, gems or flags. The second test seeds a paid pass and 10 gems, then
 * swaps a pass quest and checks the gem cost and the new set of quests.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class J18_QuestTests
{
	[Fact]
	public void TheLobbysQuestButtonShowsTodaysQuestsAndClaimingOnePaysItsReward()
	{
		using (new Play())
		{
			// Weekly quest 201 is marked done on the server now, so its receive button is ready
			// when the weekly tab opens later.
			JToken week = Play.Me.quests.First(q => (int)q["questId"] == 201);
			week["progress"] = 10;
			week["cleared"] = true;
			Play.Press("UIL_Lobby/BTN_Quest");
			// The login quest is the first daily row here; once claimed, the test expects it at
			// row 2 (the `done` path below).
			string login = "UIL_Quest/Part_Daily/ScrollView/Grid/UIL_Quest_Item(Clone)0";
			Play.Until(() => Play.Shown(login) != null);
			Assert.Equal(LocalizationDB.Dynamic("Quest/Desc/101"), Play.Text(login + "/Label_Quest"));
			// Guards against the label showing the bare key when no translation is found.
			Assert.NotEqual("Quest/Desc/101", Play.Text(login + "/Label_Quest"));
			Assert.Equal("1/1", Play.Text(login + "/Label_Progress"));
			Assert.Equal(LocalizationDB.Dynamic("획득"), Play.Text(login + "/Btn_Receive/Label"));
			// The games-played quest shows 0/3 until its progress is set below.
			Assert.Equal("0/3", Play.Text("UIL_Quest/Part_Daily/ScrollView/Grid/UIL_Quest_Item(Clone)1/Label_Progress"));

			Play.Press(login + "/Btn_Receive");
			string done = "UIL_Quest/Part_Daily/ScrollView/Grid/UIL_Quest_Item(Clone)2";
			Play.Until(() => Play.Text(done + "/Label_Quest") == LocalizationDB.Dynamic("Quest/Desc/101"));
			Assert.Equal(LocalizationDB.Dynamic("완료"), Play.Text(done + "/Btn_Receive/Label"));
			Assert.True(Play.Shown(done + "/Clear") != null);
			// Gold is 100 after the single claim of quest 101.
			Assert.Equal(100, Play.Me.gold);

			// Three games played: "clear all" receives every daily quest done.
			var games = Play.Me.quests.First(q => (int)q["questId"] == 102);
			games["progress"] = 3;
			games["cleared"] = true;
			Play.Press("UIL_Quest/Btn_AllClear");
			// The grid is rebuilt after "clear all", so the wait ends when some progress label
			// reads 3/3. The gold then rises from 100 to 400.
			Play.Until(() => Play.Shown("UIL_Quest/Part_Daily/ScrollView/Grid").GetComponentsInChildren<UILabel>().Any(x => x.name == "Label_Progress" && x.text == "3/3"));
			Assert.Equal(400, Play.Me.gold);

			// A weekly quest's reward (30 gems) counts toward the week's first award, which pays its 10 gems.
			long gem = Play.Me.gem;
			const string award = "UIL_Quest/Part_Weekly/Award/Award_1/";
			Play.Press("UIL_Quest/Btn_TabWeekly");
			// The award's receive button is absent until a weekly reward has counted toward it.
			Assert.Null(Play.Shown(award + "Btn_Receive"));
			Play.Press("UIL_Quest/Part_Weekly/ScrollView/Grid/UIL_Quest_Item(Clone)0/Btn_Receive");
			Play.Until(() => Play.Shown(award + "Btn_Receive") != null);
			Assert.Equal("10", Play.Text(award + "Label"));
			Play.Press(award + "Btn_Receive");
			Play.Until(() => Play.Shown(award + "Sprite_Clear") != null);
			// Worked example: the gem count taken before the tab opened, plus 30 from the weekly
			// quest and 10 from the award.
			Assert.Equal(gem + 30 + 10, Play.Me.gem);

			Play.Press("UIL_Quest/Btn_TabGrowth");
			Play.Until(() => Play.Shown("UIL_Quest/Part_Growth/Home") != null);
			Assert.Equal("0/1", Play.Text("UIL_Quest/Part_Growth/Home/ScrollView/Table/Item_1/Label_Progress"));
			Play.Press("UIL_Quest/Part_Growth/Home/ScrollView/Table/Item_6");
			Assert.Equal(LocalizationDB.Dynamic("QUEST_GROWTH_LEAGUE_06"), Play.Text("UIL_Quest/Part_Growth/Detail/Label_Title"));
			Play.Press("UIL_Quest/Part_Growth/Detail/Btn_Help");
			Assert.Equal(LocalizationDB.Dynamic("QUEST_GROWTH_LEAGUE_06"), Play.Text("UIL_Quest_Help_Popup/Label_Title"));
			Assert.Equal(LocalizationDB.Dynamic("QUEST_GROWTH_HELP_06"), Play.Text("UIL_Quest_Help_Popup/Label_Desc"));
			Assert.NotEqual("QUEST_GROWTH_HELP_06", Play.Text("UIL_Quest_Help_Popup/Label_Desc"));
			// Quest 101's server entry still holds rewarded = true after all the later claims.
			Assert.True((bool)Play.Me.quests.First(q => (int)q["questId"] == 101)["rewarded"]);
		}
	}

	[Fact]
	public void WithTheBsPassPaidThePassQuestIsSwappedForTenGems()
	{
		using (new Play("Survivor", a =>
		{
			a.gem = 10;
			// A paid episode-1 pass that expires 30 days from today.
			a.passes.Add(new JObject { ["episode"] = 1, ["point"] = 0, ["paid"] = true, ["status"] = 1, ["expireDtm"] = System.DateTime.Today.AddDays(30) });
		}))
		{
			Play.Press("UIL_Lobby/BTN_Quest");
			Play.Press("UIL_Quest/Btn_TabAglaia");
			const string grid = "UIL_Quest/Part_Aglaia/Info/ScrollView/Grid/UIL_Quest_Aglaia_Item(Clone)";
			// The swap changes which row shows which quest, so rows are matched by description
			// among the first five. The function returns null when no shown row matches.
			System.Func<string, string> item = desc => Enumerable.Range(0, 5).Select(i => grid + i)
				.FirstOrDefault(x => Play.Shown(x) != null && Play.Text(x + "/Label_Quest") == desc);
			Play.Until(() => item(LocalizationDB.Dynamic("Quest/Desc/404")) != null);
			Play.Press(item(LocalizationDB.Dynamic("Quest/Desc/404")) + "/Anchor_Difficulty/Btn_Refresh");
			// The confirmation message should not contain that raw key.
			Assert.DoesNotContain("SB_AP_05", Play.Text("UIL_Simple_Purchase_Popup/Label_Message"));
			Play.Press("UIL_Simple_Purchase_Popup/Button_Purchase");
			Play.Until(() => item(LocalizationDB.Dynamic("Quest/Desc/404")) == null);
			// Gems fall from 10 to 0, so the swap cost 10.
			Assert.Equal(0, Play.Me.gem);
			Assert.Equal(Play.Me.gem.ToString("#,##0"), Play.Text("UIL_LobbyGlobalUI/NaviBar/Tb_MainGoods/Goods_1/Label_Count"));
			// Quest 404 is gone from the server's pass quests and 405 has taken its place.
			Assert.Equal(new[] { 401, 402, 405 }, Play.Me.quests.Where(q => (string)q["renewalType"] == "AGLAIA_PASS").Select(q => (int)q["questId"]).OrderBy(x => x));
			Assert.NotNull(item(LocalizationDB.StringFormat("Quest/Desc/405", 5)));
		}
	}
}
