using System.Collections.Generic;
using System.Linq;

namespace Host
{
	// The prefabs of the account's screens: settings and the popups they open (buttons, terms, code input), the
	// operator's tools, the ban list, the guide, the training room and the broadcast rooms.
	public static partial class Scenes
	{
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
				"Setting_Game/Input_WatchWord.label=Setting_Game/Input_WatchWord/Label", "Setting_Game/Input_LastWord.label=Setting_Game/Input_LastWord/Label" },
				ComboBox("Setting_Basic/ComboBox_Language"), ComboBox("Setting_Basic/ComboBox_Voice"), Toggle("Setting_Basic/Toggle_Push"), Toggle("Setting_Basic/Toggle_InGameNotch"),
				Toggle("Setting_Game/Toggle_Live2d"), Toggle("Setting_Game/Toggle_SkillEffect"), Toggle("Setting_Game/Toggle_MatchingVibration"),
				Toggle("Setting_Game/Toggle_VeteranAlert"), Toggle("Setting_Game/Toggle_InvenTypeAutoChange")) },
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
		};

		static string[] Lines(params string[][] parts)
		{
			return parts.SelectMany(p => p).ToArray();
		}

		// Buttons under a parent, each with its label.
		static string Labeled(string parent, params string[] buttons)
		{
			return string.Join(" ", buttons.Select(b => parent + "/" + b + "/Label")) + ":UILabel";
		}

		// An AcUIComboBox as its prefab holds it: the shown choice, the button that opens the list, and the list with
		// the item it copies for each choice.
		static string[] ComboBox(string path)
		{
			return new[] { path + "/Label_Select:UILabel", path + "/Arrow", path + "/Btn_SeletedBox", path + "/ListBox/ScrollView:UIPanel,AcUIScrollView",
				path + "/ListBox/ScrollView/Grid:UIGrid", path + "/ListBox/ListItem/Sprite_SelectBG:UISprite", path + "/ListBox/ListItem/Label_Type:UILabel",
				path + "/ListBox/ListItem:AcUIButton", path + ":AcUIComboBox" };
		}

		// An AcUIToggleOnOff: its title, the on/off labels, the knob and the button that flips it.
		static string[] Toggle(string path)
		{
			return new[] { path + "/Label_ToggleTitle " + path + "/Label_On " + path + "/Label_Off:UILabel", path + "/Sprite_Toogle:UISprite", path + "/Btn_Toogle", path + ":AcUIToggleOnOff" };
		}
	}
}
