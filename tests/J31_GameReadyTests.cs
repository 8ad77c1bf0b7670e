using UnityEngine;
using BlackSurvival.Model;
using Xunit;
using static TestScene_testc;

public class J31_GameReadyTests
{
	[Fact]
	public void ChoosingNormalModeShowsTheSettingsBoostersAndTheLeaguesStartButtons()
	{
		EngineLoop.Reset();
		GameServer.GameServerHost.Start();
		try
		{
			GameData();
			SignInGuest();
			AcSingleton<AcPlayerInfo>.Instance.p_upgradeLeagueInfo = null; // a fresh client: no league promotion under way
			TestScene_testa.LobbyGlobalUI();
			TestScene_testa.Build(Resources.Load<GameObject>("UIL_LobbyGlobalUI"), "NaviBar:AcUIL_LobbyGlobalUI_NaviBar");
			GameObject item = TestScene_testa.Prefab("UIL_GameReady_Booster_Item");
			foreach (string path in new[] { "Sprite_Icon", "Sprite_PriceIcon" })
				Path<UISprite>(item, path);
			Path<UILabel>(item, "Label_Count");
			Path<UILabel>(item, "Label_Price");
			Path(item, "Sprite_Selected");
			item.AddComponent<AcUIL_GameReady_Booster_Item>();

			GameObject prefab = TestScene_testa.Prefab("UIL_GameReady");
			foreach (string tab in new[] { "Tab/UIL_Tab_01", "Tab/UIL_Tab_02" })
			{
				Path<UILabel>(prefab, tab + "/Label_Selected");
				Path<UILabel>(prefab, tab + "/Label_UnSelected");
			}
			Path<UILabel>(prefab, "Info/Label");
			TestScene_testb.Skin(prefab.transform, "UIL_SkinRenderer");
			for (int i = 1; i <= 3; i++)
			{
				if (i < 3)
				{
					Path<UILabel>(prefab, "Grid_Btn_Limited/Btn_Main_0" + i + "/Label");
					Path<UILabel>(prefab, "Grid_Btn_Limited/Btn_Main_0" + i + "/Label_Limited");
					Path<AcUIButton>(prefab, "Grid_Btn_Limited/Btn_Main_0" + i);
				}
				Path<UILabel>(prefab, "Grid_Btn_Normal/Btn_Main_0" + i + "/Label");
				Path<AcUIButton>(prefab, "Grid_Btn_Normal/Btn_Main_0" + i);
			}
			GameObject settingPrefab = Path(prefab, "UIL_GameReadySetting");
			Path(settingPrefab, "Title/Label_Title/Btn_Help");
			Path(settingPrefab, "Title/Label_Title/Btn_Tip");
			Path<UILabel>(settingPrefab, "Title/Label_Title");
			foreach (string part in new[] { "Perk", "Potential" })
			{
				Path<UILabel>(settingPrefab, "MatchingSetting/" + part + "/Label_Name");
				Path<UISprite>(settingPrefab, "MatchingSetting/" + part + "/Sprite_Icon");
			}
			foreach (string part in new[] { "Booster", "SupplyBox" })
			{
				Path<UIGrid>(settingPrefab, "MatchingSetting/" + part + "/ScrollView/Grid");
				Path<UIPanel>(settingPrefab, "MatchingSetting/" + part + "/ScrollView");
				Path<AcUIScrollView>(settingPrefab, "MatchingSetting/" + part + "/ScrollView");
			}
			Path(settingPrefab, "MatchingSetting/SupplyBox/Btn_Help");
			Path(settingPrefab, "MatchingSetting/SupplyBox/Btn_Lock");
			Path<AcUIL_GameReady_Perk>(settingPrefab, "MatchingSetting/Perk");
			Path<AcUIL_GameReady_Potential>(settingPrefab, "MatchingSetting/Potential");
			Path<AcUIL_GameReady_Booster>(settingPrefab, "MatchingSetting/Booster");
			Path<AcUIL_GameReady_SupplyBox>(settingPrefab, "MatchingSetting/SupplyBox");
			settingPrefab.AddComponent<AcUIL_GameReadySetting>();

			GameObject multi = Path(prefab, "Part_MultiPlay");
			foreach (string game in new[] { "Btn_ClassicGame", "Btn_TeamGame" })
			{
				Path<TweenRotation>(multi, "Table_MultiPlay/" + game + "/Sprite_Arrow");
				Path<UILabel>(multi, "Table_MultiPlay/" + game + "/Label");
			}
			string rank = "Table_MultiPlay/Btn_ClassicGame/Grid_Btns/Btn_RankMode/";
			Path(multi, rank + "Sprite_Selected_Bg");
			Path<UISprite>(multi, rank + "Sprite_Icon");
			Path<UILabel>(multi, rank + "Label_Title");
			Path(multi, rank + "Sprite_LockIcon");
			for (int i = 1; i <= 3; i++)
				Path(multi, rank + "Promotion/PromotionIcons/Sprite_Round_0" + i + "/Sprite_Selected");
			Path<UILabel>(multi, rank + "Promotion/Label_RP");
			Path<UILabel>(multi, rank + "Promotion/Label_PromotionRP");
			foreach (string mode in new[] { "Btn_ClassicGame/Grid_Btns/Btn_NomalMode", "Btn_ClassicGame/Grid_Btns/Btn_PrivateMode",
				"Btn_TeamGame/Grid_Btns/Btn_NormalMode", "Btn_TeamGame/Grid_Btns/Btn_TogetherMode", "Btn_TeamGame/Grid_Btns/Btn_PrivateMode" })
			{
				Path(multi, "Table_MultiPlay/" + mode + "/Sprite_Selected_Bg");
				Path(multi, "Table_MultiPlay/" + mode + "/Sprite_Icon");
				Path<UILabel>(multi, "Table_MultiPlay/" + mode + "/Label_Title");
			}
			Path<UITable>(multi, "Table_MultiPlay");
			multi.AddComponent<AcUIL_GameReadyPart_MultiPlay>();
			Path<AcUIL_GameReadyPart_SinglePlay>(prefab, "Part_SinglePlay").gameObject.SetActive(false);
			Path<AcUIL_GameReadyPart_TeamRoom>(prefab, "Part_TeamRoom").gameObject.SetActive(false);
			prefab.AddComponent<AcUIL_GameReady>();
			AcUIManager ui = AcSingleton<AcUIManager>.Instance;

			ui.ChangeScene(AcE_UI_SCENE.L_GameReady, AcE_UI_PART.L_GameReady_MultiPlay);
			AcUIL_GameReady ready = Object.FindObjectOfType<AcUIL_GameReady>();
			Assert.Equal(AcE_UI_SCENE.L_GameReady, ui.p_curUIScene);
			Assert.False(ready.p_gameReadySetting.gameObject.activeSelf);
			Click(ready, "Part_MultiPlay/Table_MultiPlay/Btn_ClassicGame/Grid_Btns/Btn_NomalMode");
			Assert.True(EngineLoop.RunUntil(() => ready.p_gameReadySetting.gameObject.activeSelf, 600));

			Assert.Equal(PlayMode.NORMAL, AcSingleton<AcPlayerInfo>.Instance.p_PlayMode);
			NormalMatchingMode[] modes = AcSingleton<AcPlayerInfo>.Instance.p_user.league.GetDifficulty();
			Assert.Equal(LocalizationDB.StringFormat("{0} 시작", modes[modes.Length - 1].GetName()), Label(ready, "Grid_Btn_Limited/Btn_Main_01/Label"));
			Assert.True(ready.transform.Find("Grid_Btn_Limited").gameObject.activeSelf);
			Assert.False(ready.transform.Find("Grid_Btn_Normal").gameObject.activeSelf);
			Transform setting = ready.p_gameReadySetting.transform;
			Assert.True(setting.Find("Title/Label_Title/Btn_Tip").gameObject.activeSelf);
			Assert.False(setting.Find("Title/Label_Title/Btn_Help").gameObject.activeSelf);
			Assert.False(setting.Find("MatchingSetting/SupplyBox/Btn_Lock").gameObject.activeSelf);
			Assert.Equal(4, setting.Find("MatchingSetting/SupplyBox/ScrollView").GetComponent<AcUIScrollView>().GetItemList<AcUIL_GameReady_Booster_Item>().Count);
		}
		finally
		{
			GameServer.GameServerHost.Stop();
		}
	}
}
