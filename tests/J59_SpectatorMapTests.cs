using System.Collections.Generic;
using BlackSurvival.Model;
using BlackSurvival.Model.Spectator;
using UnityEngine;
using Xunit;

public class J59_SpectatorMapTests
{
	static bool Shown(SpectatorDefaultPanel panel, int field, string path)
	{
		return panel.minimap.transform.Find("Map_Lumia/Zone_" + field + "/" + path).gameObject.activeSelf;
	}

	[Fact]
	public void TheMinimapMarksWhereEachPlayerIsAndWhichAreasAreClosingAndFollowsAMove()
	{
		EngineLoop.Reset();
		Spectator.inst = null;
		try
		{
			TestScene_testa.StartServerWithGameDB();
			AcSingleton<AcResourceManager>.Instance.Init();
			Spectator.Init();
			Spectator.inst.Update(new MyInfoData { mode = (int)PlayMode.NORMAL, restrictedFieldTypes = new List<int> { 1 }, willRestrictFieldTypes = new List<int> { 14 },
				observerPlayers = new List<PlayerInformation>
				{
					new PlayerInformation { userNum = 21, userNickname = "Alpha", skinType = 1001, currentFieldType = 26 },
					new PlayerInformation { userNum = 22, userNickname = "Beta", skinType = 1002, currentFieldType = 14, isDead = true },
				} }, true);
			SpectatorDefaultPanel panel = TestScene_testd.SpectatorDefaultPanel(1, 14, 26);
			panel.open();
			EngineLoop.Run(2);

			Assert.True(Shown(panel, 26, "PlayerMark/OnePlayer"));
			Assert.Equal("CharEvent_1001", panel.minimap.transform.Find("Map_Lumia/Zone_26/PlayerMark/OnePlayer/Texture").GetComponent<UITexture>().mainTexture.name);
			Assert.False(Shown(panel, 14, "PlayerMark/OnePlayer"));
			Assert.True(Shown(panel, 14, "PlayerMark/Corpse/corpseAlpha/DeadPlayer"));
			Assert.True(Shown(panel, 14, "Zone/Spr_Warning"));
			Assert.False(Shown(panel, 26, "Zone/Spr_Warning"));
			Assert.False(Shown(panel, 1, "Zone/SafetyEffect"));
			Assert.True(Shown(panel, 26, "Zone/SafetyEffect"));

			new SpectatorQueueManager().Enqueue(new List<BattleActionSet>
			{
				new BattleActionSet { time = 1000, battleActionType = BattleActionType.SHIFT_FIELD, myInfo = new UnitInfo { userNum = 21 }, fieldType = 1 },
			}, true, 2000);
			EngineLoop.Run(2);
			Assert.False(Shown(panel, 26, "PlayerMark/OnePlayer"));
			Assert.True(Shown(panel, 1, "PlayerMark/OnePlayer"));
			Assert.Equal(1, Spectator.inst.context.current.currentFieldType);
		}
		finally
		{
			TestScene_testd.EndSpectator();
		}
	}
}
