/*
 * Acts as a publish/subscribe hub for in-game notifications. Producers call a public method, which
 * forwards its arguments unchanged to the matching C# event, and listeners attach handlers to that
 * event. Each method checks for subscribers first, so a call with none attached does nothing
 * beyond its optional AcLogger trace. The class keeps no state besides the handler lists, and it
 * neither derives nor validates any values. The delegate types at the end fix each event's
 * signature. Several events share one type but are still raised separately.
 */
using System;
using System.Collections.Generic;

public class IngameEventManager
{
    /// <summary>
    /// Battle start and battle end share BattleEventHandler but are separate events. A listener
    /// must subscribe to both to see both transitions.
    /// </summary>
    public event BattleEventHandler OnStartBattle;

    public void StartBattle(BattleMode battleMode, BattleUserInfo enemyInfo)
    {
        // Invoking a multicast delegate runs handlers synchronously in subscription order. An
        // exception in one handler skips the remaining handlers and propagates to whoever called
        // StartBattle.
        if (OnStartBattle != null)
        {
            OnStartBattle(battleMode, enemyInfo);
        }
    }

    public event BattleEventHandler OnEndBattle;

    public void EndBattle(BattleMode battleMode, BattleUserInfo enemyInfo)
    {
        if (OnEndBattle != null)
        {
            OnEndBattle(battleMode, enemyInfo);
        }
    }

    public event BattleUpdateEventHandler OnUpdateBattle;

    public void UpdateBattle()
    {
        // The trace is written before the subscriber check, so it is logged on every call, even
        // when no listener is attached.
        AcLogger.LogTrace(GetType().ToString(), "OnUpdateBattle");

        if (OnUpdateBattle != null)
        {
            OnUpdateBattle();
        }
    }

    public event UseItemHandler OnUseItem;

    /// <summary>
    /// itemData, hp and st reach handlers exactly as given. Nothing here checks them or reads the
    /// item data.
    /// </summary>
    public void UseItem(ItemData itemData, float hp, float st)
    {
        if(OnUseItem != null)
        {
            OnUseItem(itemData, hp, st);
        }
    }

    public event UpdateCharacterLevelHandler OnUpdateCharacterLevelAndExp;

    public void UpdateCharacterLevelAndExp(int level, float expPercent, bool isLevelUp)
    {
        // The trace runs on every call. The method does not derive isLevelUp from level; handlers
        // get whatever the caller supplied.
        AcLogger.LogTrace(GetType().ToString(), "UpdateCharacterLevelAndExp", "level {0} / exp {1} / isLevelUp {2}", level, expPercent, isLevelUp);

        if (OnUpdateCharacterLevelAndExp != null)
        {
            OnUpdateCharacterLevelAndExp(level, expPercent, isLevelUp);
        }
    }

    /// <summary>
    /// Has the same signature as UpdateBattleAbility but raises a different event. Handlers
    /// attached to one never run for the other, so a listener must pick the event its producer
    /// actually calls.
    /// </summary>
    public event UpdateCharacterOffenceAndDeffenceHandler OnUpdateCharacterOffenceAndDeffence;
    public void UpdateCharacterOffenceAndDeffence(float offence, float defence)
    {
        if (OnUpdateCharacterOffenceAndDeffence != null)
        {
            OnUpdateCharacterOffenceAndDeffence(offence, defence);
        }
    }

    public event EquipmentsUpdatedHandler OnEquipmentsUpdated;

    public void EquipmentsUpdated(BlackSurvival.Model.Equipments equipments)
    {
        if(OnEquipmentsUpdated != null)
        {
            OnEquipmentsUpdated(equipments);
        }
    }

