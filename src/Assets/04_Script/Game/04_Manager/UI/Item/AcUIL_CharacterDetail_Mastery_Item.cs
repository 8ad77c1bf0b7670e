/*
 * Shows one weapon mastery entry. Awake finds the icon and label, and SetData fills them.
 */
using UnityEngine;
using BlackSurvival.Model;

public class AcUIL_CharacterDetail_Mastery_Item : MonoBehaviour
{
    public class GradeInfo
    {
        public AcE_WEAPON_TYPE weaponType;
        public float baseValue;
        public float additionalValue;
    }
    UISprite _iconSprite;
    UILabel _gradeLabel;

    void Awake()
    {
        AcGameObject.FindComponent(gameObject, "Sprite_Icon", ref _iconSprite, false);
        AcGameObject.FindComponent(gameObject, "Label_Grade", ref _gradeLabel, false);
    }

    public void SetData(GradeInfo gradeInfo)
    {   
        _iconSprite.spriteName = gradeInfo.weaponType.GetIconName();
        // The grade comes from the battle rank data for this weapon type and the base value.
        _gradeLabel.text = GameDB.battle.GetMasteryRankDataByWeaponType(gradeInfo.weaponType, gradeInfo.baseValue).grade.GetName(); 
    }
}
