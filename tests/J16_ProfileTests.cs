using System.Linq;
using GameServer;
using Newtonsoft.Json.Linq;
using Xunit;

public class J16_ProfileTests
{
	const string Profile = "UIL_Profile/";

	static JObject Match(int rank, int kills, int seconds, PlayMode mode = PlayMode.NORMAL)
	{
		return new JObject
		{
			["characterClass"] = 1, ["gameMode"] = (int)mode, ["battleDtm"] = System.DateTime.UtcNow, ["rank"] = rank, ["isWin"] = rank == 1, ["players"] = 2,
			["playerKill"] = kills, ["monsterKill"] = 2, ["characterSkinType"] = 1001, ["characterLevel"] = 4, ["playTimeSeconds"] = seconds
		};
	}

	// A mastery a game's record keeps, with the rank its familiarity reached.
	static JObject Mastery(string weaponType, int familiarity, int masteryRank)
	{
		return new JObject { ["weaponType"] = weaponType, ["baseFamiliarity"] = familiarity, ["masteryRank"] = masteryRank };
	}

	// A radar chart draws each axis (level, mastery, alive time, damage, animals killed) as its value over the league's max in
	// the radar chart table, at the season charts' size.
	static void Drawn(RadarChart chart, BlackSurvival.Model.League league, params float[] values)
	{
		int[] expected = values.Select((v, i) => (int)(200 * UnityEngine.Mathf.Clamp(v / GameDB.radarChart.GetData(league, ((BlackSurvival.Model.UserRadarInfo.ChartCategory)i).ToString()).GetMax(), 0, 1.375f))).ToArray();
		Play.Until(() => expected.Select((w, i) => System.Math.Abs(chart.transform.Find("Texture_" + i).GetComponent<UITexture>().width - w)).All(x => x <= 1));
	}

