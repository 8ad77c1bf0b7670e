/*
 * Maps each equipment slot, keyed by the int value of an ItemType, to one FieldItem, and keeps a
 * separate silencer code. Weapon queries all read the WEAPON slot and fall back to PUNCH or 0 when
 * that slot is empty or its item code is unknown. Silencer checks depend on the equipped weapon
 * type.
 */
using System.Collections.Generic;
using System.Linq;

namespace BlackSurvival.Model
{
    // 실험체가 장착한 장비 (부위별 한 개)
    public class Equipments
    {
        // 키: (int)ItemType
        public Dictionary<int, FieldItem> equips = new Dictionary<int, FieldItem>();
        /// <summary>
        /// Zero means no silencer, as IsAvailableSilencer treats it.
        /// </summary>
        public int silencer;

        public FieldItem GetEquipItem(ItemType itemType)
        {
            FieldItem item;
            return equips.TryGetValue((int)itemType, out item) ? item : null;
        }

        public void AddEquipItem(ItemType itemType, int itemCode)
        {
            ItemData data = GameDB.item.Find(itemCode);
            // Assigning by key replaces whatever sat in that slot, keeping one item per slot; an
            // unknown code gives 0 offence and 0 defence.
            equips[(int)itemType] = new FieldItem
            {
                item = itemCode,
                quantity = 1,
                offence = data != null ? data.baseOffence : 0f,
                defence = data != null ? data.defence : 0f,
            };
        }

        /// <summary>
        /// Takes the raw int key; removing an empty slot does nothing.
        /// </summary>
        public void RemoveEquipItem(int itemType)
        {
            equips.Remove(itemType);
        }

        public List<FieldItem> GetAllItems()
        {
            // Null slot values are skipped, so the list can be shorter than the slot count.
            return equips.Values.Where(x => x != null).ToList();
        }

        public bool HaveItem(int itemCode)
        {
            return equips.Values.Any(x => x != null && x.item == itemCode);
        }

        public bool IsEquip(int itemCode)
        {
            // Same check as HaveItem across every slot, not only the weapon slot.
            return HaveItem(itemCode);
        }

        // 총에만 소음기를 달 수 있다
        public bool IsUsableSilencer()
        {
            return GetEquipedWeaponType() == AcE_WEAPON_TYPE.GUN;
        }

        public bool IsAvailableSilencer()
        {
            // Needs both an equipped gun and a nonzero silencer code; switching away from a gun
            // hides the silencer without clearing its code.
            return IsUsableSilencer() && silencer != 0;
        }

        // 소음기를 단다. 이미 같은 소음기가 달려 있으면 true
        public bool UseSilencer(int silencerCode)
        {
            // True means nothing changed: with silencer 0, UseSilencer(3) stores 3 and returns
            // false, and a second call returns true.
            if (silencer == silencerCode)
                return true;
            silencer = silencerCode;
            return false;
        }

        public AcE_WEAPON_TYPE GetEquipedWeaponType()
        {
            FieldItem weapon = GetEquipItem(ItemType.WEAPON);
            // An empty weapon slot or an item code missing from GameDB counts as PUNCH.
            return weapon != null && weapon.ItemData != null ? weapon.ItemData.weaponType : AcE_WEAPON_TYPE.PUNCH;
        }

        public bool IsWeaponAlmostBroken()
        {
            FieldItem weapon = GetEquipItem(ItemType.WEAPON);
            return weapon != null && weapon.weaponAlmostBroken;
        }

        // 무기에 장전된 탄/화살 수
        public int GetProjectileQuantity()
        {
            FieldItem weapon = GetEquipItem(ItemType.WEAPON);
            // Reads the loaded count from the field item itself, while LoadableProjectileQuantity
            // reads capacity from static item data.
            return weapon != null ? weapon.loadingQuantity : 0;
        }

        // 무기에 장전할 수 있는 최대 수
        public int LoadableProjectileQuantity()
        {
            FieldItem weapon = GetEquipItem(ItemType.WEAPON);
            // No weapon, or no item data for it, gives a capacity of 0.
            return weapon != null && weapon.ItemData != null ? weapon.ItemData.loadingCapacity : 0;
        }
    }
}
