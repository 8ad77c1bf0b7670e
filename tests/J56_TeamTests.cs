using System.Collections.Generic;
using System.Linq;
using GameServer;
using Newtonsoft.Json.Linq;
using Xunit;

public class J56_TeamTests
{
	// From the lobby, Game Ready's team mode, together: the player's team room goes into the team queue alone (where
	// `queued` may then bring others); the queue fills both teams with AI players and the battle scene comes up; the intro
	// ends and the match runs.
	public static MatchState IntoTeamMatch(System.Action queued = null)
	{
		Play.TeamRoom();
		Play.Until(() => Play.Shown("UIL_GameReady/Grid_Btn_Normal/Btn_Main_01/Label")?.GetComponent<UILabel>().text == LocalizationDB.Dynamic("SB_FM_031"));
		Play.Press("UIL_GameReady/Grid_Btn_Normal/Btn_Main_01");
		Play.Press("UIG_MessageBox/Button_OK");   // without teammates: AI players fill the team
		queued?.Invoke();
		Play.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Ingame", 60 * Play.Second);
		MatchState match = Play.Me.match;
		Play.Until(() => match.Playing && Play.Shown("IntroEffect/Spr_Shade") == null, 20 * Play.Second);
		return match;
	}

	const string Bag = "PanelAllTeamPlayers/TeamInventory/Box_0/";

	[Fact]
	public void TheTeamPanelsShowTheMatesAndABagItemGoesIntoTheTeamBagAndBack()
	{
		using (new Play())
		{
			MatchState match = IntoTeamMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			string[] mates = match.TeamOf(me).Where(x => x != me).Select(x => x.Nickname).ToArray();
			Assert.Equal(2, mates.Length);
			Assert.Equal(mates, new[] { Play.Text("PanelTeamStatus/Player_0/NickName"), Play.Text("PanelTeamStatus/Player_1/NickName") });
			Assert.Equal(mates, new[] { Play.Text("PanelAllTeamPlayers/Player_0/NickName"), Play.Text("PanelAllTeamPlayers/Player_1/NickName") });
			// Each mate's weapon in hand with its grade as the server holds it.
			Assert.Equal(match.TeamOf(me).Where(x => x != me).Select(x => System.Enum.Parse<BlackSurvival.Model.AcE_WEAPON_TYPE>(x.HeldWeaponType).GetName() + " "
				+ ((BlackSurvival.Model.VeteranGrade)x.Grade(x.HeldWeaponType)).GetName()),
				new[] { Play.Text("PanelTeamStatus/Player_0/TopMastery"), Play.Text("PanelTeamStatus/Player_1/TopMastery") });
			Assert.Equal("0", Play.Text("Basic/TeamScore/Mine"));

			MatchItem food = me.Inventory[0];
			me.Inventory.Add(match.NewItem(501, 1));   // a trap found (as a test hook leaves it)
			Play.Press("Basic/Inventory/InvenScroll/Inven_01");
			Play.Press("Ingame_ItemPopup/ItemFrameBasic/Btn_04");
			Play.Until(() => Play.Text(Bag + "Name") != string.Empty);
			Assert.Same(food, me.Shared);
			Assert.DoesNotContain(food, me.Inventory);
			Assert.Equal("Me", Play.Text(Bag + "Owner"));
			Assert.Contains(LocalizationDB.Dynamic("Item/Name/" + food.Item), Play.Text(Bag + "Name"));

			Play.Wait(1);
			Play.Press(Bag + "BG");
			Play.Press("Ingame_ItemPopup/ItemFrameBasic/Btn_01");
			Play.Until(() => Play.Text(Bag + "Name") == string.Empty);
			Assert.Null(me.Shared);
			Assert.Contains(food, me.Inventory);

			// The food in the team bag, more found meanwhile (as a test hook leaves it): shared too, it fills the box's stack up
			// to the stack limit (5) and the rest stays in the bag; the full box takes no more.
			me.Inventory.Add(match.NewItem(food.Item, 4));
			Play.Press(J39_ItemPopupTests.Slot(food.Item));
			Play.Press("Ingame_ItemPopup/ItemFrameBasic/Btn_04");
			Play.Until(() => Play.Text(Bag + "Name") != string.Empty && Play.Shown("MainCollider") == null);
			Play.Press(J39_ItemPopupTests.Slot(food.Item));
			Play.Press("Ingame_ItemPopup/ItemFrameBasic/Btn_04");
			Play.Until(() => me.Shared.Quantity == 5 && Play.Shown("MainCollider") == null);
			Assert.Equal(new[] { 1 }, me.Inventory.Where(x => x.Item == food.Item).Select(x => x.Quantity));
			Play.Press(J39_ItemPopupTests.Slot(food.Item));
			Play.Until(() => Ingame_Panel<Ingame_ItemPopup>.inst.getAlpha() == 1);
			Play.Press("Ingame_ItemPopup/ItemFrameBasic/Btn_04");
			Assert.Contains(LocalizationDB.Dynamic("더 이상 공유할 수 없어"), Play.Text("Ingame_ItemPopup/Label_Title"));
			Assert.Equal(5, me.Shared.Quantity);
			Play.Press("Ingame_ItemPopup/Btn_Close");

			// Taken back, the box's food fills its stack in the bag up to the stack limit and the rest takes a slot of its own.
			Play.Wait(1);
			Play.Press(Bag + "BG");
			Play.Press("Ingame_ItemPopup/ItemFrameBasic/Btn_01");
			Play.Until(() => Play.Text(Bag + "Name") == string.Empty);
			Assert.Equal(new[] { 5, 1 }, me.Inventory.Where(x => x.Item == food.Item).Select(x => x.Quantity));
			Assert.Equal(2, Enumerable.Range(1, 6).Count(i => Play.Shown("Basic/Inventory/InvenScroll/Inven_0" + i + "/Label_Name")?.GetComponent<UILabel>().text
				.Contains("]" + LocalizationDB.Dynamic("Item/Name/" + food.Item) + "[") == true));

			// A trap shared shows its attack there, as the turret's list does.
			Play.Press(J39_ItemPopupTests.Slot(501));
			Play.Press("Ingame_ItemPopup/ItemFrameBasic/Btn_04");
			Play.Until(() => Play.Text(Bag + "Name") != string.Empty);
			Assert.Equal(501, me.Shared.Item);
			Assert.Equal("공격력 20", Play.Text(Bag + "Point"));
		}
	}

