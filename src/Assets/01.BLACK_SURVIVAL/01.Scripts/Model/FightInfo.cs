/*
 * Holds one combat exchange between an attacker and a defender, serialized under short JSON keys,
 * and turns it into display data for a combat log. Skill codes come from scanning the attacker's
 * hitSkillList against GameDB.skill, and the skill name, data and colored-name accessors all build
 * on those codes. GetActionLog joins GetAttackType, GetDamage and GetTotalAddActionLog into one
 * line, picking wording and color by whether the attacker is the local player. Weapon and wound
 * queries report whichever side IsMyInfo marks as local, checking the attacker first.
 */
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

namespace BlackSurvival.Model
{
    public class FightInfo
    {
        /// <summary>
        /// Most accessors below expect both unit infos to be non-null; when one is missing they log
        /// an error and return 0, empty, null, false or PUNCH.
        /// </summary>
        [JsonProperty("aif")]
        public FightUnitInfo attackerInfo;
        [JsonProperty("dif")]
        public FightUnitInfo defenderInfo;
        [JsonProperty("fat")]
        public FightAttackType fightAttackType;
        [JsonProperty("frt")]
        public FightResultType fightResultType;
        [JsonProperty("tdm")]
        public float totalDamage;
        [JsonProperty("tsdm")]
        public float totalStaminaDamage;
        /// <summary>
        /// Readonly, so only a constructor assigns it here; when false, GetDamage shows the guard
        /// label with the damage instead of the normal or critical damage text.
        /// </summary>
        [JsonProperty("hs")]
        public readonly bool hitSuccess;

        /// <summary>
        /// Starts both units as empty objects, so a fresh instance passes the null guards below
        /// before any data is filled in.
        /// </summary>
        public FightInfo()
        {
            attackerInfo = new FightUnitInfo();
            defenderInfo = new FightUnitInfo();
        }

        /// <summary>
        /// hitSuccess defaults to true, so callers pass it only to mark a guarded hit.
        /// </summary>
        public FightInfo(FightUnitInfo attacker, FightUnitInfo defender, FightAttackType fightAttackType, FightResultType fightResultType, float totalDamage, float totalStaminaDamage, bool hitSuccess = true)
        {
            this.attackerInfo = attacker;
            this.defenderInfo = defender;
            this.fightAttackType = fightAttackType;
            this.fightResultType = fightResultType;
            this.totalDamage = totalDamage;
            this.totalStaminaDamage = totalStaminaDamage;
            this.hitSuccess = hitSuccess;
        }

        public bool IsDead()
        {
            return fightResultType == FightResultType.DEAD;
        }

        public bool useCombatSkill()
        {
            return fightAttackType == FightAttackType.Combat;
        }

        public bool useCastSkill()
        {
            return fightAttackType == FightAttackType.Skill;
        }
        public string CombatSkillName
        {
            get
            {
                return GameDB.skill.GetName(CombatSkillCode);
            }
        }
        /// <summary>
        /// Returns 0 when the attacker is missing, the attack type is not Combat, or the list is
        /// null or empty. Otherwise it keeps the last entry whose skill is Combat or Field
        /// activated. For example, [Combat A, Passive B, Field C] gives C. Codes GameDB.skill
        /// cannot find are skipped.
        /// </summary>
        public int CombatSkillCode
        {
            get
            {
                if (attackerInfo == null)
                {
                    AcLogger.LogError($"FightInfo:: Error!! attackerInfo is null!");
                    return 0;
                }

                if (useCombatSkill() == false)
                {
                    return 0;
                }

                if (attackerInfo.hitSkillList == null || attackerInfo.hitSkillList.Count <= 0)
                {
                    return 0;
                }

                int code = 0;
                for (int i = 0; i < attackerInfo.hitSkillList.Count; ++i )
                {
                    var skill = GameDB.skill.Find(attackerInfo.hitSkillList[i]);
                    if (skill == null)
                        continue;

                    if (skill.skillActivateType == SkillActivateType.Combat || skill.skillActivateType == SkillActivateType.Field)
                        code = attackerInfo.hitSkillList[i];
                }

                return code;
            }
        }

        public string CastSkillName
        {
            get
            {
                return GameDB.skill.GetName(CastSkillCode);
            }
        }

        /// <summary>
        /// Each access recomputes CombatSkillCode by rescanning the list. A code of 0 means no
        /// combat skill, so null is returned without a lookup.
        /// </summary>
        public SkillData CombatSkillData
        {
            get
            {
                if (CombatSkillCode == 0)
                {
                    return null;
                }

                return GameDB.skill.Find(CombatSkillCode);
            }
        }

