/*
 * Plays the centre spectator scene between the followed player (target) and an opponent renderer
 * (enemy), driven by battle actions. Init keeps the target skin in step with the current player
 * and records its userNum in targetUserNum, which every scene passes to target.Play. StartSearch,
 * Attack and Hit turn a BattleActionSet into one staged scene: Encounter, TargetAttackSuccess,
 * TargetAttackFailed, TargetDamaged, TargetTrap or EnemyAmbush. Each scene first sets a trigger on
 * both renderers through Reset, and AniReset puts everything back to its start state. While
 * enabled, the component also resets on every field update from the spectator event manager.
 */
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;
using BlackSurvival;
using BlackSurvival.Model;
using BlackSurvival.Spectator.Enum;

public class SpectateDetailCenterUI : MonoBehaviour
{
    public SpectatePlayerEffect effect;
    public TargetPlayerRenderer target;
    public EnemyPlayerRenderer enemy;
    public KillEffect kill;
    public Animator assistAnimator;

    /// <summary>
    /// userNum of the player whose skin is on the target renderer. It starts at 0, and Init
    /// compares against it so that the skin is only rebuilt when the followed player changes.
    /// </summary>
    private long targetUserNum;

    /// <summary>
    /// Resets before subscribing so a scene left over from a previous activation is not shown.
    /// OnDisable removes the same handler.
    /// </summary>
    void OnEnable()
    {
        AniReset();
        Spectator.inst.eventManager.OnFieldUpdate += ChangeField;
    }

    void OnDisable()
    {
        // The handler is only removed while the Spectator instance still exists. If it is already
        // gone, nothing is removed.
        if (Spectator.inst != null)
        {
            Spectator.inst.eventManager.OnFieldUpdate -= ChangeField;
        }
    }

    /// <summary>
    /// The field type is ignored. Any field change closes the target's message box and returns the
    /// scene to its start state.
    /// </summary>
    public void ChangeField(int type)
    {
        if (target != null)
        {
            target.CloseMessageBox();
        }

        AniReset();
    }

    private void OnDestroy()
    {
        
    }

    /// <summary>
    /// Does nothing when there is no spectator or no current player. The skin is set and the scene
    /// reset only when the current userNum differs from targetUserNum, while health is refreshed on
    /// every call.
    /// </summary>
    public void Init()
    {
        if (Spectator.inst != null && Spectator.inst.context.current != null)
        {
            PlayerInformation player = Spectator.inst.context.current;
            if (player.userNum != targetUserNum)
            {
                targetUserNum = player.userNum;
                target.SetSkin(player.skinType, player.activeLive2D, player.isDead);
                AniReset();
            }

            target.UpdateHealthStatus(Spectator.inst.context.current.characterAbility.health, Spectator.inst.context.current.characterAbility.maxHealth);
        }
    }

    /// <summary>
    /// Applies the same trigger to both renderers, and every scene method begins with this call.
    /// </summary>
    public void Reset(Trigger trigger)
    {
        target.SetTrigger(trigger);
        enemy.SetTrigger(trigger);
    }

