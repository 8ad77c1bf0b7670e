using System.Collections.Generic;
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
            return monsterClass == 0 && nickname == nickName;
        }

        public string GetName()
        {
            return monsterClass != 0 ? GameDB.monster.GetName(monsterClass) : nickname;
        }

        // 나는 초록, 상대는 빨강
        public string ColorName
        {
            get { return string.Format("[{0}]{1}[-]", IsMyInfo() ? "9CD35B" : "FF4500", GetName()); }
        }

        public string WaeponName
        {
            get { return weapon != 0 ? GameDB.item.GetItemName(weapon) : weaponType.GetName(); }
        }

        public Texture2D GetSkin()
        {
            return monsterClass != 0 ? GameDB.monster.GetProfileTexture(monsterClass) : GameDB.character.GetSkinProfileTexture(charSkinType);
        }
    }
}
