/*
 * Holds one skill's state as the server reports it: stacks against a cap, remaining and initial
 * cooldown and duration, and the last target.
 */
namespace BlackSurvival.Model
{
    // 스킬 하나의 현재 상태 (스택, 쿨타임, 지속시간)
    public class SkillStatus
    {
        public int skillId;
        public bool isActivated;
        public int stackCount;
        public int maxStack;
        public float remainCooltime;
        public float initialCoolTime;
        public float remainDuration;
        public float initialDuration;
        public string lastTarget;

        public SkillData skillData
        {
            // Looks the skill up in GameDB on every read and caches nothing.
            get { return GameDB.skill.Find(skillId); }
        }
    }
}
