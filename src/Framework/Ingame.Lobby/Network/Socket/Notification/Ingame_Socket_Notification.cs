/*
 * Turns in-game and waiting-room socket notifications into typed payloads and reacts to them by
 * updating the player, game state, action log, sound and UI panels. DeserializeParam picks a model
 * type from the message's method name, and the handler methods below each take one of those model
 * types. Most handlers reach shared singletons such as Ingame.inst, Ingame_Socket.Instance and the
 * AcSingleton managers, and check for null before use or bail out early. Several handlers read or
 * set AcGameManager.p_modeStatus, so once one of them marks the game PLAYEND, the later ones skip
 * their work or return early. Text for the player almost always goes through MakeActionLog, which
 * does nothing unless the Ingame scene is loaded.
 */
using UnityEngine;
using System;
using System.Text;
using System.Diagnostics;
using System.Collections.Generic;

using BlackSurvival.Model;

/// <summary>
/// Notification subclass for the match socket, covering both the waiting room (join, leave, chat,
/// start) and the running match (fights, skills, restricted fields, deaths, wins).
/// </summary>
public class Ingame_Socket_Notification : Socket_Notification
{
    #region Eventhandle
    /// <summary>
    /// Maps the method string of an incoming message to the model type its payload is read into.
    /// Several methods share one model type, such as the three sound notices or the two
    /// restrict-field style notices. The result is returned as object, so the reader has to cast it
    /// back to the matching type.
    /// </summary>
    protected override object DeserializeParam(WebSocketMessage webSocketMsg)
    {
        // String switch on the method name, so spelling and case must match the server's method
        // exactly, or the message falls through to the unknown branch.
        switch (webSocketMsg.method)
        {
            // 유저가 방에 들어왔다
            case "userJoin": return GetNotificationParam<ChangeCharacter>(webSocketMsg);
            // 유저가 방에서 나갔다
            case "userLeft": return GetNotificationParam<ChangeCharacter>(webSocketMsg);
            // 대전 시작
            case "startGame": return GetNotificationParam<MyInfoData>(webSocketMsg);
            // readyGame and readyTeamGame carry no payload that is read here, so null is a valid
            // result for them, not an error.
            case "readyGame": return null;
            case "readyTeamGame": return null;
            // 스킬이 발동됐다 (소모 or 패시브)
            case "specialtyActivated": return GetNotificationParam<SkillStatusNoti>(webSocketMsg);
            // 스킬/패시브의 옵션이 갱신됐다 (스킬의 옵션 중 건수 타입의 갱신 알림)
            case "specialtyUpdated": return GetNotificationParam<SkillStatusNoti>(webSocketMsg);
            // 스킬/패시브의 지속시간이 다 되어 비활성화 되었다
            case "specialtyDeactivated": return GetNotificationParam<DeactivatedSkillResult>(webSocketMsg);
            // 채팅
            case "userChat": return GetNotificationParam<ChatModel>(webSocketMsg);
            // 전투
            case "fight": return GetNotificationParam<DamagedByUserAttack>(webSocketMsg);
            // 적이 다가옴
            case "alarmEncounterEnemy": return GetNotificationParam<EncounterEnemy>(webSocketMsg);
            // 소음
            case "noisySound": return GetNotificationParam<NoticeSound>(webSocketMsg);
            // 비명
            case "screamSound": return GetNotificationParam<NoticeSound>(webSocketMsg);
            // 총소리
            case "gunSound": return GetNotificationParam<NoticeSound>(webSocketMsg);
            // 몬스터 생성
            case "monsterGen": return GetNotificationParam<monsterGenNotice>(webSocketMsg);
            // 플레이어 사망
            case "dead": return GetNotificationParam<DeathInfoClass>(webSocketMsg); 
            // 캐릭터 능력치 갱신
            case "characterAbilityUpdated": return GetNotificationParam<CharacterAbilityUpdated>(webSocketMsg);
            // 금지구역 지정됨
            case "restrictField": return GetNotificationParam<RestrictFieldInfo>(webSocketMsg);
            // 승리
            case "win": return GetNotificationParam<GameEndNotice>(webSocketMsg);
            // 시스템 다운
            case "systemShutdown": return GetNotificationParam<SystemShutDownInfo>(webSocketMsg);
            // 적 발견
            case "enemyDetection": return GetNotificationParam<EnemyInformationNoti>(webSocketMsg);
            // 만렙한 무기
            case "veteranUpdated": return GetNotificationParam<VeteranNoti>(webSocketMsg);
            // 적 위치 변경
            case "enemyMoved": return GetNotificationParam<EnemyMovedNoti>(webSocketMsg);
            // 상태이상 발동
            case "statusEffectActivated": return GetNotificationParam<StatusEffectStatus>(webSocketMsg);
            // 상태이상 유지 새로고침
            case "statusEffectUpdated": return GetNotificationParam<StatusEffectStatus>(webSocketMsg);
            // 상태이상 해제
            case "statusEffectDeactivated": return GetNotificationParam<DeactivateStatusEffect>(webSocketMsg);
            // 지역특화 발동
            case "fieldControlActivated": return GetNotificationParam<FieldStatusNoti>(webSocketMsg);
            // 지역특화 종료
            case "fieldControlDeactivated": return GetNotificationParam<FieldStatusNoti>(webSocketMsg);
            // 스킬 로그 발동
            case "specialtyLogActivated": return GetNotificationParam<SpecialtyEffects>(webSocketMsg);
            // 스텟 갱신
            case "statUpdated": return GetNotificationParam<BuffStatNoti>(webSocketMsg);
            // 강제 자세 변경
            case "forceChangeStance": return GetNotificationParam<ChangeStanceNoti>(webSocketMsg);
            // 함정 폭발
            case "trapBomb": return GetNotificationParam<TrapBombNoti>(webSocketMsg);
            // 사용자 벤
            case "userBaned": return null;
            // 나타폰성공
            case "timeTrailExp": return GetNotificationParam<TimeTrailResult>(webSocketMsg);

            // 적 정보 갱신
            case "enemyInfomationList": return GetNotificationParam<EnemyInfoResult>(webSocketMsg);

            // 게임 진행 정보
            case "gameInfo": return GetNotificationParam<GameInfoResult>(webSocketMsg);
            
            // informationAll is read into its model, but the InformationAll handler below is an
            // empty virtual hook for subclasses.
            case "informationAll": return GetNotificationParam<InformationAllNoti>(webSocketMsg);

            // 해킹에 성공했다
            case "hacked": return GetNotificationParam<RestrictFieldInfo>(webSocketMsg);
            // fishingSuccess has no comment of its own; its payload goes to FishingResult and is
            // used by FishingSuccess.
            case "fishingSuccess": return GetNotificationParam<FishingResult>(webSocketMsg);

            // 서버에서 보낸 메세지 알림 noti
            case "exception": return GetNotificationParam<ExceptionResult>(webSocketMsg);
        }

        // Reached only when no case matched. The caller gets the same null as for the payload-less
        // methods, so only this log line tells an unknown method apart from a known empty one.
        AcLogger.LogError("Unknown Notification method = {0}", webSocketMsg.method);
        return null;
    }

    // 서버에 지연 시간 로그를 보냄
    private void SendHttpLatencyLog()
    {
        // Builds one latency record from the current user number plus max, min, average and sample
        // count from two sources, HTTP request timing in RequestDelegate and ping timing in
        // ArchPingChecker. Every statistic falls back to 0 when its singleton is missing, so the
        // report is still sent with zeros instead of throwing.
        RequestDelegate.request<object>(LobbyApi.latencyLog(new LatencyHttpModel(
        AcSingleton<AcPlayerInfo>.Instance.p_user.userNum,
        RequestDelegate.Instance == null ? 0 : RequestDelegate.Instance.GetMax(),
        RequestDelegate.Instance == null ? 0 : RequestDelegate.Instance.GetMin(),
        RequestDelegate.Instance == null ? 0 : RequestDelegate.Instance.GetAvg(),
        RequestDelegate.Instance == null ? 0 : RequestDelegate.Instance.GetCount(),
        ArchPingChecker.Instance == null ? 0 : ArchPingChecker.Instance.GetMax(),
        ArchPingChecker.Instance == null ? 0 : ArchPingChecker.Instance.GetMin(),
        ArchPingChecker.Instance == null ? 0 : ArchPingChecker.Instance.GetAvg(),
        ArchPingChecker.Instance == null ? 0 : ArchPingChecker.Instance.GetCount()
        )), (RequestDelegateError err, object res) =>
            {
                // On failure, only the error message is logged and the collected HTTP samples are
                // kept, so they stay in the next report.
                if (err != null)
                {
                    AcLogger.LogError(err.message);
                    return;
                }

                // On success, only the RequestDelegate statistics are reset, so the next report
                // covers new HTTP requests. The ping statistics are not cleared here.
                RequestDelegate.Instance.Clear();
            });
    }

