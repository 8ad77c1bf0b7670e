using UnityEngine;
using Xunit;
using static TestScene_testa;

public class J27_AdminTests
{
	[Fact]
	public void AdminPopupShowsTheServersLeagueAndItsSkinBuyingIsRefusedByTheServerWhenUnpaid()
	{
		EngineLoop.Reset();
		try
		{
			StartServerWithGameDB();
			LobbyGlobalUI();
			TestScene_testc.SignInGuest();
			GameServer.Account account = GameServer.GameServerHost.Current.Api.Find(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum);
			GameObject prefab = Prefab("UIL_AdminPopup");
			foreach (string combo in new[] { "Combo_League", "Combo_Grade" })
				Build(prefab, combo + "/ScrollView/Grid:UIGrid", combo + "/ScrollView:UIPanel,AcUIScrollView", combo + "/Label_Select:UILabel", combo + "/Arrow",
					combo + "/ListBox", combo + "/ListItem/Sprite_SelectBG:UISprite", combo + "/ListItem/Label_Type:UILabel", combo + "/ListItem:AcUIButton",
					combo + "/Btn_SeletedBox", combo + ":AcUIComboBox");
			foreach (string button in new[] { "Currency", "ResetCurrency", "Skins", "Characters", "EnterRevival", "EnterDead", "UserInit", "Reconnect",
				"RemoveUserNumber", "Gacha", "HideLeague", "RestTournament", "LeagueFox", "LeagueWolf", "LeagueLion", "LeagueReset" })
				Build(prefab, "Btn_" + button);
			Build(prefab, ":AcFadeControl", ":AcUIL_AdminPopup");

			AcUIL_AdminPopup popup = AcSingleton<AcUIPopupManager>.Instance.p_admin;
			popup.SetData(null);
			Assert.True(EngineLoop.RunUntil(() => !AcSingleton<AcUIManager>.Instance.p_loading.p_isLoading, 3000));
			EngineLoop.Run(30);
			Assert.Equal(AcSingleton<AcPlayerInfo>.Instance.p_user.league.GetLocalizationName(), popup.transform.Find("Combo_League/Label_Select").GetComponent<UILabel>().text);

			int skins = account.skins.Count;
			AcUIG_MessageBox box = AcSingleton<AcUIManager>.Instance.p_messageBox;
			popup.transform.Find("Btn_Skins").gameObject.SendMessage("OnClick");
			Assert.True(EngineLoop.RunUntil(() => box.gameObject.activeSelf, 3000));
			Assert.Equal("not enough GEM", box.transform.Find("Label_Title").GetComponent<UILabel>().text);
			Assert.Equal(skins, account.skins.Count);
		}
		finally
		{
			GameServer.GameServerHost.Stop();
		}
	}
}