    /// <summary>
    /// A null set is ignored. The result type is read before the lantern plays, and the scene
    /// itself runs in the lantern's completion callback. The last lantern argument is true only for
    /// TRAP results.
    /// </summary>
    public void StartSearch(BlackSurvival.Model.Spectator.BattleActionSet set)
    {
        if (set == null) return;
        
        AniReset();

        BlackSurvival.Model.BattleSearchResultType resultType = set.subParam1.FindType();
        // Search 하는 시점의 조명
        MonoBehaviourInstance<Spectator_Background>.instance.Search(Spectator.inst.PlayMode.GetSearchTimeScale());

        // Search 이벤트의 종류에 따라서 불이 켜지기도 하고 꺼지기도 함.
        effect.PlayLantern(Spectator.inst.PlayMode.GetSearchTimeScale(), () =>
        {

            switch (resultType)
            {
                #region 경험치
                case BlackSurvival.Model.BattleSearchResultType.EXP_ACQUISITION:
                    effect.PlayeExp();
                    break;
                #endregion

                #region 적 조우
                case BlackSurvival.Model.BattleSearchResultType.ENCOUNTER_ENEMY:
                    // A return here leaves only the callback, so the lantern still plays but no
                    // encounter follows. The encounter needs exactly one enemy entry and a result
                    // other than Lose.
                    if (set.enemyInfoList == null || set.enemyInfoList.Count != 1) return;
                    if ((BlackSurvival.Model.ActionResultType)set.Param2 == BlackSurvival.Model.ActionResultType.Lose) return;

                    // This local shadows the enemy field, which is why the renderer is reached
                    // through this.enemy in the lines below.
                    PlayerInformation enemy = Spectator.inst.context.AllPlayer.GetPlayer(set.enemyInfoList[0].userNum);
                    // A dead or unknown player skips the scene.
                    if (enemy == null || enemy.isDead) return;
                    this.enemy.SetSkin(enemy.skinType, enemy.activeLive2D, enemy.isDead);
                    this.enemy.UpdateHealthStatus(enemy.characterAbility.health, enemy.characterAbility.maxHealth);

                    Encounter(false, enemy.userNum);
                    break;
                #endregion

                #region 몬스터 조우
                case BlackSurvival.Model.BattleSearchResultType.ENCOUNTER_MONSTER:
                    if (set.enemyInfoList == null || set.enemyInfoList.Count != 1) return;
                    if ((BlackSurvival.Model.ActionResultType)set.Param2 == BlackSurvival.Model.ActionResultType.Lose) return;

                    // The monster is looked up by its class and the current map type, and a
                    // missing entry skips the scene.
                    MonsterData monster = GameDB.monster.Find(set.enemyInfoList[0].monsterClass, Spectator.inst.PlayMode.GetMapType());
                    if (monster == null) return;
                    this.enemy.SetMonsterSkin(monster.monsterClass);

                    Encounter(true, monster.monsterClass);
                    break;
                #endregion

                #region 함정 조우
                case BlackSurvival.Model.BattleSearchResultType.TRAP:
                    // Damage is floored to an int, so 12.7 becomes 12.
                    TargetTrap(Mathf.FloorToInt(set.damage));
                    effect.OnStartTrapEffect();
                    break;
                #endregion

                #region 기타
                // These result types play only the lantern, with no scene after it.
                case BlackSurvival.Model.BattleSearchResultType.FIND_DEAD_ENEMY:
                    break;
                case BlackSurvival.Model.BattleSearchResultType.FIND_DEAD_MONSTER:
                    break;
                case BlackSurvival.Model.BattleSearchResultType.FIND_FIELD_ITEM:
                    break;
                #endregion
                default:
                    break;
            }
        }, resultType == BlackSurvival.Model.BattleSearchResultType.TRAP);
    }

    /// <summary>
    /// A known player takes precedence over a monster. The monster skin is used only when no player
    /// matches and monsterClass is nonzero, and otherwise the enemy skin is left as it was.
    /// </summary>
    private void ChangeEnemySkin(BlackSurvival.Model.Spectator.UnitInfo info)
    {
        PlayerInformation player = Spectator.inst.context.AllPlayer.GetPlayer(info.userNum);
        if (player != null)
        {
            this.enemy.SetSkin(player.skinType, player.activeLive2D, player.isDead);
        }
        else if (info.monsterClass != 0)
        {
            this.enemy.SetMonsterSkin(info.monsterClass);
        }
    }

