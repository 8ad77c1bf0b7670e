using System.Linq;
using GameServer;
using Xunit;

public class J61_SpectatorLogTests
{
	const string Rows = "SpectatorDefaultPanel/LogPanel/ScrollView/Table/";

	[Fact]
	public void TheLiveLogTellsTheStartAndTheKillNewestFirst()
	{
		using (new Play())
		{
			Play.ObserverRoom();
			Play.Watch(2);
			Play.Until(() => Play.Shown(Rows + "000000") != null);
			Assert.Equal("[00:00]", Play.Text(Rows + "000000/Label_Time"));
			Assert.Equal(LocalizationDB.Dynamic("observer_log_013"), Play.Text(Rows + "000000/MessageTable/Label_Message"));

			Play.Until(() => Play.Shown(Rows + "000001") != null, 60 * Play.Second);
			MatchState match = Play.Me.match;
			MatchPlayer killer = match.Players.Single(x => !x.Dead), killed = match.Players.Single(x => x.Dead);
			Assert.Equal(1, killer.Kills);
			Assert.Equal("1/2", Play.Text("SpectateCommonUI/Label_Alive"));
			Assert.Equal(Korean.ReplaceJosa(LocalizationDB.StringFormat("observer_log_005", killer.Nickname, killed.Nickname)), Play.Text(Rows + "000000/MessageTable/Label_Message"));
			Assert.Equal(LocalizationDB.Dynamic("observer_log_013"), Play.Text(Rows + "000001/MessageTable/Label_Message"));
			Assert.Equal(new[] { "CharEvent_" + killer.Character["activeCharacterSkinType"], "Ingame_Kill_Icon", "CharEvent_" + killed.Character["activeCharacterSkinType"] },
				Play.Shown(Rows + "000000/MessageTable/ImageGrid").GetComponentsInChildren<ArchImageRenderer>().Select(x => x.resource.name));
		}
	}
}
