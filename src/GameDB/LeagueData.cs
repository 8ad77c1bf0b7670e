/*
 * One league row: score bounds, the level used for its mark sprite, and a win gold percent. The
 * display name is looked up through LocalizationDB.
 */
using BlackSurvival.Model;

/// <summary>
/// 리그 (GameDB league 테이블의 한 행). 점수가 minPoint 이상 p_rankPointUpperLimit 이하면 이 리그.
/// </summary>
public class LeagueData
{
    public League league;
    public int p_rankPointUpperLimit;
    public int p_needUpgradePoint;
    public int level;
    public int winGoldPercent;
    public int minPoint;

    public int UpperLimitPoint
    {
        // For a carnivore league, this subtracts the last herbivore league's upper limit: with
        // 2000 there and 2500 here, it shows 500. Herbivore leagues return the raw value.
        get { return GameDB.league.GetPointFromServer(!league.IsHerbivoreLeague(), p_rankPointUpperLimit); }
    }

    public string name
    {
        get { return LocalizationDB.Dynamic("League/Name/" + league); }
    }

    public string GetLevelMarkSprite()
    {
        return "League_Level_" + level;
    }

    public int GetWinGoldPercent()
    {
        return winGoldPercent;
    }

    /// <summary>
    /// Uses the raw stored bounds, not the display-adjusted UpperLimitPoint.
    /// </summary>
    public string GetExpRange()
    {
        return string.Format("{0} ~ {1}", minPoint, p_rankPointUpperLimit);
    }
}
