/*
 * Tests team chat in two places. The first test gets a code that finds no room rejected, then
 * makes and abandons a team room and makes one again. Fox joins by the room's key, the two queue
 * together, and the lobby team chat carries lines both ways until the server matches them into the
 * same team. The second test checks that, in a private team waiting room, the host's chat line
 * reaches a player placed on the other team.
 */
using System.Linq;
using GameServer;
using Xunit;

public class J33_TeamChatTests
{
	static string[] Lines(string chat)
	{
		// Returns the text of every label under a chat's grid, in hierarchy order, so callers can
		// test for a formatted line.
		return Play.Shown(chat + "/ScrollView/Grid").GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray();
	}

	[Fact]
	public void TeamRoomWithAFriendQueuesTogetherAndTheLobbyTeamChatShowsTheMateAndTheLinesOfBoth()
	{
		using (new Play())
		using (var fox = new OtherPlayer("Fox"))
		{
			// A code nobody holds: the server finds no room and the game says so.
			Play.TeamGame("Btn_TogetherMode");
			Play.Until(() => Play.Shown("UIL_GameReady/Grid_Btn_Normal/Btn_Main_02") != null);
			Play.Press("UIL_GameReady/Grid_Btn_Normal/Btn_Main_02");
			Play.Until(() => Play.Shown("UIG_MessageBox_Input/Input") != null);
			Play.Type("UIG_MessageBox_Input/Input", "777");
			Play.Press("UIG_MessageBox_Input/Button_OK");
			Play.Until(() => Play.Shown("UIG_MessageBox/Label_Message")?.GetComponent<UILabel>().text == LocalizationDB.Dynamic("방을 찾을 수 없습니다."));
			Play.Press("UIG_MessageBox/Button_OK");
			// A room made and left: the lobby is back, and a room is made again.
			Play.Press("UIL_GameReady/Grid_Btn_Normal/Btn_Main_01");
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Until(() => Play.Shown("UIL_GameReady/Part_TeamRoom/Btn_Close") != null);
			Play.Press("UIL_GameReady/Part_TeamRoom/Btn_Close");
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Until(() => Play.Shown("UIL_Lobby/Btn_GameReady") != null);
			// The new room's key is read from the network manager, so Fox joins the room the
			// player has just made.
			Play.TeamRoom();

			fox.JoinTeamRoom(AcSingleton<AcNetworkManager>.Instance.secretRoomKey);
			Play.Until(() => Play.Text("UIL_GameReady/Part_TeamRoom/User_01/Table_Info/Label") == "Fox");
			// The start button changes to the SB_FM_031 label only once Fox is seated, and
			// pressing it queues the pair.
			Play.Until(() => Play.Shown("UIL_GameReady/Grid_Btn_Normal/Btn_Main_01/Label")?.GetComponent<UILabel>().text == LocalizationDB.Dynamic("SB_FM_031"));
			Play.Press("UIL_GameReady/Grid_Btn_Normal/Btn_Main_01");
			Play.Until(() => Play.Shown("UIL_Lobby/Btn_TeamChat") != null);

			Play.Press("UIL_Lobby/Btn_TeamChat");
			// The lobby team chat lists the mate in the first slot and leaves the second slot
			// empty, so the player is not listed there.
			Assert.Equal("Fox", Play.Text("UIL_Lobby/TeamChat/User_0/Table/Label_NicName"));
			Assert.Equal(string.Empty, Play.Text("UIL_Lobby/TeamChat/User_1/Table/Label_NicName"));
			fox.Say("ready?");
			Play.Until(() => Lines("UIL_Lobby/TeamChat/Chat").Contains("Fox : ready?"));
			Play.Type("UIL_Lobby/TeamChat/Chat/Input_Chat", "go");
			Play.Shown<UIInput>("UIL_Lobby/TeamChat/Chat/Input_Chat").Submit();
			Play.Until(() => Lines("UIL_Lobby/TeamChat/Chat").Contains("Survivor : go"));
			// The player's line must show locally and also arrive at Fox as a Chat packet carrying
			// the sender's nickname and the message.
			Play.Until(() => fox.Heard("Chat", p => (string)p["userNick"] == "Survivor" && (string)p["message"] == "go"));

			Play.Until(() => Play.Me.match != null, 30 * Play.Second);
			MatchState match = Play.Me.match;
			Assert.Equal(MatchState.TEAM, match.PlayMode);
			// The server's match puts both players in the TEAM play mode and on the same team
			// number. Fox is told the same room key.
			Assert.Equal(match.Player(Play.Me.userNum).TeamNumber, match.Player(fox.Account.userNum).TeamNumber);
			Play.Until(() => fox.Heard("MatchingComplete", p => (string)p["roomKey"] == match.RoomKey));
		}
	}

	[Fact]
	public void InAPrivateTeamWaitingRoomTheHostsLineReachesAPlayerOfTheOtherTeam()
	{
		using (new Play())
		using (var fox = new OtherPlayer("Fox"))
		{
			Play.PrivateTeamRoom();
			MatchState room = Play.Me.match;
			fox.JoinPrivateRoom(room.RoomKey, PlayMode.TEAM_PRIVATE);
			Play.Until(() => AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_joinedUserCharacters.Count == 2);
			// Fox is placed on the other team, so the line below has to cross teams.
			Assert.NotEqual(room.Player(Play.Me.userNum).TeamNumber, room.Player(fox.Account.userNum).TeamNumber);

			Play.Press("UIL_GameWaiting/UIL_Chat/Button_Chat");
			Play.Type("UIL_GameWaiting/UIL_Chat/Label_Input", "swap?");
			Play.Shown<UIInput>("UIL_GameWaiting/UIL_Chat/Label_Input").Submit();
			// In the waiting room the packet Fox hears is userChat, not the lobby's Chat.
			Play.Until(() => fox.Heard("userChat", p => (string)p["userNick"] == "Survivor" && (string)p["message"] == "swap?"));
		}
	}
}
