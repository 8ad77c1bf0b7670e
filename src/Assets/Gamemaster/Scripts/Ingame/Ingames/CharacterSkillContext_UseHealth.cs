/// <summary>
/// Built from a SkillData that goes straight to the base context; no overrides.
/// </summary>
public class CharacterSkillContext_UseHealth : CharacterSkillContext
{
    public CharacterSkillContext_UseHealth( SkillData skillData ) : base( skillData ) { }
}