        public SkillData CastSkillData
        {
            get
            {
                if (CastSkillCode == 0)
                {
                    return null;
                }
                return GameDB.skill.Find(CastSkillCode);
            }
        }

        /// <summary>
        /// Gives an empty string rather than null when no combat skill applies, so the result can
        /// go straight into a format call.
        /// </summary>
        public string GetColorCombatSkillName()
        {
            if (CombatSkillData == null)
            {
                return string.Empty;
            }
            return CombatSkillData.GetColorName();
        }

        public string GetColorCastSkillName()
        {
            if (CastSkillData == null)
            {
                return string.Empty;
            }

            return CastSkillData.GetColorName();
        }

        /// <summary>
        /// Same guards as CombatSkillCode, except that an empty list simply falls through the loop
        /// to 0. Only Skill attacks qualify, and the last matching entry wins.
        /// </summary>
        public int CastSkillCode
        {
            get
            {
                if(attackerInfo == null)
                {
                    AcLogger.LogError($"FightInfo:: Error!! attackerInfo is null!");
                    return 0;
                }

                if(useCastSkill() == false)
                {
                    return 0;
                }

                if(attackerInfo.hitSkillList == null)
                {
                    return 0;
                }

                int code = 0;
                for(int i = 0; i<attackerInfo.hitSkillList.Count; ++i)
                {
                    var skill = GameDB.skill.Find(attackerInfo.hitSkillList[i]);
                    if (skill == null)
                        continue;

                    // Skill 13531 is taken by its id whatever its log notification type. Every
                    // other skill must have a Cast or Cast_Effect log type.
                    if (skill.skillId == 13531)
                        code =  skill.skillId;

                    else if (skill.skillLogNotiType == SkillLogNotiType.Cast || skill.skillLogNotiType == SkillLogNotiType.Cast_Effect)
                        code =attackerInfo.hitSkillList[i];
                }

                return code;
            }
        }

        public string GetColorAttackName()
        {
            if(attackerInfo == null)
            {
                AcLogger.LogError($"FightInfo:: Error!! attackerInfo is null!");
                return string.Empty;
            }
            return attackerInfo.ColorName;
        }

        public string GetColorDefenceName()
        {
            if (defenderInfo == null)
            {
                AcLogger.LogError($"FightInfo:: Error!! defenderInfo is null!");
                return string.Empty;
            }
            return defenderInfo.ColorName;
        }
        
        public Texture2D GetAttackerSkin()
        {
            if (attackerInfo == null)
            {
                AcLogger.LogError($"FightInfo:: Error!! attackerInfo is null!");
                return null;
            }

            return attackerInfo.GetSkin();
        }

        public Texture2D GetDefenderSkin()
        {
            if (defenderInfo == null)
            {
                AcLogger.LogError($"FightInfo:: Error!! defenderInfo is null!");
                return null;
            }

            return defenderInfo.GetSkin();
        }

        /// <summary>
        /// A missing attacker and a NONE weapon both come back as PUNCH, so callers always get a
        /// concrete weapon type.
        /// </summary>
        public AcE_WEAPON_TYPE getAttakerWeaponType()
        {
            if (attackerInfo == null)
            {
                AcLogger.LogError($"FightInfo:: Error!! attackerInfo is null!");
                return AcE_WEAPON_TYPE.PUNCH;
            }

            if(attackerInfo.weaponType == AcE_WEAPON_TYPE.NONE)
            {
                return AcE_WEAPON_TYPE.PUNCH;
            }

            return attackerInfo.weaponType;
        }

        /// <summary>
        /// Builds one parenthesized line per unit, such as "\n(Name: A, B)", and leaves out a unit
        /// with nothing to add. CreateAddLogBuilder returns an empty builder for a null unit, so
        /// the length checks also keep GetName from being called on null.
        /// </summary>
        private string GetTotalAddActionLog()
        {
            StringBuilder stringBuilder = new StringBuilder();
            string attackLogStr = string.Empty;
            string defenceLogStr = string.Empty;
            stringBuilder = CreateAddLogBuilder(attackerInfo, true);
            if(stringBuilder.Length > 0)
            {
                attackLogStr = string.Format("\n({1}: {0})", stringBuilder.ToString(), attackerInfo.GetName());
            }

            stringBuilder = CreateAddLogBuilder(defenderInfo, false);
            if(stringBuilder.Length > 0)
            {
                defenceLogStr = string.Format("\n({1}: {0})", stringBuilder.ToString(), defenderInfo.GetName());
            }
            return string.Format("{0}{1}", attackLogStr, defenceLogStr);
        }

