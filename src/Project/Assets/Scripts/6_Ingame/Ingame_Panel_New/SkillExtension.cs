using BlackSurvival.Model;

/// <summary>
/// 스킬 번호의 스킬 데이터.
/// </summary>
public static class SkillExtension
{
    public static SkillData data(this Skill skill)
    {
        return GameDB.skill.Find((int)skill);
    }
}
