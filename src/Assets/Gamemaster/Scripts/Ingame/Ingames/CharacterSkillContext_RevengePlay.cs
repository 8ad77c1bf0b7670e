/// <summary>
/// Adds nothing beyond a constructor that hands SkillData to the base.
/// </summary>
public class CharacterSkillContext_RevengePlay : CharacterSkillContext
{
    public CharacterSkillContext_RevengePlay( SkillData skillData ) : base( skillData ) { }
}
