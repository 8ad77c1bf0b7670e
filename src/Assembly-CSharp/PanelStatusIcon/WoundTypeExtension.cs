/*
 * Gives each wound location a status code, which serves as the text key for its localized name and
 * description and as the suffix of its icon sprite name.
 */
using BlackSurvival.Model;

/// <summary>
/// 부상 부위: 상태 이상 번호(Concept/Status_Name/{번호}) 로 이름, 설명, 아이콘.
/// </summary>
public static class WoundTypeExtension
{
    private static int GetStatusCode(this WoundType woundType)
    {
        switch (woundType)
        {
            case WoundType.HEAD: return 300030;
            case WoundType.CHEST: return 300040;
            case WoundType.ARM: return 300050;
            case WoundType.LEG: return 300060;
            // Any other wound value gives code 0, so the text lookups use the key "0" and the
            // sprite name becomes "StatusIcon_0".
            default: return 0;
        }
    }

    public static string GetName(this WoundType woundType)
    {
        return LocalizationControl.GetTextData(eTextPath_01.Concept, eTextPath_02.Status_Name, woundType.GetStatusCode().ToString());
    }

    public static string GetDesc(this WoundType woundType)
    {
        return LocalizationControl.GetTextData(eTextPath_01.Concept, eTextPath_02.Status_Desc, woundType.GetStatusCode().ToString());
    }

    public static string GetIconSprite(this WoundType woundType)
    {
        return "StatusIcon_" + woundType.GetStatusCode();
    }
}
