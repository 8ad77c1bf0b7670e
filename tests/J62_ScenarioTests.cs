using System.Linq;
using BlackSurvival.Model;
using Xunit;

public class J62_ScenarioTests
{
	static string Label(string path)
	{
		return Play.Shown(path)?.GetComponent<UILabel>().text;
	}

	// The intro's script (scenario.json row 0) in the story scene: its dialogue waits for the player, its choice
	// sets a switch, and only the condition on that switch runs.
	[Fact]
	public void TheIntroScriptWaitsForTheDialogueAndBranchesOnThePlayersChoice()
	{
		using (new Play(null))
		{
			Play.Until(() => Label("Dialogue/Scroll View/Label_Text") == LocalizationDB.Dynamic("눈을 떴구나. 여기는 루미아 섬이야."), 30 * Play.Second);
			Play.Wait(2);
			Assert.NotEqual(1f, Play.Shown<UIPanel>("ScenarioManager/Choices").alpha);
			Play.Press("ScenarioManager/Dialogue");

			Play.Until(() => Play.Shown<UIPanel>("ScenarioManager/Choices").alpha == 1f);
			Assert.Equal(LocalizationDB.Dynamic("너는 누구야?"), Play.Text("Choices/Select_01/Label_Name"));
			Assert.Equal(LocalizationDB.Dynamic("여기서 나가야 해."), Play.Text("Choices/Select_02/Label_Name"));
			Play.Press("Choices/Select_02");

			Play.Until(() => Label("ScenarioManager/EffectLabel") == LocalizationDB.Dynamic("나가려면 먼저 살아남아야 해."));
			Play.Until(() => Play.Shown("PopUp/Input") != null);
			Assert.NotEqual(1f, Play.Shown<UIPanel>("ScenarioManager/Choices").alpha);
		}
	}

