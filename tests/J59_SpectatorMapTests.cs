using System.Linq;
using GameServer;
using Xunit;

public class J59_SpectatorMapTests
{
	static string Zone(int field)
	{
		return "SpectatorDefaultPanel/Minimap/Map_Lumia/Zone_" + field + "/PlayerMark/";
	}

	[Fact]
	public void TheMapMarksWhereThePlayersStandAndTheAliveListNamesThem()
	{
		using (new Play())
		{
			Play.ObserverRoom();
			Play.Watch(2);
			MatchState match = Play.Me.match;
			MatchPlayer first = match.Players[0], second = match.Players[1];
			Assert.NotNull(Play.Shown(Zone(first.FieldType) + "OnePlayer"));
			Assert.Equal("CharEvent_" + first.Character["activeCharacterSkinType"], Play.Shown<UITexture>(Zone(first.FieldType) + "OnePlayer/Texture").mainTexture.name);
			Assert.NotNull(Play.Shown(Zone(second.FieldType) + "OnePlayer"));
			Assert.Null(Play.Shown(Zone(1) + "OnePlayer"));

			// The first moves into the second's area: its mark there counts both.
			Play.Until(() => Play.Shown(Zone(second.FieldType) + "Players") != null, 30 * Play.Second);
			Assert.Equal(second.FieldType, first.FieldType);
			Assert.Equal("2", Play.Text(Zone(second.FieldType) + "Players/PlayersLabel"));
			Assert.Equal("2/2", Play.Text("SpectateCommonUI/Label_Alive"));
			Assert.Matches(@"^00 : \d\d $", Play.Text("SpectateCommonUI/Label_PlayTime"));
			Assert.StartsWith("2:5", Play.Text("SpectateCommonUI/RestrictionTime/Label_Time"));
			Assert.Equal(LocalizationDB.Dynamic("SB_OM_004"), Play.Text("SpectateCommonUI/Btn_Toggle/Label"));

			Play.Press("SpectateCommonUI/Btn_Alive");
			Play.Until(() => Play.Shown("Spectator_AliveList/ListScroll/Grid/UserListInfo_02") != null);
			Assert.Equal(new[] { "AI_1", "AI_2" }, new[] { "01", "02" }.Select(i => Play.Text("Spectator_AliveList/ListScroll/Grid/UserListInfo_" + i + "/Table/Label_Name")).OrderBy(x => x));
			Assert.Null(Play.Shown("Spectator_AliveList/ListScroll/Grid/UserListInfo_03"));
		}
	}
}
