/*
 * Shows one found field item in the farming window, with its icon, name, description, type, a
 * point value and up to two option tags. SetItemInfo first clears both tag slots and the focus
 * state. It then either shows the empty sprite or fills the frame through SetItemBasic.
 * SetItemBasic adds tags in a fixed order: navigator material, equip check, food check, then HAVE.
 * AddOption fills only the first free slot of two, so tags added after both slots are taken are
 * dropped.
 */
using BlackSurvival.Model;
using UnityEngine;

public class FindedItemFrame : MonoBehaviour
{
    public UISprite ParentSpr;

    public ItemPopup_Option[] optionObjects;

    public UITexture ItemIcon;
    public UILabel ItemName;
    public UILabel ItemDesc;

    public UILabel GetItemType;
    public UILabel GetItemPoint;
    
    public GameObject BtnGetItem;
    public GameObject infoObject;
    public GameObject sprEmpty;

    /// <summary>
    /// Marks whether each of the two option slots is taken. It is written only by the callback that
    /// SetTag passes to the matching option object, and AddOption reads it to find a free slot.
    /// </summary>
    private bool[] tags = new bool[2];

    public bool IsActiveItem()
    {
        // The frame counts as holding an item exactly when the empty sprite is hidden.
        return !sprEmpty.activeSelf;
    }

    public void SetActiveEmpty(bool enabled)
    {
        sprEmpty.SetActive(enabled);
        infoObject.SetActive(!enabled);
    }

    public void SetFocus(bool _Flag)
    {
        // Focus is applied only while the icon is enabled; otherwise even a true flag gives the
        // unfocused depth, scale and button state.
        if (_Flag && ItemIcon.enabled)
        {
            ParentSpr.depth = 5;
            transform.localScale = GlobalConfig.InitFocusScale;

            BtnGetItem.SetActive(true);
            ItemDesc.enabled = false;
        }
        else
        {
            ParentSpr.depth = 4;
            transform.localScale = GlobalConfig.InitScale;

            BtnGetItem.SetActive(false);
            ItemDesc.enabled = true;
        }
    }

    public bool IsFocused()
    {
        // Focus is read back from the get button's active state, which SetFocus sets.
        return BtnGetItem.activeSelf;
    }

    /// <summary>
    /// 파밍창 오픈 시
    /// </summary>
    /// <param name="_ItemInfo"></param>
    public void SetItemInfo(FieldItem _ItemInfo = null)
    {
        // Clearing both slots first stops tags from the previous item from carrying over, so
        // AddOption starts again at slot 0.
        RefreshOption();
        SetFocus(false);

        if (_ItemInfo == null)
        {
            SetActiveEmpty(true);

            SetItemIcon(null);
            ItemDesc.text = "";

            return;
        }

        SetActiveEmpty(false);

        SetItemBasic(_ItemInfo);
    }

    private void SetItemIcon(ItemData itemData)
    {
        if (itemData != null)
        {
            ItemIcon.mainTexture = itemData.GetIconTexture();
        }
        else
        {
            ItemIcon.mainTexture = null;
        }
    }

    private void RefreshOption()
    {
        SetTag(0, ItemOption.NONE);
        SetTag(1, ItemOption.NONE);
    }

    private void AddOption(ItemOption option)
    {
        // Takes slot 0 first, then slot 1; if both are taken, the option is ignored.
        if (!tags[0])
        {
            SetTag(0, option);
            return;
        }

        if (!tags[1])
        {
            SetTag(1, option);
        }
    }

    private void SetTag(int index, ItemOption option)
    {
        // Indexes past the configured option objects are skipped, leaving that tags entry
        // unchanged.
        if (index >= optionObjects.Length)
        {
            return;
        }

        optionObjects[index].SetTag(option, (bool flag) => tags[index] = flag);
    }

