/*
 * Fakes a scripted tutorial fight by writing hand-built data into the shared SearchManager search
 * result and replaying a prepared ActionResult through BattleManager. Init must run first because
 * it registers the only enemy, and AddSearchEnemy and SetPlayerAttackInfo return early for a
 * nickname that was never registered. SetPlayerAttackInfo fills _result, and ShowPlayerAttack
 * later plays it back, so the two must be called in that order for each attack. EnemyAttack only
 * plays effects and changes no data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BlackSurvival.Model;
using UnityEngine;

public class AcTutorialUI_InGameJob
{
    #region DECLARE VARIABLE
    const string ENEMY_NAME = "14M-RFT02";
    /// <summary>
    /// Holds the registered enemies, keyed by nickname; each lookup in this class goes through this
    /// map.
    /// </summary>
    Dictionary<string, EnemyInfomation> _dicEnemyInfo = new Dictionary<string, EnemyInfomation>();
    /// <summary>
    /// Holds the attack that ShowPlayerAttack replays; SetPlayerAttackInfo overwrites its fields on
    /// each call.
    /// </summary>
    ActionResult _result = new ActionResult();
    FightUnitInfo _myInfo = new FightUnitInfo();
    #endregion

    #region public
    public void Init()
    {

        // Builds the player's own fight unit, armed with PUNCH and marked SERIOUS, which
        // SetPlayerAttackInfo uses as the attacker in every FightInfo.
        _myInfo = new FightUnitInfo(Ingame.inst.player.GetMyNickname(), 0, 11007,AcE_WEAPON_TYPE.PUNCH, HealthStatus.SERIOUS);

        AddEnemy(ENEMY_NAME, 201, 8, 110, 110, AcE_WEAPON_TYPE.STAB, VeteranGrade.C, new List<int>() { 12036, 21007, 22017 , 23013, 24008 }, LocalizationDB.Dynamic("Character/Title/001"));
    }

    // 필드에서 발견한 장비 임의로 지정
    public void AddSearchItem(int itemCode)
    {
        // A non-positive code or one missing from GameDB leaves the current search result
        // untouched.
        if (itemCode <= 0)
            return;


        ItemData equip = GameDB.item.Find(itemCode);
        if (equip == null)
            return;

        FieldItem fItem = new FieldItem() ;
        fItem.item = itemCode;
        fItem.quantity = equip.initialBundleQty;

        // Replaces any earlier item list, so the search result holds exactly this one item,
        // stacked at the item's initialBundleQty.
        MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.itemList = new List<FieldItem>();
        MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.searchResultType = BlackSurvival.Model.BattleSearchResultType.FIND_FIELD_ITEM;
        MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.itemList.Add(fItem);
    }

    // 전투에 나올 적군 추가
    public void AddEnemy(string nickName, int skinCode, int level, int health, int maxHealth, AcE_WEAPON_TYPE weaponType, VeteranGrade veteranGrade, List<int> itemKey, string message)
    {
        // A repeated nickname is ignored, so the first registration's stats are kept.
        if (_dicEnemyInfo.ContainsKey(nickName))
            return;

        EnemyInfomation newEnemyInfo = new EnemyInfomation();

        newEnemyInfo.userNickname = nickName;
        newEnemyInfo.activeCharacterSkinType = skinCode;
        newEnemyInfo.activeLive2D = false;
        newEnemyInfo.characterKillCount = 0;
        newEnemyInfo.Dead = false;
        newEnemyInfo.lastEncounteredAt = DateTime.Now;
        newEnemyInfo.level = level;
        newEnemyInfo.health = health;
        newEnemyInfo.maxHealth = maxHealth;
        newEnemyInfo.lastEncounteredFieldType = 23;
        newEnemyInfo.userWatchword = message;
        newEnemyInfo.weaponType = (int)weaponType;
        newEnemyInfo.veteranGrade = veteranGrade;
        newEnemyInfo.equipments = new Equipments();
        newEnemyInfo.equipments.equips = new Dictionary<int, FieldItem>();

        // Codes that GameDB cannot find are skipped. With the Init list, the enemy ends up with
        // only the items that exist among its five codes.
        itemKey.ForEach(code =>
        {
            ItemData equip = GameDB.item.Find(code);
            if (equip != null)
                newEnemyInfo.equipments.AddEquipItem(equip.itemType, code);
        });

        _dicEnemyInfo.Add(nickName, newEnemyInfo);
    }

    // 조우한 적군 정보를 검색 결과로 설정
    public EnemyInfomation AddSearchEnemy(string nickName)
    {
        // Returns null for an unregistered nickname without touching the search result.
        if (!_dicEnemyInfo.ContainsKey(nickName))
            return null;

        EnemyInfomation enemyInfo = _dicEnemyInfo[nickName];

        Ingame.inst.game.Casting<ScenarioGameContext>();
        MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.enemyNickname = nickName;
        MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.searchResultType = BattleSearchResultType.ENCOUNTER_ENEMY;
        // Resets the player entry and sets fightInfoList to null, so the encounter starts with no
        // fight history. The returned object is the one stored in the enemy dictionary.
        MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.me = new FieldCharacter();
        MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.enemyInformation = enemyInfo;
        MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.fightInfoList = null;

        return MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.enemyInformation;
    }

    // 적의 공격 이펙트 연출
    public void EnemyAttack(int skinCode, string name, int damage)
    {
        // Plays the ATTACKED event effect for the given enemy skin and damage, then the player's
        // HIT voice, the hit effect and the background map's MoveLeftRight(false).
        Ingame_Panel<EventEffect>.inst.AddNewEventEffect(EventEffectType.ATTACKED, skinCode, name, damage, 0, false);
        AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, Ingame.inst.player.SkinType, AcE_CHARACTER_SITUATION.HIT, Ingame.inst.player.voiceName);

        Ingame_Panel<EffectManager>.inst.OnStartHitEffect(true);
        MonoBehaviourInstance<BackGroundMapEffect>.Instance.MoveLeftRight(false);
    }

    // 유저의 공격 정보 설정
    public void SetPlayerAttackInfo(string name, int damage, bool isKill = false)
    {
        if (!_dicEnemyInfo.ContainsKey(name))
            return;

        EnemyInfomation enemyInfo = _dicEnemyInfo[name];

        FightResultType myInfo = FightResultType.DAMAGED;

        // A monsterClass of 0 makes ShowPlayerAttack take its player-enemy branch instead of the
        // monster branch.
        _result.monsterClass = 0;
        _result.me = new FieldCharacter();
        _result.enemyNickname = enemyInfo.userNickname;

        _result.me.characterAbility = new CharacterAbility();
        // Copies the live player's health, so the replay shows the player's current health and not
        // a scripted value.
        _result.me.characterAbility.health = Ingame.inst.player.ability.health;
        _result.me.characterAbility.maxHealth = Ingame.inst.player.ability.maxHealth;

        _result.fightInfoList = new List<FightInfo>();
        _result.items = new List<FieldItem>();

        // On a kill, every item the enemy has equipped is handed over as loot, and the fight
        // result becomes DEAD instead of DAMAGED.
        if (isKill)
        {
            foreach (FieldItem it in enemyInfo.equipments.GetAllItems())
            {
                _result.items.Add(it);
            }

            myInfo = FightResultType.DEAD;
        }

        FightUnitInfo enemyFightUnitInfo = new FightUnitInfo(enemyInfo.userNickname, 0, 0, (AcE_WEAPON_TYPE)enemyInfo.weaponType, HealthStatus.SERIOUS);
        // Builds the single exchange: the player hits the enemy for the given damage, cast to
        // float.
        FightInfo fInfo = new FightInfo(_myInfo, enemyFightUnitInfo, FightAttackType.Normal, myInfo, (float)damage, 0, true);

        _result.fightInfoList.Clear();
        _result.fightInfoList.Add(fInfo);
    }

    // 유저의 공격 애니메이션 감상
    public void ShowPlayerAttack()
    {
        // An empty fight list forces the battle to end instead of playing anything.
        if(_result == null || _result.fightInfoList.Count <= 0)
        {
            SingletonMonoBehaviour<BattleManager>.Instance.ForceEndBattle();
            return;
        }


        // This is the monster path. It builds the enemy from the monster fields of _result and
        // copies the stored health onto the player.
        if (_result.monsterClass != 0)
        {
            Ingame.inst.player.UpdateCharacterHealth(_result.me.characterAbility.health, _result.me.characterAbility.maxHealth);
            BattleUserInfo enemyInfo = new BattleUserInfo(new MonsterInfomation()
            {
                dropItemInfo = new DropItemInfo(_result.monsterDropItems, _result.monsterRandomDropCount),
                health = _result.monsterHealth,
                sigendHealth = _result.monsterSignedHealth,
                maxHealth = _result.monsterMaxHealth,
                monsterClass = (int)_result.monsterClass,
            });

            SingletonMonoBehaviour<BattleManager>.Instance.UpdateEnemy(enemyInfo);
            SingletonMonoBehaviour<BattleManager>.Instance.StartBattle(_result.fightInfoList, _result.myFightResult, _result.enemyFightResult, _result.items, AcE_WEAPON_TYPE.PUNCH);
        }
        else
        {
            BattleUserInfo enemyInfo = new BattleUserInfo(Ingame.inst.game.GetEnemyInfomation(_result.enemyNickname));
            // This is the player-enemy path. It shows the enemy's health after the player's total
            // damage; for example, health 110 and totalDamage 30 give signedHealth 80.
            enemyInfo.enemyInfo.signedHealth = enemyInfo.enemyInfo.health - _result.myFightResult.totalDamage;
            SingletonMonoBehaviour<BattleManager>.Instance.UpdateEnemy(enemyInfo);
            SingletonMonoBehaviour<BattleManager>.Instance.StartBattle(_result.fightInfoList, _result.myFightResult, _result.enemyFightResult, _result.items, AcE_WEAPON_TYPE.PUNCH);
        }
    }
    #endregion
}
