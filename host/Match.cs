/*
 * Holds the layouts of the Game Ready screen, its popups and list items, and the waiting room as
 * string lists keyed by prefab name in MatchPrefabs. Every list is built once, while the static
 * fields initialize. Modes is expanded into the mode buttons' entries, and Skin, Chat and
 * MatchingChat add the repeated subtrees for a skin renderer and the two kinds of chat. Skin is
 * also reused by the observer's Fighter. Each entry has one of three forms: a path with components
 * after a colon, a path with a field and its target after a dot and equals sign, or a path and
 * another prefab after a less-than sign.
 */
using System.Collections.Generic;
using System.Linq;

namespace Host
{
	// The prefabs of the way into a match: Game Ready with its parts and popups, the waiting room and its chat.
	public static partial class Scenes
	{
		// A skin renderer as the prefabs hold it: its skin and overlay textures in eight pieces each, and its Live2D model's holder.
		static string[] Skin(string path, string component = "SkinRenderer")
		{
			// Builds eight entries for the renderer at path. The first entry adds
			// Rendering.SortingGroup to the given component list, so Fighter's
			// "IngameSkinRenderer,BoxCollider2D" becomes
			// "IngameSkinRenderer,BoxCollider2D,Rendering.SortingGroup". The third entry is one
			// string of sixteen paths sharing a single :UITexture. Each index from 0 to 7 appears
			// first under Texture_Skin and then under Texture_Overlay, because the Select yields
			// both paths per index. The remaining entries link textureSkin, textureOverlay,
			// live2DSkin and sortingGroup to their objects. For path "A", the last link reads
			// "A.sortingGroup=A", pointing at the renderer itself.
			return new[] { path + ":" + component + ",Rendering.SortingGroup", path + "/Texture_Skin " + path + "/Texture_Overlay:UITexture",
				string.Join(" ", Enumerable.Range(0, 8).Select(i => path + "/Texture_Skin/SubTex_" + i + " " + path + "/Texture_Overlay/SubTex_" + i)) + ":UITexture",
				path + ".textureSkin=" + path + "/Texture_Skin", path + ".textureOverlay=" + path + "/Texture_Overlay", path + "/Live2D", path + ".live2DSkin=" + path + "/Live2D", path + ".sortingGroup=" + path };
		}

		// A chat as the waiting room holds it: the line shown in its input, the log opened by its button.
		static string[] Chat(string path, string component)
		{
			// Returns nine entries for a chat rooted at path with the given component. ChatLog
			// holds a scroll view with a grid and a close button, Button_Chat sits beside it, and
			// Label_Input takes UIInput with a BoxCollider2D. The last entry links Label_Input's
			// label field to its child Label, so renaming that child means changing both the path
			// entry and the link. In this file it is called only for UIL_Chat with AcUIL_Chat,
			// inside UIL_GameWaiting.
			return new[] { path + ":" + component, path + "/ChatLog!", path + "/ChatLog/ScrollView:AcUIScrollView,UIPanel", path + "/ChatLog/ScrollView/Grid:UIGrid",
				path + "/ChatLog/Button_Close", path + "/Button_Chat", path + "/Label_Input:UIInput,BoxCollider2D", path + "/Label_Input/Label:UILabel",
				path + "/Label_Input.label=" + path + "/Label_Input/Label" };
		}

		// The matching chat (team room, lobby team chat): a log and the input under it.
		static string[] MatchingChat(string path)
		{
			// Returns six entries: the AcUIL_Chat_Matching root, a scroll view and grid directly
			// under it, and Input_Chat with its child Label linked through the input's label
			// field. Unlike Chat, it has no chat button, close button or collider. Both
			// UIL_GameReady and UIL_GameWaiting append it for Part_TeamRoom/Chat, so the two
			// prefabs carry the same chat subtree at the same relative path, and a change here
			// alters both.
			return new[] { path + ":AcUIL_Chat_Matching", path + "/ScrollView:AcUIScrollView,UIPanel", path + "/ScrollView/Grid:UIGrid", path + "/Input_Chat:UIInput",
				path + "/Input_Chat/Label:UILabel", path + "/Input_Chat.label=" + path + "/Input_Chat/Label" };
		}

