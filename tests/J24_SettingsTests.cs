using UnityEngine;
using Xunit;
using static TestScene_testc;

public class J24_SettingsTests
{
	[Fact]
	public void GameTabSavesTheNewBattleLineOnTheServer()
	{
		EngineLoop.Reset();
		GameServer.GameServerHost.Start();
		try
		{
			AcUIG_MessageBox box = Lobby();
			SignInGuest();
			GameObject prefab = TestScene_testa.Prefab("UIL_SettingPopup");
			foreach (string tab in new[] { "Btn_Basic", "Btn_Game", "Btn_Steam" })
				Path<UILabel>(prefab, tab + "/Label");
			Path<UILabel>(prefab, "Label_SettingTitle");
			GameObject game = Path(prefab, "Setting_Game");
			Path<UIInput>(game, "Input_WatchWord");
			Path<UIInput>(game, "Input_LastWord");
			foreach (string toggle in new[] { "Live2d", "SkillEffect", "MatchingVibration", "VeteranAlert", "InvenTypeAutoChange" })
			{
				Path<UISprite>(game, "Toggle_" + toggle + "/Sprite_Toogle");
				Path<AcUIToggleOnOff>(game, "Toggle_" + toggle);
			}
			Path(game, "Btn_WatchWord");
			Path(game, "Btn_LastWord");
			game.AddComponent<AcUIL_Setting_Game>();
			prefab.AddComponent<AcFadeControl>();
			prefab.AddComponent<AcUIL_SettingPopup>();

			AcUIL_SettingPopup popup = AcSingleton<AcUIPopupManager>.Instance.p_setting;
			popup.SetData();
			EngineLoop.Step();
			GameObject gameTab = popup.transform.Find("Setting_Game").gameObject;
			Assert.False(gameTab.activeSelf);
			Click(popup, "Btn_Game");
			EngineLoop.Step();
			Assert.True(gameTab.activeSelf);

			UIInput watchWord = gameTab.transform.Find("Input_WatchWord").GetComponent<UIInput>();
			watchWord.value = "Run while you can";
			Click(gameTab.GetComponent<AcUIL_Setting_Game>(), "Btn_WatchWord");
			Assert.True(EngineLoop.RunUntil(() => Label(box, "Label_Message") == LocalizationDB.Dynamic("전투대사가 변경 되었습니다."), 600));
			Assert.Equal("Run while you can", AcSingleton<AcPlayerInfo>.Instance.p_user.watchword);
			Assert.Equal("Run while you can", watchWord.defaultText);
			Assert.Equal(string.Empty, watchWord.value);
			Assert.Equal("Run while you can", GameServer.GameServerHost.Current.Api.Find(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum).watchword);
		}
		finally
		{
			GameServer.GameServerHost.Stop();
		}
	}
}