    /// <summary>
    /// Health and stamina share UpdateCharacterVitalHandler (delta, current, max). One handler
    /// method can serve both, but it must be added to each event separately and cannot tell from
    /// the arguments which one fired.
    /// </summary>
    public event UpdateCharacterVitalHandler OnUpdateCharacterHealth;
    public void UpdateCharacterHealth(float delta, float current, float max)
    {
        if (OnUpdateCharacterHealth != null)
        {
            OnUpdateCharacterHealth(delta, current, max);
        }
    }

    public event UpdateCharacterVitalHandler OnUpdateCharacterStamina;
    public void UpdateCharacterStamina(float delta, float current, float max)
    {
        if (OnUpdateCharacterStamina != null)
        {
            OnUpdateCharacterStamina(delta, current, max);
        }
    }


    public event UpdateInventoryHandler OnUpdateInventory;
    public void UpdateInventory(BlackSurvival.Model.Inventory inventory)
    {
        if (OnUpdateInventory != null)
        {
            OnUpdateInventory(inventory);
        }
    }

    public event UpdateHealthStatusHandler OnUpdateHealthStatus;
    public void UpdateHealthStatus(BlackSurvival.Model.HealthStatus healthStatus)
    {
        // healthStatus.ToString() runs before the subscriber check, so this trace is produced on
        // every call.
        AcLogger.LogTrace(GetType().ToString(), "UpdateHealthStatus", healthStatus.ToString());

        if(OnUpdateHealthStatus != null)
        {
            OnUpdateHealthStatus(healthStatus);
        }
    }

    public event UpdateBattleAbilityHandler OnUpdateBattleAbility;
    public void UpdateBattleAbility(float offence, float defence)
    {
        // Same signature as UpdateCharacterOffenceAndDeffence, but this variant also traces both
        // values on every call before raising its own event.
        AcLogger.LogTrace(GetType().ToString(), "UpdateBattleAbility", "{0}/{1}", offence, defence);

        if (OnUpdateBattleAbility != null)
        {
            OnUpdateBattleAbility(offence, defence);
        }
    }

    public event UpdateCharacterStanceHandler OnUpdateCharacterStance;
    public void UpdateCharacterStance(BlackSurvival.Model.CharacterStance characterStance)
    {
        AcLogger.LogTrace(GetType().ToString(), "UpdateCharacterStance", characterStance.ToString());

        if(OnUpdateCharacterStance != null)
        {
            OnUpdateCharacterStance(characterStance);
        }
    }

    public event EnemyUpdatedHandler OnEnemyUpdated;
    /// <summary>
    /// Carries no data. Handlers learn only that an update happened and must obtain any details on
    /// their own.
    /// </summary>
    public void EnemyUpdated()
    {
        AcLogger.LogTrace(GetType().ToString(), "OnEnemyUpdated");

        if(OnEnemyUpdated != null)
        {
            OnEnemyUpdated();
        }

    }

    public event MuteHandler OnMuteUpdate;
    public void MuteUpdate()
    {
        if (OnMuteUpdate != null)
        {
            OnMuteUpdate();
        }
    }

    public event UpdateRestrictedFieldHandler OnUpdateRestrictedField;
    /// <summary>
    /// Both lists are passed by reference. Every handler sees the caller's own instances, and a
    /// change one handler makes is visible to later handlers and to the caller.
    /// </summary>
    public void UpdateRestrictedField(List<int> restricted, List<int> reserved)
    {
        AcLogger.LogTrace(GetType().ToString(), "UpdateRestrictedField");

        if(OnUpdateRestrictedField != null)
        {
            OnUpdateRestrictedField(restricted, reserved);
        }
    }

    public event FieldUpdateHandler OnFieldUpdate;
    public void UpdateField()
    {
        AcLogger.LogTrace(GetType().ToString(), "OnFieldUpdate");

        if (OnFieldUpdate != null)
        {
            OnFieldUpdate();
        }
    }

