using System;
using System.Linq;
using GameServer;
using Newtonsoft.Json.Linq;
using Xunit;

public class J54_FieldEffectsTests
{
	const string Alert = "EffectManager/RestrictionAlert/Label_Desc";

	[Fact]
	public void TheAlertSoundsInAnAreaAboutToCloseAndStopsOnArrivingElsewhereWithTheAreasMonologueAndATrapsBlow()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			Assert.Null(Play.Shown(Alert));

			// The step's time is up (a test hook): the server announces the player's area next. No restriction of it is left
			// to come after this one, so it closes for good.
			match.NextRestriction = DateTime.UtcNow;
			Play.Until(() => match.WillRestrict.Contains(me.FieldType));
			Play.Until(() => Play.Shown(Alert) != null);
			Assert.Equal(LocalizationDB.Dynamic("곧 영구 금지구역이 됩니다."), Play.Text(Alert));
			Assert.NotNull(Play.Shown("EffectManager/Siren"));

			// A rival's trap lies in the next area (as a test hook leaves it): coming in, the player steps on it.
			var trap = new MatchTrap { FieldType = 14, Item = match.NewItem(501, 1), Owner = match.Players.Find(x => x.IsAI) };
			match.Traps.Add(trap);
			Play.Press("Basic/FieldCommand/Button_01");
			Play.Press("Ingame_MiniMap/Map/14");
			Play.Until(() => Play.Shown("EffectManager/Battle_Hit") != null);
			Assert.Equal("Fx_Battle_Attacked", Play.Shown<UISprite>("EffectManager/Battle_Hit").spriteName);
			Assert.Equal(80, me.Health);
			Assert.DoesNotContain(trap, match.Traps);
			Play.Until(() => Play.Shown(Alert) == null);
			Assert.Equal("80 / 100", Play.Text("Basic/CharacterStatus/Container/HealthObject/Label_Point"));
			Assert.Null(Play.Shown("EffectManager/Siren"));
			Assert.Equal(LocalizationDB.FieldName(14), Play.Text("EffectManager/Mono/Monologue/Label_Monologue_Title"));
			Assert.DoesNotContain("Map_Mono", Play.Text("EffectManager/Mono/Monologue/Label_Monologue_Sub"));
			// The blow stands in the log.
			Play.Until(() => Play.Shown("MoveMapEffect/BlankCollider") == null);
			Play.Press("Basic/InfoCommand/Buttons/Btn_Chat");
			Play.Wait(0.5f);
			Assert.Contains(string.Format(LocalizationDB.Dynamic("{0}에서 {1}가 폭발했다! [FF4500]{2}[-]의 피해를 입었다."), LocalizationDB.FieldName(14), LocalizationDB.ItemName(501), 20),
				Play.Shown("Ingame_Chat/Panel_Chat/WrapContent").GetComponentsInChildren<UILabel>().Select(x => x.text));

			// The move cost stamina; worn out (as a test hook leaves it), the player searches and pays what it lacks in health.
			Assert.Equal(95, me.Stamina);
			Play.Key(UnityEngine.KeyCode.Escape);
			me.Stamina = 1;
			Assert.Null(Play.Shown("EffectManager/HighDepth/Exhaust"));
			Play.Press("Basic/SearchCollider");
			Play.Until(() => Play.Shown("EffectManager/HighDepth/Exhaust") != null);
			Assert.Equal((0f, 78f), (me.Stamina, me.Health));
			Assert.Equal("78 / 100", Play.Text("Basic/CharacterStatus/Container/HealthObject/Label_Point"));
			Play.Press("Ingame_ItemPopup/Btn_Close");   // what the search found
			Play.Press("Basic/InfoCommand/Buttons/Btn_Chat");
			Play.Wait(0.5f);
			Assert.Contains(LocalizationDB.StringFormat("탈진하여 스태미너 대신 체력이 {0} 감소하였다.", 2),
				Play.Shown("Ingame_Chat/Panel_Chat/WrapContent").GetComponentsInChildren<UILabel>().Select(x => x.text));
		}
	}

	// A private room of two: a friend joins it by its code, the player starts it and the friend is ready. The player sets a
	// trap found in its bag (as a test hook leaves it) in its area, and the friend, worn down, walks in on it: the last rival
	// fell to the player's trap, the win comment says so, and the result's player list reads the friend's trap death. The
	// kill is the player's, in its result (whose entries unused by a solo match stay hidden) and in both records.
	[Fact]
	public void TheLastRivalWhoWalksIntoThePlayersTrapMakesItATrapWin()
	{
		using (new Play())
		{
			Play.PrivateRoom();
			OtherPlayer friend = Play.Join(1)[0];
			MatchState match = Play.StartRoom(friend);
			MatchPlayer me = match.Player(Play.Me.userNum);
			J39_ItemPopupTests.FoundAndUsed(match, me, 501);
			Play.Until(() => match.Traps.Any(x => x.Owner == me));

			friend.Player.Health = 1;
			friend.GoTo(me.FieldType);
			Assert.True(match.Ended && friend.Player.Dead);
			Play.Until(() => !string.IsNullOrEmpty(Play.Shown("GameWinEffect/Comment")?.GetComponent<UILabel>().text), 10 * Play.Second);
			Assert.Contains(Play.Text("GameWinEffect/Comment"), Enumerable.Range(1, 7).Select(i => LocalizationDB.Dynamic(string.Format("트랩 킬 우승_{0:00}", i))));
			Play.Until(() => Play.Shown<UIPanel>("GameWinEffect").alpha == 1f, 30 * Play.Second);
			Play.Press("GameWinEffect/Button");
			Play.Until(() => Play.Shown("Ingame_Result/Panel/btn_end") != null, 30 * Play.Second);
			Assert.Equal(("2위", friend.Account.nickname + "은(는) 덫에 걸려 죽었다."), J55_ResultTests.Places()[friend.Account.nickname]);
			Play.Until(() => Play.Text("Ingame_Result/Left/Kills/Desc") == "1");
			Assert.Null(Play.Shown("Ingame_Result/Left/Assists"));
			Assert.DoesNotContain(Play.Shown("Ingame_Result").GetComponentsInChildren<IngameRewardEntry>(), x => x.title.text == string.Empty);
			Assert.Equal(1, (int)Play.Me.battleHistories.Last()["playerKill"]);
			friend.Post("/battle/result", new JObject());
			JObject fallen = friend.Account.battleHistories.Last();
			Assert.Equal((Play.Me.nickname, "PLAYER"), ((string)fallen["killerNickname"], (string)fallen["killerUnitType"]));
		}
	}
}
