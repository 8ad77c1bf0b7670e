using System.Collections.Generic;
using BlackSurvival.Model;
using BlackSurvival.Model.Spectator;
using UnityEngine;
using Xunit;

public class J61_SpectatorLogTests
{
	[Fact]
	public void ActionsReachTheLiveLogNewestFirstOnceTheMatchClockPassesThem()
	{
		EngineLoop.Reset();
		Spectator.inst = null;
		try
		{
			TestScene_testa.StartServerWithGameDB();
			AcSingleton<AcResourceManager>.Instance.Init();
			Spectator.Init();
			Spectator.inst.Update(new MyInfoData { mode = (int)PlayMode.NORMAL, observerPlayers = new List<PlayerInformation>
			{
				new PlayerInformation { userNum = 11, userNickname = "Hunter", skinType = 1001 },
				new PlayerInformation { userNum = 12, userNickname = "Prey", skinType = 1002 },
			} }, true);
			Assert.Equal(11, Spectator.inst.context.current.userNum);
			Assert.Equal(2, Spectator.inst.context.GetAliveCount());
			SpectatorDefaultPanel panel = TestScene_testd.SpectatorDefaultPanel();

			SpectatorQueueManager queue = new SpectatorQueueManager();
			queue.Enqueue(new List<BattleActionSet>
			{
				new BattleActionSet { time = 0, battleActionType = BattleActionType.GAME_START },
				new BattleActionSet { time = 65000, battleActionType = BattleActionType.KILL_CHARACTER, myInfo = new UnitInfo { userNum = 11 },
					enemyInfoList = new List<UnitInfo> { new UnitInfo { userNum = 12 } } },
			}, true, 30000);
			EngineLoop.Run(3);
			SpectateLiveLogItem[] rows = panel.logPanel.table.GetComponentsInChildren<SpectateLiveLogItem>(false);
			SpectateLiveLogItem first = Assert.Single(rows);
			Assert.Equal("[00:00]", first.timeLabel.text);
			Assert.Equal(LocalizationDB.Dynamic("observer_log_013"), first.messageTable.message.text);
			Assert.Equal(2, Spectator.inst.context.GetAliveCount());

			queue.Enqueue(null, true, 70000);
			EngineLoop.Run(3);
			rows = panel.logPanel.table.GetComponentsInChildren<SpectateLiveLogItem>(false);
			Assert.Equal(2, rows.Length);
			SpectateLiveLogItem kill = System.Array.Find(rows, r => r.gameObject.name == "000000");
			Assert.Equal("[01:05]", kill.timeLabel.text);
			Assert.Equal(Korean.ReplaceJosa(LocalizationDB.StringFormat("observer_log_005", "Hunter", "Prey")), kill.messageTable.message.text);
			Assert.Equal(1, Spectator.inst.context.GetPlayerInfo(11).characterKillCount);
			Assert.Equal(new[] { "CharEvent_1001", "Ingame_Kill_Icon", "CharEvent_1002" },
				System.Array.ConvertAll(kill.messageTable.imageGrid.grid.GetComponentsInChildren<ArchImageRenderer>(false), r => r.resource.name));
		}
		finally
		{
			TestScene_testd.EndSpectator();
		}
	}
}
