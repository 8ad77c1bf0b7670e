using BlackSurvival.Model;
using UnityEngine;
using Xunit;

public class J44_CharInfoTests
{
	[Fact]
	public void InfoPanelShowsEveryWeaponRankTheEquippedBladeAndItsMasteryProgress()
	{
		EngineLoop.Reset();
		TestScene_testb.SoloMatch(TestScene_testb.ArmedFighter + ",\"characterAbility\":{\"level\":4,\"offence\":21,\"defence\":9}");
		IngameUIManager ui = TestScene_testb.Active<IngameUIManager>(TestScene_testb.Inactive("IngameUIManager"));
		Ingame_CharInfo info = TestScene_teste.CharInfo();

		ui.OpenCharInfo();
		EngineLoop.Run(20);

		Assert.True(info.IsOpened());
		Transform panel = info.transform.Find("Info");
		Assert.Equal("Lv.4", panel.Find("Spr_NameBox/Label_UserLevel").GetComponent<UILabel>().text);
		Assert.Equal("21", panel.Find("StatusInfo/Label_ValueAtk").GetComponent<UILabel>().text);
		Transform mastery = panel.Find("SkillInfo/Tooltip_Veteran/Mastery");
		string[] ranks = new string[7];
		for (int i = 0; i < 7; i++)
			ranks[i] = mastery.Find("Label_TypeStat_0" + (i + 1)).GetComponent<UILabel>().text;
		Assert.Equal(new[] { "E+", "E+", "E+", "E+", "D+", "E+", "E+" }, ranks);
		Assert.Equal((Color)GlobalConfig.color32_Orange, mastery.Find("Label_TypeStat_05").GetComponent<UILabel>().color);
		Assert.NotEqual((Color)GlobalConfig.color32_Orange, mastery.Find("Label_TypeStat_02").GetComponent<UILabel>().color);

		Assert.Equal(AcE_WEAPON_TYPE.BLADE.GetName(), panel.Find("SkillInfo/Obj_Familiarity/Label_Veteran").GetComponent<UILabel>().text);
		Assert.Equal("WeaponIcon_BLADE", panel.Find("SkillInfo/Obj_Familiarity/Spr_FamiliarityType").GetComponent<UISprite>().spriteName);
		Assert.Equal(10f / 70f, panel.Find("SkillInfo/Obj_Familiarity/Obj_ExpProgress").GetComponent<UIProgressBar>().value, 3);
		Assert.Equal("MasteryRank_D", panel.Find("SkillInfo/Obj_MasteryRank/Spr_CurrentRank/Obj_RankMark/Main").GetComponent<UISprite>().spriteName);

		Transform weapon = panel.Find("Equip_1");
		Assert.Equal(Ingame.inst.player.GetEquipedFieldItem(ItemType.WEAPON).GetFieldCompleteName(), weapon.Find("Label_Name").GetComponent<UILabel>().text);
		Assert.False(weapon.Find("Label_NameEmpty").gameObject.activeSelf);
		Assert.True(panel.Find("Equip_4/Label_NameEmpty").gameObject.activeSelf);
	}
}
