/*
 * Describes one side of a fight: a character identified by nickname, or a monster identified by a
 * nonzero monsterClass. It turns this data into log text, coloured names and profile textures
 * through GameDB lookups. The player's own side is recognised by matching the nickname from
 * Ingame.inst.player, which must exist whenever IsMyInfo() or ColorName is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BlackSurvival.Model
{
    // 전투의 한쪽 (실험체 또는 야생동물)
    public class FightUnitInfo
    {
        public string nickname;
        public int monsterClass;
        public int weapon;
        public AcE_WEAPON_TYPE weaponType;
        public HealthStatus healthStatus;
        public int charSkinType;
        public bool isCritical;
        public bool weaponDestroyed;
        public bool weaponAlmostBroken;
        public bool isMANLESS_ROBOT;
        public List<int> hitSkillList;
        public List<WoundType> woundList;
        public List<FightAddtionalEffect> fightAddtionalEffectList;
        public DeadReasonResult deadReasonResult;

        public FightUnitInfo()
        {
        }

        public FightUnitInfo(string nickname, int monsterClass, int weapon, AcE_WEAPON_TYPE weaponType, HealthStatus healthStatus)
        {
            this.nickname = nickname;
            this.monsterClass = monsterClass;
            this.weapon = weapon;
            this.weaponType = weaponType;
            this.healthStatus = healthStatus;
        }

        public bool IsMyInfo()
        {
            return IsMyInfo(Ingame.inst.player.GetMyNickname());
        }

        public bool IsMyInfo(string nickName)
        {
            // A monster side never matches, even when its nickname equals the given one.
            return monsterClass == 0 && nickname == nickName;
        }

        public string GetName()
        {
            // Monsters take their name from GameDB; characters use the nickname as it stands.
            return monsterClass != 0 ? GameDB.monster.GetName(monsterClass) : nickname;
        }

        // 나는 초록, 상대는 빨강
        public string ColorName
        {
            // For the player's own side this gives "[9CD35B]" + name + "[-]"; for any other side
            // it gives the same pattern with "FF4500".
            get { return string.Format("[{0}]{1}[-]", IsMyInfo() ? "9CD35B" : "FF4500", GetName()); }
        }

        public string WaeponName
        {
            // Weapon code 0 falls back to the name of the weapon type.
            get { return weapon != 0 ? GameDB.item.GetItemName(weapon) : weaponType.GetName(); }
        }

        // 공격에 발동한 스킬 이름들
        public string GetAddSkillsLog()
        {
            // Every skill that is not Passive counts as an attack skill, so the two logs split
            // hitSkillList with nothing left over.
            return JoinSkillNames(x => x.skillActivateType != SkillActivateType.Passive);
        }

        // 방어에 발동한 패시브 스킬 이름들
        public string GetAddDefenceSkillLog()
        {
            return JoinSkillNames(x => x.skillActivateType == SkillActivateType.Passive);
        }

        public void GetAddActionLog(Action<string> addLog)
        {
            // With no effect list the callback is never called, and effects that produce an empty
            // log are skipped.
            if (fightAddtionalEffectList == null)
                return;
            foreach (FightAddtionalEffect effect in fightAddtionalEffectList)
            {
                string log = effect.GetAddActionLog();
                if (!string.IsNullOrEmpty(log))
                    addLog(log);
            }
        }

        private string JoinSkillNames(Func<SkillData, bool> filter)
        {
            if (hitSkillList == null)
                return string.Empty;
            // Keeps the order of hitSkillList, drops ids missing from GameDB, and joins the names
            // as "a, b"; a null list gives an empty string.
            return string.Join(", ", hitSkillList.Select(x => GameDB.skill.Find(x)).Where(x => x != null && filter(x)).Select(x => x.GetName()));
        }

        public Texture2D GetSkin()
        {
            // Monsters use their profile texture and characters use the texture of their skin
            // type.
            return monsterClass != 0 ? GameDB.monster.GetProfileTexture(monsterClass) : GameDB.character.GetSkinProfileTexture(charSkinType);
        }
    }
}
