/*
 * Shows one weapon's mastery rank, icon and progress bar, all driven by rank data looked up for
 * the weapon type and grade.
 */
using BlackSurvival.Model;
using UnityEngine;

public class MasteryBox : MonoBehaviour
{
    public UIProgressBar expBar;
    public UISprite masteryIcon;
    public MasteryUI rankUI;

    // 숙련도에 따른 표시 현황을 바꿔주면 됨
    public void UpdateMastery(
        VeteranGrade grade,
        AcE_WEAPON_TYPE weaponType,
        float point,
        long userNumber = 0)
    {
        var data = GameDB.battle.GetMasteryRankDataByWeaponType(weaponType, grade);
        rankUI.UpdateRank(data, weaponType, userNumber);
        masteryIcon.spriteName = weaponType.GetIconName();
        // Bar fill comes from the same rank data, which converts the raw points into a level-up
        // percentage.
        expBar.value = data.GetLevelUpPercent(point);
    }
}
