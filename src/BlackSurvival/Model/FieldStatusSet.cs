/*
 * Describes a field skill effect by skill id and duration. Every text and icon getter looks the
 * skill up in GameDB and returns an empty string when the id is unknown.
 */
namespace BlackSurvival.Model
{
    // 구역에 걸린 효과 (필드 스킬)
    public class FieldStatusSet
    {
        public int skillId;
        public float duration;
        /// <summary>
        /// Starts true unless it is set otherwise.
        /// </summary>
        public bool isShowSkillIcon = true;

        public SkillData skillData
        {
            // Looked up again on every access, and each getter below reads it twice.
            get { return GameDB.skill.Find(skillId); }
        }

        public string GetName()
        {
            return skillData != null ? skillData.GetName() : string.Empty;
        }

        public string GetIconSprite()
        {
            return skillData != null ? skillData.GetFieldEffectIcon() : string.Empty;
        }

        public string GetDesc()
        {
            return skillData != null ? skillData.GetDesc() : string.Empty;
        }

        public string GetDesc_Add()
        {
            return skillData != null ? skillData.GetDescAdd() : string.Empty;
        }

        public bool GetActionLog(out string actionLog)
        {
            // An unknown skill or an empty log gives false with actionLog set to an empty string,
            // so callers can branch on the result directly.
            actionLog = skillData != null ? skillData.GetActionLog() : string.Empty;
            return !string.IsNullOrEmpty(actionLog);
        }
    }
}
