/*
 * Records one specialty effect firing, with its skill, an enable flag, a duration and an
 * activation count.
 */
namespace BlackSurvival.Model
{
    // 특성 효과 발동 로그
    public class SpecialtyEffects
    {
        public int skillId;
        public bool enableEffect;
        public float duration;
        public int activateCount;

        public string GetActionLog()
        {
            SkillData data = GameDB.skill.Find(skillId);
            // An unknown skillId gives an empty string rather than null.
            return data != null ? data.GetActionLog() : string.Empty;
        }
    }
}
