using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;
using Xunit;

public class J49_RememberTests
{
	[Fact]
	public void RememberedSpotsFillTheBoxAndTheHudButtonOpensIt()
	{
		EngineLoop.Reset();
		AcSingleton<AcTutorialManager>.Instance.isTutorial = false;
		TestScene_testb.SoloMatch(TestScene_testb.ArmedFighter);
		Ingame_Basic hud = TestScene_testb.Basic();
		GameObject go = TestScene_testb.Inactive("Ingame_RememberBox", typeof(UIPanel));
		for (int i = 1; i <= 4; i++)
		{
			Transform box = TestScene_testb.Node(go.transform, "Remember_Box_Grid/Box_0" + i).transform;
			TestScene_testb.Node(box, "Empty");
			TestScene_testb.Node(box, "Tx_Item", typeof(UITexture));
			TestScene_testb.Node(box, "Label_Name", typeof(UILabel));
			TestScene_testb.Node(box, "Label_Point", typeof(UILabel));
			TestScene_testb.Node(box, "BrokenMark");
			TestScene_testb.Node(box, "BG", typeof(BoxCollider2D));
		}
		Ingame_RememberBox remember = TestScene_testb.Active<Ingame_RememberBox>(go);
		go.SetActive(false);
		EngineLoop.Run(5);

		List<FieldItem> spots = new List<FieldItem> { new FieldItem { item = 201, quantity = 1 }, new FieldItem { item = 102, quantity = 1, weaponAlmostBroken = true } };
		remember.SetRememberBox(spots);
		Transform grid = go.transform.Find("Remember_Box_Grid");
		UILabel count = hud.transform.Find("FieldCommand/Buttons/Button_Remember/Remember_Count").GetComponent<UILabel>();
		Assert.Equal("2", count.text);
		Assert.True(count.gameObject.activeSelf);
		Assert.Equal(spots[0].GetFieldCompleteName(), grid.Find("Box_01/Label_Name").GetComponent<UILabel>().text);
		Assert.False(grid.Find("Box_01/Empty").gameObject.activeSelf);
		Assert.True(grid.Find("Box_02/BrokenMark").gameObject.activeSelf);
		Assert.True(grid.Find("Box_03/Empty").gameObject.activeSelf);
		Assert.False(grid.Find("Box_03/BG").GetComponent<BoxCollider2D>().enabled);

		hud.OnClickRememberButton();
		EngineLoop.Run(20);
		Assert.True(remember.IsOpened());

		remember.ClearRememberBox();
		Assert.False(count.gameObject.activeSelf);
		Assert.True(grid.Find("Box_01/Empty").gameObject.activeSelf);
		Assert.Equal(string.Empty, grid.Find("Box_01/Label_Name").GetComponent<UILabel>().text);
	}
}
