/// <summary>
/// Skill context with no overrides; the constructor only forwards SkillData.
/// </summary>
public class CharacterSkillContext_FindBread : CharacterSkillContext
{
    public CharacterSkillContext_FindBread( SkillData skillData ) : base( skillData ) { }
}
