/*
 * Holds one spectator log entry. It ties a time and an action type to an acting unit and its
 * targets, and adds optional payloads: field, skill, damage, monster positions, skill status,
 * changed stats and restricted-area details.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model.Spectator
{
    // 관전 로그 한 건: 누가(myInfo) 누구에게(enemyInfoList) 무엇을(battleActionType) 했는지
    public class BattleActionSet
    {
        public long time;
        public BattleActionType battleActionType;
        public UnitInfo myInfo;
        public List<UnitInfo> enemyInfoList;
        public int fieldType;
        public int skillId;
        public float damage;
        public long Param1;
        public long Param2;
        public BattleSearchResultType subParam1;
        public float restrictTimeLeft;
        public Dictionary<int, int> monsterFieldTypeMap;
        public SkillStatus skillStatus;
        public UpdateInfoSet updateInfoSet;
        public RestrictInfoSet restrictInfoSet;
    }
}
