/// <summary>
/// After the base checks, requires an equipped weapon whose type is not THROW; with no weapon at
/// all, the skill is also refused.
/// </summary>
public class CharacterSkillContext_Throw : CharacterSkillContext
{
    public CharacterSkillContext_Throw( SkillData skillData ) : base( skillData ) { }

    public override bool CheckEnable(BattleUserInfo attackTarget)
    {
        if (!base.CheckEnable(attackTarget))
            return false;

        var weapon = Ingame.inst.player.GetEquipedFieldItem(BlackSurvival.Model.ItemType.WEAPON);
        
        if (weapon == null || weapon.ItemData.weaponType == BlackSurvival.Model.AcE_WEAPON_TYPE.THROW)
            return false;

        return true;
    }
}
