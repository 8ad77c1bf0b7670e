using BlackSurvival.Model;
using GameServer;
using UnityEngine;
using Xunit;

public class J32_MatchingTests
{
	[Fact]
	public void NormalMatchingFromTheLobbyJoinsTheMatchedRoomAndTheServerStartsTheMatch()
	{
		EngineLoop.Reset();
		// A fresh client: no session signed in and no match left by an earlier test in this run.
		AcSingleton<AcNetworkManager>.Instance.isSigninSession = false;
		Ingame.inst = null;
		try
		{
			Assert.Null(Host.Program.Start("Queuer", 60 * 180));
			AcPlayerInfo player = AcSingleton<AcPlayerInfo>.Instance;
			player.p_PlayMode = PlayMode.NORMAL;
			MatchingSocket socket = AcSingleton<AcNetworkManager>.Instance.CreateMatchingSocket();

			socket.EnterNormalMatching(player.p_user.userNum, player.p_user.leaguePoint, AcSingleton<AcNetworkManager>.Instance.GetBattleOption(), 0);
			Assert.True(EngineLoop.RunUntil(() => MatchingSocket.inst == null && Ingame.inst != null, 600));
			Assert.Equal("Queuer", Ingame.inst.player.GetMyNickname());
			Assert.NotNull(Ingame_Socket.Instance);
		}
		finally
		{
			GameServerHost.Stop();
			EngineLoop.Reset();
		}
	}
}