    public event FieldUpdateIconsHandler OnFieldUpdateIcons;
    /// <summary>
    /// Callers that omit duration send 0 to every handler.
    /// </summary>
    public void UpdateFieldIcons(float duration = 0f)
    {
        AcLogger.LogTrace(GetType().ToString(), "OnFieldUpdateIcons", String.Empty);

        if (OnFieldUpdateIcons != null)
        {
            OnFieldUpdateIcons(duration);
        }
    }

    public event StartSkillDurationHandler OnStartSkillDuration;
    /// <summary>
    /// The values are forwarded once. No timer is kept here, so counting down duration is left to
    /// the handlers.
    /// </summary>
    public void StartSkillDuration(SkillData data, int stack, float duration, float initialDuration)
    {
        if(OnStartSkillDuration != null)
        {
            OnStartSkillDuration(data, stack, duration, initialDuration);
        }
    }

    public event StartSkillCooltimeHandler OnStartSkillCooltime;
    public void StartSkillCooltime(SkillData data, float cooltime,float initialCooltime, int stack, int maxStack)
    {
        if (OnStartSkillCooltime != null)
        {
            OnStartSkillCooltime(data, cooltime, initialCooltime, stack, maxStack);
        }
    }

    public event UpdateSkillStatusHandler OnUpdateSkillStatus;
    public void UpdateSkillStatus(CharacterSkillContext ctx)
    {
        // This trace reads ctx.skillData before subscribers are checked. ctx and its skillData
        // must be non-null on every call, even when no handler is attached.
        AcLogger.LogTrace(GetType().ToString(), "UpdateSkillStatus", "{0}: {1}", ctx.skillData.GetName(), ctx.status);
        
        if(OnUpdateSkillStatus != null)
        {
            OnUpdateSkillStatus(ctx);
        }
    }

    public event ChangeSkillButtonHandler OnChangeSkillButton;
    public void ChangeSkillButton(SkillData data, string name, string icon)
    {
        AcLogger.LogTrace(GetType().ToString(), "ChangeSkillButton: {0}", name);

        if(OnChangeSkillButton != null)
        {
            OnChangeSkillButton(data, name, icon);
        }
    }

    public event UpdateSkillStackHandler OnUpdateSkillStack;
    /// <summary>
    /// stack and maxStack are forwarded as given. No check here that stack stays within maxStack.
    /// </summary>
    public void UpdateSkillStack(SkillData data, int stack, int maxStack)
    {
        if (OnUpdateSkillStack != null)
        {
            OnUpdateSkillStack(data, stack, maxStack);
        }
    }

    public event ItemSkillHandler OnItemSkillActivated;
    /// <summary>
    /// Activation, update and deactivation of item skills share ItemSkillHandler but are three
    /// separate events with three separate raising methods.
    /// </summary>
    public void ItemSkillActivated(ItemSkillContext itemSkillContext)
    {
        if (OnItemSkillActivated != null)
        {
            OnItemSkillActivated(itemSkillContext);
        }
    }

    public event ItemSkillHandler OnItemSkillUpdated;
    public void ItemSkillUpdated(ItemSkillContext itemSkillContext)
    {
        if(OnItemSkillUpdated != null)
        {
            OnItemSkillUpdated(itemSkillContext);
        }
    }

    public event ItemSkillHandler OnItemSkillDeactivated;
    public void ItemSkillDeactivated(ItemSkillContext itemSkillContext)
    {
        if (OnItemSkillDeactivated != null)
        {
            OnItemSkillDeactivated(itemSkillContext);
        }
    }

    public event StatusEffectHandler OnStatusEffectActivated;
    public void StatusEffectActivated(StatusEffectContext ctx)
    {
        // Unlike the traces in most other methods, the status-effect trace sits inside the
        // subscriber check. ctx.GetInfo() is only called and logged when a handler is attached.
        if(OnStatusEffectActivated != null)
        {
            AcLogger.LogTrace(GetType().ToString(), "StatusEffectActivated", ctx.GetInfo());

            OnStatusEffectActivated(ctx);
        }
    }

