using BlackSurvival.Model;

/// <summary>
/// 야생 동물 출현 알림.
/// </summary>
public static class MonsterExtension
{
    public static string GetMonsterGenActionLog(this Monster monster)
    {
        return LocalizationDB.StringFormat("{0}(이)가 나타났습니다!", LocalizationDB.Dynamic(string.Format("Monster/{0}/Name", (int)monster)));
    }
}
