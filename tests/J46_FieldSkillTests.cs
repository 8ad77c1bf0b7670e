using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class J46_FieldSkillTests
{
	private static Transform Node(Transform parent, string path, params System.Type[] components)
	{
		return TestScene_testb.Node(parent, path, components).transform;
	}

	private static FieldSkillPanel Panel()
	{
		GameObject go = TestScene_testb.Inactive("FieldSkillPanel", typeof(UIPanel));
		Transform robot = Node(go.transform, "Robot");
		robot.gameObject.SetActive(false);
		Transform minimap = Node(go.transform, "Minimap");
		foreach (int code in new[] { 1, 14, 26 })
		{
			Transform field = Node(minimap, "MapAll/Lumia/" + code, typeof(UISprite), typeof(ArchTweenButton), typeof(PolygonCollider2D), typeof(ButtonProperty));
			field.GetComponent<ButtonProperty>().optionNumber = code;
			Node(field, "Nameback", typeof(UISprite));
			Node(field, "Nameback/Label_MapName", typeof(UILabel));
			Node(field, "Spr_Warning", typeof(UISprite));
			Node(field, "Spr_Warning/Sprite", typeof(UISprite));
			Node(field, "Spr_Warning/Spr_WarningIcon");
			Node(field, "Spr_Ban");
			field.gameObject.AddComponent<FieldSkillPanelField>();
		}
		Node(minimap, "MapAll/Seoul");
		RobotSubPanel sub = robot.gameObject.AddComponent<RobotSubPanel>();
		FieldSkillPanelMinimap map = minimap.gameObject.AddComponent<FieldSkillPanelMinimap>();
		map.robotSubPanel = sub;
		map.anchor = Node(minimap, "Anchor");
		map.selectIcon = Node(minimap, "SelectIcon", typeof(UISprite)).GetComponent<UISprite>();
		sub.minimap = map;
		sub.scrollView = Node(robot, "Items", typeof(UIPanel), typeof(UIScrollView)).GetComponent<UIScrollView>();
		sub.confirmButton = Node(robot, "Btn_Confirm", typeof(UISprite), typeof(ArchTweenButton)).GetComponent<ArchTweenButton>();
		Node(robot, "Btn_Confirm/Label", typeof(UILabel));
		sub.items = new List<RobotSubPanelItem>();
		for (int i = 0; i < 3; i++)
		{
			Transform slot = Node(robot, "Items/Item_" + i, typeof(UISprite), typeof(ArchTweenButton));
			RobotSubPanelItem item = slot.gameObject.AddComponent<RobotSubPanelItem>();
			item.itemButton = slot.GetComponent<ArchTweenButton>();
			item.tex = Node(slot, "Icon", typeof(UITexture)).GetComponent<UITexture>();
			item.itemName = Node(slot, "Name", typeof(UILabel)).GetComponent<UILabel>();
			item.itemPoint = Node(slot, "Point", typeof(UILabel)).GetComponent<UILabel>();
			item.selected = Node(slot, "Selected").gameObject;
			sub.items.Add(item);
			slot.gameObject.SetActive(false);
		}
		Transform cadmus = Node(go.transform, "CallOfCadmus");
		cadmus.gameObject.SetActive(false);
		FieldSkillPanel panel = TestScene_testb.Active<FieldSkillPanel>(go, p =>
		{
			p.robotSubPanel = sub;
			p.callOfCadmusSubPanel = cadmus.gameObject.AddComponent<CallOfCadmusSubPanelItem>();
			p.titleLabel = Node(go.transform, "Label_Title", typeof(UILabel)).GetComponent<UILabel>();
			p.spriteToolTip = Node(go.transform, "Tooltip", typeof(UISprite)).gameObject.AddComponent<ArchTooltip>();
		});
		go.SetActive(false);
		return panel;
	}

	[Fact]
	public void TurretSkillOffersTheBagsTrapsAndTheNearAreasAndConfirmsOnceBothArePicked()
	{
		EngineLoop.Reset();
		AcSingleton<AcTutorialManager>.Instance.isTutorial = false;
		TestScene_testb.SoloMatch(",\"characterClass\":1,\"activeCharacterSkinType\":1001", ",\"fieldType\":1");
		TestScene_testb.CastingUI();
		Ingame_Basic hud = TestScene_testb.Basic();
		GameObject coolDown = TestScene_testb.Inactive("MoveCoolDown");
		hud.moveButtonCoolDown = TestScene_testb.Active<ButtonCoolDownControl>(coolDown, c => c.buttonCover = Node(coolDown.transform, "Cover", typeof(UISprite)).GetComponent<UISprite>());
		FieldSkillPanel panel = Panel();
		Ingame.inst.player.inventory.AddInventoryItem(101);
		Ingame.inst.player.inventory.AddInventoryItem(501);
		Ingame.inst.player.UpdateInventory(Ingame.inst.player.inventory);
		EngineLoop.Run(5);

		hud.OnUseFieldSkill();
		EngineLoop.Run(20);

		Assert.True(panel.IsOpened());
		Assert.True(panel.robotSubPanel.gameObject.activeSelf);
		Assert.Equal(GameDB.skill.GetName(1), panel.titleLabel.text);
		RobotSubPanel robot = (RobotSubPanel)panel.robotSubPanel;
		Assert.Equal(501, robot.items[0].Item.item);
		Assert.Contains(GameDB.item.GetItemName(501), robot.items[0].itemName.text);
		Assert.EndsWith(" 20", robot.items[0].itemPoint.text);
		Assert.False(robot.items[1].gameObject.activeSelf);
		Transform lumia = robot.minimap.transform.Find("MapAll/Lumia");
		Assert.True(lumia.Find("14").gameObject.activeSelf);
		Assert.True(lumia.Find("26").gameObject.activeSelf);
		Assert.False(robot.confirmButton.isColliderEnabled);

		EventDelegate.Execute(robot.items[0].itemButton.onClick);
		Assert.True(robot.items[0].selected.activeSelf);
		Assert.False(robot.confirmButton.isColliderEnabled);
		robot.minimap.SelectMap(lumia.Find("14").GetComponent<ButtonProperty>());
		Assert.True(robot.minimap.selectIcon.gameObject.activeSelf);
		Assert.True(robot.confirmButton.isColliderEnabled);
	}
}
