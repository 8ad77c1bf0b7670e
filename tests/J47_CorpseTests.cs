using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;
using Xunit;

public class J47_CorpseTests
{
	private static Ingame_Corpse Corpse()
	{
		GameObject go = TestScene_testb.Inactive("Ingame_Corpse", typeof(UIPanel));
		TestScene_testb.Node(go.transform, "Label_Title", typeof(UILabel));
		TestScene_testb.Node(go.transform, "Label_Name", typeof(UILabel));
		TestScene_testb.Node(go.transform, "Tx_Corpse", typeof(UITexture));
		for (int i = 1; i <= 12; i++)
		{
			GameObject slot = TestScene_testb.Node(go.transform, string.Format("ItemParent/Inven_{0:00}", i), typeof(UIWidget));
			CorpseInvenItem item = slot.AddComponent<CorpseInvenItem>();
			item.InvenItemWidget = slot.GetComponent<UIWidget>();
			item.InvenItemIcon = TestScene_testb.Node(slot.transform, "Tx_Item", typeof(UITexture)).GetComponent<UITexture>();
			item.InvenItemName = TestScene_testb.Node(slot.transform, "Label_Name", typeof(UILabel)).GetComponent<UILabel>();
			item.InvenItemPoint = TestScene_testb.Node(slot.transform, "Label_Point", typeof(UILabel)).GetComponent<UILabel>();
			item.MainBG = TestScene_testb.Node(slot.transform, "BG", typeof(UISprite)).GetComponent<UISprite>();
			item.brokenMark = TestScene_testb.Node(slot.transform, "BrokenMark");
			item.LabelNone = TestScene_testb.Node(slot.transform, "Label_None");
		}
		Ingame_Corpse corpse = TestScene_testb.Active<Ingame_Corpse>(go, c =>
		{
			c.buttonGet = TestScene_testb.Node(go.transform, "Btn_Get");
			c.buttonMemory = TestScene_testb.Node(go.transform, "Btn_Memory");
			c.buttonArrowEffect = TestScene_testb.Node(go.transform, "Arrow", typeof(UpDownEffect)).GetComponent<UpDownEffect>();
		});
		go.SetActive(false);
		return corpse;
	}

	[Fact]
	public void PickedCorpseItemOffersGetWhileTheBagHasRoomAndRememberWhenFull()
	{
		EngineLoop.Reset();
		TestScene_testb.GameData();
		Ingame.InitScenario();
		Ingame.inst.player.inventory.capacity = 6;
		TestScene_testb.MainCollider();
		Ingame_Corpse corpse = Corpse();

		corpse.SetupCorpseName(1, "Me");
		corpse.SetupCorpseMonster(1);
		corpse.SetupCorpseItems(new List<FieldItem> { new FieldItem { item = 301, quantity = 2, fieldItemCode = "f-301" } });
		corpse.openPopup();
		EngineLoop.Run(20);
		Transform first = corpse.transform.Find("ItemParent/Inven_01");
		Assert.False(first.Find("Label_None").gameObject.activeSelf);
		Assert.True(corpse.transform.Find("ItemParent/Inven_02/Label_None").gameObject.activeSelf);

		ButtonProperty empty = new GameObject("Btn").AddComponent<ButtonProperty>();
		empty.optionNumber = 1;
		corpse.OnClickHaveItem(empty);
		Assert.Equal(-1, corpse.GetSelectedIndex());

		ButtonProperty slot = new GameObject("Btn").AddComponent<ButtonProperty>();
		corpse.OnClickHaveItem(slot);
		Assert.Equal(0, corpse.GetSelectedIndex());
		Assert.True(corpse.buttonGet.activeSelf);
		Assert.False(corpse.buttonMemory.activeSelf);

		for (int i = 0; i < 6; i++)
			Ingame.inst.player.inventory.AddInventoryItem(401);
		corpse.OnClickHaveItem(slot);
		Assert.False(corpse.buttonGet.activeSelf);
		Assert.True(corpse.buttonMemory.activeSelf);
		Assert.True(corpse.buttonArrowEffect.gameObject.activeSelf);
	}
}
