/*
 * Carries one fight's result: the enemy's details, per-exchange fight info, each side's outcome,
 * an item list, and the character's ability, offence, defence, equipment and exhaustion.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 전투 결과
    public class DamagedByUserAttack
    {
        public string enemyNickname;
        public EnemyInfomation enemyInformation;
        public List<FightInfo> fightInfoList;
        public FightInfo myFightResult;
        public FightInfo enemyFightResult;
        public FightInfo enemyCast;
        public List<FieldItem> items;
        public CharacterAbility characterAbility;
        public float characterOffence;
        public float characterDefence;
        public Equipments equipments;
        public bool exhaust;
        public float exhaustDamage;
    }
}