	// The player, in its attack stance, meets the rival in its area and strikes it.
	static void Strike(MatchPlayer me, MatchPlayer rival)
	{
		if (me.Stance != 2)
			Play.Press("Basic/FieldCommand/Button_03");
		Play.Until(() => me.Stance == 2);
		rival.FieldType = me.FieldType;
		Play.SearchUntilMet();
		Play.Press("Basic/CombatCommand/Button_01");
	}

	// The player strikes the rival, worn down, and strikes it down.
	static void KillWornDown(MatchPlayer me, MatchPlayer rival)
	{
		rival.Health = 1;
		Strike(me, rival);
		Play.Until(() => rival.Dead, 10 * Play.Second);
	}

	// The other player goes to the rival's area and strikes it with its fists (the rival strikes back if it lives).
	static void Punch(OtherPlayer striker, MatchPlayer rival)
	{
		striker.Player.FieldType = rival.FieldType;
		striker.Send("attack", new JObject { ["enemyUserNick"] = rival.Nickname, ["weaponType"] = "PUNCH" });
	}

	// The player, worn down, strikes the rival, who strikes back and takes it down.
	static void StruckDown(MatchPlayer me, MatchPlayer rival)
	{
		me.Health = 1;
		Strike(me, rival);
		Play.Until(() => me.Dead);
	}

	[Fact]
	public void KillingTheLastRivalOfTheOtherTeamScoresAndWinsTheTeamMatch()
	{
		using (new Play())
		{
			MatchState match = IntoTeamMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			// The other team's last player standing, worn down, comes to the player's area.
			MatchPlayer[] rivals = match.Players.Where(x => x.TeamNumber != me.TeamNumber).ToArray();
			rivals[1].Dead = rivals[2].Dead = true;
			KillWornDown(me, rivals[0]);
			Assert.Equal(1, match.Score(me.TeamNumber));
			Assert.True(match.Ended);
			// The player's team is team 1, the red team.
			Assert.Equal(1, me.TeamNumber);
			Play.Until(() => Play.Text("GameWinEffect/Message") == "레드팀이 승리했습니다", 10 * Play.Second);
			// The team win's reason reads as a text, not its key.
			Play.Until(() => !string.IsNullOrEmpty(Play.Text("GameWinEffect/Comment")));
			Assert.DoesNotContain("우승_", Play.Text("GameWinEffect/Comment"));
		}
	}

