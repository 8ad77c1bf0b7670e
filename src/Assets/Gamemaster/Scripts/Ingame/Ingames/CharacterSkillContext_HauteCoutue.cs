/// <summary>
/// Adds nothing to CharacterSkillContext beyond passing the skill data on.
/// </summary>
public class CharacterSkillContext_HauteCoutue : CharacterSkillContext
{
    public CharacterSkillContext_HauteCoutue( SkillData skillData ) : base( skillData ) { }
}
