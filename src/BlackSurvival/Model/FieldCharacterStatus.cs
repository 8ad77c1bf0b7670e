/*
 * One character's row on the end-of-game result screen, with potential skill icon and perk lookups
 * in GameDB.
 */
namespace BlackSurvival.Model
{
    // 게임 결과 화면의 실험체 한 명
    public class FieldCharacterStatus
    {
        public long userNum;
        public string userNickname;
        public int researcherTitleCode;
        public int characterSkinType;
        public int teamNumber;
        public int rank;
        public int level;
        public float lastOffence;
        public float lastDefence;
        public int playerKillCount;
        public int monsterKillCount;
        public int assistCount;
        public int deadCount;
        public float damageToPlayer;
        public float damageToMonster;
        public int seasonTopPoint;
        public AcE_WEAPON_TYPE weaponType;
        public VeteranGrade veteranGrade;
        public Equipments equipments;
        public int potentialSkillId;
        public int perkId;
        public DeadReasonResult deadReasonResult;

        /// <summary>
        /// Potential skill id 0 means none; both 0 and an unknown id give an empty string.
        /// </summary>
        public string GetPotentialSprite()
        {
            SkillData skill = potentialSkillId != 0 ? GameDB.skill.Find(potentialSkillId) : null;
            return skill != null ? skill.GetIconSprite() : string.Empty;
        }

        public PerkData GetPerkData()
        {
            // Holds a single perk id rather than a list; 0 gives null without a lookup.
            return perkId != 0 ? GameDB.perk.GetPerkData(perkId) : null;
        }
    }
}
