using System.Collections.Generic;
using BlackSurvival.Model;

/// <summary>
/// GameDB.league: 리그. 테이블은 점수 순.
/// </summary>
public class LeagueDB
{
    private readonly List<LeagueData> _leagues;

    public LeagueDB(List<LeagueData> leagues)
    {
        _leagues = leagues;
    }

    public LeagueData Find(League league)
    {
        return _leagues.Find(x => x.league == league);
    }

    /// <summary>점수 순으로 바로 위 리그. 맨 위 리그는 그대로.</summary>
    public League FindNext(League league)
    {
        int index = _leagues.FindIndex(x => x.league == league);
        return index + 1 < _leagues.Count ? _leagues[index + 1].league : league;
    }

    /// <summary>초식(HERBIVOROUS) 또는 육식(CARNIVOROUS) 리그들.</summary>
    public List<LeagueData> Find(LeagueType leagueType)
    {
        return _leagues.FindAll(x => x.league != League.NONE && x.league.IsHerbivoreLeague() == (leagueType == LeagueType.HERBIVOROUS));
    }

    /// <summary>점수가 속하는 리그 (League 값).</summary>
    public int GetLeagueByPoint(int point)
    {
        LeagueData data = _leagues.FindLast(x => x.minPoint <= point);
        return (int)(data ?? _leagues[0]).league;
    }

    public string GetLevelMarkSprite(League league)
    {
        LeagueData data = Find(league);
        return data == null ? string.Empty : data.GetLevelMarkSprite();
    }

    /// <summary>화면에 보이는 점수: 육식 리그는 초식 리그를 넘어선 만큼.</summary>
    public int GetPointFromServer(bool isCarnivorous, int point)
    {
        if (!isCarnivorous)
            return point;
        LeagueData lastHerbivore = _leagues.FindLast(x => x.league.IsHerbivoreLeague());
        return lastHerbivore == null ? point : point - lastHerbivore.p_rankPointUpperLimit;
    }
}
