/*
 * Describes the settings popup and its small popups, the operator and ban popups, the training
 * room and the lobby's broadcast panels as data: a table from each prefab name to a flat array of
 * text lines. Each line names one or more paths under the prefab, then after ':' the components on
 * them, or after '.' a field and the value it gets. Recurring widgets (combo boxes, toggles,
 * inputs, labelled buttons, room lists) come from helpers that return lines for a given path.
 * Lines then concatenates those pieces with the hand-written arrays into one entry. Some lines
 * refer to another entry by name after '<', as the room list rows do with BroadcastLiveItem.
 */
using System.Collections.Generic;
using System.Linq;

namespace Host
{
	// The prefabs of the account's screens: settings and the popups they open (buttons, terms, code input), the
	// operator's tools, the ban list, the guide, the training room and the broadcast rooms.
	public static partial class Scenes
	{
		/// <summary>
		/// Each entry is either a plain array or Lines over several arrays, and every helper call
		/// runs while this initializer runs. Paths separated by spaces share the text after one
		/// colon. So the admin popup's string.Join over its sixteen button names yields a single
		/// line ending in ':UILabel', and the training room's four modes give eight label paths in
		/// one line. In BroadcastReadyView the ranges add four Deco_Open_i/Deco_Close_i pairs and
		/// ten Reward/Gem_i blocks of six lines (three written, three from Input). They also add
		/// four ArchComboBox groups, each followed by '.boxNumber=' 0 to 3 in the order Mode,
		/// Reward, Observer, Private.
		/// </summary>
		static readonly Dictionary<string, string[]> SettingsPrefabs = new Dictionary<string, string[]>
		{
			{ "UIL_SettingPopup", Lines(new[] { ":AcUIL_SettingPopup,AcFadeControl", "Sprite_Black Button_Close", "Label_SettingTitle:UILabel",
				"Btn_Basic/Label Btn_Basic/Selected/Label_SelectTitle Btn_Game/Label Btn_Game/Selected/Label_SelectTitle Btn_Steam/Label Btn_Steam/Selected/Label_SelectTitle:UILabel",
				"Setting_Basic:AcUIL_Setting_Basic", "Setting_Basic/Slider_BGM Setting_Basic/Slider_FX Setting_Basic/Slider_Notch Setting_Basic/Slider_LobbyBlur:UISlider",
				"Setting_Basic/Label_Language Setting_Basic/Label_Voice Setting_Basic/Label_BGM Setting_Basic/Label_Fx Setting_Basic/Label_Notch Setting_Basic/Label_Social Setting_Basic/Label_TitleDevice Setting_Basic/Label_LobbyBlur:UILabel",
				Labeled("Setting_Basic", "Btn_LogOut", "Btn_terms", "Btn_Coupon", "Btn_Restore", "Btn_Community", "Btn_SendOtherDevice", "Btn_GetOtherDevice", "Btn_Help"),
				"Setting_Basic/Btn_Help/Sprite_newIcon Setting_Basic/NotchBar",
				"Setting_Game!:AcUIL_Setting_Game", "Setting_Game/Label_Speech:UILabel", "Setting_Game/Btn_WatchWord Setting_Game/Btn_LastWord",
				"Setting_Game/Input_WatchWord Setting_Game/Input_LastWord:UIInput", "Setting_Game/Input_WatchWord/Label Setting_Game/Input_LastWord/Label:UILabel",
				"Setting_Game/Input_WatchWord.label=Setting_Game/Input_WatchWord/Label", "Setting_Game/Input_LastWord.label=Setting_Game/Input_LastWord/Label",
				"Setting_Steam!:AcUIL_Setting_Steam", "Setting_Steam/Label_Aspect Setting_Steam/Label_KeySetting:UILabel",
				Labeled("Setting_Steam", "Btn_Cache", "Btn_Reset", "Btn_Apply", "Btn_GameRating"), "Setting_Steam/Btn_OverlayInfo",
				"Setting_Steam/ScrollView_Key:UIPanel,UIScrollView", "Setting_Steam/ScrollView_Key/Grid_Key:UIGrid", "Setting_Steam/CatagoryItem/Label_Title:UILabel",
				"Setting_Steam/SettingItem/Label_Key Setting_Steam/SettingItem/Label_Title Setting_Steam/SettingItem/Sprite_Frame/Label_Contents:UILabel",
				"Setting_Steam/SettingItem/Btn_Edit", "Setting_Steam/SettingItem:AcUIL_Setting_SteamKeyItem" },
				ComboBox("Setting_Basic/ComboBox_Language"), ComboBox("Setting_Basic/ComboBox_Voice"), Toggle("Setting_Basic/Toggle_Push"), Toggle("Setting_Basic/Toggle_InGameNotch"),
				Toggle("Setting_Game/Toggle_Live2d"), Toggle("Setting_Game/Toggle_SkillEffect"), Toggle("Setting_Game/Toggle_MatchingVibration"),
				Toggle("Setting_Game/Toggle_VeteranAlert"), Toggle("Setting_Game/Toggle_InvenTypeAutoChange"), ComboBox("Setting_Steam/ComboBox"), Toggle("Setting_Steam/Toggle_Overlay")) },
			{ "UIL_ButtonPopup", new[] { ":AcUIL_ButtonPopup,AcFadeControl", "Sprite_Black Button_Close", "Grid:UIGrid" } },
			{ "UIL_ButtonPopup_Item", new[] { "Label:UILabel" } },
			{ "UIL_TermAgreePopup", new[] { ":AcUIL_TermAgreePopup,AcFadeControl", "Sprite_Black Button_Close",
				"AccessTerms_1/Label_AccessTerms_Subtitle AccessTerms_1/Label_AccessTerms_Desc AccessTerms_2/Label_AccessTerms_Subtitle AccessTerms_2/Label_AccessTerms_Desc:UILabel" } },
			{ "UIL_CodeInputPopup", new[] { ":AcUIL_CodeInputPopup,AcFadeControl", "Sprite_Black Button_Close", "Label_Title Label_Desc Label_Warning Label_Code Button_OK/Label:UILabel",
				"Input:UIInput", "Input/Label:UILabel", "Input.label=Input/Label" } },
			{ "UIL_AdminPopup", Lines(new[] { ":AcUIL_AdminPopup,AcFadeControl", "Sprite_Black Button_Close",
				string.Join(" ", new[] { "Currency", "ResetCurrency", "Skins", "Characters", "EnterRevival", "EnterDead", "UserInit", "Reconnect", "RemoveUserNumber", "Gacha",
					"HideLeague", "RestTournament", "LeagueFox", "LeagueWolf", "LeagueLion", "LeagueReset" }.Select(b => "Btn_" + b + "/Label")) + ":UILabel" },
				ComboBox("Combo_League"), ComboBox("Combo_Grade")) },
			{ "UIL_BanPopup", new[] { ":AcUIL_BanPopup,AcFadeControl", "Sprite_Black Button_Close", "Table:UITable",
				"Label_Title Table/Mode/Label_ModeTitle Table/Mode/Label_ModeSubTitle Table/Mode/Label_ModeDesc Table/Charater/Label_CharacterTitle Table/Charater/Label_CharacterSubTitle Table/Charater/Label_CharacterDesc:UILabel" } },
			{ "UIL_TrainingRoom", new[] { ":AcUIL_TrainingRoom,AcFadeControl,AcNotchAnchor", "BTN_Back/Label Label_Title Label_SubTitle:UILabel",
				string.Join(" ", new[] { "Tutorial", "Practice", "Single", "Private" }.Select(m => "BTN_Mode" + m + "/Label_Name BTN_Mode" + m + "/Label_Contents")) + ":UILabel" } },
			{ "UIL_MockTest", new[] { ":AcUIL_MockTest,AcFadeControl,AcNotchAnchor" } },
			// The lobby's broadcast rooms (the legacy panels under the lobby camera): live broadcasts and custom ready rooms,
			// and the big popup with the broadcast settings and the ready room view.
			{ "BroadcastPanel", Lines(new[] { ":UIPanel,BroadcastPanel", "Texture_Background:UITexture", "Label_SubViewTitle:UILabel", "Deco_Close Deco_Open",
				"Btn_Setting:UISprite,UIButton", "Btn_Setting/Label:UILabel", "Btn_Refresh:UIButton", "Btn_Setting.onClick=#SettingButton", "Btn_Refresh.onClick=#RefreshButton",
				"Tab/Tab_Live:UISprite", "Tab/Tab_Live/Label:UILabel", "Tab/Tab_Live:ArchBroadcastTabButton", "Tab/Tab_Ready:UISprite", "Tab/Tab_Ready/Label:UILabel", "Tab/Tab_Ready:ArchBroadcastTabButton",
				"Tab/Tab_Live._groupName=Broadcast", "Tab/Tab_Ready._groupName=Broadcast", "Tab/Tab_Live.startSelection=true",
				"SubView/WhatIs!:BroadcastIs", "SubView/WhatIs/Button_Close" },
				ArchComboBox("ComboBox_Language"), RoomList("SubView/Live", "BroadcastLive", "Tab/Tab_Live", "BroadcastLiveItem"),
				RoomList("SubView/Ready!", "BroadcastReady", "Tab/Tab_Ready", "BroadcastReadyRoomItem"),
				new[] { ".tabs=Tab/Tab_Live Tab/Tab_Ready", ".live=SubView/Live", ".ready=SubView/Ready", ".whatIs=SubView/WhatIs", ".backgroundShader=Texture_Background",
					".subViewTitle=Label_SubViewTitle", ".settingButton=Btn_Setting", ".settingButtonLabel=Btn_Setting/Label", ".refreshButton=Btn_Refresh",
					".languageComboBox=ComboBox_Language", ".closeDeco=Deco_Close", ".openDeco=Deco_Open" }) },
			{ "BroadcastLiveItem", new[] { ":BroadcastLiveItem,UIDragScrollView", "Label_Title Label_Streamer Label_Language Label_Platform Time/Label_Time Btn_Watching/Label:UILabel",
				"Sprite_League Sprite_League/Sprite_Count:UISprite", "Table_Tag:UITable", "Table_Tag/CHAT Table_Tag/RANK Table_Tag/FUN", "Btn_Watching:UIButton",
				"Btn_Watching.onClick=#OnClickWatchingButton", ".titleLabel=Label_Title", ".leagueSprite=Sprite_League", ".leagueCountSprite=Sprite_League/Sprite_Count",
				".streamerLabel=Label_Streamer", ".languageLabel=Label_Language", ".platformLabel=Label_Platform", ".itemTimeObj=Time", ".itemTime=Time/Label_Time",
				".tagTable=Table_Tag", ".tagList=Table_Tag/CHAT Table_Tag/RANK Table_Tag/FUN", ".watchingLabel=Btn_Watching/Label", ".dragScrollView=" } },
			{ "BroadcastReadyRoomItem", new[] { ":UISprite,ArchTweenButton,BroadcastReadyRoomItem,UIDragScrollView",
				"Background_Right Background_Left SideBar Line_0 Line_1 Sprite_League Sprite_League/Sprite_Count:UISprite",
				"Reward_On Reward_Off Observer_On Observer_Off Private_On Private_Off:UISprite", "Label_Master Label_Title Label_Mode Label_Personnel:UILabel",
				".rightBackground=Background_Right", ".leftBackground=Background_Left", ".sideBar=SideBar", ".innerLine=Line_0 Line_1", ".masterNameLabel=Label_Master",
				".roomTitleLabel=Label_Title", ".leagueSprite=Sprite_League", ".leagueCountSprite=Sprite_League/Sprite_Count", ".modeLabel=Label_Mode", ".personnelLabel=Label_Personnel",
				".rewardActiveSprite=Reward_On", ".rewardDeactiveSprite=Reward_Off", ".observerActiveSprite=Observer_On", ".observerDeactiveSprite=Observer_Off",
				".privateActiveSprite=Private_On", ".privateDeactiveSprite=Private_Off", ".dragScrollView=" } },
			{ "BigPopupControl", Lines(new[] { ":UIPanel,BigPopupControl", "Default/CloseButton:UIButton", "Default/CloseButton.onClick=#OnClickClose",
				"BroadcastReadyView!<BroadcastReadyView", "MatchingReadyView!:MatchingReadyView", "MatchingReadyView.category=MatchingReadyView", "BroadcastSettingView!:BroadcastSettingView", "BroadcastSettingView.category=BroadcastSettingView", "BroadcastSettingView/Deco_Close BroadcastSettingView/Deco_Open",
				"BroadcastSettingView/Label_TitleCount BroadcastSettingView/Label_PlatformCount:UILabel",
				"BroadcastSettingView/Btn_Regist BroadcastSettingView/Btn_Release:UISprite,ArchTweenButton", "BroadcastSettingView/Btn_Regist/Label BroadcastSettingView/Btn_Release/Label:UILabel",
				"BroadcastSettingView/Btn_Regist.onClick=BroadcastSettingView#OnClickRegistRoomButton", "BroadcastSettingView/Btn_Release.onClick=BroadcastSettingView#OnClickReleseRoomButton",
				"BroadcastSettingView/Toggle_CHAT BroadcastSettingView/Toggle_RANK BroadcastSettingView/Toggle_FUN:UIToggle,ButtonProperty",
				"BroadcastSettingView/Toggle_CHAT.optionNumber=0", "BroadcastSettingView/Toggle_RANK.optionNumber=1", "BroadcastSettingView/Toggle_FUN.optionNumber=2" },
				Input("BroadcastSettingView/Input_Title"), Input("BroadcastSettingView/Input_Platform"), Input("BroadcastSettingView/Input_Address"),
				ArchComboBox("BroadcastSettingView/ComboBox_Language"),
				new[] { "BroadcastSettingView.titleInput=BroadcastSettingView/Input_Title", "BroadcastSettingView.titleCountLable=BroadcastSettingView/Label_TitleCount",
					"BroadcastSettingView.platformInput=BroadcastSettingView/Input_Platform", "BroadcastSettingView.platformCountLabel=BroadcastSettingView/Label_PlatformCount",
					"BroadcastSettingView.addressInput=BroadcastSettingView/Input_Address", "BroadcastSettingView.languageComboBox=BroadcastSettingView/ComboBox_Language",
					"BroadcastSettingView.closeDeco=BroadcastSettingView/Deco_Close", "BroadcastSettingView.openDeco=BroadcastSettingView/Deco_Open",
					"BroadcastSettingView.registButton=BroadcastSettingView/Btn_Regist", "BroadcastSettingView.releaseButton=BroadcastSettingView/Btn_Release",
					"BroadcastSettingView.conceptToggleList=BroadcastSettingView/Toggle_CHAT BroadcastSettingView/Toggle_RANK BroadcastSettingView/Toggle_FUN" }) },
			{ "BroadcastReadyView", Lines(new[] { ":BroadcastReadyView", ".category=BroadcastReadyView",
				"Label_Head Label_Top Label_SubTitle Label_TitleCount Label_Setting Label_Observer Label_Reward Label_TotalGem Label_NeedGem Label_Bottom MasterName/Label_Master Btn_Confirm/Label:UILabel",
				"Sprite_TitleBackground MasterName/Sprite_League MasterName/Sprite_League/Sprite_Count Sprite_PrivateBackground Sprite_RewardDisable:UISprite", "Sprite_ObserverBox:UISprite,BoxCollider2D",
				"Btn_Confirm:UISprite,ArchTweenButton", "Btn_Confirm.onClick=#OnClickConfirmButton", "PassInput!", "Input_Title:BoxCollider2D" },
				Input("Input_Title"), Input("PassInput/Input"), Enumerable.Range(0, 4).Select(i => "Deco_Open_" + i + " Deco_Close_" + i).ToArray(),
				Enumerable.Range(0, 10).SelectMany(i => new[] { "Reward/Gem_" + i + "/Label:UILabel", "Reward/Gem_" + i + "/Background/InputBackground:UISprite",
					"Reward/Gem_" + i + "/Input:BoxCollider2D" }.Concat(Input("Reward/Gem_" + i + "/Input"))).ToArray(),
				new[] { "Mode", "Reward", "Observer", "Private" }.SelectMany((box, i) => ArchComboBox("ComboBox_" + box).Append("ComboBox_" + box + ".boxNumber=" + i)).ToArray(),
				new[] { ".titleLabel=Label_Head", ".topLabel=Label_Top", ".subTitleLabel=Label_SubTitle", ".titleCountLabel=Label_TitleCount", ".titleInput=Input_Title",
				".titleBackground=Sprite_TitleBackground", ".MasterName=MasterName", ".masterNameLabel=MasterName/Label_Master", ".masterLeague=MasterName/Sprite_League",
				".masterLeagueCount=MasterName/Sprite_League/Sprite_Count", ".settingLabel=Label_Setting", ".privatePassInput=PassInput", ".privateBackground=Sprite_PrivateBackground",
				".passInput=PassInput/Input", ".observerLable=Label_Observer", ".observerSelectBox=Sprite_ObserverBox", ".rewardLabel=Label_Reward", ".rewardDisablePanel=Sprite_RewardDisable",
				".totalJamLabel=Label_TotalGem", ".totalNeedGemLabel=Label_NeedGem", ".bottomLabel=Label_Bottom", ".confirmButton=Btn_Confirm", ".confirmLabel=Btn_Confirm/Label",
				".openDecoList=" + string.Join(" ", Enumerable.Range(0, 4).Select(i => "Deco_Open_" + i)), ".closeDecoList=" + string.Join(" ", Enumerable.Range(0, 4).Select(i => "Deco_Close_" + i)),
				".rewardGemList=" + string.Join(" ", Enumerable.Range(0, 10).Select(i => "Reward/Gem_" + i)),
				".modeComboBox=ComboBox_Mode", ".rewardComboBox=ComboBox_Reward", ".observerComboBox=ComboBox_Observer", ".privateComboBox=ComboBox_Private" }) },
		};

