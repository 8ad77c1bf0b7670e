using BlackSurvival.Model;

/// <summary>
/// 잠재 능력 상품 (GameDB potentialSkill 테이블의 한 행).
/// </summary>
public class PotentialSkillData
{
    public int characterSpecialty;
    public League minimumLeague;
    public PlayMode playMode;
}