    public event StatusEffectHandler OnStatusEffectUpdated;
    public void StatusEffectUpdated(StatusEffectContext ctx)
    {
        if (OnStatusEffectUpdated != null)
        {
            AcLogger.LogTrace(GetType().ToString(), "StatusEffectUpdated", ctx.GetInfo());

            OnStatusEffectUpdated(ctx);
        }
    }

    public event StatusEffectTypeHandler OnStatusEffectDeactivated;
    /// <summary>
    /// Deactivation passes only skillId, not the StatusEffectContext that activation and update
    /// pass. Handlers must match it against state they kept from earlier events.
    /// </summary>
    public void StatusEffectDeactivated(int skillId)
    {
        if (OnStatusEffectDeactivated != null)
        {
            AcLogger.LogTrace(GetType().ToString(), "StatusEffectDeactivated", skillId.ToString());

            OnStatusEffectDeactivated(skillId);
        }
    }

    /// <summary>
    /// The transform event has its own delegate type with the same parameter list as
    /// StatusEffectHandler. A method that fits one also fits the other.
    /// </summary>
    public event StatusEffectTransformHander OnStatusEffectTransform;
    public void StatusEffectTransform(StatusEffectContext ctx)
    {
        if(OnStatusEffectTransform != null)
        {
            AcLogger.LogTrace(GetType().ToString(), "StatusEffectTransform", ctx.GetInfo());

            OnStatusEffectTransform(ctx);
        }
    }

    public event FieldStatusHandler OnFieldStatusActivated;
    /// <summary>
    /// FieldStatusHandler backs three events: field status activation, field status deactivation
    /// and field effect deactivation. Each is raised only by its own method.
    /// </summary>
    public void FieldStatusActivated(BlackSurvival.Model.FieldStatusNoti fieldStatusNoti)
    {
        if(OnFieldStatusActivated != null)
        {
            OnFieldStatusActivated(fieldStatusNoti);
        }
    }

    public event FieldStatusHandler OnFieldStatusDeactivated;
    public void FieldStatusDeactivated(BlackSurvival.Model.FieldStatusNoti fieldStatusNoti)
    {
        if (OnFieldStatusDeactivated != null)
        {
            OnFieldStatusDeactivated(fieldStatusNoti);
        }
    }

    public event FieldStatusHandler OnFieldEffectDeactivated;
    public void FieldEffectDeactivated(BlackSurvival.Model.FieldStatusNoti fieldStatusNoti)
    {
        if (OnFieldEffectDeactivated != null)
        {
            OnFieldEffectDeactivated(fieldStatusNoti);
        }
    }

    public event FieldEffectHandler OnFieldEffectForceDeactivated;
    /// <summary>
    /// Takes no argument, unlike FieldEffectDeactivated, which passes the FieldStatusNoti. Handlers
    /// here cannot tell which field effect was affected.
    /// </summary>
    public void FieldEffectForceDeactivated()
    {
        if (OnFieldEffectForceDeactivated != null)
        {
            OnFieldEffectForceDeactivated();
        }
    }

    public event MonsterEffectHandler OnMonsterEffectActivate;
    public void MonsterEffectActivate(BlackSurvival.Model.MonsterDebuffResult.MonsterDebuff index)
    {
        if(OnMonsterEffectActivate != null)
        {
            OnMonsterEffectActivate(index);
        }
    }

    public event SpecialtyLogEffectHandler OnSpecialtyLogEffect;
    public void SpecialtyLogEffect(int skillId, float duration, SkillLogNotiType logNotiType)
    {
        if (OnSpecialtyLogEffect != null)
        {
            OnSpecialtyLogEffect(skillId, duration, logNotiType);
        }
    }

    public event WoundEvent OnAddWound;