		// The atlas the broadcast rows draw the streaming platform's logo from.
		static readonly string[] BroadcastAssets = { "LobbyUI_2nd.prefab" };

		/// <summary>
		/// Joins the pieces of one entry in the order they are passed, so hand-written lines stay
		/// ahead of the helper lines that follow them. For example, Lines(new[] { a, b }, Input(p))
		/// yields a, b and then the three Input lines. Called with no arrays, it gives an empty
		/// array.
		/// </summary>
		static string[] Lines(params string[][] parts)
		{
			// SelectMany flattens without dropping or merging repeated lines, and ToArray builds a
			// new array, so the entry does not share storage with the arrays passed in.
			return parts.SelectMany(p => p).ToArray();
		}

		// Buttons under a parent, each with its label.
		static string Labeled(string parent, params string[] buttons)
		{
			// Turns a parent and button names into one line whose paths share the UILabel
			// component. For example, Labeled("Setting_Steam", "Btn_Cache", "Btn_Reset") gives
			// "Setting_Steam/Btn_Cache/Label Setting_Steam/Btn_Reset/Label:UILabel". With no
			// buttons the result is just ":UILabel", which has the same shape as a pathless line,
			// so both callers pass at least one name.
			return string.Join(" ", buttons.Select(b => parent + "/" + b + "/Label")) + ":UILabel";
		}