		// The textures the waiting room's items load (the character mask) and the team guide's pages.
		static readonly string[] MatchAssets = { "256.png", "team_guide_01.png", "team_guide_02.png", "team_guide_03.png", "team_guide_04.png", "team_guide_05.png" };

		/// <summary>
		/// The six mode button paths, three under Btn_ClassicGame and three under Btn_TeamGame,
		/// relative to Part_MultiPlay/Table_MultiPlay. UIL_GameReady expands the list three times:
		/// once with /Sprite_Selected_Bg and no component, once with /Sprite_Icon and UISprite, and
		/// once with /Label_Title and UILabel. Each expansion becomes one entry naming six paths.
		/// MatchPrefabs reads this field inside its own initializer, and static initializers in one
		/// file run in textual order. This declaration therefore has to stay above MatchPrefabs, or
		/// Select would receive a null Modes and throw while the type initializes.
		/// </summary>
		static readonly string[] Modes = { "Btn_ClassicGame/Grid_Btns/Btn_RankMode", "Btn_ClassicGame/Grid_Btns/Btn_NomalMode", "Btn_ClassicGame/Grid_Btns/Btn_PrivateMode",
			"Btn_TeamGame/Grid_Btns/Btn_NormalMode", "Btn_TeamGame/Grid_Btns/Btn_TogetherMode", "Btn_TeamGame/Grid_Btns/Btn_PrivateMode" };

