/// <summary>
/// Makes the skill usable only when the base checks pass and the player's equipped weapon type is
/// THROW.
/// </summary>
public class CharacterSkillContext_AttractBall : CharacterSkillContext
{
    public CharacterSkillContext_AttractBall( SkillData skillData ) : base( skillData ) { }

    public override bool CheckEnable(BattleUserInfo attackTarget) 
    {
        if (!base.CheckEnable(attackTarget))
            return false;

        if (Ingame.inst.player.GetEquipedWeaponType() != BlackSurvival.Model.AcE_WEAPON_TYPE.THROW)
            return false;

        return true;
    }
}