		// An AcUIComboBox as its prefab holds it: the shown choice, the button that opens the list, and the list with
		// the item it copies for each choice.
		static string[] ComboBox(string path)
		{
			// Returns nine lines, all rooted at the given path. For example,
			// ComboBox("Combo_League") starts with "Combo_League/Label_Select:UILabel" and ends
			// with "Combo_League:AcUIComboBox", so the component for the box itself comes after
			// the lines for its children. The child names, including Btn_SeletedBox, are used as
			// they stand in the prefab.
			return new[] { path + "/Label_Select:UILabel", path + "/Arrow", path + "/Btn_SeletedBox", path + "/ListBox/ScrollView:UIPanel,AcUIScrollView",
				path + "/ListBox/ScrollView/Grid:UIGrid", path + "/ListBox/ListItem/Sprite_SelectBG:UISprite", path + "/ListBox/ListItem/Label_Type:UILabel",
				path + "/ListBox/ListItem:AcUIButton,BoxCollider2D", path + ":AcUIComboBox" };
		}

		// An ArchComboBox: the box showing the choice, which opens the list (Container) the items are made in.
		static string[] ArchComboBox(string path)
		{
			// Returns six lines, two of which name the path itself: the first gives it a UIPanel
			// and the last an ArchComboBox, so the box's root gets both components across separate
			// lines. Only the Container line carries the '!' mark. BroadcastReadyView appends a
			// boxNumber line after each of these groups.
			return new[] { path + ":UIPanel", path + "/SeletedBox:UISprite,UIButton,BoxCollider2D", path + "/SeletedBox/Label:UILabel", path + "/Container!:UISprite",
				path + "/Container/Scrollbar:UISprite", path + ":ArchComboBox" };
		}

