using BlackSurvival.Model;

/// <summary>
/// 리그: 초식(생쥐, 토끼, 초식동물) 리그 다음이 육식(여우, 늑대, 사자, 곰, 용) 리그.
/// </summary>
public static class LeagueExtension
{
    public static bool IsHerbivoreLeague(this League league)
    {
        return league <= League.League_24;
    }

    public static string GetIconName(this League league)
    {
        return "LeagueIcon_" + league;
    }

    public static string GetLevelMarkSpriteName(this League league)
    {
        return GameDB.league.GetLevelMarkSprite(league);
    }

    public static string GetLocalizationName(this League league)
    {
        return LocalizationDB.Dynamic("League/Name/" + league);
    }

    public static int RewardGoldPercent(this League league)
    {
        LeagueData data = GameDB.league.Find(league);
        return data == null ? 0 : data.GetWinGoldPercent();
    }

    /// <summary>바로 위 리그 (점수로 오르는 다음 리그).</summary>
    public static League NextLeague(this League league)
    {
        return GameDB.league.FindNext(league);
    }

    /// <summary>승급하면 가는 리그.</summary>
    public static League NextPromotionLeague(this League league)
    {
        return league.NextLeague();
    }

    /// <summary>리그에서 고를 수 있는 일반 매칭 난이도: 초식 리그는 솔로만.</summary>
    public static NormalMatchingMode[] GetDifficulty(this League league)
    {
        return league.IsHerbivoreLeague() ? new[] { NormalMatchingMode.SOLO } : new[] { NormalMatchingMode.SOLO, NormalMatchingMode.Normal5 };
    }
}
