/*
 * Tracks one skill's client-side state (usability, active duration, cooldown and charge stack) and
 * reduces it to a single Status that UI listeners receive through the event manager. Server
 * SkillStatus snapshots arrive through Init, Update, Activate and Deactivate, and IngameProgress
 * ticks feed Progress, which counts both timers down. When a timer reaches zero, the skill asks
 * the server through Ingame_Socket for fresh status and may start a new cooldown from the reply.
 * Battle start and end events set the enemy that CheckEnable tests against, and each state change
 * finishes in UpdateStatus.
 */
using UnityEngine;
using BlackSurvival.Model;

public class CharacterSkillContext
{
    /// <summary>
    /// UpdateStatus picks these by precedence: Activate first, then RemainStack, Cooldown and
    /// Enable, with Disable when none of them applies.
    /// </summary>
    public enum Status
    {
        Disable,    // 쿨타임 아님, 일반 액티브 스킬
        Enable,     // 쿨타임 아님, 일반 액티브 스킬
        Activate,   // 스킬 이펙트 처리
        Cooldown,   // 쿨타임
        RemainStack,// 스택 비어있지 않고, 스택형
    }

    public enum CurseType
    {
        NONE,
        ENEMY,      // 저주 건 상태
        MYSELF,     // 저주 당한 상태
    }

    public readonly SkillData skillData;

    public bool isEnable;
    public bool isActivate;
    public float duration;
    public float cooltime;
    public float initialDuration; // 맥스 지속시간
    public float initialCooltime; // 맥스 쿨타임
    public int stack;
    public int maxStack; // -1 = 스택 사용안함
    public string lastTarget;
    public bool isUsingMap;

    public Status status;
    /// <summary>
    /// These three flags drive UpdateStatus and CheckEnable; isEnable and isActivate do not. They
    /// change only in the Start, Finish and Deactivate paths and in SetStack.
    /// </summary>
    protected bool isCooltimeRunning;
    protected bool isDurationRunning;
    protected bool isAvailableStack;

    CharacterSkillContext()
    {
    }

    public CharacterSkillContext( SkillData skillData )
    {
        // Subscribing here means Ingame.inst and IngameProgress.Instance must already exist when a
        // context is built. From then on, the context receives every progress tick and battle
        // event.
        IngameProgress.Instance.UpdateObservers += Progress;
        Ingame.inst.eventManager.OnStartBattle += OnStartBattle;
        Ingame.inst.eventManager.OnUpdateBattle += UpdateStatus;
        Ingame.inst.eventManager.OnEndBattle += OnEndBattle;
        this.skillData = skillData;
        // This result is stored only in isEnable. UpdateStatus ignores the field and calls
        // CheckEnable again each time.
        isEnable = CheckEnable();
        isUsingMap = false;
    }

    public void Init(SkillStatus skillStatus)
    {
        isActivate = skillStatus.isActivated;
        UpdateStack(skillStatus);
        lastTarget = skillStatus.lastTarget;
        cooltime = skillStatus.remainCooltime;
        initialDuration = skillStatus.initialDuration;
        initialCooltime = skillStatus.initialCoolTime;

        // UpdateStack has already copied remainDuration into duration, so this test depends on
        // that order. A running duration wins: when both remain, only the duration timer starts,
        // and cooltime is stored without isCooltimeRunning being set.
        if (duration > 0)
        {
            StartDuration(stack, duration);
        }
        else if (cooltime > 0)
        {
            StartCooltime(cooltime);
        }

        UpdateStatus();
    }

    protected void UpdateStack(SkillStatus skillStatus)
    {
        SetStack(skillStatus.stackCount, skillStatus.maxStack);
        duration = skillStatus.remainDuration;
    }

    public int GetSkillId() { return skillData.skillId; }
    public SkillActivateType GetActivateType() { return skillData.skillActivateType; }

    /// <summary>
    /// Refreshes the stack, the stored remaining duration and the last target from a server
    /// snapshot, without starting or stopping either timer.
    /// </summary>
    public void Update(SkillStatus skillStatus)
    {
        AcLogger.Debug("[CharacterSkillContext] updated: {0}, count: {1}, target: {2}", GetSkillName(), skillStatus.stackCount, skillStatus.lastTarget);
        UpdateStack(skillStatus);
        SetLastTarget(skillStatus.lastTarget);
        UpdateStatus();
    }

