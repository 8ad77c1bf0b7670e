using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

public class J59_SpectatorMapTests
{
	static string Area(int field)
	{
		return "SpectatorDefaultPanel/Minimap/Map_Lumia/Zone_" + field + "/";
	}

	static string Zone(int field)
	{
		return Area(field) + "PlayerMark/";
	}

	[Fact]
	public void TheMapMarksWhereThePlayersStandAndTheAliveListNamesThem()
	{
		using (new Play())
		{
			Play.ObserverRoom();
			OtherPlayer[] others = Play.Watch(2);
			MatchState match = Play.Me.match;
			MatchPlayer first = match.Players[0], second = match.Players[1];
			Assert.NotNull(Play.Shown(Zone(first.FieldType) + "OnePlayer"));
			Assert.Equal("CharEvent_" + first.Character["activeCharacterSkinType"], Play.Shown<UITexture>(Zone(first.FieldType) + "OnePlayer/Texture").mainTexture.name);
			Assert.NotNull(Play.Shown(Zone(second.FieldType) + "OnePlayer"));
			Assert.Null(Play.Shown(Zone(1) + "OnePlayer"));
			// Each area by its name; the areas the restriction closes first are marked.
			Assert.Equal(LocalizationDB.FieldName(14), Play.Text(Area(14) + "Zone/Nameback/Label_MapName"));
			Play.Until(() => Play.Shown(Area(18) + "Zone/Spr_Warning") != null);
			Assert.Null(Play.Shown(Area(1) + "Zone/Spr_Warning"));
			// The first step's time runs out now; a trap is set in the hotel (as the drone sets it).
			match.NextRestriction = DateTime.UtcNow;
			match.Traps.Add(new MatchTrap { FieldType = 15, Item = match.NewItem(501, 1), Owner = first });

			// The first moves into the second's area: its mark there counts both, and their fight is heard there.
			others[0].GoTo(second.FieldType);
			others[0].Strike();
			Play.Until(() => Play.Shown(Zone(second.FieldType) + "Players") != null, 30 * Play.Second);
			Assert.Equal(second.FieldType, first.FieldType);
			Assert.Equal("2", Play.Text(Zone(second.FieldType) + "Players/PlayersLabel"));
			Assert.Equal("2/2", Play.Text("SpectateCommonUI/Label_Alive"));
			Assert.Matches(@"^00 : \d\d $", Play.Text("SpectateCommonUI/Label_PlayTime"));
			Assert.Equal(LocalizationDB.Dynamic("SB_OM_004"), Play.Text("SpectateCommonUI/Btn_Toggle/Label"));
			Play.Until(() => Play.Shown(Area(second.FieldType) + "MapIcons/Fx/Situation") != null, 3 * Play.Second);

			// The first areas closed, the next marked; the animals where they stand and the trap, each shown by its button.
			Play.Until(() => System.Text.RegularExpressions.Regex.IsMatch(Play.Text("SpectateCommonUI/RestrictionTime/Label_Time"), "^2:(30|2)"));
			Assert.True(Play.Shown<UISprite>(Area(18) + "Zone").IsGrayScale());
			Assert.Null(Play.Shown(Area(18) + "Zone/Spr_Warning"));
			Assert.NotNull(Play.Shown(Area(1) + "Zone/Spr_Warning"));
			Play.Press("SpectatorDefaultPanel/Btn_Mob");
			Assert.Equal("Ingame_Mob_Abil_Icon_001", Play.Shown<UISprite>(Area(1) + "MapIcons/Monster/Grid/Mob_0").spriteName);
			Assert.Equal("Ingame_Mob_Abil_Icon_002", Play.Shown<UISprite>(Area(14) + "MapIcons/Monster/Grid/Mob_0").spriteName);
			Assert.Null(Play.Shown(Area(15) + "MapIcons/Monster/Grid/Mob_0"));
			Play.Press("SpectatorDefaultPanel/Btn_Trap");
			Assert.Equal("ItemIcon_501", Play.Shown<UITexture>(Area(15) + "MapIcons/Trap/TrapIcon").mainTexture.name);
			Assert.Null(Play.Shown(Area(14) + "MapIcons/Trap"));

			Play.Press("SpectateCommonUI/Btn_Alive");
			Play.Until(() => Play.Shown("Spectator_AliveList/ListScroll/Grid/UserListInfo_02") != null);
			Assert.Equal(new[] { "Player_1", "Player_2" }, new[] { "01", "02" }.Select(i => Play.Text("Spectator_AliveList/ListScroll/Grid/UserListInfo_" + i + "/Table/Label_Name")).OrderBy(x => x));
			Assert.Null(Play.Shown("Spectator_AliveList/ListScroll/Grid/UserListInfo_03"));

			// A tap beside the list closes it; Escape asks whether to stop watching.
			Play.Press("MainCollider");
			Play.Until(() => Play.Shown("Spectator_AliveList/ListScroll") == null);
			Play.Key(KeyCode.Escape);
			Assert.Equal(LocalizationDB.Dynamic("게임을 종료하시겠습니까?"), Play.Text("Panel_PopUp/Label_Desc"));
			Play.Press("Panel_PopUp/Btn_Right");
			Assert.Null(Play.Shown("Panel_PopUp"));
		}
	}
	// The observer's program restarts after a kill: back in the room, the alive list counts the killer's kill as the server
	// holds it, and the log shows the match's rows from its start.
	[Fact]
	public void AfterARestartTheAliveListCountsEachKillOnce()
	{
		using (new Play())
		{
			Play.ObserverRoom();
			OtherPlayer[] others = Play.Watch(3);
			MatchState match = Play.Me.match;
			others[1].GoTo(others[0].Player.FieldType);
			others[1].Fight();
			MatchPlayer killer = match.Players.Single(x => !x.Dead && x != others[2].Player), killed = match.Players.Single(x => x.Dead);
			Host.Program.Restart(1);
			Play.Until(() => Play.Shown("UI_Root/UIS_StartSceneUI/UIS_AccessTerms") != null);
			Play.Press("UI_Root/UIS_StartSceneUI/UIS_AccessTerms/BTN_AccessTerms_1");
			Play.Press("UI_Root/UIS_StartSceneUI/UIS_AccessTerms/BTN_AccessTerms_2");
			string log = "SpectatorDefaultPanel/LogPanel/ScrollView/Table/";
			Play.Until(() => Play.Shown(log + "000000") != null && Play.Text(log + "000000/MessageTable/Label_Message") == Korean.ReplaceJosa(LocalizationDB.StringFormat("observer_log_005", killer.Nickname, killed.Nickname)), 60 * Play.Second);
			Assert.Equal(LocalizationDB.Dynamic("observer_log_013"), Enumerable.Range(0, 30).Select(i => log + i.ToString("000000")).Where(r => Play.Shown(r) != null).Select(r => Play.Text(r + "/MessageTable/Label_Message")).Last());
			Assert.Equal("2/3", Play.Text("SpectateCommonUI/Label_Alive"));
			Play.Press("SpectateCommonUI/Btn_Alive");
			Play.Until(() => Play.Shown("Spectator_AliveList/ListScroll/Grid/UserListInfo_03") != null);
			GameObject row = Enumerable.Range(1, 3).Select(i => Play.Shown("Spectator_AliveList/ListScroll/Grid/UserListInfo_0" + i)).Single(x => x.transform.Find("Table/Label_Name").GetComponent<UILabel>().text == killer.Nickname);
			Assert.Equal(LocalizationDB.Dynamic("플레이어 킬") + ": " + killer.Kills, row.transform.Find("Label_KillCount").GetComponent<UILabel>().text);
			Assert.Equal(1, killer.Kills);
		}
	}
}
