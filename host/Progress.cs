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
			"Slider_Progress:UISlider", "Btn_Receive:AcUIButton,BoxCollider2D", "Clear Sprite_RedDot",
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
			{ "UIL_Quest", new[] { ":AcUIL_Quest,AcFadeControl,AcNotchAnchor", "Title Btn_AllClear",
				"Btn_TabDaily/RedDot Btn_TabWeekly/RedDot Btn_TabGrowth/RedDot Btn_TabAglaia/RedDot",
				"Part_Daily:AcUIL_QuestPart_Daily", "Part_Daily/ScrollView:AcUIScrollView,UIPanel", "Part_Daily/ScrollView/Grid:UIGrid",
				"Part_Weekly:AcUIL_QuestPart_Weekly", "Part_Weekly/Award", "Part_Weekly/Award/Award_1 Part_Weekly/Award/Award_2 Part_Weekly/Award/Award_3:AcUIL_QuestWeekly_Award_Item",
				"Part_Weekly/Award/Award_1/Btn_Receive Part_Weekly/Award/Award_2/Btn_Receive Part_Weekly/Award/Award_3/Btn_Receive Part_Weekly/Award/Award_1/Sprite_Clear Part_Weekly/Award/Award_2/Sprite_Clear Part_Weekly/Award/Award_3/Sprite_Clear",
				"Part_Weekly/Award/Award_1/Label Part_Weekly/Award/Award_2/Label Part_Weekly/Award/Award_3/Label:UILabel",
				"Part_Weekly/Slider_Progress:UISlider", "Part_Weekly/Slider_Progress/Sprite_Foreground:UISprite",
				"Part_Weekly/ScrollView:AcUIScrollView,UIPanel", "Part_Weekly/ScrollView/Grid:UIGrid",
				"Part_Growth:AcUIL_QuestPart_Growth", "Part_Growth/Home/Label:UILabel", "Part_Growth/Home/ScrollView:AcUIScrollView,UIPanel", "Part_Growth/Home/ScrollView/Table:UITable" }
				.Concat(Enumerable.Range(1, 6).SelectMany(i => GrowthItem("Part_Growth/Home/ScrollView/Table/Item_" + i)))
				.Concat(GrowthItem("Part_Growth/Detail/Item")).Concat(new[] {
				"Part_Growth/Detail/Label_Help Part_Growth/Detail/Label_Title:UILabel", "Part_Growth/Detail/ScrollView:AcUIScrollView,UIPanel", "Part_Growth/Detail/ScrollView/Grid:UIGrid",
				Under("Part_Growth/Detail/", "Btn_Help", "Btn_Close", "Btn_Prev", "Btn_Next"),
				"Part_Aglaia:AcUIL_QuestPart_Aglaia", "Part_Aglaia/Info!", "Part_Aglaia/Info/Btn_ApassInfo/Sprite_Condition Part_Aglaia/Info/Btn_ApassInfo/Slider_Progress/Sprite_Foreground:UISprite",
				Under("Part_Aglaia/Info/Btn_ApassInfo/", "Sprite_Condition/Label_Lv", "Label_Desc", "Label_Progress") + ":UILabel", "Part_Aglaia/Info/Btn_ApassInfo/Slider_Progress:UISlider",
				"Part_Aglaia/Info/Texture_EPCard:UITexture", "Part_Aglaia/Info/Texture_EPCard/Label_Title Part_Aglaia/Info/Texture_EPCard/Label_Time/Label_Time:UILabel",
				"Part_Aglaia/Info/Texture_EPCard/Label_Time:AcUIL_ExpiredTimeLabel", "Part_Aglaia/Info/ScrollView:AcUIScrollView,UIPanel", "Part_Aglaia/Info/ScrollView/Grid:UIGrid",
				"Part_Aglaia/NoData/Label_NoData Part_Aglaia/NoData/Button_NoData/Label:UILabel" }).ToArray() },
			{ "UIL_Quest_Item", new[] { ":AcUIL_Quest_Item", "Sprite_Event", "Label_Desc:UILabel" }.Concat(QuestItem).ToArray() },
			{ "UIL_Quest_Aglaia_Item", new[] { ":AcUIL_QuestAglaia_Item", "Label_Rank Label_Difficulty:UILabel" }.Concat(QuestItem)
				.Concat(Enumerable.Range(1, 5).Select(i => "Anchor_Difficulty/Difficulty_" + i + "/Sprite_Difficulty")).Concat(new[] { "Anchor_Difficulty/Btn_Refresh:AcUIButton,BoxCollider2D" }).ToArray() },
			{ "UIL_Quest_Help_Popup", new[] { ":AcUIL_Quest_Help_Popup,AcFadeControl", "Label_Title Label_Desc:UILabel", "Button_Close" } },
			{ "UIL_AglaiaPass_Archives", new[] { ":AcUIL_AglaiaPassArchive,AcFadeControl,AcNotchAnchor", "Texture_Bg:UITexture", "Label_Title:UILabel",
				"ScrollView:AcUIScrollView,UIPanel", "ScrollView/Grid:UIGrid" } },
			{ "UIL_AglaiaPass_Archive_Item", new[] { ":UITexture,AcUIButton,AcUIL_AglaiaPassArchiveItem,BoxCollider2D", "Sprite_Selected", "Label_Title:UILabel",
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
			{ "UIL_Tournament", new[] { ":AcUIL_Tournament,AcFadeControl,AcNotchAnchor", "Label_Time:UILabel", "Btn_StartMatching", "Btn_Rank Btn_Shop",
				"Part_Preliminary:AcUIL_TournamentPart_Preliminary" }
				.Concat(Enumerable.Range(1, 5).SelectMany(i => new[] { "Part_Preliminary/FirstRound/League_" + i + ":AcUIL_Tournament_League_Item",
					Under("Part_Preliminary/FirstRound/League_" + i + "/", "Label_Participant", "Label_Reward") + ":UILabel", Under("Part_Preliminary/FirstRound/League_" + i + "/", "Lock", "End") }))
				.Concat(new[] { "Part_Final:AcUIL_TournamentPart_Final", Under("Part_Final/", "Title", "UserLabel", "Participant", "Participant_Number", "PrizeMoney", "PrizeMoney_Number", "Start/Label") + ":UILabel",
				Under("Part_Final/", "InfoBT", "Arrow_L", "Arrow_R"), "Part_Final/ScrollView_History:AcUIScrollView,UIPanel", "Part_Final/ScrollView_History/Grid:UIGrid,AcUI_CenterOnChild",
				"UIL_GameReadySetting:AcUIL_GameReadySetting", "UIL_GameReadySetting/Title/Label_Title:UILabel", Under("UIL_GameReadySetting/Title/", "Btn_Tip", "Btn_Close") }
				.Concat(new[] { "Perk", "Potential", "Booster", "SupplyBox" }.SelectMany(part => new[] {
					"UIL_GameReadySetting/MatchingSetting/" + part + ":AcUIL_GameReady_" + part, "UIL_GameReadySetting/MatchingSetting/" + part + "/Label_Name:UILabel" }))
				.Concat(new[] { "UIL_GameReadySetting/MatchingSetting/Perk/Sprite_Icon UIL_GameReadySetting/MatchingSetting/Potential/Sprite_Icon:UISprite",
				"UIL_GameReadySetting/MatchingSetting/Booster/ScrollView UIL_GameReadySetting/MatchingSetting/SupplyBox/ScrollView:AcUIScrollView,UIPanel",
				"UIL_GameReadySetting/MatchingSetting/Booster/ScrollView/Grid UIL_GameReadySetting/MatchingSetting/SupplyBox/ScrollView/Grid:UIGrid",
				"UIL_GameReadySetting/MatchingSetting/SupplyBox/Btn_Help UIL_GameReadySetting/MatchingSetting/SupplyBox/Btn_Lock UIL_GameReadySetting/MatchingSetting/Perk/Btn_Change" })).ToArray() },
			{ "UIL_Tournament_SelectMode_Popup", new[] { ":AcUIL_Tournament_SelectMode_Popup,AcFadeControl,UIPanel", "Label_Title:UILabel", "Button_Close", "Select/Label:UILabel" }
				.Concat(Enumerable.Range(1, 4).SelectMany(i => new[] { "Mode_" + i + ":AcUIL_Tournament_SelectMode_Item", Under("Mode_" + i + "/", "Label_Title", "Label_Desc") + ":UILabel", "Mode_" + i + "/Sprite_Event" })).ToArray() },
			{ "UIL_Tournament_SecondRound_Item", new[] { ":AcUIL_Tournament_History_Item", "Label_Stage Label_Rank:UILabel", "Btn_Challenge" } },
			{ "UIL_Award", new[] { ":Award_Master,UIPanel,Animator", "Champ_0 Champ_1 Champ_2:UITexture,Award_Character", "Vote_0 Vote_1 Vote_2:UILabel", ".voteLabels=Vote_0 Vote_1 Vote_2",
				"Btn_Close:UIButton", "Btn_Close.onClick=#close" } },
			{ "UIL_SDRoom", new[] { ":AcUIL_SDRoom,AcFadeControl,AcNotchAnchor", "Room:UITexture,BoxCollider2D,AcUIButton", "BTN_Back", "Anchor_L Anchor_R", "Anchor_R/Btn_Reverse!:AcUIButton,BoxCollider2D",
				"NaviBar/Avatar NaviBar/Furniture NaviBar/Screenshot", "NaviBar/RoomComboBox:AcUIL_SimpleComboBox", "NaviBar/RoomComboBox/Button_DropDown/Label_DropDown:UILabel",
				"NaviBar/RoomComboBox/UIL_DropDown_View:AcUIL_DropDown_Panel", "NaviBar/RoomComboBox/UIL_DropDown_View/Grid:UIGrid",
				"Anchor_L/SDRoomItemViwer!:AcUIL_ResearchRoomItemViewer", "Anchor_L/SDRoomItemViwer/ScrollView:AcUIScrollView,UIPanel", "Anchor_L/SDRoomItemViwer/ScrollView/Grid:UIGrid",
				"Anchor_L/SDRoomItemViwer/Btn_Close", "Furniture_Backward Furniture_Forward", ".p_backwardFurniture=Furniture_Backward", ".p_forwardFurniture=Furniture_Forward",
				"SDCharacterManager:SDCharacterManager,SDCharacterConfig,SDTalkManager", "SDCharacterManager/Prefabs!/SD_Character<SD_Character", "SDCharacterManager.sd_prefab=SDCharacterManager/Prefabs/SD_Character" } },
			{ "SD_Character", new[] { "Character:Animator,BoxCollider2D,SDCharacterAnimation,SDTalk,SDCharacter", "MessageBox:SDMessageBox",
				"MessageBox/Left MessageBox/Right:UITexture", "MessageBox/Left/Label MessageBox/Right/Label:UILabel", "MessageBox/Left/Anim MessageBox/Right/Anim:Animator",
				"MessageBox.left=MessageBox/Left", "MessageBox.right=MessageBox/Right", "MessageBox.left_label=MessageBox/Left/Label", "MessageBox.right_label=MessageBox/Right/Label",
				"MessageBox.left_anim=MessageBox/Left/Anim", "MessageBox.right_anim=MessageBox/Right/Anim" } },
			{ "UIL_SDRoomPopup", new[] { ":AcUIL_SDRoomPopup,AcFadeControl,UIPanel", "Label_Message Label_TitleMessage:UILabel", "MessagePivot:UITable", "Button:UIGrid",
				"Button/BTN_OK/Label Button/BTN_Cancel/Label:UILabel", "BTN_Close BlackBG" } },
			{ "UIL_SDRoom_Simple_Purchase_Popup", new[] { ":AcUIL_SDRoomSimplePurchasePopup,AcFadeControl,UIPanel", "OnlyMessage/Label_Message:UILabel", "Button_Purchase/Table:UITable",
				"Button_Purchase/Table/Sprite_Icon:UISprite", "Button_Purchase/Table/Label:UILabel", "BTN_Close" } },
			{ "UIL_NoticePopup", new[] { ":AcUIL_NoticePopup,AcFadeControl,UIPanel", "Texture_Notice:UITexture", "Label_Page:UILabel", "NoData", "Btn_Prev Btn_Next Button_Close",
				"NoticeTextureLoader:AcNoticeTextureLoader" } },
			{ "UIL_EventPopup", new[] { ":AcUIL_EventPopup,AcFadeControl,UIPanel", "ScrollView:AcUIScrollView,UIPanel", "ScrollView/Grid:UIGrid", "Button_Close" } },
			{ "UIL_EventBanner_Popup", new[] { ":AcUIL_Lobby_EventBannerPopup,AcFadeControl,UIPanel", "Texture_Banner:UITexture", "Button_Close" } },
			{ "UIL_MailBox", new[] { ":AcUIL_MailBox,AcFadeControl,AcNotchAnchor", "ScrollView:UIScrollView,UIPanel", "ScrollView/Grid:UIGrid", "NoData",
				"Item/Label_Title Item/Label_Goods:UILabel", "Item/Sprite_New", "Item/Btn_Read Item/Btn_Receive Item/Btn_Delete", "Detail/Label_Title Detail/Label_Message:UILabel" } },
			{ "UIL_MailBox_RewardPopup", new[] { ":AcUIL_MailBoxRewardPopup,AcFadeControl,UIPanel", "Sprite_Icon:UISprite", "Label_Name Label_Count:UILabel", "Button_Close" } },
			{ "TutorialUI_CombatTrainingGuide", new[] { ":UIPanel,AcTutorialUI_CombatTrainingGuide", "StepObject" } },
			{ "TutorialUI_Research", new[] { ":UIPanel,AcTutorialUI_Research", "StepObject", "Sprite_Mark:UISprite",
				"PurchasePopup/Label_Message PurchasePopup/Button_Purchase/Label_Button MessageBoxPopup/Label_Message MessageBoxPopup/BTN_OK/Label:UILabel" } },
			{ "TutorialUI_TouchBackBG", new[] { ":AcTutorialUI_TouchBackBG", "TopRigth:UIAnchor,UIPanel", "BTN_TouchBG:UISprite", "TopRigth/BTN_Skip" } },
			{ "TutorialUI_GuideArrow", new[] { ":UISprite" } },
			{ "TutorialUI_Dialogue", new[] { ":AcTutorialUI_Dialogue,UIPanel", "Label_Name Label_Text:UILabel", "Label_Text:TypewriterEffect", "Tex:UITexture", "Spr_SelectMiddle:UISprite" } },
		};
	}
}