	// The player, worn down, strikes the other team's last player standing, who strikes back; while the player waits to come
	// back its mate strikes that rival down (worn down, as a test hook leaves it): the team wins, and so does the player down.
	[Fact]
	public void APlayerDownWhenItsTeamWinsWinsWithIt()
	{
		using (new Play())
		using (var fox = new OtherPlayer("Fox"))
		{
			MatchState match = Play.TeamMatch(fox);
			MatchPlayer me = match.Player(Play.Me.userNum);
			MatchPlayer[] rivals = match.Players.Where(x => x.TeamNumber != me.TeamNumber).ToArray();
			rivals[1].Dead = rivals[2].Dead = true;
			StruckDown(me, rivals[0]);
			rivals[0].Health = 1;
			Punch(fox, rivals[0]);
			Play.Until(() => match.Ended);
			Assert.True(me.Dead);
			Play.Until(() => Play.Shown<UIPanel>("GameWinEffect")?.alpha == 1f, 30 * Play.Second);
			Assert.Equal("레드팀이 승리했습니다", Play.Text("GameWinEffect/Message"));
			Play.Press("GameWinEffect/Button");
			Play.Until(() => Play.Shown("Ingame_Result/Panel/btn_end") != null, 30 * Play.Second);
			JObject record = Play.Me.battleHistories.Last();
			Assert.Equal((1, true), ((int)record["rank"], (bool)record["isWin"]));
		}
	}

	// The player's mates are down for good and the other team has lost three players (as a test hook leaves it): the player,
	// worn down, meets a rival who strikes back, and its team is out. Its game over tells the defeat by its team's score.
	[Fact]
	public void ATeamOutLosesAndItsGameOverTellsTheDefeatByItsScore()
	{
		using (new Play())
		{
			MatchState match = IntoTeamMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			foreach (MatchPlayer mate in match.TeamOf(me).Where(x => x != me))
				mate.Dead = true;
			MatchPlayer rival = match.Players.First(x => x.TeamNumber != me.TeamNumber);
			rival.Deaths = 3;
			StruckDown(me, rival);
			Play.Until(() => !string.IsNullOrEmpty(Play.Shown("GameOverEffect/Message")?.GetComponent<UILabel>().text), 10 * Play.Second);
			Assert.True(match.Ended);
			Assert.Contains(Play.Text("GameOverEffect/Message"), Enumerable.Range(1, 6).Select(i => LocalizationDB.Dynamic(string.Format("팀_1~5킬 패배_{0:00}", i))));
			Assert.DoesNotContain("패배_", Play.Text("GameOverEffect/Message"));
		}
	}

	// The counts a row of the list shows (the alive list's, the result's), by nickname.
	static Dictionary<string, string> Counts<T>(string grid) where T : PlayerListItem
	{
		string Text(T row, string label) => row.transform.Find(label).GetComponent<UILabel>().text;
		return Play.Shown(grid).GetComponentsInChildren<T>().ToDictionary(x => x.GetNickName(),
			x => Text(x, "Label_KillCount") + " " + Text(x, "Label_DeathCount") + " " + Text(x, "Label_AssistCount"));
	}

	static string Counts(MatchPlayer player)
	{
		return "처치: " + player.Kills + " 사망: " + player.Deaths + " 도움: " + player.Assists;
	}