		/// <summary>
		/// Maps each prefab name to its entries. A leading colon with no path puts components on
		/// the prefab's root, and space-separated paths before a colon all take the same
		/// components. A less-than sign places another prefab: Part_TeamRoom/User_01 and User_02
		/// each take UIL_GameReady_TeamRoom_Player_Item, which is itself a key here. The Rank
		/// mode's promotion rounds come from Range(1, 3) with a "_0" prefix, giving Sprite_Round_01
		/// to Sprite_Round_03. UIL_GameReady then appends Skin("UIL_SkinRenderer") and the team
		/// room chat, and ToArray turns each concatenation into the stored array during
		/// initialization.
		/// </summary>
		static readonly Dictionary<string, string[]> MatchPrefabs = new Dictionary<string, string[]>
		{
			{ "UIL_GameReady", new[] { ":AcUIL_GameReady,AcFadeControl,AcNotchAnchor",
				"Tab/UIL_Tab_01/Label_Selected Tab/UIL_Tab_01/Label_UnSelected Tab/UIL_Tab_02/Label_Selected Tab/UIL_Tab_02/Label_UnSelected Info/Label:UILabel",
				"Grid_Btn_Limited:UIGrid", "Grid_Btn_Limited/Btn_Main_01 Grid_Btn_Limited/Btn_Main_02 Grid_Btn_Normal/Btn_Main_01 Grid_Btn_Normal/Btn_Main_02 Grid_Btn_Normal/Btn_Main_03:AcUIButton,BoxCollider2D",
				"Grid_Btn_Limited/Btn_Main_01/Label Grid_Btn_Limited/Btn_Main_01/Label_Limited Grid_Btn_Limited/Btn_Main_02/Label Grid_Btn_Limited/Btn_Main_02/Label_Limited:UILabel",
				"Grid_Btn_Normal:UIGrid", "Grid_Btn_Normal/Btn_Main_01/Label Grid_Btn_Normal/Btn_Main_02/Label Grid_Btn_Normal/Btn_Main_03/Label:UILabel",
				"UIL_GameReadySetting:AcUIL_GameReadySetting", "UIL_GameReadySetting/Title/Label_Title:UILabel", "UIL_GameReadySetting/Title/Label_Title/Btn_Help UIL_GameReadySetting/Title/Label_Title/Btn_Tip",
				"UIL_GameReadySetting/MatchingSetting/Perk:AcUIL_GameReady_Perk", "UIL_GameReadySetting/MatchingSetting/Potential:AcUIL_GameReady_Potential",
				"UIL_GameReadySetting/MatchingSetting/Booster:AcUIL_GameReady_Booster", "UIL_GameReadySetting/MatchingSetting/SupplyBox:AcUIL_GameReady_SupplyBox",
				"UIL_GameReadySetting/MatchingSetting/Perk/Label_Name UIL_GameReadySetting/MatchingSetting/Potential/Label_Name UIL_GameReadySetting/MatchingSetting/Booster/Label_Name UIL_GameReadySetting/MatchingSetting/SupplyBox/Label_Name:UILabel",
				"UIL_GameReadySetting/MatchingSetting/Perk/Sprite_Icon UIL_GameReadySetting/MatchingSetting/Potential/Sprite_Icon:UISprite",
				"UIL_GameReadySetting/MatchingSetting/Booster/ScrollView UIL_GameReadySetting/MatchingSetting/SupplyBox/ScrollView:AcUIScrollView,UIPanel",
				"UIL_GameReadySetting/MatchingSetting/Booster/ScrollView/Grid UIL_GameReadySetting/MatchingSetting/SupplyBox/ScrollView/Grid:UIGrid",
				"UIL_GameReadySetting/MatchingSetting/SupplyBox/Btn_Help UIL_GameReadySetting/MatchingSetting/SupplyBox/Btn_Lock UIL_GameReadySetting/MatchingSetting/Perk/Btn_Change",
				"Part_MultiPlay:AcUIL_GameReadyPart_MultiPlay", "Part_MultiPlay/Table_MultiPlay:UITable",
				"Part_MultiPlay/Table_MultiPlay/Btn_ClassicGame/Sprite_Arrow Part_MultiPlay/Table_MultiPlay/Btn_TeamGame/Sprite_Arrow:TweenRotation,UISprite",
				"Part_MultiPlay/Table_MultiPlay/Btn_ClassicGame/Sprite_Arrow._enabled=False", "Part_MultiPlay/Table_MultiPlay/Btn_TeamGame/Sprite_Arrow._enabled=False",
				"Part_MultiPlay/Table_MultiPlay/Btn_ClassicGame/Label Part_MultiPlay/Table_MultiPlay/Btn_TeamGame/Label:UILabel",
				"Part_MultiPlay/Table_MultiPlay/Btn_ClassicGame/Grid_Btns Part_MultiPlay/Table_MultiPlay/Btn_TeamGame/Grid_Btns:UIGrid",
				string.Join(" ", Modes.Select(m => "Part_MultiPlay/Table_MultiPlay/" + m + "/Sprite_Selected_Bg")),
				string.Join(" ", Modes.Select(m => "Part_MultiPlay/Table_MultiPlay/" + m + "/Sprite_Icon")) + ":UISprite",
				string.Join(" ", Modes.Select(m => "Part_MultiPlay/Table_MultiPlay/" + m + "/Label_Title")) + ":UILabel",
				"Part_MultiPlay/Table_MultiPlay/Btn_ClassicGame/Grid_Btns/Btn_RankMode/Sprite_LockIcon",
				string.Join(" ", Enumerable.Range(1, 3).Select(i => "Part_MultiPlay/Table_MultiPlay/Btn_ClassicGame/Grid_Btns/Btn_RankMode/Promotion/PromotionIcons/Sprite_Round_0" + i + "/Sprite_Selected")),
				"Part_MultiPlay/Table_MultiPlay/Btn_ClassicGame/Grid_Btns/Btn_RankMode/Promotion/Label_RP Part_MultiPlay/Table_MultiPlay/Btn_ClassicGame/Grid_Btns/Btn_RankMode/Promotion/Label_PromotionRP:UILabel",
				"Part_SinglePlay:AcUIL_GameReadyPart_SinglePlay", "Part_SinglePlay/SingleTitle/Label_Title:UILabel",
				"Part_SinglePlay/Btn_Tutorial/Sprite_Selected Part_SinglePlay/Btn_Tutorial/Sprite_Clear Part_SinglePlay/Btn_Combat/Sprite_Selected Part_SinglePlay/Btn_Combat/Sprite_Clear Part_SinglePlay/Btn_Single/Sprite_Selected",
				"Part_SinglePlay/Btn_Tutorial/Label Part_SinglePlay/Btn_Combat/Label Part_SinglePlay/Btn_Single/Label:UILabel",
				"Part_SinglePlay/TutorialInfo/Label_Main Part_SinglePlay/TutorialInfo/Label_Mission_01 Part_SinglePlay/TutorialInfo/Label_Mission_02:UILabel",
				"Part_SinglePlay/TutorialInfo/Label_Mission_01/Sprite_Deco Part_SinglePlay/TutorialInfo/Label_Mission_01/Sprite_Clear Part_SinglePlay/TutorialInfo/Label_Mission_02/Sprite_Deco Part_SinglePlay/TutorialInfo/Label_Mission_02/Sprite_Clear",
				"Part_TeamRoom:AcUIL_GameReadyPart_TeamRoom", "Part_TeamRoom/Btn_Close", "Part_TeamRoom/Label_RoomCode:UILabel",
				"Part_TeamRoom/User_01<UIL_GameReady_TeamRoom_Player_Item", "Part_TeamRoom/User_02<UIL_GameReady_TeamRoom_Player_Item" }
				.Concat(Skin("UIL_SkinRenderer")).Concat(MatchingChat("Part_TeamRoom/Chat")).ToArray() },
			{ "UIL_GameReady_TeamRoom_Player_Item", new[] { ":AcUIL_GameReady_TeamRoom_Player_Item", "Table_Info:UITable", "Table_Info/Sprite_TournamentTitle:UISprite", "Table_Info/Label:UILabel",
				"Sprite_Icon_Crown Sprite_Icon_Plus", "Sprite_Icon_Rank Sprite_Icon_Rank/Sprite_Icon_RankNumber:UISprite" } },
			{ "UIL_GameReady_Booster_Item", new[] { ":AcUIL_GameReady_Booster_Item", "Sprite_Icon Sprite_PriceIcon:UISprite", "Label_Count Label_Price:UILabel", "Sprite_Selected" } },
			{ "UIL_Chat_Item", new[] { ":AcUIL_Chat_Item", "Label:UILabel" } },
			{ "UIL_InviteFriend_Popup", new[] { ":AcUIL_InviteFriend_Popup,AcFadeControl,UIPanel", "Sprite_Black:UISprite", "Label_Title Label_Empty:UILabel", "Button_Close",
				"ScrollView:AcUIScrollView,UIPanel", "ScrollView/Grid:UIGrid" } },
			{ "UIL_InviteFriend_Item", new[] { ":AcUIL_InviteFriend_Item", "Label_Nickname:UILabel", "Sprite_League:UISprite", "Btn_Invite:AcUIButton,BoxCollider2D", "Btn_Invite/Label:UILabel" } },
			{ "LobbyUI", new[] { ":UIAtlas" } },
			{ "UIL_Guide_Popup", new[] { ":AcUIL_Guide_Popup,AcFadeControl,UIPanel", "Label_Title Label_GuideTitle Label_GuideDesc:UILabel", "Texture_Guide:UITexture", "Grid_Dots:UIGrid", "Button_Left Button_Right Button_Close" } },
			{ "UIL_GameReady_Help", new[] { ":AcUIL_GameReady_Help_Popup,AcFadeControl,UIPanel", "Sprite_Black:UISprite", "Label_Title Label_Desc:UILabel", "Button_Close" } },
			{ "UIL_GameReadySetting_Perk_Popup", new[] { ":AcUIL_GameReadySetting_Perk_Popup,AcFadeControl,UIPanel", "Sprite_Black:UISprite", "Label_Title:UILabel", "Button_Close",
				"ScrollView:AcUIScrollView,UIPanel", "ScrollView/Grid:UIGrid" } },
			{ "UIL_GameReadySetting_Perk_Item", new[] { ":AcUIL_GameReadySetting_Perk_Item", "Sprite_Selected/Label_Selected Label_Name:UILabel",
				"Sprite_Icon Sprite_Skill_01 Sprite_Skill_02 Sprite_Skill_03:UISprite" } },
			{ "UIL_GameReadySetting_Potential_Popup", new[] { ":AcUIL_GameReadySetting_Potential_Popup,AcFadeControl,UIPanel", "Sprite_Black:UISprite", "Label_Title Label_Desc:UILabel",
				"Button_Close", "ScrollView:AcUIScrollView,UIPanel", "ScrollView/Grid:UIGrid" } },
			{ "UIL_GameReadySetting_Potential_Item", new[] { ":AcUIL_GameReadySetting_Potential_Item", "Sprite_Icon:UISprite", "Sprite_Selected", "Label_Equip:UILabel" } },
			{ "UIG_TooltipBox", new[] { "!", ":AcUIG_ToolTipBox", "Label_Title Label_Message:UILabel", "Sprite_BG:UISprite", "Sprite_Black" } },
			{ "UIL_GameWaiting", new[] { ":AcUIL_GameWaiting,AcFadeControl,AcNotchAnchor", "Sprite_ObserverOwner/Label_Nickname Label_WaitRoomState RoomInfo/Label_Desc RoomInfo/Label_RoomCode AverageLeague/Label:UILabel",
				"BroadcastReward Button_Close", "Button_Invite Button_InviteAI Button_Start:AcUIButton", "Button_Invite/Button_Invite Button_InviteAI/Button_InviteAI Button_Start/Button_Start:BoxCollider2D", "Button_Invite/Label Button_InviteAI/Label Button_Start/Label:UILabel",
				"Part_Normal:AcUIL_GameWaitingPart_Normal", "Part_Team:AcUIL_GameWaitingPart_Team", "Part_TeamRoom:AcUIL_GameWaitingPart_TeamRoom",
				"Part_Normal/Grid_User Part_Team/Grid_RedTeam Part_Team/Grid_BlueTeam:UIGrid", "Part_Team/Button_TeamSwap Part_Team/Sprite_Versus Part_Team/Sprite_VersusLine",
				"Part_Team/Button_TeamSwapComplete/Label Part_TeamRoom/Label_Time:UILabel", "Part_TeamRoom/Btn_Ready",
				"Part_TeamRoom/ScrollView_Character Part_TeamRoom/ScrollView_Skin:AcUIScrollView,UIPanel", "Part_TeamRoom/ScrollView_Character/Grid Part_TeamRoom/ScrollView_Skin/Grid:UIGrid" }
				.Concat(Chat("UIL_Chat", "AcUIL_Chat")).Concat(MatchingChat("Part_TeamRoom/Chat")).ToArray() },
			{ "UIL_GameWaiting_Item", new[] { ":AcUIL_GameWaiting_Item,BoxCollider2D", "Season/Sprite_SeasonFrame Season/Sprite_SeasonEffect Potential/Sprite_PotentialIcon:UISprite",
				"Perk/Sprite_PerkIcon TournamentTitle/Sprite_TournamentTitle Team/Sprite_TeamFrame Team/Btn_ChangeTeam/Sprite_Triangle:UISprite",
				"Label_UserName Label_SkinName:UILabel", "Sprite_OwnerIcon Sprite_Live2D", "Texture_Character:UITexture" } },
			{ "UIL_GameWaiting_TeamRoom_Character_Item", new[] { ":AcUIL_GameWaiting_TeamRoom_Character_Item", "Texture_Skin:UITexture", "Label_Name Sprite_DeadMark/Label:UILabel", "Grid_Grade:UIGrid",
				"Grid_Grade/Grade_1 Grid_Grade/Grade_2 Grid_Grade/Grade_3 Sprite_Focus", "Sprite_DeadMark:UISprite", "Sprite_Bg_SkinGrade Sprite_Bg_SkinGrade_Line:UISprite" } },
			{ "UIL_GameWaiting_TeamRoom_Skin_Item", new[] { ":AcUIL_GameWaiting_TeamRoom_Skin_Item", "Texture_Skin:UITexture", "Label_Name:UILabel", "Sprite_Focus", "Sprite_Bg_SkinGrade Sprite_Bg_SkinGrade_Line:UISprite" } },
		};
	}
}
