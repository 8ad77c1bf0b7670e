/// <summary>
/// 경로로 나뉜 게임 텍스트: LocalizationDB 의 "{분류}/{항목}/{키}" 키.
/// </summary>
public static class LocalizationControl
{
    public static string GetTextData(eTextPath_01 category, eTextPath_02 part, string key)
    {
        return LocalizationDB.Dynamic(string.Format("{0}/{1}/{2}", category, part, key));
    }
}
