/// <summary>
/// Inherits everything from CharacterSkillContext and only passes the skill data on.
/// </summary>
public class CharacterSkillContext_BloodyHands : CharacterSkillContext
{
    public CharacterSkillContext_BloodyHands( SkillData skillData ) : base( skillData ) { }
}
