/*
 * Turns an item stat into display text: a localized name looked up by the ability, and a value
 * floored to a whole number, shown as a percentage when isPercent is set (0.256 becomes "25%").
 */
using BlackSurvival.Model;
using UnityEngine;

// 아이템 능력치 종류의 표시 정보
public class ItemOptionData
{
    public ItemBaseAbility baseAbility;
    public bool isPercent;

    public string GetPropertyName()
    {
        return LocalizationDB.Dynamic(string.Format("ItemOption/{0}", baseAbility));
    }

    public string GetValueText(float value)
    {
        return isPercent ? string.Format("{0}%", Mathf.FloorToInt(value * 100f)) : Mathf.FloorToInt(value).ToString();
    }
}
