/// <summary>
/// Built from SkillData, which is passed unchanged to the base; nothing is overridden.
/// </summary>
public class CharacterSkillContext_Arrow_Refill : CharacterSkillContext
{
    public CharacterSkillContext_Arrow_Refill( SkillData skillData ) : base( skillData ) { }
}
