using System.Linq;
using GameServer;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class J61_SpectatorLogTests
{
	const string Rows = "SpectatorDefaultPanel/LogPanel/ScrollView/Table/";
	const string Detail = "SpectatorDetailPanel/";

	// Three players join the observer room; the first areas close on one who went into them (the step's time up, as a test
	// hook leaves it), and the other two fight it out.
	[Fact]
	public void TheLiveLogTellsTheStartTheFightsNoiseAndTheKillNewestFirst()
	{
		using (new Play())
		{
			Play.ObserverRoom();
			OtherPlayer[] others = Play.Watch(3);
			Assert.Equal("[00:00]", Play.Text(Rows + "000000/Label_Time"));
			Assert.Equal(LocalizationDB.Dynamic("observer_log_013"), Play.Text(Rows + "000000/MessageTable/Label_Message"));

			MatchState match = Play.Me.match;
			MatchPlayer caught = others[2].Player;
			others[2].GoTo(match.WillRestrict[0]);
			match.NextRestriction = System.DateTime.UtcNow;
			Play.Until(() => Play.Text("SpectateCommonUI/Label_Alive") == "2/3", 60 * Play.Second);
			Play.Until(() => Play.Text(Rows + "000000/MessageTable/Label_Message") == Korean.ReplaceJosa(LocalizationDB.StringFormat("observer_log_004", caught.Nickname)));
			Assert.StartsWith(caught.Nickname, Play.Text(Rows + "000000/MessageTable/Label_Message"));   // in words, not the text's key
			OtherPlayer.FightItOut(others[0], others[1]);
			Play.Until(() => Play.Text("SpectateCommonUI/Label_Alive") == "1/3", 60 * Play.Second);
			MatchPlayer killer = match.Players.Single(x => !x.Dead), killed = match.Players.Single(x => x.Dead && x != caught);
			Assert.Equal(1, killer.Kills);
			string[] rows = Enumerable.Range(0, 40).Select(i => Rows + i.ToString("000000")).Where(r => Play.Shown(r) != null).ToArray();
			string[] messages = rows.Select(r => Play.Text(r + "/MessageTable/Label_Message")).ToArray();
			Assert.Equal(Korean.ReplaceJosa(LocalizationDB.StringFormat("observer_log_005", killer.Nickname, killed.Nickname)), messages.First());
			Assert.Equal(LocalizationDB.Dynamic("observer_log_013"), messages.Last());
			// Each exchange of blows before it is heard in the area they fought in.
			Assert.Contains(Korean.ReplaceJosa(LocalizationDB.StringFormat("observer_log_011", LocalizationDB.FieldName(killer.FieldType))), messages.Skip(1));
			Assert.Equal(new[] { "CharEvent_" + killer.Character["activeCharacterSkinType"], "Ingame_Kill_Icon", "CharEvent_" + killed.Character["activeCharacterSkinType"] },
				Play.Shown(rows[0] + "/MessageTable/ImageGrid").GetComponentsInChildren<ArchImageRenderer>().Select(x => x.resource.name));
		}
	}

	// Three players join the observer room by its code and meet in one area. The first kill shows in the log, and its killer's
	// kill in the alive list; the third, watched, strikes the killer: its detail shows the enemy and the blow. The match goes
	// on to the last one standing, whom the result names.
	[Fact]
	public void AMatchOfThreePlayersGoesOnPastTheFirstKillToTheLastOneStanding()
	{
		using (new Play())
		{
			Play.ObserverRoom();
			OtherPlayer[] others = Play.Watch(3);
			MatchState match = Play.Me.match;
			others[1].GoTo(others[0].Player.FieldType);
			others[1].Fight();
			Play.Until(() => Play.Text("SpectateCommonUI/Label_Alive") == "2/3", 60 * Play.Second);
			MatchPlayer first = match.Players.Single(x => x.Dead), killer = match.Players.Single(x => !x.Dead && x != others[2].Player);
			Assert.False(match.Ended);
			Assert.Equal(3, first.Rank);
			Assert.Equal(1, killer.Kills);
			Assert.Equal(Korean.ReplaceJosa(LocalizationDB.StringFormat("observer_log_005", killer.Nickname, first.Nickname)), Play.Text(Rows + "000000/MessageTable/Label_Message"));
			Play.Press("SpectateCommonUI/Btn_Alive");
			Play.Until(() => Play.Shown("Spectator_AliveList/ListScroll/Grid/UserListInfo_03") != null);
			GameObject row = Enumerable.Range(1, 3).Select(i => Play.Shown("Spectator_AliveList/ListScroll/Grid/UserListInfo_0" + i)).Single(x => x.transform.Find("Table/Label_Name").GetComponent<UILabel>().text == killer.Nickname);
			Assert.Equal(LocalizationDB.Dynamic("플레이어 킬") + ": " + killer.Kills, row.transform.Find("Label_KillCount").GetComponent<UILabel>().text);
			Play.Press("MainCollider");

			Play.Press("SpectateCommonUI/Btn_Toggle");
			Play.Until(() => Play.Shown("SpectatorDefaultPanel") == null);
			Play.Press(Detail + "AllPlayerUI/Player_3");
			Play.Until(() => Play.Text(Detail + "PlayerUI/Profile/Nickname") == others[2].Player.Nickname);
			others[2].GoTo(killer.FieldType);
			JToken fought = others[2].Strike();
			Assert.Equal(killer.Nickname, (string)fought["enemyNickname"]);
			Play.Until(() => Play.Shown(Detail + "Center/Enemy/ActionPanel/DamageMark/Damage") != null);
			Assert.Equal(((int)fought["fightInfoList"][0]["tdm"]).ToString(), Play.Text(Detail + "Center/Enemy/ActionPanel/DamageMark/Damage"));
			Assert.Equal("CharFull_" + killer.Character["activeCharacterSkinType"], Play.Shown<UITexture>(Detail + "Center/Enemy/Skin/Texture_Skin").mainTexture.name);

			others[2].Fight();
			Play.Until(() => Play.Text("SpectateCommonUI/Label_Alive") == "1/3", 60 * Play.Second);
			MatchPlayer winner = match.Players.Single(x => !x.Dead), second = match.Players.Single(x => x.Dead && x != first);
			Assert.True(match.Ended);
			Assert.Equal(new[] { 1, 2, 3 }, new[] { winner, second, first }.Select(x => x.Rank));
			Play.Until(() => Play.Shown("Observer_EndEffect/SubjectCode")?.GetComponent<UILabel>().text == GameDB.character.FindClassDataBySkinType((int)winner.Character["activeCharacterSkinType"]).Code, 20 * Play.Second);
		}
	}
}
