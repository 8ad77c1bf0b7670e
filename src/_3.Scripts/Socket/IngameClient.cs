/*
 * Each battle call becomes a JSON request with a rising id on one WebSocket. A coroutine per
 * request waits for it and passes the typed result, or null on failure, to its callback. OnMessage
 * splits incoming text: answers are matched to pending requests by id, and pushes are queued with
 * an arrival number from the same counter. Connect replaces any earlier socket, and the event
 * handlers compare the sender so an old socket's events are ignored. A drop during a playing
 * in-game scene starts Reconnect, which reopens the socket and rejoins the room.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BlackSurvival.Model;
using BlackSurvival.Model.Spectator;
using Neptune.WebSocket;
using Newtonsoft.Json;
using UnityEngine;

// The battle socket that Ingame_Socket drives: one request a battle action (method and named parameters), each answer
// handed to its callback, the server's pushes kept for Socket_Notification.
public class IngameClient : MonoBehaviour
{
    /// <summary>
    /// Every callback gets its request. result stays null when the request failed or was never
    /// sent, so callbacks must check it.
    /// </summary>
    public delegate void Response<T>(IngameRequest req, T result = null) where T : class;

    /// <summary>
    /// WaitConnected gives up after this many seconds. Reconnect also spaces its attempts by at
    /// least this, since max(3, 5) is 5.
    /// </summary>
    private const float CONNECT_TIMEOUT = 5f;
    // A socket lost in a running match is tried again every few seconds, for as long as the reconnect UI counts.
    private const float RECONNECT_INTERVAL = 3f;
    /// <summary>
    /// Length of the whole reconnect window in seconds; the same number is passed to
    /// ShowReconnectUI.
    /// </summary>
    public const int RECONNECT_SECONDS = 60;
    /// <summary>
    /// Method names for which GetExecuteType answers "Que"; every other name answers "Now". Names
    /// are compared exactly.
    /// </summary>
    private static readonly HashSet<string> QUEUED_NOTIFICATIONS = new HashSet<string> { "Fight", "AlarmEncounterEnemy", "EnemyDetection", "EnemyMoved", "TrapBomb", "Dead", "Win" };
    /// <summary>
    /// Static, so ids keep rising across every client and every reconnect; the pre-increment makes
    /// the first id 1.
    /// </summary>
    private static long _lastRequestId;

    // What came from the server is handled in the order it came: a push waits for the answers that came before it.
    private readonly Queue<(long arrival, WebSocketMessage message)> _notifications = new Queue<(long, WebSocketMessage)>();
    /// <summary>
    /// Requests sent and not yet finished. OnMessage finds answers here by id, and OnClosed fails
    /// and empties the list.
    /// </summary>
    private readonly List<IngameRequest> _requests = new List<IngameRequest>();
    /// <summary>
    /// Answers already received whose WaitResponse has not yet resumed, with their arrival numbers;
    /// pushes that arrived later are held behind them.
    /// </summary>
    private readonly Dictionary<IngameRequest, long> _answered = new Dictionary<IngameRequest, long>();
    /// <summary>
    /// One counter serves answers and pushes, so arrival numbers give their true order: with answer
    /// 4 then push 5, the push waits until answer 4 is untracked.
    /// </summary>
    private long _arrivals;
    /// <summary>
    /// The current socket, or null after Close; handlers compare their sender to it.
    /// </summary>
    private WebSocket _socket;
    /// <summary>
    /// Kept so Reconnect can reopen the same address.
    /// </summary>
    private string _address;
    /// <summary>
    /// Milliseconds taken by the last finished request, failed ones included.
    /// </summary>
    private float _latency;

    /// <summary>
    /// Only the current socket's open event sets Connected, and OnClosed sets it back to Closed.
    /// </summary>
    public IngameClientStates State { get; private set; } = IngameClientStates.Closed;
    /// <summary>
    /// True while Reconnect runs. Clearing it from outside ends the reconnect loop early, and while
    /// it is true Dropped starts no second loop.
    /// </summary>
    public bool IsReconnecting { get; set; }

    /// <summary>
    /// Closing first fails the previous socket's pending requests with a "closed" exception and
    /// detaches that socket, since its events no longer match _socket. onConnect runs only if this
    /// socket opens within the timeout; on failure or timeout it is never called.
    /// </summary>
    public void Connect(string address, Action onConnect)
    {
        Close();
        _address = address;
        _socket = new WebSocket();
        _socket.OnOpen += sender =>
        {
            if (sender == _socket)
                State = IngameClientStates.Connected;
        };
        _socket.OnMessage += OnMessage;
        // An error and a close are handled alike: pending requests fail with the exception, then
        // Dropped decides whether to reconnect.
        _socket.OnError += (sender, exception) =>
        {
            if (sender == _socket)
            {
                OnClosed(exception);
                Dropped();
            }
        };
        _socket.OnClose += (sender, wasClean, code, reason) =>
        {
            if (sender == _socket)
            {
                OnClosed(new Exception(reason));
                Dropped();
            }
        };
        _socket.Open(address);
        // Open does not block; the coroutine watches for the open event.
        StartCoroutine(WaitConnected(_socket, onConnect));
    }

    private IEnumerator WaitConnected(WebSocket socket, Action onConnect)
    {
        float waited = 0f;
        // Waiting stops when a newer Connect has replaced this socket, the open event has come,
        // the socket has left Connecting, or five seconds of scaled frame time have passed.
        while (socket == _socket && State != IngameClientStates.Connected && socket.State == WebSocketStates.Connecting && waited < CONNECT_TIMEOUT)
        {
            yield return null;
            waited += Time.deltaTime;
        }
        // A replaced or unopened socket ends here with no callback.
        if (socket == _socket && State == IngameClientStates.Connected && onConnect != null)
            onConnect();
    }

    private void OnMessage(WebSocket sender, string text)
    {
        var message = JsonConvert.DeserializeObject<WebSocketMessage>(text);
        message.json = text;
        if (message.IsNotification)
        {
            // A push takes the next arrival number and waits in the queue for
            // TryGetNextNotification.
            _notifications.Enqueue((++_arrivals, message));
            return;
        }
        // An answer whose id matches no pending request, such as one already failed by OnClosed,
        // is dropped.
        IngameRequest request = _requests.Find(x => x.RequestId == message.id);
        if (request != null)
        {
            request.Response = message;
            // Recording the arrival holds back every later push until WaitResponse removes this
            // entry.
            _answered[request] = ++_arrivals;
        }
    }

    /// <summary>
    /// Fails every pending request with the given exception and forgets them, so queued pushes are
    /// no longer held behind their answers.
    /// </summary>
    private void OnClosed(Exception exception)
    {
        State = IngameClientStates.Closed;
        _requests.ForEach(x => x.Exception = exception);
        _requests.Clear();
        _answered.Clear();
    }

    // The server went away in a running match (not closed by the game): the reconnect UI shows while the socket is
    // opened again and the room rejoined (Ingame_Socket.ReJoinRoom), whose ready ends the reconnecting.
    private void Dropped()
    {
        // No reconnect starts when one is already running, the game is not PLAYING, the in-game
        // scene is not loaded, or this object has no Ingame_Socket.
        if (IsReconnecting || AcSingleton<AcGameManager>.Instance.p_modeStatus != AcE_GAME_MODE.PLAYING
            || !AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.Ingame) || GetComponent<Ingame_Socket>() == null)
            return;
        StartCoroutine(Reconnect());
    }

    private IEnumerator Reconnect()
    {
        // Set first so that failed attempts below, which call Dropped again, start no second loop.
        IsReconnecting = true;
        if (IngameUIManager.inst != null)
            IngameUIManager.inst.ShowReconnectUI(RECONNECT_SECONDS);
        // Example: the first attempt comes at 3 s, and each attempt moves the next one to 5 s
        // later. Attempts therefore fall near 3, 8 and 13 s and so on, up to 60 s.
        float waited = 0f, next = RECONNECT_INTERVAL;
        while (IsReconnecting && waited < RECONNECT_SECONDS)
        {
            yield return null;
            waited += Time.deltaTime;
            // A socket that is still connecting also reads Closed, but by the next attempt its 5 s
            // wait has already run out.
            if (waited >= next && State == IngameClientStates.Closed)
            {
                next = waited + Mathf.Max(RECONNECT_INTERVAL, CONNECT_TIMEOUT);
                // Connect first closes the dead socket; once the new one opens, the room is
                // rejoined with the player's chat-restriction flag.
                Connect(_address, () => GetComponent<Ingame_Socket>().ReJoinRoom(false, AcSingleton<AcPlayerInfo>.Instance.p_IsChatRestricted));
            }
        }
        // Reached when the rejoin clears the flag or 60 s run out. In both cases the UI hides and
        // the flag clears, so a later drop can start a new loop.
        if (IngameUIManager.inst != null)
            IngameUIManager.inst.HideReconnectUI();
        IsReconnecting = false;
    }

    public void Close()
    {
        // A second Close does nothing.
        if (_socket == null)
            return;
        WebSocket socket = _socket;
        // Cleared before the socket closes, so its own close event no longer matches _socket and
        // starts no reconnect.
        _socket = null;
        OnClosed(new Exception("closed"));
        socket.Close();
    }

    private void OnDestroy()
    {
        // Destroying the object fails pending requests and closes the socket.
        Close();
    }

    public float getLatency()
    {
        // Returns 0 until the first request finishes.
        return _latency;
    }

    public bool TryGetNextNotification(out WebSocketMessage webSocketMsg)
    {
        webSocketMsg = null;
        // Example: push 5 is held while answer 4 sits in _answered and is released once
        // WaitResponse removes answer 4; later answers such as 6 never hold it.
        if (_notifications.Count == 0 || _answered.Values.Any(x => x < _notifications.Peek().arrival))
            return false;
        webSocketMsg = _notifications.Dequeue().message;
        return true;
    }

    public string GetExecuteType(string method)
    {
        return QUEUED_NOTIFICATIONS.Contains(method) ? "Que" : "Now";
    }

    public void Send(string method)
    {
        // A request with no parameters and no callback; its answer is matched and then discarded.
        Request<object>(method, null);
    }

    private void Request<T>(string method, Response<T> response, params object[] nameValues) where T : class
    {
        // nameValues alternate name and value; for example, JoinRoom sends "roomKey", key,
        // "battleSeatKey", seat.
        var request = new IngameRequest(new WebSocketRequest(method, ++_lastRequestId, 0, nameValues), typeof(T));
        // Without an open socket the callback runs at once with a null result, and nothing is
        // tracked or sent.
        if (_socket == null || State != IngameClientStates.Connected)
        {
            if (response != null)
                response(request);
            return;
        }
        // Tracked before sending so that the answer can be matched by id.
        _requests.Add(request);
        _socket.Send(JsonConvert.SerializeObject(request.Request));
        StartCoroutine(WaitResponse(request, response));
    }

    private IEnumerator WaitResponse<T>(IngameRequest request, Response<T> response) where T : class
    {
        yield return request;
        // Untracking releases the pushes held behind this answer before the callback runs.
        _requests.Remove(request);
        _answered.Remove(request);
        _latency = (float)request.Elasped.TotalMilliseconds;
        if (response == null)
            yield break;
        // A request that is not done, for example one failed by OnClosed, calls back with a null
        // result.
        if (!request.State.IsDone())
        {
            response(request);
            yield break;
        }
        // A successful Response<object> call gets a new object when the answer has no result, so a
        // null result there always means failure.
        response(request, request.Result<T>() ?? (typeof(T) == typeof(object) ? new object() as T : null));
    }

    #region Room
    /// <summary>
    /// Each wrapper sends a server method name with name/value pairs. These strings must stay as
    /// the server expects, because renaming one changes what gets called.
    /// </summary>
    public void CreateRoom(string battleSeatKey, PlayMode playMode, Response<RoomResult> response) { Request("createRoom", response, "battleSeatKey", battleSeatKey, "playMode", playMode); }
    public void CreateReadyRoom(string battleSeatKey, BroadcastReadyRoom readyRoom, Response<RoomResult> response) { Request("createReadyRoom", response, "battleSeatKey", battleSeatKey, "readyRoom", readyRoom); }
    public void JoinRoom(string roomKey, string battleSeatKey, Response<RoomResult> response) { Request("joinRoom", response, "roomKey", roomKey, "battleSeatKey", battleSeatKey); }
    public void JoinReadyRoom(string battleSeatKey, string roomKey, Response<RoomResult> response) { Request("joinReadyRoom", response, "battleSeatKey", battleSeatKey, "roomKey", roomKey); }
    public void JoinMatchedRoom(long userNum, string roomKey, string battleSeatKey, Response<MatchedRoomResult> response) { Request("joinMatchedRoom", response, "userNum", userNum, "roomKey", roomKey, "battleSeatKey", battleSeatKey); }
    public void ReJoinRoom(long userNum, Response<MyInfoData> response) { Request("reJoinRoom", response, "userNum", userNum); }
    public void ChangeTeam(TeamFormationInfo teamFormationInfo, Response<object> response) { Request("changeTeam", response, "teamFormationInfo", teamFormationInfo); }
    public void StartRoom(string roomKey, Response<object> response) { Request("startRoom", response, "roomKey", roomKey); }
    public void StartMatching(string roomKey, Response<object> response) { Request("startMatching", response, "roomKey", roomKey); }
    public void JoinAI(Response<object> response) { Request("joinAI", response); }
    public void UserBan(Response<object> response, string banUserNick) { Request("userBan", response, "banUserNick", banUserNick); }
    public void LeftRoom(Response<object> response, bool isWaitRoom) { Request("leftRoom", response, "isWaitRoom", isWaitRoom); }
    public void GameExit(Response<object> response) { Request("gameExit", response); }
    /// <summary>
    /// Sends eight name/value pairs in this order, followed by the callback.
    /// </summary>
    public void ChangeEnterCharacter(int characterClass, int skinType, int grade, int potentialSkillId, bool isActiveLive2d, int perkMain, int perkFirst, int perkSecond, Response<object> response) { Request("changeEnterCharacter", response, "characterClass", characterClass, "skinType", skinType, "grade", grade, "potentialSkillId", potentialSkillId, "isActiveLive2d", isActiveLive2d, "perkMain", perkMain, "perkFirst", perkFirst, "perkSecond", perkSecond); }
    public void ReloadMatchingTeamCharacters(Response<ReloadTeamResult> response) { Request("reloadMatchingTeamCharacters", response); }
    public void TeamReady(Response<ReadyResult> response) { Request("teamReady", response); }
    public void TeamReadyStatus(Response<TeamReadyStatusResult> response) { Request("teamReadyStatus", response); }
    public void Ready(Response<ReadyResult> response) { Request("ready", response); }
    #endregion

    #region Chat and team
    public void SendChatMessage(string message, ChatType chatType, int chatSubType, Response<object> response) { Request("chat", response, "message", message, "chatType", chatType, "chatSubType", chatSubType); }
    public void SendTeamAlert(TeamAlertType alertType, int option1, string option2, Response<object> response) { Request("teamAlert", response, "alertType", alertType, "option1", option1, "option2", option2); }
    public void MuteChat(string nickname, int type, Response<object> response) { Request("muteChat", response, "nickname", nickname, "type", type); }
    public void ReviveTeam(int teamPlayer, Response<ReviveTeamResult> response) { Request("reviveTeamPlayer", response, "teamPlayer", teamPlayer); }
    public void UpdateTeamStatus(Response<object> response) { Request("updateTeamStatus", response); }
    public void ReviveTeamProgress(int userNumber, int progress, Response<object> response) { Request("reviveTeamPlayerProgress", response, "userNumber", userNumber, "progress", progress); }
    public void DownloadTeamItem(string fieldItemCode, Response<ActionResult> response) { Request("downloadTeamItem", response, "fieldItemCode", fieldItemCode); }
    public void UploadTeamItem(string fieldItemCode, Response<ActionResult> response) { Request("uploadTeamItem", response, "fieldItemCode", fieldItemCode); }
    #endregion

    #region Field
    public void CheckNoMove(Response<CheckNoMoveResult> response) { Request("checkNoMove", response); }
    public void StartSearch(Response<SearchResult> response) { Request("startSearch", response); }
    /// <summary>
    /// Only fieldItem.fieldItemCode is sent; a null fieldItem throws before anything is sent.
    /// </summary>
    public void StartItemSearch(FieldItem fieldItem, Response<SearchResult> response) { Request("startItemSearch", response, "fieldItemCode", fieldItem.fieldItemCode); }
    public void MoveMap(int fieldType, Response<MoveMapResult> response) { Request("moveMap", response, "fieldType", fieldType); }
    public void ChangeStance(CharacterStance stance, Response<ActionResult> response) { Request("changeStance", response, "stance", stance); }
    public void EverythingLocation(int varietyLocation, Response<EverythingLocation> response) { Request("everythingLocation", response, "varietyLocation", varietyLocation); }
    public void Reconnoiter(Response<ReconnoiterResult> response) { Request("reconnoiter", response); }
    public void UnlockMap(Response<object> response) { Request("unlockMap", response); }
    public void ShowBattleStatus(Response<BattleStatusResult> response) { Request("battleStatus", response); }
    public void RequestObserverLog(Response<ObserverActionResult> response) { Request("observerLog", response); }
    public void Runaway(Response<object> response) { Request("runaway", response); }
    public void ReviveForPractice(Response<ReviveResult> response) { Request("reviveForPractice", response); }
    #endregion

    #region Battle
    public void Attack(string enemyUserNick, AcE_WEAPON_TYPE weaponType, int skillId, Response<ActionResult> response) { Request("attack", response, "enemyUserNick", enemyUserNick, "weaponType", weaponType, "skillId", skillId); }
    public void AttackMonster(AcE_WEAPON_TYPE weaponType, int skillId, int monsterClass, Response<ActionResult> response) { Request("attackMonster", response, "weaponType", weaponType, "skillId", skillId, "monsterClass", monsterClass); }
    public void TargetingEnemy(string nickname, Response<object> response) { Request("targetingEnemy", response, "nickname", nickname); }
    public void KillEnemy(Response<ActionResult> response) { Request("killEnemy", response); }
    public void MakeWound(Response<ActionResult> response) { Request("makeWound", response); }
    public void TakeEnemyItem(string fieldItemCode, Response<ActionResult> response) { Request("takeEnemyItem", response, "fieldItemCode", fieldItemCode); }
    public void AbandonDeadEnemy(Response<object> response) { Request("abandonDeadEnemy", response); }
    public void TakeMonsterItem(string fieldItemCode, Response<ActionResult> response) { Request("takeMonsterItem", response, "fieldItemCode", fieldItemCode); }
    public void AbandonDeadMonster(Response<object> response) { Request("abandonDeadMonster", response); }
    #endregion

    #region Items
    public void TakeFindItem(string fieldItemCode, Response<ActionResult> response) { Request("takeFindItem", response, "fieldItemCode", fieldItemCode); }
    public void TakeSupplyItem(string fieldItemCode, Response<ActionResult> response) { Request("takeSupplyItem", response, "fieldItemCode", fieldItemCode); }
    public void DumpFindItem(string fieldItemCode, Response<ActionResult> response) { Request("dumpFindItem", response, "fieldItemCode", fieldItemCode); }
    public void UseMyItem(string fieldItemCode, Response<UseItemResult> response) { Request("useMyItem", response, "fieldItemCode", fieldItemCode); }
    public void UnEquip(string fieldItemCode, Response<ActionResult> response) { Request("unEquip", response, "fieldItemCode", fieldItemCode); }
    public void DropMyItem(string fieldItemCode, Response<ActionResult> response) { Request("dropMyItem", response, "fieldItemCode", fieldItemCode); }
    public void ChangeStartWeapon(AcE_WEAPON_TYPE weapon, Response<ActionResult> response) { Request("changeStartWeapon", response, "weapon", weapon); }
    public void TakeStartEquip(int familiarity, Response<ActionResult> response) { Request("takeStartEquip", response, "familiarity", familiarity); }
    public void MakeNewItem(int materialCode1, int materialCode2, int targetItemCode, Response<ActionResult> response) { Request("makeNewItem", response, "materialCode1", materialCode1, "materialCode2", materialCode2, "targetItemCode", targetItemCode); }
    public void FreeFieldItem(int itemCode, Response<ActionResult> response) { Request("freeFieldItem", response, "itemCode", itemCode); }
    public void CheckEvolutionCondition(int motherItemCode, int childItemCode, Response<EvolutionConditionResult> response) { Request("checkEvolutionCondition", response, "motherItemCode", motherItemCode, "childItemCode", childItemCode); }
    public void EvolutionFiledItem(int motherItemCode, int childItemCode, Response<ActionResult> response) { Request("evolutionFieldItem", response, "motherItemCode", motherItemCode, "childItemCode", childItemCode); }
    public void CheckHackStatus(Response<object> response) { Request("checkHackStatus", response); }
    public void CancelHackingProgress(Response<object> response) { Request("cancelHackingProgress", response); }
    public void EnterPassCode(Response<object> response) { Request("enterPassCode", response); }
    #endregion

    #region Rest and skills
    public void StartRest(CastingType castingType, Response<object> response) { Request("startRest", response, "castingType", castingType); }
    public void GetRestInfomation(Response<RestResult> response) { Request("restInformation", response); }
    public void EndRest(Response<ActionResult> response) { Request("endRest", response); }
    public void UseFieldSkill(int skillId, Response<UseFieldSkillResult> response) { Request("useFieldSkill", response, "skillId", skillId); }
    public void SelectRobotField(int fieldType, string fieldItemCode, Response<ActionResult> response) { Request("selectRobotField", response, "fieldType", fieldType, "fieldItemCode", fieldItemCode); }
    public void FinishSkillDuration(int skillId, Response<FinishSkillResult> response) { Request("finishSkillDuration", response, "skillId", skillId); }
    public void PotentialDeactivate(Response<ActionResult> response) { Request("potentialDeactivate", response); }
    #endregion

    #region Admin
    /// <summary>
    /// Admin calls follow the same pattern, each naming the value it adds or sets.
    /// </summary>
    public void AdminFamiliarity(AcE_WEAPON_TYPE type, int addPoint, Response<ActionResult> response) { Request("adminFamiliarity", response, "type", type, "addPoint", addPoint); }
    public void AdminLevel(int addPoint, Response<ActionResult> response) { Request("adminLevel", response, "addPoint", addPoint); }
    public void AdminHp(int addPoint, Response<ActionResult> response) { Request("adminHp", response, "addPoint", addPoint); }
    public void AdminResetCoolTime(int setCooltime, Response<ActionResult> response) { Request("adminResetCoolTime", response, "setCooltime", setCooltime); }
    public void AdminExp(int addPoint, Response<ActionResult> response) { Request("adminExp", response, "addPoint", addPoint); }
    public void AdminStamina(int setPoint, Response<ActionResult> response) { Request("adminStamina", response, "setPoint", setPoint); }
    public void AdminHalfBrokenWeapon(Response<ActionResult> response) { Request("adminHalfBrokenWeapon", response); }
    public void AdminRemoveHalfBrokenWeapon(Response<ActionResult> response) { Request("adminRemoveHalfBrokenWeapon", response); }
    public void AdminBrokenWeapon(Response<ActionResult> response) { Request("adminBrokenWeapon", response); }
    public void AdminWeakenWeapon(Response<ActionResult> response) { Request("adminWeakenWeapon", response); }
    public void AdminEnchantWeapon(Response<ActionResult> response) { Request("adminEnchantWeapon", response); }
    #endregion

    /// <summary>
    /// Answer types named as T by the wrappers above. IngameRequest is built with typeof(T), and
    /// WaitResponse passes what Result&lt;T&gt;() returns to the callback.
    /// </summary>
    public class RoomResult
    {
        public string roomKey;
        public List<Character> characters;
        public string observerNickName;
        public long observerUserNum;
        public Dictionary<long, List<int>> userPerkListMap;
        public Dictionary<long, int> userTitleListMap;
    }

    /// <summary>
    /// Adds the player's team number and battle mode to a room answer; GetBattleMode returns the
    /// field unchanged.
    /// </summary>
    public class MatchedRoomResult : RoomResult
    {
        public int myTeamNumber;
        public PlayMode battleMode;

        public PlayMode GetBattleMode()
        {
            return battleMode;
        }
    }

    public class ReadyResult
    {
        public bool wasStarted;
    }

    public class TeamReadyStatusResult
    {
        public Dictionary<long, bool> teamReadyStatus;
    }

    public class ReviveTeamResult
    {
        public bool isSuccess;
    }

    public class CheckNoMoveResult
    {
        public int remainCount;
    }

    public class MoveMapResult : ActionResult
    {
        public float restrictRemainSec;
        public float shiftFieldCoolTime;
    }

    public class ReconnoiterResult
    {
        public int reconCount;
        public List<EnemyInfomation> enemyInformations;
        public List<SilenceSet> silenceSet;
    }

    public class ReviveResult : ActionResult
    {
        public int fieldType;
        public bool isNight;
        public int fieldRestrictRemainSec;
        public List<int> restrictedFieldTypes;
        public List<int> willRestrictFieldTypes;
        public Dictionary<int, int> remainRestrictionCounts;
        public int restrictionFieldStep;
    }

    public class UseItemResult : ActionResult
    {
        /// <summary>
        /// Nullable fields stay null unless the answer sets a hack or enhance result.
        /// </summary>
        public HackResult? hackResult;
        public int hackCoolTime;
        public WeaponEnhanceResult? weaponEnhanceResult;
        public int enhanceAmount;
        public float increaseHealth;
        public float increaseStamina;
    }

    public class EvolutionConditionResult
    {
        public bool isEvolution;
    }

    public class FinishSkillResult : ActionResult
    {
        public SkillStatus skillStatus;
    }
}