	// Single play's tutorial mode: the server's task list shows the scenario's goal and reward, the start plays its
	// script (scenario.json 10101) on the battle HUD, and its win clears the task on the server, which pays the reward.
	[Fact]
	public void TheTutorialModeShowsTheServersTaskPlaysItsScriptAndItsWinClearsTheTask()
	{
		using (new Play())
		{
			long gem = Play.Me.gem;
			Play.Press("UIL_Lobby/Btn_GameReady");
			Play.Press("UIL_GameReady/Tab/UIL_Tab_02");
			Play.Until(() => Label("UIL_GameReady/Part_SinglePlay/TutorialInfo/Label_Main") == "기본 튜토리얼");
			Assert.Contains("튜토리얼 끝내기", Play.Text("UIL_GameReady/Part_SinglePlay/TutorialInfo/Label_Mission_01"));
			Assert.Contains("50" + LocalizationDB.Dynamic("보석"), Play.Text("UIL_GameReady/Part_SinglePlay/TutorialInfo/Label_Mission_02"));

			Play.Press("UIL_GameReady/Grid_Btn_Normal/Btn_Main_01");
			string welcome = LocalizationDB.Dynamic("튜토리얼에 온 것을 환영합니다. 화면을 눌러 계속하세요.");
			Play.Until(() => Label("ScenarioManager/Advice/Box/Label") == welcome, 30 * Play.Second);
			Play.Press("ScenarioManager/Advice");
			Play.Until(() => Label("ScenarioManager/Advice/Box/Label") == LocalizationDB.Dynamic("가방에 구운 감자가 들어왔습니다. 배고플 때 먹으세요."));
			Assert.Contains(LocalizationDB.Dynamic("Item/Name/31007"), Play.Text("Basic/Inventory/InvenScroll/Inven_01/Label_Name"));
			Assert.DoesNotContain(10101, Play.Me.clearedScenarios);

			Play.Press("ScenarioManager/Advice");
			Play.Until(() => Play.Me.clearedScenarios.Contains(10101), 30 * Play.Second);
			Assert.Equal(gem + 50, Play.Me.gem);

			Play.Until(() => Play.Shown<UIPanel>("GameWinEffect").alpha == 1f, 30 * Play.Second);
			Play.Press("GameWinEffect/Button");
			Play.Until(() => Play.Shown("Ingame_Result/Panel/btn_end") != null, 30 * Play.Second);
			Assert.Equal("시나리오", Play.Text("Ingame_Result/Left/Mode"));
			Play.Press("Ingame_Result/Panel/btn_end");
			Play.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int)AcE_GAMESCENE_TYPE.LobbyScene, 30 * Play.Second);
		}
	}

	// Combat training, open once the tutorial is cleared: its room takes an AI rival and starts; a player who falls
	// there stands again at full health and the match goes on; its win clears the training on the server, which pays
	// (its points past the mouse league's top taking the player into the rabbit league).
	[Fact]
	public void CombatTrainingStartsWithAnAiRivalAPlayerWhoFallsStandsAgainAndTheWinPays()
	{
		using (new Play("Survivor", a => a.leaguePoint = 95))
		{
			Play.Me.clearedScenarios.Add(10101);
			Play.Press("UIL_Lobby/Btn_GameReady");
			Play.Press("UIL_GameReady/Tab/UIL_Tab_02");
			// The part opens on the basic tutorial once the server's tasks are in; then the player picks combat training.
			Play.Until(() => Label("UIL_GameReady/Part_SinglePlay/TutorialInfo/Label_Main") == "기본 튜토리얼");
			Play.Press("UIL_GameReady/Part_SinglePlay/Btn_Combat");
			Play.Until(() => Label("UIL_GameReady/Part_SinglePlay/TutorialInfo/Label_Main") == "전투 훈련");
			Play.Press("UIL_GameReady/Grid_Btn_Normal/Btn_Main_01");
			Play.Until(() => Play.Shown("UIL_GameWaiting/Button_Start/Button_Start") != null);
			Play.Press("UIL_GameWaiting/Button_InviteAI/Button_InviteAI");
			GameServer.MatchState match = Play.Me.match;
			Play.Until(() => Play.Shown("UIL_GameWaiting/Part_Normal/Grid_User").GetComponentsInChildren<AcUIL_GameWaiting_Item>().Length == 2);
			Play.Press("UIL_GameWaiting/Button_Start/Button_Start");
			Play.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Ingame" && match.Playing, 30 * Play.Second);
			// The training's script first advises the player; once its advice is gone the player searches.
			Play.Until(() => Label("ScenarioManager/Advice/Box/Label") == LocalizationDB.Dynamic("전투 훈련입니다. 적을 찾아 쓰러뜨리세요."));
			Play.Until(() => Play.Shown("ScenarioManager/Advice") == null);

			// Worn down, the player strikes what its search meets, and the blow back fells it.
			GameServer.MatchPlayer me = match.Player(Play.Me.userNum);
			me.Health = 1;
			Play.SearchUntilMet();
			Play.Press("Basic/CombatCommand/Button_01");
			Play.Until(() => me.Health == me.MaxHealth, 10 * Play.Second);
			Assert.False(me.Dead);
			Assert.False(match.Ended);
			Play.Until(() => Play.Text("Basic/CharacterStatus/Container/HealthObject/Label_Point") == me.MaxHealth + " / " + me.MaxHealth);

			// Back on its feet once the fight is over, the player meets the rival, worn down in turn, and fells it.
			long gold = Play.Me.gold;
			int points = Play.Me.leaguePoint;
			GameServer.MatchPlayer rival = match.Players.Single(x => x != me);
			rival.Health = 1;
			rival.FieldType = me.FieldType;
			Play.Until(() => Ingame.inst.game.gameStatus == GameContext.IngameStatus.Idle);
			Play.SearchUntilMet();
			Play.Press("Basic/CombatCommand/Button_01");
			Play.Until(() => Play.Shown<UIPanel>("GameWinEffect")?.alpha == 1f, 30 * Play.Second);
			Play.Press("GameWinEffect/Button");
			Play.Until(() => Play.Me.clearedScenarios.Contains(20001), 30 * Play.Second);
			Assert.True(Play.Me.gold >= gold + 1000);   // the training's reward, beside the match's own gold
			Assert.Equal(points + 10, Play.Me.leaguePoint);   // and its 10XP
			Assert.Equal("RABBIT1", Play.Me.league);
			Play.Until(() => Play.Shown("Ingame_Result/Panel/btn_end") != null, 30 * Play.Second);
			Play.Press("Ingame_Result/Panel/btn_end");
			Play.Until(() => Play.Shown("UIL_LobbyGlobalUI/NaviBar/Btn_Profile/Label_RP") != null, 30 * Play.Second);
			Assert.Equal("XP : 105", Play.Text("UIL_LobbyGlobalUI/NaviBar/Btn_Profile/Label_RP"));
			Assert.Equal(League.RABBIT1.GetIconName(), Play.Shown<UISprite>("UIL_LobbyGlobalUI/NaviBar/Btn_Profile/Sprite_RankIcon").spriteName);
		}
	}
}
