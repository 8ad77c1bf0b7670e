/// <summary>
/// Only forwards its SkillData to the base context; no other members.
/// </summary>
public class CharacterSkillContext_ArtisticMaterial_Parent : CharacterSkillContext
{
    public CharacterSkillContext_ArtisticMaterial_Parent( SkillData skillData ) : base( skillData ) { }
}
