using System.Linq;
using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class J32_MatchingTests
{
	static int Users()
	{
		return Play.Shown("UIL_GameWaiting/Part_Normal/Grid_User").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf);
	}

	[Fact]
	public void PrivateRoomListsTheJoinedUsersAndAnAiAndItsHostStartsTheCountdownIntoTheBattle()
	{
		using (new Play())
		{
			Play.Press("UIL_Lobby/Btn_GameReady");
			Play.Press("UIL_GameReady/Part_MultiPlay/Table_MultiPlay/Btn_ClassicGame");
			Play.Until(() => Play.Shown("UIL_GameReady/Grid_Btn_Limited/Btn_Main_01") != null);
			Play.Press("UIL_GameReady/Part_MultiPlay/Table_MultiPlay/Btn_ClassicGame/Grid_Btns/Btn_PrivateMode");
			Play.Until(() => Play.Shown("UIL_GameReady/Grid_Btn_Normal/Btn_Main_02") != null);
			Play.Press("UIL_GameReady/Grid_Btn_Normal/Btn_Main_02");
			Play.Until(() => Play.Shown("UIL_GameWaiting/Button_Start") != null);
			MatchState room = Play.Me.match;
			Assert.Equal(LocalizationDB.StringFormat("방 코드 : {0}", room.RoomKey), Play.Text("UIL_GameWaiting/RoomInfo/Label_RoomCode"));
			Assert.Equal(1, Users());

			Play.Press("UIL_GameWaiting/Button_InviteAI/Button_InviteAI");
			Play.Until(() => Users() == 2);
			Assert.Equal(2, room.Players.Count);
			Play.Press("UIL_GameWaiting/UIL_Chat/Button_Chat");
			Play.Type("UIL_GameWaiting/UIL_Chat/Label_Input", "ready?");
			Play.Shown<UIInput>("UIL_GameWaiting/UIL_Chat/Label_Input").Submit();
			Play.Until(() => Play.Shown("UIL_GameWaiting/UIL_Chat/ChatLog/ScrollView/Grid").GetComponentsInChildren<UILabel>().Any(l => l.text == "Survivor : ready?"));

			Play.Press("UIL_GameWaiting/Button_Start/Button_Start");
			Play.Until(() => Play.Shown("UIL_GameWaiting/Label_WaitRoomState")?.GetComponent<UILabel>().text == LocalizationDB.StringFormat("게임이 시작됩니다... {0}", 3));
			Play.Until(() => SceneManager.GetActiveScene().name == "Ingame", 10 * Play.Second);
			Play.Until(() => room.Playing, 20 * Play.Second);
		}
	}
}
