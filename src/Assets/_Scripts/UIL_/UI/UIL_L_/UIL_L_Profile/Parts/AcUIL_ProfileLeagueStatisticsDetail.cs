using BlackSurvival.Model;

/// <summary>
/// 시즌 기록 상세. 리그 평균과 내 평균 기록을 열어 보여준다.
/// </summary>
public class AcUIL_ProfileLeagueStatisticsDetail : AcUIL_ProfileLeagueHistory
{
    public override void SetData(UserRadarInfo leagueInfo, UserRadarInfo myInfo)
    {
        base.SetData(leagueInfo, myInfo);
        Open();
    }
}
