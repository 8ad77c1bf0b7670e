using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 무기 숙련 등급 (GameDB masteryRank 테이블의 한 행): 숙련도 minFamiliarity 부터 maxFamiliarity 까지가 이 등급.
/// </summary>
public class CharacterMasteryRankData
{
    public int masteryId;
    public VeteranGrade grade;
    public float minFamiliarity;
    public float maxFamiliarity;

    // 다음 등급까지 진행도 (0 ~ 1)
    public float GetLevelUpPercent(float familiarity)
    {
        return maxFamiliarity <= minFamiliarity ? 1f : Mathf.Clamp01((familiarity - minFamiliarity) / (maxFamiliarity - minFamiliarity));
    }
}
