/*
 * Fills a fixed list of property rows from a list of item stats, pairing them by index and
 * disabling rows that have no stat or whose stat lacks option data. The list passed to
 * UpdateProperty is kept so AddProperty can find the row for a base stat and append a change to
 * it. AddProperty therefore works only after UpdateProperty has filled the rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item_Properties : MonoBehaviour
{
    public List<Item_PropertyItem> items;
    
    List<ItemBaseStat> properties;
    
    void Awake()
    {
        properties = new List<ItemBaseStat>();
    }

    public void ResetProperty()
    {
        foreach (Item_PropertyItem propertyItem in items)
        {
            propertyItem.UpdateLabel(string.Empty, string.Empty);
        }
    }

    public void UpdateProperty(List<ItemBaseStat> properties)
    {
        // Keeps the caller's list, whose indexes match the rows filled below.
        this.properties = properties;

        for (int i = 0; i < items.Count; i++)
        {
            // Rows past the end of the stat list are disabled, so an empty list hides every row.
            if (i < properties.Count)
            {
                if(properties[i].optionData == null)
                {
                    AcLogger.LogError("ItemOptionData is NULL!");
                    items[i].Disable();
                    continue;
                }
                var propName = properties[i].GetItemOptionLable();
                items[i].UpdateLabel(propName.Item1, propName.Item2);
            }
            else
            {
                items[i].Disable();
            }
        }
    }

    /// <summary>
    /// 특정 속성 정보 업데이트 (기본 스텟 변경에만 적용)
    /// </summary>
    public void AddProperty(int point, ItemBaseAbility baseAbility)
    {
        // A zero change is ignored, so the row keeps its plain value.
        if (point == 0) return;
        if (baseAbility != ItemBaseAbility.ITEM_AP && baseAbility != ItemBaseAbility.ITEM_DP) return;
        if (!properties.Exists(data => data.baseAbility == baseAbility)) return;
        // The stat's index in the kept list is reused as the row index, matching the pairing done
        // in UpdateProperty.
        var index = properties.FindIndex(data => data.baseAbility == baseAbility);
        
        if(baseAbility == ItemBaseAbility.ITEM_AP_GROWING_BY_CHR_LV)
        {
            items[index].AddLogic(point, "{0}[FFFFFF] (Level * {1})[-]");
        }
        else
        {
            items[index].AddPoint(point);
        }
    }
}