    /// <summary>
    /// Does nothing while a cooldown is already counting, or when the value is zero or negative.
    /// </summary>
    public void RetryCooltime(float cooltime)
    {
        if (isCooltimeRunning) return;

        if (cooltime > 0)
        {
            StartCooltime(cooltime);
        }
    }

    void OnStartBattle(BattleMode battleMode, BattleUserInfo enemyInfo)
    {
        currentEnemy = enemyInfo;
        UpdateStatus();
    }

    void OnEndBattle(BattleMode battleMode, BattleUserInfo enemyInfo)
    {
        currentEnemy = null;
        UpdateStatus();
    }

    /// <summary>
    /// The checks run in this order. A SpecialRoom field always blocks. A PlayerTarget skill is
    /// blocked against a monster. Against a player of the same character class, the skill is
    /// blocked unless allowSameCharacterClass is set. Finally, a running duration or cooldown
    /// blocks. A null target skips both target checks.
    /// </summary>
    public virtual bool CheckEnable(BattleUserInfo attackTarget = null)
    {
        if (Ingame.inst.player.currentFieldType == (int)FieldNodeType.SpecialRoom)
        {
            return false;
        }
        
        if (skillData.PlayerTarget)
        {
            if(attackTarget != null && attackTarget.isMonster)
            {
                return false;
            }
        }
        
        if (attackTarget != null && !attackTarget.isMonster)
        {
            if(skillData.allowSameCharacterClass == false)
            {
                if (GameDB.character.FindClassDataBySkinType(attackTarget.enemyInfo.activeCharacterSkinType).characterNum == Ingame.inst.player.fieldCharacter.characterClass) 
                    return false;
            }
        }

        if (isDurationRunning || isCooltimeRunning) return false;

        return true;
    }

    public void UpdateStatus()
    {
        // Example: a CHARGE skill with 1 of 3 charges and a running cooldown reports RemainStack,
        // not Cooldown, because isAvailableStack is tested first.
        var status = Status.Disable;

        if (isDurationRunning)
        {
            status = Status.Activate;
        }
        else if (isAvailableStack)
        {
            status = Status.RemainStack;
        }
        else if (isCooltimeRunning)
        {
            status = Status.Cooldown;
        }
        else if (CheckEnable(currentEnemy))
        {
            status = Status.Enable;
        }

        // While the status is RemainStack, the event fires on every call even when the status is
        // unchanged.
        if (this.status != status || status == Status.RemainStack)
        {
            this.status = status;
            Ingame.inst.eventManager.UpdateSkillStatus(this);
        }
    }

    public virtual bool CheckStatusStackType() { return true; }

    // Logic
    protected void ChangeSkillButton(string name, string icon)
    {
        Ingame.inst.eventManager.ChangeSkillButton(skillData, name, icon);
    }

    void SetStack(int stack, int maxStack)
    {
        this.stack = stack;
        this.maxStack = maxStack;

        // Only a partly charged CHARGE skill counts. Stack 1 of maxStack 3 sets the flag; 0 of 3,
        // 3 of 3, or a maxStack of -1 clear it.
        if (stack > 0 && stack < maxStack && maxStack > 0 && skillData.stackType == StackType.CHARGE)
            isAvailableStack = true;
        else
            isAvailableStack = false;

        Ingame.inst.eventManager.UpdateSkillStack(skillData, stack, maxStack);
    }

    void SetLastTarget(string lastTarget)
    {
        this.lastTarget = lastTarget;
    }

    // Event
    public void Activate(SkillStatus skillStatus)
    {
        AcLogger.Debug("[SkillActivate] {0} duration: {1}", skillData.GetName(), skillStatus.remainDuration);
        isActivate = true;
        // A snapshot with no remaining duration goes straight to Deactivate, which may start the
        // cooldown from the same snapshot.
        if (skillStatus.remainDuration > 0)
        {
            StartDuration(skillStatus.stackCount, skillStatus.remainDuration);
        }
        else
        {
            Deactivate(skillStatus);
        }
    }

