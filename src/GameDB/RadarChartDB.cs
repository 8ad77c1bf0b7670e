/*
 * Finds the radar chart row for a league and category.
 */
using System.Collections.Generic;
using BlackSurvival.Model;

/// <summary>
/// GameDB.radarChart: 리그별 레이더 차트 기준.
/// </summary>
public class RadarChartDB
{
    private readonly List<RadarChartData> _rows;

    public RadarChartDB(List<RadarChartData> rows)
    {
        _rows = rows;
    }

    public RadarChartData GetData(League league, string category)
    {
        // Returns the first matching row, or null when either value does not match.
        return _rows.Find(x => x.league == league && x.category == category);
    }
}
