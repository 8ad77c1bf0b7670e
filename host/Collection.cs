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

		static string[] Lines(params object[] parts)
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
			{ "UIL_CharacterDetail", Lines(":AcUIL_CharacterDetail,AcFadeControl,AcNotchAnchor", "Button_Boast",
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
			{ "UIL_CharacterDetail_Recover_Ani_Popup", new[] { ":AcUIL_CharacterDetail_Recover_Ani_Popup,AcFadeControl", "Button_Skip",
				"Sprite_BloodVessel_Arm Sprite_DeadBlood_Arm:UISprite,AcFadeControl", "Syringe:AcFadeControl", "Syringe/RegenerationSyringe/Sprite_Push:UISprite" } },
		};
	}
}
