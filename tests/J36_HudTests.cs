using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

public class J36_HudTests
{
	[Fact]
	public void TheMatchReachedFromTheLobbyShowsTheCharacterOnTheHudWhoseButtonsOpenPanelsTheMainColliderCloses()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			Assert.True(me.Ready);
			Assert.Equal(SocketHub.MATCH_SIZE, match.Players.Count);
			Assert.Equal(LocalizationDB.FieldName(me.FieldType), Play.Text("Basic/InfoCommand/LeftTime/Label_Place"));
			Assert.Equal("100 / 100", Play.Text("Basic/CharacterStatus/Container/HealthObject/Label_Point"));
			Assert.Equal("100 / 100", Play.Text("Basic/CharacterStatus/Container/StaminaObject/Label_Point"));
			Assert.Contains(LocalizationDB.Dynamic("Item/Name/301"), Play.Text("Basic/Inventory/InvenScroll/Inven_01/Label_Name"));
			Assert.Null(Play.Shown("Basic/Inventory/InvenSlots/Inven_02/Spr_InvenFull"));
			Assert.Equal("1", Play.Text("Basic/CharacterStatus/Container/LevelObject/Label_Level"));
			Assert.Null(Play.Shown("EffectManager/HighDepth/LevelUp"));
			Assert.Equal(((int)me.OffenceNow).ToString(), Play.Text("Basic/CharacterStatus/Container/StatBox/Label_AtkPoint"));
			Assert.Equal(((int)me.DefenceNow).ToString(), Play.Text("Basic/CharacterStatus/Container/StatBox/Label_DfnPoint"));
			Assert.Equal(LocalizationDB.StringFormat("{0}명", match.Players.Count - 1), Play.Text("Basic/InfoCommand/Buttons/Btn_Alive/label"));

			Play.Press("Basic/ProfileObject");
			Assert.True(Ingame_Panel<Ingame_CharInfo>.inst.IsOpened());
			Assert.NotNull(Play.Shown("MainCollider"));
			Play.Press("MainCollider");
			Play.Wait(0.5f);
			Assert.False(Ingame_Panel<Ingame_CharInfo>.inst.IsOpened());
			Assert.Null(Play.Shown("MainCollider"));

			Play.Press("Basic/InfoCommand/Buttons/Btn_Alive");
			Play.Wait(0.5f);
			string[] listed = Play.Shown("Ingame_AliveList/ListScroll/Grid").GetComponentsInChildren<AliveListItem>()
				.Select(i => i.transform.Find("Table/Label_Name").GetComponent<UILabel>().text).ToArray();
			Assert.Equal(match.Players.Where(p => p != me).Select(p => p.Nickname).OrderBy(n => n), listed.OrderBy(n => n));
			Play.Press("MainCollider");
			Play.Wait(0.5f);
			Assert.False(Ingame_Panel<Ingame_AliveList>.inst.IsOpened());

			// The bag turned to its quick slot: bread tapped at full health is not eaten, and the action log says why.
			Assert.Equal("퀵슬롯", Play.Text("Basic/FieldCommand/Buttons/Button_Quick/Label"));
			Play.Press("Basic/FieldCommand/Buttons/Button_Quick");
			Play.Press("Basic/Inventory/InvenScroll/Inven_01");
			Play.Press("Basic/InfoCommand/Buttons/Btn_Chat");
			Play.Until(() => Play.Shown("Ingame_Chat/Panel_Chat/WrapContent")?.GetComponentsInChildren<UILabel>().Any(x => x.text == "체력이 이미 가득 찼다.") == true);
			Assert.Equal(2, me.Inventory.Single(x => x.Item == 301).Quantity);
			Play.Key(KeyCode.Escape);

			// Nine tenths into its level (as a test hook leaves it), the player meets what its area holds and strikes it: the
			// blow's fifth of a level takes it a level higher, and the HUD's level and exp bar follow.
			me.Exp = 90;
			Play.Press("Basic/FieldCommand/Button_03");
			Play.Until(() => me.Stance == 2);
			Play.SearchUntilMet();
			Play.Press("Basic/CombatCommand/Button_01");
			Play.Until(() => Play.Text("Basic/CharacterStatus/Container/LevelObject/Label_Level") == "2");
			Play.Until(() => Play.Shown<UIProgressBar>("Basic/CharacterStatus/Container/ExpObject").value == 0.1f);
			Assert.Equal((2, 10), (me.Level, me.Exp));
		}
	}

	// Back into a running match from Game Ready: the HUD names the area the player is in before any move, and the level
	// it reached there.
	[Fact]
	public void ARejoinedMatchNamesThePlayersAreaOnTheHud()
	{
		using (new Play())
		{
			MatchState running = GameServerHost.Current.Sockets.RunningMatch(Play.Me);
			running.Player(Play.Me.userNum).Level = 2;
			Play.Rejoin();
			Assert.Equal(LocalizationDB.FieldName(running.Player(Play.Me.userNum).FieldType), Play.Text("Basic/InfoCommand/LeftTime/Label_Place"));
			Assert.Equal("2", Play.Text("Basic/CharacterStatus/Container/LevelObject/Label_Level"));
		}
	}
}
