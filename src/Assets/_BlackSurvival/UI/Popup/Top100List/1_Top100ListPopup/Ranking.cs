using BlackSurvival.Model;

// 랭킹 한 줄
public class Ranking
{
    public int rank;
    public League league;
    public string nickname;
    public int rankPoint;
}
