using System;
using Neptune.Http;
using UnityEngine;
using Xunit;

// What the lobby jobs' tests share: a server with the game's data loaded through the game's loader, a guest signed in
// as the login step does, and named children as a prefab holds them.
public static class TestScene_testa
{
	public static void StartServerWithGameDB()
	{
		GameServer.GameServerHost.Start();
		GameDBLoader.Instance.Load();
		Assert.True(EngineLoop.RunUntil(() => GameDBLoader.Instance.isInitialized, 600));
	}

	public static void LoadGameText()
	{
		LocalizationDB.SetLanguage(SupportLanguage.English);
		LocalizationDB.GameTextLoad();
		Assert.True(EngineLoop.RunUntil(() => LocalizationDB.Dynamic("확인") == "OK", 600));
	}

	public static void SignInGuest()
	{
		UserApi.LoginResult login = null;
		AuthTokenAcquirer.Create(AuthProvider.NONE).FetchToken((error, provider, token) =>
			RequestDelegate.request<UserApi.LoginResult>(UserApi.authenticate(provider, token, 0), false, (err, res) => login = res));
		Assert.True(EngineLoop.RunUntil(() => login != null, 600));
		ApiRequestHandler.InitSessionHeader(login.session.shardNum, login.session.sessionKey);
		AcSingleton<AcPlayerInfo>.Instance.Initialize(login.userIdentity, login.user);
	}

	public static T Request<T>(HttpRequest request)
	{
		T result = default(T);
		bool done = false;
		RequestDelegate.request<T>(request, false, (err, res) => { result = res; done = true; });
		Assert.True(EngineLoop.RunUntil(() => done, 600));
		return result;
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
