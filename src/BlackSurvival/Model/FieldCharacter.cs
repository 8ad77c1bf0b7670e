/*
 * Holds the player's whole in-game character state, with GameDB lookups for class and mastery
 * data. Weapon familiarity lives in weaponVeteranGrades as one FamiliarityStatus per weapon type.
 * Reads fall back to grade F, writes change only the added part, and both the top weapon type and
 * the mastery grade are derived from those values. The equipped weapon type is taken from
 * equipments.
 */
using System;
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 게임 중 내 실험체의 전체 상태
    public class FieldCharacter
    {
        public long userNum;
        public string userNickname;
        public string userWatchword;
        public string userLastword;
        public int characterClass;
        public CharacterGrade characterGrade;
        public int enhanceExp;
        public int researcherTitleCode;
        public int reconCount;
        public DeadReasonResult deadReasonResult;
        public CharacterStatus characterStatus;
        public CharacterStance characterStance;
        public HealthStatus characterHealthStatus;
        public int activeCharacterSkinType;
        public bool activeLive2D;
        public string activeEmoticon;
        public string lanternSubtype;
        public string announceSubtype;
        public string monologueSubType;
        public string voiceName;
        public int potentialSkillId;
        public float CharacterOffence;
        public float CharacterDefence;
        public CharacterAbility characterAbility;
        public Equipments equipments;
        public Inventory inventory;
        public List<FieldItem> memoryFieldItem;
        public List<ItemBaseStat> properties;
        public List<WoundType> woundTypes;
        public List<FamiliarityStatus> weaponVeteranGrades;
        public AcE_WEAPON_TYPE myWeaponType;
        /// <summary>
        /// Starts as an empty list; FindSkillStatus still checks for null in case it is replaced.
        /// </summary>
        public List<SkillStatus> skillStatusList = new List<SkillStatus>();
        public List<int> perkIdList;
        public List<SilenceSet> muteList;
        public string lastFightUserNickName;
        public int characterKillCount;
        public int assistKillCount;
        public int deadCount;
        public bool isSlayer;

        public CharacterClassData CharData
        {
            get { return GameDB.character.Find(characterClass); }
        }

        public bool isDead
        {
            get { return characterStatus == CharacterStatus.DEAD; }
        }

        public void FindSkillStatus(int skillId, Action<SkillStatus> found)
        {
            // Takes the first status whose skillId matches.
            SkillStatus status = skillStatusList == null ? null : skillStatusList.Find(x => x.skillId == skillId);
            // The callback runs only on a match, so callers get no signal when a skill is missing.
            if (status != null && found != null)
                found(status);
        }

        // 캐릭터에 맞지 않는 무기 계열 (숙련도 목록에 없는 계열) 은 F 등급 숙련도
        public float GetFamiliarity(AcE_WEAPON_TYPE weaponType)
        {
            FamiliarityStatus status = weaponVeteranGrades == null ? null : weaponVeteranGrades.Find(x => x.weaponType == weaponType);
            // A weapon type missing from the list, or a null list, reads as the enum value F cast
            // to float.
            return status != null ? status.GetFamiliarity() : (float)VeteranGradedValue.F;
        }

        public void SetFamilarityValue(AcE_WEAPON_TYPE weaponType, float value)
        {
            FamiliarityStatus status = weaponVeteranGrades == null ? null : weaponVeteranGrades.Find(x => x.weaponType == weaponType);
            if (status != null)
                status.addFamiliarity = value - status.baseFamiliarity;
        }

        public AcE_WEAPON_TYPE GetTopFamiliarityType()
        {
            FamiliarityStatus top = null;
            if (weaponVeteranGrades != null)
            {
                foreach (FamiliarityStatus status in weaponVeteranGrades)
                {
                    // Strict greater-than means the earlier entry wins a tie; a null or empty list
                    // yields PUNCH.
                    if (top == null || status.GetFamiliarity() > top.GetFamiliarity())
                        top = status;
                }
            }
            return top != null ? top.weaponType : AcE_WEAPON_TYPE.PUNCH;
        }

        public AcE_WEAPON_TYPE GetEquipedWeaponType()
        {
            return equipments != null ? equipments.GetEquipedWeaponType() : AcE_WEAPON_TYPE.PUNCH;
        }

        public int GetVeteranGradeByWeaponType(AcE_WEAPON_TYPE weaponType)
        {
            // Uses the current familiarity, including the F fallback, to pick mastery rank data;
            // when no data is found it returns VeteranGrade.NONE as an int.
            CharacterMasteryRankData data = GameDB.battle.GetMasteryRankDataByWeaponType(weaponType, GetFamiliarity(weaponType));
            return data != null ? (int)data.grade : (int)VeteranGrade.NONE;
        }
    }
}