	// A private team room: five players join it by its code, the player's team is the red grid's; its host starts it and
	// the others are ready. The player strikes a rival, whom a mate strikes down (worn down, as a test hook leaves it): the
	// alive list reads the mate's kill and the rival's death. Worn down, the player falls to another rival and comes back:
	// its alive list reads every row as the server holds it. The other team has lost one player short of the goal and the
	// other mate is down (as a test hook leaves them): the player strikes one of them down and
	// the red team wins by the goal, the other team's players still standing take the place after all three winners, the
	// result names the mode, the player's assist and each player's counts, and the profile records the win with the player's
	// assist and death.
	[Fact]
	public void APrivateTeamMatchsTeamThatReachesTheGoalWinsIt()
	{
		using (new Play())
		{
			Play.PrivateTeamRoom();
			OtherPlayer[] others = Play.Join(5, PlayMode.TEAM_PRIVATE);
			Assert.Contains("Survivor", Play.Shown("UIL_GameWaiting/Part_Team/Grid_RedTeam").GetComponentsInChildren<AcUIL_GameWaiting_Item>().Select(x => x.p_character.userNickname));
			MatchState match = Play.StartRoom(others);
			Assert.Equal(SocketHub.TEAM_GOAL.ToString(), Play.Text("Basic/TeamScore/Goal"));

			MatchPlayer me = match.Player(Play.Me.userNum);
			MatchPlayer[] rivals = match.Players.Where(x => x.TeamNumber != me.TeamNumber).ToArray();
			OtherPlayer[] mates = others.Where(x => x.Player.TeamNumber == me.TeamNumber).ToArray();
			Strike(me, rivals[0]);
			Play.Until(() => Play.Shown("Basic/SearchCollider") != null);
			rivals[0].Health = 1;
			Punch(mates[0], rivals[0]);
			Play.Until(() => rivals[0].Dead);
			Play.Press("Basic/InfoCommand/Buttons/Btn_Alive");
			Play.Until(() => Counts<AliveListItem>("Ingame_AliveList/ListScroll/Grid").GetValueOrDefault(rivals[0].Nickname) == Counts(rivals[0]));
			Assert.Equal("처치: 1 사망: 0 도움: 0", Counts<AliveListItem>("Ingame_AliveList/ListScroll/Grid")[mates[0].Account.nickname]);
			Assert.Equal("처치: 0 사망: 1 도움: 0", Counts(rivals[0]));
			Play.Press("MainCollider");

			me.Health = 1;
			Punch(others.Single(x => x.Player == rivals[1]), me);
			Play.Until(() => Play.Shown("HackObject/PanelReviveGage") != null, 10 * Play.Second);
			Play.Until(() => Play.Shown("HackObject/PanelReviveGage") == null, 10 * Play.Second);
			Play.Press("Basic/InfoCommand/Buttons/Btn_Alive");
			Play.Until(() => Play.Shown("Ingame_AliveList/ListScroll/Grid") != null);
			Assert.Equal(match.Players.Where(x => x != me).ToDictionary(x => x.Nickname, Counts), Counts<AliveListItem>("Ingame_AliveList/ListScroll/Grid"));
			Play.Press("MainCollider");
			Play.MoveTo(me, 26);

			rivals[1].Deaths = SocketHub.TEAM_GOAL - 2;
			mates[1].Player.Dead = true;
			KillWornDown(me, rivals[2]);
			Assert.Equal(SocketHub.TEAM_GOAL, match.Score(me.TeamNumber));
			Assert.True(match.Ended);
			Assert.Equal(1, me.Rank);
			Assert.False(rivals[1].Dead);
			// A rival still standing asks its result: the fourth place's record and gold, with its kill's.
			OtherPlayer standing = others.Single(x => x.Player == rivals[1]);
			JToken result = standing.Post("/battle/result", new JObject())["rst"]["battleResult"];
			Assert.Equal((4, 4, 35), ((int)result["rank"], (int)standing.Account.battleHistories.Last()["rank"], (int)result["gainedGold"]));
			Play.Until(() => Play.Text("GameWinEffect/Message") == "레드팀이 승리했습니다", 10 * Play.Second);
			Assert.Equal(SocketHub.TEAM_GOAL.ToString(), Play.Text("Basic/TeamScore/Mine"));
			// The result names the match's mode.
			Play.Until(() => Play.Shown<UIPanel>("GameWinEffect").alpha == 1f, 30 * Play.Second);
			Play.Press("GameWinEffect/Button");
			Play.Until(() => Play.Shown("Ingame_Result/Panel/btn_end") != null, 30 * Play.Second);
			Assert.Equal("사설 팀 대전", Play.Text("Ingame_Result/Left/Mode"));
			Play.Until(() => Play.Text("Ingame_Result/Left/Assists/Desc") == "1");
			Play.Press("Ingame_Result/Panel/btn_players");
			Play.Until(() => Play.Shown<UIPanel>("Ingame_Result_Players").alpha == 1);
			Assert.Equal(match.Players.ToDictionary(x => x.Nickname, Counts), Counts<ResultPlayerItem>("Ingame_Result_Players/Panel_Rank/Grid"));
			Assert.Equal(1, me.Assists);
			Play.Press("Ingame_Result_Players/Btn_Close");
			// Back in the lobby, the profile's recent games show the team match as the red team's win by its score.
			Play.Press("Ingame_Result/Panel/btn_end");
			Play.Until(() => Play.Shown("UIL_LobbyGlobalUI/NaviBar/Btn_Profile") != null, 30 * Play.Second);
			Play.Press("UIL_LobbyGlobalUI/NaviBar/Btn_Profile");
			string row = "UIL_Profile/Part_RecentGames/ScrollView/Table/UIL_Profile_RecentGamesItem/", recent = row + "Grid_RankLabel/";
			Play.Until(() => Play.Shown(recent + "Label_Rank") != null);
			Assert.Equal(LocalizationDB.Dynamic("승리"), Play.Text(recent + "Label_Rank"));
			Assert.Equal("[B24142]20[-] : [0D7B90]01[-]", Play.Text(recent + "Label_Team"));
			// Its detail reads the player's assist and death.
			Play.Press(row + "Btn_Default");
			Assert.Equal("도움 : 1\n데스 : 1", Play.Text(row + "Selected/Label_DeathLog"));
		}
	}

