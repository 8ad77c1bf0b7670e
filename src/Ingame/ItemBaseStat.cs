/*
 * One stat line of an item, holding an ability, its value and option data. The option data
 * supplies the display name and value text.
 */
using BlackSurvival.Model;

// 아이템 능력치 한 줄 (능력 종류와 수치)
public class ItemBaseStat
{
    public ItemBaseAbility baseAbility;
    public float value;
    public ItemOptionData optionData;

    public ItemBaseStat()
    {
    }

    public ItemBaseStat(ItemBaseAbility baseAbility, float value)
    {
        this.baseAbility = baseAbility;
        this.value = value;
        // Only this constructor creates optionData. With the parameterless one, optionData must be
        // set before GetItemOptionLable is called.
        optionData = new ItemOptionData { baseAbility = baseAbility };
    }

    public (string, string) GetItemOptionLable()
    {
        return (optionData.GetPropertyName(), optionData.GetValueText(value));
    }
}
