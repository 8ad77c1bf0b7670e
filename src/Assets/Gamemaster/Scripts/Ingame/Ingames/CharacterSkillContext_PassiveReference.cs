/// <summary>
/// Only forwards its SkillData to CharacterSkillContext; no other members.
/// </summary>
public class CharacterSkillContext_PassiveReference : CharacterSkillContext
{
    public CharacterSkillContext_PassiveReference( SkillData skillData ) : base( skillData ) { }
}
