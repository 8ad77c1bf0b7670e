/*
 * Receives team-mode websocket notifications, turns each one into a typed payload, and applies it
 * to the team game context, the local player, the in-game panels or the lobby waiting room.
 * DeserializeParam picks the payload type from the message's method name and falls back to the
 * base class for anything it does not match. The game manager's p_modeStatus works as a shared
 * gate: Fight and WinTeam set it to PLAYEND, and UpdateMe, Dead's in-game branch, InformationAll
 * and the tail of Fight return early while it is set. Revive sets it back to PLAYING, and the
 * deferred callback in DeadInTeam does the same. Both defer their main work through
 * CheckGameStatus, which waits until the game is idle and the health bar effect has settled, or
 * until five seconds pass, and then runs the callback.
 */
using BlackSurvival.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Adds team-specific notification types and overrides death, fight, user-left and all-information
/// handling on top of the shared in-game notification handler.
/// </summary>
public class Team_Socket_Notification : Ingame_Socket_Notification {

    #region Notificaion Event
    /// <summary>
    /// Upper bound in seconds that CheckGameStatus keeps waiting. Once it is exceeded, the wait
    /// logs an error and runs its callback anyway rather than dropping it.
    /// </summary>
    private const float MAX_WAIT_REVIVE_TIME = 5f;
    /// <summary>
    /// Handle to the TimeProcess coroutine started by DeadInTeam. It is kept so that each new death
    /// stops the previous run before starting another, so this class never leaves two of them
    /// running.
    /// </summary>
    private Coroutine timeProcessCoroutine;
    /// <summary>
    /// Maps the method string to the payload type to deserialize. Some names differ from their
    /// types: "monsterSkill" yields MonsterDebuffResult, "updateTeamInventory" yields
    /// UpdateTeamInventoryResultNoti, and "infraredDetectPlaces" yields
    /// UpdateTeamInfraredDetectNoti.
    /// </summary>
    protected override object DeserializeParam(WebSocketMessage webSocketMsg) {
        switch (webSocketMsg.method) {
            case "winTeam":
                return GetNotificationParam<WinTeamNoti>(webSocketMsg);
            case "damagedTeamPlayer":
                return GetNotificationParam<DamagedTeamPlayerNoti>(webSocketMsg);
            case "updateTeamEquipments":
                return GetNotificationParam<UpdateTeamEquipmentsNoti>(webSocketMsg);
            case "updateTeamSearchResult":
                return GetNotificationParam<UpdateTeamSearchResultNoti>(webSocketMsg);
            case "changedTeamCharacter":
                return GetNotificationParam<ChangedTeamCharacterNoti>(webSocketMsg);
            case "updateTeamPlayer":
                return GetNotificationParam<UpdateTeamPlayerNoti>(webSocketMsg);
            case "updateTeamExp":
                return GetNotificationParam<UpdateTeamExpNoti>(webSocketMsg);
            case "alertTeam":
                return GetNotificationParam<AlertTeamNoti>(webSocketMsg);
            case "revive":
                return GetNotificationParam<ReviveNoti>(webSocketMsg);
            case "reviveTeamPlayer":
                return GetNotificationParam<ReviveTeamPlayerNoti>(webSocketMsg);
            case "updateTeamScore":
                return GetNotificationParam<UpdateTeamScoreNoti>(webSocketMsg);
            case "updateTeamInventory":
                return GetNotificationParam<UpdateTeamInventoryResultNoti>(webSocketMsg);
            case "appearNewSlayer":
                return GetNotificationParam<AppearNewSlayerNoti>(webSocketMsg);
            case "disappearSlayers":
                return GetNotificationParam<DisappearSlayerNoti>(webSocketMsg);
            case "updateTeamReady":
                return GetNotificationParam<UpdateTeamReadyNoti>(webSocketMsg);
            case "changeTeamUser":
                return GetNotificationParam<ChangeTeamUserNoti>(webSocketMsg);
            case "infraredDetectPlaces":
                return GetNotificationParam<UpdateTeamInfraredDetectNoti>(webSocketMsg);
            case "monsterSkill":
                return GetNotificationParam<MonsterDebuffResult>(webSocketMsg);
        }
        // Any method name not listed above, including non-team notifications, is handled by the
        // base class's deserializer.
        return base.DeserializeParam(webSocketMsg);
    }

    /// <summary>
    /// Refreshes the local player's field character and then the team context's copy of it. Both
    /// steps are skipped once the game has reached PLAYEND.
    /// </summary>
    private void UpdateMe(FieldCharacter me) {
        AcLogger.LogTrace("TeamSocket", "UpdateMe", "");
        if (AcSingleton<AcGameManager>.Instance.p_modeStatus == AcE_GAME_MODE.PLAYEND) {
            return;
        }
        Ingame.inst.player.UpdateFieldCharacter(me);
        // When Casting yields null because the current game is not a team game, only the player
        // context is updated.
        TeamGameContext _teamGame = Ingame.inst.game.Casting<TeamGameContext>();
        if (_teamGame != null) {
            _teamGame.UpdateMe(me);
        }
    }

