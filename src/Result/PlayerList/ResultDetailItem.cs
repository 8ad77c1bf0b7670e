/*
 * Holds the two widgets for showing equipped items on the result screen. Result_Tooltip fades in
 * an item's coloured name and one stat line. ResultDetailItem is a single equipment slot that
 * keeps the icon, item data, bonus and ArchTooltip text. Init must run before Set or Clear,
 * because it caches the icon and the tooltip. GetItemCode reports 0 for an empty slot, which
 * PlayerListItem uses to skip reloading unchanged slots.
 */
using UnityEngine;

using BlackSurvival.Model;

public class Result_Tooltip : MonoBehaviour
{
	public UILabel itemName;
	public UILabel itemDesc;
	public TweenAlpha tween;

	public void Show(ItemData data, int addPoint)
	{
		// Restarts the fade from the beginning on each Show.
		this.tween.ResetToBeginning();
		this.tween.PlayForward();

		this.itemName.text = data.GetItemColorName();
		this.itemDesc.text = this.SetDesc(data, addPoint);

		if (this.gameObject.activeSelf == false)
		{
			this.gameObject.SetActive(true);
		}
	}

	private string SetDesc(ItemData itemData, int addPoint)
	{
		string colorTag;
		string point;

		// Uses NGUI colour tags: with an active point of 12 and a bonus of 3 the result is
		// "12([54CA58]+3[-])", and with a bonus of -2 it is "12([F22613]-2[-])". The minus sign
		// comes from the number itself.
		if (addPoint > 0)
		{
			colorTag = "54CA58";
			point = string.Format("{0}([{1}]+{2}[-])", itemData.GetActivePoint(), colorTag, addPoint);
		}
		else if (addPoint < 0)
		{
			colorTag = "F22613";
			point = string.Format("{0}([{1}]{2}[-])", itemData.GetActivePoint(), colorTag, addPoint);
		}
		else
		{
			point = string.Format("{0}", itemData.GetActivePoint());
		}

		switch (itemData.itemType)
		{
		// Weapons use the offence format; armour pieces, trinkets and ammo share the defence
		// format; any other type yields "???".
		case ItemType.WEAPON:
			return LocalizationDB.StringFormat("공격력 +{0}", point);

		case ItemType.ARM_PROTECTOR:
		case ItemType.CHEST_PROTECTOR:
		case ItemType.HEAD_PROTECTOR:
		case ItemType.LEG_PROTECTOR:
		case ItemType.TRINKET:
		case ItemType.AMMO:
			return LocalizationDB.StringFormat("방어력 +{0}", point);

		default:
			return "???";
		}
	}
}

public class ResultDetailItem : MonoBehaviour
{
	private UITexture icon;
	private ItemData data;
	private int addPoint;
	private ArchTooltip tooltip;

	public void Init()
	{
		tooltip = GetComponent<ArchTooltip>();

		icon = AcGameObject.FindComponent<UITexture>(transform, "Tx_Icon");
		data = null;
		addPoint = 0;
	}

	public void Set(FieldItem item)
	{
		data = item != null ? item.ItemData : null;
		if (item == null || data == null)
		{
			Clear();
			return;
		}

		icon.mainTexture = data.GetIconTexture();

		if (data.itemType == ItemType.WEAPON)
		{
			// The bonus is truncated to an int, taken from offenceAdd for weapons and from
			// defenceAdd for everything else.
			addPoint = (int)item.offenceAdd;
		}
		else
		{
			addPoint = (int)item.defenceAdd;
		}

		tooltip.Text = string.Format("{0}\n{1}", data.GetItemColorName(), data.StatDescBrief(addPoint));
	}

	public void Set(ItemData data)
	{
		if (data == null)
		{
			Clear();
			return;
		}

		this.data = data;
		this.icon.mainTexture = data.GetIconTexture();
		// Uses the addPoint already stored, which Init sets to 0 and Set(FieldItem) updates.
		tooltip.Text = string.Format("{0}\n{1}", data.GetItemColorName(), data.StatDescBrief(addPoint));
	}

	public int GetItemCode()
	{
		if (this.data == null) return 0;
		return this.data.code;
	}

	public void Clear()
	{
		this.data = null;

		if (this.icon.mainTexture != null)
		{
			this.icon.mainTexture = null;
		}
		this.tooltip.Text = string.Empty;
	}
}
