using System;
using System.Collections.Generic;
using UnityEngine;

// Panels of the battle scene the item, craft and character jobs share, built as their prefabs hold them.
public static class TestScene_teste
{
	private static Transform Node(Transform parent, string path, params Type[] components)
	{
		return TestScene_testb.Node(parent, path, components).transform;
	}

	private static MasteryUI MasteryUI(Transform parent, string path)
	{
		MasteryUI mastery = Node(parent, path).gameObject.AddComponent<MasteryUI>();
		mastery.mainRank = Node(mastery.transform, "Main", typeof(UISprite), typeof(Animator)).GetComponent<UISprite>();
		mastery.subRank = Node(mastery.transform, "Sub", typeof(UISprite), typeof(Animator)).GetComponent<UISprite>();
		return mastery;
	}

	public static Item_PropertyItem PropertyItem(Transform parent, string path)
	{
		Item_PropertyItem item = Node(parent, path).gameObject.AddComponent<Item_PropertyItem>();
		item.prop_nameLabel = Node(item.transform, "Label_Name", typeof(UILabel)).GetComponent<UILabel>();
		item.valueLabel = Node(item.transform, "Label_Value", typeof(UILabel)).GetComponent<UILabel>();
		return item;
	}

	// The character info panel (Ingame_CharInfo), closed, as the battle scene holds it.
	public static Ingame_CharInfo CharInfo()
	{
		GameObject go = TestScene_testb.Inactive("Ingame_CharInfo", typeof(UIPanel));
		Transform t = go.transform;
		Node(t, "Label_Title", typeof(UILabel));
		TestScene_testb.SkinRenderer(t, "SkinRenderer");
		foreach (string label in new[] { "Spr_NameBox/Label_UserName", "Spr_NameBox/Label_UserLevel", "StatusInfo/Label_ValueAtk", "StatusInfo/Label_ValueDfn", "StatusInfo/Label_ValueStance",
			"SkillInfo/Obj_Familiarity/Label_Veteran", "SkillInfo/Obj_MasteryRank/Spr_CurrentRank/Pn_Scroll/Label_Effect", "SkillInfo/Obj_MasteryRank/Spr_NextRank/Pn_Scroll/Label_Effect" })
			Node(t, "Info/" + label, typeof(UILabel));
		Node(t, "Info/StatusInfo/Spr_IconStance", typeof(UISprite));
		Node(t, "Info/SkillInfo/Obj_Familiarity/Spr_FamiliarityType", typeof(UISprite));
		Node(t, "Info/SkillInfo/Obj_Familiarity/Obj_ExpProgress", typeof(UIProgressBar));
		for (int i = 1; i <= 7; i++)
		{
			Node(t, "Info/SkillInfo/Tooltip_Veteran/Mastery/Label_TypeStat_0" + i, typeof(UILabel));
			Node(t, "Info/SkillInfo/Tooltip_Veteran/Mastery/Label_Type_0" + i, typeof(UILabel));
		}
		MasteryUI(t, "Info/SkillInfo/Obj_MasteryRank/Spr_CurrentRank/Obj_RankMark");
		MasteryUI(t, "Info/SkillInfo/Obj_MasteryRank/Spr_NextRank/Obj_RankMark");

		Ingame_CharInfo_Stat stat = Node(t, "Info/AbilityInfo").gameObject.AddComponent<Ingame_CharInfo_Stat>();
		stat.scrollView = Node(stat.transform, "Scroll", typeof(UIPanel), typeof(UIScrollView)).GetComponent<UIScrollView>();
		stat.wrapContent = Node(stat.transform, "Scroll/Wrap", typeof(UIWrapContent)).GetComponent<UIWrapContent>();
		stat.items = new List<Item_PropertyItem>();
		for (int i = 0; i < 3; i++)
			stat.items.Add(PropertyItem(stat.wrapContent.transform, "Stat_" + i));

		for (int i = 1; i <= 6; i++)
		{
			Transform equip = Node(t, "Info/Equip_" + i);
			Node(equip, "Tx_Icon", typeof(UITexture));
			Node(equip, "Label_Name", typeof(UILabel));
			Node(equip, "Label_Script", typeof(UILabel));
			foreach (string child in new[] { "Spr_Broken", "Spr_Button", "Spr_IconStat", "Spr_IconEmpty", "Label_NameEmpty" })
				Node(equip, child);
			equip.gameObject.AddComponent<CharInfoEquipItem>();
		}

		Transform research = Node(t, "Info/Research");
		Node(research, "Sprite_ResearchAchievement", typeof(UISprite));
		for (int i = 1; i <= 3; i++)
			Node(research, "Achievement_0" + i + "/Sprite_Icon", typeof(UISprite));
		for (int i = 1; i <= 3; i++)
			Node(research, "Achievement_0" + i, typeof(ArchTweenButton));
		Node(research, "Info/ContentsLabel", typeof(UILabel));
		Node(research, "Info/TitleLabel", typeof(UILabel));
		Node(research, "Info/Sprite_Bg", typeof(UISprite));
		research.gameObject.AddComponent<Ingame_CharInfo_Research>();

		Ingame_CharInfo info = TestScene_testb.Active<Ingame_CharInfo>(go, c =>
		{
			c.giveupButton = Node(t, "Btn_GiveUp", typeof(UISprite), typeof(ArchTweenButton)).GetComponent<ArchTweenButton>();
			c.blockTooltipButton = Node(t, "Btn_BlockTooltip").gameObject;
		});
		go.SetActive(false);
		return info;
	}
}
