/// <summary>
/// 보상 줄의 부스터 아이콘.
/// </summary>
public static class BoosterIconTypeExtension
{
    public static string GetIconName(this BoosterIconType type)
    {
        return "BoosterIcon_" + type;
    }
}
