using System;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static TestScene_testa;

public class J15_CommunityTests
{
	[Fact]
	public void AddFriendRecommendsAnotherPlayerSendsTheRequestAndSearchesByNickname()
	{
		EngineLoop.Reset();
		try
		{
			StartServerWithGameDB();
			LobbyGlobalUI();
			var rivalLogin = new JObject { ["authProvider"] = 0, ["playerId"] = Guid.NewGuid().ToString("N"), ["userNum"] = 0 };
			JObject answer = JObject.Parse(GameServer.GameServerHost.Current.Api.Answer("POST", "/users/authenticate", null, rivalLogin.ToString(), out _));
			long rival = (long)answer["rst"]["user"]["userNum"];
			GameServer.GameServerHost.Current.Api.Find(rival).nickname = "Rival";
			SignInGuest();
			AcSingleton<AcPlayerInfo>.Instance.p_user.nickname = "Me";

			string list = "Part_Add/ScrollView:UIPanel,AcUIScrollView", grid = "Part_Add/ScrollView/Grid:UIGrid";
			GameObject community = Build(Prefab("UIL_Community"),
				"Part_Friend/ScrollView/Grid:UIGrid", "Part_Friend/ScrollView:UIPanel,AcUIScrollView", "Part_Friend/Label_ListTitle:UILabel",
				"Part_Friend/Label_ListNoData:UILabel", "Part_Friend/InfoBox:AcUIL_Community_FriendInfoBox", "Part_Friend:AcUIL_CommunityPart_Friend",
				"Part_Request/ScrollView/Grid:UIGrid", "Part_Request/ScrollView:UIPanel,AcUIScrollView", "Part_Request/Button_Delete/Label:UILabel",
				"Part_Request/Label_NoData:UILabel", "Part_Request:AcUIL_CommunityPart_Request",
				"Part_Add/Input:UIInput", grid, list, "Part_Add/Label_Empty:UILabel", "Part_Add/Label_NoData:UILabel",
				"Part_Add/Label_RecommendEmpty:UILabel", "Part_Add/Recommend_Item/Sprite_Rank:UISprite",
				"Part_Add/Recommend_Item/Sprite_TournamentTitle:UISprite", "Part_Add/Recommend_Item/Label_NicName:UILabel",
				"Part_Add/Btn_Search", "Part_Add/Btn_Request/Label:UILabel",
				"Part_Add/UserInfo/Sprite_Rank:UISprite", "Part_Add/UserInfo/Sprite_Number:UISprite", "Part_Add/UserInfo/Sprite_TournamentTitle:UISprite",
				"Part_Add/UserInfo/Label_NicName:UILabel", "Part_Add/UserInfo/Label_LevelCount:UILabel", "Part_Add/UserInfo/Label_RPCount:UILabel",
				"Part_Add/UserInfo/Label_Date:UILabel", "Part_Add/UserInfo/Label_RP:UILabel", "Part_Add/UserInfo/Label_Lv:UILabel",
				"Part_Add/UserInfo/Table:UITable", "Part_Add/UserInfo/Button_Apply/Label:UILabel", "Part_Add/UserInfo:AcUIL_Community_SearchInfo",
				"Part_Add:AcUIL_CommunityPart_AddFriend", "Btn_TabFriend/Selected", "Btn_TabRequest/Selected", "Btn_TabAdd/Selected", ":AcUIL_Community");
			Build(Prefab("UIL_Community_AddFriendItem"), "Label_NicName:UILabel", "Label_FinalConnection:UILabel",
				"Sprite_TournamentTitle:UISprite", "Sprite_Rank:UISprite", "Btn_Cancel", ":AcUIL_Community_AddFriendItem");

			AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Community, AcE_UI_PART.L_Community_AddFriend);
			AcUIL_CommunityPart_AddFriend part = AcSingleton<AcUIManager>.Instance.p_communityUI.p_partAddFriend;
			Assert.True(EngineLoop.RunUntil(() => part.p_recommendFriend != null, 3000));
			Transform add = part.transform;
			Assert.True(part.transform.parent.Find("Btn_TabAdd/Selected").gameObject.activeSelf);
			Assert.False(part.transform.parent.Find("Btn_TabFriend/Selected").gameObject.activeSelf);
			Assert.Equal("Rival", add.Find("Recommend_Item/Label_NicName").GetComponent<UILabel>().text);
			Assert.True(add.Find("Label_NoData").gameObject.activeSelf);

			add.Find("Btn_Request").gameObject.SendMessage("OnClick");
			Assert.True(EngineLoop.RunUntil(() => part.p_recommendFriend == null, 3000));
			Assert.Contains(rival, GameServer.GameServerHost.Current.Api.Find(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum).sentRequests);
			Assert.True(add.Find("Label_RecommendEmpty").gameObject.activeSelf);
			Assert.False(add.Find("Label_NoData").gameObject.activeSelf);
			AcUIL_Community_AddFriendItem[] sent = add.Find("ScrollView").GetComponentsInChildren<AcUIL_Community_AddFriendItem>(true);
			Assert.Equal(rival, Assert.Single(sent).p_info.recieveUserNum);

			add.Find("Input").GetComponent<UIInput>().value = "Rival";
			add.Find("Btn_Search").gameObject.SendMessage("OnClick");
			GameObject found = add.Find("UserInfo").gameObject;
			Assert.True(EngineLoop.RunUntil(() => found.activeSelf, 3000));
			Assert.Equal("Rival", found.transform.Find("Label_NicName").GetComponent<UILabel>().text);
			Assert.Equal(string.Empty, add.Find("Input").GetComponent<UIInput>().value);
		}
		finally
		{
			GameServer.GameServerHost.Stop();
		}
	}
}
