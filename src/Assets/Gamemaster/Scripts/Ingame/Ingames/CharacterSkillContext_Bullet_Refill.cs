/// <summary>
/// A plain skill context whose constructor just hands SkillData to the base.
/// </summary>
public class CharacterSkillContext_Bullet_Refill : CharacterSkillContext
{
    public CharacterSkillContext_Bullet_Refill( SkillData skillData ) : base( skillData ) { }
}
