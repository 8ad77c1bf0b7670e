using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;
using Xunit;

public class J51_ChatIngameTests
{
	private static ChattingManager Chat()
	{
		GameObject go = TestScene_testb.Inactive("Ingame_Chat", typeof(UIPanel));
		GameObject content = TestScene_testb.Node(go.transform, "Panel_Chat/WrapContent", typeof(UITable));
		TestScene_testb.Node(go.transform, "Panel_Chat", typeof(UIPanel), typeof(UIScrollView));
		TestScene_testb.Node(go.transform, "Panel_Chat/Dummy", typeof(UIWidget));
		TestScene_testb.Node(go.transform, "Label_Input", typeof(UILabel), typeof(UIInput), typeof(BoxCollider2D));
		for (int i = 0; i < 20; i++)
		{
			GameObject log = TestScene_testb.Node(content.transform, "ChatLog (" + i + ")", typeof(UISprite), typeof(TweenAlpha));
			TestScene_testb.Node(log.transform, "Label", typeof(UILabel));
			TestScene_testb.Node(log.transform, "Macro/Sprite", typeof(UISprite));
			TestScene_testb.Node(log.transform, "Macro", typeof(UILabel));
			log.AddComponent<ChatLog>();
		}
		ChattingManager chat = TestScene_testb.Active<ChattingManager>(go);
		go.SetActive(false);
		return chat;
	}

	private static WebSocketMessage UserChat(string nick, string message)
	{
		return new WebSocketMessage { method = "userChat", json = "{\"param\":{\"userNick\":\"" + nick + "\",\"message\":\"" + message + "\",\"chatType\":0}}" };
	}

	[Fact]
	public void ChatNotificationLandsInTheOpenLogUnlessTheSenderIsMuted()
	{
		EngineLoop.Reset();
		TestScene_testb.GameData();
		Ingame.InitScenario();
		Ingame.inst.player.fieldCharacter.muteList = new List<SilenceSet> { new SilenceSet { userName = "Troll", mute = true } };
		ChattingManager chat = Chat();
		chat.openPopup();
		Ingame_Socket socket = AcSingleton<AcNetworkManager>.Instance.CreateSocket("Ingame_Socket");
		socket.Notification(PlayMode.NORMAL, false);

		socket.EndSocketMessage(UserChat("Mate", "over here"));
		socket.EndSocketMessage(UserChat("Troll", "spam"));
		EngineLoop.RunFor(0.2f);

		Transform content = chat.transform.Find("Panel_Chat/WrapContent");
		Assert.Equal("Mate : over here", content.Find("00/Label").GetComponent<UILabel>().text);
		Assert.False(content.Find("ChatLog (1)").gameObject.activeSelf);
	}
}
