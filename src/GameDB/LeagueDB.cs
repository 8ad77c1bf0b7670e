using System.Collections.Generic;
using BlackSurvival.Model;

/// <summary>
/// GameDB.league: 리그. 점수로 오르내리는 리그는 테이블에서 점수 순.
/// </summary>
public class LeagueDB
{
    private readonly List<LeagueData> _leagues;
    // 점수로 오르내리는 리그: 동물 이름에 단계 숫자 하나 (MOUSE1 ~ DRAGON1), League 값 순. 배치 전(NONE)과 구간의 경계 League_N 은 운영 도구로만.
    private readonly List<LeagueData> _ladder;
    // 구간의 경계 (생쥐는 League_4 까지, 토끼는 League_5~League_9, 초식은 League_10~League_24): 테이블에 있지만 점수로는 닿지 않는다.
    private static readonly League[] Bounds = { League.League_4, League.League_5, League.League_9, League.League_10, League.League_24 };

    public LeagueDB(List<LeagueData> leagues)
    {
        _leagues = leagues;
        _ladder = leagues.FindAll(x => x.league != League.NONE && System.Array.IndexOf(Bounds, x.league) < 0);
    }

    public LeagueData Find(League league)
    {
        return _leagues.Find(x => x.league == league);
    }

    /// <summary>점수로 오르는 바로 위 리그. 맨 위 리그는 그대로.</summary>
    public League FindNext(League league)
    {
        LeagueData next = _ladder.Find(x => x.league > league);
        return next == null ? league : next.league;
    }

    /// <summary>초식(HERBIVOROUS) 또는 육식(CARNIVOROUS) 리그들.</summary>
    public List<LeagueData> Find(LeagueType leagueType)
    {
        return _ladder.FindAll(x => x.league.IsHerbivoreLeague() == (leagueType == LeagueType.HERBIVOROUS));
    }

    /// <summary>점수가 속하는 리그 (League 값).</summary>
    public int GetLeagueByPoint(int point)
    {
        LeagueData data = _ladder.FindLast(x => x.minPoint <= point);
        return (int)(data ?? _ladder[0]).league;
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