    /// <summary>
    /// Shared entry point for action log text. Handlers can call it at any time, because it returns
    /// silently when the Ingame scene is not loaded, such as while still in the lobby.
    /// </summary>
    protected void MakeActionLog(string message)
    {
        // The scene check has to come first, because Ingame.inst and its event manager are only
        // used once the in-game scene is up.
        if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.Ingame) == false)
        {
            return;
        }

        Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, message);
    }

    /// <summary>
    /// Plays a named skill effect on the basic in-game panel, and does nothing if that panel does
    /// not exist yet.
    /// </summary>
    protected void ShowSkillEffect(string skillName)
    {
        if (Ingame_Panel<Ingame_Basic>.inst == null)
            return;
        Ingame_Panel<Ingame_Basic>.inst.SkillEffectPlay(skillName);
    }


    #region Inform
    /// <summary>
    /// Empty virtual hook; the informationAll payload is only acted on if a subclass overrides
    /// this.
    /// </summary>
    protected virtual void InformationAll(InformationAllNoti result)
    {
    }
    #endregion

    /// <summary>
    /// Treats a server exception notice as a lost connection. A message box is shown and, once the
    /// player confirms it, the game returns to the start scene.
    /// </summary>
    protected virtual void Exception(ExceptionResult result)
    {
        // A null result is logged but not returned on, so the player still gets the message box,
        // with "Unknown" as its detail.
        if (result == null)
        {
            AcLogger.LogError("[Ingame_Soceket.Notification.Exception] result is null");
        }

        // Filled in but not used further in this method.
        string userNickname = "Unknown";
        if (AcSingleton<AcPlayerInfo>.Instance.p_user != null)
            userNickname = AcSingleton<AcPlayerInfo>.Instance.p_user.nickname;

        // Takes the server's msg text when there is a result, so the box reads for example "[Noti]
        // <server msg>", or "[Noti] Unknown" when the result is null.
        string msg = "Unknown";
        if (result != null)
            msg = result.msg;

        // The scene change is inside the confirm callback, so the player stays on the current
        // scene until the box is dismissed, whatever button type is reported.
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("게임 서버와 접속이 끊겼습니다."), String.Format("[Noti] {0}", msg), AcE_MESSAGE_BOX_TYPE.ERROR_OK, (AcE_MESSAGE_BOX_CONFIRM_TYPE res) =>
        {
            AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
        });

    }

    /// <summary>
    /// Handles the start-game notice for both lobby matching and an already loaded in-game scene.
    /// Ingame.Init must run before any later handler uses Ingame.inst state, and the waiting-room
    /// UI is then moved on according to how the match was entered.
    /// </summary>
    protected void StartGame(MyInfoData _Data)
    {
        // Without data there is nothing to initialise Ingame with, so the whole start, including
        // scene changes, is skipped.
        if (_Data == null)
        {
            AcLogger.LogError("[StartGame] _Data is null");
            return;
        }

        // The play mode for the battle-start event comes from AcPlayerInfo while still outside the
        // Ingame scene, and from the running game otherwise. If the scene is loaded but
        // Ingame.inst is null, no event is logged.
        if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.Ingame) == false)
        {
            AcSingleton<EventLogger>.Instance.LogBattleStart(AcSingleton<AcPlayerInfo>.Instance.p_PlayMode, false);
        }
        else if (Ingame.inst != null)
        {
            AcSingleton<EventLogger>.Instance.LogBattleStart(Ingame.inst.game.PlayMode, false);
        }

        // The chat-block flag and the average league are copied from or into the waiting UI before
        // Ingame.Init, so the data handed to Init already carries the chat restriction.
        _Data.SetChatRestricted(AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_isBlockChat);
        AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.SetAvgLeague(_Data.avgLeague);

        // Builds the in-game state from the received MyInfoData; the handlers below depend on the
        // state it sets up.
        Ingame.Init(_Data);

        AcSingleton<EventLogger>.Instance.NewUserEvent(EventLogger.NewUserEventType.BattleStart);

        // A matching UI means the player came through the lobby. The latency report is sent once
        // here, at match start.
        if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI != null)
        {
            SendHttpLatencyLog();

            // A queue that is still waiting is finished as a successful match. Otherwise this is a
            // waiting room and its status moves forward.
            if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting())
            {
                AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.OnSuccessMatching();
            }
            else
            {
                // Two-step state change on repeated startGame notices: the first one sets
                // COUNT_DOWN, and one that arrives during COUNT_DOWN sets START.
                if (AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_waitRoomStatus == AcUIL_GameWaiting.AcE_STATE.COUNT_DOWN)
                {
                    AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_waitRoomStatus = AcUIL_GameWaiting.AcE_STATE.START;
                }
                else
                {
                    AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_waitRoomStatus = AcUIL_GameWaiting.AcE_STATE.COUNT_DOWN;
                }

                // Modes that need a room key get their matching-start buttons enabled again after
                // the status change.
                if (PlayModeExtension.IsNecessaryRoomKey(AcSingleton<AcPlayerInfo>.Instance.p_PlayMode))
                {
                    AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.EnableBtnsForMatchingStart(true);
                }
            }
        }
        else if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.Ingame) == false)
        {
            // Without a matching UI and outside the Ingame scene, the tutorial flag is cleared
            // before loading Ingame, so the new scene starts as a normal match.
            AcSingleton<AcTutorialManager>.Instance.isTutorial = false;
            AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.Ingame);
        }
    }

    /// <summary>
    /// Starts the basic panel's game and resets the in-game state machine. Both are optional, so
    /// the notice does no harm if either one has not been created yet.
    /// </summary>
    protected virtual void ReadyGame()
    {
        if (Ingame_Panel<Ingame_Basic>.inst != null)
        {
            Ingame_Panel<Ingame_Basic>.inst.StartGame(false);
        }

        if (Ingame_StateMachine.Instance != null)
        {
            Ingame_StateMachine.Instance.Init();
        }
    }


    #region Skill

    /// <summary>
    /// Applies an activated skill. Item-held skills and EFFECT-type skills take short paths, and
    /// all other skills are applied to the player's matching character skill context.
    /// </summary>
    protected void SpecialtyActivated(SkillStatusNoti skillStatusNoti)
    {
        if (skillStatusNoti == null)
        {
            AcLogger.LogError("[Ingame_Socket_Notification.SpecialtyActivated] skillStatusNoti is Null");
            return;
        }
        // Both the notice and its inner status are checked, because every later branch reads
        // skillStatus.skillData.
        SkillStatus skillStatus = skillStatusNoti.skillStatus;
        if (skillStatus == null)
        {
            AcLogger.LogError("[Ingame_Socket_Notification.SpecialtyActivated] skillStatus is Null");
            return;
        }

        // Skills held by items are stored as item skill contexts and get no action log or effect
        // here.
        if (skillStatus.skillData.holder == SkillHolder.ITEM)
        {
            Ingame.inst.player.AddItemSkillContext(skillStatus);
            return;
        }

        // EFFECT-type skills only produce a passive log line; no character skill context is looked
        // up or changed for them.
        if (skillStatus.skillData.skillType == SkillType.EFFECT)
        {
            MakePassiveLog(skillStatusNoti);
            return;
        }

        // FindSkillContext hands the context to the callback, and all updates below happen inside
        // it, so nothing is applied if no context matches the skill id.
        Ingame.inst.player.FindSkillContext(skillStatus.skillId, (CharacterSkillContext ctx) =>
        {
            if (skillStatusNoti.enemyInformation != null)
            {
                Ingame.inst.game.EnemyFindUpdated(skillStatusNoti.enemyInformation);
            }

            MakePassiveLog(skillStatusNoti);
            // The visual skill effect is shown only when the skill data asks for it on activation;
            // the log line above is written either way.
            if(ctx.skillData.skillActiveNotiType == SkillActiveNotiType.Activated)
                ShowSkillEffect(ctx.GetEffectSkillName());


            AcLogger.Debug("SpecialtyActivated: {0}, stack {1}, duration {2}", ctx.skillData.GetName(), skillStatus.stackCount, skillStatus.remainDuration);
            // Update runs before Activate, so the context holds the new stack count and durations
            // when activation reads them.
            ctx.Update(skillStatus);
            ctx.Activate(skillStatus);

            // 패시브 발동 음성
            if (AcSingleton<AcSoundManager>.Instance != null && ctx.GetActivateType() == SkillActivateType.Passive)
            {
                // A passive voice line is played in the player's skin voice, and only when the
                // sound manager exists and the context reports a Passive activate type.
                AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, Ingame.inst.player.SkinType,
                    AcE_CHARACTER_SITUATION.SKILL_PASSIVE, "");
            }
        });
    }

    /// <summary>
    /// Builds the localized passive-use action log for a skill notice. param1 always stays empty,
    /// param3 is the player's current field name, and param4 is the count of result items added.
    /// </summary>
    private void MakePassiveLog(SkillStatusNoti skillStatusNoti)
    {
        string param0 = String.Empty;
        string param1 = String.Empty;
        string param2 = String.Empty;
        // Reads the current field name unconditionally, so Ingame.inst.player and its field data
        // must exist when this runs.
        string param3 = Ingame.inst.player.CurrentfieldData.Name;

        int param4 = skillStatusNoti.resultItemAddCount;

        // The skill name is filled in only for non-EFFECT skills. EFFECT skills pass an empty
        // name, and the localized template for that skill id decides what to show.
        if (skillStatusNoti.skillStatus.skillData.skillType != SkillType.EFFECT)
        {
            param0 = skillStatusNoti.skillStatus.skillData.GetName();
        }

        // The item name comes from the item id when the notice has one, and from resultItem's data
        // otherwise. When both are missing, param2 stays empty.
        if (skillStatusNoti.item != null)
        {
            param2 = GameDB.item.Find(skillStatusNoti.item.Value).GetItemColorName();
        }
        else if (skillStatusNoti.resultItem != null)
        {
            param2 = skillStatusNoti.resultItem.ItemData.GetItemColorName();
        }

        // The template is chosen by the UsePassive sequence together with the skill id.
        string message = LocalizationDB.BattleActionLogger(FlushActionLogSequence.UsePassive, skillStatusNoti.skillStatus.skillId, param0, param1, param2, param3, param4);

        // Skills without a template give an empty string, and then no log line is written.
        if (String.IsNullOrEmpty(message))
            return;

        // Wraps the text in the same grey colour markup ([C9C9C9] ... [-]) used for fight log
        // lines.
        MakeActionLog(String.Format("[C9C9C9]{0}[-]", message));
    }


    /// <summary>
    /// 스킬 갱신
    /// </summary>
    /// <param name="skillStatusNoti"></param>
    protected void SpecialtyUpdated(SkillStatusNoti skillStatusNoti)
    {
        if (skillStatusNoti == null)
        {
            AcLogger.LogError("[Ingame_Socket.Notifications.SpecialtyUpdated] skillStatusNoti is null");
            return;
        }

        if (skillStatusNoti.skillStatus == null)
        {
            AcLogger.LogError("[Ingame_Socket.Notifications.SpecialtyUpdated] skillStatusNoti.skillStatus is null");
            return;
        }

        // From here on the status is known to be non-null, and the update follows the same
        // item/character split as SpecialtyActivated.
        SkillStatus skillStatus = skillStatusNoti.skillStatus;

        // Item-held skills update their item context and then log the skill's own action log text,
        // if it has any, instead of looking up a character context.
        if (skillStatus.skillData.holder == SkillHolder.ITEM)
        {
            Ingame.inst.player.UpdateItemSkillContext(skillStatus);

            if (skillStatus.skillData == null)
            {
                AcLogger.LogError("[Ingame_Socket.Notifications.SpecialtyUpdated] skillStatus.skillData is null");
                return;
            }

            // Only a non-empty action log text is written, so skills without one update silently.
            string actionLog = skillStatus.skillData.GetActionLog();
            if (String.IsNullOrEmpty(actionLog) == false)
            {
                MakeActionLog(actionLog);
            }

            return;
        }

        // Character skills get Update followed by Activate, just like activation, so stack count
        // and cooltime are refreshed through the same path.
        Ingame.inst.player.FindSkillContext(skillStatus.skillId, (CharacterSkillContext ctx) =>
        {
            AcLogger.Debug("SpecialtyUpdated: {0}, stack {1}, cooltime {2}", ctx.skillData.GetName(), skillStatus.stackCount, skillStatus.remainCooltime);
            ctx.Update(skillStatus);
            ctx.Activate(skillStatus);
        });
    }

    /// <summary>
    /// 비활성화
    /// </summary>
    /// <param name="result"></param>
    private void SpecialtyDeactivated(DeactivatedSkillResult result)
    {
        // A null result is logged and ignored, so a deactivation that cannot be read leaves the
        // skill context as it was.
        if (result == null)
        {
            AcLogger.LogError("Error! [IngameSocket.Notification] SpecialtyDeactivated : Result is Null");
            return;
        }

        // Copied out before the try, so the catch block can still report which skill id failed.
        int skillId = result.skillId;

        try
        {
            // The holder is read from GameDB by skill id, not from the notice, so a skill id
            // missing from GameDB ends up in the catch below.
            SkillData skillData = GameDB.skill.Find(result.skillId);
            if (skillData.holder == SkillHolder.ITEM)
            {
                Ingame.inst.player.RemoveItemSkillContext(result.skillId);
                return;
            }

            // Character skills are deactivated with the status sent in the notice; nothing happens
            // if no context matches the id.
            Ingame.inst.player.FindSkillContext(result.skillId, (CharacterSkillContext ctx) =>
            {
                AcLogger.Debug("SpecialtyDeactivated");
                ctx.Deactivate(result.skillStatus);
            });
        }
        catch (System.Exception e)
        {
            // Any exception during lookup or deactivation is logged with the skill id and message,
            // so the notification does not go further up the call stack.
            AcLogger.LogError("Error! [IngameSocket.Notification] SpecialtyDeactivated : {0}", skillId);
            AcLogger.LogError(e.Message);
        }
    }

    #endregion

    #region StatusEffect

    /// <summary>
    /// Adds or refreshes a status effect on the player and writes its action log. Payloads for
    /// skill id 5999 are dropped with a warning and do not reach the player.
    /// </summary>
    private void StatusEffectActivated(StatusEffectStatus statusEffectStatus)
    {
        if (Ingame.inst == null)
        {
            AcLogger.LogWarning("StatusEffectActivated:: Ingame is null");
            return;
        }

        // The same 5999 filter is used in all three status-effect handlers, so such effects are
        // never added, updated or removed here.
        if (statusEffectStatus.statusEffect.skillId == 5999) //맨손공격
        { AcLogger.LogWarning("[StatusEffectActivated] can't show icon"); return; }


        // The effect context is updated before the log, so the status shown matches the logged
        // text.
        Ingame.inst.player.UpdateEffectContext(statusEffectStatus.statusEffect);
        // GetActionLog is called twice, once to test it and once to log it; an empty or null text
        // writes nothing.
        if (!string.IsNullOrEmpty(statusEffectStatus.statusEffect.GetActionLog()))
        {
            MakeActionLog(statusEffectStatus.statusEffect.GetActionLog());
        }
    }

    /// <summary>
    /// Refreshes an existing status effect without writing an action log, unlike activation.
    /// </summary>
    private void StatusEffectUpdated(StatusEffectStatus statusEffectStatus)
    {
        if (Ingame.inst == null)
        {
            AcLogger.LogWarning("StatusEffectActivated:: Ingame is null");
            return;
        }

        if (statusEffectStatus.statusEffect.skillId == 5999) //맨손공격
        { AcLogger.LogWarning("[StatusEffectUpdated] can't show icon"); return; }


        // Uses the same UpdateEffectContext as activation; an update and an activation differ here
        // only in the log line.
        Ingame.inst.player.UpdateEffectContext(statusEffectStatus.statusEffect);
    }

    /// <summary>
    /// Removes a status effect by skill id through the event manager, with the same Ingame and 5999
    /// guards as activation.
    /// </summary>
    private void StatusEffectDeactivated(DeactivateStatusEffect statusEffectStatus)
    {
        if (Ingame.inst == null)
        {
            AcLogger.LogWarning("StatusEffectActivated:: Ingame is null");
            return;
        }

        if (statusEffectStatus.skillId == 5999)// 맨손공격
        {
            AcLogger.LogWarning("[StatusEffectDeactivated] can't show icon");
            return;
        }
        // Only the skill id from the notice is passed on.
        Ingame.inst.eventManager.StatusEffectDeactivated(statusEffectStatus.skillId);
    }

    #endregion

    #region FieldControl
    /// <summary>
    /// Applies a field-control effect that has started, writes its action log, and can end a cast
    /// for skill 13503.
    /// </summary>
    private void FieldControlActivated(FieldStatusNoti fieldStatusNoti)
    {
        // Nothing is applied while the player's current field type is 23 or 0.
        if (Ingame.inst.player.currentFieldType == 23 || Ingame.inst.player.currentFieldType == 0)
        {
            return;
        }

        // The event manager gets the full notice first; the log and the cast handling below use
        // its fieldStatusSet.
        Ingame.inst.eventManager.FieldStatusActivated(fieldStatusNoti);

        string actionLog = String.Empty;
        // GetActionLog reports through its return value whether there is text, so only field
        // effects that supply one are logged.
        if (fieldStatusNoti.fieldStatusSet.GetActionLog(out actionLog))
        {
            MakeActionLog(actionLog);
        }

        // Both a skillData and the skill id 13503 are needed before the cast is touched.
        if  (fieldStatusNoti.fieldStatusSet.skillData != null && fieldStatusNoti.fieldStatusSet.skillId == 13503)//긴급신호전송
        {
            if (MonoBehaviourInstance<CastingUI>.inst == null)
                return;

            // The cast is ended through the socket only when the casting UI exists and
            // GetRestStatus(false) is true.
            if (MonoBehaviourInstance<CastingUI>.inst.GetRestStatus(false))
            {
                Ingame_Socket.Instance.EndCast();
            }
        }
    }

    /// <summary>
    /// Removes a field-control effect in two steps on the event manager, first the field status and
    /// then the field effect, both with the same notice.
    /// </summary>
    private void FieldControlDeactivated(FieldStatusNoti fieldStatusEffect)
    {
        // Unlike activation, no field-type check is made here, so deactivation is always
        // forwarded.
        Ingame.inst.eventManager.FieldStatusDeactivated(fieldStatusEffect);
        Ingame.inst.eventManager.FieldEffectDeactivated(fieldStatusEffect);
    }
    /// <summary>
    /// Plays a skill-log effect or sound when the notice enables one, and writes the notice's
    /// action log either way.
    /// </summary>
    private void SpecialtyLogActivated(SpecialtyEffects effects)
    {
        // With enableEffect false, only the action log part below runs.
        if (effects.enableEffect)
        {
            AcLogger.DebugHighlight("ACTIVE");
            SkillData skilldata = GameDB.skill.Find(effects.skillId);
            // The effect style comes from the skill data in GameDB, found by the notice's skill
            // id, not from the notice.
            switch (skilldata.skillLogNotiType)
            {
                case SkillLogNotiType.Cast_Effect:
                case SkillLogNotiType.Standalone_Effect:
                    Ingame.inst.eventManager.SpecialtyLogEffect(effects.skillId, effects.duration, skilldata.skillLogNotiType);
                    break;

                default:
                    // Any other log type plays a specialty sound effect with the notice's
                    // activation count instead of a timed effect.
                    AcSingleton<AcSoundManager>.Instance.PlaySkillEffect(AcE_SKILL_EFFECT_TYPE.SPECIALTY, effects.skillId, effects.activateCount);
                    break;
            }
        }
        // An empty action log ends the handler after the effect, so an effect can play without any
        // log line.
        string actionLog = effects.GetActionLog();
        if (String.IsNullOrEmpty(actionLog))
            return;

        MakeActionLog(actionLog);
    }
    #endregion

    #region FindBuff
    /// <summary>
    /// Writes a multi-line action log for a stat buff, listing only the stats that went up, and
    /// then plays the effect of skill 2014.
    /// </summary>
    private void StatUpdated(BuffStatNoti buffStat)
    {
        // The text is built as a localized heading, a newline, and then the gains in parentheses.
        StringBuilder statLog = new StringBuilder();
        statLog.Append(LocalizationDB.Dynamic("두엔테발동"));
        statLog.Append(Environment.NewLine);
        statLog.Append("(");
        // Each stat is added only when its value is above zero. With attack 5, defence 0, health
        // 20 and stamina 0, the list is attack and health, and the line reads "(attack +5, health
        // +20)" with localized names.
        List<string> statNoti = new List<string>();
        if (buffStat.totalAttackPoint > 0)
        {
            statNoti.Add(string.Format("{0} +{1}", LocalizationDB.Dynamic("공격력"), buffStat.totalAttackPoint));
        }
        if (buffStat.totalDefencePoint > 0)
        {
            statNoti.Add(string.Format("{0} +{1}", LocalizationDB.Dynamic("방어력"), buffStat.totalDefencePoint));
        }
        if (buffStat.maxHealth > 0)
        {
            statNoti.Add(string.Format("{0} +{1}", LocalizationDB.Dynamic("체력"), buffStat.maxHealth));
        }
        if (buffStat.maxStamina > 0)
        {
            statNoti.Add(string.Format("{0} +{1}", LocalizationDB.Dynamic("스테미너"), buffStat.maxStamina));
        }
        // Entries are joined with ", " and there is no separator after the last one. If no stat is
        // positive, the line is just "()".
        for (int i = 0; i < statNoti.Count; i++)
        {
            statLog.Append(statNoti[i]);
            if (i < statNoti.Count - 1)
            {
                statLog.Append(", ");
            }
        }
        statLog.Append(")");

        MakeActionLog(statLog.ToString());

        // The effect name is read from GameDB skill 2014 on every call, so that skill must exist
        // in the database.
        ShowSkillEffect(GameDB.skill.Find(2014).GetCaseByCaseName());//두엔테
    }
    #endregion

    /// <summary>
    /// 유저를 방에 초대합니다.
    /// </summary>
    protected void UserJoin(ChangeCharacter result)
    {
        // Null notices are logged and dropped before the waiting UI is touched.
        if (result == null)
        {
            AcLogger.LogError("[Ingame_Socket.Notification.UserJoin] result is null");
            return;
        }
        // The join list is refreshed before the new user is added, and the new user's character,
        // perk ids and title code are then passed to the waiting UI.
        AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_partTeam.CoveringJoinUserList();
        AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.JoinUser(result.character, result.perkIdList, result.titleCode);
    }

    /// <summary>
    /// ex) 유저가 방에서 나갔습니다.
    /// </summary>
    protected virtual void UserLeft(ChangeCharacter result)
    {
        // A null notice is logged and ignored; otherwise the result is assumed to carry a
        // character with a nickname.
        if (result == null)
        {
            AcLogger.LogError("[Ingame_Socket.Notification.UserLeft] result is null");
            return;
        }
        
        // Reads the nickname before the scene check, because the in-game branch below needs it.
        string userNickName = result.character.userNickname;

        // In the lobby, the waiting UI removes the leaving character. Anywhere else, the departure
        // is written to the action log and passed to the result-players panel when that panel
        // exists.
        if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene))
        {
            AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_partTeam.CoveringJoinUserList();
            AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.DeleteLastLeftUser(result.character);
        }
        else
        {
            // Calls the event manager directly rather than MakeActionLog, so only Ingame.inst is
            // checked and there is no check of which scene is loaded.
            if (Ingame.inst != null)
            {
                Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, LocalizationDB.StringFormat("{0}님이 방에서 나갔습니다.", userNickName));
            }

            if (Ingame_Panel<Ingame_Result_Players>.inst != null)
                Ingame_Panel<Ingame_Result_Players>.inst.UserLeft(userNickName);
        }
    }

    /// <summary>
    /// 채팅(ReceiveChat)
    /// </summary>
    protected virtual void UserChat(ChatModel _Chat)
    {
        // Null chats are dropped silently, without a log.
        if (_Chat == null) return;

        // The message is run through the swear-word filter before either path below, so the lobby
        // and the in-game chat both show the filtered text.
        if (SwearWordManager.Instance != null)
        {
            _Chat.message = SwearWordManager.Instance.CheckAndReplaceChat(_Chat.message);
        }

        // In the lobby, chat is shown only while the game-waiting UI scene is current. Otherwise
        // it is discarded, and the method returns in both cases.
        if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene))
        {
            if (AcSingleton<AcUIManager>.Instance.p_curUIScene == AcE_UI_SCENE.L_GameWaiting)
            {
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_CHAT);

                AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_chat.UpdateChat(_Chat.userNick, _Chat.message);
            }
            return;
        }

        // Outside the lobby, chat needs a running Ingame instance.
        if (Ingame.inst == null) return;

        // A muted sender's message is dropped only for chat types 0 and 10; other types from muted
        // users are still shown.
        if (Ingame.inst.player.IsMuteUser(_Chat.userNick))
        {
            if (_Chat.chatType == 0 || _Chat.chatType == 10)
            {
                return;
            }
        }

        // The chat sound plays even when no chatting panel exists to show the text.
        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_CHAT);

        if (Ingame_Panel<ChattingManager>.inst != null)
            Ingame_Panel<ChattingManager>.inst.ChatTextAdd(_Chat.userNick, _Chat.message, (BlackSurvival.Model.ChatType)_Chat.chatType, _Chat.chatSubType);
    }

    /// <summary>
    /// Sets the waiting room status to EXIT_BAN; this method is private and no handler in this
    /// class calls it.
    /// </summary>
    private void ExitBan()
    {
        AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_waitRoomStatus = AcUIL_GameWaiting.AcE_STATE.EXIT_BAN;
    }

    /// <summary>
    /// Applies a new restricted-field step: day/night, the countdown, the field lists, the lab
    /// state, player stat refreshes, action logs and an announcement.
    /// </summary>
    private void RestrictField(RestrictFieldInfo _Data)
    {
        if (_Data == null)
        {
            AcLogger.LogWarning("[Notification.RestrictField] null parameter");
            return;
        }

        if (Ingame.inst == null)
        {
            AcLogger.LogWarning("[Notification.RestrictField] null Ingame.inst");
            return;
        }
        if (Ingame.inst.game == null)
        {
            AcLogger.LogWarning("[Notification.RestrictField] null Ingame.inst.game");
            return;
        }

        // Day/night is set before the field lists, from the same notice.
        Ingame.inst.game.SetNight(_Data.isNight);

        // 금지 구역 타이머 업데이트
        if (Ingame_Socket.Instance != null)
            Ingame_Socket.Instance.SetLeftTime(_Data.fieldRestrictRemainSec);

        // 새로 변경된 금지구역으로 변경
        Ingame.inst.game.SetFieldInfo(_Data.restrictedFieldTypes, _Data.willRestrictFieldTypes, _Data.remainRestrictionCounts, _Data.restrictionFieldStep);

        if (MonoBehaviourInstance<BackGroundMapEffect>.inst != null)
        {
            MonoBehaviourInstance<BackGroundMapEffect>.inst.SetRestrictionAlert();
        }

        // The lab is closed when field type 11 is now restricted and it is currently open, unless
        // the player stands in field type 23.
        if (Ingame.inst.player.currentFieldType != 23
            && _Data.restrictedFieldTypes.Contains(11)//연구시설
            && Ingame.inst.game.IsOpenLab)
        {
            Ingame.inst.game.SetIsOpenLab(false);
        }

        // The log text starts empty, so step 1 with no character ability data writes an empty
        // action log line.
        System.Text.StringBuilder statLog = new System.Text.StringBuilder();
        // Step 1 adds no step line. At step 3, the step number shown is 2, because step minus one
        // is used.
        if (_Data.restrictionFieldStep != 1)
        {
            statLog.Append(string.Format(LocalizationDB.Dynamic("{0}회차 금지구역이 지정되었다."), _Data.restrictionFieldStep - 1));
        }

        // Player level, exp, offence and defence, health, stamina and weapon familiarity are
        // refreshed only when the notice has character ability data and the player exists.
        if (_Data.characterAbility != null && Ingame.inst.player != null)
        {
            Ingame.inst.player.UpdateLevelAndExp(_Data.characterAbility.level, _Data.characterAbility.exp);
            Ingame.inst.player.UpdateBattleAbility(_Data.characterOffence, _Data.characterDefence); //바른생활 보너스 전투력 갱신 offence defence

            if (_Data.characterStatUpdate != null)
            {
                Ingame.inst.player.AddHealth(_Data.characterStatUpdate.health, _Data.characterStatUpdate.maxHealth);
                Ingame.inst.player.AddStamina(_Data.characterStatUpdate.stamina, _Data.characterStatUpdate.maxStamina);
            }

            statLog.Append("\n");
            statLog.Append(LocalizationDB.Dynamic("새로운 금지구역"));

            // A weapon type of 0 means no weapon familiarity change.
            if (_Data.weaponType != 0)
            {
                Ingame.inst.player.UpdateFamiliarity(_Data.weaponType, _Data.weaponValue);
            }
        }
        else
        {
            AcLogger.LogWarning("[SceneState.RestrictField] characterAbility is null");
        }

        // Written through MakeActionLog, so this and the reopen notice below are dropped when the
        // Ingame scene is not loaded.
        MakeActionLog(statLog.ToString());

        // When the step equals the game's reopen step, an extra line is written.
        if (_Data.restrictionFieldStep == Ingame.inst.game.GetReopenFieldStep)
        {
            MakeActionLog(string.Format(LocalizationDB.Dynamic("지금부터 금지구역은 재개방되지 않는다.")));
        }


        // Announces the step as step minus one, and only when that is positive. Step 1 plays
        // nothing, and step 3 calls PlayAnnounceBan(2) on the socket instance.
        if(_Data.restrictionFieldStep - 1 > 0)
            Ingame_Socket.Instance.PlayAnnounceBan(_Data.restrictionFieldStep - 1);
    }

    /// <summary>
    /// Plays the restricted-field megaphone announcement for a step, using step minus one as the
    /// clip index.
    /// </summary>
    public void PlayAnnounceBan(int step)
    {
        // The index must be a defined AcE_BAN_KEY value; otherwise nothing plays. For example,
        // step 2 plays index 1 only if 1 is a defined key.
        if (AcEnum.IsDefinedInt<AcE_BAN_KEY>(step - 1) == false)
        {
            return;
        }

        AcSingleton<AcSoundManager>.Instance.PlayIngameAnnounce(AcE_ANNOUNCE_VOICE_TYPE.alarm_megaphone_ban, step - 1);
    }
    // 해킹 성공
    private void Hacked(RestrictFieldInfo result)
    {

        if (result == null)
        {
            AcLogger.LogError("[Ingame_Socket.Notifications.Hacked] result is null");
            return;
        }

        // The hack message is written directly through the event manager, so only Ingame.inst is
        // needed, not the scene check in MakeActionLog.
        Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, LocalizationDB.Dynamic("누군가 해킹에 성공했습니다. 일정시간동안 모든 금지구역이 해제됩니다."));
        // 금지구역 모두 리프레시
        RestrictField(result);
        // Must come after the RestrictField(result) call just above, which can close the lab when
        // field type 11 is restricted, so that the lab ends up open after a hack.
        Ingame.inst.game.SetIsOpenLab(true);//외부 1차 정식 버전 재개방되는 시설을 항상 재개방되도록 노출
        Ingame.inst.eventManager.AnimationUpdate("E_surprise");

    }
    /// <summary>
    /// Logs a detection through a passive and field skill logger, then updates the enemy list with
    /// the single enemy info and every entry of the enemy info list the notice carries.
    /// </summary>
    private void EnemyDetection(EnemyInformationNoti enemyInformationNoti) // 전술감지를 위한 전체 적정보리스트
    {
        AcLogger.Debug("[Notification.EnemyDetection]");
        EnemyInfomation info = enemyInformationNoti.enemyInformation;
        // The current skill data for skill 2009 is read from the basic panel, so that panel must
        // exist when this notice arrives.
        SkillData skillData = Ingame_Panel<Ingame_Basic>.inst.GetCurrentSkillData(2009);

        // The detection log is recorded before the enemy list changes and is only written out by
        // FlushAll at the end.
        var passiveLogger = new PassiveAndFieldSkillActionLogger();
        passiveLogger.MakeDetectionLog(enemyInformationNoti, skillData);

        if (info != null)
        {
            Ingame.inst.game.EnemyFindUpdated(info);
        }
        // A null or empty list leaves the enemy list with only the single info applied above.
        if (enemyInformationNoti.enemyInformations != null && enemyInformationNoti.enemyInformations.Count > 0)
        {
            for (int i = 0; i < enemyInformationNoti.enemyInformations.Count; ++i)
                Ingame.inst.game.EnemyFindUpdated(enemyInformationNoti.enemyInformations[i]);
        }
        // Writes out everything the logger collected for this notice.
        passiveLogger.FlushAll();
    }
    // 3.5.1 전투 결과 알림
    public virtual void Fight(DamagedByUserAttack _Data)
    {
        // A null fight notice is dropped with a warning, before any battle, stat or UI change.
        if (_Data == null)
        {
            AcLogger.LogWarning("[Notification.Fight] null parameter");
            return;
        }

        // Whatever the outcome, a fight cancels the player's rest when the casting UI reports a
        // rest of a cancelable type. The casting UI is used without a null check, so it must
        // exist.
        AcLogger.Log("[Notification.Fight] EnemyNickname: {0}", _Data.enemyNickname);

        //전투 중단(후드 기침, 후드 기절, 연막, 플래시)
        if (MonoBehaviourInstance<CastingUI>.inst.GetRestStatus(true) && MonoBehaviourInstance<CastingUI>.inst.IsCancelType())
        {
            MonoBehaviourInstance<CastingUI>.inst.OnEventEndRest();
        }

        // Enemy info, the battle counter, fight logs and weapon-wear effects run inside the try,
        // so an exception there is logged and the stat refresh and death handling below still run.
        try
        {
            // The enemy is added or refreshed only when the enemy's result names an attacker that
            // is not marked isMANLESS_ROBOT.
            if ((null != _Data.enemyFightResult) && (null != _Data.enemyFightResult.attackerInfo) && _Data.enemyFightResult.attackerInfo.isMANLESS_ROBOT == false)
            {
                Ingame.inst.game.EnemyFindUpdated(_Data.enemyInformation); //맨손로봇이 아닌 적에게 데이터를 얻어  정보 리스트에 새로 추가하는 역할
            }

            // BattleUserInfo is built from the enemy info in every case, but is only used by the
            // counter call below.
            BattleUserInfo battleUserInfo = new BattleUserInfo(_Data.enemyInformation);
            // The battle manager's counter runs only when there is a result for this player. When
            // that result has attacker info, the enemy info is refreshed a second time.
            if (_Data.myFightResult != null)
            {
                SingletonMonoBehaviour<BattleManager>.Instance.Counter(_Data.fightInfoList, _Data.myFightResult, _Data.enemyFightResult, _Data.items, battleUserInfo);

                if ((_Data.myFightResult != null) && (null != _Data.myFightResult.attackerInfo))
                {
                    Ingame.inst.game.EnemyFindUpdated(_Data.enemyInformation);
                }
            }

            // Only fight entries where this player attacked or defended are logged, in grey colour
            // markup, in list order.
            if (_Data.fightInfoList != null)
            {
                for (int i = 0; i < _Data.fightInfoList.Count; i++)
                {
                    if (_Data.fightInfoList[i].IsMyAttack() || _Data.fightInfoList[i].IsMyDefence())
                    {
                        Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, String.Format("[C9C9C9]{0}[-]", _Data.fightInfoList[i].GetActionLog()));
                    }
                }
            }
            // Weapon destruction and near-breakage from this player's own result each add their
            // own event effect, and both can fire in one fight.
            if (_Data.myFightResult != null)
            {
                if (_Data.myFightResult.weaponDestroyed)
                {
                    Ingame_Panel<EventEffect>.inst.AddNewEventEffect(EventEffectType.BROKEN_WEAPON);
                }

                if (_Data.myFightResult.weaponAlmostBroken)
                {
                    Ingame_Panel<EventEffect>.inst.AddNewEventEffect(EventEffectType.HALF_BROKEN_WEAPON);
                }
            }
        }
        catch (System.Exception e)
        {
            AcLogger.LogException(e);
        }

        // 전투력, 스텟, 경험치 등 notification의 내용에 따라 갱신
        if (Ingame_Panel<Ingame_Basic>.inst != null)
        {
            // Runs only when the basic panel exists. Level, exp, offence, defence, health and
            // stamina are taken from the notice's characterAbility, so that object must be
            // present.
            Ingame.inst.player.UpdateLevelAndExp(_Data.characterAbility.level, _Data.characterAbility.exp);
            Ingame.inst.player.UpdateBattleAbility(_Data.characterOffence, _Data.characterDefence);
            Ingame.inst.player.UpdateCharacterHealth(_Data.characterAbility.health, _Data.characterAbility.maxHealth);
            Ingame.inst.player.UpdateCharacterStamina(_Data.characterAbility.stamina, _Data.characterAbility.maxStamina);
        }

        //탈진
        if (_Data.exhaust)
        {
            // The exhaustion effect and a log line with the damage taken from health instead of
            // stamina are shown when the notice sets exhaust.
            AcLogger.Debug("[EXHAUST]");
            Ingame_Panel<EffectManager>.inst.OnStartExhaust();
            Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, LocalizationDB.StringFormat("탈진하여 스태미너 대신 체력이 {0} 감소하였다.", _Data.exhaustDamage));
        }

        //적의 시전 스킬로 피해를 입었을 때
        if (_Data.enemyCast != null && _Data.enemyCast.CastSkillCode != 5068 && _Data.enemyCast.CastSkillCode != 3031)
        {
            // Damage from an enemy cast is forwarded unless the cast skill code is 5068 or 3031.
            Ingame.inst.eventManager.Damaged(_Data.enemyCast.CastSkillCode);
        }
        //내가 죽었을 경우 이펙트
        if (_Data.enemyFightResult != null && _Data.enemyFightResult.attackerInfo != null && _Data.enemyFightResult.defenderInfo != null)
        {
            // Death is read from the enemy's fight result, which also needs attacker and defender
            // info. In the scenario mode the player is revived and the handler goes on.
            if (_Data.enemyFightResult.IsDead() == true)
            {
                if (Ingame.inst.game.PlayMode == PlayMode.SCENARIO)
                {
                    Ingame_Socket.Instance.ReviveForPractice();
                }
                else
                {
                    // Outside the scenario mode, PLAYEND is set first, so other handlers that
                    // check the mode status stop reacting once the player is dead.
                    AcSingleton<AcGameManager>.Instance.p_modeStatus = AcE_GAME_MODE.PLAYEND;
                    if (Ingame.inst.game.gameStatus == GameContext.IngameStatus.Battle)
                    {
                        SingletonMonoBehaviour<BattleManager>.Instance.ForceEndBattle();
                    }

                    AcLogger.Debug(string.Format("[Notification.Fight] Reason: {0} Enemy: {1}", _Data.enemyFightResult.defenderInfo.deadReasonResult.type, _Data.enemyNickname));
                    // The hack-status checker is told about the death when one exists.
                    if (Ingame_Socket.Instance.CheckHackStatus != null)
                    {
                        Ingame_Socket.Instance.CheckHackStatus.SetDeadStatus(true);
                    }

                    Ingame_Panel<GameOverEffect>.inst.SetupDeadResult(_Data.enemyFightResult.defenderInfo.deadReasonResult);
                    Ingame_Panel<EffectManager>.inst.OnStartHitEffect(true);
                    MonoBehaviourInstance<BackGroundMapEffect>.Instance.MoveLeftRight(false);

                    // The game-over result, hit effect, map shake and event effect are set up
                    // before GameLose is called.
                    Ingame_Socket.Instance.ShowEventEffect(_Data);
                    Ingame_Panel<GameOverEffect>.inst.GameLose();
                    // Returns here, so after a death nothing below runs: no wounds, no equipment
                    // update and no damage animation.
                    return;
                }
            }
            else
            {
                // 상처 갱신, 내 적용 부분
                if (_Data.enemyFightResult.HasWound() && _Data.enemyFightResult.woundList != null)
                {
                    for (int i = 0; i < _Data.enemyFightResult.woundList.Count; ++i)
                    {
                        Ingame.inst.player.AddWound(_Data.enemyFightResult.woundList[i]);
                    }
                }

                // When the player survived, wear on the player's weapon comes from the enemy's
                // fight result, as in the own-result block above.
                if (_Data.enemyFightResult.weaponDestroyed)
                {
                    Ingame_Panel<EventEffect>.inst.AddNewEventEffect(EventEffectType.BROKEN_WEAPON);
                }
                if (_Data.enemyFightResult.weaponAlmostBroken)
                {
                    Ingame_Panel<EventEffect>.inst.AddNewEventEffect(EventEffectType.HALF_BROKEN_WEAPON);
                }
            }
        }

        // Also catches a PLAYEND status set earlier by another handler, such as Dead or Win, not
        // only one set in this call.
        if (AcSingleton<AcGameManager>.Instance.p_modeStatus == AcE_GAME_MODE.PLAYEND)
        {
            //죽었을 때 보관함 갱신 스킵
            return;
        }

        //보관함
        MonoBehaviourInstance<IngameUIManager>.inst.CloseCharInfo();
        // The character info panel is closed before equipment is updated, whether or not the
        // notice has equipment.
        if (_Data.equipments != null)
        {
            Ingame.inst.player.UpdateEquipments(_Data.equipments);
        }

        // 전투 정보 업데이트
        if (Ingame.inst.game.gameStatus == GameContext.IngameStatus.Battle)
        {
            Ingame.inst.eventManager.UpdateBattle();
        }

        // The event effect is shown only when the enemy result has both attacker and defender
        // info.
        if ((_Data.enemyFightResult != null) && (_Data.enemyFightResult.attackerInfo != null) && _Data.enemyFightResult.defenderInfo != null)
        {
            Ingame_Socket.Instance.ShowEventEffect(_Data);
        }

        // The damage animation plays at the end of every fight that did not end the game.
        Ingame.inst.eventManager.AnimationUpdate("damage");
    }
    /// <summary>
    /// Turns an encounter type into a localized action log key. Types other than 1 and 2 leave the
    /// key empty and write nothing.
    /// </summary>
    private void AlarmEncounterEnemy(EncounterEnemy encounterEnemy)//바른생활
    {
        string actionlog = "";
        if (encounterEnemy.encounterType == 1)//바른생활
        {
            actionlog = "no_rush_alarm1";
        }
        else if (encounterEnemy.encounterType == 2)//Kamikaze
        {
            actionlog = "no_rush_alarm2";
        }

        // Only a non-empty key is looked up and logged.
        if (!actionlog.Equals(""))
        {
            MakeActionLog(LocalizationDB.Dynamic(actionlog));
        }
    }

    // 자동 소음 알림 ( 특정 필드 )
    private void NoisySound(NoticeSound _Type)
    {
        if (_Type == null)
        {
            AcLogger.LogWarning("[Notification.NoisySound] null parameter");
            return;
        }

        AcLogger.Log("[Notification.NoisySound] {0} ", _Type);

        // Field type 0 gives no location, so no notice is shown.
        if (_Type.fieldType == 0)
            return;

        // Sounds are ignored once the game has reached PLAYEND.
        if (AcSingleton<AcGameManager>.Instance.p_modeStatus == AcE_GAME_MODE.PLAYEND)
        {
            return;
        }

        // The field name is taken from GameDB, so the field type must exist there.
        FieldTypeData data = GameDB.fieldType.Find(_Type.fieldType);
        MakeActionLog(LocalizationDB.StringFormat("actionlog/notice/fuss", data.Name));

        if (Ingame_Panel<EventEffect>.inst != null)
            Ingame_Panel<EventEffect>.inst.AddNewEventEffect(EventEffectType.NOISY);
    }

    // 자동 비명 알림(특정 필드)
    private void ScreamSound(NoticeSound _Type)
    {
        if (_Type == null)
        {
            AcLogger.LogWarning("[Notification.ScreamSound] null parameter");
            return;
        }

        AcLogger.Log("[Notification.ScreamSound] {0} ", _Type);

        // Same guards and flow as NoisySound, but with the scream log key and the SCREAM event
        // effect.
        if (_Type.fieldType == 0)
            return;

        if (AcSingleton<AcGameManager>.Instance.p_modeStatus == AcE_GAME_MODE.PLAYEND)
        {
            return;
        }
        // The field data is looked up by the notice's field type before the localized log line is
        // built.
        FieldTypeData data = GameDB.fieldType.Find(_Type.fieldType);
        MakeActionLog(LocalizationDB.StringFormat("actionlog/notice/scream", data.Name));

        if (Ingame_Panel<EventEffect>.inst != null)
            Ingame_Panel<EventEffect>.inst.AddNewEventEffect(EventEffectType.SCREAM);
    }

    // 자동 총소리 알림(특정 필드)
    public void GunSound(NoticeSound noticeSound)
    {
        if (noticeSound == null)
        {
            AcLogger.LogError("[Notification.GunSound] null parameter");
            return;
        }

        AcLogger.Log("[Notification.GunSound] {0} ", noticeSound.ToString());

        // Same guards as the other sound notices; only the log key and the event effect type
        // differ.
        if (noticeSound.fieldType == 0)
            return;

        if (AcSingleton<AcGameManager>.Instance.p_modeStatus == AcE_GAME_MODE.PLAYEND)
        {
            return;
        }

        // The field name is looked up from GameDB by field type, as in the other sound handlers.
        FieldTypeData data = GameDB.fieldType.Find(noticeSound.fieldType);
        MakeActionLog(LocalizationDB.StringFormat("actionlog/notice/gunshot", data.Name));

        if (Ingame_Panel<EventEffect>.inst != null)
            Ingame_Panel<EventEffect>.inst.AddNewEventEffect(EventEffectType.GUN_SHOT_SOUND);
    }
    /// <summary>
    /// Writes one action log line for each generated monster whose value is defined in the Monster
    /// enum.
    /// </summary>
    public void MonsterGen(monsterGenNotice genNotice)
    {
        if (genNotice == null)
        {
            AcLogger.LogError("[Ingame_Socket_Notification.monsterGen] genNoti is Null");
            return;
        }
        if (genNotice.genMonsterList == null)
        {
            AcLogger.LogError("[Ingame_Socket_Notification.monsterGen] getnMonsterList is Null");
            return;
        }
        // Monsters with values outside the enum are skipped without a log line.
        foreach (FieldMonster item in genNotice.genMonsterList)
        {
            // Only values defined in the Monster enum get a spawn log line; others are skipped
            // silently.
            if (AcEnum.IsDefined<Monster>(item.monster))
            {
                MakeActionLog(item.monster.GetMonsterGenActionLog());
            }
        }
    }
    // 캐릭터 사망
    public virtual void Dead(DeathInfoClass _DeadInfo)
    {
        // A null death notice is dropped with a warning.
        if (_DeadInfo == null)
        {
            AcLogger.LogWarning("[Notification.Dead] null parameter");
            return;
        }

        // A death notice that arrives while still in the lobby means the match never started, and
        // the lobby is cleaned up instead of showing a game over.
        if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene))
        {
            // For queue matches, a notice without a death reason only logs how many other players
            // are listed and changes nothing.
            if(PlayModeExtension.IsQueueMatch(AcSingleton<AcPlayerInfo>.Instance.p_PlayMode))
            {
                // A missing death reason returns before any cleanup, so the waiting state stays as
                // it is.
                if(_DeadInfo.deadReasonResult == null)// 나를 제외한 모든인원 Dead 노티
                {
                    AcLogger.LogWarning("[Notification.Dead] deadReasonResult is null");
                    if(_DeadInfo.deathInformations != null && _DeadInfo.deathInformations.Count > 0)
                    {
                        AcLogger.LogWarning("[Notification.Dead] other player is dead / count = {0}", _DeadInfo.deathInformations.Count);
                    }
                    return;
                }
                // A NoAction reason clears the waiting state, closes the client and socket,
                // returns to the lobby UI and shows a notice. Any other reason is only logged.
                if(_DeadInfo.deadReasonResult.type == DeadReasonResult.Type.NoAction)
                {
                    AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_waitRoomStatus = AcUIL_GameWaiting.AcE_STATE.NONE; //대전대기 상태 해제
                    AcLogger.LogWarning("[Notification.Dead] deadReason is NoAction");
                    // ingameClientComp is closed before the socket is destroyed with a 0 delay and
                    // then closed.
                    ingameClientComp.Close();
                    Ingame_Socket.Instance.DestroySocket(0f);
                    Ingame_Socket.Instance.CloseSocket();
                    AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Lobby, AcE_UI_PART.None);
                    AcLogger.Debug("랭크대전 재접속 시도1_8명 이상일때 DEAD");
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("시작조건을 만족하지 못해\\n로비로 돌아왔습니다.", "알림", AcE_MESSAGE_BOX_TYPE.ERROR_OK);
                }
                else
                {
                    AcLogger.Debug("랭크대전 재접속 시도2_X / " + _DeadInfo.deadReasonResult.type.ToString());
                }

                // On every queue-match path that reaches here, the lobby background music is
                // restarted from the inventory's lobby BGM.
                AcSingleton<AcSoundManager>.Instance.PlayBgm(AcSingleton<AcPlayerInfo>.Instance.p_invenManager.LobbyBGM);
                return;
            }
            else if (AcSingleton<AcUIManager>.Instance.p_gameWaitingUI != null)
            {
                // For non-queue modes, the waiting UI leaves the room when it exists, and the
                // lobby UI scene is shown either way.
                AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_waitRoomStatus = AcUIL_GameWaiting.AcE_STATE.NONE; //대전대기 상태 해제
                AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.LeftRoom();
            }
            AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Lobby, AcE_UI_PART.None);

            // The same shutdown order as the queue path: the client first, then the socket is
            // destroyed and closed.
            ingameClientComp.Close();
            Ingame_Socket.Instance.DestroySocket(0.0f);
            Ingame_Socket.Instance.CloseSocket();
            // The minutes in the notice depend on the mode: "30" for modes that need a room key,
            // "3" for the others.
            var msg = PlayModeExtension.IsNecessaryRoomKey(AcSingleton<AcPlayerInfo>.Instance.p_PlayMode) ? "30" : "3";
            msg = LocalizationDB.StringFormat("{0}분동안 게임 시작조건을 만족하지 못해\\n로비로 돌아왔습니다.", msg);
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(msg, LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK);
            return;
        }

        // In the game, any later death notices are ignored once the game is already over.
        if (AcSingleton<AcGameManager>.Instance.p_modeStatus == AcE_GAME_MODE.PLAYEND)
        {
            return;
        }

        // A death reason means this player died; no reason means the notice only lists other
        // players' deaths.
        if (_DeadInfo.deadReasonResult != null)
        {
            AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.EFFECT_DEAD);

            // The scenario mode revives the player instead of ending the game, after the death
            // sound has played.
            if (Ingame.inst.game.PlayMode == PlayMode.SCENARIO)
            {
                Ingame_Socket.Instance.ReviveForPractice();
                return;
            }

            // PLAYEND is set before the result panel is prepared, so fight and sound notices that
            // arrive meanwhile stop.
            AcSingleton<AcGameManager>.Instance.p_modeStatus = AcE_GAME_MODE.PLAYEND;

            if (Ingame_Socket.Instance.CheckHackStatus != null)
            {
                Ingame_Socket.Instance.CheckHackStatus.SetDeadStatus(true);
            }


            // The result panel gets NO_ACTION for a NoAction death and NORMAL for every other
            // reason.
            if (_DeadInfo.deadReasonResult.type == DeadReasonResult.Type.NoAction)
            {
                Ingame_Panel<Ingame_Result>.inst.ResultStatus = Result_Status.NO_ACTION;
            }
            else
            {
                Ingame_Panel<Ingame_Result>.inst.ResultStatus = Result_Status.NORMAL;
            }

            AcLogger.DebugHighlight("일반 사망");
            // The main collider is closed when it exists, so the dead player cannot keep
            // interacting.
            if (MonoBehaviourInstance<Ingame_MainCollider>.Instance != null)
            {
                MonoBehaviourInstance<Ingame_MainCollider>.Instance.Close();
            }

            // The game-over effect is set up with the reason and played, and the socket is told
            // not to start at the lobby.
            Ingame_Panel<GameOverEffect>.inst.SetupDeadResult(_DeadInfo.deadReasonResult);
            Ingame_Panel<GameOverEffect>.inst.GameLose();
            Ingame_Socket.Instance.SetStartAtLobby(false);
        }
        else
        {
            // Each listed death updates the alive count and the log through SendDeadNotice, in
            // list order.
            if (_DeadInfo.deathInformations != null && _DeadInfo.deathInformations.Count > 0)
            {
                for (int i = 0; i < _DeadInfo.deathInformations.Count; ++i)
                {
                    DeathInformation deadData = _DeadInfo.deathInformations[i];
                    // The death text uses the EnemyDied message type with the dead player's
                    // nickname.
                    SendDeadNotice(deadData.nickname, deadData.deadReasonResult.GetDeadReasonString(DeadReasonResult.MsgType.EnemyDied, deadData.nickname));

                    // The on-screen effect and the someone-died announcement are skipped when the
                    // listed nickname is this player's own.
                    if ((false == deadData.nickname.Equals(Ingame.inst.player.GetMyNickname())) && (Ingame_Panel<EventEffect>.inst != null))
                    {
                        Ingame_Panel<EventEffect>.inst.AddNewEventEffect(EventEffectType.ANYONE_DIE, deadData.characterSkinType, deadData.nickname);

                        AcSingleton<AcSoundManager>.Instance.PlayIngameAnnounce(AcE_ANNOUNCE_VOICE_TYPE.alarm_someone_die);
                    }
                }
            }
        }
    }

    // 승리( 우승만 )
    public void Win(GameEndNotice _EndNotice)
    {
        // 중복된 승리 알림 필터링
        if (AcSingleton<AcNetworkManager>.Instance.isGameWin)
        {
            AcLogger.Log("[WIN] AcNetworkManager.Instance.isGameWin =" + AcSingleton<AcNetworkManager>.Instance.isGameWin);
            return;
        }

        // The duplicate check runs before the null check, so once isGameWin is set, even a null
        // notice returns there.
        if (_EndNotice == null)
        {
            AcLogger.LogWarning("[Notification.Win] null parameter");
            return;
        }


        // An empty winner nickname still runs WinEnd, which stops the announcement and the battle
        // sound and then logs a warning.
        if (string.IsNullOrEmpty(_EndNotice.userNick))
        {
            WinEnd(_EndNotice.userNick);
            return;
        }

        AcLogger.Log("[Notification.Win] {0} ", _EndNotice.userNick);

        // The main collider is closed for every named winner, whether it is this player or someone
        // else.
        if (MonoBehaviourInstance<Ingame_MainCollider>.Instance != null)
        {
            MonoBehaviourInstance<Ingame_MainCollider>.Instance.Close();
        }

        // The winner is matched by nickname against this player.
        if (_EndNotice.userNick == Ingame.inst.player.GetMyNickname())
        {
            AcLogger.Log("[WIN] my win : _EndNotice.userNick  = " + _EndNotice.userNick);
            // In PASSCODE mode this player's win returns before WinEnd, so the mode status is not
            // changed and no win sequence starts.
            if (AcSingleton<AcGameManager>.Instance.p_modeStatus == AcE_GAME_MODE.PASSCODE)
            {
                AcLogger.Log("[WIN] AcGameManager.Instance.p_modeStatus  = " + AcSingleton<AcGameManager>.Instance.p_modeStatus);
                return;
            }

            // Setting PLAYEND on this player's win makes the sound and fight handlers stop
            // reacting.
            AcSingleton<AcGameManager>.Instance.p_modeStatus = AcE_GAME_MODE.PLAYEND;
        }
        else
        {
            AcLogger.Log("[WIN] enemy win : _EndNotice.userNick  = " + _EndNotice.userNick);
            // isGameWin is set only in this branch, together with the previous play mode and a
            // NONE mode status, so the duplicate filter above applies after another player's win.
            AcSingleton<AcNetworkManager>.Instance.isGameWin = true;
            AcSingleton<AcNetworkManager>.Instance.previousPlayMode = Ingame.inst.game.PlayMode;
            AcSingleton<AcGameManager>.Instance.p_modeStatus = AcE_GAME_MODE.NONE;
        }

        // Shared ending step for both branches; only this player's win goes on to StartWin.
        WinEnd(_EndNotice.userNick);
    }

    /// <summary>
    /// Stops the announcement and the battle sound for the player's current field, then starts the
    /// win sequence when the given nickname is this player's.
    /// </summary>
    private void WinEnd(string userNick)
    {
        AcSingleton<AcSoundManager>.Instance.StopAnnounce();
        AcSingleton<AcSoundManager>.Instance.EndBattle(Ingame.inst.player.currentFieldType);

        // The sound is stopped before this check, so an empty nickname still ends the battle
        // audio.
        if (string.IsNullOrEmpty(userNick))
        {
            AcLogger.LogWarning("[Notification.Win] null parameter");
            return;
        }

        // The nickname must match exactly, with Equals; another winner's name ends the method
        // without any further action.
        if (userNick.Equals(Ingame.inst.player.GetMyNickname()))
            Ingame_Socket.Instance.StartWin(userNick);
    }

    // 시스템 다운
    private void SystemShutdown(SystemShutDownInfo _Info)
    {
        // The main collider is closed first, even when a game-over or win effect is already open.
        if (MonoBehaviourInstance<Ingame_MainCollider>.Instance != null)
        {
            MonoBehaviourInstance<Ingame_MainCollider>.Instance.Close();
        }

        // A game that already shows a game-over or win effect keeps that result; the shutdown
        // result is not shown on top of it.
        if (Ingame_Panel<GameOverEffect>.inst.IsOpened())
            return;

        if (Ingame_Panel<GameWinEffect>.inst.IsOpened())
            return;

        // The shutdown is shown as a death with reason SystemShutdown and the notice's enemy
        // nickname, using the same game-over path as a normal death.
        Ingame_Panel<GameOverEffect>.inst.SetupDeadResult(new DeadReasonResult(DeadReasonResult.Type.SystemShutdown, _Info.enemyNickname));
        Ingame_Panel<GameOverEffect>.inst.GameLose();
        Ingame_Socket.Instance.SetStartAtLobby(false);
    }

    /// <summary>
    /// Marks a player dead, writes the death text with the number of players left, and plays a
    /// survivor-count announcement for deaths of other players.
    /// </summary>
    private void SendDeadNotice(string nickName, string result)
    {
        // The enemy is marked dead before the count is read, so the count already excludes this
        // player.
        Ingame.inst.game.SetEnemyDie(nickName);

        // GetAliveCount is read again for the text below, but the same number is expected unless
        // something changes in between.
        int aliveCnt = Ingame.inst.game.GetAliveCount();
        // The remaining-survivors line is added only while at least one survivor is left; with 0
        // the text is just the death reason.
        if (aliveCnt > 0)
        {
            result += "\n";
            result += LocalizationDB.StringFormat("[C9C9C9]남아 있는 생존자는 [FFFFFF]{0}명[-]입니다.[-]", Ingame.inst.game.GetAliveCount());
        }

        if (Ingame_Panel<Ingame_Basic>.inst != null)
            Ingame_Panel<Ingame_Basic>.inst.SetAliveCount(aliveCnt);

        Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, result);

        // Announcements are made only for other players' deaths.
        if (false == nickName.Equals(Ingame.inst.player.GetMyNickname()))
        {
            // Total enemy count, used for the half-way announcement.
            int enemyTotalCnt = Ingame.inst.game.allEnemyInfomation.enemyInfos.Count;
            // Exactly 2 survivors plays the base clip, and exactly 3 plays clip 1.
            if (2 == aliveCnt)
            {
                AcSingleton<AcSoundManager>.Instance.PlayIngameAnnounce(AcE_ANNOUNCE_VOICE_TYPE.alarm_survivor);
            }
            else if (3 == aliveCnt)
            {
                AcSingleton<AcSoundManager>.Instance.PlayIngameAnnounce(AcE_ANNOUNCE_VOICE_TYPE.alarm_survivor, 1);
            }
            else if (aliveCnt > 3 && Mathf.FloorToInt(enemyTotalCnt * 0.5f) == enemyTotalCnt * 0.5f && enemyTotalCnt * 0.5f == aliveCnt)
            {
                AcSingleton<AcSoundManager>.Instance.PlayIngameAnnounce(AcE_ANNOUNCE_VOICE_TYPE.alarm_survivor, 2);
            }
        }
    }

    ///3.5.4.3  적 발견 정보
    ///적이 은신을 해제하거나 간헐적으로 스킬 시전(ex. 줍기, 이동…)으로 적의 위치 등의 적이 현재 하고 있는 행동이 노출된 경우
    public void EnemyMoved(EnemyMovedNoti enemyMovedNoti)
    {
        // Only affects an ongoing battle; in any other game state the notice is ignored.
        if (Ingame.inst.game.gameStatus == GameContext.IngameStatus.Battle)
        {
            // MOVED and DEAD both force the battle to end and differ only in the log line;
            // DISAPPEAR keeps the battle going.
            switch (enemyMovedNoti.targetDisappearType)
            {
                case BlackSurvival.Model.EnemyMovedNoti.TargetDiappearType.MOVED:
                    {
                        SingletonMonoBehaviour<BattleManager>.Instance.ForceEndBattle();
                        MakeActionLog(LocalizationDB.Dynamic("쳇.. 놓쳐버렸다..."));
                        break;
                    }
                case BlackSurvival.Model.EnemyMovedNoti.TargetDiappearType.DEAD:
                    {
                        SingletonMonoBehaviour<BattleManager>.Instance.ForceEndBattle();
                        MakeActionLog(LocalizationDB.Dynamic("이미 죽어있군."));
                        break;
                    }
                // DISAPPEAR is matched explicitly but does nothing, and any other enum value also
                // falls through without action.
                case BlackSurvival.Model.EnemyMovedNoti.TargetDiappearType.DISAPPEAR:
                    {
                        break;
                    }
            }
        }
    }

    // 무기 만렙 달성 노티
    public void VeteranUpdated(VeteranNoti veteranNoti)
    {
        // Both numbers are cast straight to enums without a range check, so unknown values still
        // produce a log key.
        AcE_WEAPON_TYPE weaponType = (AcE_WEAPON_TYPE)veteranNoti.weaponType;
        VeteranGrade veteranGrade = (VeteranGrade)veteranNoti.veteranGrade;

        // The localization key is "veteran/" plus the grade enum's name, formatted with the weapon
        // name and the grade name.
        string actionlog = LocalizationDB.StringFormat(string.Format("veteran/{0}", veteranGrade), weaponType.GetName(), veteranGrade.GetName());

        // The localized text is formatted once more with the weapon name and wrapped in grey
        // colour markup.
        MakeActionLog(String.Format("[C9C9C9]{0}[-]", string.Format(actionlog, weaponType.GetName())));
    }

    /// <summary>
    /// Applies trap damage: a log line, health reduction, health status, hit voice, hit effect and
    /// map shake.
    /// </summary>
    public void TrapBomb(TrapBombNoti trapNoti)
    {
        if (trapNoti == null)
        {
            AcLogger.LogWarning("[Notification.TrapBomb] null parameter");
            return;
        }

        // The displayed damage is rounded up, so 12.3 shows as 13, while the full float value is
        // subtracted below.
        MakeActionLog(LocalizationDB.StringFormat("{0}에서 {1}가 폭발했다! [FF4500]{2}[-]의 피해를 입었다.", LocalizationDB.FieldName(trapNoti.fieldType), LocalizationDB.ItemName(trapNoti.trap), Mathf.CeilToInt(trapNoti.damage)));

        // Damage is passed as a negative health change with a max value of 0.
        Ingame.inst.player.AddHealth(trapNoti.damage * -1, 0);
        Ingame.inst.player.UpdateHealthStatus(trapNoti.healthStatus);
        AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, Ingame.inst.player.SkinType, AcE_CHARACTER_SITUATION.HIT, Ingame.inst.player.voiceName);
        Ingame_Panel<EffectManager>.inst.OnStartHitEffect(true);
        MonoBehaviourInstance<BackGroundMapEffect>.Instance.MoveUpDown(true);
    }

    /// <summary>
    /// Refreshes the player's ability from the notice. The ability part and the stat part are
    /// checked on their own, so either one can be applied without the other.
    /// </summary>
    public void CharacterAbilityUpdated(CharacterAbilityUpdated data)
    {
        if (data == null)
        {
            AcLogger.LogError("[Notification.CharacterAbilityUpdated] result is null");
            return;
        }

        // 레벨, 경험치 갱신
        if (data.characterAbility != null)
        {
            // The ability object is stored on the field character before level, exp, offence and
            // defence are updated from it.
            Ingame.inst.player.fieldCharacter.characterAbility = data.characterAbility;
            Ingame.inst.player.UpdateLevelAndExp(data.characterAbility.level, data.characterAbility.exp);
            Ingame.inst.player.UpdateOffenceAndDeffence(data.characterAbility.offence, data.characterAbility.defence);
        }
        else
        {
            AcLogger.LogError("[Notification.CharacterAbilityUpdated] characterAbility is null");
        }


        // 체력, 스테미너 갱신
        if (data.characterStatUpdate != null)
        {
            Ingame.inst.player.AddHealth(data.characterStatUpdate.health, data.characterStatUpdate.maxHealth);
            Ingame.inst.player.AddStamina(data.characterStatUpdate.stamina, data.characterStatUpdate.maxStamina);
        }
        else
        {
            AcLogger.LogError("[Notification.CharacterAbilityUpdated] characterStatUpdate is null");
        }
    }

    /// <summary>
    /// Logs a time trial result using one of four randomly chosen localization keys, with the exp
    /// cast to an integer, and plays a field skill voice.
    /// </summary>
    public void TimeTrailExp(TimeTrailResult result)
    {
        // The int overload of Random.Range leaves out its upper bound, so the index is 1, 2, 3 or
        // 4.
        int randomActionLogIdx = UnityEngine.Random.Range(1, 5);
        string actionLog = string.Format("나타폰{0}등급획득", randomActionLogIdx);
        MakeActionLog(LocalizationDB.StringFormat(actionLog, (Int32)result.exp));
        AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, Ingame.inst.player.SkinType, AcE_CHARACTER_SITUATION.SKILL_FIELD_2, "");
    }
    /// <summary>
    /// Writes a log line about scattered items and empties the remember-box panel when it exists.
    /// </summary>
    public void ClearMemoryFieldItems()
    {
        MakeActionLog(LocalizationDB.Dynamic("아이템이 흩어져버렷"));
        if (Ingame_Panel<Ingame_RememberBox>.inst != null)
            Ingame_Panel<Ingame_RememberBox>.inst.ClearRememberBox();
    }
    /// <summary>
    /// Logs the caught item's coloured name through a localized template.
    /// </summary>
    public void FishingSuccess(FishingResult result)
    {
        // Null results and item id 0 log nothing.
        if (result == null || result.item == 0)
            return;
        var data = GameDB.item.Find(result.item);
        MakeActionLog(LocalizationDB.StringFormat("낚시성공", data.GetItemColorName()).ReplaceJosa());
    }

    /// <summary>
    /// Passes the result's label to the event manager; the result must not be null.
    /// </summary>
    public void GameInfo(GameInfoResult result)
    {
        Ingame.inst.eventManager.SendNotiMsg(result.GetLabel());
    }
    #endregion
}
