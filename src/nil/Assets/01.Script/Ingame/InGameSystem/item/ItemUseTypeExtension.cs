using BlackSurvival.Model;

/// <summary>
/// 아이템 팝업 버튼의 글.
/// </summary>
public static class ItemUseTypeExtension
{
    public static string GetButtonName(this ItemUseType type)
    {
        return LocalizationDB.Dynamic("ItemUseType/" + type);
    }
}
