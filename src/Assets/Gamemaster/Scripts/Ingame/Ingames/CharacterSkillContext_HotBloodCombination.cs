/// <summary>
/// Only forwards its SkillData to the base context; nothing else is defined.
/// </summary>
public class CharacterSkillContext_HotBloodCombination : CharacterSkillContext
{
    public CharacterSkillContext_HotBloodCombination( SkillData skillData ) : base( skillData ) { }
}
