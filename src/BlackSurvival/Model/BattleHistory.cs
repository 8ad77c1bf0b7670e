/*
 * Record of one past game as received. The helpers derive from it the team check for gameMode, the
 * six equipped item ids in a fixed order, the perk data, the weapon with the top familiarity, and
 * a tag text and color for the game kind. Nothing here changes the record.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BlackSurvival.Model
{
    // 지난 게임 한 판의 기록
    public class BattleHistory
    {
        public int gameMode;
        public DateTime battleDtm;
        public long tournamentStage;
        public bool upgrade;
        public int rank;
        public bool isWin;
        public int teamNumber;
        public int redTeamScore;
        public int blueTeamScore;
        public int players;
        public int playerKill;
        public int monsterKill;
        public int assistCount;
        public int deadCount;
        public string killerNickname;
        public UnitType killerUnitType;
        public float playerHitDamage;
        public float monsterHitDamage;
        public int playTimeSeconds;
        public int characterSkinType;
        public int characterLevel;
        public float offence;
        public float defence;
        public int potentialSkill;
        public int perkId;
        public int weapon;
        public int head;
        public int arm;
        public int chest;
        public int leg;
        public int trinket;
        public int[] inventoryItems = new int[0];
        public List<FamiliarityStatus> familiarities;

        public bool IsTeamMode()
        {
            // gameMode is cast to PlayMode, and PlayMode's own IsTeamMode decides.
            return ((PlayMode)gameMode).IsTeamMode();
        }

        public List<int> GetEquipmentList()
        {
            // The order is always weapon, head, arm, chest, leg, trinket, and empty slots are kept
            // as they are.
            return new List<int> { weapon, head, arm, chest, leg, trinket };
        }

        public PerkData GetPerkData()
        {
            // perkId 0 means no perk and returns null without a GameDB lookup.
            return perkId != 0 ? GameDB.perk.GetPerkData(perkId) : null;
        }

        // 숙련도가 가장 높은 무기와 그 수치
        public void GetTopFamiliarity(out AcE_WEAPON_TYPE weaponType, out float percentage)
        {
            // Starts at NONE and 0, which is also the result for a null list or when no value is
            // above 0.
            weaponType = AcE_WEAPON_TYPE.NONE;
            percentage = 0f;
            if (familiarities == null)
                return;
            foreach (FamiliarityStatus status in familiarities)
            {
                // Strictly greater, so a tie keeps the earlier entry: for BLADE 30, GUN 30, BOW 10
                // the result is BLADE, 30.
                if (status.GetFamiliarity() > percentage)
                {
                    weaponType = status.weaponType;
                    percentage = status.GetFamiliarity();
                }
            }
        }

        // 게임 종류 표시 (글자, 색)
        public (string, Color) GetBattleTagInfo()
        {
            // The team check runs first, so a team mode never reaches the cases below.
            if (IsTeamMode())
                return (LocalizationDB.Dynamic("팀대전"), new Color32(141, 199, 133, 255));
            switch ((PlayMode)gameMode)
            {
                case PlayMode.SCENARIO:
                    return (LocalizationDB.Dynamic("시나리오"), new Color(118f / 255f, 83f / 255f, 121f / 255f));
                case PlayMode.FRIEND:
                // FRIEND and HIDDEN share one label and one gray color.
                case PlayMode.HIDDEN:
                    return (LocalizationDB.Dynamic("비공개"), new Color(145f / 255f, 145f / 255f, 145f / 255f));
                case PlayMode.RANK:
                    return (LocalizationDB.Dynamic("랭크"), new Color(216f / 255f, 30f / 255f, 38f / 255f));
                case PlayMode.TOURNURMENT:
                    // The tournament label comes from the mode's GetName, not a localized literal,
                    // with an orange color.
                    return (PlayMode.TOURNURMENT.GetName(), new Color32(255, 184, 54, 255));
                default:
                    return (LocalizationDB.Dynamic("일반"), new Color(243f / 255f, 143f / 255f, 91f / 255f));
            }
        }
    }
}
