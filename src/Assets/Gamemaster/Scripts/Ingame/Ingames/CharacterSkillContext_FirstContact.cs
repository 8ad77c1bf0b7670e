/// <summary>
/// Requires a non-null target that passes the base checks and whose BattleTargetName differs from
/// lastTarget, so the same target cannot be chosen twice in a row.
/// </summary>
public class CharacterSkillContext_FirstContact : CharacterSkillContext
{
    public CharacterSkillContext_FirstContact( SkillData skillData ) : base( skillData ) { }
    public override bool CheckEnable(BattleUserInfo attackTarget)
    {
        if (!base.CheckEnable(attackTarget))
            return false;

        if (attackTarget == null)
            return false;

        if (lastTarget == attackTarget.BattleTargetName())
            return false;

        return true;
    }
}