    /// <summary>
    /// Handles a user leaving. In the lobby scene, the outcome depends on play mode: in TEAM mode
    /// any leaver cancels matching and tears down the connection, while other modes only remove the
    /// leaver from the waiting list. In either scene, an action log and a result-panel entry are
    /// added when those objects exist.
    /// </summary>
    protected override void UserLeft(ChangeCharacter result) {
        if (result == null) {
            AcLogger.LogError("[Ingame_Socket.Notification.UserLeft] result is null");
            return;
        }
        // The nickname is read before the lobby branch so the same value feeds the waiting UI, the
        // action log and the result panel.
        string _nick = result.character.userNickname;
        if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene)) {
            if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.TEAM) {
                AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_waitRoomStatus = AcUIL_GameWaiting.AcE_STATE.NONE;
                AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.LeftRoom();
                AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Lobby);
                // The client component is closed first, then the socket is destroyed and closed.
                // Dead uses the same order when it returns the player to the lobby.
                ingameClientComp.Close();
                Ingame_Socket.Instance.DestroySocket();
                Ingame_Socket.Instance.CloseSocket();
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("게임 이탈자로 인하여 매칭이 취소되었습니다.", LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK);
            } else {
                // For non-TEAM modes the join list is re-covered before the leaver is removed, so
                // only the waiting-room display changes and the connection stays open.
                AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_partTeam.CoveringJoinUserList();
                AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.DeleteLastLeftUser(result.character);
            }
        }
        
        // This check is separate from the lobby branch, so a leave seen in the lobby still writes
        // the in-game log if an Ingame instance exists.
        if (Ingame.inst != null) {

            Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, LocalizationDB.StringFormat("{0}님이 방에서 나갔습니다.", _nick));
        }
        if (Ingame_Panel<Ingame_Result_Players>.inst != null) {
            Ingame_Panel<Ingame_Result_Players>.inst.UserLeft(_nick);
        }
    }
    /// <summary>
    /// Handles a death notification. In the lobby scene, it means the room could not start: queue
    /// matches return to the lobby only for a NoAction reason, and other modes always leave and
    /// show a timeout message. In game, a non-null deadReasonResult is the local player's own death
    /// and goes to DeadInTeam. Otherwise deathInformations lists other players' deaths.
    /// </summary>
    public override void Dead(DeathInfoClass _DeadInfo) {
        if (_DeadInfo == null) {
            AcLogger.LogWarning("[Notification.Dead] null parameter");
            return;
        }
        if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene)) {
            // Queue-match path. It always returns after this block and resets the lobby BGM,
            // except when deadReasonResult is null; then it only logs and returns.
            if (PlayModeExtension.IsQueueMatch(AcSingleton<AcPlayerInfo>.Instance.p_PlayMode)) {
                // A null reason means the notice concerns other players, not this client, so
                // nothing in the lobby is torn down.
                if (_DeadInfo.deadReasonResult == null) {
                    AcLogger.LogWarning("[Notification.Dead] deadReasonResult is null");
                    if (_DeadInfo.deathInformations != null 
                        && _DeadInfo.deathInformations.Count > 0) {
                        AcLogger.LogWarning("[Notification.Dead] other player is dead / count = {0}", _DeadInfo.deathInformations.Count);
                    }
                    return;
                }
                // Only NoAction closes the connection and shows the start-condition message. Any
                // other reason type is logged and the client stays in place.
                if (_DeadInfo.deadReasonResult.type == DeadReasonResult.Type.NoAction) {
                    AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_waitRoomStatus = AcUIL_GameWaiting.AcE_STATE.NONE;
                    AcLogger.LogWarning("[Notification.Dead] deadReason is NoAction");
                    ingameClientComp.Close();
                    Ingame_Socket.Instance.DestroySocket();
                    Ingame_Socket.Instance.CloseSocket();
                    AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Lobby);
                    AcLogger.Debug("랭크대전 재접속 시도1_8명 이상일때 DEAD");
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("시작조건을 만족하지 못해\\n로비로 돌아왔습니다.", LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK);
                } else {
                    AcLogger.Debug("랭크대전 재접속 시도2_X / " + _DeadInfo.deadReasonResult.type.ToString());
                }
                AcSingleton<AcSoundManager>.Instance.PlayBgm(AcE_LOBBY_BGM_TYPE.LOBBY);
                return;
            }
            // Non-queue modes in the lobby always leave the room, switch to the lobby UI and close
            // the socket before showing the message.
            AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_waitRoomStatus = AcUIL_GameWaiting.AcE_STATE.NONE;
            AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.LeftRoom();
            AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Lobby);
            ingameClientComp.Close();
            Ingame_Socket.Instance.DestroySocket();
            Ingame_Socket.Instance.CloseSocket();

            // Chooses "30" when the play mode needs a room key and "3" otherwise. The chosen value
            // is substituted into the localized message on the next line.
            string _time = PlayModeExtension.IsNecessaryRoomKey(AcSingleton<AcPlayerInfo>.Instance.p_PlayMode) ? "30" : "3";
            _time = LocalizationDB.StringFormat("{0}분동안 게임 시작조건을 만족하지 못해\\n로비로 돌아왔습니다.", _time);
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(_time, LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK);
        } else {

            // Late death notices are ignored once the game has ended, for example after Fight has
            // already processed the local player's death.
            if (AcSingleton<AcGameManager>.Instance.p_modeStatus == AcE_GAME_MODE.PLAYEND) {
                return;
            }
            // A present reason marks this client's own death: the death sound plays and DeadInTeam
            // defers the cleanup until the game is idle.
            if(_DeadInfo.deadReasonResult != null) {
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.EFFECT_DEAD);
                DeadInTeam();
            }
            else if (_DeadInfo.deathInformations != null
                        && _DeadInfo.deathInformations.Count > 0) {
                // For each reported death, a team log entry is added when the game is a team game.
                // Players whose nickname differs from this client's also get an on-screen effect
                // and an announcement.
                for (int i = 0; i < _DeadInfo.deathInformations.Count; ++i) {
                    DeathInformation _info = _DeadInfo.deathInformations[i];
                    if (Ingame.inst.game.Casting<TeamGameContext>() != null) {
                        AcLogger.DebugHighlight("[DEAD INFOMATION] killer = {0}", _info.killerNickname);
                        // The log entry always uses field type 23 and a description built with
                        // option 0 and no second option.
                        PanelAllTeamPlayers.inst.ShowLog(new TeamPlayerLog() {
                            actvieSkinType = _info.characterSkinType,
                            alertType = TeamAlertType.DeadTeamPlayer,
                            desc = TeamAlertTypeExtension.GetDesc(TeamAlertType.DeadTeamPlayer, 0, null),
                            nickName = _info.nickname,
                            fieldType = 23
                        });
                    }
                    // Skips the effect and announcement for an entry naming the local player,
                    // because the own-death path handles that case.
                    if (!_info.nickname.Equals(Ingame.inst.player.GetMyNickname())) {
                        // The announcement voice is tied to the effect panel: when EventEffect has
                        // no instance, neither plays.
                        if (Ingame_Panel<EventEffect>.inst != null) {
                            Ingame_Panel<EventEffect>.inst.AddNewEventEffect(EventEffectType.ANYONE_DIE, _info.characterSkinType, _info.nickname);
                            AcSingleton<AcSoundManager>.Instance.PlayIngameAnnounce(AcE_ANNOUNCE_VOICE_TYPE.alarm_someone_die, 0);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Forwards the full enemy information list to the team context. It does nothing after PLAYEND,
    /// when the payload or its list is null, when no Ingame or game exists, or when the game is not
    /// a team game.
    /// </summary>
    protected override void InformationAll(InformationAllNoti result) {
        if (AcSingleton<AcGameManager>.Instance.p_modeStatus == AcE_GAME_MODE.PLAYEND) {
            return;
        }
        if (result == null || result.enemyInfomationList == null) {
            AcLogger.LogError("[Ingame_Soceket.Notification.InformationAll] result is null");
            return;
        }
        if (Ingame.inst == null || Ingame.inst.game == null) {
            return;
        }
        var _teamGame = Ingame.inst.game.Casting<TeamGameContext>();
        if(_teamGame == null) {
            return;
        }
        _teamGame.EnemyUpdatedTeam(result.enemyInfomationList);
    }

    /// <summary>
    /// Passes both team scores, red first and blue second, to the team context. Non-team games are
    /// ignored.
    /// </summary>
    private void UpdateTeamScore(UpdateTeamScoreNoti result) {
        var _teamGame = Ingame.inst.game.Casting<TeamGameContext>();
        if (_teamGame == null) {
            return;
        }
        _teamGame.UpdateTeamScore(result.scoreRed, result.scoreBlue);
    }
    /// <summary>
    /// Announces a new slayer. The nickname's team number is turned into a color tag, wrapped
    /// around the nickname in a localized line, and passed to the team context with true to mark
    /// appearance.
    /// </summary>
    private void AppearNewSlayer(AppearNewSlayerNoti result) {
        AcLogger.DebugHighlight("[ApearNewSlayers]");
        if (result == null) {
            AcLogger.LogError("[Ingame_Soceket.Notification.AppearNewSlayer] result is null");
            return;
        }
        var _teamGame = Ingame.inst.game.Casting<TeamGameContext>();
        if(_teamGame == null) {
            return;
        }
        // GetTeamNumber returns a number that is cast to TeamNumber so its color for the action
        // log can be read.
        var _teamNumber = (TeamNumber)_teamGame.GetTeamNumber(result.newSlayerNickName);
        var _log = LocalizationDB.StringFormat("[{0}]{1}[-](이)가 실험체를 학살하고 있습니다.", _teamNumber.GetColorActionLog(), result.newSlayerNickName);
        // ReplaceJosa runs after the nickname is substituted, so it works on the final text that
        // includes the name.
        _log = Korean.ReplaceJosa(_log);
        _teamGame.EnemySlayerUpdated(result.newSlayerNickName, true, _log);
    }
    /// <summary>
    /// Mirror of AppearNewSlayer for a slayer's death. It passes false to EnemySlayerUpdated and
    /// also returns when Ingame is absent.
    /// </summary>
    private void DisappearSlayers(DisappearSlayerNoti result) {
        AcLogger.DebugHighlight("[DisappearNewSlayers]");
        if (result == null) {
            AcLogger.LogError("[Ingame_Socket.Notification,DisappearSlayers] result is null");
            return;
        }
        if(Ingame.inst == null) {
            return;
        }
        var _teamGame = Ingame.inst.game.Casting<TeamGameContext>();
        if(_teamGame == null) {
            return;
        }
        var _teamNumber = (TeamNumber)_teamGame.GetTeamNumber(result.disableSlayerNickName);
        var _log = LocalizationDB.StringFormat("학살자 [{0}]{1}[-](이)가 사망했습니다.", _teamNumber.GetColorActionLog(), result.disableSlayerNickName);
        _log = Korean.ReplaceJosa(_log);
        _teamGame.EnemySlayerUpdated(result.disableSlayerNickName, false, _log);
    }
    /// <summary>
    /// Starts the game from the team room section of the waiting UI.
    /// </summary>
    private void ReadyTeamGame() {
        AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_partTeamRoom.StartGame();
    }
    
    /// <summary>
    /// Revives the local player. The mode, restricted fields and several panels are reset at once,
    /// and the bulk of the player state is applied in a callback that CheckGameStatus runs after
    /// the game becomes idle or the wait times out. Non-team games are ignored.
    /// </summary>
    public void Revive(ReviveNoti result) {
        TeamGameContext game = Ingame.inst.game.Casting<TeamGameContext>();
        if(game == null) {
            return;
        }
        // Set before the deferred callback because the UpdateMe call inside it returns early under
        // PLAYEND.
        AcSingleton<AcGameManager>.Instance.p_modeStatus = AcE_GAME_MODE.PLAYING;
        TeamPlayerContext playerContext = (TeamPlayerContext)Ingame.inst.player;
        // Restriction state is applied immediately, before the wait, so it is already current when
        // the deferred callback refreshes restriction alerts.
        game.SetFieldInfo(result.restrictedFieldTypes, result.willRestrictFieldTypes, result.remainRestrictionCounts, result.restrictionFieldStep);
        if (Ingame_Panel<PanelTextAlert>.inst != null) {
            Ingame_Panel<PanelTextAlert>.inst.close();
        }
        if (Ingame_Panel<Ingame_RememberBox>.inst != null) {
            Ingame_Panel<Ingame_RememberBox>.inst.ClearRememberBox();
        }
        if (MonoBehaviourInstance<CastingUI>.inst != null && MonoBehaviourInstance<CastingUI>.inst.GetRestStatus()) {
            MonoBehaviourInstance<CastingUI>.inst.OnEventEndRest();
        }
        if(Ingame_Panel<Ingame_Basic>.inst != null) {
            // The displayed health is forced to 0 of max unless the player's health is already 0.
            if(Ingame.inst.player.GetHealth() != 0) {
                Ingame_Panel<Ingame_Basic>.inst.SetHealth(0, Ingame.inst.player.GetMaxHealth());
            }
        }
        // Deferred revive steps. The map-moving flag, night state, restriction timer, dead flag
        // and current field are set before UpdateMe and the move effect, so these see the new
        // field. The game status is set to Idle and the UI restarts only after these steps.
        Action callback = () => {
            AcSingleton<IngamePanelManager>.Instance.closeOpenedPanel();
            int movedFieldType = result.fieldType;
            Ingame_Socket.Instance.SetMovingMap(false);
            game.SetNight(result.isNight);
            Ingame_Socket.Instance.SetLeftTime(result.fieldRestrictRemainSec);
            playerContext.SetDead(false);
            playerContext.SetCurrentFieldType(movedFieldType);
            UpdateMe(result.me);
            
           
            // The revive gauge shows only after the move effect finishes. When the gauge
            // completes, the no-move check starts for the new field with the player's death count.
            Ingame_Panel<MoveMapEffect>.inst.OnStartMoveEffect(movedFieldType, () => {
                MonoBehaviourInstance<IngameUIManager>.inst.ShwoReviveGage(result.reviveTime, LocalizationDB.Dynamic("부활중"), () => {
                    if (Ingame_Panel<Ingame_Basic>.inst != null) {
                        Ingame_Panel<Ingame_Basic>.inst.StartCheckNoMove((FieldType)movedFieldType, result.me.deadCount);
                    }
                });
                // The revive time is cut to two decimals for the team alert. For example, 3.456 ×
                // 100 = 345.6 truncates to 345, and 345 / 100 gives 3.45, which is sent as the
                // alert text.
                Ingame_Socket.Instance.SendTeamAlert(TeamAlertType.ReviveStart, 0, (System.Math.Truncate(result.reviveTime * 100) / 100f).ToString());
            });
            if (MonoBehaviourInstance<Ingame_TreeNavigator>.inst != null) {
                MonoBehaviourInstance<Ingame_TreeNavigator>.inst.UpdateCurrentMap();
            }
            if (Ingame_Panel<EffectManager>.inst != null) {
                Ingame_Panel<EffectManager>.inst.SetRestrictionAlert(playerContext.IsInWarningField(), playerContext.IsReservedForeverRestriction());
            }
            // Marks the game idle again so that later waits in CheckGameStatus are not blocked by
            // this revive.
            Ingame.inst.game.gameStatus = GameContext.IngameStatus.Idle;
            Ingame_Socket.Instance.RestartUI();
            // Skill status and skill effects are reset from the revive payload, then the health
            // status is applied.
            Ingame.inst.eventManager.ResetStatus(result.me.skillStatusList, result.skillEffects);
            Ingame.inst.eventManager.UpdateHealthStatus(result.me.characterHealthStatus);
        };
        StartCoroutine(CheckGameStatus("Revive", callback));
    }

    /// <summary>
    /// Returns true while something is still animating or in progress: the game status is not Idle,
    /// or the basic panel's health effect progress is above 0.001. It returns false when no Ingame
    /// exists, so waits end at once.
    /// </summary>
    private bool IsWaitingStatus() {
        if(Ingame.inst == null) {
            return false;
        }
        if (Ingame.inst.game.gameStatus != GameContext.IngameStatus.Idle) {
            return true;
        }
        if(Ingame_Panel<Ingame_Basic>.inst != null 
            && Ingame_Panel<Ingame_Basic>.inst.GetHealthEffectProgress() > 0.001f) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Polls IsWaitingStatus once per frame, adding that frame's delta time. At about 60 frames per
    /// second, the 5-second cap is passed after roughly 300 frames. The callback runs whether the
    /// wait ended normally or timed out.
    /// </summary>
    private IEnumerator CheckGameStatus(string debugDesc, Action callback) {
        float waitReviveTime = 0f;
        // If nothing is pending at the start, the loop body never runs. Because Unity runs a
        // coroutine synchronously until its first yield, the callback then executes during the
        // StartCoroutine call itself.
        while (IsWaitingStatus()) {
            waitReviveTime += Time.deltaTime;
            if(waitReviveTime > MAX_WAIT_REVIVE_TIME) {
                AcLogger.LogError("[Revive] time out / desc = {0}", debugDesc);
                break;
            }
            yield return new WaitForEndOfFrame();
        }
        if(callback != null) {
            callback();
        }
    }

    /// <summary>
    /// Applies an attack received from another user. It ends a cancellable rest, runs the
    /// counter-battle and action logs inside a try block, then updates stats, exhaustion, skill
    /// damage feedback and either death or wounds. After that, it refreshes equipment and battle UI
    /// unless the game has ended.
    /// </summary>
    public override void Fight(DamagedByUserAttack _Data) {
        if (_Data == null) {
            AcLogger.LogWarning("[Notification.Fight] null parameter");
            return;
        }

        AcLogger.Log("[Notification.Fight] EnemyNickname: {0}", _Data.enemyNickname);
        // Rest is ended only when a rest is active and of the cancel type.
        if(MonoBehaviourInstance<CastingUI>.inst.GetRestStatus(true) && MonoBehaviourInstance<CastingUI>.inst.IsCancelType()) {
            MonoBehaviourInstance<CastingUI>.inst.OnEventEndRest();
        }
        // Exceptions from battle processing and logging are caught and logged so that the stat
        // updates and death handling below still run.
        try {
            // The enemy's info is refreshed only when an enemy fight result exists and its
            // attacker is not flagged isMANLESS_ROBOT.
            if (_Data.enemyFightResult != null
                && _Data.enemyFightResult.attackerInfo != null
                && !_Data.enemyFightResult.attackerInfo.isMANLESS_ROBOT) {
                
                Ingame.inst.game.EnemyFindUpdated(_Data.enemyInformation);
            }

            BattleUserInfo _other = new BattleUserInfo(_Data.enemyInformation);
            if (_Data.myFightResult != null) {
                // The counter is processed only when this client also has a fight result. The
                // enemy's info is then refreshed again if that result has an attacker.
                SingletonMonoBehaviour<BattleManager>.Instance.Counter(_Data.fightInfoList, _Data.myFightResult, _Data.enemyFightResult, _Data.items, _other);

                if (_Data.myFightResult != null
                    && _Data.myFightResult.attackerInfo != null) {
                    Ingame.inst.game.EnemyFindUpdated(_Data.enemyInformation);
                }
            }

            // The null check sits in the loop condition, so a null fightInfoList means zero
            // iterations. Only entries that are this client's attack or defence are logged.
            for (int i = 0; _Data.fightInfoList != null && i < _Data.fightInfoList.Count; ++i) {
                if (_Data.fightInfoList[i].IsMyAttack() || _Data.fightInfoList[i].IsMyDefence()) {
                    // Each logged action is wrapped in a color tag before being added to the
                    // action log.
                    Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, string.Format("[C9C9C9]{0}[-]", _Data.fightInfoList[i].GetActionLog()));
                }
            }
            if (_Data.myFightResult != null) {
                if (_Data.myFightResult.weaponDestroyed) {
                    Ingame_Panel<EventEffect>.inst.AddNewEventEffect(EventEffectType.BROKEN_WEAPON);
                }
                if (_Data.myFightResult.weaponAlmostBroken) {
                    Ingame_Panel<EventEffect>.inst.AddNewEventEffect(EventEffectType.HALF_BROKEN_WEAPON);
                }
            }
        } catch (Exception e) {
            AcLogger.LogException(e);
        }

        // Level, experience, battle stats, health and stamina are copied from the payload only
        // while the basic panel exists.
        if (Ingame_Panel<Ingame_Basic>.inst != null) {
            Ingame.inst.player.UpdateLevelAndExp(_Data.characterAbility.level, _Data.characterAbility.exp);
            Ingame.inst.player.UpdateBattleAbility(_Data.characterOffence, _Data.characterDefence);
            Ingame.inst.player.UpdateCharacterHealth(_Data.characterAbility.health, _Data.characterAbility.maxHealth);
            Ingame.inst.player.UpdateCharacterStamina(_Data.characterAbility.stamina, _Data.characterAbility.maxStamina);
        }
        // When the attack exhausts the player, an exhaust effect starts and the health lost in
        // place of stamina is written to the action log.
        if (_Data.exhaust) {
            AcLogger.Debug("[EXHAUST]");
            Ingame_Panel<EffectManager>.inst.OnStartExhaust();
            Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, LocalizationDB.StringFormat("탈진하여 스태미너 대신 체력이 {0} 감소하였다.", _Data.exhaustDamage));
        }
        // The enemy's cast triggers the damaged feedback unless its skill code is 3007 or 5068.
        if (_Data.enemyCast != null
            && _Data.enemyCast.CastSkillCode != 3007
            && _Data.enemyCast.CastSkillCode != 5068) {
            Ingame.inst.eventManager.Damaged(_Data.enemyCast.CastSkillCode);
        }
        
        if (_Data.enemyFightResult != null 
            && _Data.enemyFightResult.attackerInfo != null
            && _Data.enemyFightResult.defenderInfo != null) {
            // On death, scenario play revives for practice and does not end the game. Other modes
            // set PLAYEND, force-end any battle, mark the hack checker dead, show the game-over
            // result and hit effects, and then call DeadInTeam.
            if (_Data.enemyFightResult.IsDead()) {
                if (Ingame.inst.game.PlayMode == PlayMode.SCENARIO ) {
                    Ingame_Socket.Instance.ReviveForPractice();
                } else {
                    // Set before DeadInTeam so the early return below skips the remaining UI
                    // refresh. DeadInTeam's deferred callback later sets the mode back to PLAYING.
                    AcSingleton<AcGameManager>.Instance.p_modeStatus = AcE_GAME_MODE.PLAYEND;
                    if (Ingame.inst.game.gameStatus == GameContext.IngameStatus.Battle) {
                        SingletonMonoBehaviour<BattleManager>.Instance.ForceEndBattle();
                    }
                    AcLogger.Debug(string.Format("[Notification.Fight] Reason: {0} Enemy: {1}", _Data.enemyFightResult.defenderInfo.deadReasonResult.type, _Data.enemyNickname));
                    if (Ingame_Socket.Instance.CheckHackStatus != null) {
                        Ingame_Socket.Instance.CheckHackStatus.SetDeadStatus(true);
                    }
                    Ingame_Panel<GameOverEffect>.inst.SetupDeadResult(_Data.enemyFightResult.defenderInfo.deadReasonResult);
                    Ingame_Panel<EffectManager>.inst.OnStartHitEffect(true);
                    MonoBehaviourInstance<BackGroundMapEffect>.Instance.MoveLeftRight(false);
                    DeadInTeam();
                }
            } else {
                // Without death, each wound in the enemy result is added to the player, but only
                // when HasWound is true and the list is present.
                if (_Data.enemyFightResult.HasWound()
                    && _Data.enemyFightResult.woundList != null) {
                    for(int i = 0; i < _Data.enemyFightResult.woundList.Count; ++i) {
                        Ingame.inst.player.AddWound(_Data.enemyFightResult.woundList[i]);
                    }
                }
                if (_Data.enemyFightResult.weaponDestroyed) {
                    Ingame_Panel<EventEffect>.inst.AddNewEventEffect(EventEffectType.BROKEN_WEAPON);
                }
                if (_Data.enemyFightResult.weaponAlmostBroken) {
                    Ingame_Panel<EventEffect>.inst.AddNewEventEffect(EventEffectType.HALF_BROKEN_WEAPON);
                }
            }
        }
        // After a non-scenario death, the mode is PLAYEND and the equipment, battle and effect
        // refresh below is skipped.
        if (AcSingleton<AcGameManager>.Instance.p_modeStatus == AcE_GAME_MODE.PLAYEND) {
            return;
        }

        MonoBehaviourInstance<IngameUIManager>.inst.CloseCharInfo();
        if (_Data.equipments != null) {
            Ingame.inst.player.UpdateEquipments(_Data.equipments);
        }
        if(Ingame.inst.game.gameStatus == GameContext.IngameStatus.Battle) {
            Ingame.inst.eventManager.UpdateBattle();
        }
        // The event effect needs both attacker and defender info in the enemy result. The damage
        // animation plays in every case that reaches this point.
        if (_Data.enemyFightResult != null
            && _Data.enemyFightResult.attackerInfo != null
            && _Data.enemyFightResult.defenderInfo != null) {
            Ingame_Socket.Instance.ShowEventEffect(_Data);
        }
        Ingame.inst.eventManager.AnimationUpdate("damage");
    }

    /// <summary>
    /// Handles the local player's own death. It cancels any encounter, clears held items and stops
    /// move checks right away. Resuming play, restarting the time process and closing popups,
    /// casting and hacking UI are deferred through CheckGameStatus until the game is idle or five
    /// seconds pass.
    /// </summary>
    public void DeadInTeam() {
        if(Ingame.inst.game.gameStatus == GameContext.IngameStatus.Battle) {
            SingletonMonoBehaviour<BattleManager>.Instance.CancelEncounterSequence();
        }
        if(Ingame_Panel<Ingame_ItemPopup>.inst.IsOpened()) {
            Ingame_Panel<Ingame_ItemPopup>.inst.ClearAllHandItem();
        }
        if(Ingame_Panel<Ingame_Basic>.inst != null) {
            Ingame_Panel<Ingame_Basic>.inst.StopCheckMove();
        }
        Action callback = () => {
            // Restores PLAYING, which Fight set to PLAYEND just before calling here, so
            // notifications gated on PLAYEND are processed again.
            AcSingleton<AcGameManager>.Instance.p_modeStatus = AcE_GAME_MODE.PLAYING;
            if (timeProcessCoroutine != null) {
                // Any previous time-process coroutine is stopped before a new one starts, so
                // repeated deaths do not stack timers.
                StopCoroutine(timeProcessCoroutine);
            }
            timeProcessCoroutine = StartCoroutine(Ingame_Socket.Instance.TimeProcess());
            MakeActionLog(LocalizationDB.Dynamic("사망하여 지하통로로 옮겨졌습니다."));
            if (AcSingleton<IngamePanelManager>.Instance != null) {
                // Passes the revive gauge panel's instance to closeAllPopupPanel.
                AcSingleton<IngamePanelManager>.Instance.closeAllPopupPanel(Ingame_Panel<PanelReviveGage>.inst);
            }
            // Rest is ended only when a rest is active and of the cancel type, as in Fight.
            if (MonoBehaviourInstance<CastingUI>.inst != null
                && MonoBehaviourInstance<CastingUI>.inst.GetRestStatus()
                && MonoBehaviourInstance<CastingUI>.inst.IsCancelType()) {

                MonoBehaviourInstance<CastingUI>.inst.OnEventEndRest();
            }
            if (MonoBehaviourInstance<IngameUIManager>.inst.panelSkillCasting.IsOpened()) {
                MonoBehaviourInstance<IngameUIManager>.inst.HideCastingUI();
            }
            // An open hacking panel means hacking was in progress, so the hacking progress is
            // cancelled before its UI is hidden.
            if (MonoBehaviourInstance<IngameUIManager>.inst.panelHacking.IsOpened()) {
                Ingame_Socket.Instance.CancelHackingProgress();
                MonoBehaviourInstance<IngameUIManager>.inst.HideHackingUI(true);
            }
        };
        StartCoroutine(CheckGameStatus("DeadInTeam", callback));
    }
    /// <summary>
    /// Converts the integer alertType to TeamAlertType and shows it in the team players panel. The
    /// description is built from the alert type and the payload's two options.
    /// </summary>
    public void AlertTeam(AlertTeamNoti result) {
        TeamAlertType _alertType = (TeamAlertType)result.alertType;
        MonoBehaviourInstance<PanelAllTeamPlayers>.inst.ShowLog(new TeamPlayerLog() {
            actvieSkinType = result.activeSkinType,
            alertType = _alertType,
            desc = TeamAlertTypeExtension.GetDesc(_alertType, result.option1, result.option2),
            nickName = result.nickName,
            fieldType = result.fieldType
        });
    }
    /// <summary>
    /// Character changes are applied only while the waiting room is in SELECT_CHARACTER. Notices
    /// arriving in any other state are dropped.
    /// </summary>
    public void ChangedTeamCharacter(ChangedTeamCharacterNoti result) {
        if(AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_waitRoomStatus == AcUIL_GameWaiting.AcE_STATE.SELECT_CHARACTER) {
            AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_partTeamRoom.SetData_Player(result.userNumber, result.characterClass, result.skinType, result.grade, result.potentialSkillId, result.perkList);
        }
    }
    /// <summary>
    /// Ready toggles are applied under the same SELECT_CHARACTER condition as ChangedTeamCharacter.
    /// </summary>
    public void UpdateTeamReady(UpdateTeamReadyNoti result) {
        if(AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_waitRoomStatus == AcUIL_GameWaiting.AcE_STATE.SELECT_CHARACTER) {
            AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_partTeamRoom.ReadyPlayer(result.userNumber, result.isReady);
        }
    }
    /// <summary>
    /// Passes the payload's character list to the waiting UI's UpdateTeamPrivate.
    /// </summary>
    public void ChangeTeamUser(ChangeTeamUserNoti result) {
        AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.UpdateTeamPrivate(result.characters);
    }
    /// <summary>
    /// Passes team player data to the team context. A null or empty list, or a non-team game,
    /// leaves everything unchanged.
    /// </summary>
    public void UpdateTeamPlayer(UpdateTeamPlayerNoti result) {
        if (result == null) {
            AcLogger.LogError("[UpdateTeamPlayer] resulit is null");
            return;
        }
        if (result.teamPlayers != null
            && result.teamPlayers.Count > 0) {
            TeamGameContext _teamGame = Ingame.inst.game.Casting<TeamGameContext>();
            if (_teamGame == null) {
                return;
            }
            _teamGame.UpdateTeamPlayer(result.teamPlayers);
        }
    }
    /// <summary>
    /// Updates this client's own field character first, when present, then the teammates, using the
    /// same rules as UpdateTeamPlayer.
    /// </summary>
    public void UpdateTeamExp(UpdateTeamExpNoti result) {
        if (result == null) {
            AcLogger.LogError("[UpdateTeamExp] resulit is null");
            return;
        }
        if (result.fieldCharacter != null) {
            UpdateMe(result.fieldCharacter);
        }
        if (result.teamPlayers != null
            && result.teamPlayers.Count > 0) {
            TeamGameContext _teamGame = Ingame.inst.game.Casting<TeamGameContext>();
            if (_teamGame == null) {
                return;
            }
            _teamGame.UpdateTeamPlayer(result.teamPlayers);
        }
    }
    /// <summary>
    /// Ends the match for a team result. It sets PLAYEND first so other handlers stop, cancels any
    /// hacking, closes popups, and records the winning team and scores. The team context's Result
    /// then selects the win, lose or draw screen.
    /// </summary>
    public void WinTeam(WinTeamNoti result) {
        AcLogger.DebugHighlight("[Notification] Win Team****************");
        if (result == null) {
            AcLogger.LogError("[Notification.WinTeam] result is null");
            return;
        }
        AcSingleton<AcGameManager>.Instance.p_modeStatus = AcE_GAME_MODE.PLAYEND;

        if (MonoBehaviourInstance<IngameUIManager>.inst.panelHacking.IsOpened()) {
            Ingame_Socket.Instance.CancelHackingProgress();
            MonoBehaviourInstance<IngameUIManager>.inst.HideHackingUI(true);
        }
        MonoBehaviourInstance<Ingame_MainCollider>.inst.CloseAllPopupPanel();
        TeamGameContext _teamGame = Ingame.inst.game.Casting<TeamGameContext>();
        if (_teamGame == null) {
            return;
        }
        _teamGame.SetWinTeamNumber(result.winTeamNumber);
        _teamGame.UpdateTeamScore(result.scoreRed, result.scoreBlue);
        var _teamNumber = _teamGame.GetTeamNumber();
        // Result is read after SetWinTeamNumber and UpdateTeamScore, so it reflects the winner
        // just set.
        switch (_teamGame.Result) {
            case TeamGameContext.TeamResult.WIN:

                AcLogger.DebugHighlight("[Notification] Win my team");
                // WIN and DRAW follow the same path: they mark the game as won, remember the play
                // mode, and show the team win effect once the game result has been fetched.
                AcSingleton<AcNetworkManager>.Instance.isGameWin = true;
                AcSingleton<AcNetworkManager>.Instance.previousPlayMode = Ingame.inst.game.PlayMode;
                if (Ingame_Panel<GameWinEffect>.inst != null) {
                    Ingame_Socket.Instance.GetGameResult((res) => {

                        Ingame_Panel<GameWinEffect>.inst.GameWin_Team(result, 0);
                    });
                }
                break;
            case TeamGameContext.TeamResult.LOSE:
                // A loss force-ends any ongoing battle before showing the game-over screen with a
                // Team_Lose reason.
                if (Ingame.inst.game.gameStatus == GameContext.IngameStatus.Battle) {
                    SingletonMonoBehaviour<BattleManager>.Instance.ForceEndBattle();
                }
                AcLogger.DebugHighlight("[Notification] 패배");
                
                Ingame_Panel<GameOverEffect>.inst.SetupLoseTeam(new DeadReasonResult(DeadReasonResult.Type.Team_Lose), result);
                Ingame_Panel<GameOverEffect>.inst.GameLose_Active();
                break;
            case TeamGameContext.TeamResult.DRAW:
                if (Ingame.inst.game.gameStatus == GameContext.IngameStatus.Battle) {
                    SingletonMonoBehaviour<BattleManager>.Instance.ForceEndBattle();
                }
                AcLogger.DebugHighlight("[Notification] Draw");
                AcSingleton<AcNetworkManager>.Instance.isGameWin = true;
                AcSingleton<AcNetworkManager>.Instance.previousPlayMode = Ingame.inst.game.PlayMode;
                if (Ingame_Panel<GameWinEffect>.inst != null) {
                    Ingame_Socket.Instance.GetGameResult((res) => {
                        Ingame_Panel<GameWinEffect>.inst.GameWin_Team(result, 0);
                    });
                }
                break;
            default:
                // Any other Result value returns without showing an end screen. The mode stays
                // PLAYEND.
                return;
        }
    }
    
    /// <summary>
    /// The same damaged teammate entry is sent to EnemyFindUpdated and then to UpdateTeamPlayer on
    /// the team context.
    /// </summary>
    public void DamagedTeamPlayer(DamagedTeamPlayerNoti result) {
        if(result == null) {
            AcLogger.LogError("[Notification.DamagedTeamPlayer] result is null");
            return;
        }
        TeamGameContext _teamGame = Ingame.inst.game.Casting<TeamGameContext>();
        if(_teamGame == null) {
            return;
        }
        _teamGame.EnemyFindUpdated(result.damagedTeamPlayer);
        _teamGame.UpdateTeamPlayer(result.damagedTeamPlayer);
    }
    /// <summary>
    /// Forwards one player's equipment, weapon type and veteran grade, keyed by nickname, to the
    /// team context.
    /// </summary>
    public void UpdateTeamEquipments(UpdateTeamEquipmentsNoti result) {
        if (result == null) {
            AcLogger.LogError("[Notification.UpdateTeamEquipments] result is null");
            return;
        }
        TeamGameContext _teamGame = Ingame.inst.game.Casting<TeamGameContext>();
        if (_teamGame == null) {
            return;
        }
        _teamGame.EnemyEquipmentsUpdated(result.nickName, result.equipments, result.weaponType, result.veteranGrade);
    }
    /// <summary>
    /// Replaces the shared team inventory with the payload's item list. Non-team games are ignored.
    /// </summary>
    public void UpdateTeamInventory(UpdateTeamInventoryResultNoti result) {
        if (result == null) {
            AcLogger.LogError("[Notification.UpdateTeamInventory] result is null");
            return;
        }
        TeamGameContext _teamGame = Ingame.inst.game.Casting<TeamGameContext>();
        if (_teamGame == null) {
            return;
        }
        _teamGame.UpdateTeamInventory(result.teamInventory.items);
    }
    /// <summary>
    /// Writes a monster debuff line to the action log. The text is the localized key
    /// "monster_debuff_" plus the index, for example "monster_debuff_2" for index 2. When
    /// isShowEffect is set, the line also gets the bracketed damage in a color tag, and the monster
    /// effect is activated.
    /// </summary>
    public void MonsterSkill(MonsterDebuffResult result) {
        if(result == null) {
            return;
        }
        StringBuilder _builder = new StringBuilder();
        _builder.Append(LocalizationDB.Dynamic(string.Format("monster_debuff_{0}", result.index)));
        if (result.isShowEffect) {
            _builder.Append(" [b](");
            _builder.Append(LocalizationDB.StringFormat("피해 [{1}]{0}[-]", result.damage, "FF4500"));
            _builder.Append(")");
            Ingame.inst.eventManager.MonsterEffectActivate(result.Index);

        }
        MakeActionLog(_builder.ToString());
    }

    /// <summary>
    /// Logs the places found by infrared detection. Each localized field name is wrapped in a color
    /// tag, and the names are joined with ", ". For example, three places give "A, B, C", each
    /// tagged, inserted into one localized action-log line. A null or empty list writes nothing.
    /// </summary>
    public void InfraredDetectPlaces(UpdateTeamInfraredDetectNoti result) {
        if (result == null) {
            AcLogger.LogError("[Notification.UpdateTeamInfraredDetectNoti] result is null");
            return;
        }
        var _teamGame = Ingame.inst.game.Casting<TeamGameContext>();
        if(_teamGame == null) {
            return;
        }
        if (result.infraredDetectPlaces != null
            && result.infraredDetectPlaces.Count > 0) {
            StringBuilder _places = new StringBuilder();
            for(int i = 0; i < result.infraredDetectPlaces.Count; ++i) {
                if(i > 0) {
                    _places.Append(", ");
                }
                _places.Append("[EE82EE]");
                _places.Append(LocalizationDB.FieldName(result.infraredDetectPlaces[i]));
                _places.Append("[-]");
            }
            string _log = LocalizationDB.StringFormat("actionlog/skill_field/2509", _places.ToString());
            MakeActionLog(_log);
        }
    }
    #endregion
}