        /// <summary>
        /// The attacker contributes its added-skills log and the defender its defence-skill log.
        /// Then each action log delivered through the GetAddActionLog callback is appended to the
        /// same builder.
        /// </summary>
        private StringBuilder CreateAddLogBuilder(FightUnitInfo info, bool isAttacker)
        {
            StringBuilder result = new StringBuilder();
            if (info != null)
            {
                if (isAttacker)
                {
                    result.Append(info.GetAddSkillsLog());
                }
                else
                {
                    result.Append(info.GetAddDefenceSkillLog());
                }
                info.GetAddActionLog(log =>
                {
                    // A comma is inserted only between non-empty parts. For example, skills "X"
                    // followed by action logs "" and "Y" give "X, Y", and a leading empty skill
                    // log adds no comma.
                    if (result.Length > 0 && string.IsNullOrEmpty(log) == false)
                    {
                        result.Append(", ");
                    }
                    result.Append(log);
                });
            }
            return result;
        }

        /// <summary>
        /// Produces "&lt;attack text&gt; (&lt;damage text&gt;)" followed by any per-unit additions,
        /// each addition on its own new line.
        /// </summary>
        public string GetActionLog()
        {
            return string.Format("{0} ({1}){2}", GetAttackType(), GetDamage(), GetTotalAddActionLog());
        }

