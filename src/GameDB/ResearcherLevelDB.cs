/*
 * Maps researcher experience to a level, where the level is the row index in table order. Rows are
 * expected in ascending minExp.
 */
using System.Collections.Generic;

/// <summary>
/// GameDB.researcherLevel: 연구원 레벨. 레벨은 테이블의 순서 (0 부터).
/// </summary>
public class ResearcherLevelDB
{
    private readonly List<ResearcherLevelData> _levels;

    public ResearcherLevelDB(List<ResearcherLevelData> levels)
    {
        _levels = levels;
    }

    public int maxLevel
    {
        get { return _levels.Count; }
    }

    public int GetLevel(int exp)
    {
        // FindLastIndex gives the last row whose minExp is at or below exp. With minExp 0, 100 and
        // 300, an exp of 150 gives 1. When no row matches, -1 is raised to 0.
        return System.Math.Max(0, _levels.FindLastIndex(x => x.minExp <= exp));
    }

    public ResearcherLevelData GetLevelData(int level)
    {
        // Levels past the last row return the last row, so GetNextLevelData at the top level
        // repeats the top row.
        return _levels[System.Math.Min(level, _levels.Count - 1)];
    }

    public ResearcherLevelData GetNextLevelData(int level)
    {
        return GetLevelData(level + 1);
    }

    public string GetLevelIconName(int level)
    {
        return "ResearcherLevel_" + level;
    }
}
