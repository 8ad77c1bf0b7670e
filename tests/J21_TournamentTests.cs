using System;
using System.Linq;
using GameServer;
using Newtonsoft.Json.Linq;
using Xunit;

public class J21_TournamentTests
{
	[Fact]
	public void AFoxLeaguePlayerPicksTheFoxLeagueAndAModeAndEntersTheRunningTournamentWithATicket()
	{
		using (new Play("Survivor", account =>
		{
			account.league = "FOX1";
			account.leaguePoint = 1300;
			account.carnivBattle = 10;
		}))
		{
			Play.Server.StartTournament(DateTime.Now.AddMinutes(-1));
			Play.Press("UIL_Lobby/Btn_Tournament");
			string fox = "UIL_Tournament/Part_Preliminary/FirstRound/League_1";
			Play.Until(() => Play.Shown(fox) != null);
			Assert.Equal("0", Play.Text(fox + "/Label_Participant"));
			Assert.Equal("5000000", Play.Text(fox + "/Label_Reward"));
			Assert.Null(Play.Shown(fox + "/Lock"));

			Play.Press(fox);
			Assert.Equal(LocalizationDB.Dynamic("TOURNAMENT_14"), Play.Text("UIL_Tournament_SelectMode_Popup/Label_Title"));
			Assert.NotEqual("TOURNAMENT_14", Play.Text("UIL_Tournament_SelectMode_Popup/Label_Title"));
			// The mode asks the tickets the tournament costs, whatever the player holds.
			Assert.EndsWith("참가권 1장", Play.Text("UIL_Tournament_SelectMode_Popup/Mode_3/Label_Desc"));
			Play.Press("UIL_Tournament_SelectMode_Popup/Mode_3");
			Play.Until(() => Play.Shown("UIL_Tournament/Btn_StartMatching") != null);
			// The game's settings name the league and stage entered, and their tip tells how the tournament is played.
			Assert.Equal("여우 리그 예선", Play.Text("UIL_Tournament/UIL_GameReadySetting/Title/Label_Title"));
			Play.Press("UIL_Tournament/UIL_GameReadySetting/Title/Btn_Tip");
			Assert.StartsWith("같은 리그의 참가자끼리 겨룹니다.", Play.Text("UIG_TooltipBox/Label_Message"));
			// Without a ticket the server refuses the entry and the game says so once; with a ticket bought, the entry queues.
			Play.Press("UIL_Tournament/Btn_StartMatching");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.Equal("참가권 부족", Play.Text("UIG_MessageBox/Label_Title"));
			Play.Press("UIG_MessageBox/Button_Cancel");
			Assert.Null(Play.Shown("UIG_MessageBox"));
			Assert.Empty(Play.Me.tournamentEntries);
			Play.Me.inven.Add(new JObject { ["num"] = 1, ["goodsType"] = "TICKET", ["subType"] = "TOURNAMENT", ["amount"] = 1 });
			Play.Press(fox);
			Play.Press("UIL_Tournament_SelectMode_Popup/Mode_3");
			Play.Until(() => Play.Shown("UIL_Tournament/Btn_StartMatching") != null);
			Play.Press("UIL_Tournament/Btn_StartMatching");
			Play.Until(() => Play.Me.tournamentEntries.Count == 1);
			Assert.Equal("FOX", (string)Play.Me.tournamentEntries[0]["leagueBorder"]);
			Assert.Equal(3, (int)Play.Me.tournamentEntries[0]["tournamentMode"]);
			Assert.Equal(0, (int)Play.Me.InvenGoods("TICKET", "TOURNAMENT")["amount"]);

			// While it waits for the match, the lobby shows the tournament it entered.
			Play.Until(() => Play.Shown("UIL_Lobby/TournamentInfo") != null);
			Assert.Equal(BlackSurvival.Model.AcTournamentMode.GetModeTitle(BlackSurvival.Model.AcE_TOURNAMENT_MODE.Angelica), Play.Text("UIL_Lobby/TournamentInfo/Label_ModeTitle"));
			Assert.NotNull(Play.Shown("UIL_Lobby/TournamentInfo/Texture_Angelika"));
			const string Info = "UIL_Lobby/TournamentInfo/";
			Play.Until(() => Play.Text(Info + "Label_Participant_Count") == "1");
			Assert.Equal("5,000,000", Play.Text(Info + "Label_PrizeMoney_Count"));
			Assert.Equal(new[] { "여우 리그 예선", "안젤리카 모드", "참가자", "상금", "참가 중" },
				new[] { "Label_Title", "Label_ModeTitle", "Label_Participant", "Label_PrizeMoney", "Label_UserState" }.Select(x => Play.Text(Info + x)));
			Play.Press(Info + "Btn_Tooltip");
			Assert.Equal("예선에서 3위 안에 들면 본선에 진출합니다.", Play.Text("UIG_TooltipBox/Label_Message"));

			// The entry's match comes; the player gives it up first and is out of the tournament. The result names the entry's
			// league, the tournament points the last place gave and the kill bonus among its gems, as the server keeps them
			// on the account and the entry; the league points stay.
			Play.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Ingame", 40 * Play.Second);
			Play.Until(() => Play.Me.match?.Playing == true && Play.Shown("IntroEffect/Spr_Shade") == null, 30 * Play.Second);
			Play.GiveUp();
			Play.Until(() => Play.Shown("PopUp/Label_Desc")?.GetComponent<UILabel>().text == "3위 안에 들지 못해 토너먼트에서 탈락했습니다.", 30 * Play.Second);
			Assert.Equal("킬 보너스", Play.Text("Ingame_Result/Right/Entry_2_0/Title"));
			Assert.Equal(new[] { "여우 리그 토너먼트", "10", "0", "상금 x10" },
				new[] { "Ingame_Result/Left/Mode", "Ingame_Result/Left/Point/Desc", "Ingame_Result/Right/Entry_2_0/Desc", "PopUp/Reward/Label" }.Select(Play.Text));
			Assert.Equal((10L, 0L, 4), (Play.Me.Asset("TOURNAMENT_POINT"), Play.Me.gem, (int)Play.Me.tournamentEntries[0]["ranking"]));
			Assert.Equal(("FOX1", 1300), (Play.Me.league, Play.Me.leaguePoint));
		}
	}

