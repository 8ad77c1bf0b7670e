/*
 * Shows one equipment slot of a teammate as a sprite tinted with the equipped item's color, or
 * dimmed gray when the slot is empty.
 */
using DG.Tweening;
using UnityEngine;
using BlackSurvival.Model;

public class TeamPlayerEquipIcon : MonoBehaviour
{
	[SerializeField]
	public EquipableItemType iconItemType;

	public UISprite itemIcon;

	Color32 color_on = new Color32(255, 255, 255, 255);
	Color32 color_off = new Color32(90, 90, 90, 255);

	void Awake()
	{

	}

	public void UpdateEqupStatus(FieldItem item, ItemType itemType, AcE_WEAPON_TYPE weaponType)
	{
		// Weapon icons switch to the weapon type's sprite when filled and to the PUNCH sprite when
		// empty; other slots keep their sprite and only change color.
		if (item == null)
		{
			Clear(itemType);
			return;
		}

		if (iconItemType == EquipableItemType.WEAPON)
		{
			itemIcon.spriteName = weaponType.GetIconName();
		}

		itemIcon.color = item.ItemData.GetEquipColor();
	}

	void Clear(ItemType itemType)
	{
		itemIcon.color = color_off;

		if (itemType == ItemType.WEAPON)
		{
            itemIcon.spriteName = AcE_WEAPON_TYPE.PUNCH.GetIconName();
		}
	}
}
