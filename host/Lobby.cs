/*
 * Holds the lobby's data as static, read-only tables on the partial Scenes class: objects looked
 * up in the lobby scene, picture file names loaded from bundles, and descriptions of the lobby's
 * home screen and global UI prefabs. The only work done here is building these strings when the
 * class is first used. The helpers Layout, Skin and Under that it calls belong to Scenes. Entries
 * are plain text, mostly slash-separated object paths, then a colon and comma-separated component
 * names, with several paths in one entry split by spaces. Any path or component name changed here
 * must still match the scene or prefab it describes.
 */
using System.Collections.Generic;
using System.Linq;

namespace Host
{
	// The lobby scene's objects and the prefabs of the lobby's home screen and global UI.
	public static partial class Scenes
	{
		/// <summary>
		/// Each entry pairs a slash path with the component after its colon. The camera entry names
		/// Camera itself, while BroadcastPanel and BigPopupControl sit under Main+Camera, so
		/// renaming the camera object in the scene must be mirrored in all three of those entries.
		/// </summary>
		static readonly string[] LobbyScene = { "Main+Camera:Camera", "LobbySceneObject:AcLobbySceneObject", "Main+Camera/BroadcastPanel!<BroadcastPanel", "Main+Camera/BigPopupControl<BigPopupControl" };

		// Pictures the lobby's screens load by name from the bundles: the lobby's default background, a character's
		// card, the picture missing art falls back to, the animals' portraits and the dictionary's marks, the pass's pages, the banners of
		// the packs and the first-purchase event.
		static readonly string[] LobbyAssets = { "LobbyDefault.png", "C4.png", "rainbow.png", "MobFull_001.png", "MobFull_002.png", "UI_Mark.png",
			"Guide_Restrict.png", "Background_Page.png", "AglaiaPass_00.png", "AglaiaPass_01.png", "AglaiaPass_02.png",
			"Banner_BEGINNERS_PACK.png", "Banner_CHARACTER_PACK2.png", "Banner_NEW_CHARACTER_PACK.png", "Banner_LEAGUE_UP_HORSE.png", "Banner_LEAGUE_UP_ELEPHANT.png",
			"Banner_FIRST_IAP.png" };

