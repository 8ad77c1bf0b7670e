/// <summary>
/// Passes the SkillData to the base context and adds no behaviour of its own.
/// </summary>
public class CharacterSkillContext_TimeTrail : CharacterSkillContext
{
    public CharacterSkillContext_TimeTrail( SkillData skillData ) : base( skillData ) { }
}
