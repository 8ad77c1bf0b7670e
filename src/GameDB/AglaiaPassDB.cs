/*
 * Holds the pass step rows and answers each episode query by filtering the whole list on every
 * call. GetStep returns the highest step whose required point is at or below the given point, or 0
 * if none is. IsClearEpisode needs at least one row, and every row must be reached.
 */
using System.Collections.Generic;

/// <summary>
/// GameDB.aglaiaPass: 아글라이아 패스 에피소드별 단계.
/// </summary>
public class AglaiaPassDB
{
    private readonly List<AglaiaPassData> _steps;

    public AglaiaPassDB(List<AglaiaPassData> steps)
    {
        _steps = steps;
    }

    public List<AglaiaPassData> GetEpisodeData(int episode)
    {
        return _steps.FindAll(x => x.episode == episode);
    }

    public bool IsExistEpisode(int episode)
    {
        return _steps.Exists(x => x.episode == episode);
    }

    /// <summary>점수가 닿은 단계.</summary>
    public int GetStep(int episode, int point)
    {
        int step = 0;
        // With steps 1, 2 and 3 needing 100, 200 and 300 points, a point of 250 gives step 2.
        foreach (AglaiaPassData data in GetEpisodeData(episode))
            if (data.point <= point && data.step > step)
                step = data.step;
        return step;
    }

    public bool IsClearEpisode(int episode, int point)
    {
        List<AglaiaPassData> list = GetEpisodeData(episode);
        return list.Count > 0 && list.TrueForAll(x => x.point <= point);
    }
}