	// On the server's weekend the Tomas mode's preliminary is free. Three other wolf league players enter it from their own
	// devices: one, worn down, strikes the player and falls to its blow back, the others give up. The player wins: the win
	// panel, then its popup, and the end button goes back to the lobby; once the final runs, the player enters it.
	[Fact]
	public void OnTheServersWeekendAWolfWinsTheFreeTomasPreliminaryFirstAndEntersTheFinal()
	{
		var ticket = new JObject { ["num"] = 1, ["goodsType"] = "TICKET", ["subType"] = "TOURNAMENT", ["amount"] = 2 };
		using (new Play("Survivor", account => { account.league = "WOLF1"; account.leaguePoint = 1450; account.carnivBattle = 10; account.inven.Add(ticket); }))
		using (var hunter = new OtherPlayer("Hunter"))
		using (var ranger = new OtherPlayer("Ranger"))
		using (var scout = new OtherPlayer("Scout"))
		{
			Play.Server.Today = DateTime.Today.AddDays(DayOfWeek.Saturday - DateTime.Today.DayOfWeek);
			Play.Server.StartTournament(DateTime.Now.AddMinutes(-1));
			Play.Press("UIL_Lobby/Btn_Tournament");
			string wolf = "UIL_Tournament/Part_Preliminary/FirstRound/League_2";
			Play.Until(() => Play.Shown(wolf) != null);
			Play.Press(wolf);
			Assert.EndsWith("주말 무료 참가", Play.Text("UIL_Tournament_SelectMode_Popup/Mode_2/Label_Desc"));
			Play.Press("UIL_Tournament_SelectMode_Popup/Mode_2");
			Play.Until(() => Play.Shown("UIL_Tournament/Btn_StartMatching") != null);
			Play.Press("UIL_Tournament/Btn_StartMatching");
			Play.Until(() => Play.Me.tournamentEntries.Count == 1);
			Assert.Equal(2, (int)ticket["amount"]);

			MatchState match = Entered(1, hunter, ranger, scout);
			hunter.GoTo(match.Player(Play.Me.userNum).FieldType);
			hunter.Player.Health = 1;
			hunter.Strike();
			ranger.Ask("gameExit", new JObject());
			scout.Ask("gameExit", new JObject());
			Play.Until(() => Play.Shown<UIPanel>("GameWinEffect")?.alpha == 1f, 10 * Play.Second);
			Play.Press("GameWinEffect/Button");
			Play.Until(() => Play.Shown("Tournament_Win_Panel/Text/Label_Win")?.GetComponent<UILabel>().text == "다음 단계 진출", 30 * Play.Second);
			Play.Until(() => Play.Shown("PopUp/Label_Desc")?.GetComponent<UILabel>().text == "1위로 다음 단계에 진출했습니다!");
			Assert.Null(Play.Shown("Tournament_Win_Panel"));
			Assert.Equal(new[] { "늑대 리그 토너먼트", "40", "5" },
				new[] { "Ingame_Result/Left/Mode", "Ingame_Result/Left/Point/Desc", "Ingame_Result/Right/Entry_2_0/Desc" }.Select(Play.Text));
			Assert.Equal((40L, 5L, 1), (Play.Me.Asset("TOURNAMENT_POINT"), Play.Me.gem, (int)Play.Me.tournamentEntries[0]["ranking"]));
			Assert.Equal(("WOLF1", 1450), (Play.Me.league, Play.Me.leaguePoint));
			Assert.Equal("토너먼트 예선", RecentGame());

			// Its first enters the final.
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Home");
			Play.Until(() => Play.Shown("UIL_Lobby/Btn_Tournament") != null);
			EnterTheFinal();
			Assert.Null(Play.Shown("UIG_MessageBox"));
		}
	}

