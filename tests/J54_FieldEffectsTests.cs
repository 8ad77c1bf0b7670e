using System;
using System.Linq;
using GameServer;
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

			// The step's time is up (a test hook): the server announces the player's area next.
			match.NextRestriction = DateTime.UtcNow;
			Play.Until(() => match.WillRestrict.Contains(me.FieldType));
			Play.Until(() => Play.Shown(Alert) != null);
			Assert.Equal(LocalizationDB.Dynamic("곧 금지구역이 됩니다."), Play.Text(Alert));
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
}
