using BlackSurvival.Model;
using UnityEngine;
using Xunit;

public class J48_RestTests
{
	[Fact]
	public void ChosenCureCastsForTheMissingHealthAndHealsEachSecond()
	{
		EngineLoop.Reset();
		TestScene_testb.GameData();
		Ingame.InitScenario();
		Ingame.inst.player.AddHealth(40, 100);
		TestScene_testb.EffectManager();
		CastingUI casting = TestScene_testb.CastingUI();
		TestScene_testb.MainCollider();
		GameObject go = TestScene_testb.Inactive("Ingame_Rest", typeof(UIPanel));
		UILabel title = TestScene_testb.Node(go.transform, "TitleLabel", typeof(UILabel)).GetComponent<UILabel>();
		UILabel health = TestScene_testb.Node(go.transform, "Box_02/Label", typeof(UILabel)).GetComponent<UILabel>();
		TestScene_testb.Node(go.transform, "Box_01/Label", typeof(UILabel));
		TestScene_testb.Node(go.transform, "Box_03/Label", typeof(UILabel));
		Ingame_Rest rest = TestScene_testb.Active<Ingame_Rest>(go);
		go.SetActive(false);

		rest.openPopup();
		EngineLoop.Run(20);
		Assert.True(rest.IsOpened());
		Assert.Equal("휴식이 필요해...", title.text);
		Assert.Contains("[38FF29]2[-]", health.text);

		ButtonProperty hpCure = new GameObject("Btn_Cure").AddComponent<ButtonProperty>();
		hpCure.optionNumber = 2;
		rest.OnClickStartRest(hpCure);

		Assert.True(casting.IsOpened());
		Assert.Equal(CastingType.HP_CURE, casting.getCastingType());
		Assert.Equal("00:30", casting.transform.Find("Label_Time").GetComponent<UILabel>().text);
		EngineLoop.RunFor(3.05f);
		Assert.Equal(46f, Ingame.inst.player.GetHealth());
	}
}