    public void AddWound(BlackSurvival.Model.WoundType woundType)
    {
        // Wound add and remove both trace on every call and share the WoundEvent delegate type as
        // two separate events.
        AcLogger.LogTrace(GetType().ToString(), "AddWound", woundType.ToString());

        if (OnAddWound != null)
        {
            OnAddWound(woundType);
        }
    }

    public event WoundEvent OnRemoveWound;

    public void RemoveWound(BlackSurvival.Model.WoundType woundType)
    {
        AcLogger.LogTrace(GetType().ToString(), "RemoveWound", woundType.ToString());

        if (OnRemoveWound != null)
        {
            OnRemoveWound(woundType);
        }
    }

    public event FamiliarityEvent OnUpdateTopFamiliarity;

    public void UpdateTopFamiliarity(BlackSurvival.Model.AcE_WEAPON_TYPE familiarity, float value)
    {
        // Top and equip familiarity use the same FamiliarityEvent type but separate events. value
        // is forwarded without change, and the trace records only the weapon type, not the value.
        AcLogger.LogTrace(GetType().ToString(), "OnUpdateTopFamiliarity", familiarity.ToString());

        if (OnUpdateTopFamiliarity != null)
        {
            OnUpdateTopFamiliarity(familiarity, value);
        }
    }

    public event FamiliarityEvent OnUpdateEquipFamiliarity;

    public void UpdateEquipFamiliarity(BlackSurvival.Model.AcE_WEAPON_TYPE weaponType, float value)
    {
        AcLogger.LogTrace(GetType().ToString(), "OnUpdateEquipFamiliarity", weaponType.ToString());

        if (OnUpdateEquipFamiliarity != null)
        {
            OnUpdateEquipFamiliarity(weaponType, value);
        }
    }

    public event DayAndNightHandler OnDayAndNightUpdated;

    public void DayAndNightUpdated(bool isNight)
    {
        AcLogger.LogTrace(GetType().ToString(), "OnDayAndNightUpdated", "{0}", isNight);

        if(OnDayAndNightUpdated != null)
        {
            OnDayAndNightUpdated(isNight);
        }
    }

    public event AnimationSkinHandler OnAnimationUpdate;

    public void AnimationUpdate(string clipName)
    {
        // Animation update and animation trigger share AnimationSkinHandler. AnimationSetTrigger
        // passes a trigger name through that delegate's clipName parameter.
        AcLogger.LogTrace(GetType().ToString(), "OnAnimationUpdate", "{0}", clipName);

        if (OnAnimationUpdate != null)
        {
            OnAnimationUpdate(clipName);
        }
    }

    public event AnimationSkinHandler OnAnimationSetTrigger;

    public void AnimationSetTrigger(string triggerName)
    {
        AcLogger.LogTrace(GetType().ToString(), "OnAnimationSetTrigger", "{0}", triggerName);

        if (OnAnimationSetTrigger != null)
        {
            OnAnimationSetTrigger(triggerName);
        }
    }

    public event NotiMsgHandler OnSendNotiMsg;
    public void SendNotiMsg(string message)
    {
        AcLogger.LogTrace(GetType().ToString(), "OnSendNotiMsg", "{0}", message);

        if (OnSendNotiMsg != null)
        {
            OnSendNotiMsg(message);
        }
    }

    public event UpdateTeamSlayerHandler OnUpdateTeamSlayer;
    public void UpdateTeamSlayer(bool isSlayer)
    {
        if (OnUpdateTeamSlayer != null)
        {
            OnUpdateTeamSlayer(isSlayer);
        }
    }

    public event UpdateAllTeamPlayershandler OnUpdateAllTeamPlayers;
    /// <summary>
    /// Raises OnUpdateAllTeamPlayers without arguments.
    /// </summary>
    public void UpdateTamPlayerStatus()
    {
        if (OnUpdateAllTeamPlayers != null)
        {
            OnUpdateAllTeamPlayers();
        }
    }

