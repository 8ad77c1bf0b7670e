/*
 * Holds one active status effect with its stack count, remaining and initial duration.
 * GetActionLog gives empty text when the skill is unknown.
 */
namespace BlackSurvival.Model
{
    // 걸려 있는 상태효과 하나
    public class StatusEffect
    {
        public int skillId;
        public int stackCount;
        public float remainDuration;
        public float initialDuration;

        public string GetActionLog()
        {
            SkillData data = GameDB.skill.Find(skillId);
            return data != null ? data.GetActionLog() : string.Empty;
        }
    }
}
