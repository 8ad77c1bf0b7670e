using System;
using BlackSurvival.Model;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;
using static TestScene_testc;

public class J21_TournamentTests
{
	static TournamentApi.TournamentSummary Summary(int minutesSinceStart, int stage, string entries)
	{
		long start = DateTimeOffset.UtcNow.AddMinutes(-minutesSinceStart).ToUnixTimeMilliseconds() * 1000;
		return JsonConvert.DeserializeObject<TournamentApi.TournamentSummary>("{ 'tournament': { 'sd': " + start + " }, 'leagueBorder': 'WOLF', 'stage': " + stage +
			", 'modeSetting': { 'md': 10, 'sd': 50, 'ms': 2 }, 'userEntryList': [" + entries + "] }");
	}

	[Fact]
	public void TournamentStagesFollowTheClockAndTheLobbyInfoShowsTheFinalOfTheChosenMode()
	{
		EngineLoop.Reset();
		AcTournamentManager tournament = AcSingleton<AcTournamentManager>.Instance;
		try
		{
			tournament.p_summary = Summary(5, 1, "{ 'stage': 1, 'ranking': 0, 'leagueBorder': 'WOLF', 'tournamentMode': 3 }");
			tournament.p_startDtm = tournament.p_summary.tournament.startDtm;
			Assert.False(tournament.IsEnd());
			Assert.Equal(TournamentParticipantStatus.ENTRY, tournament.GetParticipantStatus());
			Assert.True(tournament.IsCanSelectMode());
			Assert.False(tournament.IsFinalStage());
			tournament.p_selectedMode = AcE_TOURNAMENT_MODE.Nadja;
			Assert.Equal(AcE_TOURNAMENT_MODE.Nadja, tournament.p_selectedMode);

			tournament.p_summary = Summary(70, 2, "{ 'stage': 1, 'ranking': 2, 'leagueBorder': 'WOLF', 'tournamentMode': 3 }, { 'stage': 2, 'ranking': 1, 'leagueBorder': 'WOLF', 'tournamentMode': 3 }");
			tournament.p_startDtm = tournament.p_summary.tournament.startDtm;
			Assert.Equal(TournamentParticipantStatus.PARTICIPATE, tournament.GetParticipantStatus());
			Assert.True(tournament.IsFinalStage());
			Assert.False(tournament.IsDropOutForPrevStage());
			Assert.Equal(2, tournament.GetStageRank(1));
			Assert.Equal(AcE_TOURNAMENT_MODE.Angelica, tournament.p_selectedMode);

			GameObject go = new GameObject("TournamentInfo");
			foreach (string label in new[] { "Label_Title", "Label_ModeTitle", "Label_ModeReward", "Label_UserState", "Label_Participant", "Label_Participant_Count", "Label_PrizeMoney", "Label_PrizeMoney_Count" })
				Path<UILabel>(go, label);
			foreach (string texture in new[] { "Texture_Tomas", "Texture_Nadja", "Texture_Mage", "Texture_Angelika" })
				Path(go, texture);
			Path(go, "Btn_Tooltip");
			AcUIL_Lobby_TournamentInfo info = go.AddComponent<AcUIL_Lobby_TournamentInfo>();
			info.SetData(tournament.p_selectedMode);
			info.UpdateTournamentInfo(1234, 5000000);

			Assert.True(go.transform.Find("Texture_Angelika").gameObject.activeSelf);
			Assert.False(go.transform.Find("Texture_Tomas").gameObject.activeSelf);
			Assert.Equal(LocalizationDB.StringFormat("TOURNAMENT_08", LeagueBorder.WOLF.GetName(), LocalizationDB.Dynamic("TOURNAMENT_FINAL")), Label(info, "Label_Title"));
			Assert.Equal(LocalizationDB.Dynamic("TOURNAMENT_USER_STATE_02"), Label(info, "Label_UserState"));
			Assert.Equal("1,234", Label(info, "Label_Participant_Count"));
			Assert.Equal("5,000,000", Label(info, "Label_PrizeMoney_Count"));

			tournament.p_startDtm = DateTime.Now.AddHours(1);
			Assert.True(tournament.IsEnd());
			Assert.Equal(TournamentParticipantStatus.FINISH, tournament.GetParticipantStatus());
		}
		finally
		{
			tournament.p_summary = null;
			tournament.p_startDtm = default(DateTime);
		}
	}
}