    public event UpdateAliveAllTeamPlayersHandler OnUpdateAliveAllTeamPlayers;
    public void UpdateAliveAllTeamPlayers(bool isAliveAllTeamPlayers)
    {
        if (OnUpdateAliveAllTeamPlayers != null)
        {
            OnUpdateAliveAllTeamPlayers(isAliveAllTeamPlayers);
        }
    }

    public event LeftTeamPlayerHandler OnLeftTeamPlayer;
    public void LeftTeamPlayer(string nickName)
    {
        if (OnLeftTeamPlayer != null)
        {
            OnLeftTeamPlayer(nickName);
        }
    }

    public event UpdateTeamSearchResultHandler OnUpdateTeamSearchResult;
    public void UpdateTeamSearchResult(BlackSurvival.Model.UpdateTeamSearchResultNoti result)
    {
        if (OnUpdateTeamSearchResult != null)
        {
            OnUpdateTeamSearchResult(result);
        }
    }

    public event UpdateReviveProgressHandler OnUpdateReviveProgress;
    public void UpdateReviveProgress(BlackSurvival.Model.ReviveProgressNoti progress)
    {
        if (OnUpdateReviveProgress != null)
        {
            OnUpdateReviveProgress(progress);
        }
    }

    public event UpdateTeamInventoryHandler OnUpdateTeamInventory;
    public void UpdateTeamInventory(List<BlackSurvival.Model.TeamInvenBox> inventory)
    {
        if (OnUpdateTeamInventory != null)
        {
            OnUpdateTeamInventory(inventory);
        }
    }

    public event UpdateTeamScoreHanlder OnUpdateTeamScore;
    /// <summary>
    /// Both scores are forwarded as given. No comparison between the teams is made here.
    /// </summary>
    public void UpdateTeamScore(int myTeamScore, int otherTeamScore)
    {
        if (OnUpdateTeamScore != null)
        {
            OnUpdateTeamScore(myTeamScore, otherTeamScore);
        }
    }

    public event UpdatDeadCountHandler OnUpdateDeadCount;
    /// <summary>
    /// nickName reaches handlers through the delegate parameter named deaderNickName.
    /// </summary>
    public void UpdateDeadCount(string nickName, bool isSlayer, int dead)
    {
        if (OnUpdateDeadCount != null)
        {
            OnUpdateDeadCount(nickName, isSlayer, dead);
        }
    }

    public event ResetStatusHandler OnResetStatus;
    /// <summary>
    /// Both lists are passed by reference, so handlers receive the caller's instances rather than
    /// copies.
    /// </summary>
    public void ResetStatus(List<BlackSurvival.Model.SkillStatus> statusList, List<BlackSurvival.Model.StatusEffect> effects)
    {
        if(OnResetStatus != null)
        {
            OnResetStatus(statusList,effects);
        }
    }

    public event FieldSkillDamagedHandler OnDamaged;
    public void Damaged(int skillId)
    {
        if (OnDamaged != null)
        {
            OnDamaged(skillId);
        }
    }

    public event ActionLogHandler OnActionLog;
    /// <summary>
    /// Callers that omit emoji send an empty string to handlers.
    /// </summary>
    public void MakeActionLog(AllLogType type, string message, string emoji = "")
    {
        if(OnActionLog != null)
        {
            OnActionLog(type, message, emoji);
        }
    }

    #region Event Handler define

