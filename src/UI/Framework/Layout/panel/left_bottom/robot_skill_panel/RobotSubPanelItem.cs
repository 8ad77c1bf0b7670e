/*
 * A single list slot showing one field item: SetItem resets the slot, then shows it with the
 * item's icon, colored name and first property. Select and Deselect only toggle the highlight
 * object. Reset hides the slot and clears its item. AddOnClickEvent registers the callbacks the
 * parent panel supplies.
 */
using UnityEngine;
using BlackSurvival.Model;

public class RobotSubPanelItem : MonoBehaviour {
	public ArchTweenButton itemButton;

	public UITexture tex;
	public UILabel itemName;
	public UILabel itemPoint;

	public GameObject selected;

	private FieldItem fieldItem = null;

	public FieldItem Item {
		get => this.fieldItem;
	}

	void Awake() {
		fieldItem = null;
	}

	public void OnDisable() {
		
	}

	public void Reset() {
		this.Deselect();
		this.fieldItem = null;
		itemName.text = string.Empty;
		itemPoint.text = string.Empty;
		gameObject.SetActive(false);
	}

	public void SetItem(FieldItem item) {
		// Resetting first clears any old highlight and labels before the new item is shown.
		Reset();
		gameObject.SetActive(true);
		fieldItem = item;
		var d = item.ItemData;
		tex.mainTexture = d.GetIconTexture();
		itemName.text = d.GetItemColorName();
		// Only the first property is shown, and a zero value leaves the label empty. Otherwise the
		// name comes first and the value is floored, so a value of 12.7 shows as the property name
		// followed by 12.
		if (d.properties != null && d.properties.Count > 0) {
			if (d.properties[0].value == 0) {
				itemPoint.text = string.Empty;
				return;	
			} 
			itemPoint.text = string.Format("{1} {0}", Mathf.FloorToInt(d.properties[0].value), d.properties[0].optionData.GetPropertyName());
		}
	}

	private void Select(bool isSelected) {
		this.selected.SetActive(isSelected);
		if (fieldItem != null) Ingame_Panel<FieldSkillPanel>.inst.SelectItem(fieldItem);
	}

	public void Deselect() {
		this.selected.SetActive(false);
	}

	public void Select() {
		this.selected.SetActive(true);
	}

	public void AddOnClickEvent(EventDelegate.Callback onClickCallback) {
		itemButton.onClick.Add(new EventDelegate(onClickCallback));
	}
}
