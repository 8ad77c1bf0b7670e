using UnityEngine;
using Xunit;

public class J40_CraftTests
{
	[Fact]
	public void MixOpensTheCraftPanelWhichListsWhatTheItemMakesAndEnablesMakingOnlyWithBothMaterials()
	{
		EngineLoop.Reset();
		AcSingleton<AcTutorialManager>.Instance.isTutorial = false;
		TestScene_testb.SoloMatch(TestScene_testb.ArmedFighter);
		TestScene_testb.CastingUI();
		Ingame_Basic hud = TestScene_testb.Basic();
		TestScene_testb.MainCollider();
		TestScene_teste.CharInfo();
		Ingame_ItemPopup popup = TestScene_teste.ItemPopup();
		Ingame_MakeItem craft = TestScene_teste.MakeItem();
		ArchUIRecyclePool.instance.Return(new GameObject("ArchUIRecycle_NewIcon").AddComponent<ArchUIRecycle_NewIcon>());
		Ingame.inst.player.inventory.AddInventoryItem(102);
		Ingame.inst.player.UpdateInventory(Ingame.inst.player.inventory);
		EngineLoop.Run(5);
		hud.OnClickHaveItem(1);
		EngineLoop.Run(20);

		Transform make = craft.transform.Find("MakeParent");
		Transform first = make.Find("HighRank/Grid/HighRankItem_1");
		ButtonProperty mix = new GameObject("Btn_02").AddComponent<ButtonProperty>();
		mix.optionNumber = 1;
		popup.OnClickExcute(mix);
		EngineLoop.Run(20);

		Assert.True(craft.IsOpened());
		Assert.Equal(GameDB.item.GetItemName(102), make.Find("CurrentItem/Name/Label_Name").GetComponent<UILabel>().text);
		Assert.True(make.Find("MakeTree/Label_NoMake").gameObject.activeSelf);
		Assert.Contains(GameDB.item.GetItemName(103), first.Find("Label_Name").GetComponent<UILabel>().text);
		ArchTweenButton makeButton = make.Find("CurrentItem/Btn_Make").GetComponent<ArchTweenButton>();
		Assert.False(makeButton.isColliderEnabled);

		craft.OnClickHighRankItem(first.GetComponent<ButtonProperty>());
		Assert.Equal(GameDB.item.GetItemName(103), make.Find("CurrentItem/Name/Label_Name").GetComponent<UILabel>().text);
		Assert.Equal("11", make.Find("CurrentItem/Properties/Prop_0/Label_Value").GetComponent<UILabel>().text);
		Assert.False(make.Find("MakeTree/Label_NoMake").gameObject.activeSelf);
		Assert.Contains(GameDB.item.GetItemName(102), make.Find("MakeTree/Middle_ItemSet_1/Label_Name").GetComponent<UILabel>().text);
		Assert.Contains(GameDB.item.GetItemName(401), make.Find("MakeTree/Middle_ItemSet_2/Label_Name").GetComponent<UILabel>().text);
		Assert.False(makeButton.isColliderEnabled);

		Ingame.inst.player.inventory.AddInventoryItem(401);
		Ingame.inst.player.UpdateInventory(Ingame.inst.player.inventory);
		ButtonProperty top = new GameObject("Top_ItemSet").AddComponent<ButtonProperty>();
		top.optionText = "Top";
		craft.OnClickTreeItem(top);
		Assert.Equal(GameDB.item.GetItemName(103), make.Find("CurrentItem/Name/Label_Name").GetComponent<UILabel>().text);
		Assert.True(makeButton.isColliderEnabled);
	}
}
