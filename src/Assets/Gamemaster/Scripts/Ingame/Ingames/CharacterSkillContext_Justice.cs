/// <summary>
/// Inherits all behavior from CharacterSkillContext and just passes the skill data.
/// </summary>
public class CharacterSkillContext_Justice : CharacterSkillContext
{
    public CharacterSkillContext_Justice( SkillData skillData ) : base( skillData ) { }
}
