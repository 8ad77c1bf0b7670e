/*
 * Displays one equipment slot in the character info panel. Awake caches the slot's child widgets
 * by name and blanks them. SetItemInfo then either shows the empty-slot placeholders or fills the
 * icon, name and point labels from a FieldItem. The getters report whatever item was last stored.
 * An item code of 0 is treated as an empty slot throughout.
 */
using UnityEngine;
using BlackSurvival.Model;

public class CharInfoEquipItem : MonoBehaviour
{
	private FieldItem EquipedItem;
    private ItemData itemData;
	private UITexture Icon;
	private GameObject spr_broken;

	private GameObject UnEquipBtn;

	private GameObject IconStat;
	private GameObject EmptyIcon;
	private GameObject EmptyLabel;
	private UILabel Name;
	private UILabel Point;


	/// <summary>
	/// Child names must match the prefab exactly. Transform.Find returns null for a missing child,
	/// so the following .gameObject access throws.
	/// </summary>
	void Awake()
	{
		Icon = AcGameObject.FindComponent<UITexture>(transform, "Tx_Icon");
		spr_broken = transform.Find("Spr_Broken").gameObject;
		UnEquipBtn = transform.Find("Spr_Button").gameObject;

		IconStat = transform.Find("Spr_IconStat").gameObject;

		Name = AcGameObject.FindComponent<UILabel>(transform, "Label_Name");
		Point = AcGameObject.FindComponent<UILabel>(transform, "Label_Script");
		EmptyIcon = transform.Find("Spr_IconEmpty").gameObject;
		EmptyLabel = transform.Find("Label_NameEmpty").gameObject;

		EquipedItem = null;
		itemData = null;
		IconStat.SetActive(false);
		UnEquipBtn.SetActive(false);

		Icon.mainTexture = null;

		Name.text = "";
		Point.text = "";
	}

    /// <summary>
    /// _ItemInfo must not be null, because its item code is read first. With _UpdateUI false a real
    /// item is stored, so the getters report it, but the widgets keep whatever they last showed.
    /// </summary>
    public void SetItemInfo(FieldItem _ItemInfo, bool _UpdateUI = true)
	{
		if (_ItemInfo.item == 0)
		{
			EquipedItem = null;
			IconStat.SetActive(false);
			UnEquipBtn.SetActive(false);

			Icon.mainTexture = null;

			Name.text = "";
			Point.text = "";

			EmptyIcon.SetActive(true);
			EmptyLabel.SetActive(true);
		}
		else
		{
			EquipedItem = _ItemInfo;
			if (_UpdateUI)
			{
				EmptyIcon.SetActive(false);
				EmptyLabel.SetActive(false);

				itemData = EquipedItem.ItemData;

				IconStat.SetActive(true);
				UnEquipBtn.SetActive(true);
				SetItemIcon(itemData);

				Name.text = EquipedItem.GetFieldCompleteName();
				Point.text = EquipedItem.GetFieldCompletePoint();
			}
		}

		// The broken marker is hidden on every call, so SetWeaponAlmostBroken has to run after
		// SetItemInfo to show it.
		spr_broken.SetActive(false);
	}

	public void UnloadAllAssets()
	{
		if (Icon != null)
		{
			Icon.mainTexture = null;
		}
	}

	void SetPosIconStat(Vector2 _pos)
	{
		IconStat.transform.localPosition = _pos;
	}

	void SetItemIcon(ItemData itemData)
	{
		if (itemData != null)
		{
			Icon.mainTexture = itemData.GetIconTexture();
            return;
		}

		Icon.mainTexture = null;
	}

	/// <summary>
	/// Returns null both when nothing is stored and when the stored item has code 0, so callers
	/// need only one null check.
	/// </summary>
	public FieldItem GetEquipedItem()
	{
		if (EquipedItem == null)
		{
			return null;
		}

		if (EquipedItem.item == 0)
		{
			return null;
		}
		
		return EquipedItem;
	}
	
	/// <summary>
	/// The item code is not checked here, so this returns the field code of any stored item.
	/// </summary>
	public string GetEquipedItemCode()
	{
		if (EquipedItem == null)
		{
			return null;
		}
		return EquipedItem.fieldItemCode;
	}

	public bool IsEquip()
	{
		if (EquipedItem != null && EquipedItem.item != 0)
		{
			return true;
		}

		return false;
	}


	public void SetWeaponAlmostBroken(bool isBroken)
	{
		spr_broken.SetActive(isBroken);
	}
}
