using BlackSurvival.Model;
using UnityEngine;
using Xunit;

public class J38_SearchTests
{
	[Fact]
	public void SearchRunsItsApproachThenHandsTheClueResultToTheChoices()
	{
		EngineLoop.Reset();
		TestScene_testb.SoloMatch();
		Ingame.inst.game.gameStatus = GameContext.IngameStatus.Idle;
		TestScene_testb.MainCamera();
		GameObject background = TestScene_testb.Inactive("BackGroundMap");
		TestScene_testb.Node(background.transform, "Background", typeof(UITexture));
		TestScene_testb.Active<BackGroundMapEffect>(background);
		GameObject choicesGo = TestScene_testb.Inactive("Ingame_Choices", typeof(UIPanel));
		for (int i = 1; i <= 3; i++)
			TestScene_testb.Node(choicesGo.transform, "Select_0" + i + "/Label_Name", typeof(UILabel));
		Ingame_Choices choices = TestScene_testb.Active<Ingame_Choices>(choicesGo);
		choicesGo.SetActive(false);
		GameObject searchGo = TestScene_testb.Inactive("SearchManager");
		SearchManager search = TestScene_testb.Active<SearchManager>(searchGo, s =>
		{
			s.touchCollider = TestScene_testb.Node(searchGo.transform, "TouchCollider");
			s.preventiveCollider = TestScene_testb.Node(searchGo.transform, "PreventiveCollider");
		});

		search.Search();
		Assert.Equal(SearchManager.SequenceSearch.Searching, search.GetSequence());
		Assert.False(search.touchCollider.activeSelf);
		Assert.True(search.preventiveCollider.activeSelf);
		Assert.Equal(BackGroundMapEffect.SequenceBackground.Search, background.GetComponent<BackGroundMapEffect>().GetSequence());

		search.searchResultProcess.searchResult.searchResultType = BattleSearchResultType.FIND_CLUE;
		EngineLoop.RunFor(1.6f);

		Assert.True(choices.IsOpened());
		Assert.Equal("여기서 시스템을 제어할 수 있을 것 같은데.. (시스템암호코드 필요)", choicesGo.transform.Find("Select_01/Label_Name").GetComponent<UILabel>().text);
		Assert.Equal("아무것도 하지 않는다", choicesGo.transform.Find("Select_02/Label_Name").GetComponent<UILabel>().text);
		Assert.False(choicesGo.transform.Find("Select_03").gameObject.activeSelf);
		Assert.Equal(SearchManager.SequenceSearch.None, search.GetSequence());
		Assert.True(search.touchCollider.activeSelf);
		Assert.Equal(GameContext.IngameStatus.Idle, Ingame.inst.game.gameStatus);
	}
}
