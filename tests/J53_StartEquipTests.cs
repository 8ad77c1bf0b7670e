using BlackSurvival.Model;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class J53_StartEquipTests
{
	[Fact]
	public void TooltipButtonOpensTheOtherStartWeaponsByOrderGreyedUnderFiftyMastery()
	{
		EngineLoop.Reset();
		TestScene_testb.GameData();
		Ingame.InitScenario();
		Ingame.inst.player.fieldCharacter.weaponVeteranGrades = new List<FamiliarityStatus>
		{
			new FamiliarityStatus { weaponType = AcE_WEAPON_TYPE.BOW, baseFamiliarity = 60f },
			new FamiliarityStatus { weaponType = AcE_WEAPON_TYPE.GUN, baseFamiliarity = 30f },
		};

		GameObject tooltipGo = TestScene_testb.Inactive("PanelTooltip", typeof(UIPanel));
		PanelTooltip tooltip = TestScene_testb.Active<PanelTooltip>(tooltipGo, t =>
		{
			t.tooltip = TestScene_testb.Node(tooltipGo.transform, "Tooltip");
			t.desc = TestScene_testb.Node(tooltipGo.transform, "Tooltip/Label_Desc", typeof(UILabel)).GetComponent<UILabel>();
			t.button = TestScene_testb.Node(tooltipGo.transform, "Tooltip/Button");
		});
		TestScene_testb.Active<IngameUIManager>(TestScene_testb.Inactive("IngameUIManager"), m => m.panelTooltip = tooltip);

		GameObject panelGo = TestScene_testb.Inactive("PanelStartWeapon", typeof(UIPanel));
		List<StartWeaponView> views = new List<StartWeaponView>();
		for (int i = 2; i >= 0; i--)
		{
			GameObject view = TestScene_testb.Node(panelGo.transform, "Weapon_0" + i, typeof(UIWidget));
			view.transform.localPosition = new Vector3(i * 200f, 0f, 0f);
			TestScene_testb.Node(view.transform, "Texture_Icon", typeof(UITexture));
			TestScene_testb.Node(view.transform, "Label_Name", typeof(UILabel));
			TestScene_testb.Node(view.transform, "Highlight");
			views.Add(view.AddComponent<StartWeaponView>());
		}
		PanelStartWeapon panel = TestScene_testb.Active<PanelStartWeapon>(panelGo, p => p.weaponItemViews = views);
		panelGo.SetActive(false);

		panel.ShowToolTip(null, AcE_WEAPON_TYPE.BOW);
		EngineLoop.Run(20);
		Assert.True(tooltip.IsOpened());
		Assert.True(tooltip.button.activeSelf);

		tooltip.OnClickButton();
		EngineLoop.Run(20);
		Assert.True(panel.IsOpened());
		Assert.False(tooltip.IsOpened());
		Assert.Equal(new[] { 17000, 18000, 16000 }, views.ConvertAll(v => v.GetItemCode()).ToArray());
		Assert.Equal(Color.white, views[0].transform.Find("Texture_Icon").GetComponent<UITexture>().color);
		Assert.Equal(Color.gray, views[1].transform.Find("Texture_Icon").GetComponent<UITexture>().color);
	}
}
