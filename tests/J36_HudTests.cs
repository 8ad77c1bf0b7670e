using UnityEngine;
using Xunit;

public class J36_HudTests
{
	[Fact]
	public void HudShowsTheCharacterAndFollowsHealthAndInventoryUpdates()
	{
		EngineLoop.Reset();
		AcSingleton<AcTutorialManager>.Instance.isTutorial = false;
		TestScene_testb.SoloMatch(TestScene_testb.ArmedFighter + ",\"characterAbility\":{\"level\":3,\"health\":80,\"maxHealth\":120,\"stamina\":50,\"maxStamina\":100}");
		Ingame_Basic hud = TestScene_testb.Basic();
		EngineLoop.Run(5);
		Transform status = hud.transform.Find("CharacterStatus/Container");
		UILabel health = status.Find("HealthObject/Label_Point").GetComponent<UILabel>();
		Assert.Equal("80 / 120", health.text);
		Assert.Equal("50 / 100", status.Find("StaminaObject/Label_Point").GetComponent<UILabel>().text);
		Assert.False(hud.transform.Find("Inventory/InvenSlots/Inven_01/Spr_InvenFull").gameObject.activeSelf);

		Ingame_Socket socket = AcSingleton<AcNetworkManager>.Instance.CreateSocket("Ingame_Socket");
		socket.Notification(PlayMode.NORMAL, false);
		socket.EndSocketMessage(new WebSocketMessage
		{
			method = "restrictField",
			json = "{\"param\":{\"restrictedFieldTypes\":[],\"restrictionFieldStep\":1,\"characterAbility\":{\"level\":3},\"characterStatUpdate\":{\"health\":-30}}}"
		});
		Assert.Equal("50 / 120", health.text);
		Assert.Equal(0.4f, GameObject.Find("BloodEffect/Blood").GetComponent<UIWidget>().alpha);

		Ingame.inst.player.inventory.AddInventoryItem(301);
		Ingame.inst.player.UpdateInventory(Ingame.inst.player.inventory);
		Transform slot = hud.transform.Find("Inventory/InvenScroll/Inven_01");
		Assert.True(hud.transform.Find("Inventory/InvenSlots/Inven_01/Spr_InvenFull").gameObject.activeSelf);
		Assert.Equal(Ingame.inst.player.inventory.FieldItems[0].GetFieldCompleteName(), slot.Find("Label_Name").GetComponent<UILabel>().text);
		Assert.True(slot.GetComponent<BoxCollider2D>().enabled);
	}
}
