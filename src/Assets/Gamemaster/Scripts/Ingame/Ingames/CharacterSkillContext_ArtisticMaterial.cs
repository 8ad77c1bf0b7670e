/// <summary>
/// A skill context with no members of its own beyond the constructor.
/// </summary>
public class CharacterSkillContext_ArtisticMaterial : CharacterSkillContext
{
    public CharacterSkillContext_ArtisticMaterial( SkillData skillData ) : base( skillData ) { }
}
