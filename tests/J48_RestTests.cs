using GameServer;
using Xunit;

public class J48_RestTests
{
	const string Health = "Basic/CharacterStatus/Container/HealthObject/Label_Point";

	[Fact]
	public void RestRecoversHealthOverTheTimeRestedAsTheServerCountsIt()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			// Hurt (as a test hook would leave the player); a change of stance brings the server's numbers to the HUD.
			me.Health = 60;
			Play.Press("Basic/FieldCommand/Button_03");
			Play.Until(() => Play.Text(Health) == "60 / 100");

			Play.Press("Basic/FieldCommand/Button_02");
			Play.Until(() => Play.Text("Ingame_Rest/Box_02/Label").Contains("[38FF29]2[-]"));
			Assert.Contains("[1BD9F3]3[-]", Play.Text("Ingame_Rest/Box_01/Label"));

			// Stamina is full: the server has nothing to rest for, and no rest starts.
			Play.Press("Ingame_Rest/Btn_01");
			Play.Wait(0.5f);
			Assert.Equal(0, me.Resting);
			Assert.False(CastingUI.inst.IsOpened());

			// Health (the rest panel's key 2): the rest casts for the health missing, two a second.
			Play.Key(UnityEngine.KeyCode.Alpha2);
			Play.Until(() => CastingUI.inst.IsOpened());
			Assert.Equal(2, me.Resting);
			Assert.Equal("00:20", Play.Text("CastingUI/Label_Time"));
			Play.Wait(3.2f);
			Assert.Equal("66 / 100", Play.Text(Health));
			Assert.NotNull(Play.Shown("EffectManager/HighDepth/Rest_HP"));

			// The rest button again ends it; the server counts the seconds rested.
			Play.Press("Basic/FieldCommand/Button_02");
			Play.Until(() => me.Resting == 0 && !CastingUI.inst.IsOpened());
			Assert.InRange(me.Health, 66, 68);
			Assert.Null(Play.Shown("EffectManager/HighDepth/Rest_HP"));
			Play.Wait(0.5f);
			Assert.Equal(me.Health + " / 100", Play.Text(Health));
		}
	}
}
