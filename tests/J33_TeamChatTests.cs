using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static TestScene_testc;

public class J33_TeamChatTests
{
	[Fact]
	public void TeamChatListsTheOtherMatesWithTheirLeagueAndShowsTheRoomChatWhenOpened()
	{
		EngineLoop.Reset();
		GameServer.GameServerHost.Start();
		try
		{
			Lobby();
			SignInGuest();
			GameData();
			GameObject chatItem = TestScene_testa.Prefab("UIL_Chat_Item");
			Path<UILabel>(chatItem, "Label");
			chatItem.AddComponent<AcUIL_Chat_Item>();

			GameObject go = new GameObject("TeamChat");
			Path<UILabel>(go, "Label_Title");
			Path(go, "Btn_Close");
			List<AcUIL_LobbyTeamChat_User_Item> items = new List<AcUIL_LobbyTeamChat_User_Item>();
			for (int i = 0; i < 3; i++)
			{
				GameObject user = Path(go, "User_" + i);
				Path<UISprite>(user, "Sprite_League/Sprite_Tier");
				Path<UISprite>(user, "Sprite_League");
				Path<UITexture>(user, "Texture_Character");
				Path<UISprite>(user, "Table/Sprite_TournamentTitle");
				Path<UILabel>(user, "Table/Label_NicName");
				Path<UITable>(user, "Table");
				Path(user, "Sprite_Empty");
				items.Add(user.AddComponent<AcUIL_LobbyTeamChat_User_Item>());
			}
			GameObject chat = Path(go, "Chat");
			Path<UIGrid>(chat, "ScrollView/Grid");
			Path<UIPanel>(chat, "ScrollView");
			Path<AcUIScrollView>(chat, "ScrollView");
			UIInput input = Path<UIInput>(chat, "Input_Chat");
			input.label = Path<UILabel>(chat, "Input_Chat/Label");
			chat.AddComponent<AcUIL_Chat_Matching>();
			AcUIL_LobbyTeamChat teamChat = go.AddComponent<AcUIL_LobbyTeamChat>();
			teamChat.Init();
			Assert.Equal(LocalizationDB.Dynamic("대화를 할 수 있습니다."), input.label.text);

			long me = AcSingleton<AcPlayerInfo>.Instance.p_user.userNum;
			AcSingleton<AcNetworkManager>.Instance.p_teamRoomUserList = new List<MatchingUser>
			{
				new MatchingUser { userNum = me, nickname = "Me", rankPoint = 300, isHost = true },
				new MatchingUser { userNum = me + 1, nickname = "Fox", rankPoint = 1250 },
				new MatchingUser { userNum = me + 2, nickname = "Rookie", rankPoint = 0, batchEnd = true },
			};
			teamChat.UpdateData();

			Assert.Equal("Fox", Label(items[0], "Table/Label_NicName"));
			Assert.Equal("LeagueIcon_FOX1", items[0].transform.Find("Sprite_League").GetComponent<UISprite>().spriteName);
			Assert.Equal("League_Level_1", items[0].transform.Find("Sprite_League/Sprite_Tier").GetComponent<UISprite>().spriteName);
			Assert.False(items[0].transform.Find("Sprite_Empty").gameObject.activeSelf);
			Assert.Equal("Rookie", Label(items[1], "Table/Label_NicName"));
			Assert.Equal("LeagueIcon_NONE", items[1].transform.Find("Sprite_League").GetComponent<UISprite>().spriteName);
			Assert.False(items[1].transform.Find("Sprite_League/Sprite_Tier").gameObject.activeSelf);
			Assert.Equal(string.Empty, Label(items[2], "Table/Label_NicName"));
			Assert.True(items[2].transform.Find("Sprite_Empty").gameObject.activeSelf);
			Assert.False(items[2].transform.Find("Sprite_League").gameObject.activeSelf);

			teamChat.Close();
			new GameObject("MatchingSocket").AddComponent<MatchingSocket>().CreateChat("Fox", "ready?");
			teamChat.Open();
			EngineLoop.Step();
			UILabel[] lines = chat.transform.Find("ScrollView/Grid").GetComponentsInChildren<UILabel>();
			Assert.Single(lines);
			Assert.Equal("Fox : ready?", lines[0].text);
		}
		finally
		{
			AcSingleton<AcNetworkManager>.Instance.p_teamRoomUserList = null;
			GameServer.GameServerHost.Stop();
		}
	}
}
