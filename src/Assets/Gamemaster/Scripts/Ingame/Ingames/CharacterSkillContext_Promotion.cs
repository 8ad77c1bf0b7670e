/// <summary>
/// Plain skill context that passes the skill data to the base.
/// </summary>
public class CharacterSkillContext_Promotion : CharacterSkillContext
{
    public CharacterSkillContext_Promotion( SkillData skillData ) : base( skillData ) { }
}
