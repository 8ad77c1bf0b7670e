/*
 * Data for one in-game action as received: the player's character, equipment, inventory and field
 * items, the fights, and enemy and monster details. Only myFightResult has logic: a value set
 * directly wins, and otherwise the value is looked up in fightInfoList.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 게임 중 행동(이동, 아이템 사용, 제작, 전투 ...) 의 결과
    public class ActionResult
    {
        public FieldCharacter me;
        public Equipments equipments;
        public Inventory inventory;
        public List<FieldItem> items;
        public List<FightInfo> fightInfoList;
        // 내 공격 결과: 서버는 fightInfoList 안의 내 공격을 가리켜 보낸다
        public FightInfo myFightResult
        {
            // When nothing was set, every read searches fightInfoList again for the first entry
            // whose IsMyAttack is true; it is null if the list is null or has no match.
            get { return _myFightResult ?? fightInfoList?.Find(fight => fight.IsMyAttack()); }
            set { _myFightResult = value; }
        }
        private FightInfo _myFightResult;
        public FightInfo enemyFightResult;
        public string enemyNickname;
        public EnemyInfomation enemyInformation;
        public int? monsterClass;
        public float monsterHealth;
        public float monsterSignedHealth;
        public float monsterMaxHealth;
        public List<FieldItem> monsterDropItems;
        public int monsterRandomDropCount;
        public WeaponEnhanceResult? weaponEnhanceResult;
        public bool exhaust;
        public float exhaustDamage;
        public DeadReasonResult deadReasonResult;
        public float receiveTime;
    }
}
