using System.Collections.Generic;
using BlackSurvival.Model;

/// <summary>
/// 아이템 종류: 장비 칸, 정렬 순서, 내비게이터 분류.
/// </summary>
public static class ItemTypeExtension
{
    private static readonly List<ItemType> _equipOrder = new List<ItemType>
    {
        ItemType.WEAPON, ItemType.HEAD_PROTECTOR, ItemType.CHEST_PROTECTOR, ItemType.ARM_PROTECTOR, ItemType.LEG_PROTECTOR, ItemType.TRINKET
    };

    public static bool IsEquipable(this ItemType type)
    {
        return _equipOrder.Contains(type);
    }

    /// <summary>장비 창의 순서, 장비가 아니면 맨 뒤.</summary>
    public static int EquipmentOrder(this ItemType type)
    {
        int order = _equipOrder.IndexOf(type);
        return order < 0 ? 999 : order;
    }

    /// <summary>아이템 팝업의 사용 버튼을 특수 아이템일 때만 켜는 종류 (재료, 탄).</summary>
    public static bool IsCheckItemPopupButton(this ItemType type)
    {
        return type == ItemType.MATERIAL || type == ItemType.AMMO;
    }

    /// <summary>내비게이터 분류 칸: 무기, 방어구, 음식, 기타.</summary>
    public static int GetNavigatorCategoryIndex(this ItemType type)
    {
        if (type == ItemType.WEAPON || type == ItemType.TRAP)
            return 0;
        if (type.IsEquipable())
            return 1;
        if (type == ItemType.HEALTH_FOOD || type == ItemType.STAMINA_FOOD)
            return 2;
        return 3;
    }

    /// <summary>내비게이터의 체크 박스 이름: Check_{분류}_{번호}.</summary>
    public static string GetNavigatorObejctName(this ItemType type, AcE_WEAPON_TYPE weaponType)
    {
        switch (type.GetNavigatorCategoryIndex())
        {
            case 0: return "Check_Weapon_" + (type == ItemType.TRAP ? 12 : (int)weaponType);
            case 1: return "Check_Armor_" + (int)type;
            case 2: return "Check_Food_" + (int)type;
            default: return "Check_Miscellany_" + (int)type;
        }
    }

    /// <summary>회복 아이템을 못 쓰게 하는 상태 이상들 (스킬 번호), 회복 아이템이 아니면 null.</summary>
    public static List<int> GetRecoveryDebuff(ItemType type, ItemData itemData)
    {
        return type == ItemType.HEALTH_FOOD || type == ItemType.STAMINA_FOOD ? GameDB.skill.FindRecoveryDebuffs() : null;
    }
}
