/// <summary>
/// Adds no behavior to CharacterSkillContext; it only forwards the skill data.
/// </summary>
public class CharacterSkillContext_Adjusting : CharacterSkillContext
{
    public CharacterSkillContext_Adjusting( SkillData skillData ) : base( skillData ) { }
}
