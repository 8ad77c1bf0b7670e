using System;
using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game's HTTP code against the game server stand-in, in the start scene.
public class Net_ErrorAnswerTests
{
	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	static UILabel Label(GameObject root, string path)
	{
		return root.transform.Find(path).GetComponent<UILabel>();
	}

	// The start scene's UI as its scene file holds it (state label, message box, loading, fade); its Start (the whole
	// boot) stays off.
	static AcUIS_StartSceneUI StartScene()
	{
		EngineLoop.Reset();
		PlayerPrefs.DeleteAll();
		SceneManager.buildSceneNames.Clear();
		SceneManager.buildSceneNames.AddRange(Enum.GetNames(typeof(AcE_GAMESCENE_TYPE)));
		GameObject root = new GameObject("UIS_StartSceneUI");
		root.SetActive(false);
		Child(root, "State_Label").AddComponent<UILabel>();
		GameObject box = Child(root, "UIS_MessageBox");
		Child(box, "Label_Title").AddComponent<UILabel>();
		Child(box, "Label_Message").AddComponent<UILabel>();
		Child(Child(box, "Button_OK"), "Label").AddComponent<UILabel>();
		Child(Child(box, "Button_Cancel"), "Label").AddComponent<UILabel>();
		box.AddComponent<AcUIG_MessageBox>();
		box.SetActive(false);
		Child(root, "UIS_Loading").AddComponent<AcUIG_Loading>().gameObject.SetActive(false);
		Child(root, "UIS_FadeInOut").AddComponent<UIPanel>().gameObject.AddComponent<AcUIG_FadeInOut>();
		AcUIS_StartSceneUI scene = root.AddComponent<AcUIS_StartSceneUI>();
		scene.enabled = false;
		root.SetActive(true);
		return scene;
	}

	[Fact]
	public void AnAnswerWithoutSessionReachesTheErrorHandler()
	{
		AcUIS_StartSceneUI scene = StartScene();
		GameServerHost.Start();
		try
		{
			RequestDelegateError error = null;
			RequestDelegate.request<LobbyApi.LobbyInitResult>(LobbyApi.lobby(), false, (err, res) => error = err);
			Assert.True(EngineLoop.RunUntil(() => error != null, 600));

			Assert.Equal(BlackSurvival.Model.ErrorType.SESSION_EXPIRED, error.errorType);
			Assert.Equal(ErrorAction.LOGIN, error.errorAction);
			Assert.True(scene.transform.Find("UIS_MessageBox").gameObject.activeSelf);
			Assert.Equal(LocalizationDB.Dynamic("서버와 세션이 만료"), Label(scene.gameObject, "UIS_MessageBox/Label_Message").text);
		}
		finally
		{
			GameServerHost.Stop();
		}
	}
}
