/*
 * Holds the result of using a field skill: updated skill status, a success flag, map opening,
 * traps and fields found, per-user detection maps, character locations, enemies seen, and release
 * damage. releaseDamage and lastMoveLocation are nullable and may be absent.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 필드 스킬 사용 결과
    public class UseFieldSkillResult : ActionResult
    {
        public SkillStatus skillStatus;
        public bool fieldSkillResult;
        public bool openMap;
        public bool trapExists;
        public List<int> trapList;
        public List<int> fieldType;
        public Dictionary<long, int> superEyeResult;
        public Dictionary<long, int> eyeOfAzraelResult;
        public Dictionary<int, int> charLocation;
        public List<EnemyInfomation> enemyInformations;
        public int enemyCount;
        public float? releaseDamage;
        public float releaseResultDamage;
        public int? lastMoveLocation;
        public string activeFieldName;
    }
}
