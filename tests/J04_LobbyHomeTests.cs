using System.Linq;
using BlackSurvival.Model;
using UnityEngine;
using Xunit;
using static TestScene_testa;

public class J04_LobbyHomeTests
{
	[Fact]
	public void ModeTooltipListsTheLeaguesMatchingModesAndSizesItsBackground()
	{
		EngineLoop.Reset();
		GameObject go = new GameObject("ModeTooltip");
		LobbyGameModeTooltip tooltip = go.AddComponent<LobbyGameModeTooltip>();
		tooltip.background = Child<UISprite>(go, "Background");
		tooltip.background.width = 300;
		tooltip.transSummaries = Child(go, "Summaries").transform;
		tooltip.summaries = Enumerable.Range(0, 4).Select(i =>
		{
			LobbyGameModeTootipEntry entry = Child<LobbyGameModeTootipEntry>(tooltip.transSummaries.gameObject, "Entry" + i);
			entry.mainDesc = Child<UILabel>(entry.gameObject, "Main");
			entry.mainDesc.height = 40;
			entry.mainDesc.spacingY = 4;
			entry.subDesc = Child<UILabel>(entry.gameObject, "Sub");
			entry.subDesc.height = 30;
			return entry;
		}).ToArray();

		tooltip.SetSummary(PlayMode.NORMAL, League.FOX1, true);
		Assert.Equal(new[] { true, true, true, false }, tooltip.summaries.Select(x => x.gameObject.activeSelf));
		Assert.Equal("[ffffff]NormalMatchingMode/SOLO: NormalMatchingMode/SOLO/Desc", tooltip.summaries[0].mainDesc.text);
		Assert.StartsWith("[ffffff]NormalMatchingMode/Normal5", tooltip.summaries[1].mainDesc.text);
		Assert.Equal("[4BAFEFFF]", tooltip.summaries[1].subDesc.text.Substring(0, 10));
		Assert.Equal(string.Empty, tooltip.summaries[2].subDesc.text);
		Assert.Equal(-25f, tooltip.summaries[0].transform.localPosition.y);
		Assert.Equal(-120f, tooltip.summaries[1].transform.localPosition.y);
		Assert.Equal(-215f, tooltip.summaries[2].transform.localPosition.y);
		Assert.Equal(276, tooltip.background.height);
		Assert.Equal(300, tooltip.background.width);

		tooltip.SetSummary(PlayMode.NORMAL, League.League_4, false);
		Assert.Equal(new[] { true, false, false, false }, tooltip.summaries.Select(x => x.gameObject.activeSelf));
		Assert.Equal(120, tooltip.background.height);
	}
}