		// A broadcast room list view: its tab, a vertical scroll view and the rows its wrap content holds ready.
		static string[] RoomList(string path, string view, string tab, string item)
		{
			// TrimEnd removes trailing '!' marks, so "SubView/Ready!" becomes "SubView/Ready". The
			// bare form is used for every child and field path, while the mark stays only on the
			// line that gives the view its component.
			string at = path.TrimEnd('!');
			// Produces twelve lines: four row lines Item_0 to Item_3, each pointing at the row
			// prefab after '<', then eight for the view itself. For RoomList("SubView/Live",
			// "BroadcastLive", "Tab/Tab_Live", "BroadcastLiveItem"), the first line is
			// "SubView/Live/ScrollView/Grid/Item_0<BroadcastLiveItem". The listScrollView and
			// listScrollViewPanel fields both point at the same ScrollView object, which carries
			// both UIPanel and UIScrollView.
			return Enumerable.Range(0, 4).Select(i => at + "/ScrollView/Grid/Item_" + i + "<" + item).Concat(new[] { path + ":" + view,
				at + "/ScrollView:UIPanel,UIScrollView", at + "/ScrollView/Grid:ArchWrapContent", at + "/ScrollView.movement=Vertical",
				at + ".tab=" + tab, at + ".listScrollView=" + at + "/ScrollView", at + ".listScrollViewPanel=" + at + "/ScrollView", at + ".itemWrapContent=" + at + "/ScrollView/Grid" }).ToArray();
		}

		// A UIInput with its label.
		static string[] Input(string path)
		{
			// Returns three lines, with the input's label field wired to its own Label child. For
			// example, Input("PassInput/Input") gives "PassInput/Input:UIInput",
			// "PassInput/Input/Label:UILabel" and "PassInput/Input.label=PassInput/Input/Label".
			// This is the same pattern the code input popup writes out by hand.
			return new[] { path + ":UIInput", path + "/Label:UILabel", path + ".label=" + path + "/Label" };
		}

		// An AcUIToggleOnOff: its title, the on/off labels, the knob and the button that flips it.
		static string[] Toggle(string path)
		{
			// Returns four lines: the three labels share one UILabel line, and the Btn_Toogle line
			// has no colon, so it names the object without adding a component. The component for
			// the toggle itself comes last. Sprite_Toogle and Btn_Toogle are used as spelled in
			// the prefab.
			return new[] { path + "/Label_ToggleTitle " + path + "/Label_On " + path + "/Label_Off:UILabel", path + "/Sprite_Toogle:UISprite", path + "/Btn_Toogle", path + ":AcUIToggleOnOff" };
		}
	}
}
