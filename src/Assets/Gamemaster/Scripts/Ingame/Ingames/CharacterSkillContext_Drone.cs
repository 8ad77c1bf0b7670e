/*
 * A map-using item skill context whose methods return fixed answers: item 0, the TRAP item type,
 * the default weapon type, and the skill's own icon and name.
 */
using BlackSurvival.Model;

// 포탑 가동: 가방의 덫 아이템을 골라 지도 위 구역에 설치한다.
public class CharacterSkillContext_Drone : CharacterSkillContext_UseItem
{
    public CharacterSkillContext_Drone( SkillData skillData ) : base( skillData )
    {
        isUsingMap = true;
    }

    public int RequireItem() { return 0; }

    public ItemType RequireItemType() { return ItemType.TRAP; }

    public AcE_WEAPON_TYPE RequireWeaponType() { return default(AcE_WEAPON_TYPE); }

    public string GetMapIcon() { return skillData.GetIconSprite(); }

    public string GetPanelButton() { return skillData.GetName(); }
}
