using BlackSurvival.Model;

/// <summary>
/// 연구원 레벨 (GameDB researcherLevel 테이블의 한 행, 레벨 순). 경험치가 minExp 이상이면 이 레벨.
/// </summary>
public class ResearcherLevelData
{
    public int minExp;
    /// <summary>이 레벨에 오르면 받는 보상.</summary>
    public Goods rewardGoods;
}
