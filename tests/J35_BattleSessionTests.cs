using GameServer;
using Xunit;

public class J35_BattleSessionTests
{
	[Fact]
	public void ARunningMatchIsRejoinedFromGameReadyAndALostConnectionComesBack()
	{
		using (new Play())
		{
			MatchState running = GameServerHost.Current.Sockets.RunningMatch(Play.Me);
			// The device went away in a match: the player goes back in.
			Play.Rejoin();
			Assert.Equal("100 / 100", Play.Text("Basic/CharacterStatus/Container/HealthObject/Label_Point"));

			// The connection breaks: the reconnect UI counts while the socket comes back and rejoins the room.
			GameServerHost.Current.Sockets.Drop(Play.Me.userNum);
			Play.Until(() => Play.Shown("HackObject/Reconnect") != null);
			Play.Wait(0.2f);
			Assert.InRange(int.Parse(Play.Text("HackObject/Reconnect/Label_Time")), IngameClient.RECONNECT_SECONDS - 3, IngameClient.RECONNECT_SECONDS);
			Play.Until(() => Play.Shown("HackObject/Reconnect") == null && !Ingame_Socket.Instance.isReconnecting());
			running.NextRestriction = System.DateTime.UtcNow;
			Play.Until(() => Play.Text("Basic/InfoCommand/LeftTime/Label_Time") == "2:29" || Play.Text("Basic/InfoCommand/LeftTime/Label_Time") == "2:30");
		}
	}

	// The team queue with a mate: the mate's client joins the match while the player is already in the battle; the
	// match starts and the team panel shows the mate.
	[Fact]
	public void AMateJoiningWhileThePlayerIsInTheBattleJoinsTheTeamMatch()
	{
		System.IO.TextWriter log = System.Console.Error;
		System.IO.StringWriter errors = new System.IO.StringWriter();
		System.Console.SetError(errors);
		using (new Play())
		using (var fox = new OtherPlayer("Fox"))
		{
			Play.TeamMatch(fox);
			System.Console.SetError(log);
			Assert.DoesNotContain("Exception", errors.ToString());
			Assert.Contains("Fox", new[] { Play.Text("PanelTeamStatus/Player_0/NickName"), Play.Text("PanelTeamStatus/Player_1/NickName") });
		}
	}
}
