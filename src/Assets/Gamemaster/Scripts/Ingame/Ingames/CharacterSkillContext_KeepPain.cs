/// <summary>
/// A plain skill context; its constructor hands SkillData to the base unchanged.
/// </summary>
public class CharacterSkillContext_KeepPain : CharacterSkillContext
{
    public CharacterSkillContext_KeepPain( SkillData skillData ) : base( skillData ) { }
}