    private void TagEquipable(FieldItem fieldItem)
    {
        if (!fieldItem.ItemData.IsEquipable())
        {
            return;
        }

        // At most one of LOW_VETERAN_GRADE, BROKEN or RECOMMAND is added, checked in that order.
        if (!IsVeteranGrade(fieldItem.ItemData))
        {
            AddOption(ItemOption.LOW_VETERAN_GRADE);
            return;
        }

        if (fieldItem.ItemData.itemType == ItemType.WEAPON && fieldItem.weaponAlmostBroken)
        {
            AddOption(ItemOption.BROKEN);
            return;
        }

        FieldItem equipedItem = Ingame.inst.player.GetEquipedFieldItem(fieldItem.ItemData.itemType);
        // Recommends the item when nothing of that item type is equipped, or when its valueScore
        // beats the equipped one.
        if (equipedItem == null || fieldItem.ItemData.valueScore > equipedItem.ItemData.valueScore)
        {
            AddOption(ItemOption.RECOMMAND);
        }
    }

    private void TagConsumable(FieldItem fieldItem)
    {
        if (!fieldItem.ItemData.IsFoodItem())
        {
            return;
        }

        // Compares only with inventory items of the same item type but a different code.
        var otherFoodItems = Ingame.inst.player.inventory.GetAllItems().FindAll(t => t.ItemData.itemType == fieldItem.ItemData.itemType && t.ItemData.code != fieldItem.ItemData.code);
        float max = 0;
        foreach (var item in otherFoodItems)
        {
            // Scales the score by how much of a bundle is held, e.g. valueScore 10, quantity 2,
            // bundle size 4 gives 5.
            float val = item.ItemData.valueScore * item.quantity / item.ItemData.initialBundleQty;
            max = Mathf.Max(max, val);
        }

        // The found item's unscaled score is checked against the highest scaled score; with no
        // other such food, max stays 0, so any positive score recommends.
        if (fieldItem.ItemData.valueScore > max)
        {
            AddOption(ItemOption.RECOMMAND);
        }
    }

    private void TagNavigatorMaterial(FieldItem fieldItem)
    {
        if (MonoBehaviourInstance<Ingame_TreeNavigator>.inst != null && MonoBehaviourInstance<Ingame_TreeNavigator>.inst.IsMaterial(fieldItem.ItemData.code))
        {
            AddOption(ItemOption.NAVI_MATERIAL);
        }
    }

    public void SetItemBasic(FieldItem fieldItem)
    {
        ItemName.text = fieldItem.GetFieldCompleteName();
        ItemDesc.text = fieldItem.ItemData.GetItemDesc();

        GetItemType.text = fieldItem.ItemData.GetItemTypeName();
        GetItemPoint.text = string.Empty;

        // Only the first property is shown: zero leaves the label blank, and any other value is
        // floored, so 12.7 shows "12".
        if (fieldItem.ItemData.properties != null && fieldItem.ItemData.properties.Count > 0)
        {
            if(fieldItem.ItemData.properties[0].value == 0)
            {
                GetItemPoint.text = string.Empty;
            }
            else 
            {
                GetItemPoint.text = string.Format("{0}", Mathf.FloorToInt(fieldItem.ItemData.properties[0].value));
            }
        }

        SetItemIcon(fieldItem.ItemData);
        TagNavigatorMaterial(fieldItem);
        TagEquipable(fieldItem);
        TagConsumable(fieldItem);

        // HAVE is checked last, so it appears only if a slot is still free.
        if (Ingame_Panel<Ingame_Basic>.inst.HaveItemAll(fieldItem.ItemData.code))
        {
            AddOption(ItemOption.HAVE);
        }
    }

    /// <summary>
    /// 진정한 권위를 발동시키는 무기 인가?
    /// </summary>
    /// <param name="selectItemDate"></param>
    /// <returns></returns>
    public bool IsVeteranGrade(ItemData selectItemDate)
    {
        if (selectItemDate.itemType != ItemType.WEAPON)
        {
            return true;
        }

        // The familiarity for the weapon type is cast to a grade; only grade F fails, and
        // non-weapons always pass.
        VeteranGradedValue grade = (VeteranGradedValue)(int)Ingame.inst.player.GetFamiliarity(selectItemDate.weaponType);

        if (grade == VeteranGradedValue.F)
        {
            return false;
        }

        return true;
    }
}