	[Fact]
	public void TheProfileCountsTheSeasonFromTheMatchesTheServerRanAndListsThemAsRecentGames()
	{
		// A carnivore player three games into the league's placement, with a rank game and a team game this season and a rank
		// game the last.
		using (new Play("Survivor", a => { a.league = "FOX2"; a.leaguePoint = 1120; a.carnivBattle = 3; }))
		{
			JObject lastSeason = Match(3, 1, 100, PlayMode.RANK);
			lastSeason["season"] = 1;
			lastSeason["playerHitDamage"] = 200;
			lastSeason["leaguePoint"] = 900;
			JObject teamGame = Match(1, 2, 300, PlayMode.TEAM);
			teamGame["teamNumber"] = 1;
			teamGame["redTeamScore"] = 20;
			teamGame["assistCount"] = 3;
			teamGame["deadCount"] = 2;
			Play.Me.battleHistories.Add(teamGame);
			Play.Me.battleHistories.Add(lastSeason);
			Play.Me.battleHistories.Add(Match(1, 1, 300));
			JObject rankGame = Match(2, 0, 200, PlayMode.RANK);
			rankGame["gainRankPoint"] = 30;
			rankGame["familiarities"] = new JArray(Mastery("BLADE", 50, 1), Mastery("BLUNT", 120, 12));
			Play.Me.battleHistories.Add(rankGame);
			Play.Press("UIL_LobbyGlobalUI/NaviBar/Btn_Profile");
			Play.Until(() => Play.Shown(Profile + "Part_RecentGames/ScrollView/Table/UIL_Profile_RecentGamesItem") != null
				&& Play.Text(Profile + "Part_Profile/PlayCharacter/Label_Count") != string.Empty && Play.Shown(Profile + "Part_Profile/Grid_RecordItem/UIL_Profile_RecordItem") != null
				&& Play.Shown(Profile + "Part_RankRecord/ScrollView/Grid/UIL_Profile_RankRecord_CharacterItem(Clone)0") != null
				&& Play.Text(Profile + "Part_LeagueInfo/Label_CurrentCount") != string.Empty);

			Assert.Equal(LocalizationDB.Dynamic("Character/1/Name"), Play.Text(Profile + "Part_Profile/PlayCharacter/Label_Name"));
			// The season's charts: the averages of the league the player's points reached, and its own, over their leagues' maxima.
			float[] season = { 4, 2 / 3f, 800 / 3f, 0, 2 };
			Drawn(Play.Shown<RadarChart>(Profile + "Part_SeasonRankStatistics/UIL_RadarChart_League"), BlackSurvival.Model.League.FOX2, season);
			Drawn(Play.Shown<RadarChart>(Profile + "Part_SeasonRankStatistics/UIL_RadarChart_My"), BlackSurvival.Model.League.NONE, season);
			Assert.Equal(LocalizationDB.StringFormat("{0}회", 3), Play.Text(Profile + "Part_Profile/PlayCharacter/Label_Count"));
			Assert.Equal(new[] { "2", "1", "0.5" }, Play.Shown(Profile + "Part_Profile/Grid_RecordItem").GetComponentsInChildren<AcUIL_ProfileRecordItem>()
				.Skip(1).Select(x => x.transform.Find("Label_Count").GetComponent<UILabel>().text));
			UILabel[] labels = Play.Shown(Profile + "Part_RecentGames/ScrollView/Table").GetComponentsInChildren<UILabel>();
			// The newest game first.
			Assert.Equal(new[] { 2, 1, 3 }.Select(r => LocalizationDB.StringFormat("최종 {0}위", r)).Append(LocalizationDB.Dynamic("승리")), labels.Where(x => x.name == "Label_Rank").Select(x => x.text));
			Assert.Equal(new[] { "랭크", "일반", "랭크", "팀대전" }.Select(LocalizationDB.Dynamic), labels.Where(x => x.name == "Label" && x.transform.parent.name == "Tag").Select(x => x.text));
			// The team tab reads the team game's kills and assists over its deaths.
			Play.Press(Profile + "Part_Profile/Grid/UIL_SmallTab_Team");
			Play.Until(() => Play.Shown(Profile + "Part_Profile/Grid_RecordItem").GetComponentsInChildren<AcUIL_ProfileRecordItem>()
				.Select(x => x.transform.Find("Label_Count").GetComponent<UILabel>().text).SequenceEqual(new[] { "1", "1", "2.5" }));

			// The rank record lists this season's rank game by its character; the league info counts the placement games.
			string row = Profile + "Part_RankRecord/ScrollView/Grid/UIL_Profile_RankRecord_CharacterItem(Clone)0";
			Assert.Equal(LocalizationDB.Dynamic("Character/1/Name"), Play.Text(row + "/NameLabel"));
			Assert.Equal(LocalizationDB.StringFormat("{0}회", 1), Play.Text(row + "/Grid/PlayLabel/Label"));
			Assert.Equal(new[] { "3", "7" }, new[] { "Label_CurrentCount", "Label_TargetCount" }.Select(l => Play.Text(Profile + "Part_LeagueInfo/" + l)));
			// The herbivore tab lists the herbivore leagues points move through, neither the unplaced one nor the bounds among them.
			Play.Press(Profile + "Part_LeagueInfo/Grid/UIL_SmallTab_HerbivoreLeague");
			Assert.Equal(new[] { "쥐 100", "토끼 400", "코끼리 1,000" }, Play.Shown(Profile + "Part_LeagueInfo/Grid_LeagueItem").GetComponentsInChildren<AcUIL_ProfileLeagueItem>()
				.Select(x => x.transform.Find("Label_Name").GetComponent<UILabel>().text + " " + x.transform.Find("Label_Point").GetComponent<UILabel>().text));
			// The row shows the rank points the games gained; the record names its best league and averages the rank games alone.
			Assert.Equal("획득 RP", Play.Text(row + "/Grid/RPLabel"));
			Assert.Equal("30 RP", Play.Text(row + "/Grid/RPLabel/Label"));
			// Its mastery is the grade of the game's top one.
			Assert.Equal("D+", Play.Text(row + "/Grid/ProficiencyLabel/Label"));
			AcUIL_ProfileRecordItem[] rankRecord = Play.Shown(Profile + "Part_RankRecord/Record/Grid_RecordItem").GetComponentsInChildren<AcUIL_ProfileRecordItem>();
			Assert.Equal("최고 리그", rankRecord[0].transform.Find("Label_Title").GetComponent<UILabel>().text);
			Assert.Equal("2", rankRecord[3].transform.Find("Label_Count").GetComponent<UILabel>().text);

			// Placed, a minute later, the league info counts the points within the carnivore league and those left to its top.
			Play.Me.carnivBattle = 10;
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Home");
			Play.Wait(60);
			Play.Press("UIL_LobbyGlobalUI/NaviBar/Btn_Profile");
			Play.Until(() => Play.Text(Profile + "Part_LeagueInfo/Label_CurrentCount") == "120");
			Assert.Equal("80", Play.Text(Profile + "Part_LeagueInfo/Label_TargetCount"));

			// The review of the last season shows its one game: the league its points reached, its kill, damage and animals.
			Play.Press(Profile + "Part_SeasonRankStatistics/Btn_Main");
			Play.Until(() => Play.Shown("UIL_SeasonalReview") != null);
			Assert.Equal(LocalizationDB.StringFormat("{0}회", 1), Play.Text("UIL_SeasonalReview/Box_01/Data/Label_02"));
			Assert.Equal(new[] { "시즌 돌아보기", "플레이 횟수", "1킬", "200" }, new[] { "Title/Label", "Box_01/Category/Label_02", "Box_01/Data/Label_03", "Box_02/Data/Label_02" }.Select(l => Play.Text("UIL_SeasonalReview/" + l)));
			Assert.Equal(GameDB.league.Find(BlackSurvival.Model.League.ELEPHANT1).name, Play.Text("UIL_SeasonalReview/Box_01/Data/Label_01"));
			Assert.Equal(new[] { "1킬", "2회", "200" }, new[] { "Label_02", "Label_03", "Label_05" }.Select(l => Play.Text("UIL_SeasonalReview/Box_03/Data_01/" + l)));
			RadarChart[] charts = Play.Shown("UIL_SeasonalReview/Graph").GetComponentsInChildren<RadarChart>();
			Drawn(charts[0], BlackSurvival.Model.League.ELEPHANT1, 4, 0, 100, 200, 2);
			Drawn(charts[1], BlackSurvival.Model.League.NONE, 4, 0, 100, 200, 2);
		}
	}

