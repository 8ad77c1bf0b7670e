using System.Collections.Generic;
using System.Linq;

namespace Host
{
	// The prefabs of the player's own collection: the characters and their detail, the lab, the dictionary, the
	// collection, the community, the profile and records, the ranking and the research room.
	public static partial class Scenes
	{
		static readonly string[] Weapons = { "ALL", "PUNCH", "BLUNT", "BLADE", "STAB", "THROW", "GUN", "BOW" };

		// A skin renderer at a path, as the lobby's main character holds one.
		static string[] SkinAt(string at)
		{
			return new[] { at + ":SkinRenderer", at + "/Texture_Skin " + at + "/Texture_Overlay:UITexture",
				string.Join(" ", Enumerable.Range(0, 8).Select(i => at + "/Texture_Skin/SubTex_" + i + " " + at + "/Texture_Overlay/SubTex_" + i)) + ":UITexture",
				at + ".textureSkin=" + at + "/Texture_Skin", at + ".textureOverlay=" + at + "/Texture_Overlay" };
		}

		// Tab buttons named prefix+name, each with its labels and the mark it shows when selected.
		static string[] TabButtons(string prefix, params string[] names)
		{
			return new[] { string.Join(" ", names.Select(n => prefix + n + "/Label_Selected " + prefix + n + "/Label_UnSelected")) + ":UILabel",
				string.Join(" ", names.Select(n => prefix + n + "/Selected")) };
		}

		static string[] Layout(params object[] parts)
		{
			return parts.SelectMany(p => p as string[] ?? new[] { (string)p }).ToArray();
		}

