using System;
using System.Collections.Generic;
using BlackSurvival.Model;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;
using static TestScene_testa;

public class J18_QuestTests
{
	[Fact]
	public void LobbyQuestsCountDailyWithEventAndWeeklyKeepGemEventsApartAndMarkDailyMissions()
	{
		EngineLoop.Reset();
		string future = DateTime.Now.AddDays(1).ToString("o");
		List<QuestProgress> fromLobby = JsonConvert.DeserializeObject<List<QuestProgress>>(@"[
			{ 'questProgressId': 1, 'questId': 101, 'renewalType': 'DAILY', 'cleared': true, 'rewarded': false },
			{ 'questProgressId': 2, 'questId': 102, 'renewalType': 'DAILY', 'cleared': true, 'rewarded': true },
			{ 'questProgressId': 3, 'questId': 103, 'renewalType': 'DAILY_EVENT', 'cleared': true, 'rewarded': false },
			{ 'questProgressId': 4, 'questId': 104, 'renewalType': 'WEEKLY', 'cleared': false, 'rewarded': false },
			{ 'questProgressId': 5, 'questId': 105, 'renewalType': 'GEM_EVENT', 'expireDtm': '" + future + @"' },
			{ 'questProgressId': 6, 'questId': 106, 'renewalType': 'NONE', 'cleared': true }
		]");
		AcLobbyQuestManager quests = AcSingleton<AcLobbyQuestManager>.Instance;
		int updates = 0;
		AcLobbyQuestManager.UpdateQuestHandler counted = () => updates++;
		quests.OnUpdateQuest += counted;
		try
		{
			quests.Refresh(fromLobby);
		}
		finally
		{
			quests.OnUpdateQuest -= counted;
		}

		Assert.Equal(1, updates);
		Assert.Equal(4, quests.questProgresses.Count);
		Assert.Equal(4, quests.totalQuestCount(QuestRenewalType.DAILY));
		Assert.Equal(2, quests.completeQuestCount(QuestRenewalType.DAILY));
		Assert.False(quests.questComplete(QuestRenewalType.DAILY));
		Assert.Equal(1, quests.totalQuestCount(QuestRenewalType.WEEKLY));
		Assert.True(quests.IsExistGemEvent());

		GameObject widget = new GameObject("DailyMissions");
		LobbyDailyMissions missions = widget.AddComponent<LobbyDailyMissions>();
		missions.entries = new List<LobbyDailyMissionEntry>();
		foreach (DailyMissionType type in new[] { DailyMissionType.TodayWin, DailyMissionType.TodayHighRank, DailyMissionType.TodayFirstLogin })
		{
			LobbyDailyMissionEntry entry = Child<LobbyDailyMissionEntry>(widget, type.ToString());
			entry.missionType = type;
			entry.clearIcon = Child(entry.gameObject, "Clear");
			entry.outLine = Child(entry.gameObject, "OutLine");
			entry.missionIcon = Child<UISprite>(entry.gameObject, "Icon");
			missions.entries.Add(entry);
		}
		missions.UpdateView(true, false);

		Assert.True(missions.entries[0].clearIcon.activeSelf && !missions.entries[0].outLine.activeSelf);
		Assert.Equal(new Color32(120, 120, 120, 255), (Color32)missions.entries[0].missionIcon.color);
		Assert.True(!missions.entries[1].clearIcon.activeSelf && missions.entries[1].outLine.activeSelf);
		Assert.Equal(Color.white, missions.entries[1].missionIcon.color);
		Assert.True(missions.entries[2].clearIcon.activeSelf);
	}
}
