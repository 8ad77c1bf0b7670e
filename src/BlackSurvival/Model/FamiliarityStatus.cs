/*
 * Stores one weapon type's familiarity in two parts, plus a mastery rank.
 */
namespace BlackSurvival.Model
{
    // 무기 종류별 숙련도
    public class FamiliarityStatus
    {
        public AcE_WEAPON_TYPE weaponType;
        public float baseFamiliarity;
        public float addFamiliarity;
        public int masteryRank;

        /// <summary>
        /// The sum is computed on each read: a base of 10.5 plus 2 added gives 12.5.
        /// </summary>
        public float totalFamiliarity
        {
            get { return GetFamiliarity(); }
        }

        public float GetFamiliarity()
        {
            return baseFamiliarity + addFamiliarity;
        }
    }
}
