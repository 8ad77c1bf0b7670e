/// <summary>
/// Skill context with no members beyond a constructor forwarding SkillData.
/// </summary>
public class CharacterSkillContext_LeeHuazi : CharacterSkillContext
{
    public CharacterSkillContext_LeeHuazi( SkillData skillData ) : base( skillData ) { }
}
