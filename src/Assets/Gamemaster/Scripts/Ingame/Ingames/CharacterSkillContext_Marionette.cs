/// <summary>
/// Adds no behavior of its own; only passes the skill data to the base.
/// </summary>
public class CharacterSkillContext_Marionette : CharacterSkillContext
{
    public CharacterSkillContext_Marionette( SkillData skillData ) : base( skillData ) { }
}
