using System;
using GameServer;
using Xunit;

public class J54_FieldEffectsTests
{
	const string Alert = "EffectManager/RestrictionAlert/Label_Desc";

	[Fact]
	public void TheAlertSoundsInAnAreaAboutToCloseAndStopsOnArrivingElsewhereWithTheAreasMonologue()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			Assert.Null(Play.Shown(Alert));

			// The step's time is up (a test hook): the server announces the player's area next.
			match.NextRestriction = DateTime.UtcNow;
			Play.Until(() => match.WillRestrict.Contains(me.FieldType));
			Play.Until(() => Play.Shown(Alert) != null);
			Assert.Equal(LocalizationDB.Dynamic("곧 금지구역이 됩니다."), Play.Text(Alert));
			Assert.NotNull(Play.Shown("EffectManager/Siren"));

			Play.Press("Basic/FieldCommand/Button_01");
			Play.Press("Ingame_MiniMap/Map/14");
			Play.Until(() => Play.Shown(Alert) == null);
			Assert.Null(Play.Shown("EffectManager/Siren"));
			Assert.Equal(LocalizationDB.FieldName(14), Play.Text("EffectManager/Mono/Monologue/Label_Monologue_Title"));
			Assert.DoesNotContain("Map_Mono", Play.Text("EffectManager/Mono/Monologue/Label_Monologue_Sub"));
		}
	}
}
