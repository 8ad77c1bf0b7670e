using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class Host_StartToLobbyTests
{
	[Fact]
	public void StartSceneSignsTheGuestInAndOpensTheLobby()
	{
		EngineLoop.Reset();
		// A fresh client: no session signed in by an earlier boot in this run.
		AcSingleton<AcNetworkManager>.Instance.isSigninSession = false;
		try
		{
			Assert.Null(Host.Program.Start("Tester", 60 * 180));

			Assert.Equal((int)AcE_GAMESCENE_TYPE.LobbyScene, SceneManager.GetActiveScene().buildIndex);
			Assert.Equal(AcE_UI_SCENE.L_Lobby, AcSingleton<AcUIManager>.Instance.p_curUIScene);
			AcPlayerInfo player = AcSingleton<AcPlayerInfo>.Instance;
			Assert.Equal("Tester", player.p_user.nickname);
			Assert.Equal(AuthProvider.NONE, player.p_userIdentity.authProvider);
			Assert.Equal(PlayerPrefs.GetString("GuestPlayerId"), GameServerHost.Current.Api.Find(player.p_user.userNum).playerId);
		}
		finally
		{
			GameServerHost.Stop();
			EngineLoop.Reset();
		}
	}
}
