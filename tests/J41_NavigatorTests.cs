using System.Collections.Generic;
using BlackSurvival.Model;
using Xunit;

public class J41_NavigatorTests
{
	[Fact]
	public void TargetTreeListsItsMaterialsAndMarksWhatTheBagAlreadyHolds()
	{
		UnityEngine.EngineLoop.Reset();
		TestScene_testb.SoloMatch();
		Ingame.inst.player.inventory.AddInventoryItem(102);

		NavigatorTreeRecipe shown = null;
		bool changed = false;
		TreeNavigator navigator = new TreeNavigator((recipe, isChangedTarget) => { shown = recipe; changed = isChangedTarget; });
		navigator.SetTargetItem(103, false, false);

		Assert.True(changed);
		Assert.Equal(103, shown.targetItem);
		Assert.Equal(new[] { 103, 102, 401 }, shown.materials.ConvertAll(x => x.item.code).ToArray());
		Assert.Equal(new[] { false, true, false }, shown.materials.ConvertAll(x => x.isHaveItem).ToArray());

		Ingame.inst.player.inventory.AddInventoryItem(103);
		Ingame.inst.player.UpdateInventory(Ingame.inst.player.inventory);
		Assert.False(changed);
		Assert.Null(shown.materials);
	}
}
