using BlackSurvival.Model;
using GameServer;
using Scenario;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static TestScene_testa;

public class J63_IntroTests
{
	// The story scene's shared popup under its camera, as the scene file holds it.
	static PopUpControl Popup()
	{
		GameObject popup = TestScene_testd.Child(Camera.main.gameObject, "PopUp");
		popup.SetActive(false);
		foreach (string path in new[] { "Title", "Sprite_Error", "Reward", "Price" })
			TestScene_testd.Child(popup, path);
		foreach (string path in new[] { "Label_Title", "Label_Desc" })
			TestScene_testd.Child(popup, path, typeof(UILabel));
		foreach (string parent in new[] { "Btn_Left", "Btn_Right", "Reward", "Price" })
		{
			GameObject holder = popup.transform.Find(parent)?.gameObject ?? TestScene_testd.Child(popup, parent);
			TestScene_testd.Child(holder, "Label", typeof(UILabel));
			if (parent == "Reward" || parent == "Price")
				TestScene_testd.Child(holder, "Sprite_Icon", typeof(UISprite));
		}
		TestScene_testd.Child(popup, "Input", typeof(UIInput));
		popup.AddComponent<FadeControl>();
		return popup.AddComponent<PopUpControl>();
	}

	[Fact]
	public void ANewPlayerNamesThemselvesInTheIntroStoryAndGoesOnToTheLobby()
	{
		EngineLoop.Reset();
		AcSingleton<AcNetworkManager>.Instance.isSigninSession = false;
		try
		{
			Assert.Null(Host.Program.Start(null, 60 * 180));
			Assert.Equal((int)AcE_GAMESCENE_TYPE.Story, SceneManager.GetActiveScene().buildIndex);
			Assert.Equal("", AcSingleton<AcPlayerInfo>.Instance.p_user.nickname);

			PopUpControl popup = Popup();
			Prefab("CreateNicknameUI", typeof(ScenarioUI.CreateNicknameUI));
			TestScene_testd.Child(Resources.Load<GameObject>("CreateNicknameUI"), "Icon_Loading_Rotate", typeof(UISprite));
			Prefab("EffectLabel", typeof(UILabel));
			TestScene_testd.Child(Resources.Load<GameObject>("EffectLabel"), "ShadowLabel", typeof(UILabel));
			Prefab("intro_MiniMap", typeof(UIPanel));
			Prefab("SupporterNadja", typeof(UIPanel));
			ScenarioLoader.Instance.Clear();
			ScenarioLoader.Instance.AddScenario(new ScenarioInfo { id = "0", data =
				"<scenario><methodLoader namespace='Intro'/><createNickname/><sceneLoad scene='LobbyScene'/></scenario>" });
			TestScene_testd.ScenarioObject().AddComponent<ScenarioManager>();

			Assert.True(EngineLoop.RunUntil(() => popup.gameObject.activeSelf, 60));
			Transform box = popup.transform;
			Assert.Equal(LocalizationDB.Dynamic("게임에서 사용할 이름을 정해주세요"), box.Find("Label_Desc").GetComponent<UILabel>().text);
			Assert.True(box.Find("Input").gameObject.activeSelf);

			box.Find("Input").GetComponent<UIInput>().value = "Newbie";
			Object.FindObjectOfType<ScenarioUI.CreateNicknameUI>().OnClickNickNameChange();
			Assert.True(EngineLoop.RunUntil(() => box.Find("Label_Title").GetComponent<UILabel>().text == LocalizationDB.Dynamic("닉네임 확인"), 600));
			Assert.False(box.Find("Input").gameObject.activeSelf);
			Assert.Equal("", AcSingleton<AcPlayerInfo>.Instance.p_user.nickname);

			box.Find("Btn_Left").gameObject.SendMessage("OnClick");
			Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().buildIndex == (int)AcE_GAMESCENE_TYPE.LobbyScene, 600));
			Assert.Equal("Newbie", AcSingleton<AcPlayerInfo>.Instance.p_user.nickname);
			Assert.Equal("Newbie", GameServerHost.Current.Api.Find(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum).nickname);
		}
		finally
		{
			ScenarioLoader.Instance.Clear();
			GameServerHost.Stop();
			EngineLoop.Reset();
			AcSingleton<AcNetworkManager>.Instance.isSigninSession = false;
		}
	}
}