	const string Row = Profile + "Part_RecentGames/ScrollView/Table/UIL_Profile_RecentGamesItem/";

	// The names of the item icons a grid of the recent game shows.
	static string[] Icons(string grid)
	{
		return Play.Shown(Row + grid).GetComponentsInChildren<UITexture>().Where(x => x.name == "Texture_Icon").Select(x => x.mainTexture.name).ToArray();
	}

	// The match over, the player leaves its result for the lobby and opens the detail of its recent game.
	static void RecentGame()
	{
		Play.Until(() => Play.Shown("Ingame_Result/Panel/btn_end") != null);
		Play.Press("Ingame_Result/Panel/btn_end");
		Play.Until(() => Play.Shown("UIL_LobbyGlobalUI/NaviBar/Btn_Profile") != null, 20 * Play.Second);
		Play.Press("UIL_LobbyGlobalUI/NaviBar/Btn_Profile");
		Play.Until(() => Play.Shown(Row + "Btn_Default") != null);
		Play.Press(Row + "Btn_Default");
		Play.Until(() => Play.Shown(Row + "Selected/Label_DeathLog") != null);
	}

	// The player, worn down, strikes the last rival standing, which strikes it down.
	[Fact]
	public void TheSeasonReviewCountsWhatThePlayerDidInItsMatchAndTheRecentGameWhatItHadAndWhoKilledIt()
	{
		using (new Play())
		{
			// The player uses its potential, moves, meets the last rival (in its area) and falls to it.
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			Play.Press("Basic/FieldCommand/Potential");
			Play.Until(() => me.Skills.Count == 1);
			Play.MoveTo(me, 14);
			Play.Press("Basic/FieldCommand/Button_03");
			Play.Until(() => me.Stance == 2);
			MatchPlayer rival = match.Players.First(x => x.IsAI);
			foreach (MatchPlayer other in match.Players.Where(x => x.IsAI && x != rival))
				other.Dead = true;
			rival.FieldType = me.FieldType;
			// Worn down, nine tenths into its level and a point short of the blade's rank D+ (as a test hook leaves them): its
			// blow takes it a level higher and makes its blade D+.
			me.Health = 1;
			me.Exp = 90;
			me.Gained["BLADE"] = 39;
			Play.SearchUntilMet();
			Play.Press("Basic/CombatCommand/Button_01");
			Play.LeaveGameOver();
			RecentGame();

			// The recent game shows the time the player lived in the match, its killer, what it wore and carried, the level
			// and mastery it ended with and its perk, as the server holds them.
			int lived = (int)Play.Me.battleHistories.Single()["playTimeSeconds"];
			Assert.True(lived > 0);
			Assert.Equal(LocalizationDB.StringFormat("{0}분 {1}초 생존", lived / 60, lived % 60), Play.Text(Row + "Label_Time"));
			Assert.Equal(LocalizationDB.StringFormat("유저 {0}에게 사망", rival.Nickname), Play.Text(Row + "Selected/Label_DeathLog"));
			string[] weapon = { "ItemIcon_" + me.Equipment[MatchState.WEAPON].Item };
			Assert.Equal(weapon, Icons("Grid_Equipment"));
			Assert.Equal(weapon, Icons("Selected/Grid_Equipment_Big"));
			Assert.Equal(me.Inventory.Select(x => "ItemIcon_" + x.Item), Icons("Selected/Grid_Bag_Big"));
			Assert.Equal(LocalizationDB.Dynamic("숙련도") + "  " + BlackSurvival.Model.AcE_WEAPON_TYPE.BLADE.GetName() + " " + BlackSurvival.Model.VeteranGrade.D_PLUS.GetName(), Play.Text(Row + "Selected/Label_Proficiency"));
			Assert.Equal("2 " + LocalizationDB.Dynamic("레벨"), Play.Text(Row + "Selected/Label_Level"));
			Assert.Equal(GameDB.perk.GetPerkData(me.PerkIds[0]).GetPerkIconName_Main(), Play.Shown<UISprite>(Row + "Sprite_Perk").spriteName);
			// Its attack and defence are what it had at the end, its weapon's attack with the character's.
			Assert.True(me.OffenceNow > me.Offence);
			Assert.Equal(new[] { "공격 " + me.OffenceNow.ToString("N0"), "방어 " + me.DefenceNow.ToString("N0") }, new[] { "Attack", "Defense" }.Select(l => Play.Text(Row + "Selected/Label_" + l)));

			// A season later, its review counts the attack, the meeting, the two searches the battle stance's find rate took, the
			// move and the skill. Two more games that season and one in this: the league's average and the player's count the
			// season's three alike.
			Play.Me.battleHistories.Single()["season"] = 1;
			for (int i = 0; i < 2; i++)
			{
				JObject more = Match(1, 0, 100);
				more["season"] = 1;
				more["characterLevel"] = me.Level + 1;
				more["familiarities"] = new JArray(Mastery("BLUNT", 120, 12));
				Play.Me.battleHistories.Add(more);
			}
			Play.Me.battleHistories.Add(Match(1, 0, 100));
			Play.Press(Profile + "Part_SeasonRankStatistics/Btn_Main");
			Play.Until(() => Play.Shown("UIL_SeasonalReview") != null);
			Assert.Equal(new[] { 1, 1, 2, 1, 1 }.Select(n => LocalizationDB.StringFormat("{0}회", n)), new[] { "Box_01/Data/Label_04", "Box_01/Data/Label_05",
				"Box_02/Data/Label_04", "Box_02/Data/Label_05", "Box_03/Data_01/Label_04" }.Select(l => Play.Text("UIL_SeasonalReview/" + l)));
			Play.Press("UIL_SeasonalReview/TopRight/DetailView/Button");
			string level = ((me.Level + 2 * (me.Level + 1)) / 3f).ToString("0.##");
			Assert.Equal((level, level), (Play.Text("UIL_SeasonalReview/TopRight/DetailView/Box/Label_League_Level"), Play.Text("UIL_SeasonalReview/TopRight/DetailView/Box/Label_My_Level")));
			// Their mastery averages the blade's D+ of the match and the blunt weapon's D+ of the two.
			Assert.Equal(("2", "2"), (Play.Text("UIL_SeasonalReview/TopRight/DetailView/Box/Label_League_Mastery"), Play.Text("UIL_SeasonalReview/TopRight/DetailView/Box/Label_My_Mastery")));
		}
	}

	// The player, worn down, strikes the animal of its area, which strikes it down.
	[Fact]
	public void TheRecentGameNamesTheAnimalThatKilledThePlayerAndTheDamageDealtIt()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			Play.Press("Basic/FieldCommand/Button_03");
			Play.Until(() => me.Stance == 2);
			me.Health = 1;
			Play.SearchUntilMet();
			MatchMonster monster = match.Monsters.Single(x => x.FieldType == me.FieldType);
			Play.Press("Basic/CombatCommand/Button_01");
			Play.LeaveGameOver();
			RecentGame();
			Assert.Equal(LocalizationDB.StringFormat("몬스터 {0}에게 사망", LocalizationDB.Dynamic("Monster/" + monster.Class + "/Name")), Play.Text(Row + "Selected/Label_DeathLog"));
			Assert.Equal(LocalizationDB.StringFormat("야생동물에게 가한 데미지: {0}", (int)(monster.MaxHealth - monster.Health)), Play.Text(Row + "Selected/Label_WildlifeAttackVolume"));
		}
	}
}
