/*
 * Walks one pass episode from the archive to its rewards, against a test server whose account the
 * test seeds and reads. It opens episode 1, earns a level by claiming a pass quest, and takes step
 * 1's free reward. It then buys the BS pass with memory, takes that step's BS reward, and buys
 * levels with memory: first refused, then paid. Last, it receives all reachable rewards and
 * compares the currency bar with the server. Step finds the row for a step because the pass's rows
 * are not indexed by step.
 */
using System.Linq;
using Xunit;

public class J19_AglaiaPassTests
{
	const string Detail = "UIL_AglaiaPass/Compensation/";
	const string Goods = "UIL_LobbyGlobalUI/NaviBar/Tb_MainGoods/";

	// The pass step row showing this step.
	static string Step(int step)
	{
		// The wrap content reuses its ten rows, so the step is matched by the row's label text.
		// First throws if no shown row has that step.
		return Enumerable.Range(0, 10).Select(i => Detail + "ScrollView/WrapContent/UIL_AglaiaPass_Item(Clone)" + i)
			.First(p => Play.Shown(p) != null && Play.Text(p + "/Label_Step") == step.ToString());
	}

	[Fact]
	public void AnEpisodeOpensFromTheArchiveItsQuestPointsReachAStepWhoseRewardIsClaimedAndTheBsPassIsBoughtWithMemory()
	{
		using (new Play())
		{
			// 300 memory is spent in full on the BS pass, which is why the asset reads 0
			// afterwards.
			Play.Me.AddAsset("EXPERIMENT_MEMORY", 300);
			Play.Press("UIL_Lobby/Btn_APass/Btn_APass");
			string episode1 = "UIL_AglaiaPass_Archives/ScrollView/Grid/UIL_AglaiaPass_Archive_Item(Clone)0";
			Play.Until(() => Play.Shown(episode1) != null);
			Assert.Equal(LocalizationDB.Dynamic("Goods/AGLAIA_PASS/1/Name"), Play.Text(episode1 + "/Label_Title"));
			Play.Press(episode1);
			Play.Press("UIL_AglaiaPass_Popup/Button_Action");
			// A freshly opened episode shows level 0.
			Play.Until(() => Play.Shown(Detail + "Panel_Level") != null && Play.Text(Detail + "Panel_Level/Label_CurrentLv") == "0");
			Assert.Equal(1, (int)Play.Me.ActivePass()["episode"]);

			// The pass's quests: logging in today is worth a step.
			Play.Press(Detail + "ApassInfo/Btn_Point");
			string login = "UIL_Quest/Part_Aglaia/Info/ScrollView/Grid/UIL_Quest_Aglaia_Item(Clone)1";
			Play.Until(() => Play.Shown(login) != null);
			Assert.Equal(LocalizationDB.Dynamic("Quest/Desc/401"), Play.Text(login + "/Label_Quest"));
			Play.Press(login + "/Btn_Receive");
			Play.Until(() => Play.Text("UIL_Quest/Part_Aglaia/Info/Btn_ApassInfo/Sprite_Condition/Label_Lv") == "1");
			// The login quest gave 100 points, which the label above shows as level 1.
			Assert.Equal(100, (int)Play.Me.ActivePass()["point"]);
			// With the BS pass unpaid, the pass's quests are not swapped: their swap shows grey and takes no press.
			Assert.True(Play.Shown<AcUIButton>("UIL_Quest/Part_Aglaia/Info/ScrollView/Grid/UIL_Quest_Aglaia_Item(Clone)0/Anchor_Difficulty/Btn_Refresh").IsGrayScale());
			Play.Press("UIL_Quest/Part_Aglaia/Info/Btn_ApassInfo");
			Play.Until(() => Play.Shown(Detail + "Panel_Level") != null && Play.Text(Detail + "Panel_Level/Label_CurrentLv") == "1");

			Play.Press(Step(1) + "/Btn_FreeItem");
			Play.Until(() => Play.Shown(Step(1) + "/Btn_FreeItem/Received") != null);
			// Gold is 200 after step 1's free reward, while its BS reward stays unclaimed until
			// the pass is paid.
			Assert.Equal(200, Play.Me.gold);
			Assert.Null(Play.Shown(Step(1) + "/Btn_BSItem/Received"));

			Play.Press(Detail + "Button_BS");
			Play.Press("UIL_AglaiaPass_BSPassPurchase/BSPass/Btn_Purchase");
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Until(() => Play.Shown<UISprite>(Detail + "ApassInfo/Sprite_Condition").spriteName == "AP_BSBg");
			Assert.True((bool)Play.Me.ActivePass()["paid"]);
			Assert.Equal(0, Play.Me.Asset("EXPERIMENT_MEMORY"));
			Play.Press(Step(1) + "/Btn_BSItem");
			// Gems are 20 after step 1's BS reward.
			Play.Until(() => Play.Me.gem == 20);

			// With the BS pass, levels are bought with memory: the server refuses two with too little, and the game says so.
			Play.Me.AddAsset("EXPERIMENT_MEMORY", 50);
			Play.Press(Detail + "Button_BS");
			// From level 1, one press of plus asks for two levels, priced at 200.
			Assert.Equal("Lv.1 → Lv.2", Play.Text("UIL_AglaiaPass_LevelPurchase/Label_Level"));
			Play.Press("UIL_AglaiaPass_LevelPurchase/Btn_Plus");
			Assert.Equal("200", Play.Text("UIL_AglaiaPass_LevelPurchase/Label_Price"));
			Play.Press("UIL_AglaiaPass_LevelPurchase/Btn_Purchase");
			// With only 50 memory, the server refuses the 200 price and the game shows its
			// message.
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.Equal(LocalizationDB.Dynamic("SB_AP_21"), Play.Text("UIG_MessageBox/Label_Message"));
			Play.Press("UIG_MessageBox/Button_Cancel");
			// 50 plus 150 makes exactly the 200 asked, so the same purchase now succeeds.
			Play.Me.AddAsset("EXPERIMENT_MEMORY", 150);
			Play.Press("UIL_AglaiaPass_LevelPurchase/Btn_Purchase");
			Play.Until(() => Play.Shown("UIL_AglaiaPass_LevelPurchase") == null);
			// Worked example: 100 points plus two levels at 100 each gives 300, and all memory is
			// spent.
			Assert.Equal(300, (int)Play.Me.ActivePass()["point"]);
			Assert.Equal(0, Play.Me.Asset("EXPERIMENT_MEMORY"));

			// Receive-all brings steps 2 and 3: the currency bar shows what the server then holds, here and at Home.
			Play.Press(Detail + "ApassInfo/Btn_ReceiveAll");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Play.Press("UIG_MessageBox/Button_OK");
			// Goods_1 reads 50 on the pass screen; at Home the bar is checked against the server's
			// gems and gold, 60 and 700.
			Assert.Equal("50", Play.Text(Goods + "Goods_1/Label_Count"));
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Home");
			Assert.Equal(new[] { "60", "700" }, new[] { Play.Text(Goods + "Goods_1/Label_Count"), Play.Text(Goods + "Goods_2/Label_Count") });
			Assert.Equal(new[] { 60L, 700L }, new[] { Play.Me.gem, Play.Me.gold });
		}
	}
}
