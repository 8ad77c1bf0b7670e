// Stand-in for the BlackSurvival game server: skills in a match. A field or potential skill (or a combat skill struck
// with) starts its duration, with the status effects the game data gives it, or with none its cool-down; the end of
// a duration, which the player's client tells, starts the cool-down; a cool-down ends on the server's clock.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    // A skill of a player as the match keeps it once used: the game data's duration and cool-down, and until when each runs.
    public class MatchSkill
    {
        public int Id;
        public float Duration, CoolTime;
        public List<int> Effects = new List<int>();
        public bool Combat;   // a combat skill (the skill table's activate type), counted apart in the player's record
        public DateTime ActiveUntil, CoolUntil;

        public bool Active { get { return ActiveUntil > DateTime.UtcNow; } }
        public bool Cooling { get { return CoolUntil > DateTime.UtcNow; } }

        // What the client's SkillStatus reads.
        public JObject Status()
        {
            DateTime now = DateTime.UtcNow;
            return new JObject
            {
                ["skillId"] = Id, ["isActivated"] = Active, ["remainDuration"] = Active ? (float)(ActiveUntil - now).TotalSeconds : 0, ["initialDuration"] = Duration,
                ["remainCooltime"] = Cooling ? (float)(CoolUntil - now).TotalSeconds : 0, ["initialCoolTime"] = CoolTime
            };
        }
    }

    public partial class SocketHub
    {
        partial void SkillHandlers()
        {
            OnBattle("useFieldSkill", (s, p) =>
            {
                MatchSkill skill = ReadySkill(s.Player, (int?)p["skillId"] ?? 0, "Field", "Potential");
                if (skill == null)
                    return Refuse(UNSUPPORTED, "no such skill ready");
                StartSkill(s, skill);
                return Reply(new JObject { ["me"] = Me(s), ["skillStatus"] = skill.Status(), ["fieldSkillResult"] = true });
            });
            OnBattle("finishSkillDuration", (s, p) =>
            {
                if (s.Player == null || !s.Player.Skills.TryGetValue((int?)p["skillId"] ?? 0, out MatchSkill skill))
                    return Refuse(UNSUPPORTED, "no such skill used");
                EndSkill(s, skill);
                return Reply(new JObject { ["me"] = Me(s), ["skillStatus"] = skill.Status() });
            });
            OnBattle("potentialDeactivate", (s, p) =>
            {
                if (s.Player == null || !s.Player.Skills.TryGetValue(s.Player.PotentialSkillId, out MatchSkill skill))
                    return Refuse(UNSUPPORTED, "no potential used");
                EndSkill(s, skill);
                return Reply(new JObject { ["me"] = Me(s) });
            });
        }

        // A skill of the player, of one of these kinds, neither running nor cooling down (null: none).
        private MatchSkill ReadySkill(MatchPlayer player, int skillId, params string[] kinds)
        {
            JToken row = GameRow("skill", "skillId", skillId);
            if (player == null || player.Dead || row == null || !(player.SkillIds.Contains(skillId) || player.PotentialSkillId == skillId)
                || !kinds.Contains((string)row["skillActivateType"]))
                return null;
            if (!player.Skills.TryGetValue(skillId, out MatchSkill skill))
                player.Skills[skillId] = skill = new MatchSkill
                {
                    Id = skillId, Duration = (float?)row["duration"] ?? 0, CoolTime = (float?)row["coolTime"] ?? 0,
                    Effects = row["statusEffects"]?.Values<int>().ToList() ?? new List<int>(),
                    Combat = (string)row["skillActivateType"] == "Combat"
                };
            return skill.Active || skill.Cooling ? null : skill;
        }

        // The skill runs for its duration, its status effects on the player; with none it cools down at once. The player's
        // record counts it, a combat skill apart from the others.
        private void StartSkill(SocketSession session, MatchSkill skill)
        {
            if (skill.Combat)
                session.Player.CombatSkills++;
            else
                session.Player.FieldSkills++;
            if (skill.Duration <= 0)
            {
                skill.CoolUntil = DateTime.UtcNow.AddSeconds(skill.CoolTime);
                return;
            }
            skill.ActiveUntil = DateTime.UtcNow.AddSeconds(skill.Duration);
            foreach (int effect in skill.Effects)
                session.NotifyAfterReply("statusEffectActivated", new JObject { ["statusEffect"] = new JObject
                {
                    ["skillId"] = effect, ["stackCount"] = 1, ["remainDuration"] = skill.Duration, ["initialDuration"] = skill.Duration
                } });
        }

        // A running skill ends (as its duration ran out on the client, or the player cancels it) and cools down.
        private void EndSkill(SocketSession session, MatchSkill skill)
        {
            if (skill.ActiveUntil == default(DateTime))
                return;
            skill.ActiveUntil = default(DateTime);
            skill.CoolUntil = DateTime.UtcNow.AddSeconds(skill.CoolTime);
            foreach (int effect in skill.Effects)
                session.NotifyAfterReply("statusEffectDeactivated", new JObject { ["skillId"] = effect });
        }
    }
}