        /// <summary>
        /// When the local player attacks, the text names the defender; otherwise it names the
        /// attacker. An attack type with no case in the chosen branch yields an empty string.
        /// </summary>
        private string GetAttackType()
        {
            if(IsMyAttack())
            {
                switch(fightAttackType)
                {
                    case FightAttackType.Normal: return LocalizationDB.StringFormat("{0}(을)를 [FCF967]공격![-]", GetColorDefenceName());
                    case FightAttackType.Combat: return LocalizationDB.StringFormat("{0}(을)를 [EE82EE]{1}[-] [FCF967]공격![-]", GetColorDefenceName(), CombatSkillName);
                    case FightAttackType.Skill: return LocalizationDB.StringFormat("{0}에게 [FF4500]발동![-]", GetColorDefenceName(), GetColorCastSkillName());
                }
            }
            else
            {
                switch (fightAttackType)
                {
                    case FightAttackType.Normal: return LocalizationDB.StringFormat("{0}의 [FF4500]공격![-]", GetColorAttackName());
                    // Trap is handled only in this branch, so a trap attack by the local player
                    // falls through to an empty string.
                    case FightAttackType.Trap: return LocalizationDB.StringFormat("{0}의 {1} [FF4500]발동![-]", GetColorAttackName(), attackWaeponName);
                    case FightAttackType.Combat: return LocalizationDB.StringFormat("{0}의 [EE82EE]{1}[-] [FF4500]공격![-]", GetColorAttackName(), CombatSkillName);
                    case FightAttackType.Skill: return LocalizationDB.StringFormat("{0}의 [FF4500]발동![-]", GetColorAttackName(), GetColorCastSkillName());
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Evade and miss results get fixed localized labels, and NONE gets "???". All other
        /// results show the damage, colored by attacker side.
        /// </summary>
        private string GetDamage()
        {
            if(fightResultType == FightResultType.NOT_DAMAGED)
            {
                return LocalizationDB.Dynamic("회피");
            }
            else if(fightResultType == FightResultType.NOT_ATTACKED)
            {
                return LocalizationDB.Dynamic("빗나감");
            }
            else if(fightResultType != FightResultType.NONE)
            {
                StringBuilder stringBuilder = new StringBuilder();
                // FF4500 is the default color; FCF967 replaces it when the local player is the
                // attacker, matching the colors in GetAttackType.
                string color = "FF4500";
                if(IsMyAttack())
                {
                    color = "FCF967";
                }

                // A guarded hit shows the guard label and damage only, skipping the critical and
                // stamina parts.
                if (hitSuccess == false)
                {
                    stringBuilder.Append(LocalizationDB.StringFormat("가드"));
                    stringBuilder.Append($"[{color}] {((int)totalDamage).ToString()}[-]");
                    return stringBuilder.ToString();
                }

                // Critical wording depends on CRITICAL being in the attacker's additional-effect
                // list, not on the isCritical property.
                if (attackerInfo != null
                    && attackerInfo.fightAddtionalEffectList != null
                    && attackerInfo.fightAddtionalEffectList.Contains(FightAddtionalEffect.CRITICAL))
                {
                    stringBuilder.Append(LocalizationDB.StringFormat("[FF4500]치명적 피해[-] [{1}]{0}[-]", (int)totalDamage, color));
                }
                else
                {
                    // Damage is cast to int, which truncates toward zero, so 37.8 is shown as 37.
                    stringBuilder.Append(LocalizationDB.StringFormat("피해 [{1}]{0}[-]", (int)totalDamage, color));
                }
                // Stamina damage is appended only when positive, so 0 adds nothing.
                if (totalStaminaDamage > 0)
                {
                    stringBuilder.Append(LocalizationDB.StringFormat(", [FFFFFF]스태미너[-] [{1}]{0}[-]", (int)totalStaminaDamage, color));
                }
                return stringBuilder.ToString();
            }
            // Reached only for FightResultType.NONE.
            return $"???"; 
        }

        public string attackWaeponName
        {
            get
            {
                if (attackerInfo == null)
                {
                    AcLogger.LogError($"FightInfo:: Error!! attackerInfo is null!");
                    return string.Empty;
                }
                return attackerInfo.WaeponName;
            }
        }

        /// <summary>
        /// Both IsMyAttack overloads return false with an error log when the attacker is missing.
        /// This one defers to IsMyInfo() and the overload below to IsMyInfo(nickName).
        /// </summary>
        public bool IsMyAttack()
        {
            if (attackerInfo == null)
            {
                AcLogger.LogError($"FightInfo:: Error!! attackerInfo is null!");
                return false;
            }
            return attackerInfo.IsMyInfo();
        }

        public bool IsMyAttack(string nickName)
        {
            if (attackerInfo == null)
            {
                AcLogger.LogError($"FightInfo:: Error!! attackerInfo is null!");
                return false;
            }
            return attackerInfo.IsMyInfo(nickName);
        }

        /// <summary>
        /// IsMyDefence mirrors IsMyAttack for the defender, including the error log and the false
        /// fallback.
        /// </summary>
        public bool IsMyDefence()
        {
            if (defenderInfo == null)
            {
                AcLogger.LogError($"FightInfo:: Error!! defenderInfo is null!");
                return false;
            }
            return defenderInfo.IsMyInfo();
        }

        public bool IsMyDefence(string nickName)
        {
            if (defenderInfo == null)
            {
                AcLogger.LogError($"FightInfo:: Error!! defenderInfo is null!");
                return false;
            }
            return defenderInfo.IsMyInfo(nickName);
        }

        /// <summary>
        /// Reports the weapon state of the local player's side, checking the attacker first. It
        /// needs both units present even though only one is read, and returns false when neither is
        /// local.
        /// </summary>
        public bool weaponDestroyed
        {
            get
            {
                if (attackerInfo == null || defenderInfo == null)
                {
                    return false;
                }

                if(attackerInfo.IsMyInfo())
                {
                    return attackerInfo.weaponDestroyed;
                }
                else if(defenderInfo.IsMyInfo())
                {
                    return defenderInfo.weaponDestroyed;
                }
                    
                return false;
            }
        }

        /// <summary>
        /// Reads the attacker's own flag directly, unlike GetDamage, which checks the effect list.
        /// </summary>
        public bool isCritical
        {
            get
            {
                if (attackerInfo == null)
                {
                    return false;
                }

                return attackerInfo.isCritical;
            }
        }

        /// <summary>
        /// Follows the same side-selection rule as weaponDestroyed.
        /// </summary>
        public bool weaponAlmostBroken
        {
            get
            {
                if (attackerInfo == null || defenderInfo == null)
                {
                    return false;
                }

                if (attackerInfo.IsMyInfo())
                {
                    return attackerInfo.weaponAlmostBroken;
                }
                else if (defenderInfo.IsMyInfo())
                {
                    return defenderInfo.weaponAlmostBroken;
                }

                return false;
            }
        }

        /// <summary>
        /// True only when the local player's side, attacker first, has a non-null, non-empty wound
        /// list. It needs both units present.
        /// </summary>
        public bool HasWound()
        {
            if(attackerInfo == null || defenderInfo == null)
            {
                return false;
            }

            if(attackerInfo.IsMyInfo())
            {
                return attackerInfo.woundList != null && attackerInfo.woundList.Count > 0;
            }
            else if(defenderInfo.IsMyInfo())
            {
                return defenderInfo.woundList != null && defenderInfo.woundList.Count > 0;
            }

            return false;
        }

        /// <summary>
        /// Returns the local side's own list instance, not a copy, so changes to it reach that unit
        /// info. When HasWound is false it returns a new empty list, so callers never receive null.
        /// </summary>
        public List<WoundType> woundList
        {
            get
            {
                if(HasWound())
                {
                    if(attackerInfo.IsMyInfo())
                    {
                        return attackerInfo.woundList;
                    }
                    else if(defenderInfo.IsMyInfo())
                    {
                        return defenderInfo.woundList;
                    }
                }
                return new List<WoundType>();
            }
        }
    }
}
