/*
 * A drone field-skill panel where the player picks one of their field items and a target field,
 * then sends both to the server. OnInit reads the item filter, map icon and button text from the
 * drone skill context, wires each slot's click to SelectItem, and subscribes UpdateMap to field
 * updates. SetData fills the slots with matching items and refreshes the map. SelectItem and
 * SelectField each record a choice and recompute the confirm button, and OnActivate sends the
 * choices and closes the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using BlackSurvival.Model;
using Newtonsoft.Json;

public class RobotSubPanel : FieldSkillSubPanel {
	public FieldSkillPanelMinimap minimap;

	public List<RobotSubPanelItem> items;

	public UIScrollView scrollView;

	public ArchTweenButton confirmButton;
	private UILabel buttonLabel;

	private int filterItemCode;
	private ItemType filterItemType;
	private AcE_WEAPON_TYPE filterWeaponType;

	private SkillData skillData;

	private int selectedFieldType;
	private FieldItem selectedFieldItem;

	void Awake() {
	}

	/// <summary>
	/// Set only when OnInit subscribes UpdateMap, so OnDestroy unsubscribes only what was actually
	/// added.
	/// </summary>
	private bool linkEvent = false;

	private void OnDestroy()
	{
		if (Ingame.inst != null && this.linkEvent)
		{
			Ingame.inst.game.eventManager.OnFieldUpdate -= new IngameEventManager.FieldUpdateHandler(this.UpdateMap);
		}
	}

	protected override void OnInit()
	{
		if (bindSkillContext != null)
		{
			CharacterSkillContext_Drone characterSkillContext_Drone = bindSkillContext.Casting<CharacterSkillContext_Drone>();
			if (characterSkillContext_Drone != null)
			{
				skillData = characterSkillContext_Drone.skillData;
				filterItemCode = characterSkillContext_Drone.RequireItem();
				filterItemType = characterSkillContext_Drone.RequireItemType();
				filterWeaponType = characterSkillContext_Drone.RequireWeaponType();
				minimap.SetIcon(characterSkillContext_Drone.GetMapIcon());
				confirmButton.GetComponentInChildren<UILabel>().text = characterSkillContext_Drone.GetPanelButton();
				SetBindSkillId(skillData.id);
				for (int i = 0; i < items.Count; i++) {
					// Each lambda gets its own copy of the index, since all iterations share the
					// for-loop variable. The slot's Item is read at click time, so a click selects
					// whatever item that slot holds then.
					var idx = i;
					items[i].AddOnClickEvent(()=>SelectItem(items[idx].Item));
				}
				Ingame.inst.game.eventManager.OnFieldUpdate += new IngameEventManager.FieldUpdateHandler(this.UpdateMap);
				this.linkEvent = true;
			}
		}
		// Selections are cleared and the button is disabled even when no drone context was found.
		this.selectedFieldItem = null;
		this.selectedFieldType = 0;
		this.UpdateButton();
	}

	protected override void SetData() {
		var list = Ingame.inst.player.inventory.FieldItems;
		List<FieldItem> outList = null;
		// The filters are checked in order: item code first, then weapon type, then item type. If
		// all three are zero, outList stays null and the method returns before filling slots,
		// resetting the scroll or calling base.SetData.
		if (filterItemCode != 0) {
			outList = list.FindAll(x => x.item == filterItemCode);
        } else if (filterWeaponType != 0)
        {
            outList = list.FindAll(x => x.ItemData.itemType == ItemType.WEAPON && x.ItemData.weaponType == filterWeaponType);
        } else if (filterItemType != 0)
        {
            outList = list.FindAll(x => x.ItemData.itemType == filterItemType);
        }

		if (outList == null) return;

		// Slot i gets the i-th match, so items needs at least as many entries as there are
		// matches. Slots past the last match are not touched here.
		for (int i = 0; i < outList.Count; i++)
        {
            items[i].SetItem(outList[i]);
		}

		scrollView.ResetPosition();
		UpdateMap();

		base.SetData();
	}

	public void SelectItem(FieldItem fieldItem) {
		this.selectedFieldItem = fieldItem;
		foreach(var item in items) {
			// Filled slots holding a different item lose their highlight, and the slot holding
			// fieldItem gains it.
			if (item.Item != null && item.Item != fieldItem) item.Deselect();
			if (item.Item == fieldItem) item.Select();
		}
		this.UpdateButton();
	}

	public void SelectField(int fieldType)
	{
		this.selectedFieldType = fieldType;
		this.UpdateButton();
	}

	private void UpdateButton()
	{
		// A field type of 0 means no field is chosen. The button is enabled only when both an item
		// and a field are chosen.
		if (selectedFieldItem != null && selectedFieldType != 0)
		{
			confirmButton.isEnable(true, false);
			return;
		}
		confirmButton.isEnable(false, false);
	}

	private void UpdateMap()
	{
		minimap.UpdateField();
		// If the chosen field is now banned, the field choice is dropped and the minimap is
		// cleared.
		var data = Ingame.inst.game.fieldInfo.GetFieldData(selectedFieldType);
		if (data != null && data.status == FieldStatus.Ban) {
			this.selectedFieldType = 0;
			this.minimap.Reset();
		}
	}

	/// <summary>
	/// Reset clears both choices, hides every slot and disables the button.
	/// </summary>
	protected override void Reset() {
		selectedFieldItem = null;
		selectedFieldType = 0;
		minimap.Reset();
		foreach(var v in items) v.Reset();
		UpdateButton();
	}

	public void OnActivate()
	{
		// selectedFieldItem must be non-null here. UpdateButton enables the confirm button only
		// when it is.
		Ingame_Socket.Instance.UseRobotFieldSkill(this.skillData, selectedFieldType, selectedFieldItem.fieldItemCode);
		close();
	}
}
