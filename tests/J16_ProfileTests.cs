using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class J16_ProfileTests
{
	const string Profile = "UIL_Profile/";

	static JObject Match(int rank, int kills, int seconds)
	{
		return new JObject
		{
			["characterClass"] = 1, ["gameMode"] = (int)PlayMode.NORMAL, ["battleDtm"] = System.DateTime.UtcNow, ["rank"] = rank, ["isWin"] = rank == 1, ["players"] = 2,
			["playerKill"] = kills, ["monsterKill"] = 2, ["characterSkinType"] = 1001, ["characterLevel"] = 4, ["playTimeSeconds"] = seconds
		};
	}

	[Fact]
	public void TheProfileCountsTheSeasonFromTheMatchesTheServerRanAndListsThemAsRecentGames()
	{
		using (new Play())
		{
			Play.Me.battleHistories.Add(Match(1, 1, 300));
			Play.Me.battleHistories.Add(Match(2, 0, 200));
			Play.Press("UIL_LobbyGlobalUI/NaviBar/Btn_Profile");
			Play.Until(() => Play.Shown(Profile + "Part_RecentGames/ScrollView/Table/UIL_Profile_RecentGamesItem") != null
				&& Play.Text(Profile + "Part_Profile/PlayCharacter/Label_Count") != string.Empty && Play.Shown(Profile + "Part_Profile/Grid_RecordItem/UIL_Profile_RecordItem") != null);

			Assert.Equal(LocalizationDB.Dynamic("Character/1/Name"), Play.Text(Profile + "Part_Profile/PlayCharacter/Label_Name"));
			Assert.Equal(LocalizationDB.StringFormat("{0}회", 2), Play.Text(Profile + "Part_Profile/PlayCharacter/Label_Count"));
			Assert.Equal(new[] { "2", "1", "0.5" }, Play.Shown(Profile + "Part_Profile/Grid_RecordItem").GetComponentsInChildren<AcUIL_ProfileRecordItem>()
				.Skip(1).Select(x => x.transform.Find("Label_Count").GetComponent<UILabel>().text));
			Assert.Equal(new[] { 1, 2 }.Select(r => LocalizationDB.StringFormat("최종 {0}위", r)), Play.Shown(Profile + "Part_RecentGames/ScrollView/Table")
				.GetComponentsInChildren<UILabel>().Where(x => x.name == "Label_Rank").Select(x => x.text));

			// The last season holds no match the server ran.
			Play.Press(Profile + "Part_SeasonRankStatistics/Btn_Main");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.Equal(LocalizationDB.StringFormat("Rank_Record_No_Info_Txt", 0), Play.Text("UIG_MessageBox/Label_Message"));
		}
	}
}
