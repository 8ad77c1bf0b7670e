/*
 * One item table row. Text comes from "Item/..." keys in LocalizationDB, and the grade decides the
 * NGUI color codes used to wrap names. Stat text picks one number by priority: the first property,
 * then attack for weapons, then defence for equipment, then active points. Crafting helpers
 * resolve materials per map through GameDB.item, and a recipe only counts when material1 is
 * nonzero and the item belongs to that map or to ALL. GetTotalMaterials walks the whole material
 * tree recursively.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

// 아이템 테이블의 한 줄 (GameDB.item)
public class ItemData
{
    public int code;
    public ItemType itemType;
    public ItemSubType itemSubType;
    public AcE_WEAPON_TYPE weaponType;
    public ItemGrade itemGrade;
    public MapType mapType;
    public int material1;
    public int material2;
    public List<int> childItemList;
    public int initialBundleQty = 1;
    public int randomQuantity;
    public int stackable;
    public int loadingCapacity;
    public LoadableType loadableType;
    public float baseOffence;
    public float defence;
    public float activePoint;
    public float staminaContribution;
    public float valueScore;
    public int makeMasteryPoint;
    public int skillId;
    public List<ItemBaseStat> properties;

    public SkillData skillData
    {
        // A skillId of 0 means no skill, with no lookup. Any other value is looked up again on
        // every access.
        get { return skillId != 0 ? GameDB.skill.Find(skillId) : null; }
    }

    public Texture2D GetIconTexture()
    {
        return GameDB.item.GetIconTexture(code);
    }

    public string GetItemName()
    {
        return LocalizationDB.Dynamic(string.Format("Item/Name/{0}", code));
    }

    public string GetDicItemName()
    {
        return GetItemName();
    }

    public string GetItemDesc()
    {
        return LocalizationDB.Dynamic(string.Format("Item/Desc/{0}", code));
    }

    // 등급 색 (NGUI 색 코드). bright 가 아니면 어두운 배경용
    public string GetGradeColor(bool bright = true)
    {
        // Grades without a case, such as common, use white on bright backgrounds and grey on dark
        // ones.
        switch (itemGrade)
        {
            case ItemGrade.UNCOMMON:
                return bright ? "9CD35B" : "3E7A1E";
            case ItemGrade.RARE:
                return bright ? "4FA5FF" : "1F5FB3";
            case ItemGrade.EPIC:
                return bright ? "C77DFF" : "7A2FB3";
            case ItemGrade.HERO:
                return bright ? "FFB43F" : "B36F00";
            case ItemGrade.LEGEND:
                return bright ? "FF5A5A" : "B31E1E";
            default:
                return bright ? "FFFFFF" : "505050";
        }
    }

    public string GetDicItemColorName()
    {
        // Wraps the name in NGUI color tags: a rare item shows as "[4FA5FF]name[-]".
        return string.Format("[{0}]{1}[-]", GetGradeColor(), GetDicItemName());
    }

    public Color GetEquipColor()
    {
        // Appends "FF" as alpha before parsing, so "4FA5FF" becomes 0x4FA5FFFF. The bright palette
        // is always used.
        return NGUIMath.HexToColor(uint.Parse(GetGradeColor() + "FF", System.Globalization.NumberStyles.HexNumber));
    }

    public string GetItemColorName()
    {
        return string.Format("[{0}]{1}[-]", GetGradeColor(), GetItemName());
    }

    public string GetItemTypeName()
    {
        // Weapons show their weapon type name, and all other types use an "ItemType/{type}" key.
        return itemType == ItemType.WEAPON ? GetWeaponTypeName() : LocalizationDB.Dynamic(string.Format("ItemType/{0}", itemType));
    }

    public string GetWeaponTypeName()
    {
        return weaponType.GetName();
    }

    public string GetItemConditionDesc()
    {
        return LocalizationDB.Dynamic(string.Format("Item/Condition/{0}", code));
    }

    public ItemSubType GetItemSubType()
    {
        return itemSubType;
    }

    public float GetActivePoint()
    {
        // The first property's value wins whatever its ability, ahead of every typed field.
        if (properties != null && properties.Count > 0)
            return properties[0].value;
        if (itemType == ItemType.WEAPON)
            return baseOffence;
        return IsEquipable() ? defence : activePoint;
    }

    public string GetCompletePoint()
    {
        float point = GetActivePoint();
        // Zero means there is nothing to show.
        if (point == 0f)
            return string.Empty;
        // The Korean source text serves as the key, so missing translations still show it.
        if (itemType == ItemType.WEAPON)
            return LocalizationDB.StringFormat("공격력 +{0}", point);
        if (IsEquipable())
            return LocalizationDB.StringFormat("방어력 +{0}", point);
        // Items that are neither equipment nor food get no text, even when their point is nonzero.
        return IsFoodItem() ? LocalizationDB.StringFormat("회복량 +{0}", point) : string.Empty;
    }

    public string StatDesc(int addPoint)
    {
        // The full stat line and the brief line are joined by a newline.
        return string.Format("{0}\n{1}", GetCompletePoint(), StatDescBrief(addPoint));
    }

    public string StatDescBrief(int addPoint)
    {
        string key = itemType == ItemType.WEAPON ? "공격력 +{0}" : "방어력 +{0}";
        // The point is floored before the bonus is added: 12.7 with addPoint 3 shows 15. All
        // non-weapons use the defence text.
        return LocalizationDB.StringFormat(key, Mathf.FloorToInt(GetActivePoint()) + addPoint);
    }

    public bool IsEquipable()
    {
        // Exactly six item types count as equipment: the weapon, four protector slots and the
        // trinket.
        switch (itemType)
        {
            case ItemType.WEAPON:
            case ItemType.HEAD_PROTECTOR:
            case ItemType.CHEST_PROTECTOR:
            case ItemType.ARM_PROTECTOR:
            case ItemType.LEG_PROTECTOR:
            case ItemType.TRINKET:
                return true;
        }
        return false;
    }

    public bool IsFoodItem()
    {
        return itemType == ItemType.HEALTH_FOOD || itemType == ItemType.STAMINA_FOOD;
    }

    public TopItemType GetTopCategory()
    {
        switch (itemType)
        {
            case ItemType.WEAPON:
                return TopItemType.WEAPON;
            case ItemType.HEAD_PROTECTOR:
            case ItemType.CHEST_PROTECTOR:
            case ItemType.ARM_PROTECTOR:
            case ItemType.LEG_PROTECTOR:
            case ItemType.TRINKET:
                return TopItemType.PROTECTOR;
            case ItemType.HEALTH_FOOD:
                return TopItemType.HEALTH_FOOD;
            case ItemType.STAMINA_FOOD:
                return TopItemType.STAMINA_FOOD;
            case ItemType.TRAP:
                return TopItemType.TRAP;
            default:
                // Other types count as recipes when they have a material on their own map, and as
                // misc otherwise.
                return IsExsitMaterial(mapType) ? TopItemType.RECIPE : TopItemType.MISC;
        }
    }

    public ItemBaseStat GetItemOption(ItemBaseAbility baseAbility)
    {
        return properties == null ? null : properties.Find(x => x.baseAbility == baseAbility);
    }

    // 같은 맵의 같은 종류 아이템들
    public List<ItemData> GetFindItemsByTypes()
    {
        // Uses this item's own map, type and weapon type, so the result includes this item and
        // rows marked ALL.
        return GameDB.item.FindItemsByTypes(mapType, itemType, weaponType);
    }

    public bool IsStackableItem()
    {
        // Either field above 1 makes the item stackable.
        return stackable > 1 || initialBundleQty > 1;
    }

    public bool IsProjectileWeapon()
    {
        return weaponType == AcE_WEAPON_TYPE.GUN || weaponType == AcE_WEAPON_TYPE.BOW || weaponType == AcE_WEAPON_TYPE.THROW;
    }

    public bool IsLoadableItem()
    {
        return loadingCapacity > 0;
    }

    public bool IsMagazineItem()
    {
        // Equipment never counts as a magazine, even with a BULLET loadable type.
        return !IsEquipable() && loadableType == LoadableType.BULLET;
    }

    public bool IsQuiverItem()
    {
        return !IsEquipable() && loadableType == LoadableType.ARROW;
    }

    public string GetItemSkillName()
    {
        return skillData != null ? skillData.GetName() : string.Empty;
    }

    public string GetItemSkillIcon()
    {
        return skillData != null ? skillData.GetIconSprite() : string.Empty;
    }

    public string GetItemSkillDescAdd()
    {
        return skillData != null ? skillData.GetDescAdd() : string.Empty;
    }

    public string GetItemSpecialtyDesc()
    {
        return skillData != null ? skillData.GetDesc() : string.Empty;
    }

    public string GetItemSpecialtyCooltime()
    {
        // A missing skill or a cooldown of zero or less gives no text.
        if (skillData == null || skillData.coolTime <= 0)
            return string.Empty;
        return LocalizationDB.StringFormat("(쿨타임 {0}초)", skillData.coolTime);
    }

    public int GetItemMakeMasteryPoint()
    {
        return makeMasteryPoint;
    }

    public bool IsExsitMaterial(MapType map)
    {
        // Only material1 is checked, so a row with material2 but no material1 counts as having no
        // recipe.
        return material1 != 0 && (mapType == MapType.ALL || mapType == map);
    }

    public int GetMaterial1(MapType map)
    {
        // Returns 0 when there is no recipe on this map.
        return IsExsitMaterial(map) ? material1 : 0;
    }

    public int GetMaterial2(MapType map)
    {
        return IsExsitMaterial(map) ? material2 : 0;
    }

    public ItemData GetMaterialData1(MapType map)
    {
        // A material code of 0 finds nothing unless some row has code 0, in which case that row is
        // returned.
        return GameDB.item.Find(GetMaterial1(map));
    }

    public ItemData GetMaterialData2(MapType map)
    {
        return GameDB.item.Find(GetMaterial2(map));
    }

    // 이 아이템을 재료로 만들 수 있는 상위 아이템들
    public List<ItemData> GetSynthesizableItems()
    {
        return FindSynthesizableItems(mapType);
    }

    public bool IsHighRankItem(MapType map)
    {
        return IsExsitMaterial(map);
    }

    private List<ItemData> FindSynthesizableItems(MapType map)
    {
        // Searches rows on this map or ALL for any row whose first or second material is this
        // item's code, checking each candidate against the same map.
        return GameDB.item.FindItemsByTypes(map, ItemType.NONE, AcE_WEAPON_TYPE.NONE).FindAll(x => x.GetMaterial1(map) == code || x.GetMaterial2(map) == code);
    }

    // 재료 트리 전체 (treeGrade: 이 아이템의 트리 깊이)
    public List<NavigatorMaterialData> GetTotalMaterials(int treeGrade, MapType map)
    {
        List<NavigatorMaterialData> list = new List<NavigatorMaterialData>();
        // Index 0 is the left material, and a null slot is skipped.
        ItemData[] materials = { GetMaterialData1(map), GetMaterialData2(map) };
        for (int i = 0; i < materials.Length; i++)
        {
            if (materials[i] == null)
                continue;
            // The child sits one level deeper than treeGrade.
            list.Add(new NavigatorMaterialData { isLeft = i == 0, item = materials[i], targetItem = this, TreeGrade = treeGrade + 1 });
            // The order is depth-first: for A made of B and C, with B made of D and E, the list is
            // B(1), D(2), E(2), C(1).
            list.AddRange(materials[i].GetTotalMaterials(treeGrade + 1, map));
        }
        return list;
    }
}
