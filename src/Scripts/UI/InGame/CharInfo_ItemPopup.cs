/*
 * Shows a detail popup for one equipped item and handles its buttons. SetupPopup looks up the
 * item's ItemData and fills the labels, icon, skill section and property list, then fades the
 * panel in with TweenAlpha. Each click handler fades the popup out and closes the character info
 * panel. Depending on the button, it may also unequip the item or open the crafting panel for it.
 * A PushedButton flag blocks repeated clicks until the reverse tween finishes and EndPopup clears
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using BlackSurvival.Model;

public class CharInfo_ItemPopup : MonoBehaviour
{
	private TweenAlpha PopupPanel;
	private UITexture ItemIcon;
	private UILabel lbItemName;
	private UILabel lbItemDesc;
	private UILabel lbItemType;
	private GameObject broken_Mark;

    private FieldItem SelectedItem;
    private ItemData itemData = null;

	public GameObject skillButton;
	public UISprite skillIcon;
	public ItempopupSkillTooptip skillTooltip;
	public Item_Properties properties;
	private bool PushedButton;

    private ItemType SelectedItemType;

	private void Awake()
	{
		PopupPanel = transform.GetComponent<TweenAlpha>();
		ItemIcon = AcGameObject.FindComponent<UITexture>(transform, "Tx_ItemIcon");
		lbItemName = AcGameObject.FindComponent<UILabel>(transform, "Label_Name");
		lbItemDesc = AcGameObject.FindComponent<UILabel>(transform, "Label_Desc");
		lbItemType = AcGameObject.FindComponent<UILabel>(transform, "Label_Type");
		broken_Mark = transform.Find("Broken_Mark").gameObject;

        buttons = new List<ArchTweenButton>();

        // With i running from 1 to 3 and the "00" format, this finds Btn_01, Btn_02 and Btn_03,
        // stored at indices 0 to 2.
        for (int i = 1; i < 4; i++)
        {
            buttons.Add(AcGameObject.FindComponent<ArchTweenButton>(transform, string.Format("Btn_{0:00}", i)));
        }
	}

	void OnDisable()
	{
		if (ItemIcon != null)
		{
			ItemIcon.mainTexture = null;
		}
	}

	public void SetupPopup(FieldItem item, ItemType type)
	{
		// The reset runs before the null check, so a null item clears the property list but leaves
		// the other widgets as they were and does not play the popup.
		properties.ResetProperty();

		if (item == null)
		{
			return;
		}

		SelectedItem = item;
		// The display data comes from GameDB by numeric item code rather than from the FieldItem,
		// while the name and broken flag still come from the FieldItem.
		this.itemData = GameDB.item.Find(item.item);
        SelectedItemType = type;

		lbItemName.text = item.GetFieldCompleteName();
		lbItemDesc.text = this.itemData.GetItemDesc();
		lbItemType.text = this.itemData.GetItemTypeName();
		broken_Mark.SetActive(item.weaponAlmostBroken);

		SetItemIcon(this.itemData);

		if (this.itemData.skillData != null)
		{
			SkillData skillData = this.itemData.skillData;

			skillButton.SetActive(true);
			skillIcon.spriteName = skillData.GetIconSprite();
			skillTooltip.UpdateLabel(skillData.GetName(), this.itemData.GetItemSpecialtyCooltime(), skillData.GetDesc(), skillData.GetDescAdd());
		}
		else
		{
			skillButton.SetActive(false);
		}

		properties.UpdateProperty(this.itemData.properties);

		// Bonus values are floored before display: 2.7 shows as 2, 0.9 floors to 0 and is skipped,
		// and -0.5 floors to -1 and is shown.
		if (Mathf.FloorToInt(item.offenceAdd) != 0)
		{
			properties.AddProperty(Mathf.FloorToInt(item.offenceAdd), ItemBaseAbility.ITEM_AP);
		}

		if (Mathf.FloorToInt(item.defenceAdd) != 0)
		{
			properties.AddProperty(Mathf.FloorToInt(item.defenceAdd), ItemBaseAbility.ITEM_DP);
		}

		PopupPanel.PlayForward();
	}

	void SetItemIcon(ItemData itemData)
	{
		if (itemData == null)
		{
			ItemIcon.mainTexture = null;
			return;
		}

		ItemIcon.mainTexture = itemData.GetIconTexture();
    }

	private bool CheckPushedButton()
	{
		return PushedButton;
	}

	public void SetPushButton(bool _Pushed)
	{
		PushedButton = _Pushed;
	}

	public void EndPopup()
	{
		SetPushButton(false);
	}

	public void OnClickClosePopup()
	{
		if (CheckPushedButton())
		{
			return;
		}

		SetPushButton(true);
		// EndPopup clears the pushed flag only when the fade-out finishes, so clicks during the
		// tween are ignored.
		PopupPanel.SetOnFinished(EndPopup);
		PopupPanel.PlayReverse();
        Ingame_Panel<Ingame_CharInfo>.inst.close();
	}

	public void OnClickUnEquipItem()
	{
		if (CheckPushedButton())
		{
			return;
		}

		SetPushButton(true);

		// SelectedItem is read without a null check, so SetupPopup must have run with a non-null
		// item first.
		var itemID = SelectedItem.fieldItemCode;

		// The socket path is used when a live connection exists and the item has a field code.
		// Otherwise the unequip goes to the local player by slot type, which assumes the player is
		// a ScenarioPlayerContext.
		if (Ingame_Socket.Instance != null
				&& !string.IsNullOrEmpty(itemID))
		{
			Ingame_Socket.Instance.UnEquipMyItem(itemID);
		}
		else
			(Ingame.inst.player as ScenarioPlayerContext).UnEquipItem(SelectedItemType);

		PopupPanel.SetOnFinished(EndPopup);
		PopupPanel.PlayReverse();
		Ingame_Panel<Ingame_CharInfo>.inst.close();
	}

	public void OnClickMakeItem()
	{
		if (SelectedItem == null)
		{
			return;
		}

		if (CheckPushedButton())
		{
			return;
		}

		SetPushButton(true);
		PopupPanel.SetOnFinished(EndPopup);
		PopupPanel.PlayReverse();
		Ingame_Panel<Ingame_CharInfo>.inst.close();
		// The crafting panel is configured with this item's data after the character panel closes
		// and before its own popup opens.
		Ingame_Panel<Ingame_MakeItem>.inst.SetupAllMakeInfo(itemData);
		Ingame_Panel<Ingame_MakeItem>.inst.SetActiveMakeOrSearch(false);
		Ingame_Panel<Ingame_MakeItem>.inst.openPopup();
    }

    List<ArchTweenButton> buttons = null;
    public GameObject GetItemButton(int index)
    {
        GameObject gameObject = null;
        // An index at or beyond the three found buttons yields null rather than an element.
        if (index < buttons.Count)
        {
            gameObject = buttons[index].gameObject;
        }

        return gameObject;
    }

    /// <summary>
    /// This stays true while the fade-out tween is running, not just while the popup is fully
    /// shown.
    /// </summary>
    public bool visiblePopup { get { return PopupPanel.value != 0; } }
}
