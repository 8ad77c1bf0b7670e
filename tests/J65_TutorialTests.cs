using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static TestScene_testa;

public class J65_TutorialTests
{
	static GameObject Labelled(GameObject parent, string name)
	{
		GameObject button = TestScene_testd.Child(parent, name);
		TestScene_testd.Child(button, "Label", typeof(UILabel));
		return button;
	}

	[Fact]
	public void ANewUserInTheLobbyIsWalkedFromGameReadyToCombatTrainingAndTheGuideIsSavedAsDone()
	{
		EngineLoop.Reset();
		SceneManager.buildSceneNames = new List<string>(System.Enum.GetNames(typeof(AcE_GAMESCENE_TYPE)));
		AcSingleton<AcResourceManager>.Instance.Init();
		Prefab("TutorialUI_CombatTrainingGuide", typeof(UIPanel), typeof(AcTutorialUI_CombatTrainingGuide));
		TestScene_testd.Child(Resources.Load<GameObject>("TutorialUI_CombatTrainingGuide"), "StepObject");
		Prefab("TutorialUI_GuideArrow", typeof(UISprite));
		AcSingleton<AcPlayerInfo>.Instance.Initialize(new UserApi.UserIdentity(), new User { userNum = 1, nickname = "Rookie" });
		AcSingleton<AcUserConfig>.Instance.SetOldUser(false);
		AcTutorialManager tutorials = AcSingleton<AcTutorialManager>.Instance;
		tutorials.ResetDB();

		AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.LobbyScene);
		EngineLoop.Step();
		new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
		new GameObject("AcGlobalObject").AddComponent<AcGlobalObject>();
		List<string> clicked = new List<string>();
		GameObject lobby = new GameObject("UIL_Lobby");
		Labelled(lobby, "Btn_GameReady");
		AcUIButton.EventClick(lobby, "Btn_GameReady", () => clicked.Add("GameReady"));
		GameObject gameReady = new GameObject("UIL_GameReady");
		Labelled(gameReady, "UIL_Tab_02");
		AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_GameReady, gameReady, "UIL_Tab_02", () => clicked.Add("SinglePlay"));
		Labelled(gameReady, "Btn_Combat");
		AcUIButton.EventClick(gameReady, "Btn_Combat", () => clicked.Add("Combat"));

		EngineLoop.Run(10);
		Assert.Null(tutorials.p_curTutorial);
		AcSingleton<AcPlayerInfo>.Instance.LobbyInEvnetFinish();
		EngineLoop.Run(10);
		Assert.Equal(1, tutorials.p_curTutorial.p_key);
		GameObject tutorial = GameObject.Find("Tutorial");

		foreach (string step in new[] { "Btn_GameReady", "UIL_Tab_02", "Btn_Combat" })
		{
			Transform focus = null;
			Assert.True(EngineLoop.RunUntil(() => (focus = tutorial.transform.Find("StepObject/Step" + (clicked.Count + 1) + "/" + step)) != null, 60));
			focus.gameObject.SendMessage("OnClick");
		}

		Assert.Equal(new[] { "GameReady", "SinglePlay", "Combat" }, clicked);
		Assert.Null(tutorials.p_curTutorial);
		Assert.True(tutorials.IsComplete(1));
		Assert.True(AcSingleton<AcUserConfig>.Instance.GetTutorialList(1));
		EngineLoop.Run(3);
		Assert.Null(GameObject.Find("Tutorial"));
		EngineLoop.Reset();
	}
}
