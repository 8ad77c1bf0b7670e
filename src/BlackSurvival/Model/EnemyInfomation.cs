/*
 * Keeps the last known state of another character met in play. From that state it derives whether
 * a team buff is present, the seconds since the last meeting, and potential skill or perk data
 * looked up in GameDB.
 */
using System;
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 만났던 다른 실험체의 마지막 정보
    public class EnemyInfomation
    {
        public long userNumber;
        public string userNickname;
        public string userWatchword;
        public int teamNumber;
        public int researcherTitleCode;
        public int activeCharacterSkinType;
        public bool activeLive2D;
        public bool transformMode;
        public int level;
        public int exp;
        public float health;
        public float maxHealth;
        public float signedHealth;
        public List<int> teamBuffList;
        public int weaponType;
        public VeteranGrade veteranGrade;
        public Equipments equipments;
        public List<WoundType> woundedTypes;
        public int potentialSkillId;
        public List<int> perkIdList;
        public int currentFildType;
        public int lastEncounteredFieldType;
        public DateTime lastEncounteredAt;
        public int characterKillCount;
        public int assistKillCount;
        public int deadCount;
        public bool isSlayer;
        public bool Dead;
        public bool mute;

        public bool IsHaveTeamBuff()
        {
            // A null list and an empty list both count as having no team buff.
            return teamBuffList != null && teamBuffList.Count > 0;
        }

        // 마지막으로 만난 뒤 지난 초
        public int GetLastTime()
        {
            // lastEncounteredAt is compared with local DateTime.Now; a meeting 90.7 seconds ago
            // gives 90, because the cast truncates.
            return (int)(DateTime.Now - lastEncounteredAt).TotalSeconds;
        }

        public PerkData GetPerkData()
        {
            // Only the first perk id is used; a null or empty list gives null.
            return perkIdList != null && perkIdList.Count > 0 ? GameDB.perk.GetPerkData(perkIdList[0]) : null;
        }

        public string GetPotentialSprite()
        {
            // An id of 0 means no potential skill; both that case and an id unknown to GameDB give
            // an empty string rather than null.
            SkillData skill = potentialSkillId != 0 ? GameDB.skill.Find(potentialSkillId) : null;
            return skill != null ? skill.GetIconSprite() : string.Empty;
        }
    }
}
