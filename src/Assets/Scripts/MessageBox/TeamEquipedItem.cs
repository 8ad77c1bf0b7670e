/*
 * Shows one item found by a teammate's search. SetItem fills the icon texture and colored name
 * from an ItemData and, for the three higher grades, starts a find effect. Clear empties the slot
 * again.
 */
using UnityEngine;

public class TeamEquipedItem : MonoBehaviour
{
	public BlackSurvival.Model.ItemType itemType;
	public int itemCode;
	public int itemGrade;
	public UITexture itemIcon;
	public UILabel itemName;
	public UISpriteAnimation findItemAni;

	/// <summary>
	/// Set by SetItem and reset by Clear; nothing in this class reads it.
	/// </summary>
	public bool isDirty;

	public void SetItem(ItemData itemData)
	{
		isDirty = true;
		itemCode = itemData.code;
		SetItemIcon(itemData.GetIconTexture());
		SetItemName(itemData.GetItemColorName());
		ShowFindAnimation((int)itemData.itemGrade);
	}

	public void Clear()
	{
		if (itemIcon.mainTexture != null)
		{
			itemIcon.mainTexture = null;
		}
		itemCode = 0;
		itemGrade = 0;
		itemName.text = "";
		isDirty = false;
	}

	private void SetItemIcon(Texture2D texture)
	{
		itemIcon.mainTexture = texture;
	}

	private void SetItemName(string name)
	{
		itemName.text = name;
	}

	private void ShowFindAnimation(int grade)
	{
		// Only RARE, HERO and LEGEND pick an effect sprite prefix and show the animation object;
		// any other grade leaves the animation as it was.
		switch (grade)
		{
			case (int)BlackSurvival.Model.ItemGrade.RARE:
				findItemAni.namePrefix = "Fx_Create_Rare";
				findItemAni.gameObject.SetActive(true);
				break;
			case (int)BlackSurvival.Model.ItemGrade.HERO:
				findItemAni.namePrefix = "Fx_Create_Epic";
				findItemAni.gameObject.SetActive(true);
				break;
			case (int)BlackSurvival.Model.ItemGrade.LEGEND:
				findItemAni.namePrefix = "Fx_Create_Legend";
				findItemAni.gameObject.SetActive(true);
				break;
		}
	}
}
