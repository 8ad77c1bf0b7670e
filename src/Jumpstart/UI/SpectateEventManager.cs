/*
 * Acts as the hub for spectator events. Each section pairs a delegate type, a subscriber member
 * and a raise method that invokes only when the member is non-null. OnUpdate, OnFieldUpdate,
 * OnUpdateServerTime and OnReceiveLog are events, so outside code can only add or remove handlers
 * on them. The skill and time members are plain public delegate fields, so assigning one with =
 * replaces every handler already on it.
 */
using System;
using BlackSurvival;

public class SpectateEventManager
{    
    #region EVENTS ABOUT SPECTATE
    #region 전체 업데이트
    public delegate void UpdateHandler();
    public event UpdateHandler OnUpdate;
    public void UpdateAll()
    {
        if (OnUpdate != null)
            OnUpdate();
    }
    #endregion

    #region 필드 업데이트
    public delegate void UpdateFieldHandler(int fieldType);
    public event UpdateFieldHandler OnFieldUpdate;
    /// <summary>
    /// Passes the current player's field type, so Spectator.inst and its current player must be
    /// non-null whenever any handler is subscribed.
    /// </summary>
    public void UpdateFiled()
    {
        if (OnFieldUpdate != null)
            OnFieldUpdate(Spectator.inst.context.current.currentFieldType);
    }
    #endregion

    #region 서버 타임 업데이트
    public delegate void UpdateServerTimeHandler(double time);
    public event UpdateServerTimeHandler OnUpdateServerTime;
    public void UpdateServerTime(double time)
    {
        if (OnUpdateServerTime != null)
            OnUpdateServerTime(time);
    }
    #endregion

    #region 스킬 업데이트
    public delegate void UpdateSkillStatusHandler(long userNum, PlayerSkillContext ctx);
    public UpdateSkillStatusHandler OnUpdatePlayerSkillStatus;
    public void UpdatePlayerSkillStatus(long userNum, PlayerSkillContext ctx)
    {
        if (OnUpdatePlayerSkillStatus != null)
            OnUpdatePlayerSkillStatus(userNum, ctx);
    }
    #endregion

    #region 스킬 제거
    public delegate void RemoveSkillStatusHandler(long userNum, int skillId);
    public RemoveSkillStatusHandler OnRemovePlayerSkillStatus;

    public void RemovePlayerSkillStatus(long userNum, int skillId)
    {
        if (OnRemovePlayerSkillStatus != null)
            OnRemovePlayerSkillStatus(userNum, skillId);
    }
    #endregion

    #region 시간 진행
    public delegate void UpdateTimeHandler(System.DateTime date);
    public UpdateTimeHandler OnUpdateTime;
    #endregion

    #region 로그 추가
    public delegate void ReceiveLogHandler(BlackSurvival.Model.Spectator.BattleActionSet set);
    public event ReceiveLogHandler OnReceiveLog;

    public void ReceiveLog(BlackSurvival.Model.Spectator.BattleActionSet set)
    {
        if (OnReceiveLog != null)
            OnReceiveLog(set);
    }

    #endregion
    #endregion
}
