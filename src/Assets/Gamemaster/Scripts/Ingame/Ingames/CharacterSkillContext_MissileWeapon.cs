/// <summary>
/// A skill context whose constructor just forwards SkillData; nothing is overridden.
/// </summary>
public class CharacterSkillContext_MissileWeapon : CharacterSkillContext
{
    public CharacterSkillContext_MissileWeapon( SkillData skillData ) : base( skillData ) { }
}
