/*
 * Reports a deactivated skill's id together with its resulting SkillStatus.
 */
namespace BlackSurvival.Model
{
    public class DeactivatedSkillResult
    {
        public int skillId;
        public SkillStatus skillStatus;
    }
}
