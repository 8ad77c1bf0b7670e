using System.Collections.Generic;

namespace Host
{
	// The prefabs of the way into a match: the waiting room and its chat.
	public static partial class Scenes
	{
		static readonly Dictionary<string, string[]> MatchPrefabs = new Dictionary<string, string[]>
		{
			{ "UIL_Chat_Item", new string[0] },
			{ "UIL_GameWaiting", new[] { ":AcUIL_GameWaiting,AcFadeControl,AcNotchAnchor", "Sprite_ObserverOwner/Label_Nickname Label_WaitRoomState RoomInfo/Label_Desc RoomInfo/Label_RoomCode AverageLeague/Label:UILabel",
				"BroadcastReward Button_Close", "Button_Invite Button_InviteAI Button_Start:AcUIButton", "Button_Invite/Button_Invite Button_InviteAI/Button_InviteAI Button_Start/Button_Start", "Button_Invite/Label Button_InviteAI/Label Button_Start/Label:UILabel",
				"UIL_Chat:AcUIL_Chat_Matching", "UIL_Chat/ScrollView:AcUIScrollView,UIPanel", "UIL_Chat/ScrollView/Grid:UIGrid", "UIL_Chat/Input_Chat:UIInput", "UIL_Chat/Input_Chat/Label:UILabel", "UIL_Chat/Input_Chat.label=UIL_Chat/Input_Chat/Label",
				"Part_Normal:AcUIL_GameWaitingPart_Normal", "Part_Team:AcUIL_GameWaitingPart_Team", "Part_TeamRoom:AcUIL_GameWaitingPart_TeamRoom",
				"Part_Normal/Grid_User Part_Team/Grid_RedTeam Part_Team/Grid_BlueTeam:UIGrid", "Part_Team/Button_TeamSwap Part_Team/Sprite_Versus Part_Team/Sprite_VersusLine",
				"Part_Team/Button_TeamSwapComplete/Label Part_TeamRoom/Label_Time:UILabel", "Part_TeamRoom/Btn_Ready",
				"Part_TeamRoom/ScrollView_Character Part_TeamRoom/ScrollView_Skin:AcUIScrollView,UIPanel", "Part_TeamRoom/ScrollView_Character/Grid Part_TeamRoom/ScrollView_Skin/Grid:UIGrid",
				"Part_TeamRoom/Chat:AcUIL_Chat_Matching", "Part_TeamRoom/Chat/ScrollView:AcUIScrollView,UIPanel", "Part_TeamRoom/Chat/ScrollView/Grid:UIGrid", "Part_TeamRoom/Chat/Input_Chat:UIInput", "Part_TeamRoom/Chat/Input_Chat/Label:UILabel", "Part_TeamRoom/Chat/Input_Chat.label=Part_TeamRoom/Chat/Input_Chat/Label" } },
			{ "UIL_GameWaiting_Item", new[] { ":AcUIL_GameWaiting_Item", "Season/Sprite_SeasonFrame Season/Sprite_SeasonEffect Potential/Sprite_PotentialIcon:UISprite",
				"Perk/Sprite_PerkIcon TournamentTitle/Sprite_TournamentTitle Team/Sprite_TeamFrame Team/Btn_ChangeTeam/Sprite_Triangle:UISprite",
				"Label_UserName Label_SkinName:UILabel", "Sprite_OwnerIcon Sprite_Live2D", "Texture_Character:UITexture" } },
			{ "UIL_GameWaiting_TeamRoom_Character_Item", new string[0] },
			{ "UIL_GameWaiting_TeamRoom_Skin_Item", new string[0] },
		};
	}
}
