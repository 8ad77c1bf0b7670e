using BlackSurvival.Model;
using UnityEngine;
using Xunit;

public class J58_SpectatorCoreTests
{
	[Fact]
	public void StartObserveEndsTheMatchingWaitAndBuildsTheMatchAsTheObserverSeesIt()
	{
		EngineLoop.Reset();
		Spectator.inst = null;
		try
		{
			TestScene_testa.StartServerWithGameDB();
			TestScene_testa.SignInGuest();
			TestScene_testa.LobbyGlobalUI();
			EngineLoop.Step();
			AcUIL_MatchingUI matching = AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI;
			matching.Show();
			matching.SetWaiting(true);
			Observer_Socket_Notification socket = new GameObject("Ingame_Socket").AddComponent<Observer_Socket_Notification>();

			string param = "{\"mode\":" + (int)PlayMode.NORMAL + ",\"observer\":true,\"fieldRestrictRemainSec\":90," +
				"\"restrictedFieldTypes\":[1],\"willRestrictFieldTypes\":[14],\"remainRestrictionCounts\":{\"1\":2}," +
				"\"observerPlayers\":[{\"unm\":21,\"unn\":\"Alpha\",\"ast\":1001,\"cft\":26},{\"unm\":22,\"unn\":\"Beta\",\"ast\":1002,\"cft\":14,\"ded\":true}]}";
			socket.EndSocketMessage(new WebSocketMessage { method = "startObserve", json = "{\"method\":\"startObserve\",\"param\":" + param + "}" });

			Assert.False(matching.IsWaiting(false));
			Assert.False(matching.gameObject.activeSelf);
			SpectatorContext context = Spectator.inst.context;
			Assert.Equal(PlayMode.NORMAL, Spectator.inst.PlayMode);
			Assert.False(Spectator.inst.FromTitle);
			Assert.Equal(21, context.current.userNum);
			Assert.Equal(26, context.current.currentFieldType);
			Assert.Equal(1, context.GetAliveCount());
			Assert.Equal(2, context.AllPlayer.playerList.Count);
			Assert.Equal(90, context.MapInformation.FieldRestrictRemainSec);
			Assert.Equal(FieldStatus.Ban, context.MapInformation.GetFieldInformation(1).fieldStatus);
			Assert.Equal(FieldStatus.PreBan, context.MapInformation.GetFieldInformation(14).fieldStatus);
			Assert.Equal(FieldStatus.Normal, context.MapInformation.GetFieldInformation(26).fieldStatus);

			Assert.True(context.ChangeTarget(22));
			Assert.Equal("Beta", context.current.userNickname);
			Assert.False(context.ChangeTarget(22));
		}
		finally
		{
			TestScene_testd.EndSpectator();
		}
	}
}
