using System;
using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The start scene's version check, sign-in and game data steps against the game server stand-in.
public class Net_StartSceneStepsTests
{
	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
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
		Child(root, "Step_VersionCheck").AddComponent<AcUIS_Step_VersionCheck>();
		Child(root, "Step_LoginRequest").AddComponent<AcUIS_Step_Login>();
		Child(root, "Step_GameDBLoad").AddComponent<AcUIS_Step_GameDBLoad>();
		AcDownloadManager.Create();
		AcUIS_StartSceneUI scene = root.AddComponent<AcUIS_StartSceneUI>();
		scene.enabled = false;
		root.SetActive(true);
		return scene;
	}

	static void RunStep(AcUIS_StartSceneUI scene, string name)
	{
		GameObject step = scene.transform.Find(name).gameObject;
		step.GetComponent<AcUIS_StepBase>().Excute(scene);
		Assert.True(EngineLoop.RunUntil(() => !step.activeSelf, 600), name + " did not end");
	}

	[Fact]
	public void VersionCheckSignInAndGameDataGoThroughTheServer()
	{
		AcUIS_StartSceneUI scene = StartScene();
		string url = GameServerHost.Start();
		try
		{
			RunStep(scene, "Step_VersionCheck");
			Assert.StartsWith(url + "/cdn/", AcDownloadManager.CDN_URL);

			RunStep(scene, "Step_LoginRequest");
			Assert.Equal(AuthProvider.NONE, AcSingleton<AcPlayerInfo>.Instance.p_userIdentity.authProvider);
			Assert.NotNull(GameServerHost.Current.Api.Find(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum));

			RunStep(scene, "Step_GameDBLoad");
			Assert.Equal("AC-01", GameDB.character.Find(1).Code);
		}
		finally
		{
			GameServerHost.Stop();
		}
	}
}
