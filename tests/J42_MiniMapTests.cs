using System;
using System.Linq;
using GameServer;
using Xunit;

public class J42_MiniMapTests
{
	const string Map = "Ingame_MiniMap/Map/";

	// The time of the step running out (as a test hook would have it), the server closes the areas it announced.
	static void StepEnds(MatchState match)
	{
		int step = match.RestrictionStep;
		match.NextRestriction = DateTime.UtcNow;
		Play.Until(() => match.RestrictionStep == step + 1);
		Play.Wait(1.2f);
	}

	// The icons the map shows in an area.
	static string[] Icons(int area)
	{
		return Play.Shown(Map + area + "/Nameback/MapSkill").GetComponentsInChildren<FieldMapSkillIcon>().Select(x => x.SkillIcon.spriteName).ToArray();
	}

	[Fact]
	public void TheMapShowsTheAreasTheServerClosesMovesOnlyToOpenOnesAndAPlayerLeftInAClosedAreaDies()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			Assert.Equal(new[] { 18, 23 }, match.WillRestrict);
			Play.Wait(1.2f);
			Assert.Contains(Play.Text("Basic/InfoCommand/LeftTime/Label_Time"), new[] { "2:59", "2:58" });
			StepEnds(match);
			Assert.Equal(new[] { 1, 15 }, match.WillRestrict);
			Assert.Contains(Play.Text("Basic/InfoCommand/LeftTime/Label_Time"), new[] { "2:30", "2:29" });

			// The map marks where the player stands, the closed area and the ones to close next.
			Play.Press("Basic/FieldCommand/Button_01");
			Assert.Equal("Ingame_Map_Icon_Me", Play.Shown<UISprite>(Map + "1/Position").spriteName);
			Assert.Equal("2", Play.Text("MiniMapDesc/Label_Restriction"));
			Assert.NotNull(Play.Shown(Map + "18/Spr_Ban"));
			Assert.NotNull(Play.Shown(Map + "23/Spr_Ban"));
			Assert.NotNull(Play.Shown(Map + "24"));
			Assert.Null(Play.Shown(Map + "18/Spr_Warning"));
			Assert.NotNull(Play.Shown(Map + "1/Spr_Warning"));
			Assert.Null(Play.Shown(Map + "14/Spr_Warning"));
			// What the server tells of the match (everythingLocation): the rival standing in the hospital.
			Play.Until(() => Play.Shown(Map + "14/Position") != null);
			Assert.Equal("Ingame_Map_Icon_Enemy", Play.Shown<UISprite>(Map + "14/Position").spriteName);
			Assert.Equal(match.Alive.Count(x => x.FieldType == 14).ToString(), Play.Text(Map + "14/Position/Label_Count"));
			// No one started in the POW camp.
			Assert.DoesNotContain(match.Players, x => x.FieldType == 24);
			Assert.Null(Play.Shown(Map + "24/Position"));
			// ... and the animals: the wild dog in the alley, the bear in the hospital.
			Assert.Equal(new[] { "Ingame_Mob_Abil_Icon_001" }, Icons(1));
			Assert.Equal(new[] { "Ingame_Mob_Abil_Icon_002" }, Icons(14));

			// The arrow keys move the map's cursor from the player's area to the next one that way.
			UnityEngine.Transform cursor = Play.Shown("Ingame_Cursor/CursorSprite").transform;
			Play.Wait(0.1f);
			Play.Key(UnityEngine.KeyCode.RightArrow);
			Assert.Equal(Play.Shown(Map + "2").transform.position, cursor.position);
			Play.Key(UnityEngine.KeyCode.DownArrow);
			Assert.Equal(Play.Shown(Map + "5").transform.position, cursor.position);

			// A closed area does not take the player; an open one does, with the move's effect.
			Play.Press(Map + "18");
			Assert.NotNull(Play.Shown("Ingame_MiniMap"));
			Play.Press(Map + "26");
			Assert.NotNull(Play.Shown("MoveMapEffect/BlankCollider"));
			Play.Until(() => me.FieldType == 26 && Play.Shown("MoveMapEffect/BlankCollider") == null);
			Assert.Null(Play.Shown("Ingame_MiniMap"));
			Assert.Equal(LocalizationDB.FieldName(26), Play.Text("Basic/InfoCommand/LeftTime/Label_Place"));

			// Back in an area about to close (by the keys: the cursor starts on the school's cell, Up reaches the alley and
			// Return picks it), the player is still there when it closes, and dies. The map opened again adds no animal.
			Play.Press("Basic/FieldCommand/Button_01");
			Play.Wait(0.5f);
			Assert.Equal(Play.Shown(Map + "9").transform.position, cursor.position);
			Assert.Equal(new[] { "Ingame_Mob_Abil_Icon_001" }, Icons(1));
			Play.Key(UnityEngine.KeyCode.UpArrow);
			Assert.Equal(Play.Shown(Map + "1").transform.position, cursor.position);
			Play.Key(UnityEngine.KeyCode.Return);
			Play.Until(() => me.FieldType == 1 && Play.Shown("MoveMapEffect/BlankCollider") == null);
			StepEnds(match);
			Play.Until(() => Play.Shown("GameOverEffect/DeadReason") != null, 10 * Play.Second);
			Assert.True(me.Dead);
			Assert.Equal(4, (int)me.DeadReason["drt"]);
			Assert.StartsWith(me.Nickname, Play.Text("GameOverEffect/DeadReason"));
			Assert.Equal(Korean.ReplaceJosa(string.Format(LocalizationDB.DeadReason("player_dead", "restrictedfield"), me.Nickname)), Play.Text("GameOverEffect/DeadReason"));
		}
	}
}
