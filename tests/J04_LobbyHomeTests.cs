using System;
using Xunit;

public class J04_LobbyHomeTests
{
	[Fact]
	public void LobbyShowsItsButtonsAndTheFreeRouletteDotFollowsTheServer()
	{
		using (new Play())
		{
			Assert.Null(Play.Shown("UIG_MessageBox"));
			Assert.Equal(T("상점"), Play.Text("UIL_Lobby/BTN_Shop/Label"));
			Assert.Equal(T("SB_AP_25"), Play.Text("UIL_Lobby/BTN_Quest/Label"));
			Assert.Equal(T("LOBBY_START_BTN_01"), Play.Text("UIL_Lobby/Btn_GameReady/Label"));
			Assert.NotNull(Play.Shown("UIL_Lobby/BTN_Technology/Sprite_RedDot"));

			Play.Me.lastFreeBpRoulette = DateTime.Now;
			Play.Press("UIL_Lobby/BTN_Shop");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Home");
			Play.Until(() => Play.Shown("UIL_Lobby/BTN_Technology/Sprite_RedDot") == null);
		}
	}

	// The text the game's table holds for a key in the player's language.
	static string T(string key)
	{
		return LocalizationDB.Dynamic(key);
	}
}
