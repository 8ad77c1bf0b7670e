using System.Collections.Generic;
using System.Linq;

namespace Host
{
	// The prefabs of the player's progress: quests, the Aglaia pass and its story, tournaments, the avatar room, the
	// mail box, the notice and event popups, the vote awards and the lobby's guided tutorials.
	public static partial class Scenes
	{
		// Several paths under one parent, space-separated, for a layout line.
		static string Under(string parent, params string[] names)
		{
			return string.Join(" ", names.Select(n => parent + n));
		}

		// A quest row as the quest items show it.
		static readonly string[] QuestItem =
		{
			"Sprite_Item Sprite_Tag Slider_Progress/Sprite_Foreground:UISprite", "Label_Count Label_Quest Label_Progress Btn_Receive/Label:UILabel",
			"Slider_Progress:UISlider", "Btn_Receive:AcUIButton", "Clear Sprite_RedDot",
		};

		// A league row of the growth quests.
		static string[] GrowthItem(string at)
		{
			return new[] { at + ":AcUIL_QuestGrowth_Item", Under(at + "/", "Sprite_Rank", "Slider_Progress/Sprite_Foreground") + ":UISprite",
				Under(at + "/", "Label_Rank", "Label_Progress") + ":UILabel", at + "/Slider_Progress:UISlider", Under(at + "/", "Sprite_Clear", "Sprite_RedDot") };
		}

		// A pass reward: its icon, amount and whether it is reached, received or paid.
		static string[] PassReward(string at, string type)
		{
			return new[] { at + ":" + type, at + "/Sprite_Icon:UISprite", at + "/Texture_Icon:UITexture", at + "/Label_Amount:UILabel", Under(at + "/", "Lock", "Received", "Paid") };
		}

		// The Aglaia story scene: the story engine brings its own camera and UI.
		static readonly string[] AglaiaStory = { "Main Camera:Camera" };

		// The Aglaia pass's story scripts the bundles hold (their text is the game's Resources).
		static readonly string[] AglaiaStoryAssets = { "E01S05.nani", "E02S05.nani" };

