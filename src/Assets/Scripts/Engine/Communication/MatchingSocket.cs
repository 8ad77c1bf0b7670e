/*
 * Runs the client side of matchmaking over a WebSocket. Each Enter/Create/Join method first asks
 * the API for an in-game server address and seat key. It then opens a socket with Connect and
 * sends a matching command. Server replies go to the pending request with the same id, while
 * unsolicited notifications drive the lobby and team-room UI and the chat queue. A status field
 * (Idle, Matching, WaitingExit, Exited, Matched) orders the exit flow against a late
 * MatchingComplete. Close, reached on errors, on exit and after a match, releases the socket and
 * destroys this GameObject, so every session needs a new component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Neptune.WebSocket;
using UnityEngine;
using BlackSurvival.Model;
using ICSharpCode.SharpZipLib.GZip;

/// <summary>
/// Unity component used as a per-session singleton: Awake publishes it through inst, and
/// ReleaseWebSocket clears that reference again.
/// </summary>
public class MatchingSocket : MonoBehaviour
{
    /// <summary>
    /// Upper bound on stored chat lines; CreateChat drops the oldest line once this many are held.
    /// </summary>
    private const int _CHAT_QUEUE_MAX_COUNT = 100;

    private static MatchingSocket Instance;
    /// <summary>
    /// Null after ReleaseWebSocket runs, so callers must check it before use once a session has
    /// ended.
    /// </summary>
    public static MatchingSocket inst { get { return Instance; } }

    /// <summary>
    /// Saved from the API reply before connecting because JoinMatchedRoom later passes it to the
    /// matched-room socket.
    /// </summary>
    private string battleSeatKey;

    /// <summary>
    /// Exposes the live queue that CreateChat fills, not a copy, so a caller that mutates it
    /// changes what the chat views show.
    /// </summary>
    public Queue<string> p_chatQueue
    {
        get
        {
            return _chatQueue;
        }
        set
        {
            _chatQueue = value;
        }
    }

    private MatchingStatus _matchingStatus;

    private WebSocket ws;

    /// <summary>
    /// Starts every new instance in Idle; ExitMatching does nothing until HandleEnter or
    /// HandleEnterRoom moves the status to Matching.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        matchingStatus = MatchingStatus.Idle;
    }

    /// <summary>
    /// Every status change goes through this setter so that each transition is logged.
    /// </summary>
    private MatchingStatus matchingStatus
    {
        get { return _matchingStatus; }
        set
        {
            AcLogger.Debug("Change Matching Status: {0}", value);
            _matchingStatus = value;
        }
    }



    // Request timeout occured
    public void OnRequestTimeout()
    {
        // Called by Ping when the oldest unanswered request is too old; it tears down the session
        // and sends the player back to the start scene.
        AcLogger.Debug("[MatchingSocket] Timeout");

        Close();
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("서버와 접속이 끊겨 게임을 재시작합니다.", "알림", AcE_MESSAGE_BOX_TYPE.ERROR_OK, delegate (AcE_MESSAGE_BOX_CONFIRM_TYPE type)
        {
            AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
        });
    }

    /// <summary>
    /// Shared as the ping period and as the request age that counts as a timeout.
    /// </summary>
    const float PING_INTERVAL = 5.0f; // seconds

    /// <summary>
    /// Re-arms itself by starting a new Ping after each wait instead of looping, and stops for good
    /// once the state leaves Connected or a timeout fires.
    /// </summary>
    private IEnumerator Ping()
    {
        if (state != MatchingSocketState.Connected)
        {
            yield break;
        }
        // requests holds unanswered messages in send order, so index 0 is the oldest; e.g. if it
        // has waited 5200 ms, that exceeds 5.0 × 1000 and the session is torn down.
        if (requests.Count > 0)
        {
            if (requests[0].Elasped.TotalMilliseconds > (double) (PING_INTERVAL * 1000))
            {
                OnRequestTimeout();
                yield break;
            }
        }
        // The ping reply is ignored; the ping only exists so the next tick has something whose age
        // can be checked.
        Send<object>(Req("Ping"), (reg, result) => { });
        yield return new WaitForSeconds(PING_INTERVAL);
        StartCoroutine(Ping());
    }

    /// <summary>
    /// Shows loading, asks the API for a normal-mode server, then connects and sends EnterMatching;
    /// on success HandleEnter puts the lobby into waiting mode.
    /// </summary>
    public void EnterNormalMatching(long userNum, int rankPoint, BattleOptionParam battleOption, int difficulty)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);

        RequestDelegate.request<IngameApi.IngameRequestResult>(IngameApi.RequestMatchingNormal(battleOption), (err, res) =>
        {
            // 실패 했던 케이스
            if (err != null)
            {
                AcLogger.Debug("[EnterNormalMatching] failed");
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
                // An API failure closes this component even though no socket was opened yet, so a
                // retry needs a fresh instance.
                ApiErrorHandler.OnServerError(err.errorType, err.errorAction, err.message);
                Close();
                return;
            }

            AcSingleton<AcPlayerInfo>.Instance.p_IsChatRestricted = res.isChatRestricted;

            battleSeatKey = res.ingameServerInfo.battleSeatKey;

            // The callback runs only after _Connect sees the socket open; a connect timeout skips
            // it entirely.
            Connect(res.ingameServerInfo.address, () =>
            {
                var matchingParam = new MatchingParam(userNum, rankPoint, PlayMode.NORMAL, difficulty, res.ingameServerInfo.battleSeatKey, ApiConstants.GetMatchingLocationCode(), false, AcSingleton<AcPlayerInfo>.Instance.IsAssigningLeague);
                Send<object>(Req("EnterMatching", "matchingParam", matchingParam), (reg, result) =>
                {
                    // A null result means failure: Send and WaitingResponse pass null when the
                    // socket is not open or the request did not finish.
                    if (result == null)
                    {
                        HandleError(reg, "EnterNormalMatching");
                        return;
                    }

                    HandleEnter(PlayMode.NORMAL);
                });
            });
        });
    }

    /// <summary>
    /// Same flow as EnterNormalMatching with the rank API call and mode; difficulty is always sent
    /// as 0.
    /// </summary>
    public void EnterRankMatching(long userNum, int rankPoint, BattleOptionParam battleOption)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);

        RequestDelegate.request<IngameApi.IngameRequestResult>(IngameApi.RequestMatchingRank(battleOption), (err, res) =>
        {
            // 실패 했던 케이스
            if (err != null)
            {
                AcLogger.Debug("[EnterRankMatching] failed");
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
                ApiErrorHandler.OnServerError(err.errorType, err.errorAction, err.message);
                Close();
                return;
            }

            AcSingleton<AcPlayerInfo>.Instance.p_IsChatRestricted = res.isChatRestricted;

            battleSeatKey = res.ingameServerInfo.battleSeatKey;

            Connect(res.ingameServerInfo.address, () =>
            {
                var matchingParam = new MatchingParam(userNum, rankPoint, PlayMode.RANK, 0, res.ingameServerInfo.battleSeatKey, ApiConstants.GetMatchingLocationCode(), false, AcSingleton<AcPlayerInfo>.Instance.IsAssigningLeague);
                Send<object>(Req("EnterMatching", "matchingParam", matchingParam), (reg, result) =>
                {
                    if (result == null)
                    {
                        HandleError(reg, "EnterMatching");
                        return;
                    }

                    HandleEnter(PlayMode.RANK);
                });
            });
        });

    }

    /// <summary>
    /// Builds the tournament entry from the tournament manager's selected mode, league border and
    /// current stage, then follows the same connect-and-EnterMatching flow.
    /// </summary>
    public void EnterTournamentMatching(long userNum, int rankPoint, BattleOptionParam battleOption)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);

        RequestDelegate.request<IngameApi.IngameRequestResult>(TournamentApi.enterTournament(new TournamentEnter()
        {
            tournamentType = (int)AcSingleton<AcTournamentManager>.Instance.p_selectedMode,
            leagueBorder = AcSingleton<AcTournamentManager>.Instance.p_selectedLeagueBorder,
            stage = AcSingleton<AcTournamentManager>.Instance.p_summary.stage,
            BattleOptionParam = battleOption
        }), (err, res) =>
        {
            // 실패 했던 케이스
            if (err != null)
            {
                AcLogger.LogError("MatchingSocket.EnterTournamentMatching failed");

                AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
                ApiErrorHandler.OnServerError(err.errorType, err.errorAction, err.message);
                Close();
                return;
            }

            AcSingleton<AcPlayerInfo>.Instance.p_IsChatRestricted = res.isChatRestricted;

            battleSeatKey = res.ingameServerInfo.battleSeatKey;

            Connect(res.ingameServerInfo.address, () =>
            {
                var matchingParam = new MatchingParam(userNum, rankPoint, PlayMode.TOURNURMENT, 0, res.ingameServerInfo.battleSeatKey, ApiConstants.GetMatchingLocationCode(), false, AcSingleton<AcPlayerInfo>.Instance.IsAssigningLeague);
                Send<object>(Req("EnterMatching", "matchingParam", matchingParam), (reg, result) =>
                {
                    if (result == null)
                    {
                        HandleError(reg, "EnterTournamentMatching");
                        return;
                    }

                    HandleEnter(PlayMode.TOURNURMENT);
                });
            });
        });
    }

    // 팀 경쟁전 같이 대기실을 만들어서 하는 모드는 이 함수를 호출함.
    public void CreateTeamMatchingPrepareRoom(long userNum, string nickname, int rankPoint, BattleOptionParam battleOption, int difficulty)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);

        RequestDelegate.request<IngameApi.IngameRequestResult>(IngameApi.RequestMatchingTeam(battleOption), (err, res) =>
        {
            // 실패 했던 케이스
            if (err != null)
            {
                AcLogger.Debug("[EnterNormalMatching] failed");
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
                ApiErrorHandler.OnServerError(err.errorType, err.errorAction, err.message);
                Close();
                return;
            }

            AcSingleton<AcPlayerInfo>.Instance.p_IsChatRestricted = res.isChatRestricted;

            battleSeatKey = res.ingameServerInfo.battleSeatKey;

            Connect(res.ingameServerInfo.address, () =>
            {
                // Differs from the join path only in passing true where
                // JoinTeamMatchingPrepareRoom passes false.
                var matchingParam = new MatchingParam(userNum, rankPoint, PlayMode.TEAM, difficulty, res.ingameServerInfo.battleSeatKey, ApiConstants.GetMatchingLocationCode(), true, AcSingleton<AcPlayerInfo>.Instance.IsAssigningLeague);
                string roomKey = res.ingameServerInfo.roomKey;

                Send<object>(Req("PrepareMatching", "matchingParam", matchingParam, "roomKey", roomKey, "nickname", nickname),
                    (reg, result) =>
                    {
                        if (result == null)
                        {
                            HandleError(reg, "EnterNormalMatching");
                            return;
                        }
                        AcLogger.Debug("[PrepareMatching] Success");

                        HandleEnterRoom();
                    });
            });
        });
    }

    // 대기실 안에서 유저네임으로 초대받아서 들어감
    public void JoinTeamMatchingPrepareRoom(long userNum, string nickname, int rankPoint, BattleOptionParam battleOption, int difficulty, string roomKey)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);

        RequestDelegate.request<IngameApi.IngameRequestResult>(IngameApi.RequestJoinMatchingTeam(battleOption, roomKey), (err, res) =>
        {
            // 실패 했던 케이스
            if (err != null)
            {
                AcLogger.Debug("[EnterNormalMatching] failed");
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
                ApiErrorHandler.OnServerError(err.errorType, err.errorAction, err.message);
                Close();
                return;
            }

            AcSingleton<AcPlayerInfo>.Instance.p_IsChatRestricted = res.isChatRestricted;

            battleSeatKey = res.ingameServerInfo.battleSeatKey;

            Connect(res.ingameServerInfo.address, () =>
            {
                var matchingParam = new MatchingParam(userNum, rankPoint, PlayMode.TEAM, difficulty, res.ingameServerInfo.battleSeatKey, 
                    ApiConstants.GetMatchingLocationCode(), false, AcSingleton<AcPlayerInfo>.Instance.IsAssigningLeague);
                string joinRoomKey = res.ingameServerInfo.roomKey;

                Send<object>(Req("PrepareMatching", "matchingParam", matchingParam, "roomKey", joinRoomKey, "nickname", nickname),
                    (reg, result) =>
                    {
                        if (result == null)
                        {
                            HandleError(reg, "EnterNormalMatching");
                            return;
                        }
                        AcLogger.Debug("[PrepareMatching] Success");

                        HandleEnterRoom();
                    });
            });
        });
    }

    // 팀기반 모드 스타트 버튼.
    public void StartTeamMatching(string roomKey)
    {
        // Set before the send, so the flag stays true even if the request fails.
        p_startTeamMatching = true;
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);

        Send<object>(Req("StartMatching", "roomKey", roomKey), (reg, result) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
            if (result == null)
            {
                HandleError(reg, "StartMatching");
                return;
            }

            AcLogger.Debug("[StartMatching] Success");
        });
    }

    /// <summary>
    /// Only acts while status is Matching; it moves to WaitingExit first so that a MatchingComplete
    /// arriving meanwhile can be told apart from a plain exit.
    /// </summary>
    public void ExitMatching(Action callback)
    {
        AcLogger.Debug($"[MatchingSocket.ExitMatching]");
        if (matchingStatus != MatchingStatus.Matching)
        {
            AcLogger.LogWarning("[MatchingSocket.ExitMatching] MatchingStatus is 'Matching'");
            return;
        }
        // DelayExit checks for this exact status, so a later change to Matched or Exited stops the
        // delayed close.
        matchingStatus = MatchingStatus.WaitingExit;

        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);
        
        Send<object>(Req("ExitMatching"),
            (req, result) =>
            {
                if (result == null)
                {
                    AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
                    HandleError(req, "ExitMatching");
                    return;
                }

                /* 
                 * 1초 후에 확인하고, 10초 후에 강제 종료함.
                 * : 타이밍에 따라서, 이상한 팝업이 생성되고, 이상한 UI 상태가 될 수 있음.
                 * : 10초 후에 강제 종료하는 것은, Socket 연결이 끊겼을때, MatchedRoom으로 가지 못하고 끊기는 버그 있음.
                 */
                StartCoroutine(DelayExit(callback));
                // The 10 second run only acts if the 1 second run did not; the first run sets
                // Exited, which makes this one return early.
                StartCoroutine(DelayExit(callback, 10f));
            });
    }

    /// <summary>
    /// Finishes an exit only if the game has not started and status is still WaitingExit; e.g. a
    /// MatchingComplete 0.5 s after the reply sets Matched, and both delayed runs then stop.
    /// </summary>
    private IEnumerator DelayExit(Action callback, float time = 1f)
    {
        yield return new WaitForSeconds(time);

        if (AcSingleton<AcGameManager>.Instance.p_modeStatus == AcE_GAME_MODE.PLAYING)
        {
            yield break;
        }

        if (matchingStatus != MatchingStatus.WaitingExit)
        {
            AcLogger.Debug("ExitMatching - Blocked by {}",matchingStatus);
            yield break;
        }

        AcLogger.Debug("ExitMatching - After 1 Sec");
        // Exited makes OnNotification ignore any later MatchingComplete.
        matchingStatus = MatchingStatus.Exited;
        // Close destroys this GameObject, which also stops this component's other coroutines, yet
        // the lobby check and callback below still run.
        Close();

        CheckServerExitStatus(callback);
    }

    /// <summary>
    /// The callback runs only after the lobby API's running-battle check completes, and is skipped
    /// when null.
    /// </summary>
    private void CheckServerExitStatus(Action callback)
    {
        LobbyApi.RequestCheckRunningBattle(() =>
        {
            if (callback is null) return;
            callback();
        });
    }

    /// <summary>
    /// Used after a PrepareMatching success; setting Matching here is what lets ExitMatching work
    /// from a team room.
    /// </summary>
    public void HandleEnterRoom()
    {
        matchingStatus = MatchingStatus.Matching;

        if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(false))
        {
            AcLogger.LogError($"[Lobby_WaitRoom] already waiting status in lobby");
        }

        AcSingleton<AcSoundManager>.Instance.StopBgm();
        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.WAITROOM_READY);
        AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);

        AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.SetWaiting(true);
        AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.SetPlayMode(PlayMode.TEAM);
    }

    /// <summary>
    /// Puts the lobby UI into queue-waiting for the given mode and hides loading; it is also
    /// reached from the MatchingStart notification for team play.
    /// </summary>
    public void HandleEnter(PlayMode playMode)
    {
        if (playMode == PlayMode.TEAM)
        {
            p_startTeamMatching = true;
        }

        matchingStatus = MatchingStatus.Matching;

        if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(false))
        {
            AcLogger.LogError($"[Lobby_WaitRoom] already waiting status in lobby");
        }

        AcLogger.DebugHighlight("[MatchingSocket.HandleEnter] PLAY MODE  = {0}", playMode.ToString());
        
        AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.Show();
        AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.OnStartWaiting(playMode);

        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Lobby, AcE_UI_PART.None);
        AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
    }

    /// <summary>
    /// Maps the server error code of a failed request to a message box, logs the error name, and
    /// always ends the session with Close.
    /// </summary>
    public void HandleError(MatchingRequest req, string command)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
        switch ((MatchingError)req.getCode())
        {
            case MatchingError.InvalidRoomKey:
            case MatchingError.CannotFindRoom:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("방을 찾을 수 없습니다.", AcE_MESSAGE_BOX_TYPE.OK);
                break;
            case MatchingError.NoMoreJoinRoom:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("대기방이 가득 찼습니다", AcE_MESSAGE_BOX_TYPE.OK);
                break;
            case MatchingError.CannotJoinBanUser:
                // Clears the stored secret room key so the room the player was banned from is not
                // reused.
                AcSingleton<AcNetworkManager>.Instance.secretRoomKey = string.Empty;
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("강퇴당한 방입니다.", AcE_MESSAGE_BOX_TYPE.OK);
                break;
            case MatchingError.InvalidCommand:
            case MatchingError.NotMatchingUser:
            case MatchingError.ParameterEmpty:
            case MatchingError.CannotFindUser:
            case MatchingError.InvalidMatchingMode:
            case MatchingError.EmptyMatchingToken:
            case MatchingError.AlreadyJoinedMatching:
            case MatchingError.Unknown:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("서버에 접속할 수 없습니다", AcE_MESSAGE_BOX_TYPE.OK);
                break;
            default:
                // Code -1 shows the request exception, or a generic network error text if there is
                // none; other unmapped codes show the exception or the numeric code.
                if (req.getCode() == -1)
                {
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(
                        LocalizationDB.Dynamic("서버에 접속할 수 없습니다"),
                        req.Exception != null ? req.Exception.ToString() : LocalizationDB.Dynamic("네트워크 오류") + ".",
                        AcE_MESSAGE_BOX_TYPE.ERROR_OK);
                }
                else
                {
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(
                       LocalizationDB.Dynamic("서버에 접속할 수 없습니다"),
                       req.Exception != null ? req.Exception.ToString() : req.getCode().ToString(),
                       AcE_MESSAGE_BOX_TYPE.ERROR_OK);
                }

                break;
        }

        AcSingleton<EventLogger>.Instance.LogMatchingSocketError(((MatchingError)req.getCode()).ToString());
        Close();
    }

    /// <summary>
    /// Lifecycle of the socket: _Connect sets Connecting, OnOpen sets Connected, ReleaseWebSocket
    /// sets Closed; Unconnected is only the initial value.
    /// </summary>
    public enum MatchingSocketState
    {
        Unconnected,
        Connecting,
        Connected,
        Closing,
        Closed
    }

    #region WebSocketInternal

    /// <summary>
    /// Dispatches server notifications by method name; unknown names are ignored.
    /// </summary>
    private void OnNotification(WebSocketMessage msg)
    {
        string method = msg.method;

        switch (method)
        {
            case "MatchingComplete":
                AcSingleton<AcUIManager>.Instance.p_messageBox.Close();

                // ExitMatching을 한 시점에 'MatchingComplete'를 받았으면, 이 과정을 무시한다. (100% 확신은 없지만, 예전 ExitMatching 플로우도 이런 분기가 있다.)
                if (matchingStatus == MatchingStatus.Exited)
                {
                    return;
                }

                // If the player asked to exit but a match completed first, the exit is dropped:
                // loading is hidden and the match proceeds.
                if (matchingStatus == MatchingStatus.WaitingExit)
                {
                    AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
                }

                matchingStatus = MatchingStatus.Matched;
                JoinMatchedRoom(ParseNotificationParam<MatchingResult>(msg));
                break;
            case "MatchingWaiting":
                // Ignored when the player is on the team-room screen and that screen is marked as
                // exiting, so a late update does not reopen a room being left.
                if (AcSingleton<AcUIManager>.Instance.p_curUIScene == AcE_UI_SCENE.L_GameReady &&
                    AcSingleton<AcUIManager>.Instance.p_curUIPart == AcE_UI_PART.L_GameReady_TeamRoom &&
                    AcSingleton<AcUIManager>.Instance.p_gameReadyUI.p_partTeamRoom.p_isExit)
                {
                    AcLogger.LogError("[MatchingSocket] MatchingWaiting exit");
                    return;
                }

                PrepareMatchingResult result = ParseNotificationParam<PrepareMatchingResult>(msg);
                // Stores the room key and member list for the team-room screen before switching to
                // it and refreshing it.
                AcSingleton<AcNetworkManager>.Instance.secretRoomKey = result.roomKey;
                AcSingleton<AcNetworkManager>.Instance.p_teamRoomUserList = result.matchingUserList;
                AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_GameReady, AcE_UI_PART.L_GameReady_TeamRoom);
                AcSingleton<AcUIManager>.Instance.p_gameReadyUI.p_partTeamRoom.UpdateData();
                break;
            case "MatchingStart":
                AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.SetWaiting(false);
                HandleEnter(PlayMode.TEAM);
                break;
            case "MatchingBreak":
                var result2 = ParseNotificationParam<MatchingBreakResult>(msg);
                // The popup is shown only to the other members, not to the player named in the
                // notification.
                if(!AcSingleton<AcPlayerInfo>.Instance.p_user.nickname.Equals(result2.nickname) )
                {
                    if (result2.matchingStart)
                    {
                        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.StringFormat("SB_FM_025", result2.nickname), AcE_MESSAGE_BOX_TYPE.OK);
                    }
                    else
                    {
                        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("SB_FM_023", AcE_MESSAGE_BOX_TYPE.OK);
                    }
                }

                if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(false))
                {
                    AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.CancelMatch();
                }
                break;
            case "Chat":
                ChatModel result3 = ParseNotificationParam<ChatModel>(msg);
                CreateChat(result3.userNick, result3.message);
                break;
            case "userBaned":
                AcSingleton<AcPlayerInfo>.Instance.p_Invited = false;
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("방장이 강퇴했거나 방장이 방에서 나갔습니다."), LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK);

                if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(false))
                {
                    AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.CancelMatch();
                }
                break;
            // Accepted but deliberately ignored.
            case "NoBattleHost":
                break;
            case "TournamentParticipantCount":
                var p = ParseNotificationParam<TournamentApi.TournamentParticipantInfo>(msg);
                AcSingleton<AcUIManager>.Instance.p_lobbyUI.p_tournamentInfo.UpdateTournamentInfo(p.count, p.reward);
                break;
            case "TournamentDefaultWin":
                ShowForceWinTournamentPopup();
                // exit waiting status (계속 기다리지 않도록 / 로비로 이동)
                if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(false))
                {
                    AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.CancelMatch();
                }
                AcSingleton<AcUIManager>.Instance.p_lobbyUI.UpdateTournament();

                break;
            case "TournamentCandidateMatchingFailed":
                FailedEnterGameForWaitingUser();
                // exit waiting status (계속 기다리지 않도록 / 로비로 이동)
                if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(false))
                {
                    AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.CancelMatch();
                }
                AcSingleton<AcUIManager>.Instance.p_lobbyUI.UpdateTournament();
                break;
        }
    }

    /// <summary>
    /// Hands the match to a separate in-game socket with the seat key saved during entry, then
    /// closes this matching session.
    /// </summary>
    public void JoinMatchedRoom(MatchingResult result)
    {
        AcSingleton<AcNetworkManager>.Instance.CreateSocket("Ingame_Socket_Matched")
            .JoinMatchedRoom(false, AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, result.roomKey, result.host, battleSeatKey);

        Close();
    }



    #endregion

    #region SocketHandle

    /// <summary>
    /// Reconnecting from Connected releases the old socket without destroying this component; the
    /// coroutine starts only while the component is active and enabled, otherwise nothing happens.
    /// </summary>
    protected void Connect(string url, System.Action onConnect = null)
    {
        if (state == MatchingSocketState.Connected)
        {
            ReleaseWebSocket(true);
        }

        if(isActiveAndEnabled) 
            StartCoroutine(_Connect(url, onConnect));
    }

    /// <summary>
    /// Compared against summed Time.deltaTime, so time passes only on frames that run.
    /// </summary>
    private float connectionTimeOut = 5f; // seconds

    private IEnumerator _Connect(string url, System.Action onConnect)
    {
        state = MatchingSocketState.Connecting;

        ws = new WebSocket();
        ws.OnOpen += OnOpen;
        ws.OnMessage += OnMessage;
        ws.OnBinary += OnBinary;
        ws.OnError += OnError;
        ws.OnClose += OnClose;
        ws.Open(url);

        // Gives Open one frame before the state is first checked.
        yield return null;

        float connectingTime = 0.0f;
        bool isTimedOut = false;

        // OnOpen ends this loop by setting Connected; anything else leaving Connecting ends it too
        // without counting as a timeout.
        while (state == MatchingSocketState.Connecting)
        {
            yield return null;

            connectingTime += Time.deltaTime;

            if (connectingTime > connectionTimeOut)
            {
                isTimedOut = true;
                break;
            }
        }

        if (isTimedOut)
        {
            Close();
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("서버에 접속할 수 없습니다", AcE_MESSAGE_BOX_TYPE.OK);
            yield break;
        }

        // Restores the singleton reference that ReleaseWebSocket cleared during a reconnect.
        Instance = this;
        // Pinging is tied to having an onConnect callback, so a bare Connect call never starts the
        // timeout check.
        if (onConnect != null) {
            onConnect();
            StartCoroutine(Ping());
        }
    }

    private void OnOpen(WebSocket sender) // 'sender' is the WebSocket object that invoke this event
    {
        state = MatchingSocketState.Connected;
        SingletonMonoBehaviour<ArchPingChecker>.Instance.PingTest(sender.pingHost, PING_INTERVAL);
    }

    /// <summary>
    /// Keeps the raw text on the message so ParseNotificationParam can deserialize it again into a
    /// typed parameter.
    /// </summary>
    private void OnMessage(WebSocket sender, string message) // 'sender' is the WebSocket object that invoke this event
    {
        var serverMsg = Newtonsoft.Json.JsonConvert.DeserializeObject<WebSocketMessage>(message);
        serverMsg.json = message;

        if (serverMsg.IsNotification)
            OnNotification(serverMsg);
        else
            OnResponse(serverMsg);
    }

    /// <summary>
    /// Binary frames are gzip-compressed JSON: decompressed in 8192-byte chunks, decoded as UTF-8,
    /// and then handled like a text frame.
    /// </summary>
    private void OnBinary(WebSocket sender, byte[] binary) // 'sender' is the WebSocket object that invoke this event
    {
        // 바이너리 데이터로 왔을시 파싱 처리
        try
        {
            using (var outStream = new System.IO.MemoryStream())
            {
                using (var inStream = new System.IO.MemoryStream(binary))
                using (var bigStream = new GZipInputStream(inStream))
                {
                    byte[] tempBuffer = new byte[8192];

                    int readCount;
                    while ((readCount = bigStream.Read(tempBuffer, 0, tempBuffer.Length)) > 0)
                        outStream.Write(tempBuffer, 0, readCount);
                }
                // GetBuffer can be longer than the data, so the decode is bounded by Length.
                OnMessage (sender, Encoding.UTF8.GetString(outStream.GetBuffer(), 0, (int)outStream.Length));
            }
        }
        catch (Exception e)
        {
            // Failed decompression or handling is only logged; any request waiting on that message
            // stays pending.
            AcLogger.Debug(e.ToString());
        }
    }

    /// <summary>
    /// Reached only while handlers are still attached; ReleaseWebSocket detaches them before its
    /// own Close, so a client-side close does not show this popup.
    /// </summary>
    private void OnClose(WebSocket sender, bool wasClean, WebSocketStatusCodes code, string reason) // 'sender' is the WebSocket object that invoke this event
    {
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("서버와 접속이 끊겨 게임을 재시작합니다.", "알림", AcE_MESSAGE_BOX_TYPE.ERROR_OK, delegate (AcE_MESSAGE_BOX_CONFIRM_TYPE type)
        {
            AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
        });
    }

    private void OnError(WebSocket sender, Exception exception) // 'sender' is the WebSocket object that invoke this event
    {
        // Kept as the last socket error.
        lastException = exception;
        if (exception != null)
        {
            AcLogger.LogException(exception);
        }

        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("서버와 접속이 끊겨 게임을 재시작합니다.", "알림", AcE_MESSAGE_BOX_TYPE.ERROR_OK, delegate (AcE_MESSAGE_BOX_CONFIRM_TYPE type)
        {
            AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
        });
    }

    private MatchingSocketState state = MatchingSocketState.Unconnected;

    private Exception lastException = null;

    #endregion

    #region In-GameProtocol

    /// <summary>
    /// Ids come from a static counter shared by all instances and pre-incremented, so the first id
    /// is 1; OnResponse matches replies by this id. Call sites pass parameters as name-value pairs.
    /// </summary>
    protected WebSocketRequest Req(string method, params object[] _params)
    {
        return new WebSocketRequest(method, ++lastRequestId, 0, _params);
    }

    private static long lastRequestId = 0;

    /// <summary>
    /// When the socket is not open, the callback runs at once with a null result, which callers
    /// treat as failure; otherwise the request is timed, tracked and sent.
    /// </summary>
    protected void Send<T>(WebSocketRequest websocketRequest, Response<T> response) where T : class
    {
        var request = new MatchingRequest(websocketRequest, typeof(T));

        if (ws == null ||
            ws.State != WebSocketStates.Open)
        {
            response(request);
            return;
        }

        // Ping uses this timestamp to measure how long the oldest request has been waiting.
        request.RequestTime = DateTime.UtcNow;

        requests.Add(request);

        string json = Newtonsoft.Json.JsonConvert.SerializeObject(websocketRequest);
        ws.Send(json);
        AcLogger.Debug("<color=#86E57F>[Client]</color>" + json);

        // 응답 체크
        StartCoroutine(WaitingResponse(request, response));
    }

    /// <summary>
    /// Runs the request as a coroutine; if it did not finish, the callback gets no result.
    /// </summary>
    private IEnumerator WaitingResponse<T>(MatchingRequest matchingRequest, Response<T> response) where T : class
    {
        yield return StartCoroutine(matchingRequest);

        if (!matchingRequest.State.IsDone())
        {
            response(matchingRequest);
            yield break;
        }

        T result = matchingRequest.Result<T>();
        // A reply with no payload would give null, which callers read as failure, so for object it
        // is replaced by an empty object; e.g. a Ping or chat reply with no data still counts as
        // success.
        if (result is null && typeof(T)==typeof(object))
            result = new object() as T; // 'result'가 'null'이 아니면, 무조건 통신이 성공한 상태임.

        response(matchingRequest, result);
    }

    /// <summary>
    /// Removes the matching request so Ping no longer sees it as pending; replies with no matching
    /// id are dropped.
    /// </summary>
    private void OnResponse(WebSocketMessage res)
    {
        var match = requests.Find((r) => { return r.RequestId == res.id; });
        if (match != null)
        {
            requests.Remove(match);
            match.Response = res;
        }
    }

    /// <summary>
    /// Returns null when the JSON fails to parse or holds no wrapper; the exception is only logged.
    /// </summary>
    protected T ParseNotificationParam<T>(WebSocketMessage webSocketMsg) where T : class
    {
        WebSocketParam<T> msgParam = null;
        try
        {
            msgParam = Newtonsoft.Json.JsonConvert.DeserializeObject<WebSocketParam<T>>(webSocketMsg.json);
        }
        catch (Exception ex)
        {
            AcLogger.LogException(ex);
            return default(T);
        }

        if (msgParam != null)
            return msgParam.param;

        return default(T);
    }

        /// <summary>
        /// Marks every pending request with the given exception and starts a new empty list, so
        /// Ping no longer finds anything to time out.
        /// </summary>
        private void CancelRequests(Exception ex)
    {
        requests.ForEach((req) => { req.Exception = ex; });
        requests = new List<MatchingRequest>();
    }

    #endregion

    /// <summary>
    /// Also clears the chat history and destroys the whole GameObject, which ends every coroutine
    /// this component runs.
    /// </summary>
    public void Close() // This doesn't need to be called if the server terminates the connection
    {
        _chatQueue.Clear();
        ReleaseWebSocket(true);
        Destroy(gameObject);
    }

    /// <summary>
    /// Clears the singleton first; handlers are detached before the optional close so that late
    /// events from the old socket are not handled.
    /// </summary>
    private void ReleaseWebSocket(bool close)
    {
        Instance = null;

        if (ws != null)
        {
            CancelRequests(new System.Exception("WebSocket is closed"));

            ws.OnMessage -= OnMessage;
            ws.OnBinary -= OnBinary;
            ws.OnOpen -= OnOpen;
            ws.OnClose -= OnClose;
            ws.OnError -= OnError;
            if (close)
            {
                ws.Close();
            }
            ws = null;
        }
        state = MatchingSocketState.Closed;
    }

    #region Chatting

    /// <summary>
    /// Empty text is dropped; the swear-word filter is applied only when its manager exists. The
    /// reply is ignored.
    /// </summary>
    public void SendChatMessage(string message)
    {
        if (string.IsNullOrEmpty(message)) return;

        AcLogger.Debug("[SendChatMessage]" + message);

        if (SingletonMonoBehaviour<SwearWordManager>.Instance != null)
        {
            message = SingletonMonoBehaviour<SwearWordManager>.Instance.CheckAndReplaceChat(message);
        }

        Send<object>(Req("chat", "message", message, "chatType", 0, "chatSubType", 0), (reg, res) => { });
    }

    #endregion

    #region UserMangement

    /// <summary>
    /// The callback runs only when the ban request succeeds.
    /// </summary>
    public void UserBan(string nickname, Callback callback)
    {
        Send<object>(Req("userBan", "banUserNick", nickname), (reg, res) =>
        {
            if (res == null) return;
            if(callback != null) callback();
        });
    }

    #endregion

    #region Tournament
    private void ShowForceWinTournamentPopup()
    {
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("TOURNAMENT_SP_11", AcE_MESSAGE_BOX_TYPE.OK);
	}

    /// <summary>
    /// Shows the tournament message with the localized final-round name filled into its format.
    /// </summary>
    private void FailedEnterGameForWaitingUser()
    {
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.StringFormat("TOURNAMENT_SP_12", LocalizationDB.Dynamic("TOURNAMENT_FINAL")), AcE_MESSAGE_BOX_TYPE.OK);
    }
	#endregion

    private Queue<string> _chatQueue = new Queue<string>();
    /// <summary>
    /// Stores the line as "nick : msg"; e.g. at 100 stored lines the oldest is dropped first, so at
    /// most 100 are kept. Only the team-room or lobby chat view is refreshed, depending on which is
    /// showing.
    /// </summary>
    public void CreateChat(string nick, string msg)
    {
        if (_chatQueue.Count >= _CHAT_QUEUE_MAX_COUNT)
        {
            _chatQueue.Dequeue();
        }

        _chatQueue.Enqueue(string.Format("{0} : {1}", nick, msg));

        if (AcSingleton<AcUIManager>.Instance.p_curUIScene == AcE_UI_SCENE.L_GameReady &&
            AcSingleton<AcUIManager>.Instance.p_curUIPart == AcE_UI_PART.L_GameReady_TeamRoom)
        {
            AcSingleton<AcUIManager>.Instance.p_gameReadyUI.p_partTeamRoom.p_chat.UpdateChat(_chatQueue);
        }
        else if (AcSingleton<AcUIManager>.Instance.p_curUIScene == AcE_UI_SCENE.L_Lobby)
        {
            AcSingleton<AcUIManager>.Instance.p_lobbyUI.p_teamChat.p_chat.UpdateChat(_chatQueue);
        }
    }

    /// <summary>
    /// Requests sent and not yet answered, in send order; Send adds to it, while OnResponse and
    /// CancelRequests remove entries.
    /// </summary>
    List<MatchingRequest> requests = new List<MatchingRequest>();

    public bool p_startTeamMatching { get; set; } = false;

    /// <summary>
    /// The result defaults to null, so calling it with only the request reports a failure.
    /// </summary>
    protected delegate void Response<T>(MatchingRequest req, T result = null) where T : class;
}
