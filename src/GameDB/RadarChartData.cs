using BlackSurvival.Model;

/// <summary>
/// 리그별 전적 레이더 차트 항목의 최대값 (GameDB radarChart 테이블의 한 행).
/// </summary>
public class RadarChartData
{
    public League league;
    public string category;
    public float max;

    public float GetMax()
    {
        return max;
    }
}
