/// <summary>
/// Inherits all behavior from the base; the constructor only forwards SkillData.
/// </summary>
public class CharacterSkillContext_StuntAction : CharacterSkillContext
{
    public CharacterSkillContext_StuntAction( SkillData skillData ) : base( skillData ) { }
}
