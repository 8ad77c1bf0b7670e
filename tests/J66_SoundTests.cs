using System.Linq;
using FMODUnity;
using Xunit;

public class J66_SoundTests
{
	static int Playing(string path)
	{
		return RuntimeManager.PlayingEvents.Count(e => e == path);
	}

	// The sound banks load in the start scene; the lobby plays its BGM, and a button the player presses its click.
	[Fact]
	public void TheLobbyPlaysItsBgmAndAPressedButtonItsClick()
	{
		using (new Play())
		{
			Assert.True(RuntimeManager.IsLoaded("BlackSurvival_Sound_" + LocalizationDB.voiceLanguage + "_Master.strings"));
			Assert.True(RuntimeManager.IsLoaded("BlackSurvival_Sound_" + LocalizationDB.voiceLanguage + "_SFX"));
			Play.Until(() => Playing("event:/AMB/Lobby") == 1);

			int clicks = Playing("event:/SFX/UI");
			Play.Press("NaviBar/BTN_Hamburger");
			Assert.Equal(clicks + 1, Playing("event:/SFX/UI"));
			Assert.Equal(1, Playing("event:/AMB/Lobby"));
		}
	}
}
