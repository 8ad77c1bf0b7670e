using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestScene_testa;

public class J05_LobbyNavTests
{
	static string[] Goods(string path)
	{
		return new[] { path + "/Label_Count:UILabel", path + "/Sprite_Icon:UISprite", path + "/Sprite_Icon_Plus:UISprite", path + "/Btn_Purchase", path + ":AcUIL_LobbyGlobalUI_GoodsItem" };
	}

	[Fact]
	public void NaviBarShowsEachScreensCurrenciesButtonsAndProfile()
	{
		EngineLoop.Reset();
		try
		{
			StartServerWithGameDB();
			LobbyGlobalUI();
			SignInGuest();
			AcPlayerInfo player = AcSingleton<AcPlayerInfo>.Instance;
			player.p_user.nickname = "Survivor";
			player.p_user.gem = 80;
			player.p_user.gold = 12345;

			var spec = new List<string> { "LobbyBackground/LobbyBlur:SpriteRenderer", "LobbyBackground:AcUIL_LobbyBackground",
				"NaviBar/Tb_MainGoods:UITable", "NaviBar/BuffUI/Label_Count:UILabel", "NaviBar/BuffUI:AcUIL_BuffUI", "NaviBar/Spr_BackGround:UISprite",
				"NaviBar/BTN_Hamburger/Sprite_RedDot", "NaviBar/Btn_HamburgerClose",
				"NaviBar/BTN_GoodsList", "NaviBar/Btn_GoodsListClose", "NaviBar/BTN_Back", "NaviBar/BTN_Home", "NaviBar/BTN_Record", "NaviBar/BTN_DMM",
				"NaviBar/Btn_Profile/Table_NicName:UITable", "NaviBar/Btn_Profile/Table_NicName/Label_NickName:UILabel", "NaviBar/Btn_Profile/Sprite_TournamentTitle:UISprite",
				"NaviBar/Btn_Profile/Sprite_RankIcon:UISprite", "NaviBar/Btn_Profile/Sprite_RankNumber:UISprite", "NaviBar/Btn_Profile/Label_RP:UILabel",
				"NaviBar/HamburgerWindow", "NaviBar/GoodsList/GoodsListWindow/Table_GoodsList:UITable" };
			foreach (string button in new[] { "BTN_Notify", "BTN_Evnet", "BTN_MailBox", "BTN_Community", "BTN_LiveTV", "BTN_Avatar", "BTN_Custom", "BTN_Ranking", "BTN_Setting" })
				spec.Add("NaviBar/HamburgerWindow/" + button.Replace("BTN_", "Slot_") + "/" + button + "/Label:UILabel");
			spec.Add("NaviBar/HamburgerWindow/Slot_MailBox/BTN_MailBox/Sprite_RedDot");
			spec.Add("NaviBar/HamburgerWindow/Slot_Setting/BTN_Setting/Sprite_RedDot");
			for (int i = 1; i <= 3; i++)
				spec.AddRange(Goods("NaviBar/Tb_MainGoods/Goods_" + i));
			spec.AddRange(Goods("NaviBar/GoodsList/GoodsListWindow/Btn_TabButton"));
			spec.Add("NaviBar:AcUIL_LobbyGlobalUI_NaviBar");
			Build(Resources.Load<GameObject>("UIL_LobbyGlobalUI"), spec.ToArray());
			Resources.Load<GameObject>("UIL_LobbyGlobalUI").transform.Find("LobbyBackground/LobbyBlur").GetComponent<SpriteRenderer>().material = new Material((Shader)null);

			AcUIL_LobbyGlobalUI global = AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI;
			Transform nav = global.p_lobbyNaviBar.transform;
			EngineLoop.Step();
			UILabel[] listed = nav.Find("GoodsList/GoodsListWindow/Table_GoodsList").GetComponentsInChildren<UILabel>(true);
			Assert.Equal(8, listed.Length);
			Assert.Equal("12,345", listed[1].text);

			global.ChangeScene(AcE_UI_SCENE.L_Lobby, AcE_UI_PART.None);
			Assert.False(nav.Find("BTN_Back").gameObject.activeSelf || nav.Find("BTN_Home").gameObject.activeSelf);
			Assert.Equal("Survivor", nav.Find("Btn_Profile/Table_NicName/Label_NickName").GetComponent<UILabel>().text);
			Assert.Equal(new[] { "80", "12,345", "0" }, Shown(nav));
			Assert.Equal(new[] { "Common_Icon_Gem", "Common_Icon_Gold", "Common_Icon_BearPoint" },
				Enumerable.Range(1, 3).Select(i => nav.Find("Tb_MainGoods/Goods_" + i + "/Sprite_Icon").GetComponent<UISprite>().spriteName));
			Assert.True(global.p_lobbyBackground.gameObject.activeSelf);

			global.ChangeScene(AcE_UI_SCENE.L_Experiment, AcE_UI_PART.None);
			Assert.True(nav.Find("BTN_Back").gameObject.activeSelf && nav.Find("BTN_Home").gameObject.activeSelf);
			Assert.False(nav.Find("Btn_Profile").gameObject.activeSelf);
			Assert.Equal(new[] { "12,345" }, Shown(nav));
			Assert.False(global.p_lobbyBackground.gameObject.activeSelf);

			global.ChangeScene(AcE_UI_SCENE.L_Collection, AcE_UI_PART.None);
			Assert.False(nav.Find("Tb_MainGoods").gameObject.activeSelf);

			nav.Find("BTN_Hamburger").gameObject.SendMessage("OnClick");
			Assert.True(nav.Find("HamburgerWindow").gameObject.activeSelf);
			Assert.True(global.OnBack());
			Assert.False(nav.Find("HamburgerWindow").gameObject.activeSelf);
			Assert.False(global.OnBack());
		}
		finally
		{
			GameServer.GameServerHost.Stop();
		}
	}

	static string[] Shown(Transform nav)
	{
		return Enumerable.Range(1, 3).Select(i => nav.Find("Tb_MainGoods/Goods_" + i)).Where(t => t.gameObject.activeSelf)
			.Select(t => t.Find("Label_Count").GetComponent<UILabel>().text).ToArray();
	}
}
