/*
 * Describes why a character died, read from JSON with short keys, and turns that into localized
 * messages. GetDeadReasonString picks a template by message kind and death type, and prefers a
 * skill-specific or monster-specific template when one exists. It then fills in the dead player,
 * killer, weapon and skill names from GameDB. GetDeadReasonObserver and IsDeadAlone classify a
 * Type without reading any other fields.
 */
using Newtonsoft.Json;
using System;

namespace BlackSurvival.Model
{
    public class DeadReasonResult
    {
        public enum MsgType
        {
            EnemyDied,
            PlayerDied,
            GameOverMessage
        }

        /// <summary>
        /// Newtonsoft reads enums from their numbers by default, so these explicit values must stay
        /// fixed. Observer sits apart at 99.
        /// </summary>
        public enum Type
        {
            Unknown = 0,
            BurnOut = 1,
            Trap = 2,
            Damage = 3,
            RestrictedField = 4,
            Wound = 5,
            HackingFailed = 6,
            NoAction = 7,
            GiveUp = 8,
            SystemShutdown = 9,
            SkillDamage = 10,
            Monster = 11,
            Team_Lose = 12,
            Hacking = 13,
            Observer = 99,
        }

        [JsonProperty("drt")]
        public readonly Type type;

        /// <summary>
        /// Item id of the killing weapon. 0 means none, which GetDeadReasonString shows as a
        /// localized bare-hand name.
        /// </summary>
        [JsonProperty("kwi")]
        public readonly int item;

        [JsonProperty("knn")]
        public readonly string killerNickName;

        /// <summary>
        /// Killer monster class. When nonzero it takes precedence over killerNickName for the
        /// killer name.
        /// </summary>
        [JsonProperty("klm")]
        public readonly int killerMonsterClass;

        [JsonProperty("dsi")]
        public readonly int skillId;

        /// <summary>
        /// Observer log keys exist for seven types only. Every other type, Damage and Monster
        /// included, returns an empty string.
        /// </summary>
        public static string GetDeadReasonObserver(Type type)
        {
            switch (type)
            {
                case Type.BurnOut:
                    return "observer_log_002";
                case Type.GiveUp:
                    return "observer_log_003";
                case Type.RestrictedField:
                    return "observer_log_004";
                case Type.Wound:
                    return "observer_log_016";
                case Type.NoAction:
                    return "observer_log_018";
                case Type.HackingFailed:
                    return "observer_log_017";
                case Type.Trap:
                    return "observer_log_015";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// No constructor assigns killerMonsterClass, so it stays 0 unless JSON sets it.
        /// </summary>
        public DeadReasonResult()
        {
            type = Type.Unknown;
            item = 0;
            killerNickName = "";
            skillId = 0;
        }

        public DeadReasonResult(Type type)
        {
            this.type = type;
            killerNickName = "";
            item = 0;
            skillId = 0;
        }

        public DeadReasonResult(Type type, string killerNickName)
        {
            this.type = type;
            this.killerNickName = killerNickName;
            item = 0;
            skillId = 0;
        }

        /// <summary>
        /// True for Unknown and for the types numbered 1, 2 and 4 through 8. Damage, SkillDamage,
        /// Monster, Team_Lose, Hacking, SystemShutdown and Observer return false.
        /// </summary>
        public bool IsDeadAlone()
        {
            switch (type)
            {
                case Type.Unknown:
                case Type.BurnOut:
                case Type.Trap:
                case Type.RestrictedField:
                case Type.Wound:
                case Type.HackingFailed:
                case Type.NoAction:
                case Type.GiveUp:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// <para>enemy_dead: 적 사망</para> 
        /// <para>player_dead: 아군 사망</para> 
        /// <para>gameover: 전멸</para> 
        /// </summary>
        public string GetDeadReasonString(MsgType msgType, string deadPlayer = "")
        {
            string msgTypeStr = "";
            switch (msgType)
            {
                case MsgType.EnemyDied:
                    msgTypeStr = "enemy_dead";
                    break;
                case MsgType.PlayerDied:
                    msgTypeStr = "player_dead";
                    // For PlayerDied the deadPlayer argument is replaced by the local player's
                    // nickname from Ingame.inst.
                    deadPlayer = Ingame.inst.player.GetMyNickname();
                    break;
                case MsgType.GameOverMessage:
                    msgTypeStr = "gameover";
                    break;
            }

            // The template key is the lowercased enum name, e.g. RestrictedField becomes
            // restrictedfield and Team_Lose becomes team_lose.
            string typeStr = type.ToString().ToLower();
            string message = LocalizationDB.DeadReason(msgTypeStr, typeStr);
            //skill_damage 경우 개별 세분화한 메시지가 있는지 확인
            if (type == Type.SkillDamage)
            {
                // The specific key is the lowercased name plus the id, e.g. skillId 1203 gives
                // skilldamage_1203. A null or empty lookup keeps the generic template.
                string _key = typeStr + "_" + skillId;
                string skillString = LocalizationDB.DeadReason(msgTypeStr, _key);
                if (!string.IsNullOrEmpty(skillString))
                {
                    message = skillString;
                }
            }

            //monster 경우 개별 세분화
            else if (type == Type.Monster)
            {
                string _key = typeStr + "_" + killerMonsterClass;
                string monsterString = LocalizationDB.DeadReason(msgTypeStr, _key);
                if (!string.IsNullOrEmpty(monsterString))
                {
                    message = monsterString;
                }
            }

            //파라미터
            string itemName;
            string skillName = "";
            itemName = "";
            // Item 0 means no weapon and uses the localized bare-hand key. An id missing from
            // GameDB gives an empty name.
            if (item != 0)
            {
                ItemData itemData = GameDB.item.Find(item);
                itemName = itemData != null ? itemData.GetItemName() : "";
            }

            else
            {
                itemName = LocalizationDB.Dynamic("주먹");
            }

            // The skill name stays empty for skillId 0, and an id missing from GameDB gets a
            // localized unknown-skill label.
            if (skillId != 0)
            {
                SkillData skillData = GameDB.skill.Find(skillId);
                skillName = (skillData != null) ? skillData.GetName() : LocalizationDB.Dynamic("알 수 없는 스킬");
            }

            string killerName = LocalizationDB.Dynamic("누군가");
            // The killer name falls back in this order: monster name, then nickname, then the
            // localized someone label.
            if (killerMonsterClass != 0)
            {
                killerName = GameDB.monster.GetName(killerMonsterClass);
            }
            else if (!string.IsNullOrEmpty(killerNickName))
            {
                killerName = killerNickName;
            }

            string result = message;
            try
            {
                // Placeholders are {0} dead player, {1} killer, {2} item and {3} skill. A template
                // with a stray brace or a higher index throws FormatException, which is logged,
                // and the unformatted template is returned. ReplaceJosa runs on the formatted
                // text, so it sees the substituted names.
                result = string.Format(message, deadPlayer, killerName, itemName, skillName);
                result = Korean.ReplaceJosa(result);
            }
            catch (Exception ex)
            {
                AcLogger.LogException(ex);
            }

            return result;
        }
    }
}
