/*
 * Represents one item instance with its own stats and looks up its static ItemData in GameDB by
 * item code on each access; the display helpers build names and stat text from both.
 */
using UnityEngine;

namespace BlackSurvival.Model
{
    // 필드(인벤토리, 장비, 바닥)에 있는 아이템 하나
    public class FieldItem
    {
        public string fieldItemCode;
        public int item;
        public int quantity;
        public float offence;
        public float defence;
        public float offenceAdd;
        public float defenceAdd;
        public int loadingQuantity;
        public bool weaponAlmostBroken;

        public ItemData ItemData
        {
            get { return GameDB.item.Find(item); }
        }

        public ItemSubType GetItemSubType()
        {
            return ItemData != null ? ItemData.GetItemSubType() : ItemSubType.NONE;
        }

        public string GetFieldCompleteName()
        {
            return ItemData != null ? ItemData.GetItemColorName() : string.Empty;
        }

        // 기본 수치에 추가 수치를 붙인 표시
        public string GetFieldCompletePoint()
        {
            // Stores the lookup once so the property is not called again for each check below.
            ItemData data = ItemData;
            if (data == null)
                return string.Empty;
            bool weapon = data.itemType == ItemType.WEAPON;
            // Weapons show offence and other items show defence, floored: a defence of 12.8 with
            // an add of 3.2 gives 12 and 3, and a value of -3.2 floors to -4.
            int basePoint = Mathf.FloorToInt(weapon ? offence : defence);
            int addPoint = Mathf.FloorToInt(weapon ? offenceAdd : defenceAdd);
            // A trap shows its attack, as the turret's list of traps does
            if (data.itemType == ItemType.TRAP)
                return string.Format("{1} {0}", Mathf.FloorToInt(data.properties[0].value), data.properties[0].optionData.GetPropertyName());
            // Items that are neither weapons nor equipable use the item data's own point text.
            if (!weapon && !data.IsEquipable())
                return data.GetCompletePoint();
            string point = LocalizationDB.StringFormat(weapon ? "공격력 +{0}" : "방어력 +{0}", basePoint);
            // For a weapon with offence 25.6 and offenceAdd 4.2, the text becomes the localized
            // 공격력 +25 followed by ([9CD35B]+4[-]); a negative add shows as -4, and an add of 0
            // leaves the suffix off.
            return addPoint != 0 ? string.Format("{0}([9CD35B]{1:+0;-0}[-])", point, addPoint) : point;
        }

        public object DeepCopy()
        {
            // Shallow copy; every field is a string or a value type, so changes to the copy do not
            // reach the original.
            return MemberwiseClone();
        }
    }
}
