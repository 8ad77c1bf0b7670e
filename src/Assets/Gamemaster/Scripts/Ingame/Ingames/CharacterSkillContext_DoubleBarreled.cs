/// <summary>
/// After the base checks, allows the skill with a GUN equipped in either of two cases: the weapon
/// item is present and is not a magazine item, or the equipment holds at least two projectiles.
/// Otherwise the skill is refused.
/// </summary>
public class CharacterSkillContext_DoubleBarreled : CharacterSkillContext
{
    public CharacterSkillContext_DoubleBarreled( SkillData skillData ) : base( skillData ) { }

    public override bool CheckEnable(BattleUserInfo attackTarget)
    {
        if (!base.CheckEnable(attackTarget))
            return false;

        if (Ingame.inst.player.GetEquipedWeaponType() == BlackSurvival.Model.AcE_WEAPON_TYPE.GUN && Ingame.inst.player.GetEquipedFieldItem(BlackSurvival.Model.ItemType.WEAPON) != null && !Ingame.inst.player.GetEquipedFieldItem(BlackSurvival.Model.ItemType.WEAPON).ItemData.IsMagazineItem())
            return true;
        if (Ingame.inst.player.GetEquipedWeaponType() == BlackSurvival.Model.AcE_WEAPON_TYPE.GUN && Ingame.inst.player.equipments.GetProjectileQuantity() >= 2)
            return true;

        return false;
    }
}
