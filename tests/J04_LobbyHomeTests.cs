using System;
using System.Linq;
using Newtonsoft.Json.Linq;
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

			// The banners: the packs on sale and the first-purchase event; a pack's banner offers it.
			Assert.Equal(new[] { "Banner_NEW_CHARACTER_PACK", "Banner_LEAGUE_UP_HORSE", "Banner_LEAGUE_UP_ELEPHANT", "Banner_FIRST_IAP" },
				Play.Shown("UIL_Lobby/EventBanner/Grid").GetComponentsInChildren<UITexture>().Select(x => x.mainTexture.name));
			Play.Press("UIL_Lobby/EventBanner/Grid/UIL_Lobby_EventBanner_Item");
			Assert.Contains(T("Goods/PACK/NEW_CHARACTER_PACK/Name"), Play.Text("UIL_Purchase_Popup/Label_Info"));
			Play.Press("UIL_Purchase_Popup/Button_Close");
			// The first-purchase event's banner shows the event's banner popup.
			Play.Press(Play.Shown("UIL_Lobby/EventBanner/Grid").GetComponentsInChildren<UITexture>().Last().gameObject);
			Play.Until(() => Play.Shown("UIL_EventBanner_Popup") != null);
			Assert.Equal("Banner_FIRST_IAP", Play.Shown<UITexture>("UIL_EventBanner_Popup/Texture_Banner").mainTexture.name);
			Play.Press("UIL_EventBanner_Popup/Button_Close");

			Play.Me.lastFreeBpRoulette = DateTime.Now;
			Play.Press("UIL_Lobby/BTN_Shop");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Home");
			Play.Until(() => Play.Shown("UIL_Lobby/BTN_Technology/Sprite_RedDot") == null);
		}
	}

	// The active character, dead with its revival 90 minutes away, shows the dead mark counting down from there.
	[Fact]
	public void TheDeadActiveCharacterCountsDownToItsRevival()
	{
		using (new Play("Survivor", me =>
		{
			JToken active = me.characters.First(x => (int)x["characterNum"] == me.activeCharacterNum);
			active["characterStatus"] = "DEAD";
			active["reviveDtm"] = DateTimeOffset.Now.AddMinutes(90).ToUnixTimeMilliseconds();
		}))
		{
			Assert.StartsWith("01:29:5", Play.Text("UIL_Lobby/MainCharacter/DeadMark/Label_Time"));
		}
	}

	// The active character, dead with its revival time passed while the game was off, is alive again: no dead mark, and
	// Game Ready takes it.
	[Fact]
	public void TheActiveCharacterWhoseRevivalTimeHasPassedIsAliveAgain()
	{
		using (new Play("Survivor", me =>
		{
			JToken active = me.characters.First(x => (int)x["characterNum"] == me.activeCharacterNum);
			active["characterStatus"] = "DEAD";
			active["reviveDtm"] = DateTimeOffset.Now.AddMinutes(-1).ToUnixTimeMilliseconds();
		}))
		{
			Assert.Null(Play.Shown("UIL_Lobby/MainCharacter/DeadMark"));
			Assert.Equal("NORMAL", (string)Play.Me.ActiveCharacter()["characterStatus"]);
			Play.Press("UIL_Lobby/Btn_GameReady");
			Play.Until(() => Play.Shown("UIL_GameReady") != null);
			Assert.Null(Play.Shown("UIG_MessageBox"));
		}
	}

	// The text the game's table holds for a key in the player's language.
	static string T(string key)
	{
		return LocalizationDB.Dynamic(key);
	}
}