		static readonly Dictionary<string, string[]> CollectionPrefabs = new Dictionary<string, string[]>
		{
			{ "UIL_Character", new[] { ":AcUIL_Character,AcFadeControl,AcNotchAnchor", "ScrollView:AcUIScrollView,UIPanel", "ScrollView/Grid:UIGrid",
				string.Join(" ", Weapons.Select(w => "Part_" + w)),
				"Part_ALL:AcUIL_CharacterPart_All", "Part_PUNCH:AcUIL_CharacterPart_Punch", "Part_BLUNT:AcUIL_CharacterPart_Blunt", "Part_BLADE:AcUIL_CharacterPart_Blade",
				"Part_STAB:AcUIL_CharacterPart_Stab", "Part_THROW:AcUIL_CharacterPart_Throw", "Part_GUN:AcUIL_CharacterPart_Gun", "Part_BOW:AcUIL_CharacterPart_Bow",
				string.Join(" ", Weapons.Select(w => "UIL_Character_Tab_" + w + "/Sprite_Icon")) + ":UISprite",
				string.Join(" ", Weapons.Select(w => "UIL_Character_Tab_" + w + "/Label_Selected UIL_Character_Tab_" + w + "/Label_UnSelected")) + ":UILabel",
				string.Join(" ", Weapons.Select(w => "UIL_Character_Tab_" + w + "/Selected")) } },
			{ "UIL_Character_Item", new[] { ":AcUIL_Character_Item", "Sprite_Live Sprite_Bg_SkinGrade Sprite_Bg_SkinGrade_Line:UISprite",
				"Sprite_New Sprite_Update Sprite_Easy Sprite_Discount Have NotHave Sprite_FreeTrial Sprite_Selected", "Grid_Star:UIGrid",
				"Grid_Star/Star1/Sprite_Star Grid_Star/Star2/Sprite_Star Grid_Star/Star3/Sprite_Star Grid_Star/Star4/Sprite_Star Grid_Star/Star5/Sprite_Star",
				"Texture_Character:UITexture", "Label_CharacterName:UILabel", "Sprite_DeadMark:AcUIL_DeadMark", "Sprite_DeadMark/Label_Dead Sprite_DeadMark/Label_Time:UILabel" } },
			{ "UIL_CharacterDetail", Layout(":AcUIL_CharacterDetail,AcFadeControl,AcNotchAnchor", "Button_Boast",
				"Stat:AcUIL_CharacterDetail_Stat", "Stat/Label_Name Stat/Button_Diary/Label_Diary Stat/Button_CharacterAbility/Label_CharacterAbility:UILabel",
				"Stat/Grid_Stat Stat/Grid_Mastery Stat/Grid_Star:UIGrid", "Stat/Button_MasteryTooltip", "Stat/Grid_Star/Star1 Stat/Grid_Star/Star2 Stat/Grid_Star/Star3 Stat/Grid_Star/Star4 Stat/Grid_Star/Star5:UISprite",
				"Stat/Promotion/Slider_Promotion:UISlider", "Stat/Promotion/Slider_Promotion/Sprite_Foreground:UISprite", "Stat/Promotion/Button_Promotion:AcUIButton,UISprite",
				"Stat/Promotion/Button_Promotion/Sprite_Icon", "Stat/Promotion/Button_Promotion/Label_PromotionDesc Stat/Promotion/Label_PromotionPercent:UILabel",
				"Skin:AcUIL_CharacterDetail_Skin", "Skin/Label_Title:UILabel", "Skin/ScrollView:AcUIScrollView,UIPanel", "Skin/ScrollView/Grid:UIGrid",
				"UIL_Share:AcUIL_Share", "UIL_Share/Button_Close UIL_Share/Button_Share UIL_Share/Button_Capture", "UIL_Share/Sprite_QR UIL_Share/Sprite_Title UIL_Share/Sprite_Title_Label:UISprite",
				"UIL_Share/Label_Name UIL_Share/Label_Skin:UILabel", SkinAt("UIL_Share/SkinRenderer")) },
			{ "UIL_CharacterDetail_Item", new[] { ":AcUIL_CharacterDetail_Item", "Sprite_Live Sprite_PriceIcon Sprite_Bg_SkinGrade Sprite_Bg_SkinGrade_Line:UISprite",
				"Sprite_Discount NotHave Discount Sprite_Selected", "Texture_Character:UITexture", "Label_State Label_Price Discount/Label_Discount:UILabel" } },
			{ "UIL_CharacterDetail_Stat_Item", new[] { ":AcUIL_CharacterDetail_Stat_Item", "Label_Name:UILabel", "Slider_MinAbility Slider_MaxAbility:UISlider" } },
			{ "UIL_CharacterDetail_Mastery_Item", new[] { ":AcUIL_CharacterDetail_Mastery_Item", "Sprite_Icon:UISprite", "Label_Grade:UILabel" } },
			{ "UIL_CharacterDetail_Stat_Popup", new[] { ":AcUIL_CharacterDetail_Stat_Popup,AcFadeControl", "Sprite_Black Button_Close Button_MasteryTooltip",
				"Tab_OneStar/Selected Tab_TwoStar/Selected Tab_ThreeStar/Selected Tab_FourStar/Selected Tab_FiveStar/Selected",
				string.Join(" ", new[] { "Attack", "Defence", "Health", "Stamina" }.SelectMany(s => new[] { s + "/Label_Stat", s + "/Label_MinValue", s + "/Label_MaxValue" })) + ":UILabel",
				"Label_Desc Label_MasteryTitle Button_Wiki/Label_Use:UILabel", "Grid_Mastery:UIGrid" } },
			{ "UIL_CharacterDetail_Story_Popup", new[] { ":AcUIL_CharacterDetail_Story_Popup,AcFadeControl", "Sprite_Black Button_Close", "Tab_Story/Selected Tab_Record/Selected",
				"Tab_Story/Label Tab_Story/Label_Selected Tab_Record/Label Tab_Record/Label_Selected:UILabel", "Tab_Record:BoxCollider2D", "Grid_Record:UIGrid",
				"Content/Button_Back", "Content/Story/ScrollView Content/Record_Profile/ScrollView Content/Record_Interview/ScrollView:UIScrollView,UIPanel",
				"Content/Story/ScrollView/Table Content/Record_Profile/ScrollView/Table:UITable",
				"Content/Story/ScrollView/Table/Label_Title Content/Story/ScrollView/Table/Label_Content Content/Record_Profile/ScrollView/Table/Label_Title Content/Record_Profile/ScrollView/Table/Label_Content:UILabel",
				"Content/Record_Interview/ScrollView/Label_Content Content/Record_Interview/Label_Error:UILabel", "Content/Record_Profile/Texture_Image Content/Record_Interview/Texture_Image:UITexture" } },
			{ "UIL_CharacterDetail_Story_Item", new[] { ":AcUIL_CharacterDetail_Story_Item,UISprite,BoxCollider2D", "Label:UILabel" } },
			{ "UIL_CharacterDetail_Promotion_Popup", new[] { ":AcUIL_CharacterDetail_Promotion_Popup,AcFadeControl", "Sprite_Black Button_Close", "Label_SliderTitle:UILabel",
				"Use/Button_Tooltip Use/Button_Minus Use/Button_Plus", "Use/Label_Count Use/Label_State:UILabel", "Use/Slider_Min Use/Slider_Max:UISlider", "Use/Slider_Min/Foreground:UISprite",
				"Use/Button_Use:AcUIButton,UISprite", "Use/Button_Use/Label_Use:UILabel", "Use/Button_Use/Sprite_Icon:UISprite",
				"Result/Label_Desc Result/Label_FromValue Result/Label_ToValue Result/Button_Confirm/Label_Confirm:UILabel" } },
			{ "UIL_CharacterDetail_Promotion_Ani_Popup", new[] { ":AcUIL_CharacterDetail_Promotion_Ani_Popup,AcFadeControl", "Wings", "Label_Result Label_ResultFail:UILabel",
				"Subject/Sprite_SubjectLope/Sprite_SubjectClip Subject/Sprite_SubjectWhiteEffect Subject/SubjectFame Subject/Sprite_GradeEffect:UISprite", "Subject/Label_Name:UILabel",
				"Subject/Texture_Profile:UITexture", "Subject/Stars/Star1 Subject/Stars/Star2 Subject/Stars/Star3 Subject/Stars/Star4 Subject/Stars/Star5:UISprite", "Button_Confirm/Label:UILabel" } },
			{ "UIL_Experiment", Layout(":AcUIL_Experiment,AcFadeControl,AcNotchAnchor", TabButtons("UIL_Experiment_Tab_", "Perk", "Preset", "Potential"),
				"Part_Perk:AcUIL_ExperimentPart_Perk", "Part_Perk/Grid_Item:UIGrid", "Part_Perk/Label_CustomName Part_Perk/Label_PerkName_Main Part_Perk/Label_Name Part_Perk/Button_Edit/Label_Edit:UILabel",
				"Part_Perk/Sprite_PerkIcon_Main Part_Perk/Perk_Special/Sprite_Icon Part_Perk/Perk_Normal_1/Sprite_Icon Part_Perk/Perk_Normal_2/Sprite_Icon:UISprite",
				"Part_Perk/Perk_Special/Sprite_Focus Part_Perk/Perk_Normal_1/Sprite_Focus Part_Perk/Perk_Normal_2/Sprite_Focus", "Part_Perk/ScrollView:UIScrollView,UIPanel", "Part_Perk/ScrollView/Label_Desc:UILabel",
				"Part_Preset:AcUIL_ExperimentPart_Preset", "Part_Preset/Table_Tab:UITable", "Part_Preset/Table_Tab/Btn_AddGroup", "Part_Preset/Grid_Options Part_Preset/Grid_Item:UIGrid", "Part_Preset/Label_Info:UILabel",
				Enumerable.Range(1, 5).SelectMany(i => TabButtons("Part_Preset/Table_Tab/UIL_SmallTab_", i.ToString("00"))).ToArray(),
				string.Join(" ", Enumerable.Range(1, 5).Select(i => "Part_Preset/Grid_Options/UIL_Experiment_Preset_Group_Option_" + i.ToString("00") + "/Btn_Edit Part_Preset/Grid_Options/UIL_Experiment_Preset_Group_Option_" + i.ToString("00") + "/Btn_Delete")),
				"Part_Potential:AcUIL_ExperimentPart_Potential", "Part_Potential/Classic/Grid Part_Potential/Team/Grid:UIGrid", "Part_Potential/Sprite_Icon:UISprite",
				"Part_Potential/Classic/Title/Label_Title Part_Potential/Team/Title/Label_Title Part_Potential/Label_Type Part_Potential/Label_Name Part_Potential/Label_Amount Part_Potential/Label_Desc:UILabel") },
			{ "UIL_Experiment_PerkItem", new[] { ":AcUIL_Experiment_PerkItem", "Empty Sprite_SelectFrame", "Info/Label_Name:UILabel",
				"Info/Sprite_ShadowEffect Info/Sprite_PerkIcon_Main Info/Sprite_PerkIcon_Special Info/Sprite_PerkIcon_Normal_1 Info/Sprite_PerkIcon_Normal_2:UISprite" } },
			{ "UIL_Experiment_PotentialItem", new[] { ":AcUIL_Experiment_PotentialItem", "Sprite_Item:UISprite", "Label_Desc:UILabel", "Selected" } },
			{ "UIL_Experiment_Preset_Item", new[] { ":AcUIL_Experiment_Preset_Item", "Btn_Close Btn_Add", "Btn_Detail/Texture_Item:UITexture", "Btn_Detail/Label_Name Btn_Detail/Label_Desc:UILabel" } },
			{ "UIL_Experiment_Perk_Edit", Layout(":AcUIL_Experiment_Perk_Edit,AcFadeControl,AcNotchAnchor", "Label_CustomName Label_PerkName:UILabel", "Button_Edit", "Button_PerkIcon/Empty Button_PerkIcon/Fill",
				"ScrollView_Desc:UIScrollView,UIPanel", "ScrollView_Desc/Label_Desc:UILabel", "RightInfo:UIWidget", "RightInfo/Perk_Special/Button_PerkIcon_Special/Empty", "RightInfo/Perk_Special/Button_PerkIcon_Special/Fill/Sprite_Icon RightInfo/Perk_Special/Sprite_Tag:UISprite",
				"RightInfo/Perk_Special/Label_Name RightInfo/Perk_Special/Label_Desc RightInfo/Perk_Special/Label_Desc_Add:UILabel",
				new[] { 1, 2 }.SelectMany(i => new[] { "RightInfo/Perk_Normal_" + i + "/Button_Icon/Empty", "RightInfo/Perk_Normal_" + i + "/Button_Icon/Fill/Sprite_Icon:UISprite",
					"RightInfo/Perk_Normal_" + i + "/Label_Name:UILabel", "RightInfo/Perk_Normal_" + i + "/ScrollView:UIScrollView,UIPanel", "RightInfo/Perk_Normal_" + i + "/ScrollView/Label:UILabel" }).ToArray()) },
			{ "researchmark", new[] { ":ResearchMark,Animator" } },
			{ "UIL_Experiment_Perk_Edit_Select_Popup", new[] { ":AcUIL_Experiment_Perk_Edit_Select_Popup,AcFadeControl", "Sprite_Black Button_Close", "Label_Title:UILabel",
				"Perk_Main/ScrollView:AcUIScrollView,UIPanel", "Perk_Main/ScrollView/Grid Perk_Normal/Grid:UIGrid" } },
			{ "UIL_Experiment_Perk_Edit_Select_Item", new[] { ":AcUIL_Experiment_Perk_Edit_Select_Item,BoxCollider2D", "Sprite_LockIcon", "Pattern:UIPanel",
				"Pattern/Perk_Main/Sprite_Shadow Pattern/Perk_Main/Sprite_Icon Pattern/Perk_Main/Perk_Special/Sprite_Bg Pattern/Perk_Normal/Sprite_Icon:UISprite",
				"Pattern/Perk_Main/Label_Title Pattern/Perk_Main/Label_Desc Pattern/Perk_Main/Perk_Special/Label_Title Pattern/Perk_Main/Perk_Special/Label_Desc:UILabel",
				"Pattern/Perk_Normal/Label_Title Pattern/Perk_Normal/Label_Desc Pattern/Perk_Normal/Label_Info:UILabel" } },
			{ "UIL_Experiment_Preset_Popup", Layout(":AcUIL_Experiment_Preset_Popup,AcFadeControl,TouchGesture", "Sprite_Black Button_Close Btn_LeftCursor Btn_RightCursor",
				TabButtons("Tab_", "Weapon", "Armor", "Food", "Nomal"), new[] { "Weapon", "Armor", "Food", "Nomal" }.Select(t => "Tab_" + t + "/Label:UILabel").ToArray(),
				"Grid_SubTab Grid_SearchItem Grid_Dot:UIGrid") },
			{ "UIL_Experiment_Preset_Popup_DetailTab", new[] { ":AcUITabButton", "Label:UILabel", "Selected" } },
			{ "UIL_Experiment_Preset_Popup_Item", new[] { ":AcUIL_Experiment_Preset_Popup_Item,AcUIButton", "Texture_Item:UITexture", "Label_Name Label_Desc:UILabel" } },
			{ "UIL_Dictionary", Layout(":AcUIL_Dictionary,AcFadeControl,AcNotchAnchor", TabButtons("Btn_", "Item", "Area", "WildAnimals", "Guide", "ResearchBackground"),
				"Part_Item:AcUIL_DictionaryPart_Item,TouchGesture", TabButtons("Part_Item/Tab_", "Normal", "Food", "Armor", "Weapon"), "Part_Item/Grid_SubTab Part_Item/Grid_SearchItem Part_Item/Grid_Dot:UIGrid",
				"Part_Item/Btn_LeftCursor Part_Item/Btn_RightCursor", "Part_Item/Tab_SubTab:AcUITabButton", "Part_Item/Tab_SubTab/Label:UILabel", "Part_Item/Tab_SubTab/Selected",
				"Part_Item/SearchItem:AcUIButton", "Part_Item/SearchItem/Texture_Item:UITexture", "Part_Item/SearchItem/Label_Name Part_Item/SearchItem/Label_Desc:UILabel",
				"Part_Area:AcUIL_DictionaryPart_Area", TabButtons("Part_Area/Tab_", "Seoul", "Lumia"), "Part_Area/SeoulMap",
				string.Join(" ", new[] { 1, 14, 26 }.Select(f => "Part_Area/LumiaMap/" + f)) + ":AcUIButton", string.Join(" ", new[] { 1, 14, 26 }.Select(f => "Part_Area/LumiaMap/" + f + "/Label_MapName")) + ":UILabel",
				"Part_WildAnimals:AcUIL_DictionaryPart_WildAnimals", "Part_WildAnimals/Grid:UIGrid", "Part_WildAnimals/WildAnimalsItem:AcUIButton",
				"Part_WildAnimals/WildAnimalsItem/Label_CharacterName:UILabel", "Part_WildAnimals/WildAnimalsItem/Texture_Character:UITexture",
				"Part_Guide:AcUIL_DictionaryPart_Guide", "Part_Guide/Label_Rule Part_Guide/Label_Guide:UILabel", "Part_Guide/Grid_Rule Part_Guide/Grid_Guide:UIGrid",
				"Part_Guide/Btn_GuideItem:AcUIButton", "Part_Guide/Btn_GuideItem/Label:UILabel", "Part_Guide/GuideDetailView:AcUIL_Dictionary_GuideDetailView", "Part_Guide/GuideDetailView/Btn_Close",
				"Part_Guide/GuideDetailView/ScrollView:UIScrollView,UIPanel", "Part_Guide/GuideDetailView/ScrollView/Table:UITable", "Part_Guide/GuideDetailView/GuideItem:UITable",
				"Part_Guide/GuideDetailView/GuideItem/Label_Title Part_Guide/GuideDetailView/GuideItem/Label_Content:UILabel", "Part_Guide/GuideDetailView/GuideItem/Texture:UITexture",
				"Part_ResearchBackground:AcUIL_DictionaryPart_ResearchBackground", "Part_ResearchBackground/Label_ResearchBackground:UILabel", "Part_ResearchBackground/Grid_Button:UIGrid",
				"Part_ResearchBackground/Button:AcUIButton", "Part_ResearchBackground/Button/Label:UILabel",
				"Part_ResearchBackground/ResearchBackgroundDetail:AcUIL_Dictionary_ResearchBackgroundDetailView", "Part_ResearchBackground/ResearchBackgroundDetail/Btn_Close",
				"Part_ResearchBackground/ResearchBackgroundDetail/ScrollView:UIScrollView,UIPanel", "Part_ResearchBackground/ResearchBackgroundDetail/ScrollView/Table:UITable",
				"Part_ResearchBackground/ResearchBackgroundDetail/ResearchBackground_Item:UITable", "Part_ResearchBackground/ResearchBackgroundDetail/ResearchBackground_Item/Label_Content:UILabel",
				"Part_ResearchBackground/ResearchBackgroundDetail/ResearchBackground_Item/Texture:UITexture") },
			{ "UIL_Dictionary_ItemDetailPopup", Layout(":AcUIL_Dictionary_ItemDetailPopup,AcFadeControl", "Sprite_Black Button_Close Btn_ItemDesc Btn_DescClose Btn_Right Btn_Left Btn_Return",
				"Table_Info:UITable", "Table_Info/Texture_CurrentItemItem:UITexture", "Table_Info/Label_CurrentItemName Table_Info/Label_CurrentItemMastery Table_Info/Label_Bullet Table_Info/Label_PropertiesTitle:UILabel",
				Enumerable.Range(0, 4).SelectMany(i => new[] { "Table_Info/Properties/Prop_" + i + ":Item_PropertyItem", "Table_Info/Properties/Prop_" + i + "/Label_Name Table_Info/Properties/Prop_" + i + "/Label_Value:UILabel",
					"Table_Info/Properties/Prop_" + i + ".prop_nameLabel=Table_Info/Properties/Prop_" + i + "/Label_Name", "Table_Info/Properties/Prop_" + i + ".valueLabel=Table_Info/Properties/Prop_" + i + "/Label_Value" }).ToArray(),
				"Table_Info/Properties:Item_Properties", "Table_Info/Properties.items=" + string.Join(" ", Enumerable.Range(0, 4).Select(i => "Table_Info/Properties/Prop_" + i)),
				"ItemDesc/Label_CurrentItemDesc:UILabel", "ItemSkill/Sprite_Sklill:UISprite", "ItemSkill/Label_SkillTitle ItemSkill/Label_SkillName:UILabel", "ItemSkill/ScrollView_Skill:UIScrollView,UIPanel",
				"ItemSkill/ScrollView_Skill/Label_SkillDesc Label_FindDescTitle Label_FindDescDetail Label_HighRank Label_NoHighRank Label_NoMake:UILabel",
				"ScrollView_HighRank:AcUIScrollView,UIPanel", "ScrollView_HighRank/Grid:UIGrid", "EquipmentItem:AcUIButton", "EquipmentItem/Label_EquipmentItemName EquipmentItem/Label_EquipmentItemDesc:UILabel",
				"EquipmentItem/Texture_EquipmentItemIcon:UITexture", "TreeUI/LineTop TreeUI/LineLeft TreeUI/LineRight",
				new[] { "Top_ItemSet", "Middle_ItemSet_1", "Middle_ItemSet_2", "Bottom_ItemSet_1", "Bottom_ItemSet_2", "Bottom_ItemSet_3", "Bottom_ItemSet_4" }.SelectMany(t => new[] { "TreeUI/" + t + ":AcUIButton",
					"TreeUI/" + t + "/Label_MakeTreeName TreeUI/" + t + "/Label_MakeTreePoint TreeUI/" + t + "/Label_MakeCount:UILabel", "TreeUI/" + t + "/Texture_MakeTreeIcon:UITexture", "TreeUI/" + t + "/More" }).ToArray()) },
			{ "UIL_Dictionary_AreaDetailPopup", new[] { ":AcUIL_Dictionary_AreaDetailPopup,AcFadeControl", "Sprite_Black Button_Close Button_Left Button_Right", "Label_Title:UILabel", "Texture_Background:UITexture",
				"Button_Search/Sprite_OnIcon Button_Search/Sprite_OffIcon Button_Day/Sprite_OnIcon Button_Day/Sprite_OffIcon", "ItemView/ScrollView:UIScrollView,UIPanel", "ItemView/ScrollView/Table:UITable",
				"ItemView/CategoryItem/Label_CategoryItemTitle:UILabel", "ItemView/CategoryItem/Table_Category:UITable", "ItemView/CategoryItem/Table_Category/Item:AcUIButton",
				"ItemView/CategoryItem/Table_Category/Item/Label_Name ItemView/CategoryItem/Table_Category/Item/Label_Desc:UILabel", "ItemView/CategoryItem/Table_Category/Item/Texture_Item:UITexture" } },
			{ "UIL_Dictionary_WildAnimalsDetailPopup", Layout(":AcUIL_Dictionary_WildAnimalsPopup,AcFadeControl", "Sprite_Black Button_Close Button_Left Button_Right",
				"Label_Name Label_Health Label_Offence Label_Defence Label_MobContents Label_AreaDesc Label_Area Label_Item Tab_Classic/Label Tab_Team/Label:UILabel", "Tab_Classic/Selected Tab_Team/Selected",
				"Texture_Mob:UITexture", "ScrollView_Item:AcUIScrollView,UIPanel", "ScrollView_Item/Grid:UIGrid", "Seoul", "Lumia/1 Lumia/14 Lumia/24 Lumia/26:UISprite",
				"WildAnimalsItem:AcUIButton", "WildAnimalsItem/Texture_Icon:UITexture", "WildAnimalsItem/Spr_RandomIcon:UISprite", "WildAnimalsItem/Label_Figure:UILabel") },
			{ "UIL_Collection", Layout(":AcUIL_Collection,AcFadeControl,AcNotchAnchor", "Grid_Tab:UIGrid", TabButtons("Grid_Tab/BTN_", "All", "Period", "Item", "Lantern", "VoicePack", "Bgm", "Emoticon", "SpecialEffect"),
				"Label_NoData:UILabel", "ScrollView:AcUIScrollView,UIPanel", "ScrollView/Grid:UIGrid", "DragScrollView:UIDragScrollView", "ItemInfo:AcUIL_CollectionItemInfoView",
				"ItemInfo/Label_Type ItemInfo/Label_Name ItemInfo/Label_Amount ItemInfo/Label_Desc:UILabel", "ItemInfo/Sprite_Icon:UISprite", "ItemInfo/Texture_Icon:UITexture",
				"ItemInfo/ButtonTable:UITable", "ItemInfo/ButtonTable/Button_Sale ItemInfo/ButtonTable/Button_Interaction:AcUIButton", "ItemInfo/ButtonTable/Button_Sale/Label ItemInfo/ButtonTable/Button_Interaction/Label:UILabel") },
			{ "UIL_CollectionItem", new[] { ":AcUIL_CollectionItem", "Sprite_Item Sprite_TypeIcon:UISprite", "Texture_Item:UITexture", "Label_Desc:UILabel", "Selected" } },
			{ "UIG_MessageBox_Input_Purchase", new[] { ":AcUIG_MessageBox_Input_Purchase", "Label_Title Label_Message Button_OK/Label Button_Cancel/Label Button_OK/Label_Price:UILabel",
				"Button_OK/Sprite_Icon:UISprite", "Input:UIInput", "Input/Label:UILabel", "Input.label=Input/Label" } },
			{ "UIL_CharacterDetail_Recover_Ani_Popup", new[] { ":AcUIL_CharacterDetail_Recover_Ani_Popup,AcFadeControl", "Button_Skip",
				"Sprite_BloodVessel_Arm Sprite_DeadBlood_Arm:UISprite,AcFadeControl", "Syringe:AcFadeControl", "Syringe/RegenerationSyringe/Sprite_Push:UISprite" } },
		};
	}
}
