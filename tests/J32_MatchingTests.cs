/*
 * Tests the waiting room of private rooms, with other players driven as OtherPlayer instances or
 * signed up straight on the server. The first test walks through rejected room codes, joining and
 * leaving a friend's room, creating a room, inviting a friend, and inviting, banning and
 * re-inviting an AI. It then starts the countdown. The second test fills a private team room to
 * six players, swaps two of them between the teams and checks that the match keeps the new teams.
 * Users, Say and Said read the room's user grid and chat log for both tests.
 */
using System.Linq;
using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class J32_MatchingTests
{
	static int Users()
	{
		// Counts only the active children, because the grid's slots are counted by activeSelf and
		// inactive ones do not count as users.
		return Play.Shown("UIL_GameWaiting/Part_Normal/Grid_User").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf);
	}

	// The player says a line in the waiting room's chat; it shows there.
	static void Say(string line)
	{
		Play.Press("UIL_GameWaiting/UIL_Chat/Button_Chat");
		Play.Type("UIL_GameWaiting/UIL_Chat/Label_Input", line);
		Play.Shown<UIInput>("UIL_GameWaiting/UIL_Chat/Label_Input").Submit();
		// Blocks until the line shows with the sender prefix that the chat log puts in front of
		// it.
		Play.Until(() => Said("Survivor : " + line) > 0);
	}

	// How many times the waiting room's chat shows the line.
	static int Said(string line)
	{
		// Counts exact label matches, so the caller can check that a line appears once rather than
		// just that it appears.
		return Play.Shown("UIL_GameWaiting/UIL_Chat/ChatLog/ScrollView/Grid").GetComponentsInChildren<UILabel>().Count(l => l.text == line);
	}

	[Fact]
	public void PrivateRoomInvitesAFriendAndAnAiBansTheAiAndItsHostStartsTheCountdownIntoTheBattle()
	{
		using (new Play())
		using (var bear = new OtherPlayer("Bear"))
		{
			Play.ClassicGame();
			Play.Press("UIL_GameReady/Part_MultiPlay/Table_MultiPlay/Btn_ClassicGame/Grid_Btns/Btn_PrivateMode");
			Play.Until(() => Play.Shown("UIL_GameReady/Grid_Btn_Normal/Btn_Main_02") != null);
			// A code no room holds: the server gives it no seat and the game says so; the next Enter asks for a code again.
			Play.Press("UIL_GameReady/Grid_Btn_Normal/Btn_Main_01");
			Play.Until(() => Play.Shown("UIG_MessageBox_Input/Input") != null);
			Play.Type("UIG_MessageBox_Input/Input", "4242");
			Play.Press("UIG_MessageBox_Input/Button_OK");
			Play.Until(() => Play.Shown("UIG_MessageBox/Label_Message")?.GetComponent<UILabel>().text == LocalizationDB.Dynamic("방을 찾을 수 없습니다."));
			// A rejected code must leave the player with no match state on the server.
			Assert.Null(Play.Me.match);
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Press("UIL_GameReady/Grid_Btn_Normal/Btn_Main_01");
			Play.Until(() => Play.Shown("UIG_MessageBox_Input/Input") != null);
			// A code in full-width digits has none of the digits 0-9 codes are made of: the game says so and asks for a code
			// again, where the code of a friend's room takes the player into that room, which it leaves.
			Play.Type("UIG_MessageBox_Input/Input", "１２３");
			Play.Press("UIG_MessageBox_Input/Button_OK");
			Play.Until(() => Play.Shown("UIG_MessageBox/Label_Message")?.GetComponent<UILabel>().text == LocalizationDB.Dynamic("최소 1글자 이상의 숫자 코드가 필요합니다."));
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Until(() => Play.Shown("UIG_MessageBox_Input/Input") != null);
			// The friend hosts the room only now, after both bad codes, and its code has to become
			// the player's room key once both users show.
			string code = bear.HostPrivateRoom();
			Play.Type("UIG_MessageBox_Input/Input", code);
			Play.Press("UIG_MessageBox_Input/Button_OK");
			Play.Until(() => Play.Shown("UIL_GameWaiting/Button_Close") != null && Users() == 2);
			Assert.Equal(code, Play.Me.match.RoomKey);
			Play.Press("UIL_GameWaiting/Button_Close");
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Until(() => Play.Shown("UIL_GameReady/Part_MultiPlay/Table_MultiPlay/Btn_ClassicGame") != null);
			Play.Press("UIL_GameReady/Part_MultiPlay/Table_MultiPlay/Btn_ClassicGame");
			Play.Until(() => Play.Shown("UIL_GameReady/Grid_Btn_Limited/Btn_Main_01") != null);
			Play.Press("UIL_GameReady/Part_MultiPlay/Table_MultiPlay/Btn_ClassicGame/Grid_Btns/Btn_PrivateMode");
			Play.Until(() => Play.Shown("UIL_GameReady/Grid_Btn_Normal/Btn_Main_02") != null);
			// After the player leaves, the friend's room holds only the friend, which shows the
			// departure reached the server.
			Assert.Single(bear.Account.match.Players);
			Play.Press("UIL_GameReady/Grid_Btn_Normal/Btn_Main_02");
			Play.Until(() => Play.Shown("UIL_GameWaiting/Button_Start") != null);
			MatchState room = Play.Me.match;
			Assert.Equal(LocalizationDB.StringFormat("방 코드 : {0}", room.RoomKey), Play.Text("UIL_GameWaiting/RoomInfo/Label_RoomCode"));
			Assert.Equal(1, Users());

			Account fox = Play.Server.SignUp(0, "fox");
			fox.nickname = "Fox";
			// The friendship is added on both sides before the invite popup opens, so that Fox is
			// among the friends the popup lists.
			Play.Me.friends.Add(fox.userNum);
			fox.friends.Add(Play.Me.userNum);
			Play.Press("UIL_GameWaiting/Button_Invite/Button_Invite");
			Play.Until(() => Play.Shown("UIL_InviteFriend_Popup/ScrollView/Grid")?.GetComponentInChildren<AcUIL_InviteFriend_Item>() != null);
			AcUIL_InviteFriend_Item item = Play.Shown("UIL_InviteFriend_Popup/ScrollView/Grid").GetComponentInChildren<AcUIL_InviteFriend_Item>();
			Assert.Equal("Fox", item.transform.Find("Label_Nickname").GetComponent<UILabel>().text);
			Play.Press("UIL_InviteFriend_Popup/ScrollView/Grid/" + item.name + "/Btn_Invite");
			// The invite must reach Fox's account carrying this room's key and the host's
			// nickname. Only then is the button's label checked for the done text.
			Play.Until(() => fox.invites.Any(x => (string)x["requestMatchingkey"] == room.RoomKey && (string)x["senderNickname"] == "Survivor"));
			Play.Until(() => item.transform.Find("Btn_Invite/Label").GetComponent<UILabel>().text == LocalizationDB.Dynamic("초대 완료"));
			Play.Press("UIL_InviteFriend_Popup/Button_Close");

			Play.Press("UIL_GameWaiting/Button_InviteAI/Button_InviteAI");
			Play.Until(() => Users() == 2);
			Assert.Equal(2, room.Players.Count);
			Play.Wait(1);   // the stamp of its joining, after which it may be pressed
			Play.Press("UIL_GameWaiting/Part_Normal/Grid_User/UIL_GameWaiting_Item", "AI_1");
			Play.Press("UIG_MessageBox/Button_OK");
			// Confirming the ban on the AI drops the grid back to one user and the server room
			// back to one player.
			Play.Until(() => Users() == 1);
			Assert.Single(room.Players);
			// A second AI is invited so the room holds two users before the start.
			Play.Press("UIL_GameWaiting/Button_InviteAI/Button_InviteAI");
			Play.Until(() => Users() == 2);
			Say("ready?");

			Play.Press("UIL_GameWaiting/Button_Start/Button_Start");
			Play.Until(() => Play.Shown("UIL_GameWaiting/Label_WaitRoomState")?.GetComponent<UILabel>().text == LocalizationDB.StringFormat("게임이 시작됩니다... {0}", 3));
			// The line said before the start must still appear exactly once after the countdown
			// begins.
			Assert.Equal(1, Said("Survivor : ready?"));
			Play.Until(() => SceneManager.GetActiveScene().name == "Ingame", 10 * Play.Second);
			Play.Until(() => room.Playing, 20 * Play.Second);
		}
	}
	[Fact]
	public void PrivateTeamRoomsHostMovesPlayersBetweenTheTeamsAndTheMatchKeepsThem()
	{
		using (new Play())
		{
			Play.PrivateTeamRoom();
			// The room starts only with six players in two teams of three.
			Play.Press("UIL_GameWaiting/Button_Start/Button_Start");
			// The message must match the localized text for SB_FM_020 and must not be the raw key
			// itself.
			Assert.Equal(LocalizationDB.Dynamic("SB_FM_020"), Play.Text("UIG_MessageBox/Label_Message"));
			Assert.NotEqual("SB_FM_020", Play.Text("UIG_MessageBox/Label_Message"));
			Play.Press("UIG_MessageBox/Button_OK");
			Say("teams?");
			// No AI is invited to a private team room: five players join it by its code.
			Assert.True(Play.Shown<AcUIButton>("UIL_GameWaiting/Button_InviteAI").IsGrayScale());
			// Five other players join by code, which makes six. The host sits in team 1 before any
			// swap.
			OtherPlayer[] others = Play.Join(5, PlayMode.TEAM_PRIVATE);
			MatchState room = Play.Me.match;
			Assert.Equal(6, room.Players.Count);
			Assert.Equal(1, room.Player(Play.Me.userNum).TeamNumber);

			Play.Press("UIL_GameWaiting/Part_Team/Button_TeamSwap");
			Play.Press("UIL_GameWaiting/Part_Team/Grid_RedTeam/UIL_GameWaiting_Item", "Survivor", "Team/Btn_ChangeTeam");
			Play.Press("UIL_GameWaiting/Part_Team/Grid_BlueTeam/UIL_GameWaiting_Item", "Player_1", "Team/Btn_ChangeTeam");
			Play.Press("UIL_GameWaiting/Part_Team/Button_TeamSwapComplete");
			// Swapping the host in the red grid with Player_1 in the blue grid moves the host to
			// team 2 and Player_1 to team 1. Player_1 now lists in the red grid, so red holds team
			// 1. The team chat line must survive the swap once, not twice.
			Play.Until(() => room.Player(Play.Me.userNum).TeamNumber == 2);
			Assert.Equal(1, Said("Survivor : teams?"));
			Assert.Equal(1, room.Players.Single(x => x.Nickname == "Player_1").TeamNumber);
			Assert.Equal(new[] { "Player_1", "Player_2", "Player_4" }, Play.Shown("UIL_GameWaiting/Part_Team/Grid_RedTeam").GetComponentsInChildren<AcUIL_GameWaiting_Item>()
				.Select(x => x.p_character.userNickname).OrderBy(x => x));

			Play.Press("UIL_GameWaiting/Button_Start/Button_Start");
			foreach (OtherPlayer other in others)
				other.Ready();
			Play.Until(() => SceneManager.GetActiveScene().name == "Ingame" && room.Playing, 30 * Play.Second);
			// The in-game team context keeps Player_1 in team 1, which shows the swap carried into
			// the battle.
			Assert.Equal(1, Ingame.inst.game.Casting<TeamGameContext>().GetTeamNumber("Player_1"));
		}
	}
}
