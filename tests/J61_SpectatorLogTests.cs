using System.Linq;
using GameServer;
using Xunit;

public class J61_SpectatorLogTests
{
	const string Rows = "SpectatorDefaultPanel/LogPanel/ScrollView/Table/";

	[Fact]
	public void TheLiveLogTellsTheStartTheFightsNoiseAndTheKillNewestFirst()
	{
		using (new Play())
		{
			Play.ObserverRoom();
			Play.Watch(2);
			Play.Until(() => Play.Shown(Rows + "000000") != null);
			Assert.Equal("[00:00]", Play.Text(Rows + "000000/Label_Time"));
			Assert.Equal(LocalizationDB.Dynamic("observer_log_013"), Play.Text(Rows + "000000/MessageTable/Label_Message"));

			MatchState match = Play.Me.match;
			Play.Until(() => Play.Text("SpectateCommonUI/Label_Alive") == "1/2", 60 * Play.Second);
			MatchPlayer killer = match.Players.Single(x => !x.Dead), killed = match.Players.Single(x => x.Dead);
			Assert.Equal(1, killer.Kills);
			string[] rows = Enumerable.Range(0, 22).Select(i => Rows + i.ToString("000000")).Where(r => Play.Shown(r) != null).ToArray();
			string[] messages = rows.Select(r => Play.Text(r + "/MessageTable/Label_Message")).ToArray();
			Assert.Equal(Korean.ReplaceJosa(LocalizationDB.StringFormat("observer_log_005", killer.Nickname, killed.Nickname)), messages.First());
			Assert.Equal(LocalizationDB.Dynamic("observer_log_013"), messages.Last());
			// Each exchange of blows before it is heard in the area they fought in.
			Assert.Contains(Korean.ReplaceJosa(LocalizationDB.StringFormat("observer_log_011", LocalizationDB.FieldName(killer.FieldType))), messages.Skip(1));
			Assert.Equal(new[] { "CharEvent_" + killer.Character["activeCharacterSkinType"], "Ingame_Kill_Icon", "CharEvent_" + killed.Character["activeCharacterSkinType"] },
				Play.Shown(rows[0] + "/MessageTable/ImageGrid").GetComponentsInChildren<ArchImageRenderer>().Select(x => x.resource.name));
		}
	}

	[Fact]
	public void AMatchOfThreeAIGoesOnPastTheFirstKillToTheLastOneStanding()
	{
		using (new Play())
		{
			Play.ObserverRoom();
			Play.Watch(3);
			MatchState match = Play.Me.match;
			Play.Until(() => Play.Text("SpectateCommonUI/Label_Alive") == "2/3", 60 * Play.Second);
			MatchPlayer first = match.Players.Single(x => x.Dead);
			Assert.False(match.Ended);
			Assert.Equal(3, first.Rank);

			Play.Until(() => Play.Text("SpectateCommonUI/Label_Alive") == "1/3", 60 * Play.Second);
			MatchPlayer winner = match.Players.Single(x => !x.Dead), second = match.Players.Single(x => x.Dead && x != first);
			Assert.True(match.Ended);
			Assert.Equal(new[] { 1, 2, 3 }, new[] { winner, second, first }.Select(x => x.Rank));
			Assert.Equal(Korean.ReplaceJosa(LocalizationDB.StringFormat("observer_log_005", winner.Nickname, second.Nickname)),
				Play.Text(Rows + "000000/MessageTable/Label_Message"));
		}
	}
}