		static readonly Dictionary<string, string[]> ProgressPrefabs = new Dictionary<string, string[]>
		{
			{ "UIL_Quest", new[] { ":AcUIL_Quest,AcFadeControl,AcNotchAnchor", "Title",
				"Btn_TabDaily/RedDot Btn_TabWeekly/RedDot Btn_TabGrowth/RedDot Btn_TabAglaia/RedDot",
				"Part_Daily:AcUIL_QuestPart_Daily", "Part_Daily/ScrollView:AcUIScrollView,UIPanel", "Part_Daily/ScrollView/Grid:UIGrid",
				"Part_Weekly:AcUIL_QuestPart_Weekly", "Part_Weekly/Award", "Part_Weekly/Slider_Progress:UISlider", "Part_Weekly/Slider_Progress/Sprite_Foreground:UISprite",
				"Part_Weekly/ScrollView:AcUIScrollView,UIPanel", "Part_Weekly/ScrollView/Grid:UIGrid",
				"Part_Growth:AcUIL_QuestPart_Growth", "Part_Growth/Home/Label:UILabel", "Part_Growth/Home/ScrollView:AcUIScrollView,UIPanel", "Part_Growth/Home/ScrollView/Table:UITable" }
				.Concat(Enumerable.Range(1, 6).SelectMany(i => GrowthItem("Part_Growth/Home/ScrollView/Table/Item_" + i)))
				.Concat(GrowthItem("Part_Growth/Detail/Item")).Concat(new[] {
				"Part_Growth/Detail/Label_Help Part_Growth/Detail/Label_Title:UILabel", "Part_Growth/Detail/ScrollView:AcUIScrollView,UIPanel", "Part_Growth/Detail/ScrollView/Grid:UIGrid",
				Under("Part_Growth/Detail/", "Btn_Help", "Btn_Close", "Btn_Prev", "Btn_Next"),
				"Part_Aglaia:AcUIL_QuestPart_Aglaia", "Part_Aglaia/Info/Btn_ApassInfo/Sprite_Condition Part_Aglaia/Info/Btn_ApassInfo/Slider_Progress/Sprite_Foreground:UISprite",
				Under("Part_Aglaia/Info/Btn_ApassInfo/", "Sprite_Condition/Label_Lv", "Label_Desc", "Label_Progress") + ":UILabel", "Part_Aglaia/Info/Btn_ApassInfo/Slider_Progress:UISlider",
				"Part_Aglaia/Info/Texture_EPCard:UITexture", "Part_Aglaia/Info/Texture_EPCard/Label_Title Part_Aglaia/Info/Texture_EPCard/Label_Time/Label_Time:UILabel",
				"Part_Aglaia/Info/Texture_EPCard/Label_Time:AcUIL_ExpiredTimeLabel", "Part_Aglaia/Info/ScrollView:AcUIScrollView,UIPanel", "Part_Aglaia/Info/ScrollView/Grid:UIGrid",
				"Part_Aglaia/NoData/Label_NoData Part_Aglaia/NoData/Button_NoData/Label:UILabel" }).ToArray() },
			{ "UIL_Quest_Item", new[] { ":AcUIL_Quest_Item", "Sprite_Event", "Label_Desc:UILabel" }.Concat(QuestItem).ToArray() },
			{ "UIL_Quest_Aglaia_Item", new[] { ":AcUIL_QuestAglaia_Item", "Label_Rank Label_Difficulty:UILabel" }.Concat(QuestItem)
				.Concat(Enumerable.Range(1, 5).Select(i => "Anchor_Difficulty/Difficulty_" + i + "/Sprite_Difficulty")).Concat(new[] { "Anchor_Difficulty/Btn_Refresh:AcUIButton" }).ToArray() },
			{ "UIL_Quest_Help_Popup", new[] { ":AcUIL_Quest_Help_Popup,AcFadeControl", "Label_Title:UILabel", "Button_Close" } },
			{ "UIL_AglaiaPass_Archives", new[] { ":AcUIL_AglaiaPassArchive,AcFadeControl,AcNotchAnchor", "Texture_Bg:UITexture", "Label_Title:UILabel",
				"ScrollView:AcUIScrollView,UIPanel", "ScrollView/Grid:UIGrid" } },
			{ "UIL_AglaiaPass_Archive_Item", new[] { ":UITexture,AcUIButton,AcUIL_AglaiaPassArchiveItem", "Sprite_Selected", "Label_Title:UILabel",
				Under("Condition/", "Sprite_Bg_Clear", "Sprite_Clear", "Sprite_Bg_Expiration", "Sprite_Expiration"), "Condition/Label_Time:UILabel,AcUIL_ExpiredTimeLabel" } },
			{ "UIL_AglaiaPass_Popup", new[] { ":AcUIL_AglaiaPassArchivePopup,AcFadeControl,UIPanel", "Texture_Skin:UITexture", "Label_Title Label_Desc Label_Info Label_Name Button_Action/Label:UILabel", "Button_Close" } },
			{ "UIL_AglaiaPass", new[] { ":AcUIL_AglaiaPassDetail,AcFadeControl,AcNotchAnchor", "Compensation:AcUIL_AglaiaPassCompensation",
				"Compensation/Panel_Level:Animator", "Compensation/Panel_Level/Label_CurrentLv Compensation/Panel_Level/Label_NextLv Compensation/Special/Label_Lv:UILabel" }
				.Concat(PassReward("Compensation/Special/Btn_FreeItem", "AcUIL_AglaiaPassReward")).Concat(PassReward("Compensation/Special/Btn_BSItem", "AcUIL_AglaiaPassPaidReward")).Concat(new[] {
				"Compensation/ApassInfo/Sprite_Condition:UISprite", "Compensation/ApassInfo/Label_Time:UILabel,AcUIL_ExpiredTimeLabel", "Compensation/ApassInfo/Label_Desc:UILabel",
				"Compensation/ApassInfo/Slider_Progress:UISlider", Under("Compensation/ApassInfo/", "Bg_01", "Bg_02", "UIL_AglaiaPass_StepUpEffect"),
				Under("Compensation/", "ApassInfo/Btn_Point/Label", "ApassInfo/Btn_ReceiveAll/Label", "Button_BS/Label", "Sprite_FreeBg/Label", "Sprite_BSBg/Label") + ":UILabel",
				"Compensation/ScrollView:AcUIScrollView,UIPanel", "Compensation/ScrollView.movement=Horizontal", "Compensation/ScrollView/WrapContent:UIGrid,AcUIWrapContent",
				"Compensation/ScrollView/WrapContent.maxPerLine=1", "Compensation/ScrollView/WrapContent.itemSize=200" }).ToArray() },
			{ "UIL_AglaiaPass_Item", new[] { ":AcUIL_AglaiaPassItem", "Label_Step:UILabel", "Sprite_Selected" }
				.Concat(PassReward("Btn_FreeItem", "AcUIL_AglaiaPassReward")).Concat(PassReward("Btn_BSItem", "AcUIL_AglaiaPassPaidReward")).ToArray() },
			{ "UIL_AglaiaPass_Item_Popup", new[] { ":AcUIL_AglaiaPassItemReviewPopup,AcFadeControl,UIPanel", "Button_Close" } },
			{ "UIL_AglaiaPass_LevelPurchase", new[] { ":AcUIL_AglaiaPassPaidPopup,AcFadeControl,UIPanel", "Label_Level Label_Count Label_Price:UILabel", "Btn_Minus Btn_Plus Btn_Purchase Button_Close" } },
			{ "UIL_AglaiaPass_BSPassPurchase", new[] { ":AcUIL_AglaiaPassBSPassPopup,AcFadeControl,UIPanel", "Btn_Close" }
				.Concat(new[] { "BSPass", "BSPass%2B" }.SelectMany(pass => new[] {
					Under(pass + "/", "Label_BSPass", "Label_Shadow", "Label_Desc_01", "Label_Desc_02", "Label_Desc_03") + ":UILabel", pass + "/Btn_Purchase",
					Under(pass + "/", "Goods/GoodsItem", "Assets/AssetItem") + ":AcUIL_AglaiaPassRewardItem",
					Under(pass + "/", "Goods/GoodsItem/Sprite_Icon", "Assets/AssetItem/Sprite_Icon") + ":UISprite", Under(pass + "/", "Goods/GoodsItem/Texture_Icon", "Assets/AssetItem/Texture_Icon") + ":UITexture",
					Under(pass + "/", "Goods/GoodsItem/Label_Amount", "Assets/AssetItem/Label_Amount") + ":UILabel" })).ToArray() },
			{ "UIL_AglaiaPass_Story_Popup", new[] { ":AcUIL_AglaiaPassStoryPopup,AcFadeControl,UIPanel", "Label_Title Label_SubTitle Label_Desc:UILabel", "Button_Close" } },
			{ "UIL_AglaiaPass_Story", new[] { ":AcUIL_AglaiaPassStoryArchivePopup,AcFadeControl,UIPanel", "Button_Close" } },
			{ "UIL_NoticePopup", new[] { ":AcUIL_NoticePopup,AcFadeControl,UIPanel", "Texture_Notice:UITexture", "Label_Page:UILabel", "NoData", "Btn_Prev Btn_Next Button_Close",
				"NoticeTextureLoader:AcNoticeTextureLoader" } },
			{ "UIL_EventPopup", new[] { ":AcUIL_EventPopup,AcFadeControl,UIPanel", "ScrollView:AcUIScrollView,UIPanel", "ScrollView/Grid:UIGrid", "Button_Close" } },
			{ "UIL_EventBanner_Popup", new[] { ":AcUIL_Lobby_EventBannerPopup,AcFadeControl,UIPanel", "Button_Close" } },
			{ "UIL_MailBox", new[] { ":AcUIL_MailBox,AcFadeControl,AcNotchAnchor", "ScrollView:UIScrollView,UIPanel", "ScrollView/Grid:UIGrid", "NoData",
				"Item/Label_Title Item/Label_Goods:UILabel", "Item/Sprite_New", "Item/Btn_Read Item/Btn_Receive Item/Btn_Delete", "Detail/Label_Title Detail/Label_Message:UILabel" } },
			{ "UIL_MailBox_RewardPopup", new[] { ":AcUIL_MailBoxRewardPopup,AcFadeControl,UIPanel", "Sprite_Icon:UISprite", "Label_Name Label_Count:UILabel", "Button_Close" } },
			{ "TutorialUI_CombatTrainingGuide", new[] { ":UIPanel,AcTutorialUI_CombatTrainingGuide", "StepObject" } },
			{ "TutorialUI_Research", new[] { ":UIPanel,AcTutorialUI_Research", "StepObject" } },
			{ "TutorialUI_TouchBackBG", new[] { ":AcTutorialUI_TouchBackBG", "TopRigth:UIAnchor,UIPanel", "BTN_TouchBG:UISprite", "TopRigth/BTN_Skip" } },
			{ "TutorialUI_GuideArrow", new[] { ":UISprite" } },
			{ "TutorialUI_Dialogue", new[] { ":AcTutorialUI_Dialogue,UIPanel", "Label_Name Label_Text:UILabel", "Label_Text:TypewriterEffect", "Tex:UITexture", "Spr_SelectMiddle:UISprite" } },
		};
	}
}
