using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class J12_ExperimentTests
{
	const string Lab = "UIL_Experiment/", Edit = "UIL_Experiment_Perk_Edit/", Select = "UIL_Experiment_Perk_Edit_Select_Popup/";

	static string T(string key)
	{
		return LocalizationDB.Dynamic(key);
	}

	// The player picks a perk in the select popup; its black backdrop takes the presses until the popup has faded out.
	static void Pick(string item)
	{
		Play.Press(Select + item);
		Play.Until(() => Play.Shown(Select.TrimEnd('/')) == null);
	}

	[Fact]
	public void APerkSetIsKeptByTheServerANewPresetIsBoughtWithGoldAndAFavouriteItemIsKept()
	{
		using (new Play("Survivor", a =>
		{
			a.gold = 2500;
			a.potentialSkills.Add(new JObject { ["skillId"] = 6002, ["expireDtm"] = DateTime.Now.AddDays(2) });
		}))
		{
			// The lobby's first entry shows the notices; the player closes them first.
			Play.Press("UIL_NoticePopup/Button_Close");
			Play.Press("UIL_Lobby/BTN_Experiment");
			Assert.Equal(T("Perk/1/Title_Main"), Play.Text(Lab + "Part_Perk/Label_PerkName_Main"));
			Play.Press(Lab + "Part_Perk/Button_Edit");
			Play.Press(Edit + "Anchor_C/LeftInfo/Button_PerkIcon");
			Pick("Perk_Main/ScrollView/Grid/UIL_Experiment_Perk_Edit_Select_Item(Clone)1");
			Play.Press(Edit + "Anchor_C/RightInfo/Perk_Normal_1/Button_Icon");
			Pick("Perk_Normal/Grid/UIL_Experiment_Perk_Edit_Select_Item");
			Play.Press(Edit + "Anchor_C/RightInfo/Perk_Normal_2/Button_Icon");
			Pick("Perk_Normal/Grid/UIL_Experiment_Perk_Edit_Select_Item");
			Assert.Equal(T("Perk/202/Title_Normal"), Play.Text(Edit + "Anchor_C/RightInfo/Perk_Normal_2/Label_Name"));
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Back");
			Play.Until(() => Play.Shown(Lab + "Part_Perk") != null);
			Assert.Equal(T("Perk/2/Title_Main"), Play.Text(Lab + "Part_Perk/Label_PerkName_Main"));
			Assert.Equal(new[] { 2, 201, 202 }, new[] { "cat", "fst", "snd" }.Select(x => (int)Play.Me.perkPresets[0][x]));

			// A base perk's icon names it; each later main perk is taken with its own base perks.
			Play.Press(Lab + "Part_Perk/Perk_Normal_1");
			Assert.Equal(T("Perk/201/Title_Normal"), Play.Text(Lab + "Part_Perk/Label_Name"));
			Play.Press(Lab + "Part_Perk/Button_Edit");
			int[] mains = { 10001, 10101, 10201 };
			for (int i = 0; i < mains.Length; i++)
			{
				Play.Press(Edit + "Anchor_C/LeftInfo/Button_PerkIcon");
				Pick("Perk_Main/ScrollView/Grid/UIL_Experiment_Perk_Edit_Select_Item(Clone)" + (i + 2));
				Assert.Equal(T("Perk/" + mains[i] + "/Title_Main"), Play.Text(Edit + "Anchor_C/LeftInfo/Label_PerkName"));
				Play.Press(Edit + "Anchor_C/RightInfo/Perk_Normal_1/Button_Icon");
				Pick("Perk_Normal/Grid/UIL_Experiment_Perk_Edit_Select_Item");
				Assert.Equal(T("Perk/" + (mains[i] * 100 + 1) + "/Title_Normal"), Play.Text(Edit + "Anchor_C/RightInfo/Perk_Normal_1/Label_Name"));
			}
			Play.Press(Edit + "Anchor_C/RightInfo/Perk_Normal_2/Button_Icon");
			Pick("Perk_Normal/Grid/UIL_Experiment_Perk_Edit_Select_Item");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Back");
			Play.Until(() => Play.Shown(Lab + "Part_Perk/Label_PerkName_Main")?.GetComponent<UILabel>().text == T("Perk/10201/Title_Main"));
			Assert.Equal(new[] { 10201, 1020101, 1020102 }, new[] { "cat", "fst", "snd" }.Select(x => (int)Play.Me.perkPresets[0][x]));

			// The empty slot after the presets sells a new one for gold.
			Play.Press(Lab + "Part_Perk/Grid_Item/Item_01");
			Play.Press("UIL_Simple_Purchase_Popup/Button_Purchase");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.Equal(2, Play.Me.perkPresets.Count);
			Assert.Equal(1500, Play.Me.gold);

			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Home");
			Play.Press("UIL_Lobby/BTN_Experiment");
			Play.Press(Lab + "UIL_Experiment_Tab_Potential");
			Play.Until(() => Play.Shown(Lab + "Part_Potential/Classic/Grid/UIL_Experiment_PotentialItem") != null);
			Play.Press(Lab + "Part_Potential/Classic/Grid/UIL_Experiment_PotentialItem");
			Assert.Equal(T("STORE_POTENTIAL_01"), Play.Text(Lab + "Part_Potential/Label_Type"));

			Play.Press(Lab + "UIL_Experiment_Tab_Preset");
			Play.Until(() => Play.Shown(Lab + "Part_Preset/Grid_Item/UIL_Experiment_Preset_Item/Btn_Add") != null);
			Play.Press(Lab + "Part_Preset/Grid_Item/UIL_Experiment_Preset_Item/Btn_Add");
			Play.Press("UIL_Experiment_Preset_Popup/Grid_SearchItem/SearchItem_0");
			Play.Until(() => Play.Shown(Lab + "Part_Preset/Grid_Item/UIL_Experiment_Preset_Item/Btn_Detail") != null);
			Assert.Equal(101, (int)Play.Me.navPresetGroups[0]["presets"][0]["item"]);
			// A favourite taken out leaves its slot empty, and the group's tab shows it empty again without resetting the group.
			Play.Press(Lab + "Part_Preset/Grid_Item/UIL_Experiment_Preset_Item/Btn_Close");
			Play.Until(() => Play.Shown(Lab + "Part_Preset/Grid_Item/UIL_Experiment_Preset_Item/Btn_Add") != null);
			Play.Press(Lab + "Part_Preset/Table_Tab/UIL_SmallTab_01");
			Assert.NotEqual(T("아이템이 존재하지 않아 즐겨찾기 페이지를 초기화합니다."), Play.Text("UIG_MessageBox/Label_Message"));
			Assert.Equal(0, (int)Play.Me.navPresetGroups[0]["presets"][0]["item"]);

			// A second favourites group is bought for gold under a name: an empty name is asked again, the bought group
			// closes the name box and the gold shown is what the server holds.
			const string NameBox = "UIG_MessageBox_Input_Purchase", Gold = "UIL_LobbyGlobalUI/NaviBar/Tb_MainGoods/Goods_1/Label_Count";
			Assert.Equal("1,500", Play.Text(Gold));
			Play.Press(Lab + "Part_Preset/Table_Tab/Btn_AddGroup");
			Play.Press(NameBox + "/Button_OK");
			Assert.Equal(T("즐겨찾기 제목을 입력해주세요."), Play.Text("UIG_MessageBox/Label_Message"));
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Type(NameBox + "/Input", "Traps");
			Play.Press(NameBox + "/Button_OK");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.Equal(T("상품 구매 성공"), Play.Text("UIG_MessageBox/Label_Message"));
			Assert.Null(Play.Shown(NameBox));
			Assert.Equal(new[] { "", "Traps" }, Play.Me.navPresetGroups.Select(g => (string)g["groupName"]));
			Assert.Equal("500", Play.Text(Gold));
			Play.Press("UIG_MessageBox/Button_OK");

			// The third costs more than is left: the server refuses it and the game says gold is lacking.
			Play.Press(Lab + "Part_Preset/Table_Tab/Btn_AddGroup");
			Play.Type(NameBox + "/Input", "Loot");
			Play.Press(NameBox + "/Button_OK");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.Equal(T("금화부족"), Play.Text("UIG_MessageBox/Label_Message"));
			Assert.Equal(2, Play.Me.navPresetGroups.Count);
		}
	}
}