    /// <summary>
    /// Each delegate fixes the arguments of one or more events declared above. A handler must match
    /// these parameter lists exactly, and parameter names here may differ from the raising method's
    /// names.
    /// </summary>
    public delegate void BattleEventHandler(BattleMode battleMode, BattleUserInfo enemyInfo);
    public delegate void BattleUpdateEventHandler();
    public delegate void UseItemHandler(ItemData itemData, float hp, float st);
    public delegate void UpdateCharacterLevelHandler(int level, float expPercent, bool isLevelUp);
    public delegate void UpdateCharacterOffenceAndDeffenceHandler(float offence, float defence);
    public delegate void EquipmentsUpdatedHandler(BlackSurvival.Model.Equipments equipments);
    public delegate void UpdateCharacterVitalHandler(float delta, float current, float max);
    public delegate void UpdateInventoryHandler(BlackSurvival.Model.Inventory inventory);
    public delegate void UpdateHealthStatusHandler(BlackSurvival.Model.HealthStatus healthStatus);
    public delegate void UpdateBattleAbilityHandler(float offence, float defence);
    public delegate void UpdateCharacterStanceHandler(BlackSurvival.Model.CharacterStance characterStance);
    public delegate void EnemyUpdatedHandler();
    public delegate void MuteHandler();
    public delegate void UpdateRestrictedFieldHandler(List<int> restricted, List<int> reserved);
    public delegate void FieldUpdateHandler();
    public delegate void FieldUpdateIconsHandler(float duration);
    public delegate void StartSkillDurationHandler(SkillData data, int stack, float duration, float initialDuration);
    public delegate void StartSkillCooltimeHandler(SkillData data, float cooltime, float initialCooltime, int stack, int maxStack);
    public delegate void UpdateSkillStatusHandler(CharacterSkillContext ctx);
    public delegate void ChangeSkillButtonHandler(SkillData data, string name, string icon);    
    public delegate void UpdateSkillStackHandler(SkillData data, int stack, int maxStack);
    public delegate void ItemSkillHandler(ItemSkillContext itemSkillContext);
    public delegate void StatusEffectHandler(StatusEffectContext ctx);
    public delegate void StatusEffectTypeHandler(int skillId);
    public delegate void StatusEffectTransformHander(StatusEffectContext ctx);
    public delegate void FieldStatusHandler(BlackSurvival.Model.FieldStatusNoti fieldStatusNoti);
    public delegate void FieldEffectHandler();
    public delegate void MonsterEffectHandler(BlackSurvival.Model.MonsterDebuffResult.MonsterDebuff index);
    public delegate void SpecialtyLogEffectHandler(int skillId, float duration, SkillLogNotiType logNotiType);
    public delegate void WoundEvent(BlackSurvival.Model.WoundType woundType);
    public delegate void FamiliarityEvent(BlackSurvival.Model.AcE_WEAPON_TYPE familiarity, float value);
    public delegate void DayAndNightHandler(bool isNight);
    public delegate void AnimationSkinHandler(string clipName);
    public delegate void NotiMsgHandler(string message);
    public delegate void UpdateTeamSlayerHandler(bool isSlayer);
    public delegate void UpdateAllTeamPlayershandler();
    public delegate void UpdateAliveAllTeamPlayersHandler(bool isAliveAllTeamPlayers);
    public delegate void LeftTeamPlayerHandler(string nickName);
    public delegate void UpdateTeamSearchResultHandler(BlackSurvival.Model.UpdateTeamSearchResultNoti result);
    public delegate void UpdateReviveProgressHandler(BlackSurvival.Model.ReviveProgressNoti progress);
    public delegate void UpdateTeamInventoryHandler(List<BlackSurvival.Model.TeamInvenBox> inventory);
    public delegate void UpdateTeamScoreHanlder(int myTeamScore, int otherTeamScore);
    public delegate void UpdatDeadCountHandler(string deaderNickName, bool isSlayer, int dead);
    public delegate void ResetStatusHandler(List<BlackSurvival.Model.SkillStatus> statusList, List<BlackSurvival.Model.StatusEffect> effects);
    public delegate void FieldSkillDamagedHandler(int skillId);
    /// <summary>
    /// This default applies only when an ActionLogHandler is invoked directly without emoji.
    /// MakeActionLog always passes the value explicitly.
    /// </summary>
    public delegate void ActionLogHandler(AllLogType type, string message, string emoji = "");
    #endregion
}