	// The wolf league's final: the player, second in its preliminary, and three others who placed in theirs enter it. Two
	// give up, then the player: second, the runner-up's panel, then the final's place with the tournament points it gave.
	[Fact]
	public void TheFinalGivenUpWithOneRivalStandingShowsTheRunnerUpsPanelAndTheFinalsPlace()
	{
		using (new Play("Survivor", account => { account.league = "WOLF1"; account.leaguePoint = 1450; account.carnivBattle = 10; account.tournamentEntries.Add(Entry(1, 2, "WOLF")); }))
		using (var hunter = new OtherPlayer("Hunter"))
		using (var ranger = new OtherPlayer("Ranger"))
		using (var scout = new OtherPlayer("Scout"))
		{
			EnterTheFinal();
			Entered(2, hunter, ranger, scout);
			hunter.Ask("gameExit", new JObject());
			ranger.Ask("gameExit", new JObject());
			Play.GiveUp();
			Play.Until(() => Play.Shown("Tournament_Win_Panel/Text/Label_Win")?.GetComponent<UILabel>().text == "준우승", 30 * Play.Second);
			Play.Until(() => Play.Shown("PopUp/Label_Desc")?.GetComponent<UILabel>().text == "본선 2위로 토너먼트를 마쳤습니다.");
			Assert.Equal(new[] { "늑대 리그 토너먼트", "60", "상금 x60" }, new[] { "Ingame_Result/Left/Mode", "Ingame_Result/Left/Point/Desc", "PopUp/Reward/Label" }.Select(Play.Text));
			Assert.Equal((60L, 2), (Play.Me.Asset("TOURNAMENT_POINT"), (int)Play.Me.tournamentEntries[1]["ranking"]));
			Assert.Equal(("WOLF1", 1450), (Play.Me.league, Play.Me.leaguePoint));
			Assert.Equal("토너먼트 본선", RecentGame());
		}
	}

