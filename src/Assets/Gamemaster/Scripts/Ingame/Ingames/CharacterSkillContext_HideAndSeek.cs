/// <summary>
/// A skill context whose only member is a constructor that forwards SkillData.
/// </summary>
public class CharacterSkillContext_HideAndSeek : CharacterSkillContext
{
    public CharacterSkillContext_HideAndSeek( SkillData skillData ) : base( skillData ) { }
}
