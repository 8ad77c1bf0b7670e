/// <summary>
/// Takes the SkillData, hands it to the base context, and overrides nothing.
/// </summary>
public class CharacterSkillContext_UseStamina : CharacterSkillContext
{
    public CharacterSkillContext_UseStamina( SkillData skillData ) : base( skillData ) { }
}
