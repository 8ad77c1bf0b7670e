using System;
using UnityEngine;
using Xunit;

// What these jobs' tests share: a guest signed in on the server stand-in as the login step does, the lobby scene with
// the global UI and popup root its asset bundles hold, and named children as a prefab holds them.
public static class TestScene_testc
{
	// The game tables as the start scene loads them (the shipped GameData files the server serves).
	public static void GameData()
	{
		Newtonsoft.Json.Linq.JObject tables = new Newtonsoft.Json.Linq.JObject();
		foreach (string file in System.IO.Directory.GetFiles(System.IO.Path.Combine(AppContext.BaseDirectory, "GameData"), "*.json"))
			if (System.IO.Path.GetFileNameWithoutExtension(file) != "text")
				tables[System.IO.Path.GetFileNameWithoutExtension(file)] = Newtonsoft.Json.Linq.JToken.Parse(System.IO.File.ReadAllText(file));
		GameDB.Load(tables);
	}

	public static void SignInGuest()
	{
		TestScene_testa.SignInGuest();
		CharacterApi.ActiveCharacterResult active = null;
		RequestDelegate.request<CharacterApi.ActiveCharacterResult>(CharacterApi.activeCharacter(), false, (err, res) => active = res);
		Assert.True(EngineLoop.RunUntil(() => active != null, 600));
		AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter = active.activeCharacter;
	}

	public static string Label(Component ui, string path)
	{
		return ui.transform.Find(path).GetComponent<UILabel>().text;
	}

	public static GameObject Path(GameObject root, string path)
	{
		GameObject go = root;
		foreach (string name in path.Split('/'))
		{
			Transform found = go.transform.Find(name);
			if (found == null)
			{
				found = new GameObject(name).transform;
				found.SetParent(go.transform, false);
			}
			go = found.gameObject;
		}
		return go;
	}

	public static T Path<T>(GameObject root, string path) where T : Component
	{
		GameObject go = Path(root, path);
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}
}
