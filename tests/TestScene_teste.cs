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
		TestScene_testb.Skin(t, "SkinRenderer");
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

	// The item popup (Ingame_ItemPopup), closed, with its craft list, tags and low-mastery alert.
	public static Ingame_ItemPopup ItemPopup()
	{
		GameObject go = TestScene_testb.Inactive("Ingame_ItemPopup", typeof(UIPanel));
		Transform t = go.transform;
		Transform frame = Node(t, "ItemFrameBasic");
		Node(frame, "emptyMark");
		Node(t, "Spr_Shade", typeof(UISprite));
		Node(t, "Label_Title", typeof(UILabel));
		Node(frame, "Tx_ItemIcon", typeof(UITexture));
		Node(frame, "Label_Name", typeof(UILabel));
		Node(frame, "Label_Type", typeof(UILabel));
		Item_Properties properties = Node(frame, "Properties").gameObject.AddComponent<Item_Properties>();
		properties.items = new List<Item_PropertyItem> { PropertyItem(properties.transform, "Prop_0"), PropertyItem(properties.transform, "Prop_1") };
		Transform alert = Node(t, "VeteranAlertPopup");
		Node(alert, "TopLabel", typeof(UILabel));
		Node(alert, "BottomLabel", typeof(UILabel));
		Node(alert, "Alert_BG_Panel/Alert_BG");
		alert.gameObject.AddComponent<Item_VeteranAlertPopup>();
		Node(frame, "Btn_SkillInfo", typeof(UISprite));
		Transform skill = Node(frame, "Label_SkillDesc");
		Node(skill, "Background", typeof(UISprite));
		Node(skill, "Dummy", typeof(UISprite));
		Node(skill, "Area_12", typeof(UIWidget));
		foreach (string label in new[] { "Area_12/Name", "Area_12/Condition", "Desc", "Desc_Affecting" })
			Node(skill, label, typeof(UILabel));
		skill.gameObject.AddComponent<ItempopupSkillTooptip>();
		for (int i = 1; i <= 4; i++)
			Node(frame, string.Format("Btn_{0:00}/Label", i), typeof(UILabel));
		for (int i = 1; i <= 4; i++)
			Node(frame, string.Format("Btn_{0:00}", i), typeof(UISprite), typeof(ArchTweenButton));
		Node(t, "Btn_Close", typeof(UISprite), typeof(ArchTweenButton));
		Node(frame, "MakeItemList", typeof(UIPanel), typeof(UIScrollView));
		Node(frame, "MakeItemList/Container", typeof(UIGrid));
		GameObject[] makeItems = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			Transform item = Node(frame, "MakeItemList/Container/MakeItem_" + i);
			Node(item, "Icon", typeof(UITexture));
			Node(item, "Name", typeof(UILabel));
			Node(item, "Point", typeof(UILabel));
			Node(item, "Background", typeof(UISprite));
			Node(item, "Background/Focus");
			makeItems[i] = item.gameObject;
		}
		ItemPopup_Option[] options = new ItemPopup_Option[2];
		for (int i = 0; i < 2; i++)
		{
			options[i] = Node(t, "Option_" + i).gameObject.AddComponent<ItemPopup_Option>();
			options[i].sprite = Node(options[i].transform, "Sprite", typeof(UISprite)).GetComponent<UISprite>();
			options[i].label = Node(options[i].transform, "Label", typeof(UILabel)).GetComponent<UILabel>();
		}
		FindedItemFrame[] finds = new FindedItemFrame[3];
		for (int i = 0; i < 3; i++)
			finds[i] = Node(t, "FindItem_" + i).gameObject.AddComponent<FindedItemFrame>();

		Ingame_ItemPopup popup = TestScene_testb.Active<Ingame_ItemPopup>(go, p =>
		{
			p.makeItem = makeItems;
			p.itemPopup_Options = options;
			p.FindedItemInfoObj = finds;
		});
		go.SetActive(false);
		return popup;
	}

	private static void ItemSlot(Transform parent, string path, params string[] sprites)
	{
		Transform slot = Node(parent, path);
		Node(slot, "Tx_Icon", typeof(UITexture));
		Node(slot, "Label_Name", typeof(UILabel));
		Node(slot, "Label_Point", typeof(UILabel));
		foreach (string sprite in sprites)
			Node(slot, sprite, typeof(UISprite));
	}

	// The crafting panel (Ingame_MakeItem), closed: the item's recipe tree, what it makes and the search lists.
	public static Ingame_MakeItem MakeItem()
	{
		GameObject go = TestScene_testb.Inactive("Ingame_MakeItem", typeof(UIPanel));
		Transform t = go.transform;
		Node(t, "TitleLabel", typeof(UILabel));
		Transform make = Node(t, "MakeParent", typeof(UIWidget), typeof(TweenAlpha));
		Transform search = Node(t, "SearchParent", typeof(UIWidget), typeof(TweenAlpha));
		for (int i = 1; i <= 4; i++)
			Node(search, "BigType_0" + i, typeof(UISprite));
		foreach (string check in new[] { "Check_Weapon", "Check_Armor", "Check_Food", "Check_Miscellany" })
			Node(search, check);
		Node(search, "SearchList/Grid", typeof(UIGrid));
		for (int i = 1; i <= 12; i++)
			ItemSlot(search, string.Format("SearchList/Grid/SearchItem_{0:00}", i));
		for (int i = 1; i <= 6; i++)
			Node(search, string.Format("SearchList/Pages/Circle_{0:00}", i), typeof(UISprite));

		Node(make, "Return", typeof(UISprite), typeof(BoxCollider2D));
		foreach (string label in new[] { "CurrentItem/Name/Label_Name", "CurrentItem/Name/Label_Point", "CurrentItem/Name/Label_Compare", "CurrentItem/ItemDesc/Label_Item",
			"CurrentItem/AbilityDesc/Label_Ability", "CurrentItem/Btn_Target/Label_Target", "CurrentItem/loadingCapacity", "HighRank_Label", "DropInfo/Label_Drop", "DropInfo/Label_Detail",
			"DropInfo/Place_1/Label_Place", "DropInfo/Place_1/Label_Count", "DropInfo/Place_2/Label_Place", "DropInfo/Place_2/Label_Count" })
			Node(make, label, typeof(UILabel));
		Node(make, "CurrentItem/AbilityIcon", typeof(UISprite));
		Node(make, "CurrentItem/Btn_Target", typeof(UISprite));
		Node(make, "CurrentItem/ItemSet/Tx_Icon", typeof(UITexture));
		Node(make, "CurrentItem/Btn_Make", typeof(UISprite), typeof(ArchTweenButton));
		Item_Properties properties = Node(make, "CurrentItem/Properties").gameObject.AddComponent<Item_Properties>();
		properties.items = new List<Item_PropertyItem> { PropertyItem(properties.transform, "Prop_0"), PropertyItem(properties.transform, "Prop_1") };

		foreach (string set in new[] { "Top_ItemSet", "Middle_ItemSet_1", "Middle_ItemSet_2", "Bottom_ItemSet_1", "Bottom_ItemSet_2", "Bottom_ItemSet_3", "Bottom_ItemSet_4" })
		{
			ItemSlot(make, "MakeTree/" + set, "Spr_BG");
			Node(make, "MakeTree/" + set + "/Spr_Focus");
			Node(make, "MakeTree/" + set + "/Spr_Have");
		}
		foreach (string line in new[] { "Top/Line_Top", "Top/Line_Left", "Top/Line_Right" })
			Node(make, "MakeTree/LineSet/" + line, typeof(UISprite));
		foreach (string side in new[] { "Left", "Right" })
			foreach (string line in new[] { "Line_Top", "Line_LeftMid", "Line_LeftBot", "Line_RightMid", "Line_RightBot" })
				Node(make, "MakeTree/LineSet/" + side + "/" + line, typeof(UISprite));
		Node(make, "MakeTree/Label_NoMake");
		Node(make, "Label_NoHighRank");
		for (int i = 1; i <= 4; i++)
			Node(make, "MakeTree/More/More_0" + i);
		Node(make, "HighRank", typeof(UIPanel), typeof(UIScrollView));
		Node(make, "HighRank/Grid", typeof(UIWrapContent));
		for (int i = 1; i <= 6; i++)
		{
			ItemSlot(make, "HighRank/Grid/HighRankItem_" + i, "Spr_BG", "Spr_BG/focus");
			Node(make, "HighRank/Grid/HighRankItem_" + i, typeof(ButtonProperty)).GetComponent<ButtonProperty>().optionNumber = i - 1;
		}

		Ingame_MakeItem panel = TestScene_testb.Active<Ingame_MakeItem>(go, m => m.requestButton = Node(make, "CurrentItem/Btn_Request").gameObject);
		go.SetActive(false);
		return panel;
	}
}
