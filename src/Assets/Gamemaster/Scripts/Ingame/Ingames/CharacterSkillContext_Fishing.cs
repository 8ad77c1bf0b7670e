/// <summary>
/// Refuses the skill when the inventory has no empty slot or the current field type is unknown.
/// Otherwise it applies the base checks, then that field's EnableFishing flag.
/// </summary>
public class CharacterSkillContext_Fishing : CharacterSkillContext
{
    public CharacterSkillContext_Fishing( SkillData skillData ) : base( skillData ) { }

    public override bool CheckEnable(BattleUserInfo attackTarget)
    {
        if( !Ingame.inst.player.inventory.hasEmptyInven() )
            return false;

        var currentFieldTypeData = GameDB.fieldType.Find( Ingame.inst.player.currentFieldType );
        if (currentFieldTypeData == null)
            return false;

        if (!base.CheckEnable(attackTarget))
            return false;

        return currentFieldTypeData.EnableFishing;
    }
}
