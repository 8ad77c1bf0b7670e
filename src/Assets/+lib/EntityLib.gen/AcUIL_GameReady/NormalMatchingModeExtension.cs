/*
 * Builds display text for normal matching modes from localization keys formed from the enum
 * member's name, and applies the five-star entry limit that only Normal5 has.
 */
using BlackSurvival.Model;

/// <summary>
/// 일반 매칭 난이도: 솔로, 그리고 5성 이상 실험체만 들어가는 Normal5.
/// </summary>
public static class NormalMatchingModeExtension
{
    private const int LIMITED_STAR = 5;

    public static string GetName(this NormalMatchingMode mode)
    {
        // The key uses the member's name, such as "NormalMatchingMode/Normal5". The description
        // and league keys add a suffix to it.
        return LocalizationDB.Dynamic("NormalMatchingMode/" + mode);
    }

    public static string GetModeDesc(this NormalMatchingMode mode)
    {
        return LocalizationDB.Dynamic("NormalMatchingMode/" + mode + "/Desc");
    }

    public static string GetLeagueDesc(this NormalMatchingMode mode)
    {
        return LocalizationDB.Dynamic("NormalMatchingMode/" + mode + "/League");
    }

    public static string GetLimitedStar(this NormalMatchingMode mode)
    {
        // Normal5 gives "★5"; every other mode gives an empty string.
        return mode == NormalMatchingMode.Normal5 ? "★" + LIMITED_STAR : string.Empty;
    }

    public static string GetLimitedDesc(this NormalMatchingMode mode)
    {
        return mode == NormalMatchingMode.Normal5 ? LocalizationDB.StringFormat("{0}성 이상 실험체만 참가할 수 있습니다.", LIMITED_STAR) : string.Empty;
    }

    /// <summary>그 등급의 실험체로 들어갈 수 없으면 그 이유, 들어갈 수 있으면 null.</summary>
    public static string IsSublatedToEnter(this NormalMatchingMode mode, int characterGrade)
    {
        // Grade 4 in Normal5 returns the limit text. Grade 5 or above, or any grade in another
        // mode, returns null.
        return mode == NormalMatchingMode.Normal5 && characterGrade < LIMITED_STAR ? mode.GetLimitedDesc() : null;
    }
}
