/*
 * UserPotentialSkill maps short JSON keys onto skill fields. GetSkillData resolves skillId through
 * GameDB.skill on every call, without caching the result.
 */
using Newtonsoft.Json;

namespace BlackSurvival.Model
{
    public class UserPotentialSkill
    {
        public UserPotentialSkill() { }

        [JsonProperty("si")]
        public int skillId;
        [JsonProperty("rt")]
        public long remainTime;
        [JsonProperty("fi")]
        public bool freeItem;
        [JsonProperty("bmd")]
        public int getBattleMode;

        public SkillData GetSkillData()
        {
            return GameDB.skill.Find(this.skillId);
        }
    }
}