		/// <summary>
		/// Keyed by prefab name, each value is that prefab's array of entry strings. The array for
		/// UIL_Lobby comes from Layout, while the other two are written out. In UIL_LobbyGlobalUI,
		/// Enumerable.Range(1, 3) yields 1, 2 and 3, so the first generated entry reads
		/// "NaviBar/Tb_MainGoods/Goods_1 NaviBar/Tb_MainGoods/Goods_2
		/// NaviBar/Tb_MainGoods/Goods_3:AcUIL_LobbyGlobalUI_GoodsItem". The SelectMany entry gives
		/// six paths, Sprite_Icon then Sprite_Icon_Plus for each slot in turn. The red-dot entry
		/// joins nine hamburger-button paths and adds BTN_Hamburger's red dot before its single
		/// ":UISprite". Changing the number of goods slots means changing all four Range(1, 3)
		/// calls.
		/// </summary>
		static readonly Dictionary<string, string[]> LobbyPrefabs = new Dictionary<string, string[]>
		{
			{ "UIL_Lobby", Layout(":AcUIL_Lobby,AcFadeControl,AcNotchAnchor",
				"BTN_Character/Label BTN_Experiment/Label BTN_Technology/Label BTN_Shop/Label BTN_Quest/Label BTN_MockTest/Label BTN_Dictionary/Label BTN_Collection/Label Btn_GameReady/Label Btn_GameWaiting/Label Btn_Tournament/Label Btn_TeamChat/Label:UILabel",
				"BTN_Technology/Sprite_RedDot BTN_Shop/Sprite_RedDot BTN_Quest/Sprite_RedDot BTN_MockTest/Sprite_RedDot BTN_MockTest/Sprite_Icon BTN_MockTest/Sprite_Lock:UISprite",
				"BTN_Shop:LobbyVoteAlertIcon", "BTN_Shop/Sprite_Vote!:UISprite", "BTN_Shop.voteIcon=BTN_Shop/Sprite_Vote",
				"Btn_Google Btn_Laboratory Btn_Admin Btn_Ban Btn_Tournament/Lock", "Btn_Tournament/TournamentWaiting_Time/Label:UILabel",
				"MainCharacter:AcUIL_LobbyCharacter", Skin("MainCharacter/UIL_SkinRenderer"), "MainCharacter/UIL_SkinRenderer/UIL_SkinRenderer",
				"MainCharacter/DeadMark/Label_Time MainCharacter/DeadMark/Label_Dead:UILabel", "MainCharacter/DeadMark:AcUIL_DeadMark",
				"Btn_APass:AcUIL_LobbyApassButton", "Btn_APass/Label_Title Btn_APass/Label:UILabel", "Btn_APass/Btn_APass:AcUIButton,BoxCollider2D",
				"Btn_APass/APass_Activated/Label_Time:AcUIL_ExpiredTimeLabel", "Btn_APass/APass_Activated/Label_Time/Label_Time:UILabel", "Btn_APass/APass_Activated/Sprite_GaugeBg:UISlider", "Btn_APass/APass_Activated/Label_Count:UILabel",
				"Table_LeftButton:UITable", "TournamentInfo!:AcUIL_Lobby_TournamentInfo", "TournamentInfo/Btn_Tooltip",
				Under("TournamentInfo/", "Label_Title", "Label_ModeTitle", "Label_ModeReward", "Label_UserState", "Label_Participant", "Label_Participant_Count", "Label_PrizeMoney", "Label_PrizeMoney_Count") + ":UILabel",
				Under("TournamentInfo/", "Texture_Tomas", "Texture_Nadja", "Texture_Mage", "Texture_Angelika") + ":UITexture",
				"TeamChat:AcUIL_LobbyTeamChat", "TeamChat/Label_Title:UILabel", "TeamChat/Btn_Close", "TeamChat/Chat:AcUIL_Chat_Matching", "TeamChat/Chat/ScrollView:AcUIScrollView,UIPanel", "TeamChat/Chat/ScrollView/Grid:UIGrid", "TeamChat/Chat/Input_Chat:UIInput", "TeamChat/Chat/Input_Chat/Label:UILabel", "TeamChat/Chat/Input_Chat.label=TeamChat/Chat/Input_Chat/Label",
				"TeamChat/User_0 TeamChat/User_1:AcUIL_LobbyTeamChat_User_Item", "TeamChat/User_0/Sprite_League TeamChat/User_0/Sprite_League/Sprite_Tier TeamChat/User_0/Table/Sprite_TournamentTitle TeamChat/User_1/Sprite_League TeamChat/User_1/Sprite_League/Sprite_Tier TeamChat/User_1/Table/Sprite_TournamentTitle:UISprite",
				"TeamChat/User_0/Texture_Character TeamChat/User_1/Texture_Character:UITexture", "TeamChat/User_0/Table TeamChat/User_1/Table:UITable", "TeamChat/User_0/Table/Label_NicName TeamChat/User_1/Table/Label_NicName:UILabel", "TeamChat/User_0/Sprite_Empty TeamChat/User_1/Sprite_Empty",
				"EventBanner:AcUIL_Lobby_EventBanner", "EventBanner/Grid:UIGrid") },
			{ "UIL_Lobby_EventBanner_Item", new[] { ":UITexture" } },
			{ "UIL_LobbyGlobalUI", new[] { ":AcUIL_LobbyGlobalUI,AcNotchAnchor",
				"NaviBar:AcUIL_LobbyGlobalUI_NaviBar,AcNotchAnchor", "NaviBar/Tb_MainGoods:UITable", string.Join(" ", Enumerable.Range(1, 3).Select(i => "NaviBar/Tb_MainGoods/Goods_" + i)) + ":AcUIL_LobbyGlobalUI_GoodsItem",
				string.Join(" ", Enumerable.Range(1, 3).Select(i => "NaviBar/Tb_MainGoods/Goods_" + i + "/Label_Count")) + ":UILabel",
				string.Join(" ", Enumerable.Range(1, 3).SelectMany(i => new[] { "NaviBar/Tb_MainGoods/Goods_" + i + "/Sprite_Icon", "NaviBar/Tb_MainGoods/Goods_" + i + "/Sprite_Icon_Plus" })) + ":UISprite",
				string.Join(" ", Enumerable.Range(1, 3).Select(i => "NaviBar/Tb_MainGoods/Goods_" + i + "/Btn_Purchase")),
				"NaviBar/BuffUI:AcUIL_BuffUI", "NaviBar/BuffUI/Label_Count:UILabel", "NaviBar/Spr_BackGround:UISprite",
				"NaviBar/HamburgerWindow/BTN_Notify/Label NaviBar/HamburgerWindow/BTN_Evnet/Label NaviBar/HamburgerWindow/BTN_MailBox/Label NaviBar/HamburgerWindow/BTN_Community/Label NaviBar/HamburgerWindow/BTN_LiveTV/Label NaviBar/HamburgerWindow/BTN_Avatar/Label NaviBar/HamburgerWindow/BTN_Custom/Label NaviBar/HamburgerWindow/BTN_Ranking/Label NaviBar/HamburgerWindow/BTN_Setting/Label:UILabel",
				string.Join(" ", new[] { "Notify", "Evnet", "MailBox", "Community", "LiveTV", "Avatar", "Custom", "Ranking", "Setting" }.Select(b => "NaviBar/HamburgerWindow/BTN_" + b + "/Sprite_RedDot")) + " NaviBar/BTN_Hamburger/Sprite_RedDot:UISprite", "NaviBar/HamburgerWindow/Btn_HamburgerClose NaviBar/BTN_GoodsList NaviBar/GoodsList/GoodsListWindow/Btn_GoodsListClose NaviBar/BTN_Back NaviBar/BTN_Home NaviBar/BTN_Record NaviBar/BTN_DMM",
				"NaviBar/GoodsList/GoodsListWindow/Table_GoodsList:UITable", "NaviBar/GoodsList/GoodsListWindow/Btn_TabButton:AcUIL_LobbyGlobalUI_GoodsItem", "NaviBar/GoodsList/GoodsListWindow/Btn_TabButton/Label_Count:UILabel",
				"NaviBar/GoodsList/GoodsListWindow/Btn_TabButton/Sprite_Icon NaviBar/GoodsList/GoodsListWindow/Btn_TabButton/Sprite_Icon_Plus:UISprite", "NaviBar/GoodsList/GoodsListWindow/Btn_TabButton/Btn_Purchase",
				"NaviBar/Btn_Profile/Table_NicName:UITable", "NaviBar/Btn_Profile/Sprite_TournamentTitle NaviBar/Btn_Profile/Sprite_RankIcon NaviBar/Btn_Profile/Sprite_RankNumber:UISprite",
				"NaviBar/Btn_Profile/Label_NickName NaviBar/Btn_Profile/Label_RP:UILabel",
				"MatchingUI:AcUIL_MatchingUI", "MatchingUI/Label_Mode MatchingUI/Label_Time MatchingUI/Button_Cancel/Label:UILabel",
				"LobbyBackground:AcUIL_LobbyBackground", "LobbyBackground/Furnitures", "LobbyBackground/LobbyBlur:SpriteRenderer", "LobbyBackground/LobbyTexture:UITexture" } },
		};
	}
}