    /// <summary>
    /// Grays out the target after resetting the scene. The death voice uses the current player's
    /// class and voice name and plays only when both the sound manager and a current player exist.
    /// </summary>
    public void Dead()
    {
        AniReset(); 
        target.GrayScale(true);
        // 내가 죽었을때 캐릭터 사망 보이스 재생.
        if (AcSoundManager.Instance != null && Spectator.inst.context.current != null)
        {
            AcSoundManager.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, Spectator.inst.context.current.characterClass, AcE_CHARACTER_SITUATION.DIE, Spectator.inst.context.current.voiceName, false);
        }
        
    }
    /// <summary>
    /// Places the target at x 0 and the enemy at x 1100, keeping each y value, then resets effects,
    /// both renderers and the kill effect, and clears both triggers.
    /// </summary>
    public void AniReset()
    {
        target.transform.localPosition = new Vector2(0, target.transform.localPosition.y);
        enemy.transform.localPosition = new Vector2(1100, enemy.transform.localPosition.y);
        effect.Reset();
        target.Reset();
        enemy.Reset();
        kill.Reset();
        Reset(Trigger.NONE);
    }
    #region 기타 액션 연출

    /**
     * 여러명을 지목할 수도 있지만, 스펙테이팅에서는 현재 1명씩만 지목하는 형태로 하고 있음.
     * 지목한 상대가 내 주변(필드) 에 없을 경우에도 내가 지목 당한 연출이 나올 수 있음.
     */
    public void Attack(BlackSurvival.Model.Spectator.BattleActionSet set)
    {
        // Requires exactly one enemy entry. Attacks from field-activated skills stop here before
        // any skin change. For a plain attack, the enemy skin is changed before the current player
        // is checked.
        if (set.enemyInfoList == null || set.enemyInfoList.Count != 1) return;

        var currentSkillData = GameDB.skill.Find(set.skillId);
        var isCurrentFieldSkill = false;
        if (currentSkillData != null) isCurrentFieldSkill = currentSkillData.skillActivateType == SkillActivateType.Field;
        // 스킬로 인한 공격 이벤트일 경우.
        if (isCurrentFieldSkill) return;


        ChangeEnemySkin(set.enemyInfoList[0]);

        PlayerInformation userInfo = Spectator.inst.context.current;
        if (userInfo == null) return;

        PlayerInformation attacker = Spectator.inst.context.AllPlayer.GetPlayer(set.enemyInfoList[0].userNum);
        // Only player attackers are field-checked, because monsters never match GetPlayer and so
        // attacker stays null. A player on another field gets the failed scene.
        if (attacker != null && attacker.currentFieldType != userInfo.currentFieldType)
        {
            TargetAttackFailed();
            return;
        }

        // 상대가 플레이어 이면
        if (attacker != null)
            TargetAttackSuccess(false, attacker.userNum, Mathf.FloorToInt(set.damage), (BlackSurvival.Model.FightAddtionalEffect)set.Param1, userInfo.weaponType);
        else if (set.enemyInfoList[0].monsterClass != 0) // 상대가 몬스터 이면
            TargetAttackSuccess(true, set.enemyInfoList[0].monsterClass, Mathf.FloorToInt(set.damage), (BlackSurvival.Model.FightAddtionalEffect)set.Param1, userInfo.weaponType);
    }

    /// <summary>
    /// A monster attacker is tested first and plays EnemyAmbush, where monster class 8 maps to
    /// STAB, 9 maps to GUN and any other class to NONE. A player attacker plays only TargetDamaged,
    /// so the enemy skin and name are not changed. When myInfo is null, or both its numbers are 0,
    /// nothing plays.
    /// </summary>
    public void Hit(BlackSurvival.Model.Spectator.BattleActionSet set)
    {
        // 공격자 정보가 몬스터일 경우 몬스터 스킨으로 변경
        if (set.myInfo != null && set.myInfo.monsterClass != 0) 
        {
            this.enemy.SetMonsterSkin(set.myInfo.monsterClass);

            BlackSurvival.Model.AcE_WEAPON_TYPE attackWeapondType = BlackSurvival.Model.AcE_WEAPON_TYPE.NONE;
            if (set.myInfo.monsterClass == 8)
            {
                attackWeapondType = BlackSurvival.Model.AcE_WEAPON_TYPE.STAB;
            }
            else if (set.myInfo.monsterClass == 9)
            {
                attackWeapondType = BlackSurvival.Model.AcE_WEAPON_TYPE.GUN;
            }

            EnemyAmbush(true, set.myInfo.monsterClass, Mathf.FloorToInt(set.damage), (BlackSurvival.Model.FightAddtionalEffect)set.Param1, attackWeapondType);
        }
        else if (set.myInfo != null && set.myInfo.userNum != 0)
        {
            PlayerInformation player = Spectator.inst.context.AllPlayer.GetPlayer(set.myInfo.userNum);

            if (player != null)
            {
                BlackSurvival.Model.AcE_WEAPON_TYPE weaponType = BlackSurvival.Model.AcE_WEAPON_TYPE.NONE;
                // This local shadows the effect field for the rest of this block.
                BlackSurvival.Model.FightAddtionalEffect effect = BlackSurvival.Model.FightAddtionalEffect.NONE;
                bool isNoWeapon = GetNoWeaponMotion(set);

                // For trap bombs and field skills, the weapon and the extra effect both stay NONE,
                // so SetDamage receives isNone true and no critical or guard.
                if (isNoWeapon == false)
                {
                    weaponType = player.weaponType;
                    effect = (BlackSurvival.Model.FightAddtionalEffect)set.Param1;
                }
                TargetDamaged(Mathf.FloorToInt(set.damage), effect, weaponType);
            }
        }
        
    }

    /// <summary>
    /// Returns true for TRAP_BOMB actions and for skills whose activate type is Field. Every other
    /// case returns false, including an unknown skill id.
    /// </summary>
    private bool GetNoWeaponMotion(BlackSurvival.Model.Spectator.BattleActionSet set)
    {
        if (set.battleActionType == BlackSurvival.Model.Spectator.BattleActionType.TRAP_BOMB)
        {
            return true;
        }

        var currentSkillData = GameDB.skill.Find(set.skillId);
        if (currentSkillData != null && currentSkillData.skillActivateType == SkillActivateType.Field)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Activates the animator's object before playing the Assist state. AniReset does not touch
    /// this object.
    /// </summary>
    public void ShowAssist()
    {
        assistAnimator.gameObject.SetActive(true);
        assistAnimator.Play("Assist");
    }

    public void StartKillEffect()
    {
        kill.Play();
    }

    /// <summary>
    /// from kill log pannel
    /// </summary>
    /// <param name="killCount"></param>
    /// <param name="isMonster"></param>
    public void StartKillEffect(int killCount, bool isMonster)
    {
        kill.Play(killCount, isMonster);
    }

    /// <summary>
    /// Maps code 4 to ST_CURE, 3 to HP_CURE and 2 to BANDAGE. Any other code still shows the
    /// message box with NONE.
    /// </summary>
    public void StartRest(int code)
    {
        BlackSurvival.Model.CastingType castingType = BlackSurvival.Model.CastingType.NONE;
        switch (code)
        {
            case 4:
                castingType = BlackSurvival.Model.CastingType.ST_CURE;
                break;
            case 3:
                castingType = BlackSurvival.Model.CastingType.HP_CURE;
                break;
            case 2:
                castingType = BlackSurvival.Model.CastingType.BANDAGE;
                break;
        }

         target.ShowMessageBox(castingType);
    }

    /// <summary>
    /// Shows skill 1011's arch sprite together with a fixed localized text.
    /// </summary>
    public void TryHacking()
    {
        var sd = GameDB.skill.Find(1011);
        target.ShowMessageBox(sd.GetArchSprite(), LocalizationDB.Dynamic("SB_OM_013"));
    }

    /// <summary>
    /// An unknown skill code shows nothing, and otherwise the text is formatted with the skill's
    /// name.
    /// </summary>
    public void ActiveSkill(int skillCode)
    {
        SkillData data = GameDB.skill.Find(skillCode);
        if (data == null)
            return;

        target.ShowMessageBox(data.GetArchSprite(), LocalizationDB.StringFormat("SB_OM_011", data.GetName()));
    }

    /// <summary>
    /// Unknown items and items whose top category is RECIPE or WEAPON show nothing. Trap items use
    /// key SB_OM_012 instead of SB_OM_011, and both keys are formatted with the item's colored
    /// name.
    /// </summary>
    public void UseItem(int itemCode)
    {
        ItemData data = GameDB.item.Find(itemCode);
        if (data == null)
            return;

        if (data.GetTopCategory() == BlackSurvival.Model.TopItemType.RECIPE || data.GetTopCategory() == BlackSurvival.Model.TopItemType.WEAPON)
            return;

        string key = "SB_OM_011";
        if (data.itemType == BlackSurvival.Model.ItemType.TRAP)
        {
            key = "SB_OM_012";
        }

        target.ShowMessageBox(data.GetIconTexture(), LocalizationDB.StringFormat(key, data.GetItemColorName()));
    }

    /**
    * 조우중
    */
    public void Encounter(bool isMonster, long code)
    {
        Reset(Trigger.NONE);
        
        string monsterStr = string.Empty;
        if (isMonster)
            monsterStr = GameDB.monster.GetName((int)code);
        else
        {
            PlayerInformation enemy = Spectator.inst.context.AllPlayer.GetPlayer(code);
            if(enemy != null)
                monsterStr = enemy.userNickname;
        }

        enemy.SetName(monsterStr);

        target.Play(false, targetUserNum, "Encounter");
        if (isMonster) enemy.Play(isMonster, code, "Encounter");
        else enemy.Play("Encounter");
    }

    /**
    * 선제공격 성공
    */
    public void TargetAttackSuccess(bool isMonster, long code, int damage, BlackSurvival.Model.FightAddtionalEffect effect, BlackSurvival.Model.AcE_WEAPON_TYPE weaponType)
    {
        Reset(Trigger.TARGET_COUNTER);
        target.transform.localPosition = new Vector2(-180, target.transform.localPosition.y);
        enemy.transform.localPosition = new Vector2(180, enemy.transform.localPosition.y);

        target.Play(false, targetUserNum, "Attack");

        if (isMonster) enemy.Play(isMonster, code, "Damage");
        else enemy.Play("Damage");

        bool isCritical = BlackSurvival.Model.FightAddtionalEffect.CRITICAL == effect;
        bool isGuard = BlackSurvival.Model.FightAddtionalEffect.GUARD_ATTACK == effect;
   
        bool isNone = weaponType == BlackSurvival.Model.AcE_WEAPON_TYPE.NONE;

        this.enemy.SetDamage(damage, isCritical, isGuard, weaponType, isNone);
    }


    /// <summary>
    /// Uses the same positions as an attack but sets no trigger. The target returns and the enemy
    /// exits.
    /// </summary>
    public void TargetAttackFailed()
    {
        Reset(Trigger.NONE);
        target.transform.localPosition = new Vector2(-180, target.transform.localPosition.y);
        enemy.transform.localPosition = new Vector2(180, enemy.transform.localPosition.y);

        target.Play(false, targetUserNum, "Return");
        enemy.Play("Exit");
    }

    /**
    * 당함
    */
    public void TargetDamaged(int damage, BlackSurvival.Model.FightAddtionalEffect effect, BlackSurvival.Model.AcE_WEAPON_TYPE weaponType)
    {
        Reset(Trigger.UNKNOWN);
        target.Play(false, targetUserNum, "Damage");
        bool isCritical = BlackSurvival.Model.FightAddtionalEffect.CRITICAL == effect;
        bool isGuard = BlackSurvival.Model.FightAddtionalEffect.GUARD_ATTACK == effect;

        bool isNone = weaponType == BlackSurvival.Model.AcE_WEAPON_TYPE.NONE;

        this.target.SetDamage(damage, isCritical, isGuard, weaponType, isNone);
    }

    /// <summary>
    /// Behaves like TargetDamaged, except it is never critical or guard and always counts as no
    /// weapon.
    /// </summary>
    public void TargetTrap(int damage)
    {
        Reset(Trigger.UNKNOWN);
        target.Play(false, targetUserNum, "Damage");

        this.target.SetDamage(damage, false, false, BlackSurvival.Model.AcE_WEAPON_TYPE.NONE, true);
    }

    /**
    * B's Turn
    * 잠입 성공 
    * ( B : 칼잡이 )
    */
    public void EnemyAmbush(bool isMonster, long code, int damage, BlackSurvival.Model.FightAddtionalEffect effect, BlackSurvival.Model.AcE_WEAPON_TYPE weaponType)
    {
        Reset(Trigger.ENEMY_COUNTER);
        target.transform.localPosition = new Vector2(-180, target.transform.localPosition.y);
        enemy.transform.localPosition = new Vector2(180, enemy.transform.localPosition.y);

        string monsterStr = string.Empty;
        if (isMonster)
            monsterStr = GameDB.monster.GetName((int)code);
        else
        {
            PlayerInformation enemy = Spectator.inst.context.AllPlayer.GetPlayer(code);
            if (enemy != null)
                monsterStr = enemy.userNickname;
        }

        enemy.SetName(monsterStr);

        target.Play(false, targetUserNum, "Damage");
        enemy.Play(isMonster, code, "Attack");

        bool isCritical = BlackSurvival.Model.FightAddtionalEffect.CRITICAL == effect;
        bool isGuard = BlackSurvival.Model.FightAddtionalEffect.GUARD_ATTACK == effect;
        bool isNone = weaponType == BlackSurvival.Model.AcE_WEAPON_TYPE.NONE;

        this.target.SetDamage(damage, isCritical, isGuard, weaponType, isNone);
    }
    /**
    * B의 추적 실패
    */
    public void TargetExit()
    {
        enemy.Play(false, targetUserNum,"Chase");
        enemy.Play("Exit");
        target.Play("Return");
    }
    #endregion
}
