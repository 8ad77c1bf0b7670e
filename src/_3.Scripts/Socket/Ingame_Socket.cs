using BlackSurvival.Model;
using BlackSurvival.Model.Spectator;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class Ingame_Socket : MonoBehaviour
{
    /// <summary>
    /// Shared by UseFieldSkill, which builds a log from each field-skill response with
    /// MakeFieldSkillLog and then flushes everything with FlushAll, so entries never carry over
    /// from one response to the next.
    /// </summary>
    protected PassiveAndFieldSkillActionLogger skillActionLogger = new PassiveAndFieldSkillActionLogger();
    /// <summary>
    /// True when the battle was entered from the lobby: HandlePrivateRoom sets it true,
    /// JoinMatchedRoom sets it to !fromTitle, and ReJoinRoom from the title and ExitGame clear it.
    /// </summary>
    private bool fStartGame;
    /// <summary>
    /// Seconds left on the field-restriction countdown. SetLeftTime, ReJoinRoom and
    /// HackSuccessAction write it; TimeProcess subtracts whole elapsed seconds and floors it at 0
    /// before pushing it to the clock and minimap panels.
    /// </summary>
    private int m_fieldRestrictRemainSec = 0;
    /// <summary>
    /// Value of Time.realtimeSinceStartup at the last whole-second step of TimeProcess; only whole
    /// seconds are removed from the gap, so the leftover fraction carries into the next step.
    /// </summary>
    private float m_TimeProcessTick = 0;
    /// <summary>
    /// Becomes true on the first whole-second tick of TimeProcess; nothing in this class sets it
    /// back to false.
    /// </summary>
    public bool p_isTimerStart { get; private set; }
    /// <summary>
    /// Blocks a second reward request in BattleResult. It is set when the request is sent, cleared
    /// again only on a null reward result or when a new room is handled in HandlePrivateRoom or
    /// JoinMatchedRoom.
    /// </summary>
    private bool BanExitResult = false;
    /// <summary>
    /// Awake overwrites this with every new instance, so the most recently created socket is the
    /// one returned by Instance; an older instance's TimeProcess loop ends once it is no longer
    /// this value.
    /// </summary>
    private static Ingame_Socket instance = null;
    /// <summary>
    /// Created lazily by Notification when a room is entered; EndSocketMessage forwards to it
    /// without a null check, so it must have been set before any message ends.
    /// </summary>
    public ISocketNotification notification; 
    /// <summary>
    /// Fetched in Awake from the same GameObject and set to null by CloseSocket. GetLatency,
    /// isReconnecting, CloseSocket, Ready, TeamReady, TeamReadyStatus and SendPing check it; the
    /// other request methods call it directly and so expect CloseSocket not to have run yet.
    /// </summary>
    private IngameClient ingameClientComp;
    /// <summary>
    /// Pending search results, created in Start. After each EnqueueSearchResult call it holds
    /// exactly one entry, which GetSearchResult hands out or RemoveSearchResult discards.
    /// </summary>
    private Queue<SearchResult> SearchResultList;
    /// <summary>
    /// Invoked from UpdateMe in SCENARIO mode on every character update;
    /// SetWarningWeaponMasteryCallback only stores it in that mode.
    /// </summary>
    private System.Action warningWeaponMastery_updateCallback;
    /// <summary>
    /// True while a field move or practice revive is in flight; StartMoveMap refuses to send a new
    /// move while it is set.
    /// </summary>
    private bool isMovingMap = false;
    /// <summary>
    /// Component on the hacking camera object made by ShowPassCodeEnter; HackScene destroys that
    /// object and uses this field to find it.
    /// </summary>
    private CheckHackStatus checkHackStatus;
    public void SetStartAtLobby(bool flag)
    {
        fStartGame = flag;
    }
    public bool IsStartedFromLobby()
    {
        return fStartGame;
    }

    /// <summary>
    /// Countdown driver started once in Start. Each frame it measures real time since the last tick
    /// mark and, once at least a second has passed, removes the whole seconds from
    /// m_fieldRestrictRemainSec and refreshes the clock and minimap panels.
    /// </summary>
    public IEnumerator TimeProcess()
    {
        // The loop ends for good when the game mode reaches PLAYEND or another instance has
        // replaced the static instance; it is not restarted by anything in this class.
        while (AcSingleton<AcGameManager>.Instance.p_modeStatus != AcE_GAME_MODE.PLAYEND && instance == this)
        {
            // Yielding before the first measurement means the loop never reads m_TimeProcessTick
            // in the same frame Start launches it, so the mark Start sets right afterwards is
            // already in place.
            yield return null;
            // While the lobby scene is loaded nothing ticks and the mark is not advanced, so the
            // first tick after leaving takes the whole lobby span at once: 45.3 s in the lobby
            // gives a tick of 45.
            if (!AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene))
            {
                float remainTime = Time.realtimeSinceStartup - m_TimeProcessTick;

                if (1f <= remainTime)
                {
                    // Worked example: mark 10.0, now 12.7 gives remainTime 2.7 and tick 2; the new
                    // mark becomes 12.7 - 0.7 = 12.0, keeping the 0.7 s leftover for the next
                    // step.
                    int tick = Mathf.FloorToInt(remainTime);
                    m_TimeProcessTick = Time.realtimeSinceStartup - (remainTime - tick);

                    // A jump larger than the remaining time is clamped, so 3 seconds left and a
                    // 5-second tick shows 0 rather than -2.
                    m_fieldRestrictRemainSec -= tick;
                    if (m_fieldRestrictRemainSec < 0)
                        m_fieldRestrictRemainSec = 0;

                    p_isTimerStart = true;

                    // The panels are only updated when the in-game root and each panel exist, so
                    // ticks during loading still advance the countdown without touching the UI.
                    if (null != Ingame.inst)
                    {
                        if (Ingame_Panel<Ingame_Basic>.inst)
                        {
                            Ingame_Panel<Ingame_Basic>.inst.ShowTime(m_fieldRestrictRemainSec);
                        }
                        if (Ingame_Panel<Ingame_MiniMap>.inst)
                        {
                            Ingame_Panel<Ingame_MiniMap>.inst.Time = m_fieldRestrictRemainSec;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Negative values are ignored and leave the current countdown unchanged; 0 is accepted and
    /// stops the clock at zero.
    /// </summary>
    public void SetLeftTime(int _LeftTime)
    {
        if (0 <= _LeftTime)
            m_fieldRestrictRemainSec = _LeftTime;
    }
    /// <summary>
    /// Returns 0 once CloseSocket has removed the client, so callers can read it at any point of
    /// the connection lifetime.
    /// </summary>
    public float GetLatency()
    {
        if ( null == ingameClientComp )
            return 0f;
        return ingameClientComp.getLatency();
    }
    public static Ingame_Socket Instance
    {
        get { return instance; }
    }
    public void SetWarningWeaponMasteryCallback(System.Action cb)
    {
        // Outside SCENARIO mode the callback is dropped, so UpdateMe will never call it;
        // Ingame.inst must exist when this is called.
        if (Ingame.inst.game.PlayMode == PlayMode.SCENARIO)
        {
            this.warningWeaponMastery_updateCallback = cb;
        }
    }
    public bool isReconnecting()
    {
        // Uses Unity's object-to-bool conversion, so this is false when the client component is
        // missing or destroyed.
        return ingameClientComp && ingameClientComp.IsReconnecting;
    }
    void Awake()
    {
        // Registered in Awake rather than Start so other objects can reach Instance before this
        // socket's first frame.
        instance = this;
        ingameClientComp = GetComponent<IngameClient>();
    }
    void Start()
    {
        // Keeps the socket alive across scene changes such as lobby to battle; it only goes away
        // through DestroySocket.
        DontDestroyOnLoad(this);
        // The queue exists only from Start onward, so search responses handled by
        // EnqueueSearchResult assume Start has already run.
        SearchResultList = new Queue<SearchResult>();
        StartCoroutine(TimeProcess());
        // Taken after StartCoroutine, which is harmless because TimeProcess yields before its
        // first measurement.
        m_TimeProcessTick = Time.realtimeSinceStartup;
    }
    /// <summary>
    /// Relays the end of a socket message to whichever notification handler Notification installed.
    /// </summary>
    public void EndSocketMessage(WebSocketMessage webSocketMsg)
    {
        notification.EndSocketMessage(webSocketMsg);        
    }
    /// <summary>
    /// Destroys only the IngameClient component, not the GameObject; calling it twice is harmless
    /// because the second call sees null and returns.
    /// </summary>
    public void CloseSocket()
    {
        AcLogger.DebugHighlight("[Ingame_Socket.CloseSocket]{0}", gameObject.name);
        if (null == ingameClientComp)
            return;
        
        Destroy(ingameClientComp);
        ingameClientComp = null;
    }
    /// <summary>
    /// Destroys the whole socket GameObject after fTime seconds (1 s by default), leaving time for
    /// queued callbacks and UI changes to finish.
    /// </summary>
    public void DestroySocket(float fTime = 1f)
    {
        AcLogger.DebugHighlight("[Ingame_Socket.DestroySocket]-------Socket({0}) Destroy-------time({1}) ", gameObject.name, fTime);
        Destroy(gameObject, fTime);
    }

    /// <summary>
    /// Tutorial games end locally: the mode is set to PLAYEND and the scenario result panel is
    /// shown without a server call, and the callback is not invoked. Other games log the battle end
    /// and fetch the reward through BattleResult.
    /// </summary>
    public void GetGameResult(System.Action<BattleResult> callback)
    {
        AcLogger.Log("[Ingame_Socket.GetGameResult]");
        AcLogger.Log("[GetGameResult]");
        if (AcSingleton<AcTutorialManager>.Instance.isTutorial)
        {
            AcSingleton<AcGameManager>.Instance.p_modeStatus = AcE_GAME_MODE.PLAYEND;
            Ingame_Panel<Ingame_Result>.inst.SetResultSenario(false, false, null);
            return;
        }
        AcSingleton<EventLogger>.Instance.LogBattleEnd(Ingame.inst.game.PlayMode, false);
        StartCoroutine(BattleResult(callback));
    }
    /// <summary>
    /// Packs latency statistics for the reward request: ArchLatencyLogger values always,
    /// ArchPingChecker values only when that singleton exists, each falling back to 0 otherwise.
    /// </summary>
    BlackSurvival.Model.LatencyBattleResultModel GetLaytencyLog()
    {
        return new BlackSurvival.Model.LatencyBattleResultModel(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum,
            ArchLatencyLogger.GetMax(),
            ArchLatencyLogger.GetMin(),
            ArchLatencyLogger.GetAvg(),
            ArchLatencyLogger.GetCount(),
            (SingletonMonoBehaviour<ArchPingChecker>.Instance != null) ? SingletonMonoBehaviour<ArchPingChecker>.Instance.GetMax() : 0,
            (SingletonMonoBehaviour<ArchPingChecker>.Instance != null) ? SingletonMonoBehaviour<ArchPingChecker>.Instance.GetMin() : 0,
            (SingletonMonoBehaviour<ArchPingChecker>.Instance != null) ? SingletonMonoBehaviour<ArchPingChecker>.Instance.GetAvg() : 0,
            (SingletonMonoBehaviour<ArchPingChecker>.Instance != null) ? SingletonMonoBehaviour<ArchPingChecker>.Instance.GetCount() : 0,
            ArchLatencyLogger.disconnectCount);
    }

    /// <summary>
    /// Returns the in-game UI to its searchable idle state after a rejoin: search ready, search
    /// collider on, battle button off, item popup reset, static panels reopened and the move flag
    /// cleared.
    /// </summary>
    public void RestartUI()
    {
        SearchManager.inst.Ready();
        
        Ingame_Panel<Ingame_Basic>.inst.ActiveSearchCollider(true);
        Ingame_Panel<Ingame_Basic>.inst.SetBtnStatusBattle(false);

        Ingame_Panel<Ingame_ItemPopup>.inst.InitPopupStatus();
        AcSingleton<IngamePanelManager>.Instance.openAllStaticPanel();
        
        // The flag is cleared through the static Instance, which is this object unless a newer
        // socket has replaced it.
        if( null != Instance )
        {
            Instance.SetMovingMap(false);
        }
    }

    IEnumerator BattleResult(System.Action<BattleResult> callback)
    {
        // 서버에 BattleReward 요청하면 서버 로직에서 차례로 전원 사망 노티 보냄.
        // 서버 노티가 오는 비동기 시간을 잡기위해 다음 요청을 약간 뒤로 미룸.
        yield return new WaitForSeconds(0.3f);

        // A second end-of-battle trigger arriving while the first is in progress or finished stops
        // here, so only one reward request is sent per game.
        if (BanExitResult)
        {
            yield break;
        }

        // Setting the guard before the request means a trigger that arrives while the request is
        // in flight also stops at the check above.
        BanExitResult = true;
        // The mode becomes PLAYEND before the reward arrives, so UpdateMe ignores any character
        // updates that arrive in the meantime.
        AcSingleton<AcGameManager>.Instance.p_modeStatus = AcE_GAME_MODE.PLAYEND;
        AcSingleton<EventLogger>.Instance.NewUserEvent(EventLogger.NewUserEventType.BattleEnd);
        // The request object is disposed when the block ends, after its result has been read by
        // ApiRequestHandler.Process.
        using (var req = BattleApi.BattleReward(GetLaytencyLog()))
        {
            yield return StartCoroutine(req);

            // The latency statistics were captured into the request by GetLaytencyLog, so they are
            // reset once it has been sent regardless of outcome.
            ArchLatencyLogger.Clear();

            var result = ApiRequestHandler.Process<BattleApi.BattleRewardResult>(req);
            if (null != result)
            {
                // Scenario games get the scenario panel, whose first flag is true only when
                // showRank equals 1; other modes store the tenth-play count and show the normal
                // result.
                if (Ingame.inst.game.PlayMode == PlayMode.SCENARIO)
                {
                    if (1 == result.battleResult.showRank)
                    {
                        Ingame_Panel<Ingame_Result>.inst.SetResultSenario(true, true, result.battleResult);
                    }
                    else
                    {
                        Ingame_Panel<Ingame_Result>.inst.SetResultSenario(false, true, result.battleResult);
                    }
                }
                else
                {
                    AcSingleton<AcPlayerInfo>.Instance.p_carnivorousTenPlay = result.battleResult.carnivBattleTenCount;
                    Ingame_Panel<Ingame_Result>.inst.SetResult(result.battleResult);
                }
                
            	// A server check time, when present, is passed on to the result panel; without one
            	// the panel is told there is no server closing. LeftRoom later reads this through
            	// GetServerClose.
            	if( result.battleResult.serverCheckTime.HasValue )
                	Ingame_Panel<Ingame_Result>.inst.SetServerClose(result.battleResult.serverCheckTime.Value);
                else 
                    Ingame_Panel<Ingame_Result>.inst.SetServerClose(false);

                // The callback gets the battle result on success and null on failure, so callers
                // such as WinStart must accept a null argument.
                if (null != callback)
                    callback(result.battleResult);
            }
            else
            {
                // Reopening the guard after a null result allows a later end-of-battle trigger to
                // request the reward again.
                BanExitResult = false;
                PopUpControl.inst.Error("", "NULL RESULT", null);

                if (null != callback)
                    callback(null);
            }
        }

    }
    // 채팅메세지 보내기
    public void SendChatMessage(string msg, ChatType chatType, int chatSubType = 0)
    {
        // The message is echoed locally only after the server accepts it; a null result means the
        // request failed inside IngameClient and nothing is shown.
        ingameClientComp.SendChatMessage(msg, chatType, chatSubType, (req, result) =>
        {
            // IngameClient 단계에서 SendChatMessage에 실패한 경우다.
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "SendChatMessage");
                return;
            }
            // 로비 신에서는 이곳에 들어옴.
            if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene))
            {
                if( AcSingleton<AcUIManager>.Instance.p_curUIScene == AcE_UI_SCENE.L_GameWaiting )
                {
                    if( AcSingleton<AcUIManager>.Instance.p_curUIPart == AcE_UI_PART.L_GameWaiting_Normal )
                    {
                        AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_chat.UpdateChat(AcSingleton<AcPlayerInfo>.Instance.p_user.nickname, msg);
                    }
                    else if (AcSingleton<AcUIManager>.Instance.p_curUIPart == AcE_UI_PART.L_GameWaiting_TeamRoom)
                    {
                        AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_partTeamRoom.p_chat.UpdateChat(AcSingleton<AcPlayerInfo>.Instance.p_user.nickname, msg);
                    }
                }
                return;
            }
            // In battle the line is added to the chat panel with the in-game nickname, chat type
            // and sub type, only when the panel exists.
            if(null != Ingame_Panel<ChattingManager>.inst)
                Ingame_Panel<ChattingManager>.inst.ChatTextAdd(Ingame.inst.player.GetMyNickname(), msg, chatType, chatSubType);
        });
    }

    #region ChatAndFriend

    public void SendTeamAlert(TeamAlertType alertType, int option1, string option2)
    {
        // Team alerts are silently ignored outside team modes, so no request is sent.
        if(PlayModeExtension.IsTeamMode(Ingame.inst.game.PlayMode) == false)
            return;

        AcLogger.Debug("[SendTeamAlert] alertType = {0}", alertType.ToString());

        ingameClientComp.SendTeamAlert(alertType, option1, option2, (req, result) =>
        {
            if( null == result )
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "SendTeamAlert");
                return;
            }

            // On success the sender's own alert entry is built locally from the current player
            // state and shown in the team panel.
            PanelAllTeamPlayers.inst.ShowMyLog(new TeamPlayerLog()
            {
                actvieSkinType = Ingame.inst.player.fieldCharacter.activeCharacterSkinType,
                alertType = alertType,
                desc = alertType.GetDesc(option1, option2),
                fieldType = Ingame.inst.player.currentFieldType,
                nickName = Ingame.inst.player.fieldCharacter.userNickname,
            });
            
        });
    }
    #endregion

    #region SearchAndMoveMap
    /// <summary>
    /// The callback receives remainCount from the server; on failure it is not invoked at all.
    /// </summary>
    public void SendCheckNoMove(System.Action<int> callback)
    {
        ingameClientComp.CheckNoMove((req, res) =>
        {
            if( null == res )
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "CheckNoMove");
                return;
            }
            if( null != callback )
                callback(res.remainCount);
        });
    }
    public void StartSearch()
    {
        ingameClientComp.StartSearch((req, res) =>
        {
            // A failed search cancels the search in SearchManager, so the search UI does not wait
            // for a result that will never come.
            if (null == res)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "StartSearch");
                SearchManager.inst.CancelSearch();

                // An extra error is logged when there is no request or no response object at all.
                if (null == req || null == req.Response)
                    AcLogger.LogError("[Error] StartSearch :  response is null");

                return;
            }
            // Successful results go through EnqueueSearchResult, which decides whether the result
            // interrupts the search or is queued.
            EnqueueSearchResult(res);
        });
    }
    //필드에본 아이템 클릭시 서치
    public void StartItemSearch(FieldItem fieldItem)
    {
        // Unlike StartSearch, a failure here does not cancel the search in SearchManager; success
        // takes the same EnqueueSearchResult path.
        ingameClientComp.StartItemSearch(fieldItem,(req, res) =>
        {
            if (null == res)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "StartSearch");
                return;
            }
            EnqueueSearchResult(res);
        });
    }

    public void SetMovingMap(bool flag)
    {
        AcLogger.Debug($"[Ingame_Socket.SetMovingMap] flag = {flag.ToString()}");
        isMovingMap = flag;
    }
    public bool GetMovingMap()
    {
        return isMovingMap;
    }
    /// <summary>
    /// Sends a field move after a series of guards: invalid field, same field, an in-flight move.
    /// Along the way it ends rest and hacking, and it locks searching until the response arrives.
    /// </summary>
    public void StartMoveMap(int fieldType)
    {
        // Field type 0 is rejected with an error and nothing else happens.
        if (fieldType == 0)
        {
            AcLogger.LogError($"[Ingame_Socekt.StartMoveMap] fieldType = {fieldType}");
            return;
        }
        // Choosing the current field just closes the main collider popup without a request.
        if (Ingame.inst.player.currentFieldType == fieldType)
        {
            AcLogger.Debug($"[Ingame_Socekt.StartMoveMap] is same map = {fieldType}");
            Ingame_MainCollider.Instance.Close();
            return;
        }
        // Rest is ended before the in-flight check, so a move refused by that check still ends the
        // rest.
        if (CastingUI.inst.GetRestStatus(false))
        {
            EndRest();
        }
        // Only one move may be in flight; isMovingMap is set further down just before the request.
        if (isMovingMap)
        {
            AcLogger.LogWarning($"[Ingame_Socekt.StartMoveMap] isMovingMap {isMovingMap}");
            return;
        }
        //해킹중이였다면 팝업창 끄기
        if (IngameUIManager.inst.panelHacking.IsOpened())
        {
            // An open hacking panel is cancelled on the server and hidden before the move is sent.
            Instance.CancelHackingProgress();
            IngameUIManager.inst.HideHackingUI(true);
        }
        // The search collider stays off until the failure branch turns it back on or another path
        // such as RestartUI does.
        if( Ingame_Panel<Ingame_Basic>.inst )
        {
            Ingame_Panel<Ingame_Basic>.inst.ActiveSearchCollider(false);
        }

        // The flag is set before the request. In this method only the failure branch clears it
        // again; on success it stays set here.
        SetMovingMap(true);
        // Active field effects are forced off before the request is sent.
        Ingame.inst.eventManager.FieldEffectForceDeactivated();
        AcLogger.Debug($"[Ingame_Socekt.StartMoveMap]  send move {fieldType}");
        ingameClientComp.MoveMap(fieldType, (req, result) =>
        {
            // These UI refreshes run for both success and failure responses.
            if (Ingame_Panel<Ingame_Basic>.inst)
            {
                Ingame_Panel<Ingame_Basic>.inst.UpdateInfo();
            }
            
            if (Ingame_Panel<Ingame_Rest>.inst.IsOpened())
            {
                Ingame_Panel<Ingame_Rest>.inst.close();
            }
            
            // On failure the move lock is released and searching re-enabled, so the player can try
            // again.
            if (null == result)
            {
                SetMovingMap(false);
                if (Ingame_Panel<Ingame_Basic>.inst)
                {
                    Ingame_Panel<Ingame_Basic>.inst.ActiveSearchCollider(true);
                }

                IngameRequestFailed.DebugIngameRequestFailed(this, req, "StartMoveMap");
                return;
            }

            // The server's remaining restriction seconds restart the countdown; a negative value
            // would be ignored by SetLeftTime.
            SetLeftTime((int)result.restrictRemainSec);
            
            // The new field is recorded before the move effect and ProcessActionResult run, so
            // both see the destination field.
            Ingame.inst.player.SetCurrentFieldType(fieldType);
            
            Ingame_Panel<MoveMapEffect>.inst.OnStartMoveEffect(fieldType, null);
            
            if (Ingame_Panel<Ingame_RememberBox>.inst)
            {
                Ingame_Panel<Ingame_RememberBox>.inst.ClearRememberBox();
            }

            // The common post-processing for action results (sounds, exhaust log, memory item,
            // UpdateMe, equipment).
            ProcessActionResult(result);
            if( Ingame_TreeNavigator.inst )
                Ingame_TreeNavigator.inst.UpdateCurrentMap();

            // A positive cooldown starts the move-cooldown display; 0 or less shows none.
            if( 0 < result.shiftFieldCoolTime )
            {
                AcLogger.DebugHighlight("[StartMoveMap] shiftFieldDuration = {0}", result.shiftFieldCoolTime);
                Ingame_Panel<Ingame_Basic>.inst.StartMoveCoolDown(result.shiftFieldCoolTime);
            }
            // In team modes the team panel is told which teammates share the new field.
            if(PlayModeExtension.IsTeamMode(Ingame.inst.game.PlayMode))
            {
                PanelAllTeamPlayers.inst.GetView().UpdateTeamSameField(fieldType);
            }
        });
    }


    /* Stance */
    public void SendChangeStance(BlackSurvival.Model.CharacterStance stance, System.Action<bool> callback)
    {
        // Any rest is ended before the stance request. The callback is invoked without a null
        // check, so it must not be null; it receives false on failure, true on success.
        if (CastingUI.inst.GetRestStatus(false))
        {
            EndRest();
        }
        ingameClientComp.ChangeStance(stance, (req, result) =>
        {
            if (null == result)
            {
                callback(false);
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "StartChangeStance");
                return;
            }

            ProcessActionResult(result);
            callback(true);
        });
    }

    #endregion

    #region BattleProgress
    /* 1. Battle Search: Attack or Evasion Arguments */
    // 인벤 아이템이 아니라 무기타입을 전달한다.
    void SendAttackEnemy(string enemyUserNick, BlackSurvival.Model.AcE_WEAPON_TYPE AcE_WEAPON_TYPE, int skillId = 0)
    {
        // Plain attacks pass skillId 0. After the battle result is processed, the player's skill
        // context for that id is refreshed and activated with the status the server returned in
        // result.me.
        ingameClientComp.Attack(enemyUserNick, AcE_WEAPON_TYPE, skillId,
            (req, result) =>
            {
                if (null == result)
                {
                    IngameRequestFailed.DebugIngameRequestFailed(this, req, "SendAttackEnemy");
                    return;
                }

                // Starts the battle presentation and handles death before the skill context is
                // refreshed.
                ProcessAttackResult(result, AcE_WEAPON_TYPE);

                Ingame.inst.player.FindSkillContext(skillId, (ctx) =>
                    {
                        result.me.FindSkillStatus(skillId, (skillStatus) =>
                            {
                                ctx.Update(skillStatus);
                                ctx.Activate(skillStatus);  
                            });
                    }
                );
            });
    }
    /// <summary>
    /// Monster counterpart of SendAttackEnemy, with the same post-processing; the monster class is
    /// sent with the weapon type and skill id.
    /// </summary>
    void SendAttackMonster(int monsterClass, BlackSurvival.Model.AcE_WEAPON_TYPE AcE_WEAPON_TYPE, int skillId = 0)
    {
        ingameClientComp.AttackMonster(AcE_WEAPON_TYPE, skillId, monsterClass,
            (req, result) =>
            {
                if (null == result)
                {
                    IngameRequestFailed.DebugIngameRequestFailed(this, req, "SendAttackMonster");
                    return;
                }

                ProcessAttackResult(result, AcE_WEAPON_TYPE);

                Ingame.inst.player.FindSkillContext(skillId, (ctx) =>
                        {
                            result.me.FindSkillStatus(skillId, (skillStatus) =>
                                {
                                    ctx.Update(skillStatus);
                                    ctx.Activate(skillStatus);
                                });
                        }
                    );
            });
    }


    /// <summary>
    /// A non-zero monsterClass selects a monster attack and the nickname is ignored; 0 means a
    /// player attack on enemyUserNick. Example: (12, "x", GUN) attacks monster class 12.
    /// </summary>
    public void StartAttack(int monsterClass, string enemyUserNick, BlackSurvival.Model.AcE_WEAPON_TYPE AcE_WEAPON_TYPE)
    {
        if (0 != monsterClass)
        {
            this.SendAttackMonster(monsterClass, AcE_WEAPON_TYPE);
            return;
        }

        this.SendAttackEnemy(enemyUserNick, AcE_WEAPON_TYPE);
    }

    /// <summary>
    /// Same routing as StartAttack but forwards skillId so the combat skill's context is refreshed
    /// after the result.
    /// </summary>
    public void UseCombatAbility(int monsterClass, string enemyUserNick, BlackSurvival.Model.AcE_WEAPON_TYPE AcE_WEAPON_TYPE, int skillId)
    {
        if (0 != monsterClass)
        {
                this.SendAttackMonster(monsterClass, AcE_WEAPON_TYPE, skillId);
                return;
        }
        
        this.SendAttackEnemy(enemyUserNick, AcE_WEAPON_TYPE, skillId);
    }

    /* 2. Item Stuffs */
    // Item of Search Result
    public void GetItemInFoundItems(FieldItem targetItem)
    {
        // A null item is logged and no request is sent; the item popup status is not changed in
        // that case.
        if (null == targetItem)
        {
            AcLogger.LogError("[Ingame_Socket.GetFindItem] targetItem is null");
            return;
        }
        // The server is addressed by fieldItemCode; on failure the popup is told the action
        // FAILED.
        ingameClientComp.TakeFindItem(targetItem.fieldItemCode, (req, result) =>
        {
            if (null == result)
            {
                Ingame_Panel<Ingame_ItemPopup>.inst.SetItemPopUpStatus(ItemPopupStatus.FAILED);
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "[TakeFindItem ERROR]");
                return;
            }
            
            // Runs before the inventory scroll so the inventory already holds the new item when
            // its slot number is looked up.
            ProcessActionResult(result, true);
            // Scrolls the inventory to the slot of the picked-up item's code.
            InventoryRotate.Instance.SetInventoryPosition(Ingame_Panel<Ingame_Basic>.inst.GetSelectItemNumber(targetItem.item));
            Ingame_Panel<Ingame_RememberBox>.inst.SetRememberBox(result.me.memoryFieldItem);
            Ingame_Panel<Ingame_ItemPopup>.inst.ClearHandItem(targetItem.fieldItemCode);

            Ingame_Panel<Ingame_ItemPopup>.inst.SetItemPopUpStatus(ItemPopupStatus.SUCCESS);
            // If nothing is left in hand the popup is closed; otherwise it is put back to OPENED
            // right after the SUCCESS status, so the player can keep picking from the same result.
            if (Ingame_Panel<Ingame_ItemPopup>.inst.IsEmptyHandItems())
            {
                Ingame_MainCollider.Instance.Close();
            }
            else
            {
                Ingame_Panel<Ingame_ItemPopup>.inst.SetItemPopUpStatus(ItemPopupStatus.OPENED);
            }
            
        });
    }
    // Item of FieldSkill
    public void GetFindItem(FieldItem targetItem)
    {
        // Variant used for items from field skills: same request as GetItemInFoundItems, but it
        // does not clear the hand item or close or reopen the popup.
        if (null == targetItem)
        {
            AcLogger.LogError("[Ingame_Socket.GetFindItem] targetItem is null");
            return;
        }

        ingameClientComp.TakeFindItem(targetItem.fieldItemCode, (req, result) =>
        {
            if (null == result)
            {
                Ingame_Panel<Ingame_ItemPopup>.inst.SetItemPopUpStatus(ItemPopupStatus.FAILED);
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "[TakeFindItem ERROR]");
                return;
            }
            // SUCCESS is reported before ProcessActionResult here, while GetItemInFoundItems
            // reports it afterwards.
            Ingame_Panel<Ingame_ItemPopup>.inst.SetItemPopUpStatus(ItemPopupStatus.SUCCESS);
            
            ProcessActionResult(result, true);

	        InventoryRotate.Instance.SetInventoryPosition(Ingame_Panel<Ingame_Basic>.inst.GetSelectItemNumber(targetItem.item));
            Ingame_Panel<Ingame_RememberBox>.inst.SetRememberBox(result.me.memoryFieldItem);
        });
    }

    //필드아이템 공유하기
    public void DownloadTeamItem(FieldItem targetItem)
    {
        // Takes a team-shared item; on success the memory box is refreshed and the main collider
        // popup closes.
        if (null == targetItem)
        {
            AcLogger.LogError("[Ingame_Socket.DownloadTeamItem] item is null");
            return;
        }

        ingameClientComp.DownloadTeamItem(targetItem.fieldItemCode, (req, result) =>
        {
            if (null == result)
            {
                Ingame_Panel<Ingame_ItemPopup>.inst.SetItemPopUpStatus(ItemPopupStatus.FAILED);
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "[DownloadTeamItem ERROR]");
                return;
            }

            Ingame_Panel<Ingame_ItemPopup>.inst.SetItemPopUpStatus(ItemPopupStatus.SUCCESS);
            ProcessActionResult(result,true);

            Ingame_Panel<Ingame_RememberBox>.inst.SetRememberBox(result.me.memoryFieldItem);
            Ingame_MainCollider.Instance.Close();

        });
    }

    // 일정 수광 이상의 Box
    public void GetSupplyItem(FieldItem supplyItem)
    {
        // A failed supply pickup only logs; it does not set a popup status as the other pickups
        // do.
        if (null == supplyItem)
        {
            AcLogger.LogError("[Ingame_Socket.GetSupplyItem] supplyItem is null");
            return;
        }
        // On success the same three steps as a normal pickup run: result processing, inventory
        // scroll to the item, memory box refresh.
        ingameClientComp.TakeSupplyItem(supplyItem.fieldItemCode, (req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "[TakeSupplyItem ERROR]");
                return;
            }
            
            ProcessActionResult(result, true);
            InventoryRotate.Instance.SetInventoryPosition(Ingame_Panel<Ingame_Basic>.inst.GetSelectItemNumber(supplyItem.item));
            Ingame_Panel<Ingame_RememberBox>.inst.SetRememberBox(result.me.memoryFieldItem);
        });
    }

    public void DumpFindItem(string fieldItemCode)
    {
        // The popup closes before the request is sent, so it is already gone whether the dump
        // succeeds or fails.
        Ingame_MainCollider.Instance.Close();
        ingameClientComp.DumpFindItem(fieldItemCode, (req, result) =>
        {
            if (null == result)
            {
                Ingame_Panel<Ingame_ItemPopup>.inst.SetItemPopUpStatus(ItemPopupStatus.FAILED);
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "DumpFindItem");
                return;
            }
            Ingame_Panel<Ingame_ItemPopup>.inst.SetItemPopUpStatus(ItemPopupStatus.SUCCESS);
            ProcessActionResult(result);
            AcSingleton<AcSoundManager>.Instance.PlayFx( AcE_SOUND_FX_TYPE.ITEM_DUMP );
        });
    }

    // 아이템 사용
    public void UseMyItem(ItemData itemData, string fieldItemCode)
    {
        // A null item fails at once with a localized shake message and no request.
        if(itemData == null)
        {
            Ingame_Panel<Ingame_ItemPopup>.inst.SetItemPopUpStatus(ItemPopupStatus.FAILED);
            Ingame_Panel<Ingame_ItemPopup>.inst.Vibration(LocalizationDB.Dynamic("통신에러발생"));
            return;
        }

        // Using any item ends rest first, even if a later check refuses the use.
        if (CastingUI.inst.GetRestStatus(false))
        {
            EndRest();
        }

        // 필드상에서 뛰어다니는(회피시) 체력, 스테미나 회복제 사용불가.
        if (itemData.itemType == ItemType.HEALTH_FOOD || itemData.itemType == ItemType.STAMINA_FOOD)
        {
            // Health and stamina foods are refused while the player carries at least one of the
            // item's recovery debuffs; the refusal message goes to the popup for the Normal
            // inventory and to the rotating inventory otherwise.
            var debuffs = ItemTypeExtension.GetRecoveryDebuff(itemData.itemType, itemData);

            if (null != debuffs && Ingame.inst.player.IsContainEffectAtLeast( debuffs ) )
            {
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_CHAT);

                if (InventoryRotate.inst.EqualInventoryType(InventoryRotate.InventoryType.Normal))
                {
                    Ingame_Panel<Ingame_ItemPopup>.inst.SetItemPopUpStatus(ItemPopupStatus.FAILED);
                    Ingame_Panel<Ingame_ItemPopup>.inst.Vibration(LocalizationDB.Dynamic("아직 사용할 수 없어"));
                }
                else
                {
                    InventoryRotate.inst.Vibrate(LocalizationDB.Dynamic("log/potion_cooltime"));
                }
                
                return;
            }
        }

        // Item code 53009 gets its own path: a hacking-status check on the server and a 2-second
        // casting before the item is used.
        if (53009 == itemData.code)
        {
            // With the hacking panel open the popup is marked FAILED; only when the panel is
            // enabled does the method stop here, otherwise it falls through to the item-type
            // switch below.
            if (IngameUIManager.inst.panelHacking.IsOpened())
            {
                Ingame_Panel<Ingame_ItemPopup>.inst.SetItemPopUpStatus(ItemPopupStatus.FAILED);

                if (IngameUIManager.inst.panelHacking.isEnable)
                {
                    Ingame_Panel<Ingame_ItemPopup>.inst.Vibration(LocalizationDB.Dynamic("현재 해킹을 진행중입니다."));
                    return;
                }
            }
            else
            {
                // An already open casting popup is logged and the method falls through to the
                // switch instead of starting a second casting.
                if (CastingUI.inst.IsOpened() == false)
                {
                    if (PlayModeExtension.IsTeamMode(Ingame.inst.game.PlayMode))
                    {
                          // In team modes the use is refused while the context of skill 1511
                          // reports not enabled; KillEnemy later reactivates that same context.
                          if(false == Ingame.inst.player.FindSkillContext(1511, null).CheckEnable(null))
                        {
                            Ingame_Panel<Ingame_ItemPopup>.inst.SetItemPopUpStatus(ItemPopupStatus.FAILED);
                            MakeActionLog(LocalizationDB.Dynamic("쿨타임 중에는 사용할 수 없습니다"));
                            return;
                        } 
                    }

                    // The server must confirm the hacking status before any casting starts; on
                    // failure the popup is marked FAILED and nothing else happens.
                    ingameClientComp.CheckHackStatus((req,result)=> 
                    {
                        if (null == result)
                        {
                            Ingame_Panel<Ingame_ItemPopup>.inst.SetItemPopUpStatus(ItemPopupStatus.FAILED);
                            IngameRequestFailed.DebugIngameRequestFailed(this, req, "[CheckHackingStatus ERROR]");
                            return;
                        }

                        Ingame_Panel<Ingame_ItemPopup>.inst.SetItemPopUpStatus(ItemPopupStatus.SUCCESS);
                        Ingame_MainCollider.Instance.Close();
                        // The status becomes FieldCasting unless a battle is in progress, and the
                        // completion callback below restores Idle only if it is still
                        // FieldCasting.
                        if (Ingame.inst.game.gameStatus != GameContext.IngameStatus.Battle)
                        {
                            Ingame.inst.game.gameStatus = GameContext.IngameStatus.FieldCasting;
                        }
                        CastingUI.inst.ShowUI(CastingType.USE_ITEM_SKILL, 2f, () =>
                        {
                            if (Ingame.inst.game.gameStatus == GameContext.IngameStatus.FieldCasting)
                            {
                                Ingame.inst.game.gameStatus = GameContext.IngameStatus.Idle;
                            }
                            RequestUseItem(itemData, fieldItemCode);
                        }, itemData.GetIconTexture());
                    });
                    // The hacking path ends here; the item-type switch below is skipped.
                    return;
                }
                else
                {
                    AcLogger.LogError("[UseMyItem] Already opened the skill casting popup");
                }
            }    
        }
        // Item types decide whether the use goes through a casting first: ammo and traps and
        // special items cast, every other type is requested at once.
        switch (itemData.itemType)
        {
            case ItemType.AMMO:
            {
                // Casting duration starts at 1 and gains the reload option value of the equipped
                // trinket, if any: an option value of 0.5 gives 1.5.
                var temp = 1f;
                var ITEM_TYPE_RELOAD_SPEED = Ingame.inst.player.GetEquipedFieldItem(ItemType.TRINKET);
                ItemBaseStat temp2 = null;

                // Bullets load only with a gun and arrows only with a bow; any other combination
                // is refused with a shake message.
                if ( AcE_WEAPON_TYPE.GUN == Ingame.inst.player.GetEquipedWeaponType()
                    && LoadableType.BULLET == itemData.loadableType )
                {
                    if (null != ITEM_TYPE_RELOAD_SPEED)
                    {
                        temp2 = ITEM_TYPE_RELOAD_SPEED.ItemData.GetItemOption(ItemBaseAbility.RELOAD_SPEED_RATE_BULLET);
                    }

                    if (null != temp2)
                    {
                        temp += temp2.value;
                    }

                    ShowCastingUI(CastingType.BULLET_LOAD, temp, itemData, fieldItemCode);
                    return;
                }
                else if (AcE_WEAPON_TYPE.BOW == Ingame.inst.player.GetEquipedWeaponType()
                        && LoadableType.ARROW == itemData.loadableType )
                {
                    if (null != ITEM_TYPE_RELOAD_SPEED)
                    {
                        temp2 = ITEM_TYPE_RELOAD_SPEED.ItemData.GetItemOption(ItemBaseAbility.RELOAD_SPEED_RATE_ARROW);
                    }

                    if (null != temp2)
                    {
                        temp += temp2.value;
                    }

                    ShowCastingUI(CastingType.ARROW_LOAD, temp, itemData, fieldItemCode);
                    return;
                }
                else
                {
                    Ingame_Panel<Ingame_ItemPopup>.inst.SetItemPopUpStatus(ItemPopupStatus.FAILED);
                    Ingame_Panel<Ingame_ItemPopup>.inst.Vibration(LocalizationDB.Dynamic("아직 사용할 수 없어"));
                    return;
                }
            }
            // Traps always cast for 1 second before the request.
            case ItemType.TRAP:
                ShowCastingUI(CastingType.TRAP, 1f, itemData, fieldItemCode);
                break;
            case ItemType.SPECIAL:
                {
                    // Special items cast 3 seconds for skill 5072, 1 second for skill 5028 and 2
                    // seconds for anything else.
                    if(itemData.skillId == 5072 )
                        ShowCastingUI(CastingType.USE_ITEM_SKILL, 3f, itemData, fieldItemCode);
                    else if (itemData.skillId == 5028)
                        ShowCastingUI(CastingType.USE_ITEM_SKILL, 1f, itemData, fieldItemCode);
                    else
                        ShowCastingUI(CastingType.USE_ITEM_SKILL, 2f, itemData, fieldItemCode);
                }
                break;
            default:
            	// Types without a casting are sent to the server immediately.
            	RequestUseItem(itemData, fieldItemCode);
                break;
        }

    }

    /// <summary>
    /// Closes the item popup and starts a casting; when it completes, FieldCasting is put back to
    /// Idle and the item request is sent. It does not set FieldCasting itself.
    /// </summary>
    private void ShowCastingUI(CastingType type, float duration, ItemData itemData, string fieldItemCode)
    {
        Ingame_Panel<Ingame_ItemPopup>.inst.close();
        CastingUI.inst.ShowUI(type, duration, () =>
        {
            if (Ingame.inst.game.gameStatus == GameContext.IngameStatus.FieldCasting)
            {
                Ingame.inst.game.gameStatus = GameContext.IngameStatus.Idle;
            }
            RequestUseItem(itemData, fieldItemCode);
        }, itemData.GetIconTexture());
    }

    /// <summary>
    /// True in team play modes; RequestUseItem uses it to choose between the solo and team hacking
    /// outcomes.
    /// </summary>
    bool isTeamMode()
    {
        if (PlayModeExtension.IsTeamMode(Ingame.inst.game.PlayMode) == true)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sends the actual item use and applies the response: result processing, popup cleanup,
    /// hacking and enhancement logs, then the item's effect through eventManager.UseItem.
    /// </summary>
    private void RequestUseItem(ItemData itemData, string fieldItemCode)
    {
        // 사용
        ingameClientComp.UseMyItem(fieldItemCode, (req, result) =>
        {
            // On failure the popup is marked FAILED and no logs or effects are produced.
            if (null == result)
            {
                Ingame_Panel<Ingame_ItemPopup>.inst.SetItemPopUpStatus(ItemPopupStatus.FAILED);
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "[UseMyItem ERROR]");
                return;
            }

            // The common post-processing runs before any of the logs below, so the character and
            // equipment are already updated when names are read for them.
            ProcessActionResult(result, true);

            // The popup closes and the one used item is removed from the hand before the
            // result-specific logs.
            Ingame_MainCollider.Instance.Close();
            Ingame_Panel<Ingame_ItemPopup>.inst.SetItemPopUpStatus(ItemPopupStatus.SUCCESS);
            Ingame_Panel<Ingame_ItemPopup>.inst.ClearOneHandItem();


            var fieldData = GameDB.fieldType.Find(Ingame.inst.player.currentFieldType);
            
            // 해킹 퀘스트에 대한 로그 처리
            HackResult hackResult = HackResult.NONE;
            // Hacking outcomes only appear when the result carries a value.
            if (result.hackResult.HasValue)
            {
                switch (result.hackResult.Value)
                {
                    case HackResult.SUCCESS:
                        {
                            // A solo success shows the hacking UI and then unlocks the map; a team
                            // success announces the hack over chat and then kills an enemy.
                            if (isTeamMode() == false)
                            {
                                IngameUIManager.inst.ShowHackingUI(() => {
                                    UnLockMap();
                                });
                            }
                            else
                            {
                                // The chat text is a fixed key sent with ChatType.Hacking.
                                SendChatMessage("HackMsg1", ChatType.Hacking);

                                IngameUIManager.inst.ShowHackingUI(() => {
                                    KillEnemy();
                                });

                            }
                        }

                        break;
                    case HackResult.DEAD:
                        {
                            // Death and failure messages are logged only outside team modes; team
                            // games show nothing for these outcomes.
                            if (isTeamMode() == false)
                            {
                                MakeActionLog(LocalizationDB.Dynamic("useitem/hacking_killed"));
                            }
                        }
                        break;
                    case HackResult.FAIL:
                        {
                            if (isTeamMode() == false)
                            {
                                MakeActionLog(LocalizationDB.Dynamic("useitem/hacking_failed"));
                            }
                        }

                        break;
                    case HackResult.PC_BROKEN:
                        {
                            // A broken terminal is logged in every mode.
                            MakeActionLog(LocalizationDB.Dynamic("useitem/hacking_broken"));
                        }

                        break;
                    case HackResult.COOL_TIME:
                        {
                            // The cooldown message gets hackCoolTime as its format argument.
                            MakeActionLog(LocalizationDB.StringFormat("useitem/hacking_coolTime", result.hackCoolTime));
                        }

                        break;
                }

                hackResult = result.hackResult.Value;

                // The failure sound plays for every outcome except SUCCESS and NONE, including in
                // team modes where no message is logged.
                if (hackResult != HackResult.SUCCESS && hackResult != HackResult.NONE)
                {
                    AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.USE_LAPTOP_FAIL);
                }
            }

            // 강화에 대한 로그 처리
            WeaponEnhanceResult enhanceResult = WeaponEnhanceResult.NONE;
            if (result.weaponEnhanceResult.HasValue)
            {
                enhanceResult = result.weaponEnhanceResult.Value;

                // The arguments are the used item's colored name, the currently equipped weapon's
                // colored name and enhanceAmount, so a weapon must be equipped when an enhancement
                // result arrives.
                string enhanceLog = LocalizationDB.StringFormat("useitem/strengthen_" + enhanceResult.ToString(),  // useitem/strengthen_FAILED, useitem/strengthen_EQUALED, useitem/strengthen_SUCCEED
                    itemData.GetItemColorName(),
                    Ingame.inst.player.equipments.GetEquipItem(ItemType.WEAPON).ItemData.GetItemColorName(),
                    result.enhanceAmount);

                MakeActionLog(enhanceLog);                                
            }

            // effect
            float increaseHealth = result.increaseHealth;
            // Recovery amounts are read before the trap check so they are ready for
            // eventManager.UseItem at the end.
            float increaseStamina = result.increaseStamina;

            // When a trap is used by a character having a skill that logs item use, only the trap
            // sound plays and the method returns, skipping the item-skill log and the UseItem
            // effect.
            if (result.me.CharData.FindSkillData().Exists(
                    (data) =>
                    {
                        return data.skillLogNotiType == SkillLogNotiType.UseItem;
                    })
                && itemData.itemType == ItemType.TRAP)
            {
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.USE_TRAP);
                return;
            }

            // Items with a skill log the text found under "use_item_skill/{skillId}"; an empty
            // lookup logs nothing.
            if(itemData.skillId != 0)
            {
                // 눈 마법을 사용하였습니다. +25의 치명타 확률 증가를 소지합니다. (지속 시간 : 3턴).
                var _msg = LocalizationDB.IgnoreDynamic( string.Format( "use_item_skill/{0}", itemData.skillId ) );
                if(string.IsNullOrEmpty(_msg) == false)
                    MakeActionLog(_msg);
            }
            // The last step hands the used item and its recovery amounts to the event manager.
            Ingame.inst.eventManager.UseItem(itemData, increaseHealth, increaseStamina);
        });
    }

    /// <summary>
    /// Ends rest first; on success the item leaves the equipment, the take-off sound plays and the
    /// main popup closes.
    /// </summary>
    public void UnEquipMyItem(string fieldItemCode)
    {

        if (CastingUI.inst.GetRestStatus(false))
        {
            EndRest();
        }
        ingameClientComp.UnEquip(fieldItemCode, (req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "UnEquipMyItem");
                return;
            }

            ProcessActionResult(result, true);
            AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.ITEM_TAKEOFF);
            Ingame_MainCollider.Instance.Close();
        });
    }

    /* 1. change(not equip) Weapon */
    public void ChangeStartWeapon(BlackSurvival.Model.AcE_WEAPON_TYPE weapon, System.Action callback)
    {
        // Rest is ended first; the callback runs only when the server accepts the weapon change.
        if (CastingUI.inst.GetRestStatus(false))
        {
            EndRest();
        }
        ingameClientComp.ChangeStartWeapon(weapon, (req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "ChangeStartWeapon");
                return;
            }

            ProcessActionResult(result, true);
            // A null callback is allowed.
            if (null != callback)
                callback();
        });
    }

    /* 2 Drop Item */
    public void DropMyItem(FieldItem targetItem)
    {
        // Rest is ended before the null check, so a null item still ends the rest.
        if (CastingUI.inst.GetRestStatus(false))
        {
            EndRest();
        }
        if (null == targetItem)
        {
            AcLogger.LogError("[discardItem] dropItemCode is null");
            return;
        }

        // The item leaves the inventory view before the request is sent, so the view changes
        // whether or not the server accepts the drop.
        Ingame_Panel<Ingame_Basic>.inst.RemoveInventoryItem(targetItem.fieldItemCode);

        ingameClientComp.DropMyItem(targetItem.fieldItemCode, (req, result) =>
        {
            if (null == result)
            {
                Ingame_Panel<Ingame_ItemPopup>.inst.SetItemPopUpStatus(ItemPopupStatus.FAILED);
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "DropMyItem");
                return;
            }

            Ingame_Panel<Ingame_ItemPopup>.inst.SetItemPopUpStatus(ItemPopupStatus.SUCCESS);
            ProcessActionResult(result, true);
        });
    }

    // 아이템 저장
    public void UploadTeamItem(FieldItem targetItem)
    {
        // Stores an item for the team; rest is ended before the null check, and success closes the
        // main popup.
        if (CastingUI.inst.GetRestStatus(false))
        {
            EndRest();
        }
        if (null == targetItem)
        {
            AcLogger.LogError("[UploadTeam] targetItem is null");
            return;
        }
        ingameClientComp.UploadTeamItem(targetItem.fieldItemCode, (req, result) =>
        {
            if (null == result)
            {
                Ingame_Panel<Ingame_ItemPopup>.inst.SetItemPopUpStatus(ItemPopupStatus.FAILED);
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "UploadTeamItem");
                return;
            }

            Ingame_Panel<Ingame_ItemPopup>.inst.SetItemPopUpStatus(ItemPopupStatus.SUCCESS);
            ProcessActionResult(result, true);
            Ingame_MainCollider.Instance.Close();
        });
    }

    /* 3. Make New Item */
    public void MixMyItem(int materialCode1, int materialCode2, int targetItemCode)
    {
        // Rest is ended before crafting; the server receives both material codes and the target
        // item code.
        if (CastingUI.inst.GetRestStatus(false))
        {
            EndRest();
        }
        ingameClientComp.MakeNewItem(materialCode1, materialCode2, targetItemCode, (req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "MixMyItem");
                return;
            }

            AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.ITEM_TAKEOFF);

            // The crafting panel closes only on success; on failure it stays open.
            Ingame_Panel<Ingame_MakeItem>.inst.close();

            // A temporary FieldItem carrying only the target code drives the popup buttons and the
            // grade check below.
            FieldItem target = new FieldItem();
            target.item = targetItemCode;
            // Result processing runs first so the inventory lookup by target code in the next
            // lines finds the crafted item.
            ProcessActionResult(result, true);

            Ingame_Panel<Ingame_ItemPopup>.inst.ClearOneHandItem(); 
            // The item popup opens on the crafted item taken from the inventory, with
            // inventory-type buttons.
            Ingame_Panel<Ingame_ItemPopup>.inst.SetItemBasic(Ingame_Panel<Ingame_Basic>.inst.GetSelectItem(targetItemCode), true);
            Ingame_Panel<Ingame_ItemPopup>.inst.SetItemBtnStatus(Ingame_ItemPopup.PopupType.Inventory, target);
            Ingame_Panel<Ingame_ItemPopup>.inst.openPopup();

            // Weapons with an item grade above 1 log the weapon-crafting bonus message.
            if (target.ItemData.itemType == BlackSurvival.Model.ItemType.WEAPON && 1 < (int)target.ItemData.itemGrade)
                MakeActionLog(LocalizationDB.Dynamic("무기 제작 보너스"));

            // The find-item effect is played at the crafted item's grade, then the inventory
            // scrolls to its slot.
            ItemData _data = GameDB.item.Find( targetItemCode );
            Ingame_Panel<EffectManager>.inst.OnStartFindItem(_data.itemGrade);
            InventoryRotate.Instance.SetInventoryPosition(Ingame_Panel<Ingame_Basic>.inst.GetSelectItemNumber(targetItemCode));

            // The character is updated again with result.me after the popup work.
            UpdateMe(result.me);
        });
    }

    #endregion

    #region Field Event

    public void PlayAnnounceBan(int step)
    {
        // Steps are 1-based: the announce plays for step - 1 only when that value is a defined
        // AcE_BAN_KEY, so step 1 plays index 0 and an out-of-range step plays nothing.
        if( AcEnum.IsDefinedInt<AcE_BAN_KEY>(step-1) )
        {
            AcSingleton<AcSoundManager>.Instance.PlayIngameAnnounce( AcE_ANNOUNCE_VOICE_TYPE.alarm_megaphone_ban, step -1 );
        }
    }

    // 중앙 제어 시스템 등에 의한 강제 출력형 이벤트
    public void ShowEventEffect(DamagedByUserAttack _Data)
    {
        // Nothing happens unless the panel exists and the data has enemy information and at least
        // one fight entry.
        if (null != Ingame_Panel<EventEffect>.inst && null != _Data.enemyInformation
            && null != _Data.fightInfoList && 0 < _Data.fightInfoList.Count )
        {
            // isShow stays false when neither a fight result with attacker info nor an enemy cast
            // is present, and then no effect, health update or sound is produced.
            bool isShow = false;
            EventEffectType type = EventEffectType.NONE;
            int characterSkinType = 0;
            string colorAttackName = string.Empty;
            int totalDamage = 0;
            int releaseSkillCode = 0;
            
            HealthStatus healthStatus = HealthStatus.NONE;
            // Defaults to a hit; only the branches below can turn it into a miss.
            bool isHit = true;

            // 전투 결과
            if (null != _Data.enemyFightResult && null != _Data.enemyFightResult.attackerInfo)
            {
                // A fight result takes precedence over a cast. It counts as critical only when the
                // attacker's extra effects include CRITICAL and the result is DAMAGED or DEAD; a
                // critical that missed shows as a plain attack.
                if( null != _Data.enemyFightResult.attackerInfo.fightAddtionalEffectList
                    && _Data.enemyFightResult.attackerInfo.fightAddtionalEffectList.Contains(BlackSurvival.Model.FightAddtionalEffect.CRITICAL)
                    && (_Data.enemyFightResult.fightResultType == FightResultType.DAMAGED ||
                        _Data.enemyFightResult.fightResultType == FightResultType.DEAD))
                {
                    type = EventEffectType.ATTACKED_CRITICAL;
                }

                else
                {
                    type = EventEffectType.ATTACKED;
                }

                characterSkinType = _Data.enemyFightResult.attackerInfo.charSkinType;
                colorAttackName = _Data.enemyFightResult.GetColorAttackName();
                totalDamage = (int)_Data.enemyFightResult.totalDamage;
                releaseSkillCode = _Data.enemyFightResult.CombatSkillCode;

                // Health status and hit flag come from the defender and the hit success of the
                // fight result.
                healthStatus = _Data.enemyFightResult.defenderInfo.healthStatus;
                isHit = _Data.enemyFightResult.hitSuccess;
                isShow = true;
            }

            else if (null != _Data.enemyCast)
            {
                // Casts whose skill is held by an item get the item-skill effect type; other casts
                // show as a plain attack.
                if(_Data.enemyCast.CastSkillData.holder == SkillHolder.ITEM)
                {
                    type = EventEffectType.ATTACKED_ITEMSKILL;
                }
                else
                {
                    type = EventEffectType.ATTACKED;
                }

                releaseSkillCode = _Data.enemyCast.CastSkillCode;
                characterSkinType = _Data.enemyCast.attackerInfo.charSkinType;
                colorAttackName = _Data.enemyCast.GetColorAttackName();
                totalDamage = (int)_Data.enemyCast.totalDamage;
                healthStatus = _Data.enemyCast.defenderInfo.healthStatus;
                // For a cast, the hit flag is true unless a fight result exists and reports a
                // miss.
                isHit = null == _Data.enemyFightResult || _Data.enemyFightResult.hitSuccess;
                isShow = true;
            }

            if(isShow)
            {
                Ingame_Panel<EventEffect>.inst.AddNewEventEffect(type, characterSkinType, colorAttackName, totalDamage, releaseSkillCode, isHit);
                // The local player's health status is updated from the defender info in the same
                // step as the effect.
                Ingame.inst.player.UpdateHealthStatus(healthStatus);

                AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, Ingame.inst.player.SkinType, AcE_CHARACTER_SITUATION.HIT, Ingame.inst.player.voiceName);
                Ingame_Panel<EffectManager>.inst.OnStartHitEffect(true);
                BackGroundMapEffect.Instance.MoveLeftRight(false);
            }
        }
    }

    #region REST
    public void StartRest(CastingType _Type, System.Action callback)
    {
        // Does nothing while already resting, so repeated requests cannot stack; the callback runs
        // only on success.
        if (CastingUI.inst.GetRestStatus(false))
        {
            return;
        }
        ingameClientComp.StartRest(_Type, (req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "StartRest");
                return;
            }
            
            if (null != callback)
                callback();
        });
    }

    public void GetRestInfomation(System.Action<RestResult> callback)
    {
        // Same guard as StartRest: no information request while resting, and the callback gets the
        // result only on success.
        if (CastingUI.inst.GetRestStatus(false))
        {
            return;
        }
        ingameClientComp.GetRestInfomation((req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "GetRestInfomation");
                return;
            }
            
            if (null != callback)
                callback(result);
        });
    }

    /// <summary>
    /// Casts that cannot be cancelled end locally through OnEventEndRest; cancellable ones go
    /// through the server with RequestEndRest.
    /// </summary>
    public void EndRest()
    {
        if (CastingUI.inst.IsCancelType() == false)
        {
            CastingUI.inst.OnEventEndRest();
        }
        else
        {
            this.RequestEndRest();
        }
    }

    public void EndCast()
    {
        // Unlike EndRest, a cast that cannot be cancelled is left running here.
        if (CastingUI.inst.IsCancelType() == false)
        {
            return;
        }
        else
        {
            this.RequestEndRest();
        }
    }

    public void RequestEndRest()
    {
        // 지속형 담금질 일 시에는 서버 통신없이 취소해준다.
        if (CastingUI.inst.getCastingType() == CastingType.DURATION_POTENTIAL)
        {
            // This casting type ends locally without contacting the server.
            CastingUI.inst.OnEventEndRest();
            return;
        }
        ingameClientComp.EndRest((req, result) =>
        {
            // The idle animation is triggered for both success and failure responses.
            Ingame.inst.eventManager.AnimationSetTrigger("idle");

            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "EndRest");
                return;
            }

            ProcessActionResult(result);
            // The rest UI is ended after a successful response only when the cast is still a
            // cancellable type other than DURATION_POTENTIAL.
            if (CastingUI.inst.IsCancelType() == true && CastingUI.inst.getCastingType() != CastingType.DURATION_POTENTIAL)
            {
                CastingUI.inst.OnEventEndRest();
            }
        });
    }

    #endregion

    // FIELD SKILL
    public void UseRobotFieldSkill(SkillData skillData, int fieldType, string fieldItemCode)
    {
        // Sends the field choice first; on success it updates the character, ends rest, and for
        // skills with a positive casting time plays the voice and casts before sending the field
        // skill itself. A casting time of 0 or less sends nothing further here.
        ingameClientComp.SelectRobotField(fieldType, fieldItemCode, (req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "SelectRobotField");
                return;
            }
            UpdateMe(result.me);
            if (CastingUI.inst.GetRestStatus(false))
            {
                AcLogger.Debug("[Ingame_Basic.UseSkill] End rest");
                EndRest();
            }

            if ( skillData.castingTime > 0)
            {
                // The field-skill voice plays only for Field skills whose log type is not
                // Cast_Effect, and only when the sound manager exists.
                if (skillData.skillActivateType == SkillActivateType.Field &&
                    AcSingleton<AcSoundManager>.Instance != null &&
                    skillData.skillLogNotiType != SkillLogNotiType.Cast_Effect) //Field 형태가 아닌 경우 나타낼 수 없도록 한다.
                {
                    AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, Ingame.inst.player.SkinType, AcE_CHARACTER_SITUATION.SKILL_FIELD_1);
                }

                this.StartCasting(skillData, () =>
                {
                    RequestUseFieldSkill(skillData);
                });
            }
        });
    }

    /// <summary>
    /// A casting time of 0 or less invokes the callback at once (null allowed). Otherwise the
    /// callback runs after the casting UI completes and is called without a null check there.
    /// </summary>
    public void StartCasting(SkillData data, System.Action callback)
    {
        if (data.castingTime <= 0)
        {
            if (null != callback)
                callback();
            return;
        }
        // During a battle the status stays Battle; otherwise it becomes FieldCasting, which the
        // completion handler puts back to Idle.
        if (Ingame.inst.game.gameStatus != GameContext.IngameStatus.Battle)
        {
            Ingame.inst.game.gameStatus = GameContext.IngameStatus.FieldCasting;
        }

        IngameUIManager.inst.ShowCastingUI(data.skillId, data.castingTime, data.GetIconSprite(), data.GetName(), () =>
        {
            if (Ingame.inst.game.gameStatus == GameContext.IngameStatus.FieldCasting)
            {
                Ingame.inst.game.gameStatus = GameContext.IngameStatus.Idle;
            }
            callback();
        });
    }

    public void RequestUseFieldSkill(SkillData data)
    {
        if (data == null)
        {
            AcLogger.LogWarning($"[Ingame_Basic.RequestUseFieldSkill] Field skill data is null");
        }

        // Only Field and Potential skills are sent; any other activation type logs a warning and
        // stops.
        if (data.skillActivateType != SkillActivateType.Field && data.skillActivateType != SkillActivateType.Potential)
        {
            AcLogger.LogWarning("[Ingame_Basic.RequestUseFieldSkill] not a");
            return;
        }

        Ingame.inst.player.FindSkillContext(data.skillId, (ctx) =>
        {
            // Activated and Activated_UseUI skills play their effect before the request is sent.
            if (data.skillActiveNotiType == SkillActiveNotiType.Activated || data.skillActiveNotiType == SkillActiveNotiType.Activated_UseUI)
            {
                Ingame_Panel<Ingame_Basic>.inst.SkillEffectPlay(ctx.GetEffectSkillName());
            }
            this.UseFieldSkill(ctx);
        });
    }

    // 아이템 스킬 서버 요청.
    public void UseFieldSkill(CharacterSkillContext ctx)
    {
        // Sends a field skill and applies every kind of outcome it can carry, from map and radar
        // reveals to inventory changes, special logs and fights, ending with ProcessActionResult.
        var data = ctx.skillData;

        // WaitingResponse is set only from Idle, and the response handler puts it back only if it
        // is still WaitingResponse, so other states such as Battle are left alone.
        if (Ingame.inst.game.gameStatus == GameContext.IngameStatus.Idle)
        {
            Ingame.inst.game.gameStatus = GameContext.IngameStatus.WaitingResponse;
        }
        // The weapon equipped before the request is kept so a weapon change caused by the skill
        // can be logged.
        var beforeWeapon = Ingame.inst.player.GetEquipedFieldItem(BlackSurvival.Model.ItemType.WEAPON);
        // The server is sent the context's activated skill id, which is also used for the skill
        // log below.
        int requestSkill = ctx.GetActivatedSkillId();
        ingameClientComp.UseFieldSkill(requestSkill, (req, result) =>
        {
            if (Ingame.inst.game.gameStatus == GameContext.IngameStatus.WaitingResponse)
            {
                Ingame.inst.game.gameStatus = GameContext.IngameStatus.Idle;
            }
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "UseFieldSkill");
                return;
            }

            // Activated_UseUI skills replay their effect after the server accepts them.
            if (ctx.skillData.skillActiveNotiType == SkillActiveNotiType.Activated_UseUI)
            {
                ShowSkillEffect(ctx.GetEffectSkillName());
            }

            // With time left on the skill status, the potential-skill UI shows the remaining
            // duration.
            if (ctx.skillData.skillActiveNotiType == SkillActiveNotiType.Activated_UseUI && result.skillStatus.remainDuration > 0)
            {
                CastingUI.inst.ShowPotentialUI(result.skillStatus.remainDuration, ctx.skillData.GetIconSprite());
            }

            // The log is built and then flushed right away; the last argument is whether the
            // result carries a fight list.
            this.skillActionLogger.MakeFieldSkillLog(result, requestSkill, result.fightInfoList != null);
            this.skillActionLogger.FlushAll();




            // The team minimap reveal is applied only in team modes.
            if (null != result.eyeOfAzraelResult && PlayModeExtension.IsTeamMode(Ingame.inst.game.PlayMode))
            {
                Ingame.inst.game.EnableMinimapAzaelTeam(result.eyeOfAzraelResult);
            }
            // A non-empty location list is shown as a field radar.
            if (null != result.charLocation && 0 < result.charLocation.Count) // 유령효과
            {
                Ingame.inst.game.UseFieldRader(result.charLocation);
            }
            if (result.openMap) // 전지 : 지도 사용
            {
                Ingame_Panel<Ingame_Basic>.inst.ViewMap();
            }
            // Each returned enemy entry updates the local enemy records one by one.
            if (null != result.enemyInformations && 0 < result.enemyInformations.Count)
            {
                for (int i = 0; i < result.enemyInformations.Count; ++i)
                {
                    Ingame.inst.game.EnemyFindUpdated(result.enemyInformations[i]);
                }
            }

            // A returned inventory replaces the player's inventory and the basic panel's item
            // list.
            if (null != result.inventory)
            {
                Ingame.inst.player.inventory = result.inventory;
                Ingame_Panel<Ingame_Basic>.inst.SetItem(result.inventory.FieldItems);
                
                // The enemy count on the result is zeroed whenever an inventory came back.
                result.enemyCount = 0;
            }

            // The context is refreshed, activated and notified with the server's status for the
            // requested skill's base id.
            result.me.FindSkillStatus(data.skillId, (skillStatus) =>
            {
                ctx.Update(skillStatus);
                ctx.Activate(skillStatus);
                ctx.OnActivate();
            });

            // 시셀라 유예 중 사망시 해방 문구
            if (null != result.releaseDamage)
            {
                // With release damage present, a dead character gets one message and a living one
                // another that also shows the resulting damage; both use a grey color tag.
                if (result.me.characterAbility.isDead)
                {
                    MakeActionLog(string.Format("[C9C9C9]{0}[-]", LocalizationDB.StringFormat("시셀라자살", (int)result.releaseDamage.Value)));
                }
                else
                {
                    MakeActionLog(string.Format("[C9C9C9]{0}[-]", LocalizationDB.StringFormat("시셀라해방", (int)result.releaseDamage.Value, (int)result.releaseResultDamage)));
                }
            }

            // 잇단패스 보호막 생성시 문구
            if (null != result.equipments
                && null != result.equipments.GetEquipItem(ItemType.CHEST_PROTECTOR)
                && result.equipments.GetEquipItem(ItemType.CHEST_PROTECTOR).defenceAdd > 0)
            {
                // A chest protector with positive added defence logs the shield message only when
                // the player has the context of skill 2022.
                Ingame.inst.player.FindSkillContext(2022, (find) =>
                {
                    var item = result.equipments.GetEquipItem(ItemType.CHEST_PROTECTOR);
                    MakeActionLog(LocalizationDB.StringFormat("오트쿠튀르사용", item.ItemData.GetItemColorName(), (int)item.defenceAdd, ctx.skillData.GetName()));
                });
            }

            // A different weapon item after the skill than before it logs the change with both
            // colored names.
            if (null != result.equipments
                && null != result.equipments.GetEquipItem(ItemType.WEAPON)
                && beforeWeapon.item != result.equipments.GetEquipItem(ItemType.WEAPON).item)
            {
                MakeActionLog(string.Format("[C9C9C9]{0}[-]", LocalizationDB.StringFormat("아델라프로모션", beforeWeapon.ItemData.GetItemColorName(), result.equipments.GetEquipItem(ItemType.WEAPON).ItemData.GetItemColorName())));
            }

            if (null != result.lastMoveLocation)
            {
                // A last-move location of 0 logs a failed trace; any other value logs the current
                // field name and the traced field name.
                if (result.lastMoveLocation.Value == 0)
                {
                    MakeActionLog(LocalizationDB.Dynamic("추적실패"));
                }
                else
                {
                    var fieldData = GameDB.fieldType.Find(Ingame.inst.player.currentFieldType);
                    var lastMoveData = GameDB.fieldType.Find(result.lastMoveLocation.Value);
                    MakeActionLog(LocalizationDB.StringFormat("추적성공", fieldData.Name, lastMoveData.Name));
                }
            }

            if( string.IsNullOrEmpty(result.activeFieldName) == false )
            {
                // The casting-end log needs the use-item context type; other context types log
                // nothing.
                var tempCtx = ctx.Casting<CharacterSkillContext_UseItem>();
                if( null != tempCtx )
                {
                    MakeActionLog( tempCtx.GetCastingEndLog( result.activeFieldName ) );
                }
            }

            // 필드 스킬로 전투가 개시된 경우
            if (null != result.fightInfoList && 0 < result.fightInfoList.Count)
            {
                // Each fight entry started by the skill adds its own grey action log line.
                for( int i = 0; i < result.fightInfoList.Count; ++i )
                {
                    Ingame.inst.eventManager.MakeActionLog( AllLogType.LOG,
                        string.Format("[C9C9C9]{0}[-]", result.fightInfoList[i].GetActionLog()) );
                }
            }

            // Instant Field skills (no casting) voice here, with a special line when the context
            // asks for it; skills with a casting time were voiced when the casting began.
            if (data.skillActivateType == SkillActivateType.Field &&
                data.castingTime <= 0 &&
                AcSingleton<AcSoundManager>.Instance != null &&
                data.skillLogNotiType != SkillLogNotiType.Cast_Effect) //Field 형태가 아닌 경우 나타낼 수 없도록 한다.
            {
                if (ctx.IsSpecialSound())
                {
                    AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, Ingame.inst.player.SkinType, AcE_CHARACTER_SITUATION.SKILL_FIELD_2);

                }
                else
                {
                    AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, Ingame.inst.player.SkinType, AcE_CHARACTER_SITUATION.SKILL_FIELD_1);

                }
            }

            // Common post-processing; a field-skill result without an inventory also locks the
            // inventory type there.
            ProcessActionResult(result);
            // Skills without a variety location are done here.
            if ( ctx.GetVarietyLocation() == VarietyLocation.NONE )
                return;
            if (ctx.GetVarietyLocation() == VarietyLocation.PublicMark)
            {
                // PublicMark skills post the skill's enum name to public chat with the current
                // field type as the chat sub type.
                SendChatMessage(((Skill)ctx.GetSkillId()).ToString(), BlackSurvival.Model.ChatType.Public, Ingame.inst.player.currentFieldType);
            }
        });
    }

    /// <summary>
    /// PublicMark is shared through chat in UseFieldSkill, so it is ignored here; other locations
    /// are requested with their numeric value.
    /// </summary>
    public void ViewFieldSkill(VarietyLocation location)
    {
        if (location == VarietyLocation.PublicMark)
        {
            return;
        }
        FindEverythingLocation((int)location);
    }

    public CheckHackStatus CheckHackStatus
    {
        get { return checkHackStatus; }
    }

    /** 해킹 관련 부분 */
    public void ShowPassCodeEnter()
    {
        // Entering PASSCODE mode also makes FinishSkillDuration skip its requests until the mode
        // changes.
        AcSingleton<AcGameManager>.Instance.p_modeStatus = AcE_GAME_MODE.PASSCODE;
        Ingame_Panel<Ingame_Basic>.inst.close();

        // The hacking camera prefab is loaded and placed under the HackObject child of the UI
        // manager's parent at zero position and the configured initial scale.
        GameObject temp = Instantiate(AcSingleton<AcResourceManager>.Instance.LoadPrefab("Hacking_Camera_Obj")) as GameObject;
        temp.transform.parent = IngameUIManager.Instance.transform.parent.Find("HackObject");
        temp.transform.localPosition = Vector3.zero;
        temp.transform.localScale = GlobalConfig.scale_Init;

        // The status component is reused when the prefab already carries one, otherwise added.
        checkHackStatus = temp.GetComponent<CheckHackStatus>();
        if (null == checkHackStatus)
        {
            checkHackStatus = temp.AddComponent<CheckHackStatus>();
        }

    }

    /// <summary>
    /// Tells the server to abandon the hacking in progress; success needs no further handling.
    /// </summary>
    public void CancelHackingProgress()
    {
        ingameClientComp.CancelHackingProgress((req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "CancelHackingProgress");
                return;
            }
        });
    }

    /// <summary>
    /// Sends the pass-code entry; success only plays the password sound.
    /// </summary>
    public void AllKillPassCode()
    {
        ingameClientComp.EnterPassCode((req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "AllKillPassCode");
                return;
            }

            AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.USE_PASSWORD);
        });
    }

    public void HackScene(bool flag = true)
    {
        // Tears down the hacking camera object; with flag true and no win recorded yet, it starts
        // the player's own win sequence with no delay.
        if (null != checkHackStatus)
        {
            Destroy(checkHackStatus.gameObject);
            if (true == flag)
            {
                // isGameWin is set by WinStart before its delay, so a win already in progress is
                // not started twice from here.
                if (false == AcSingleton<AcNetworkManager>.Instance.isGameWin)
                {
                    StartCoroutine(WinStart(Ingame.inst.player.GetMyNickname(), 0f));
                }
            }
        }
    }

    #endregion

    #region Die
    // Get Item(Enemy 와의 전투 패배)
    public void TakeEnemyItem(string fieldItemCode)
    {
        // Loots an item from a defeated player's body; success processes the result, closes the
        // popup and clears the corpse list.
        ingameClientComp.TakeEnemyItem(fieldItemCode, (req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "TakeEnemyItem");
                return;
            }
            
            ProcessActionResult(result, true);
            Ingame_MainCollider.Instance.Close();
            Ingame_Panel<Ingame_Corpse>.inst.ClearCorpseItem();
        });
    }

    // Give Up (Enemy 와의 전투 패배)
    public void AbandonDeadEnemy()
    {
        // Leaves a defeated player's body without a result update; used by EnqueueSearchResult
        // when a FIND_DEAD_ENEMY result is drained.
        ingameClientComp.AbandonDeadEnemy((req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "AbandonDeadEnemy");
                return;
            }
            Ingame_MainCollider.Instance.Close();
            Ingame_Panel<Ingame_Corpse>.inst.ClearCorpseItem();
        });
    }

    // Get Item(Monster 와의 전투 패배)
    public void TakeMonsterItem(string fieldItemCode)
    {
        // Monster counterpart of TakeEnemyItem with the same three success steps.
        ingameClientComp.TakeMonsterItem(fieldItemCode, (req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "TakeMonsterItem");
                return;
            }

            ProcessActionResult(result, true);
            Ingame_MainCollider.Instance.Close();
            Ingame_Panel<Ingame_Corpse>.inst.ClearCorpseItem();
        });
    }

    // Give Up (Monster 와의 전투 패배)
    public void AbandonDeadMonster()
    {
        // Leaves a monster body; EnqueueSearchResult uses it for queued FIND_DEAD_MONSTER results.
        ingameClientComp.AbandonDeadMonster((req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "AbandonDeadMonster");
                return;
            }
            Ingame_MainCollider.Instance.Close();
            Ingame_Panel<Ingame_Corpse>.inst.ClearCorpseItem();
        });
    }
    #endregion

    #region BATTLE STATUS
    /// <summary>
    /// The callback gets the status on success and null on failure; the players panel is updated
    /// only when it exists.
    /// </summary>
    public void BattleStatus(System.Action<BattleStatusResult> callback = null)
    {
        ingameClientComp.ShowBattleStatus((req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "BattleStatus");
                if (null != callback)
                    callback(null);
                return;
            }

            if (null != Ingame_Panel<Ingame_Result_Players>.inst)
            {
                Ingame_Panel<Ingame_Result_Players>.inst.UpdatePlayerStatus(result.fieldCharacterStatus);
            }
            if (null != callback)
                callback(result);
        });
    }

    /// <summary>
    /// Same request as BattleStatus but updates the panel's observer view.
    /// </summary>
    public void BattleStatusObserver(System.Action<BattleStatusResult> callback = null)
    {
        ingameClientComp.ShowBattleStatus((req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "BattleStatus");
                if (null != callback)
                    callback(null);
                return;
            }

            if (null != Ingame_Panel<Ingame_Result_Players>.inst)
            {
                Ingame_Panel<Ingame_Result_Players>.inst.UpdatePlayerStatusObserver(result.fieldCharacterStatus);
            }
            if (null != callback)
                callback(result);
        });
    }

    #endregion
    public void FindEverythingLocation(int varietyLocation)
    {
        // Value 0 sends nothing.
        if (varietyLocation == 0)
        {
            return;
        }
        AcLogger.Debug("FindEverythingLocation" + ((VarietyLocation)varietyLocation).ToString());
        // On success the game context records the returned locations.
        ingameClientComp.EverythingLocation(varietyLocation, (req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "EverythingLocation");
                return;
            }
            if (null != result)
            {
                Ingame.inst.game.UpdateEverythingLocations(result);
            }
        });
    }

    public void FreeFieldItem(int itemCode, System.Action callback = null)
    {
        ingameClientComp.FreeFieldItem(itemCode, (req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "FreeFieldItem");
                return;
            }
            // The callback runs before the result is processed, so it sees the character state
            // from before this response.
            callback?.Invoke();
            ProcessActionResult(result);
        });
    }

    /// <summary>
    /// Test command: requests a wound and processes the returned result.
    /// </summary>
    public void AdminAddWound()
    {
        ingameClientComp.MakeWound((req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "MakeWound");
                return;
            }
            ProcessActionResult(result);
            
        });
    }

    /// <summary>
    /// Sends a target choice; a success needs no local change.
    /// </summary>
    public void TargetingEnemy(string nickname)
    {
        ingameClientComp.TargetingEnemy(nickname, (req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "TargetingEnemy");
                return;
            }

        });
    }

    /// <summary>
    /// Called after a team-mode hacking success. It plays the success sound, activates the context
    /// of skill 1511 with the returned status and updates level and experience.
    /// </summary>
    public void KillEnemy()
    {
        ingameClientComp.KillEnemy((req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "killEnemy");
                return;
            }

            AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.USE_LAPTOP_OK);

            result.me.FindSkillStatus(1511,
                (skillStatus) =>
                {

                    Ingame.inst.player.FindSkillContext(1511,
                        (ctx)=>
                        {
                            ctx.Activate(skillStatus);
                        });
                });

            Ingame.inst.player.UpdateLevelAndExp(result.me.characterAbility.level, result.me.characterAbility.exp);
        });
    }


    /// <summary>
    /// Called after a solo hacking success; the server unlocks the map and HackSuccessAction resets
    /// the countdown and field state.
    /// </summary>
    public void UnLockMap()
    {
        ingameClientComp.UnlockMap((req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "UnlockMap");
                return;
            }
            AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.USE_LAPTOP_OK);
            HackSuccessAction();
            MakeActionLog(LocalizationDB.Dynamic("useitem/hacking_success"));
        });
    }

    void HackSuccessAction()
    {
        Ingame_Panel<Ingame_Result>.inst.SuccessHacking();
        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.USE_LAPTOP_OK);
        // The countdown restarts at the game's restriction field duration.
        SetLeftTime(Ingame.inst.game.GetRestrictFieldDuration());
        if (Ingame.inst != null)
        {
            Ingame.inst.game.ResetFieldInformation();
            Ingame.inst.game.eventManager.UpdateField();
        }
        BackGroundMapEffect.inst.SetRestrictionAlert();
    }
    /// <summary>
    /// Skipped once the game has ended or during pass-code entry. The callback gets the new skill
    /// status, or null on failure, before the inventory type is locked and the character updated.
    /// </summary>
    public void FinishSkillDuration(int skillId, System.Action<SkillStatus> callback)
    {
        AcLogger.Debug("FinishSkillDuration {0}", (Skill)skillId);
        if (AcSingleton<AcGameManager>.Instance.p_modeStatus == AcE_GAME_MODE.PLAYEND
            || AcSingleton<AcGameManager>.Instance.p_modeStatus == AcE_GAME_MODE.PASSCODE)
            return;

        ingameClientComp.FinishSkillDuration(skillId, (req, result) =>
        {
            AcLogger.Debug("FinishSkillDuration Response {0}", (Skill)skillId);
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "FinishSkillDuration");
                if (null != callback)
                    callback(null);
                return;
            }
            if (null != callback)
                callback(result.skillStatus);

            Ingame_Panel<Ingame_Basic>.inst.LockChangeInventoryTypeForSetItem(); // #BLK-14072 인벤토리 팝업비우기
            UpdateMe(result.me);
        });
    }

    public void Ready(System.Action<bool> callback)
    {
        AcLogger.DebugHighlight("send Ready");
        // Without a client the request is not sent and the callback is never invoked.
        if (null == ingameClientComp)
            return;        
        ingameClientComp.Ready((req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "Ready");
                return;
            }

            // The callback gets whether the battle had already started; when it had, the in-game
            // state machine is also initialised.
            if (null != callback)
                callback(result.wasStarted);

            if (result.wasStarted)
            {
                if (null != Ingame_StateMachine.Instance)
                    Ingame_StateMachine.Instance.Init();
            }
        });
    }

    /// <summary>
    /// Single place where the local character is replaced by server data; ProcessActionResult and
    /// several handlers end here.
    /// </summary>
    void UpdateMe(FieldCharacter me)
    {
        // In scenario games the stored mastery-warning callback runs before each update, including
        // updates later ignored by the PLAYEND check.
        if (Ingame.inst.game.PlayMode == PlayMode.SCENARIO && (null != warningWeaponMastery_updateCallback))
        {
            this.warningWeaponMastery_updateCallback();
        }

        AcLogger.LogTrace("ActionResult", "UpdateMe", "");
        // Once the game has ended, late updates are dropped so result screens are not overwritten.
        if (AcSingleton<AcGameManager>.Instance.p_modeStatus == AcE_GAME_MODE.PLAYEND)
        {
            // BLK-12233
            return;
        }
        Ingame.inst.player.UpdateFieldCharacter(me);
    }

    /// <summary>
    /// Silently returns when the server reports no enemies, so the callback then runs neither with
    /// data nor with null.
    /// </summary>
    public void Reconnoiter(System.Action<int, List<SilenceSet>> callback)
    {
        ingameClientComp.Reconnoiter((req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "Ready");
                return;
            }
            
            if ( null == result.enemyInformations || 0 == result.enemyInformations.Count )
            {
                return;
            }

            // Enemy positions and the mute list are applied only while the in-game root exists;
            // the callback still gets the recon count and silence set.
            if ( null != Ingame.inst )
            {
                Ingame.inst.game.EnemyUpdatedbyRecon(result.enemyInformations);
                Ingame.inst.player.UpdateMuteList( result.silenceSet );
            }
            
            if ( null != callback )
                callback( result.reconCount, result.silenceSet );
        });
    }

    /// <summary>
    /// Common tail for action responses: enhancement sound, exhaust log, memory item,
    /// inventory-type lock for field skills, character update and equipment update, in that order.
    /// </summary>
    public void ProcessActionResult(ActionResult actionResult, bool _flag = false)
    {
        var me = actionResult.me;
    
            // A missing enhancement result counts as NONE; only FAILED and SUCCEED play a sound.
            switch (actionResult.weaponEnhanceResult ?? BlackSurvival.Model.WeaponEnhanceResult.NONE)
            {
                case BlackSurvival.Model.WeaponEnhanceResult.FAILED:
                    AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.USE_BLACKIRON_FAIL);
                    break;
                case BlackSurvival.Model.WeaponEnhanceResult.SUCCEED:
                    AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.USE_BLACKIRON);
                    break;
            }

        // When exhausted, the health lost in place of stamina is logged floored, so 3.7 shows as
        // 3.
        if (actionResult.exhaust)
        {
            AcLogger.Debug("[EXHAUST]");
            Ingame_Panel<EffectManager>.inst.OnStartExhaust();
            Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, 
                LocalizationDB.StringFormat("탈진하여 스태미너 대신 체력이 {0} 감소하였다.", Mathf.Floor(actionResult.exhaustDamage)));
        }

        if (null != actionResult.me.memoryFieldItem)
        {
            Ingame_Panel<Ingame_RememberBox>.inst.SetRememberBox(actionResult.me.memoryFieldItem);
        }

        // Field-skill results that carry no inventory lock the inventory type change so the item
        // popup is emptied.
        if( (actionResult as UseFieldSkillResult) != null
            && actionResult.inventory == null )
        {
            // #BLK-14072 잠가놓고 열어준다.
            Ingame_Panel<Ingame_Basic>.inst.LockChangeInventoryTypeForSetItem();
        }

        UpdateMe(me);
        // Equipment is updated only when the result carries it; UpdateMe above has already handled
        // the character.
        if (null != actionResult.equipments)
        {
            Ingame.inst.player.UpdateEquipments(actionResult.equipments);
        }
    }

    void ProcessAttackResult(ActionResult actionResult, BlackSurvival.Model.AcE_WEAPON_TYPE attackAcE_WEAPON_TYPE)
    {
        // The receive time is stamped before the battle manager sees the result.
        actionResult.receiveTime = Time.time;
        var me = actionResult.me;
        var fightInfoList = actionResult.fightInfoList; // 피격 정보가 있다면 사용할 리스트
        var myFightResult = actionResult.myFightResult; // 내 공격 결과
        var enemyFightResult = actionResult.enemyFightResult; // 상대 공격 결과
        var items = actionResult.items; // 추가로 습득한 아이템

        BattleUserInfo battleEnemy = null;
        // A monster class in the result means a monster fight, built from the monster health,
        // class and drop fields; otherwise it is a player fight.
        if (actionResult.monsterClass != null) // Monster
        {
            battleEnemy = new BattleUserInfo(new MonsterInfomation()
            {
                health = actionResult.monsterHealth,
                sigendHealth = actionResult.monsterSignedHealth,
                maxHealth = actionResult.monsterMaxHealth,
                monsterClass = actionResult.monsterClass.Value,
                dropItemInfo = new DropItemInfo(actionResult.monsterDropItems, actionResult.monsterRandomDropCount)
            });
        }
        else
        {
            EnemyInfomation enemyInferomation;
            if (actionResult.enemyInformation != null)
            {
                enemyInferomation = actionResult.enemyInformation;
            }
            else //actionResult.enemyInformation이 null 이면 서버에 클라 데이터와 서버데이터가 다른 상황입니다. 
            {
                // Without enemy information in the result, the locally cached entry for the
                // enemy's nickname is used.
                enemyInferomation =  Ingame.inst.game.GetEnemyInfomation(actionResult.enemyNickname);            
            }
            Ingame.inst.game.EnemyFindUpdated(enemyInferomation);
            battleEnemy = new BattleUserInfo(enemyInferomation);
        }

        // The opponent is set before StartBattle so the battle starts against the right enemy.
        BattleManager.Instance.UpdateEnemy(battleEnemy);
        BattleManager.Instance.StartBattle(fightInfoList, myFightResult, enemyFightResult, items, attackAcE_WEAPON_TYPE);

        // Only when the fight result says dead and the character status is DEAD does death
        // handling run, and then ProcessActionResult is skipped.
        if (myFightResult.IsDead() && me.characterStatus == BlackSurvival.Model.CharacterStatus.DEAD)
        {
            // Scenario games revive for practice instead of ending.
            if (Ingame.inst.game.PlayMode == PlayMode.SCENARIO)
            {
                ReviveForPractice();
                return;
            }
            DeadProcess(actionResult);
            return;
        }
        // On survival the inventory type is locked before the common post-processing runs.
        Ingame_Panel<Ingame_Basic>.inst.LockChangeInventoryTypeForSetItem(); // #BLK-14072 인벤토리 팝업비우기
        ProcessActionResult(actionResult);
    }
    /// <summary>
    /// Keeps the search queue down to one entry. A first result that interrupts the search is held;
    /// any other result first drains what is queued, then updates the preview and abilities and is
    /// queued itself.
    /// </summary>
    void EnqueueSearchResult(SearchResult searchResult)
    {
        // Receive time is stamped before any decision is made about the result.
        searchResult.receiveTime = Time.time;
        
        // Interrupting only happens on an empty queue; otherwise the held result is drained below
        // along with the rest.
        if (SearchResultList.Count == 0)
        {
            // An enemy encounter where the enemy strikes first, and a trap, interrupt the search
            // and return without updating the item preview or abilities.
            if (searchResult.searchResultType == BattleSearchResultType.ENCOUNTER_ENEMY && searchResult.enemyFightResult != null && searchResult.EnemyFirstAttck())
            {
                SearchResultList.Enqueue(searchResult);
                SearchManager.inst.Interrupt(searchResult.searchResultType);
                return;
            }
            else if (searchResult.searchResultType == BattleSearchResultType.TRAP)
            {
                SearchResultList.Enqueue(searchResult);
                SearchManager.inst.Interrupt(searchResult.searchResultType);
                return;
            }
        }

        // Draining runs on every non-interrupting result. Example: a held TRAP result not yet
        // taken by GetSearchResult is dequeued here and logged with its item name and damage
        // before the new result is queued.
        while (SearchResultList.Count >= 1)
        {
            AcLogger.Debug("SearchResult remains");
            var result = SearchResultList.Dequeue();
            
            // Dead bodies found are abandoned on the server, traps and experience gains are
            // logged; other types are dropped without action.
            switch (result.searchResultType)
            {
                case BattleSearchResultType.FIND_DEAD_ENEMY:
                    this.AbandonDeadEnemy();
                    break;
                case BattleSearchResultType.FIND_DEAD_MONSTER:
                    this.AbandonDeadMonster();
                    break;
                case BattleSearchResultType.TRAP:
                    if (null != Ingame_Panel<Ingame_Basic>.inst)
                    {
                        string trapLog = string.Format("[트랩] {0}에 의해 {1}의 피해를 입었습니다", result.trap.ItemData.GetItemName(), result.damage);
                        Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, trapLog);
                    }
                    break;
                case BattleSearchResultType.EXP_ACQUISITION:
                    if (null != Ingame_Panel<Ingame_Basic>.inst) //경험치 획득
                    {
                        Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, LocalizationDB.Dynamic("[C9C9C9][FFFFFF]경험치[-]를 획득했습니다"));
                    }
                    break;
            }

        }
        // The item preview and the character and battle abilities come from the newest result.
        Ingame_Panel<Ingame_ItemPopup>.inst.SetPreviewItemData(searchResult.itemList);
        Ingame.inst.player.UpdateCharacterAbility(searchResult.me.characterAbility);
        Ingame.inst.player.UpdateBattleAbility(searchResult.me.CharacterOffence, searchResult.me.CharacterDefence);

        // After the drain the queue is empty, so this leaves exactly one entry.
        SearchResultList.Enqueue(searchResult);
    }
    void DeadProcess(ActionResult actionResult)
    {
        var deadReasonResult = actionResult.deadReasonResult;

        // PLAYEND is set first so any later UpdateMe calls are ignored.
        AcSingleton<AcGameManager>.Instance.p_modeStatus = AcE_GAME_MODE.PLAYEND;

        // A missing dead reason is logged and replaced by an empty one so the game-over panel
        // still gets data.
        if (deadReasonResult == null)
        {
            AcLogger.LogError($"[Ingame_Socket.DeadProcess] deadReasonResult is null");
            deadReasonResult = new DeadReasonResult();
        }
        

        Ingame_Panel<GameOverEffect>.inst.SetupDeadResult(deadReasonResult);

        // Team games set up the dead result but do not call GameLose here.
        if( PlayModeExtension.IsTeamMode( Ingame.inst.game.PlayMode ) == false )
        {
            Ingame_Panel<GameOverEffect>.inst.GameLose();
        }
    }
    /// <summary>
    /// Starts the win sequence for the given nickname with the default 1.1 s delay.
    /// </summary>
    public void StartWin(string userNick)
    {
        StartCoroutine(WinStart(userNick, 1.1f));
    }
    IEnumerator WinStart(string _UserNick, float _Time =1.1f)
    {
        AcLogger.Log($"[WIN] WinStart : _UserNick = {_UserNick}");
        // isGameWin and the previous play mode are recorded before the delay, so HackScene sees
        // the win straight away.
        AcSingleton<AcNetworkManager>.Instance.isGameWin = true;
        AcSingleton<AcNetworkManager>.Instance.previousPlayMode = Ingame.inst.game.PlayMode;
        yield return new WaitForSeconds(_Time);
        Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, LocalizationDB.StringFormat("{0}(이)가 승리했습니다", _UserNick)); // Locale 없음

        // The result is fetched only when the win panel exists; the panel then gets the battle
        // result, which is null if the reward request failed, and the same delay.
        if (null != Ingame_Panel<GameWinEffect>.inst)
        {
            GetGameResult((result) =>
            {
                Ingame_Panel<GameWinEffect>.inst.GameWin(result, _Time);
            });
        }
    }
    /// <summary>
    /// Hands out the pending search result, or null when the queue is empty.
    /// </summary>
    public SearchResult GetSearchResult()
    {
        if (SearchResultList.Count > 0)
        {
            return SearchResultList.Dequeue();
        }
        return null;
    }
    /// <summary>
    /// Discards every pending search result, logging a warning with the type of each.
    /// </summary>
    public void RemoveSearchResult()
    {
        if (SearchResultList.Count > 0)
        {
            int count = SearchResultList.Count;
            for (int i = 0; i < count; i++)
            {
                var searchResult = SearchResultList.Dequeue();
                AcLogger.LogWarning("Clear remaining searchResults[" + i + "] type = " + searchResult.searchResultType);
            }
        }
    }

    public void MuteChat(string nickname, int type)
    {
        ingameClientComp.MuteChat(nickname, type, (req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "MuteChat");
                return;
            }
            // The player is muted locally only after the server accepts it; type 1 mutes and any
            // other value unmutes.
            Ingame.inst.player.Mute(nickname, type == 1);
        });
    }

    public void TakeStartEquip(BlackSurvival.Model.AcE_WEAPON_TYPE familiarity)
    {
        ingameClientComp.TakeStartEquip((int)familiarity, (req,result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "TakeStartEquip");
                return;
            }

            // Veteran grades are copied onto the field character before UpdateMe runs with the
            // same result.
            Ingame.inst.player.fieldCharacter.weaponVeteranGrades = result.me.weaponVeteranGrades;
            UpdateMe(result.me);
        });
    }

    private void MakeActionLog( string message ) {
        // Action logs are dropped unless the in-game scene is loaded, so calls made from the lobby
        // are harmless.
        if( !AcSingleton<AcGameManager>.Instance.IsLoadedScene( AcE_GAMESCENE_TYPE.Ingame ) ) {
            return;
        }
        Ingame.inst.eventManager.MakeActionLog( AllLogType.LOG, message, null );
    }

    /// <summary>
    /// Plays a skill effect only when the basic panel exists.
    /// </summary>
    public void ShowSkillEffect(string skillName)
    {
        if (Ingame_Panel<Ingame_Basic>.inst == null) return;

        Ingame_Panel<Ingame_Basic>.inst.SkillEffectPlay(skillName);
    }

    /// <summary>
    /// Test command: changes weapon familiarity by addPonit and logs it as an increase when
    /// positive and a decrease otherwise (0 counts as a decrease).
    /// </summary>
    public void SendAdminFamiliarty(AcE_WEAPON_TYPE type, int addPonit)
    {
        ingameClientComp.AdminFamiliarity(type, addPonit, (req, result) => {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "Admin_Familiarty");
                return;
            }
            else
            {
                if (addPonit > 0)
                {
                    MakeActionLog(string.Format("[Admin] {0} 숙련도 +{1} 증가!", WeaponTypeExtension.GetName(type), addPonit));
                }
                else
                {
                    MakeActionLog(string.Format("[Admin] {0} 숙련도 {1} 감소", WeaponTypeExtension.GetName(type), addPonit));
                }
                ProcessActionResult(result);
            }
        });
    }

    /// <summary>
    /// The remaining test commands follow one pattern: send the request, and on success log a fixed
    /// test message and run the result through ProcessActionResult.
    /// </summary>
    public void SendAdminLevel(int addPoint)
    {
        ingameClientComp.AdminLevel(addPoint, (req, result) => {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "Admin_Level");
                return;
            }
            else
            {
                MakeActionLog($"[Admin] 레벨 +{addPoint} 증가!");
                ProcessActionResult(result);
            }
        });
    }

    public void SendAdminHp(int addPoint)
    {
        ingameClientComp.AdminHp(addPoint, (req, result) => {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "AdminHp");
                return;
            }
            else
            {
                MakeActionLog($"[Admin] HP를 {addPoint}로 변경");
                ProcessActionResult(result);
            }
        });
    }

    public void SendAdminResetCooltime(int setCooltime)
    {
        ingameClientComp.AdminResetCoolTime(setCooltime, (req, result) => {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "Admin_Cooltime");
                return;
            }
            else
            {
                MakeActionLog($"[Admin] Cooltime +{setCooltime} reset!");
                ProcessActionResult(result);
            }
        });
    }

    public void SendAdminExp(int addPoint)
    {
        ingameClientComp.AdminExp(addPoint, (req, result) => {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "Admin_Exp");
                return;
            }
            else
            {
                MakeActionLog($"[Admin] 경험치 +{addPoint} 증가!");
                ProcessActionResult(result);
            }
        });
    }

    public void SendAdminStamina(int setPoint)
    {
        ingameClientComp.AdminStamina(setPoint, (req, result) => {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "Admin_ST");
                return;
            }
            else
            {
                MakeActionLog($"[Admin] 스테미너를 {setPoint}로 변경");
                ProcessActionResult(result);
            }
        });
    }
    public void SendAdminHalfBrokenWeapon()
    {
        ingameClientComp.AdminHalfBrokenWeapon((req, result) => {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "Admin_Half_Broken");
                return;
            }
            else
            {
                MakeActionLog($"[Admin] 무기반파 적용");
                ProcessActionResult(result);
            }
        });
    }
    public void SendAdminRemoveHalfBrokenWeapon()
    {
        ingameClientComp.AdminRemoveHalfBrokenWeapon((req, result) => {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "Admin_Remove_Half_Broken");
                return;
            }
            else
            {
                MakeActionLog($"[Admin] 무기반파 취소");
                ProcessActionResult(result);
            }
        });
    }
    public void SendAdminBrokenWeapon()
    {
        ingameClientComp.AdminBrokenWeapon((req, result) => {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "Admin_Broken");
                return;
            }
            else
            {
                MakeActionLog($"[Admin] 무기파괴");
                ProcessActionResult(result);
            }
        });
    }

    public void SendAdminWeakenWeapon()
    {
        ingameClientComp.AdminWeakenWeapon((req, result) => {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "Admin_Weaken");
                return;
            }
            else
            {
                MakeActionLog($"[Admin] 무기약화");
                ProcessActionResult(result);
            }
        });
    }

    public void SendAdminEnchantWeapon()
    {
        ingameClientComp.AdminEnchantWeapon((req, result) => {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "Admin_Enchant");
                return;
            }
            else
            {
                MakeActionLog($"[Admin] 무기강화!");
                ProcessActionResult(result);
            }
        });
    }


    /// <summary>
    /// Deactivates the potential skill; the inventory type is locked before the result is
    /// processed.
    /// </summary>
    public void PotentialCancel()
    {
        ingameClientComp.PotentialDeactivate( (req, result)=>{
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed( this, req, "potentialDeactivate" );
                return;
            }

            //#BLK-14072 요청이 응답하면 인벤토리 타입을 잠가 놓는다.
            Ingame_Panel<Ingame_Basic>.inst.LockChangeInventoryTypeForSetItem();
            ProcessActionResult( result );
        });
    }

    /// <summary>
    /// Practice revive used in scenario games when the player dies. The move flag and closed popups
    /// stop other actions while the request is in flight.
    /// </summary>
    public void ReviveForPractice()
    {
        SetMovingMap(true);

        Ingame_MainCollider.inst.CloseAllPopupPanel();

        ingameClientComp.ReviveForPractice((req, result) =>
        {
            // Both branches clear the move flag; on failure nothing else changes.
            if (null == result)
            {
                SetMovingMap(false);
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "reviveForPractice");
                return;
            }

            SetMovingMap(false);
            //해킹중이였다면 팝업창 끄기
            if (IngameUIManager.inst.panelHacking.IsOpened())
            {
                Instance.CancelHackingProgress();
                IngameUIManager.inst.HideHackingUI(true);
            }

            // The player is moved to the field returned by the server, with the same move effect
            // and memory-box and navigator refresh as StartMoveMap.
            var fieldType = result.fieldType;

            Ingame.inst.player.SetCurrentFieldType(fieldType);
            Ingame_Panel<MoveMapEffect>.inst.OnStartMoveEffect(fieldType, null);

            if (Ingame_Panel<Ingame_RememberBox>.inst)
            {
                Ingame_Panel<Ingame_RememberBox>.inst.ClearRememberBox();
            }

            if (Ingame_TreeNavigator.inst)
            {
                Ingame_TreeNavigator.inst.UpdateCurrentMap();
            }

            // Any running battle is ended before the character is updated.
            if (BattleManager.Instance != null)
            {
                BattleManager.Instance.ForceEndBattle();
            }

            UpdateMe(result.me);
            Ingame.inst.game.SetNight(result.isNight);
            // The countdown, night state and restricted fields are all reset from the revive
            // result.
            SetLeftTime(result.fieldRestrictRemainSec);
            Ingame.inst.game.SetFieldInfo(
                result.restrictedFieldTypes,
                result.willRestrictFieldTypes,
                result.remainRestrictionCounts, result.restrictionFieldStep);

            BackGroundMapEffect.inst.SetRestrictionAlert();

            // When the restriction step equals the game's reopen step, a log says restricted
            // fields will no longer reopen.
            if (result.restrictionFieldStep == Ingame.inst.game.GetReopenFieldStep) // 재개방 불가
            {
                MakeActionLog( string.Format( LocalizationDB.Dynamic( "지금부터 금지구역은 재개방되지 않는다." ) ) );
            }

        });
    }

    /// <summary>
    /// Sends the runaway request; success needs no local change.
    /// </summary>
    public void SendRunaway()
    {
        ingameClientComp.Runaway( (req, res)=>{
            if( null == res )
            {
                IngameRequestFailed.DebugIngameRequestFailed( this, req, "Runaway" );
                return;
            }
        });
    }
    public void ShoutDeadMessage()
    {
        StartCoroutine(this.DelayDeadShout());
    }

    /// <summary>
    /// Waits 2 s, then sends the player's last word to chat as DEADWORD; an empty last word sends
    /// nothing.
    /// </summary>
    IEnumerator DelayDeadShout()
    {
        yield return new WaitForSeconds(2f);

        var deadLog = Ingame.inst.player.GetLastWord();

        if (false == string.IsNullOrEmpty(deadLog))
        {
            this.SendChatMessage(deadLog, ChatType.DEADWORD);
        }
    }

    /* Evolution */
    public void CheckEvolutionCondition(int motherItemCode, int childItemCode, System.Action callback = null)
    {
        // Checks locally that childItemCode is in the mother item's child list before asking the
        // server; a missing item, null list or empty list stops with a log.
        var itemData = GameDB.item.Find(motherItemCode);
        if (itemData == null)
        {
            AcLogger.LogError("[Ingame_Socket.CheckEvolutionFieldItem] motherItem is Null");
            return;
        }
        var child = itemData.childItemList;
        if (child == null)
        {
            AcLogger.LogError("[Inamge_Socket.CheckEvolutionFieldItem] childItemlList is Null");
            return;
        }
        if (child.Count <= 0)
        {
            AcLogger.Debug("[Inamge_Socket.CheckEvolutionFieldItem] childItemList Count is Zero");
            return;
        }
        // A child not in the list sends nothing. The callback runs only when the server reports
        // the evolution is possible.
        if (child.Contains(childItemCode))
        {
            ingameClientComp.CheckEvolutionCondition(motherItemCode, childItemCode, (req, res) =>
            {
                if (null == res)
                {
                    AcLogger.LogError("[Ingame_Socket.CheckEvolutionFieldItem] res is Null");
                    return;
                }
                if (res.isEvolution)
                {
                    callback?.Invoke();
                }
            });
        }
    }

    public void EvolutionFieldItem(int motherItemCode, int childItemCode, SkillData skillData = null, System.Action callback = null)
    {
        // With skillData, the voice and casting come first and the child list is checked after the
        // casting; without it the request is sent at once without the list check.
        if (CastingUI.inst.GetRestStatus(false))
        {
            AcLogger.Debug("[Ingame_Basic.UseSpartoyWeaponFieldSkill] End rest");
            EndRest();
        }

        if (null != skillData)
        {
            if (skillData.skillActivateType == SkillActivateType.Field &&
                AcSingleton<AcSoundManager>.Instance != null &&
                skillData.skillLogNotiType != SkillLogNotiType.Cast_Effect) //Field 형태가 아닌 경우 나타낼 수 없도록 한다.
            {
                AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, Ingame.inst.player.SkinType, AcE_CHARACTER_SITUATION.SKILL_FIELD_1);
            }

            this.StartCasting(skillData, () =>
            {
                // The list is read again when the casting ends, and the request is sent only if
                // the child is still in it.
                var child = GameDB.item.Find(motherItemCode).childItemList;
                if (child == null)
                {
                    AcLogger.LogError("[Inamge_Socket.EvolutionFieldItem] childItemlList is Null");
                    return;
                }
                if (child.Count <= 0)
                {
                    AcLogger.Debug("[Inamge_Socket.EvolutionFieldItem] childItemList Count is Zero");
                    return;
                }

                if (child.Contains(childItemCode))
                {
                    ingameClientComp.EvolutionFiledItem(motherItemCode, childItemCode, (req, res) =>
                    {
                        if (null == res)
                        {
                            IngameRequestFailed.DebugIngameRequestFailed(this, req, "UseFieldSkill");
                            return;
                        }

                        // A dead character is logged and not updated, and the callback is not
                        // invoked.
                        if (res.me.isDead)
                        {
                            AcLogger.LogError("[Ingame_Socket.EvolutionFieldItem] user is Dead");
                            return;
                        }
                        UpdateMe(res.me);
                        // Only the casting branch invokes the callback; the branch without
                        // skillData never does.
                        callback?.Invoke();
                    });
                }
            });
        }
        else
        {
            ingameClientComp.EvolutionFiledItem(motherItemCode, childItemCode, (req, res) =>
            {
                if (null == res)
                {
                    IngameRequestFailed.DebugIngameRequestFailed(this, req, "UseFieldSkill");
                    return;
                }

                if (res.me.isDead)
                {
                    AcLogger.LogError("[Ingame_Socket.EvolutionFieldItem] user is Dead");
                    return;
                }
                UpdateMe(res.me);
            });
        }
    }

    // 팀전 부활
    public void ReviveTeam(int teamPlayer, System.Action<bool> callback)
    {
        // The callback gets the server's success flag; on failure it is not invoked.
        AcLogger.DebugHighlight("[Ingame_Socket.ReviveTeamPlayer] teamPlayerUserNumber = {0}", teamPlayer);

        ingameClientComp.ReviveTeam(teamPlayer, (req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "reviveTeamPlayer");
                return;
            }
            if (null != callback)
            {
                callback(result.isSuccess);
            }
      
        });
    }

    // 팀전 상태 업데이트
    public void UpdateTeamStatus()
    {
        // Sends the team status update; success needs no local change.
        AcLogger.DebugHighlight("[Ingame_Socket.UpdateTeamStatus]");

        ingameClientComp.UpdateTeamStatus((req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "updateTeamStatus");
                return;
            }
        });
    }

    /// <summary>
    /// Reports revive progress for a teammate; the callback runs only on success.
    /// </summary>
    public void ReviveTeamPlayerProgress(int userNumber, int progress, System.Action callback)
    {
        ingameClientComp.ReviveTeamProgress(userNumber, progress, (req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "reviveTeamPlayerProgress");
                return;
            }

            if (null != callback)
                callback();
        });
    }
    #region ObserverMode
    /// <summary>
    /// The callback gets the observer log on success; a null result is logged and the callback
    /// skipped.
    /// </summary>
    public void RequestObserverLog(System.Action<ObserverActionResult> callback)
    {
        ingameClientComp.RequestObserverLog((req, res) =>
        {
            if (null == res)
            {
                AcLogger.LogError("[RequestObserverLog] Result is null");
                return;
            }
            if (null != callback)
            {
                callback(res);
            }
        });
    }

    #endregion
    #region Make Room

    /// <summary>
    /// Opens the connection to the battle server; room requests are sent from onConnect, after the
    /// connection exists.
    /// </summary>
    void ConnectBattle(string address, System.Action onConnect)
    {
        ingameClientComp.Connect(address, onConnect);
    }

    //입장시 몹을 때리면 이벤트버스에 노티가 갑니다. 
    //그래서 로딩을 게임이 아닌곳에서 하면 발생하는 문제 => 미리 노티 인스턴스를 만들어준다.
    public void Notification(PlayMode mode, bool observer)
    {
        // The handler component is added once per socket: observer handler for observers,
        // otherwise team or solo by play mode. Later calls reuse it, even with a different mode.
        if (notification == null)
        {
            if (observer == true)
            {
                notification  = gameObject.AddComponent<Observer_Socket_Notification>();
            }
            else
            {
                notification = mode.IsTeamMode() ? (ISocketNotification)gameObject.AddComponent<Team_Socket_Notification>() : (ISocketNotification)gameObject.AddComponent<Ingame_Socket_Notification>();
            }
        }
        // The handler's coroutine is started on every call, including when the handler already
        // existed.
        StartCoroutine(notification.Notification());
    }
    bool SetObserver(string observerNickname, long observerUserNum)
    {
        // An observer is shown only when both nickname and user number are set; the return value
        // is whether the local user is that observer.
        if (false == string.IsNullOrEmpty(observerNickname) && 0 != observerUserNum)
        {
            AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.SetObserver(true, observerNickname, observerUserNum);
            return AcSingleton<AcPlayerInfo>.Instance.p_user.userNum == observerUserNum;
        }
        AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.SetObserver(false, "", 0);
        return false;
    }
    /// <summary>
    /// Private room creation: lobby API request for a server address and seat key, connect, create
    /// the room, then HandlePrivateRoom. Each failure hides the loading indicator.
    /// </summary>
    public void CreatePrivateRoom(BattleOptionParam battleOption ,PlayMode playMode)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
        // An API error shows its message in a box and stops before any connection is made.
        RequestDelegate.request<IngameApi.IngameRequestResult>(IngameApi.RequestCreatePrivateRoom(battleOption, playMode), (err, res) =>
        {
            if (err != null)
            {
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
                AcLogger.LogError(err.message);
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(err.message, LocalizationDB.Dynamic("실패"), AcE_MESSAGE_BOX_TYPE.OK, null);
                return;
            }
            var battleSeatKey = res.ingameServerInfo.battleSeatKey;
            // The chat restriction from the API response is applied before connecting.
            AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_isBlockChat = res.isChatRestricted;
            ConnectBattle(res.ingameServerInfo.address, () =>
            {
                AcLogger.Debug("Connected");
                ingameClientComp.CreateRoom(battleSeatKey, playMode, (req, result) =>
                {
                    AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
                    if (null == result)
                    {
                        IngameRequestFailed.DebugIngameRequestFailed(this, req, "CreatePrivateRoom");
                        // A failed room creation closes the client connection opened just before.
                        ingameClientComp.Close();
                        return;
                    }

                    // The observer flag decides which notification handler HandlePrivateRoom
                    // installs.
                    var isObserver = this.SetObserver(result.observerNickName, result.observerUserNum);
                    HandlePrivateRoom(result.characters, result.userPerkListMap,result.userTitleListMap,  result.roomKey, playMode, isObserver);
                });
            });
        });
    }
    /// <summary>
    /// Ready-room variant: the server info arrives with the call, so no lobby API request is made;
    /// the tutorial flag is cleared before connecting.
    /// </summary>
    public void CreateReadyRoom(BroadcastReadyRoom readyRoom, IngameServerInfo serverInfo, PlayMode playMode, bool isChatRestricted)
    {
        AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_isBlockChat = isChatRestricted;
        AcSingleton<AcTutorialManager>.Instance.isTutorial = false;
        ConnectBattle(serverInfo.address, () =>
        {
            AcLogger.Debug("ReadyRoom Connected");
            ingameClientComp.CreateReadyRoom(serverInfo.battleSeatKey, readyRoom, (req, result) =>
            {
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
                if (null == result)
                {
                    IngameRequestFailed.DebugIngameRequestFailed(this, req, "CreateReadyRoom");
                    ingameClientComp.Close();
                    return;
                }

                var isObserver = this.SetObserver(result.observerNickName, result.observerUserNum);
                HandlePrivateRoom(result.characters, result.userPerkListMap, result.userTitleListMap, result.roomKey, playMode, isObserver);
            });
        });
    }
    /// <summary>
    /// Same flow as CreatePrivateRoom but joins the room by key; the key passed in, not one from
    /// the result, is used for the waiting room.
    /// </summary>
    public void JoinPrivateRoom(BattleOptionParam battleOption, string roomKey, PlayMode playMode)
    {
        RequestDelegate.request<IngameApi.IngameRequestResult>(IngameApi.RequestJoinPrivateRoom(battleOption, playMode, roomKey), (err, res) =>
        {
            if (err != null)
            {
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
                AcLogger.LogError(err.message);
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(err.message, LocalizationDB.Dynamic("실패"), AcE_MESSAGE_BOX_TYPE.OK, null);
                return;
            }
            var battleSeatKey = res.ingameServerInfo.battleSeatKey;
            AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_isBlockChat = res.isChatRestricted;
            ConnectBattle(res.ingameServerInfo.address, () =>
            {
                AcLogger.Debug("Connected");
                ingameClientComp.JoinRoom(roomKey, battleSeatKey, (req, result) =>
                {
                    AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
                    if (null == result)
                    {
                        IngameRequestFailed.DebugIngameRequestFailed(this, req, "JoinPrivateRoom");
                        ingameClientComp.Close();
                        return;
                    }

                    var isObserver = this.SetObserver(result.observerNickName, result.observerUserNum);
                    HandlePrivateRoom(result.characters, result.userPerkListMap, result.userTitleListMap, roomKey, playMode, isObserver);
                });
            });
        });
    }
    /// <summary>
    /// Ready-room join with given server info; clears the tutorial flag and then follows the same
    /// connect-join-HandlePrivateRoom path.
    /// </summary>
    public void JoinReadyRoom(IngameServerInfo serverInfo, string roomKey, PlayMode playMode, bool isChatRestricted)
    {
        AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_isBlockChat = isChatRestricted;
        AcSingleton<AcTutorialManager>.Instance.isTutorial = false;
        ConnectBattle(serverInfo.address, () =>
        {
            AcLogger.Debug("ReadyRoom Connected");
            ingameClientComp.JoinReadyRoom(serverInfo.battleSeatKey, roomKey, (req, result) =>
            {
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
                if (null == result)
                {
                    IngameRequestFailed.DebugIngameRequestFailed(this, req, "JoinReadyRoom");
                    ingameClientComp.Close();
                    return;
                }

                var isObserver = this.SetObserver(result.observerNickName, result.observerUserNum);
                HandlePrivateRoom(result.characters, result.userPerkListMap, result.userTitleListMap, roomKey, playMode, isObserver);

            });
        });
    }
    /// <summary>
    /// Common entry into a waiting room: resets the reward guard, switches to the team or normal
    /// waiting UI, fills it, stores the room key, and starts ping and notifications.
    /// </summary>
    void HandlePrivateRoom(List<Character> chracters, Dictionary<long,List<int>> perkList , Dictionary<long,int> userTitleListMap, string roomKey, PlayMode playMode ,bool observer)
    {
        // A new room allows one reward request again.
        BanExitResult = false;
        AcSingleton<AcSoundManager>.Instance.StopBgm();
        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.WAITROOM_READY);
        AcSingleton<AcUIManager>.Instance.SetReservationScene();
        if (playMode.IsTeamMode())
        {
            AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_GameWaiting, AcE_UI_PART.L_GameWaiting_Team);
        }
        else
        {
            AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_GameWaiting, AcE_UI_PART.L_GameWaiting_Normal);
        }

       // The user list is filled with team number 0.
       AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.SetData_UserList(chracters, 0 , perkList, userTitleListMap);
       AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_waitRoomStatus = AcUIL_GameWaiting.AcE_STATE.WAIT;

        AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.SetRoomCode(roomKey);
        AcSingleton<AcUIManager>.Instance.p_loading.Show(false);

        // The room key is kept on the network manager as well as shown in the waiting UI.
        AcSingleton<AcNetworkManager>.Instance.secretRoomKey = roomKey;
        SetStartAtLobby(true);
        StartPing();
        // Notifications start last, after the waiting UI is filled.
        Notification(playMode, observer);

    }
    /// <summary>
    /// Matched-room join: connect to host, join with user number, room key and seat key, then set
    /// up waiting-room state much like HandlePrivateRoom.
    /// </summary>
    public void JoinMatchedRoom(bool fromTitle, long userNum, string roomKey, string host, string battleSeatKey)
    {
        ingameClientComp.Connect(host, () =>
        {
            ingameClientComp.JoinMatchedRoom(userNum, roomKey, battleSeatKey, (req, result) =>
            {
                if (null == result)
                {
                    AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
                    // On failure the loading indicator is hidden and loaded scenarios are cleared;
                    // the connection is left open here.
                    Scenario.ScenarioLoader.Instance.Clear();
                    IngameRequestFailed.DebugIngameRequestFailed(this, req, "JoinMatchedRoom");
                    return;
                }

                AcSingleton<EventLogger>.Instance.NewUserEvent(EventLogger.NewUserEventType.BattleJoin);

                AcLogger.Debug("[JoinMatchedRoom]");
                BanExitResult = false;
                // Joining from the title counts as not started from the lobby.
                SetStartAtLobby(!fromTitle);
                StartPing();

                AcLogger.Debug("[Characters] Noti");
                // In team modes a waiting matching UI is told the match succeeded; otherwise an
                // error is logged.
                if (result.GetBattleMode().IsTeamMode())
                {
                    if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(false))
                    {
                        AcLogger.DebugHighlight($"[Noti : Characters] IsWaiting = true");
                        AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.OnSuccessMatching();
                    }
                    else
                    {
                        AcLogger.LogError($"[Ingame_Socekt.Lobby.JoinMatchedRoom] Lobby_WaitingMatch.inst is not waiting");
                    }
                }
                // The user list is filled only when characters were returned, with the player's
                // own team number.
                if (null != result.characters)
                {
                    AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.SetData_UserList(result.characters, result.myTeamNumber, result.userPerkListMap, result.userTitleListMap);
                }

                Notification(result.GetBattleMode(), false);
            });
        });
    }

    public void ChangeTeam(TeamFormationInfo teamFormationInfo)
    {
        ingameClientComp.ChangeTeam(teamFormationInfo, (req, res) =>
        {
            if (null == res)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "ChangeTeam");
                return;
            }
        });
    }

    // 방장의 매칭 시작.
    public void StartRoom(string roomKey)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
        ingameClientComp.StartRoom(roomKey, (req, result) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
            // On failure the matching start buttons are passed false; success only logs.
            if (null == result)
            {
                AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.EnableBtnsForMatchingStart(false);
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "StartRoom");
                return;
            }
            AcLogger.Debug("[StartRoom] Success");
        });
    }

    /// <summary>
    /// Same shape as StartRoom for the matching request.
    /// </summary>
    public void StartMatching(string roomKey)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
        ingameClientComp.StartMatching(roomKey, (req, result) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
            if (null == result)
            {
                AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.EnableBtnsForMatchingStart(false);
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "StartMatching");
                return;
            }
            AcLogger.Debug("[StartMatching] Success");
        });
    }

    /// <summary>
    /// Scenario start: scenario API for the server, connect, create the room in the given play
    /// mode, then HandlePrivateRoom as a non-observer.
    /// </summary>
    public void JoinScenario(int taskNum, PlayMode playMode)
    {
        RequestDelegate.request<IngameApi.IngameRequestResult>(ScenarioApi.ScenarioStart(taskNum), (err, res) =>
        {
            if (null != err)
            {
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
                AcLogger.LogError(err.message);
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(err.message, LocalizationDB.Dynamic("실패"), AcE_MESSAGE_BOX_TYPE.OK);
                return;
            }
            var battleSeatKey = res.ingameServerInfo.battleSeatKey;
            ConnectBattle(res.ingameServerInfo.address, () =>
             {
                 AcLogger.Debug("Connected");
                 ingameClientComp.CreateRoom(battleSeatKey, playMode, (req, result) =>
                 {
                     AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
                     if (null == result)
                     {
                         IngameRequestFailed.DebugIngameRequestFailed(this, req, "JoinScenario");
                         ingameClientComp.Close();
                         return;
                     }
                     HandlePrivateRoom(result.characters, result.userPerkListMap, result.userTitleListMap, result.roomKey, playMode, false);
                 });
             });
        });
    }

    // send announce Title Rejoin 
    public void StartRejoinRoom(string host, bool isfromTitle, bool isChatRestricted)
    {
        // Connects to host and rejoins once the connection is up.
        ingameClientComp.Connect(host,
            () =>
            {
                ReJoinRoom(isfromTitle, isChatRestricted);
            });
    }

    /// <summary>
    /// 만약 게임전이라면 게임전처럼 서버로 요청
    /// 만약 게임이 시작되었다면 게임이 시작된 이후처럼 서버에서 노티
    /// </summary>
    public void ReJoinRoom(bool isfromTitle, bool isChatRestricted)
    {
        // Rejoin handling: builds or updates the spectator or in-game model from the result,
        // restarts the countdown and ping, then either loads the right scene from the title or
        // resumes in the current scene.
        ingameClientComp.ReJoinRoom(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum,
            (req, result) =>
            {
                // On failure the connection is closed before the failure is reported.
                if (null == result)
                {
                    ingameClientComp.Close();
                    IngameRequestFailed.DebugIngameRequestFailed(this, req, "RejoinRoom");
                    return;
                }
                // The chat restriction comes from the caller and is set on the result before the
                // models read it.
                result.SetChatRestricted(isChatRestricted); // MyInfoData 에 못넣어주고 여기서 값 설정하는 이유는, 본인이 방을 만들때와 들어갈때를 구분하여 값을 설정할 수 가 없어서임.
                if (result.isObserverMode)
                {
                    // The spectator model is created on first use and updated from the result.
                    if (null == Spectator.inst)
                    {
                        Spectator.Init();
                    }

                    Spectator.inst.Update(result, true);
                }
                else
                {
                    // A missing in-game root is created from the result; an existing one moves
                    // fields if needed and is then updated.
                    if (null == Ingame.inst)
                    {
                        Ingame.Init(result);
                    }
                    else 
                    {
                        // StartMoveMap runs before Ingame.inst.Update, while the player's recorded
                        // field is still the old one.
                        if (Ingame.inst.player.currentFieldType != result.fieldType)
                        {
                            StartMoveMap(result.fieldType);
                        }
                        Ingame.inst.Update(result);
                    }
                    // Scenario games load scenario 20001 after the rejoin.
                    if (Ingame.inst.game.PlayMode == PlayMode.SCENARIO)
                    {
                        Scenario.ScenarioLoader.Instance.AddScenario(20001);
                    }
                }

            // The countdown is set directly, so a negative value here is not filtered as
            // SetLeftTime would do.
            m_fieldRestrictRemainSec = (int)result.fieldRestrictRemainSec;

                // The ping loop restarts with a full interval of delay.
                ResetPing();

                // From the title the start-at-lobby and tutorial flags are cleared and the
                // observer or in-game scene is loaded.
                if(isfromTitle)
                {
                    SetStartAtLobby(false);
                    AcSingleton<AcTutorialManager>.Instance.isTutorial = false;
                    if (result.isObserverMode)
                    {
                        AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.Observer);
                    }
                    else
                    {
                        AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.Ingame);
                    }
                }
                else // Do Load What we need from the phase we are currently
                {
                    // An observer scene only sends Ready and clears the reconnecting flag.
                    if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.Observer))
                    {
                        Ready((wasStated) =>
                        {
                            AcLogger.Debug("Was Started");

                            ingameClientComp.IsReconnecting = false;
                        });
                    }
                    else if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.Ingame))
                    {
                        // In the in-game scene, Ready reports whether the battle started: if so,
                        // status goes Idle, the UI restarts and an unfinished intro is cleared; if
                        // not, the intro waits for the other players.
                        Ready((wasStated) =>
                        {
                            AcLogger.Debug("Was Started");

                            ingameClientComp.IsReconnecting = false;

                            if(wasStated)
                            {
                                Ingame.inst.game.gameStatus = GameContext.IngameStatus.Idle;
                                RestartUI();
                                if (IntroEffect.inst != null && IntroEffect.inst.IsEnd == false)
                                {
                                    IntroEffect.inst.Clear(true);
                                }                              
                            }
                            else
                            {
                                if (IntroEffect.inst != null)
                                {
                                    IntroEffect.inst.WaitOtherPlayers();
                                }
                                else
                                {
                                    AcLogger.DebugHighlight("[rejoi] was not started : introEffect is null");
                                }
                            }

                        });
                    }

                    else if( AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.StartScene) == false )
                    {
                        // In any other scene except the start scene the player is sent back to the
                        // start scene, and notifications are not started.
                        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("이미 방이 시작되었습니다.\\n접속을 위해 타이틀로 돌아갑니다.", "알림", AcE_MESSAGE_BOX_TYPE.ERROR_OK, (res) => {
                            AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
                        });
                        return;
                    }
                }
                // Notifications start for the rejoined room's mode, with the observer flag from
                // the result.
                Notification((PlayMode)result.mode, result.isObserverMode);
            });
    }

    /// <summary>
    /// 게임에서 나가기
    /// </summary>
    public void ExitGame(DeadReasonResult deadReasonResult, System.Action callback)
    {
        // Searching is disabled before the exit request and is not turned back on here, even on
        // failure.
        if (null != Ingame_Panel<Ingame_Basic>.inst)
        {
            Ingame_Panel<Ingame_Basic>.inst.ActiveSearchCollider(false);
        }
        ingameClientComp.GameExit((req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "ExitGame");
                return;
            }

            AcLogger.Debug("[ExitRoom SUCCESS]");

            // On success rest is ended, the popup closed and the lose effect shown with the given
            // dead reason.
            if (CastingUI.inst.GetRestStatus(false))
            {
                CastingUI.inst.OnEventEndRest();
            }
            if (Ingame_MainCollider.Instance != null)
            {
                Ingame_MainCollider.Instance.Close();
            }
            if (null != Ingame_Panel<GameOverEffect>.inst)
            {
                Ingame_Panel<GameOverEffect>.inst.SetupDeadResult(deadReasonResult);
                Ingame_Panel<GameOverEffect>.inst.GameLose();
            }
            SetStartAtLobby(false);
            // The mode becomes PLAYEND after the UI work and before the callback.
            AcSingleton<AcGameManager>.Instance.p_modeStatus = AcE_GAME_MODE.PLAYEND;
            
            if (null != callback)
                callback();
        });
    }
    #endregion
    #region AI
    public void JoinAi(System.Action<bool> callback)
    {
        ingameClientComp.JoinAI((req, result) =>
        {
            if (null == result)
            {
                // A failed invite is logged with the response code, or a fixed text when there is
                // no response.
                AcSingleton<EventLogger>.Instance.LogInviteAI(false, null != req && null != req.Response ? req.Response.code.ToString() : "InviteAI Invalid");
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "JoinAi");
                AcLogger.LogError("[Ingame_Socket.JoinAI] result is null");
                if (null != callback)
                {
                    callback(false);
                }
                return;
            }

            AcSingleton<EventLogger>.Instance.LogInviteAI(true);
            if (null != callback)
            {
                callback(true);
            }
        });
    }
    #endregion

    #region Exit Room
    public void UserBan(string nick)
    {
        // Bans are sent only while connected and for a non-empty nickname; the response is
        // ignored.
        if (IngameClientStates.Connected != ingameClientComp.State)
            return;
        if (string.IsNullOrEmpty(nick))
            return;

        ingameClientComp.UserBan((req, result) =>
        {
        }, nick);
    }
    public void LeftRoom(bool isWaitRoom)
    {
        // Without a live connection no request is sent: a closed client destroys the socket and
        // moves to the lobby scene when not already there; other states just change to the lobby
        // scene.
        if (IngameClientStates.Connected != ingameClientComp.State)
        {
            if (IngameClientStates.Closed == ingameClientComp.State)
            {
                DestroySocket();
                if (false == AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene))
                {
                    AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.LobbyScene);
                    return;
                }
            }
            else
            {
                AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.LobbyScene);
            }
            return;
        }

        // With a live connection the server is told first, and only a successful response tears
        // the socket down.
        ingameClientComp.LeftRoom((req, result) =>
        {
            if (null == result)
            {
                if (null != IngameUIManager.Instance)
                {
                    IngameUIManager.Instance.CloseLoading();
                }
                // On failure the loading popup closes and an error box sends the player to the
                // start scene once dismissed.
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("방을 나가던중 에러가 발생했습니다" , "나가기 실패", AcE_MESSAGE_BOX_TYPE.ERROR_OK, (res) => {
                    AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);             // BLK-7806
                });
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "SendLeftRoom");
                return;
            }

            // The GameObject goes after the default 1 s delay, while the client component is
            // destroyed right away on the next line.
            DestroySocket();

            // BLK-13730
            CloseSocket();

            // In the lobby, leaving a waiting room goes back a UI step and rechecks user status;
            // otherwise the lobby UI opens. Both reset the waiting-room state.
            if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene))
            {
                if (isWaitRoom)
                {
                    Scenario.ScenarioLoader.Instance.Clear();
                    AcSingleton<AcUIManager>.Instance.MovePrevScene();
                    AcSingleton<AcNetworkManager>.Instance.CheckingUserStatus();
                }
                else
                {
                    AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Lobby, AcE_UI_PART.None);
                }
                AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_waitRoomStatus = AcUIL_GameWaiting.AcE_STATE.NONE;
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
            }
            else
            {
                // BLK-13730
                // BLK-15065
                if (Ingame_Panel<Ingame_Result>.inst != null && Ingame_Panel<Ingame_Result>.inst.GetServerClose())
                {
                    // Outside the lobby, a server close flagged by the result panel leads to the
                    // start scene; otherwise to the lobby scene.
                    AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
                }
                else
                {
                    AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.LobbyScene);
                }
                
            }
        }, isWaitRoom);

    }

    /// <summary>
    /// 게임에서 나가기
    /// </summary>
    public void ExitScenarioGame()
    {
        // Scenario exit: game exit first, then LeftScenarioRoom, which leaves the room without
        // changing scenes.
        ingameClientComp.GameExit((req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "ExitScenarioGame");
                return;
            }
            LeftScenarioRoom();
        });
    }

    public void LeftScenarioRoom()
    {
        ingameClientComp.LeftRoom((req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "LefCannotJoinBanUsertScenarioRoom");
                return;
            }

            // The client component is closed and the lose effect shown; the socket GameObject
            // itself is kept.
            CloseSocket();

            Ingame_Panel<GameOverEffect>.inst.GameLose();

        }, false);
    }

    public void UserBaned()
    {
        // Leaves with isWaitRoom true and shows the ban message box.
        LeftRoom(true);
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("방장이 강퇴했거나 방장이 방에서 나갔습니다.","알림", AcE_MESSAGE_BOX_TYPE.OK);

    }
    #endregion

    public void ChangeEnterCharacter( int characterClass, int skinType, int grade, int potentialSkillId, bool isActiveLive2d, int perkMain, int perkFirst, int perkSecond, System.Action callback)
    {
        ingameClientComp.ChangeEnterCharacter(characterClass, skinType, grade, potentialSkillId, isActiveLive2d, perkMain, perkFirst, perkSecond, (req, result) => {
            // The callback runs whether or not the change succeeded; failure also shows a message
            // box.
            if (null == result)
            {
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("캐릭터 변경에 실패했습니다.");
            }

            if (null != callback)
                callback();
        });
    }

    /// <summary>
    /// The callback gets the result as is, which is null on failure.
    /// </summary>
    public void ReloadMathingTeamCharacters(System.Action<ReloadTeamResult> callback)
    {
        ingameClientComp.ReloadMatchingTeamCharacters((req, result) => {
            if (null != callback)
            {
                callback(result);
            }
        });
    }


    public void TeamReady(System.Action<bool> callback)
    {
        // Without a client nothing is sent and the callback never runs; on failure the callback is
        // skipped too.
        if(null == ingameClientComp)
            return;
        
        ingameClientComp.TeamReady((req, result) =>
        {
            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "Ready");
                return;
            }

            if (null != callback)
                callback(result.wasStarted);
        });
    }
    public void TeamReadyStatus(System.Action<Dictionary<long,bool>> callback)
    {
        if(null == ingameClientComp)
            return;
        
        ingameClientComp.TeamReadyStatus((req, result) =>
        {
            // Failures are ignored silently and the callback is not invoked.
            if (null == result)
            {
                return;
            }

            if (null != callback)
                callback(result.teamReadyStatus);
            }
        );
    }

    #region Observer
    /// <summary>
    /// Observer exit: on success the mode becomes PLAYEND and the callback runs.
    /// </summary>
    public void ExitObserver(DeadReasonResult deadReasonResult, System.Action callback)
    {
        ingameClientComp.GameExit((req, result) =>
        {

            if (null == result)
            {
                IngameRequestFailed.DebugIngameRequestFailed(this, req, "ExitGame");
                return;
            }

            AcSingleton<AcGameManager>.Instance.p_modeStatus = AcE_GAME_MODE.PLAYEND;

            if (null != callback)
                callback();
        });
    }


    #endregion
    #region Ping
    public void StartPing()
    {
        // Called when a room is entered from HandlePrivateRoom and JoinMatchedRoom.
        pingSequence = StartCoroutine(SendPing());
    }

    /// <summary>
    /// Stops the running ping coroutine, if any, and starts RestartPing, which waits a full
    /// interval before resuming the cycle; ReJoinRoom uses this after reconnecting.
    /// </summary>
    public void ResetPing()
    {
        if (pingSequence != null)
        {
            StopCoroutine(pingSequence);
            pingSequence = null;
        }

        pingSequence = StartCoroutine(RestartPing());
    }
    /// <summary>
    /// Seconds both ping coroutines wait between cycles.
    /// </summary>
    public const float PING_INTERVAL = 30f;
    /// <summary>
    /// Handle of the current ping coroutine; StartPing, ResetPing and the coroutines themselves
    /// reassign it.
    /// </summary>
    Coroutine pingSequence;

    private IEnumerator SendPing()
    {
        // A "ping" text is sent only while the client exists, reports Connected and a handle is
        // stored.
        if (ingameClientComp != null && ingameClientComp.State == IngameClientStates.Connected && pingSequence != null)
        {
            ingameClientComp.Send("ping");
            StopCoroutine(pingSequence);
            pingSequence = null;
        }

        yield return new WaitForSeconds(PING_INTERVAL);

        // After the wait a fresh SendPing is started and its handle stored, which repeats the
        // cycle every PING_INTERVAL seconds.
        pingSequence = StartCoroutine(SendPing());
    }

    private IEnumerator RestartPing()
    {
        // Delays the first ping after a reset by one full interval.
        yield return new WaitForSeconds(PING_INTERVAL);

        pingSequence = StartCoroutine(SendPing());
    }

    #endregion
}
