using UnityEngine;
using Xunit;
using static TestScene_testa;

public class J16_ProfileTests
{
	[Fact]
	public void CharacterRecordShowsSeasonAveragesOfThePlayedCharacter()
	{
		EngineLoop.Reset();
		try
		{
			StartServerWithGameDB();
			LoadGameText();
			GameObject go = new GameObject("CharacterRecordItem");
			Child<UITexture>(go, "Image");
			UILabel name = Child<UILabel>(go, "NameLabel");
			GameObject grid = Child(go, "Grid");
			var values = new System.Collections.Generic.Dictionary<string, UILabel>();
			foreach (string row in new[] { "PlayLabel", "WinLabel", "ProficiencyLabel", "SurvivalTimeLabel", "KillGameLabel", "RPLabel" })
				values[row] = Child<UILabel>(Child<UILabel>(grid, row).gameObject, "Label");
			CharacterRecordItem item = go.AddComponent<CharacterRecordItem>();
			Assert.Equal("F", values["ProficiencyLabel"].text);
			Assert.Equal("0 RP", values["RPLabel"].text);

			item.SetCharacterRecordItem(new BattleRecordDetail
			{
				characterClass = 1, characterSkinType = 1001, playCount = 8, winCount = 2, totalPlayTime = 8 * 754,
				playerKillCount = 14, gainRankPoint = 1250, averageMastery = 3.7f
			});
			Assert.Equal("Nadja", name.text);
			Assert.Equal("우승 2회(25%)", values["WinLabel"].text);
			Assert.Equal("8회", values["PlayLabel"].text);
			Assert.Equal("C", values["ProficiencyLabel"].text);
			Assert.Equal("12분 34초", values["SurvivalTimeLabel"].text);
			Assert.Equal("1.75", values["KillGameLabel"].text);
			Assert.Equal("1,250 RP", values["RPLabel"].text);
		}
		finally
		{
			GameServer.GameServerHost.Stop();
		}
	}
}