	[Fact]
	public void APlayerKilledWhileItsTeamStandsComesBackAfterTheReviveGauge()
	{
		using (new Play())
		{
			MatchState match = IntoTeamMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			// A mate has reached level 3 (as a test hook leaves it). The player, worn down, meets a rival of the other team who
			// strikes back; the team panel still shows the mate's level.
			MatchPlayer mate = match.TeamOf(me).First(x => x != me);
			mate.Level = 3;
			StruckDown(me, match.Players.First(x => x.TeamNumber != me.TeamNumber));
			Play.Until(() => Play.Text("Basic/TeamScore/Other") == "1");
			string row = "PanelTeamStatus/" + (Play.Text("PanelTeamStatus/Player_0/NickName") == mate.Nickname ? "Player_0" : "Player_1");
			Play.Until(() => Play.Text(row + "/Level") == "Lv.3");
			Play.Until(() => Play.Shown("HackObject/PanelReviveGage") != null, 10 * Play.Second);
			Assert.False(me.Dead);
			Assert.StartsWith(LocalizationDB.Dynamic("부활중"), Play.Text("HackObject/PanelReviveGage/Label"));
			Play.Wait(4);
			Assert.Equal(me.MaxHealth + " / " + me.MaxHealth, Play.Text("Basic/CharacterStatus/Container/HealthObject/Label_Point"));
			Assert.False(match.Ended);

			// It came back in the underground passage: the team was told once that the revival started, and the gauge ran out.
			Assert.Equal(LocalizationDB.FieldName(24), Play.Text("Basic/InfoCommand/LeftTime/Label_Place"));
			Assert.Single(me.Alerts, x => (int)x["alertType"] == (int)TeamAlertType.ReviveStart);
			Assert.Null(Play.Shown("HackObject/PanelReviveGage"));
			Assert.False(me.Dead);
			// Out of the passage, the stay check that follows the revival counts nothing.
			Play.MoveTo(me, 26);
			int left = me.StayLeft;
			Play.Wait(7);
			Assert.Equal(left, me.StayLeft);
			Assert.False(me.Dead);
		}
	}

	[Fact]
	public void AMateRevivedInThePowCampIsNoAreaToMoveTo()
	{
		using (new Play())
		using (var fox = new OtherPlayer("Fox"))
		{
			MatchState match = Play.TeamMatch(fox);
			MatchPlayer me = match.Player(Play.Me.userNum), mate = match.Player(fox.Account.userNum);

			// The mate, worn down, strikes a rival of the other team who strikes back; it comes back in the POW camp and its
			// client tells the team where it stands. The player goes next to it meanwhile.
			MatchPlayer rival = match.Players.First(x => x.TeamNumber != me.TeamNumber);
			mate.Health = 1;
			Punch(fox, rival);
			Play.MoveTo(me, 26);
			Play.Until(() => fox.Heard("revive", p => (int)p["fieldType"] == 24), 10 * Play.Second);
			fox.Send("updateTeamStatus", new JObject());
			string row = "PanelAllTeamPlayers/" + (Play.Text("PanelAllTeamPlayers/Player_0/NickName") == "Fox" ? "Player_0" : "Player_1");
			Play.Until(() => Play.Text(row + "/FieldName") == LocalizationDB.FieldName(24));
			// Its status names its weapon's grade as the server holds it.
			Assert.Equal(System.Enum.Parse<BlackSurvival.Model.AcE_WEAPON_TYPE>(mate.HeldWeaponType).GetName() + " " + ((BlackSurvival.Model.VeteranGrade)mate.Grade(mate.HeldWeaponType)).GetName(),
				Play.Text(row + "/TopMastery"));

			// A press on the mate's row takes the player nowhere: the POW camp is no area to move to.
			Play.Press(row);
			Play.Wait(0.5f);
			Assert.Equal(26, me.FieldType);
			Assert.NotNull(Play.Shown("Basic/SearchCollider"));
		}
	}
}
