using BlackSurvival.Model;
using UnityEngine;
using Xunit;

public class J39_ItemPopupTests
{
	[Fact]
	public void InventoryWeaponShowsItsPowerRecipesAndWarnsBeforeEquippingWithoutMastery()
	{
		EngineLoop.Reset();
		AcSingleton<AcTutorialManager>.Instance.isTutorial = false;
		TestScene_testb.SoloMatch(TestScene_testb.ArmedFighter);
		TestScene_testb.CastingUI();
		Ingame_Basic hud = TestScene_testb.Basic();
		TestScene_testb.MainCollider();
		TestScene_teste.CharInfo();
		Ingame_ItemPopup popup = TestScene_teste.ItemPopup();
		ArchUIRecyclePool.instance.Return(new GameObject("ArchUIRecycle_NewIcon").AddComponent<ArchUIRecycle_NewIcon>());
		Ingame.inst.player.inventory.AddInventoryItem(102);
		Ingame.inst.player.inventory.AddInventoryItem(401);
		Ingame.inst.player.UpdateInventory(Ingame.inst.player.inventory);
		EngineLoop.Run(5);

		hud.OnClickHaveItem(1);
		EngineLoop.Run(20);

		Assert.True(popup.IsOpened());
		Transform frame = popup.transform.Find("ItemFrameBasic");
		Assert.Equal(Ingame.inst.player.inventory.FieldItems[0].GetFieldCompleteName(), frame.Find("Label_Name").GetComponent<UILabel>().text);
		Assert.Equal("6", frame.Find("Properties/Prop_0/Label_Value").GetComponent<UILabel>().text);
		Assert.False(frame.Find("Properties/Prop_1").gameObject.activeSelf);
		Assert.Equal(ItemOption.LOW_VETERAN_GRADE.GetDesc(), popup.transform.Find("Option_0/Label").GetComponent<UILabel>().text);
		Assert.Equal(ItemUseType.Equip.GetButtonName(), frame.Find("Btn_01/Label").GetComponent<UILabel>().text);
		Assert.Equal(ItemUseType.Mix.GetButtonName(), frame.Find("Btn_02/Label").GetComponent<UILabel>().text);
		Assert.Equal(ItemUseType.Drop.GetButtonName(), frame.Find("Btn_03/Label").GetComponent<UILabel>().text);
		Assert.False(frame.Find("Btn_04").gameObject.activeSelf);

		Transform recipe = frame.Find("MakeItemList/Container/MakeItem_0");
		Assert.True(recipe.gameObject.activeSelf);
		Assert.Contains(GameDB.item.GetItemName(103), recipe.Find("Name").GetComponent<UILabel>().text);
		Assert.True(recipe.Find("Background/Focus").gameObject.activeSelf);
		Assert.False(frame.Find("MakeItemList/Container/MakeItem_1").gameObject.activeSelf);
		Assert.False(frame.Find("emptyMark").gameObject.activeSelf);

		ButtonProperty equip = new GameObject("Btn_01").AddComponent<ButtonProperty>();
		popup.OnClickExcute(equip);
		Transform alert = popup.transform.Find("VeteranAlertPopup");
		Assert.True(alert.gameObject.activeSelf);
		Assert.Contains(AcE_WEAPON_TYPE.BLUNT.GetName(), alert.Find("TopLabel").GetComponent<UILabel>().text);
		Assert.Equal(ItemPopupStatus.OPENED, popup.GetItemPopUpStatus());
	}
}