	// From the result's popup back to the lobby, where the profile's recent games list the match: the stage its row names.
	// Its tag names the tournament in the tournament's colour.
	static string RecentGame()
	{
		Play.Press("PopUp/Btn_Left");
		Play.Until(() => Play.Shown("Ingame_Result/Panel/btn_end") != null);
		Play.Press("Ingame_Result/Panel/btn_end");
		Play.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "LobbyScene" && Play.Shown("UIL_Lobby/Btn_Tournament") != null);
		Play.Press("UIL_LobbyGlobalUI/NaviBar/Btn_Profile");
		const string Row = "UIL_Profile/Part_RecentGames/ScrollView/Table/UIL_Profile_RecentGamesItem/";
		Play.Until(() => Play.Shown(Row + "Grid_RankLabel/Label_Team") != null);
		Assert.Equal("토너먼트", Play.Text(Row + "Tag/Label"));
		Assert.Equal(new UnityEngine.Color32(255, 184, 54, 255), (UnityEngine.Color32)Play.Shown<UISprite>(Row + "Tag/Sprite_Bg").color);
		return Play.Text(Row + "Grid_RankLabel/Label_Team");
	}

	// The preliminary's time is over and the final runs: the player enters it from the lobby, and the server takes the entry.
	static void EnterTheFinal()
	{
			Play.Server.StartTournament(DateTime.Now.AddMinutes(-62));
			Play.Press("UIL_Lobby/Btn_Tournament");
			Play.Until(() => Play.Shown("UIL_Tournament/Part_Final/Start") != null);
			Play.Press("UIL_Tournament/Part_Final/Start");
			Play.Until(() => Play.Shown("UIL_Tournament/Btn_StartMatching") != null);
			Play.Press("UIL_Tournament/Btn_StartMatching");
			Play.Until(() => Play.Me.tournamentEntries.Count == 2);
	}

	// While the player's entry waits in the lobby, other wolf league players enter the stage from their own devices (the
	// preliminary with a ticket, the final as the firsts of their preliminaries): they join the match their entries made,
	// and it plays.
	static MatchState Entered(int stage, params OtherPlayer[] others)
	{
		Play.Until(() => Play.Shown("UIL_Lobby/TournamentInfo") != null);
		foreach (OtherPlayer other in others)
		{
			other.Account.league = "WOLF1";
			if (stage == 1)
				other.Account.inven.Add(new JObject { ["num"] = 1, ["goodsType"] = "TICKET", ["subType"] = "TOURNAMENT", ["amount"] = 1 });
			else
				other.Account.tournamentEntries.Add(Entry(1, 1, "WOLF"));
			other.EnterTournament(stage, "WOLF");
		}
		Play.Until(() => Play.Me.match != null, 30 * Play.Second);
		MatchState match = Play.Me.match;
		foreach (OtherPlayer other in others)
			other.JoinMatch(match.RoomKey);
		Play.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Ingame" && match.Playing && Play.Shown("IntroEffect/Spr_Shade") == null, 40 * Play.Second);
		return match;
	}

	[Fact]
	public void BetweenTournamentsTheScreenCountsDownToTheNextOneWithItsLeaguesLocked()
	{
		using (new Play("Survivor", account => { account.league = "FOX1"; account.carnivBattle = 10; }))
		{
			Play.Press("UIL_Lobby/Btn_Tournament");
			string fox = "UIL_Tournament/Part_Preliminary/FirstRound/League_1";
			Play.Until(() => Play.Shown(fox) != null);
			Assert.NotEmpty(Play.Text("UIL_Tournament/Label_Time"));
			Assert.NotNull(Play.Shown(fox + "/Lock"));
			Play.Press(fox);
			Assert.Null(Play.Shown("UIL_Tournament_SelectMode_Popup"));
		}
	}

	// The player, fourth in the fox league's preliminary, holds more tournament points than the hunter who took second.
	[Fact]
	public void TheFinalsRankingShowsTheServersRowsAndTheShopSellsASkinForTournamentPoints()
	{
		using (new Play("Survivor", account => { account.league = "FOX1"; account.carnivBattle = 10; account.AddAsset("TOURNAMENT_POINT", 500); account.tournamentEntries.Add(Entry(1, 4, "FOX")); }))
		{
			Entrant("Hunter", 2, "FOX");
			// The ranger won the final too, taking the league's prize, and holds the most tournament points.
			Account ranger = Entrant("Ranger", 1, "FOX");
			ranger.tournamentEntries.Add(Entry(2, 1, "FOX"));
			ranger.AddAsset("TOURNAMENT_POINT", 620);
			Play.Server.StartTournament(DateTime.Now.AddMinutes(-70));
			Play.Press("UIL_NoticePopup/Button_Close");
			Play.Press("UIL_Lobby/Btn_Tournament");
			Play.Until(() => Play.Shown("UIL_Tournament/Btn_Rank") != null);
			Play.Press("UIL_Tournament/Btn_Rank");
			string rows = "UIL_TournamentRank/RankInfo/Grid_RankItem";
			Play.Until(() => Play.Shown(rows + "/UIL_TournamentRank_Item") != null);
			Assert.Equal(new[] { "Ranger", "Hunter", "Survivor" }, Rows(rows, "UserName"));
			Assert.Equal("5,000,000", Play.Text(rows + "/UIL_TournamentRank_Item/RealTime_info/PrizeMoney"));

			// The accrued ranking goes from the most tournament points down, and the player's own rank is its row's.
			Play.Press("UIL_TournamentRank/Tab_Accumulate");
			Play.Until(() => Play.Shown(rows + "/UIL_TournamentRank_Item/Accumulate_info") != null);
			Assert.Equal(LocalizationDB.StringFormat("TOURNAMENT_41", "2"), Play.Text(rows + "/UIL_TournamentRank_Item/Accumulate_info/Win"));
			Assert.Equal(new[] { "Ranger", "Survivor", "Hunter" }, Rows(rows, "UserName"));
			Assert.Equal(new[] { "620", "500", "0" }, Rows(rows, "Accumulate_info/TP"));
			Assert.Equal(new[] { "2위", "500" }, new[] { "Label_Rank_Number", "TP_Win_Number/Label_TP_Number" }.Select(x => Play.Text("UIL_TournamentRank/RankInfo/Participation/" + x)));

			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Back");
			Play.Until(() => Play.Shown("UIL_Tournament/Btn_Shop") != null);
			Play.Press("UIL_Tournament/Btn_Shop");
			string goods = "UIL_TournamentShop/ScrollView/Grid/UIL_TournamentShop_Item(Clone)";
			Play.Until(() => Play.Shown(goods + "1") != null);
			// The shop holds only goods its items sell: the skins.
			Assert.Equal(LocalizationDB.Dynamic("skinName_02002"), Play.Text(goods + "0/Label_GoodsName"));
			Assert.Equal(LocalizationDB.Dynamic("skinName_01002"), Play.Text(goods + "1/Label_GoodsName"));
			Assert.Null(Play.Shown(goods + "2"));
			Play.Press(goods + "1");
			Assert.Equal("200", Play.Text("UIL_Purchase_Popup/Button_Purchase/Price/Label"));
			Play.Press("UIL_Purchase_Popup/Button_Purchase");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.Equal(300, Play.Me.Asset("TOURNAMENT_POINT"));
			Assert.Contains(Play.Me.skins, s => (int)s["characterSkinType"] == 1002);
			Assert.Equal("300", Play.Text("UIL_LobbyGlobalUI/NaviBar/Tb_MainGoods/Goods_2/Label_Count"));
		}
	}

	[Fact]
	public void TheShopRefusesASkinThePlayersTournamentPointsCannotPay()
	{
		using (new Play("Survivor", account => { account.league = "FOX1"; account.carnivBattle = 10; account.AddAsset("TOURNAMENT_POINT", 150); }))
		{
			Play.Press("UIL_NoticePopup/Button_Close");
			Play.Press("UIL_Lobby/Btn_Tournament");
			Play.Until(() => Play.Shown("UIL_Tournament/Btn_Shop") != null);
			Play.Press("UIL_Tournament/Btn_Shop");
			string skin = "UIL_TournamentShop/ScrollView/Grid/UIL_TournamentShop_Item(Clone)1";
			Play.Until(() => Play.Shown(skin) != null);
			Play.Press(skin);
			Play.Press("UIL_Purchase_Popup/Button_Purchase");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.StartsWith(LocalizationDB.Dynamic("PurchaseMethod/TOURNAMENT_POINT"), Play.Text("UIG_MessageBox/Label_Message"));
			Assert.Equal(150, Play.Me.Asset("TOURNAMENT_POINT"));
			Assert.DoesNotContain(Play.Me.skins, s => (int)s["characterSkinType"] == 1002);
			Assert.Equal("150", Play.Text("UIL_LobbyGlobalUI/NaviBar/Tb_MainGoods/Goods_2/Label_Count"));
		}
	}

	[Fact]
	public void TheFoxLeaguesSecondEntersItsFinalFromTheLobbyAndWaitsAmongItsEntrants()
	{
		using (new Play("Survivor", account => { account.league = "FOX1"; account.carnivBattle = 10; account.tournamentEntries.Add(Entry(1, 2, "FOX")); }))
		{
			// The fox league's winner has entered the final; its fifth, out in the preliminary, is not among the final's entrants.
			Entrant("Hunter", 1, "FOX").tournamentEntries.Add(Entry(2, 0, "FOX"));
			Entrant("Ranger", 5, "FOX");
			Play.Server.StartTournament(DateTime.Now.AddMinutes(-62));
			Play.Press("UIL_Lobby/Btn_Tournament");
			const string Final = "UIL_Tournament/Part_Final/";
			Play.Until(() => Play.Shown(Final + "Title") != null);
			Assert.Equal(new[] { "여우 리그 본선", "1" }, new[] { "Title", "Participant_Number" }.Select(x => Play.Text(Final + x)));
			// The player's place in the preliminary, and what it means, on the final's screen.
			Assert.Equal("예선 2위", Play.Text(Final + "UserLabel"));
			Play.Press(Final + "InfoBT");
			Assert.Equal("예선 2위로 본선에 진출했습니다. 본선에서 우승하면 상금을 받습니다.", Play.Text("UIG_TooltipBox/Label_Message"));
			Play.Press(Final + "ScrollView_History/Grid/UIL_Tournament_SecondRound_Item(Clone)1/Btn_Challenge");
			Play.Until(() => Play.Shown("UIL_Tournament/Btn_StartMatching") != null);
			Play.Press("UIL_Tournament/Btn_StartMatching");
			Play.Until(() => Play.Me.tournamentEntries.Count == 2);
			Assert.Equal("FOX", (string)Play.Me.tournamentEntries[1]["leagueBorder"]);
			const string Info = "UIL_Lobby/TournamentInfo/";
			Play.Until(() => Play.Shown(Info + "Label_Participant_Count") != null && Play.Text(Info + "Label_Participant_Count") == "2");
			Assert.Equal(new[] { "여우 리그 본선", "예선 2위" }, new[] { "Label_Title", "Label_UserState" }.Select(x => Play.Text(Info + x)));
		}
	}

	[Fact]
	public void AFinalEntryAfterThePreliminarysPlacesAreRecountedOutOfTheTopThreeIsRefused()
	{
		using (new Play("Survivor", account => { account.league = "FOX1"; account.carnivBattle = 10; account.tournamentEntries.Add(Entry(1, 3, "FOX")); }))
		{
			Play.Server.StartTournament(DateTime.Now.AddMinutes(-62));
			Play.Press("UIL_Lobby/Btn_Tournament");
			Play.Until(() => Play.Shown("UIL_Tournament/Part_Final/Start") != null);
			// The preliminary's places are recounted while the final's screen is open: the player is now fourth.
			Play.Me.tournamentEntries[0]["ranking"] = 4;
			Play.Press("UIL_Tournament/Part_Final/Start");
			Play.Until(() => Play.Shown("UIL_Tournament/Btn_StartMatching") != null);
			Play.Press("UIL_Tournament/Btn_StartMatching");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.Equal("다음 단계에 진출하지 못했습니다.", Play.Text("UIG_MessageBox/Label_Message"));
			Assert.Single(Play.Me.tournamentEntries);
		}
	}

	// What the ranking's rows shown read at a path under each, in their order.
	static string[] Rows(string rows, string label)
	{
		return Play.Shown(rows).GetComponentsInChildren<AcUIL_TournamentRank_Item>().Where(x => x.gameObject.activeInHierarchy)
			.Select(x => x.transform.Find(label).GetComponent<UILabel>().text).ToArray();
	}

	// Another player who entered a league's tournament (the dragon league's unless named) and took this place in its preliminary.
	static Account Entrant(string nickname, int place, string league = "DRAGON")
	{
		Account account = Play.Server.SignUp((int)AuthProvider.NONE, Guid.NewGuid().ToString("N"));
		account.nickname = nickname;
		account.tournamentEntries.Add(Entry(1, place, league));
		return account;
	}

	static JObject Entry(int stage, int place, string league)
	{
		return new JObject { ["stage"] = stage, ["ranking"] = place, ["leagueBorder"] = league, ["tournamentMode"] = 3 };
	}
}
