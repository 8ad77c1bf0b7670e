/*
 * Gives each item option a localized label keyed "ItemOption/" plus the enum name, and a tint.
 * BROKEN and LOW_VETERAN_GRADE are reddish, RECOMMAND and NAVI_MATERIAL are gold, and everything
 * else is white.
 */
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 아이템 팝업의 표시(보유, 추천, 파괴 ...).
/// </summary>
public static class ItemOptionExtension
{
    public static string GetDesc(this ItemOption option)
    {
        return LocalizationDB.Dynamic("ItemOption/" + option);
    }

    public static Color GetColor(this ItemOption option)
    {
        switch (option)
        {
            case ItemOption.BROKEN:
            case ItemOption.LOW_VETERAN_GRADE: return new Color(1f, 0.3f, 0.3f, 1f);
            case ItemOption.RECOMMAND:
            case ItemOption.NAVI_MATERIAL: return new Color(1f, 0.8f, 0.2f, 1f);
            default: return Color.white;
        }
    }
}
