using System;
using GameServer;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class Net_SocketTests
{
	[Fact]
	public void ABattleSocketNotificationReachesItsHandler()
	{
		EngineLoop.Reset();
		SceneManager.buildSceneNames.Clear();
		SceneManager.buildSceneNames.AddRange(Enum.GetNames(typeof(AcE_GAMESCENE_TYPE)));
		GameObject root = new GameObject("UIS_StartSceneUI");
		root.SetActive(false);
		new GameObject("State_Label", typeof(UILabel)).transform.SetParent(root.transform, false);
		GameObject box = new GameObject("UIS_MessageBox");
		box.transform.SetParent(root.transform, false);
		foreach (string name in new[] { "Label_Title", "Label_Message", "Button_OK/Label", "Button_Cancel/Label" })
		{
			Transform parent = box.transform;
			foreach (string part in name.Split('/'))
			{
				Transform child = parent.Find(part) ?? new GameObject(part).transform;
				child.SetParent(parent, false);
				parent = child;
			}
			parent.gameObject.AddComponent<UILabel>();
		}
		box.AddComponent<AcUIG_MessageBox>();
		new GameObject("UIS_Loading", typeof(AcUIG_Loading)).transform.SetParent(root.transform, false);
		new GameObject("UIS_FadeInOut", typeof(UIPanel), typeof(AcUIG_FadeInOut)).transform.SetParent(root.transform, false);
		root.AddComponent<AcUIS_StartSceneUI>().enabled = false;
		root.SetActive(true);
		string url = GameServerHost.Start();
		try
		{
			Ingame_Socket socket = AcSingleton<AcNetworkManager>.Instance.CreateSocket("Ingame_Socket");
			IngameClient client = socket.GetComponent<IngameClient>();
			client.Connect("ws" + url.Substring(4) + "/battle", () => socket.Notification(PlayMode.NORMAL, false));
			Assert.True(EngineLoop.RunUntil(() => client.State == IngameClientStates.Connected, 600));

			GameServerHost.Push("exception", new JObject { ["msg"] = "server restart" });
			UILabel title = box.transform.Find("Label_Title").GetComponent<UILabel>();
			Assert.True(EngineLoop.RunUntil(() => title.text == "[Noti] server restart", 600));
			Assert.Equal(LocalizationDB.Dynamic("게임 서버와 접속이 끊겼습니다."), box.transform.Find("Label_Message").GetComponent<UILabel>().text);
		}
		finally
		{
			GameServerHost.Stop();
		}
	}
}
