using System;
using System.IO;
using BlackSurvival.Model;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static TestScene_testa;

public class UI_StartSceneTests
{
	static GameObject Find(GameObject root, string path)
	{
		return root.transform.Find(path).gameObject;
	}

	// The start scene's UI as its scene file holds it: the state label, the terms, the start scene's own message box,
	// loading and fade, and the terms step. Its Start (the whole boot) stays off: each test drives the part it tests.
	static AcUIS_StartSceneUI StartSceneUI()
	{
		GameObject root = new GameObject("UIS_StartSceneUI");
		root.SetActive(false);
		Child<UILabel>(root, "State_Label");
		GameObject terms = Child(root, "UIS_AccessTerms");
		for (int i = 1; i <= 2; i++)
		{
			Child<UILabel>(Child<UISprite>(terms, "BTN_AccessTerms_" + i).gameObject, "Label");
			GameObject text = Child(terms, "AccessTerms_" + i);
			Child<UILabel>(text, "Label_AccessTerms_Subtitle");
			Child<UILabel>(text, "Label_AccessTerms_Desc");
		}
		terms.AddComponent<AcUIS_AccessTerms>();
		MessageBox(Child(root, "UIS_MessageBox"));
		Child<AcUIG_Loading>(root, "UIS_Loading").gameObject.SetActive(false);
		Child<UIPanel>(root, "UIS_FadeInOut").gameObject.AddComponent<AcUIG_FadeInOut>();
		Child<AcUIS_Step_TermsAgree>(root, "Step_TermsAgree");
		AcUIS_StartSceneUI scene = root.AddComponent<AcUIS_StartSceneUI>();
		scene.enabled = false;
		root.SetActive(true);
		return scene;
	}

	[Fact]
	public void TermsStepEndsOnceBothTermsAreAgreedAndTheFadeThenHandsOverToTheLobby()
	{
		EngineLoop.Reset();
		PlayerPrefs.DeleteAll();
		SceneManager.buildSceneNames.Clear();
		SceneManager.buildSceneNames.AddRange(Enum.GetNames(typeof(AcE_GAMESCENE_TYPE)));
		AcSingleton<AcPlayerInfo>.Instance.Initialize(null, new User { nickname = "Nadja" });
		AcUIS_StartSceneUI scene = StartSceneUI();
		AcSingleton<AcUIManager>.Instance.p_fadeInOut.FadeOut();
		GameObject step = Find(scene.gameObject, "Step_TermsAgree");

		step.GetComponent<AcUIS_Step_TermsAgree>().Excute(scene);
		Assert.True(scene.p_accessTerms.gameObject.activeSelf);
		Assert.Equal("Doing terms agreement", Find(scene.gameObject, "State_Label").GetComponent<UILabel>().text);

		Find(scene.gameObject, "UIS_AccessTerms/BTN_AccessTerms_1").SendMessage("OnClick");
		Assert.Equal("Btn_Main", Find(scene.gameObject, "UIS_AccessTerms/BTN_AccessTerms_1").GetComponent<UISprite>().spriteName);
		Assert.True(step.activeSelf);

		Find(scene.gameObject, "UIS_AccessTerms/BTN_AccessTerms_2").SendMessage("OnClick");
		Assert.False(scene.p_accessTerms.gameObject.activeSelf);
		Assert.False(step.activeSelf);

		UIPanel fade = AcSingleton<AcUIManager>.Instance.p_fadeInOut.GetComponent<UIPanel>();
		EngineLoop.RunFor(1f);
		Assert.InRange(fade.alpha, 0.3f, 0.6f);
		Assert.Equal((int)AcE_GAMESCENE_TYPE.StartScene, SceneManager.GetActiveScene().buildIndex);
		EngineLoop.RunFor(1.5f);
		Assert.Equal((int)AcE_GAMESCENE_TYPE.LobbyScene, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void BackKeyInTheStartSceneAsksToQuitAndTheBoxCallsBackWithTheButtonPressed()
	{
		EngineLoop.Reset();
		SceneManager.buildSceneNames.Clear();
		SceneManager.buildSceneNames.AddRange(Enum.GetNames(typeof(AcE_GAMESCENE_TYPE)));
		GameObject box = Find(StartSceneUI().gameObject, "UIS_MessageBox");

		AcSingleton<AcUIManager>.Instance.OnBack();
		Assert.True(box.activeSelf);
		Assert.Equal(LocalizationDB.Dynamic("종료"), Find(box, "Label_Title").GetComponent<UILabel>().text);
		Assert.Equal(LocalizationDB.Dynamic("게임을 종료하시겠습니까?"), Find(box, "Label_Message").GetComponent<UILabel>().text);
		Assert.Equal(LocalizationDB.Dynamic("아니오"), Find(box, "Button_Cancel/Label").GetComponent<UILabel>().text);

		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try
		{
			Find(box, "Button_OK").SendMessage("OnClick");
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.False(box.activeSelf);
		Assert.Contains("Application.Quit", log.ToString());
	}
}
