using System;
using BlackSurvival.Model;

/// <summary>
/// 특수 아이템 (AcE_Item 의 값이 아이템 코드): 아이템 팝업의 사용 버튼.
/// </summary>
public static class AcE_ItemExtension
{
    public static bool IsSpecialItem(this AcE_Item item)
    {
        return item != AcE_Item.NONE && Enum.IsDefined(typeof(AcE_Item), item);
    }

    /// <summary>물가(낚시할 수 있는 지역)에서만 쓰는 아이템: 특수 아이템 중에는 없다.</summary>
    public static bool IsUsableWaterSide(this AcE_Item item)
    {
        return false;
    }
}