    public void Deactivate(SkillStatus skillStatus)
    {
        AcLogger.Debug("[SkillDeactivate] {0} cooltime: {1}", skillData.GetName(), skillStatus.remainCooltime);
        isActivate = false;
        if (isDurationRunning)
        {
            isDurationRunning = false;
            duration = 0;
        }

        // StartCooltime calls UpdateStatus itself, so only the no-cooldown branch needs its own
        // call.
        if (skillStatus.remainCooltime > 0)
        {
            StartCooltime(skillStatus.remainCooltime);
        }
        else
        {
            isCooltimeRunning = false;
            cooltime = 0;
            UpdateStatus();
        }
    }
    
    private BattleUserInfo currentEnemy;

    //Cooltime
    void StartCooltime(float cooltime)
    {
        AcLogger.Debug("[SkillStartCooltime] {0}: {1}", skillData.GetName(), cooltime);
        this.cooltime = cooltime;
        isCooltimeRunning = true;

        Ingame.inst.eventManager.StartSkillCooltime(skillData, cooltime, initialCooltime, stack, maxStack);
        UpdateStatus();
    }

    /// <summary>
    /// One tick counts down both timers, and both can finish in the same call. Example: cooltime
    /// 0.3 with tick 0.5 gives -0.2, which is clamped to 0 before OnFinishCooltime runs.
    /// </summary>
    void Progress(float tick)
    {
        if (isCooltimeRunning && cooltime > 0)
        {
            cooltime -= tick;
            if (cooltime <= 0)
            {
                cooltime = 0;
                OnFinishCooltime();
            }
        }

        if (isDurationRunning && duration > 0)
        {
            duration -= tick;
            if (duration <= 0)
            {
                duration = 0;
                OnFinishDuration();
            }
        }
    }

    /// <summary>
    /// Sends the same FinishSkillDuration request as OnFinishDuration. A non-null reply refreshes
    /// the stack and may start another cooldown, and UpdateStatus runs either way.
    /// </summary>
    public virtual void OnFinishCooltime()
    {
        isCooltimeRunning = false;

        AcLogger.Debug("OnFinishCooltime");
        cooltime = 0;
        // 2. 쿨타임 끝나면 서버한테 물어보고 갱신
        Ingame_Socket.Instance.FinishSkillDuration(skillData.skillId, skillStatus =>
        {
            if (skillStatus != null)
            {
                UpdateStack(skillStatus);
                if (skillStatus.remainCooltime > 0)
                {
                    StartCooltime(skillStatus.remainCooltime);
                }
            }

            UpdateStatus();
        });
    }

    // Duration
    void StartDuration(int stack, float duration)
    {
        this.duration = duration;
        isDurationRunning = true;

        Ingame.inst.eventManager.StartSkillDuration(skillData, stack, duration, initialDuration);
        UpdateStatus();
    }

    void OnFinishDuration()
    {
        AcLogger.Debug("OnFinishDuration");

        // isActivate and the duration are cleared before the server is asked, so the skill reads
        // as inactive while the reply is pending.
        isActivate = false;
        isDurationRunning = false;
        duration = 0;
        // 1. 지속시간 끝나면 서버한테 물어보고 갱신
        Ingame_Socket.Instance.FinishSkillDuration(skillData.skillId, skillStatus =>
        {
            if (skillStatus != null)
            {
                UpdateStack(skillStatus);
                if (skillStatus.remainCooltime > 0)
                {
                    StartCooltime(skillStatus.remainCooltime);
                }
            }

            UpdateStatus();
        });
    }
    
    // Action
    public string GetSkillName() { return skillData.GetName(); }
    public string GetSkillIcon() { return skillData.GetIconSprite(); }
    public int GetActivatedSkillId()
    {
        return skillData.skillId;
    }

    public virtual BlackSurvival.Model.VarietyLocation GetVarietyLocation()
    {
        return BlackSurvival.Model.VarietyLocation.None;
    }

    public string GetEffectSkillName()
    {
        return skillData.GetCaseByCaseName();
    }

    public virtual bool IsSpecialSound() { return false; }
    public virtual bool IsUsePanel() { return false; }
    public virtual bool IsCastEffectType() { return skillData.skillLogNotiType == SkillLogNotiType.Cast_Effect; }

    public virtual void OnActivate()
    {

    }
    
    /// <summary>
    /// Returns null when this context is not a T, because it uses the as operator.
    /// </summary>
    public T Casting<T>() where T : CharacterSkillContext
    {
        return this as T;
    }

    public bool isPerkSkill()
    {
        return GameDB.perk.isPerkSkill(GetSkillId());
    }
}
