/// <summary>
/// A skill context with no overrides, built only from its SkillData.
/// </summary>
public class CharacterSkillContext_SilentCleaner : CharacterSkillContext
{
    public CharacterSkillContext_SilentCleaner( SkillData skillData ) : base( skillData ) { }
}
