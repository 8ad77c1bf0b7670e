using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// What the lobby jobs' tests share: a guest signed in as the login step does, the lobby scene, and named children as a
// prefab holds them.
public static class TestScene_testa
{
	public static void SignInGuest()
	{
		UserApi.LoginResult login = null;
		AuthTokenAcquirer.Create(AuthProvider.NONE).FetchToken((error, provider, token) =>
			RequestDelegate.request<UserApi.LoginResult>(UserApi.authenticate(provider, token, 0), false, (err, res) => login = res));
		Assert.True(EngineLoop.RunUntil(() => login != null, 3000));
		ApiRequestHandler.InitSessionHeader(login.session.shardNum, login.session.sessionKey);
		AcSingleton<AcPlayerInfo>.Instance.Initialize(login.userIdentity, login.user);
	}

	// The lobby scene loaded, with its main camera and the global UI root from the asset bundles.
	public static void LobbyScene()
	{
		SceneManager.buildSceneNames = new List<string>(Enum.GetNames(typeof(AcE_GAMESCENE_TYPE)));
		SceneManager.LoadScene((int)AcE_GAMESCENE_TYPE.LobbyScene);
		EngineLoop.Step();
		new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
		AcSingleton<AcResourceManager>.Instance.Init();
		Prefab("UI_Global");
	}

	// Objects by path under a root, as a prefab holds them: "Path/To/Child:Component,Component" ("" is the root).
	public static GameObject Build(GameObject root, params string[] spec)
	{
		foreach (string line in spec)
		{
			string[] parts = line.Split(':');
			GameObject go = root;
			foreach (string name in parts[0].Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				Transform found = go.transform.Find(name);
				go = found != null ? found.gameObject : Child(go, name);
			}
			if (parts.Length > 1)
				foreach (string type in parts[1].Split(','))
					go.AddComponent(Type.GetType(type + ", Assembly-CSharp") ?? Type.GetType("UnityEngine." + type + ", Stubs") ?? Type.GetType(type + ", Stubs"));
		}
		return root;
	}

	// A prefab in the asset bundles' table of contents, to be filled before the game loads it.
	public static GameObject Prefab(string name)
	{
		AcSingleton<AcResourceManager>.Instance.AddResource(name.ToUpper() + ".PREFAB", new AcAssetInfo(name, "test", new AssetBundle()));
		return Resources.Load<GameObject>(name);
	}

	public static GameObject Prefab(string name, params Type[] components)
	{
		GameObject prefab = Prefab(name);
		foreach (Type component in components)
			prefab.AddComponent(component);
		return prefab;
	}

	// A message box's labels and buttons, closed as its prefab starts.
	public static void MessageBox(GameObject box)
	{
		Child<UILabel>(box, "Label_Title");
		Child<UILabel>(box, "Label_Message");
		Child<UILabel>(Child(box, "Button_OK"), "Label");
		Child<UILabel>(Child(box, "Button_Cancel"), "Label");
		box.AddComponent<AcUIG_MessageBox>();
		box.SetActive(false);
	}

	public static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	public static T Child<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}
}
