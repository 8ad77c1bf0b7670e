using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class J21_TournamentTests
{
	[Fact]
	public void AFoxLeaguePlayerPicksTheFoxLeagueAndAModeAndEntersTheRunningTournamentWithATicket()
	{
		using (new Play("Survivor", account =>
		{
			account.league = "FOX1";
			account.carnivBattle = 10;
			account.inven.Add(new JObject { ["num"] = 1, ["goodsType"] = "TICKET", ["subType"] = "TOURNAMENT", ["amount"] = 1 });
		}))
		{
			Play.Server.StartTournament(DateTime.Now.AddMinutes(-1));
			Play.Press("UIL_Lobby/Btn_Tournament");
			string fox = "UIL_Tournament/Part_Preliminary/FirstRound/League_1";
			Play.Until(() => Play.Shown(fox) != null);
			Assert.Equal("0", Play.Text(fox + "/Label_Participant"));
			Assert.Equal("5000000", Play.Text(fox + "/Label_Reward"));
			Assert.Null(Play.Shown(fox + "/Lock"));

			Play.Press(fox);
			Play.Press("UIL_Tournament_SelectMode_Popup/Mode_3");
			Play.Until(() => Play.Shown("UIL_Tournament/Btn_StartMatching") != null);
			Play.Press("UIL_Tournament/Btn_StartMatching");
			Play.Until(() => Play.Me.tournamentEntries.Count == 1);
			Assert.Equal("FOX", (string)Play.Me.tournamentEntries[0]["leagueBorder"]);
			Assert.Equal(3, (int)Play.Me.tournamentEntries[0]["tournamentMode"]);
			Assert.Equal(0, (int)Play.Me.InvenGoods("TICKET", "TOURNAMENT")["amount"]);
		}
	}

	[Fact]
	public void BetweenTournamentsTheScreenCountsDownToTheNextOneWithItsLeaguesLocked()
	{
		using (new Play("Survivor", account => { account.league = "FOX1"; account.carnivBattle = 10; }))
		{
			Play.Press("UIL_Lobby/Btn_Tournament");
			string fox = "UIL_Tournament/Part_Preliminary/FirstRound/League_1";
			Play.Until(() => Play.Shown(fox) != null);
			Assert.NotEmpty(Play.Text("UIL_Tournament/Label_Time"));
			Assert.NotNull(Play.Shown(fox + "/Lock"));
			Play.Press(fox);
			Assert.Null(Play.Shown("UIL_Tournament_SelectMode_Popup"));
		}
	}
}
