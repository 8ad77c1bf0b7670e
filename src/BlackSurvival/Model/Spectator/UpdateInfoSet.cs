/*
 * Holds one user's changed state while spectating: level and experience, current and maximum
 * health and stamina, attack and defence, weapon type and grade, and the equipped and carried item
 * lists.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model.Spectator
{
    // 관전 중 한 유저의 바뀐 능력치, 장비, 가방
    public class UpdateInfoSet
    {
        public int level;
        public float exp;
        public float health;
        public float maxHealth;
        public float stamina;
        public float maxStamina;
        public float offence;
        public float defence;
        public AcE_WEAPON_TYPE weaponType;
        public VeteranGrade veteranGrade;
        public List<FieldItem> equipmentItems;
        public List<FieldItem> inventoryItems;
    }
}
