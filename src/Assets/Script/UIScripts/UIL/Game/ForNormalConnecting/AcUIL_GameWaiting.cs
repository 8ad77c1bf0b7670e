/*
 * Drives the pre-match waiting room: it keeps the joined characters and per-user perk and title
 * maps, fills slot items in one of three parts chosen by play mode, and toggles the shared
 * buttons, labels and chat. Server events come in through SetData_UserList, JoinUser,
 * DeleteLastLeftUser and UpdateListByTeam, and each redraws slots. For modes that are not queue
 * matches, they also refresh owner controls. Progress runs through the p_waitRoomStatus setter:
 * COUNT_DOWN either plays the matching effect and then the countdown, or goes straight to the
 * countdown. The countdown then sets START, which logs the wait and changes scene. _Awake must run
 * first because every other method uses the references it finds, and Clear resets the room and
 * some shared singleton state when the scene starts and closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BlackSurvival.Model;
using DG.Tweening;
using UnityEngine;

#region 상세설명
/**
 * Class    AcUIL_GameWaiting.cs
 * Brief    대기방 UI Layer 클래스
 */
#endregion
public class AcUIL_GameWaiting : AcUIScene
{
    /// <summary>
    /// Room phases. The p_waitRoomStatus setter reacts to every value except NONE, and
    /// IsPossibleLeft forbids leaving in EXIT_BAN, COUNT_DOWN and START.
    /// </summary>
    public enum AcE_STATE
    {
        NONE = 0,
        WAIT = 1,
        COUNT_DOWN = 2,
        SELECT_CHARACTER = 3,
        EXIT_BAN = 4,
        START = 5,
    }

    #region ReferenceFields
    private GameObject _observerOwnerObj;
    private UILabel _observerOwenerNicknameLabel;
    private UILabel _waitRoomStateLabel;
    private GameObject _roomInfoObj;
    private UILabel _roomInfoDescLabel;
    private UILabel _roomInfoRoomCodeLabel;
    private GameObject _broadcastRewardObj;
    private GameObject _closeBtnObj;
    private GameObject _averageLeagueObj;
    private UILabel _averageLeagueLabel;
    private AcUIButton _inviteBtn;
    private AcUIButton _inviteAIBtn;
    private AcUIButton _startBtn;
    private AcUIL_Chat _chat;
    #endregion // ReferenceFields

    #region Fields
    /// <summary>
    /// Public, so Unity can serialize it and the inspector can override it. It caps slot loops and
    /// defines when the room counts as full for IsFullUser and IsAssigningLeague.
    /// </summary>
    public int MAX_JOINED_USER_COUNT = 10;
    /// <summary>
    /// Holds the list object passed in by SetData_UserList or UpdateListByTeam, not a copy, so
    /// later joins and leaves change that same list.
    /// </summary>
    private List<Character> _joinedUserCharacters = new List<Character>(); public List<Character> p_joinedUserCharacters { get { return _joinedUserCharacters; } }
    /// <summary>
    /// Perk ids keyed by userNum. Entries are added or overwritten but never removed, so a user who
    /// left keeps an entry until UpdateListByTeam replaces the whole map.
    /// </summary>
    private Dictionary<long, List<int>> _perkDic = new Dictionary<long, List<int>>();
    [HideInInspector]
    public Dictionary<long, int> _titleDic = new Dictionary<long, int>();
    public AcUIL_Chat p_chat { get { return this._chat; } }

    private bool _isObserverMode;
    /// <summary>
    /// Copied from the owner flag in ActiveOwner. At START, observer mode plus this flag sends the
    /// player to the Observer scene instead of Ingame.
    /// </summary>
    private bool _isObserverPlayer;
    private long _observerUserNum;
    private string _observerNickName = string.Empty;
    /// <summary>
    /// Time.time of the last played effect sound, used by PlaySound to drop sounds that come within
    /// 0.05 seconds of each other.
    /// </summary>
    private float _lastSoundTime;

    /// <summary>
    /// Set only when a non-queue room enters WAIT, so the wait time at START is logged only for
    /// those rooms.
    /// </summary>
    private DateTime? _waitStartTime;
    private DateTime? _waitEndTime;
    private TimeSpan _waitingTime;

    /// <summary>
    /// Countdown length in seconds: 8 for queue matches, 3 otherwise.
    /// </summary>
    private int p_countDownMaxCount { get { return AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsQueueMatch() ? 8 : 3; } }
    #endregion // Fields

    #region Properties
    public AcUIL_GameWaitingPart_Normal p_partNormal { get; private set; }
    public AcUIL_GameWaitingPart_Team p_partTeam { get; private set; }
    public AcUIL_GameWaitingPart_TeamRoom p_partTeamRoom { get; private set; }
    public bool p_isClickedStart { get; set; }
    public bool p_isOwner { get; set; }
    public bool p_isInvited { get; set; }
    public bool p_isBlockChat { get; set; }

    AcE_STATE _waitRoomStatus;
    /// <summary>
    /// Assigning this property has side effects: each state updates the UI, and COUNT_DOWN and
    /// START also start coroutines, consume items or change the scene.
    /// </summary>
    public AcE_STATE p_waitRoomStatus
    {
        get { return _waitRoomStatus; }
        set
        {
            _waitRoomStatus = value;
            switch (_waitRoomStatus)
            {
                case AcE_STATE.WAIT:
                    // Queue matches skip this, so they never record a start time and never log a
                    // waiting time at START.
                    if (false == AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsQueueMatch())
                    {
                        _waitStartTime = DateTime.Now;
                        SetAvgLeague(League.NONE);
                    }
                    break;
                case AcE_STATE.EXIT_BAN:
                    if (false == AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsQueueMatch())
                    {
                        _waitRoomStateLabel.text = LocalizationDB.Dynamic("곧 게임이 시작됩니다. 조금만 기다려주세요");
                    }
                    break;
                case AcE_STATE.SELECT_CHARACTER:
                    // Gives the team-room part a 30-second character selection timer.
                    this.p_partTeamRoom.SetTime(30);
                    break;
                case AcE_STATE.COUNT_DOWN:
                    // Closes any open message box so a leave confirmation cannot be answered after
                    // the countdown has begun.
                    if (AcSingleton<AcUIManager>.Instance.p_messageBox.gameObject.activeInHierarchy)
                    {
                        AcSingleton<AcUIManager>.Instance.p_messageBox.Close();
                    }
                    _roomInfoObj.SetActive(false);
                    _closeBtnObj.SetActive(false);
                    // Runs once per entry into COUNT_DOWN, before any branch, so ready items are
                    // consumed even if the raid branch stops early.
                    ConsumeReadyItem();

                    if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsQueueMatch())
                    {
                        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.SOLO_RAID
                            || AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.SQUAD_RAID)
                        {
                            _closeBtnObj.SetActive(false);
                            // With no socket the break skips both the team reload and the matching
                            // effect, so the countdown does not start in this path.
                            if (Ingame_Socket.Instance == null)
                            {
                                break;
                            }
                            // The callback redraws teams only when the server returned data. It
                            // always copies the entered character's potential skill onto the user
                            // and then plays the matching effect, which leads on to the countdown.
                            Ingame_Socket.Instance.ReloadMathingTeamCharacters(result =>
                            {
                                if (result != null)
                                {
                                    UpdateListByTeam(result.characters, result.myTeamNumber, result.userPerkListMap);
                                }
                                AcSingleton<AcPlayerInfo>.Instance.p_user.activatedPotentialSkillId = AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.potentialSkillId;
                                StartMatchingEffect();
                            });
                        }
                        else if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.TOURNURMENT)
                        {
                            SetAvgLeague(League.NONE);
                            _inviteAIBtn.gameObject.SetActive(false);
                            _chat.gameObject.SetActive(false);
                            StartMatchingEffect();
                        }
                        else
                        {
                            _inviteBtn.gameObject.SetActive(false);
                            _inviteAIBtn.gameObject.SetActive(false);
                            _startBtn.gameObject.SetActive(false);
                            _chat.gameObject.SetActive(false);
                            StartMatchingEffect();
                        }
                    }
                    else
                    {
                        // Rooms that are not queue matches get no matching effect and count down
                        // right away.
                        _roomInfoObj.SetActive(false);
                        StartCountDown();
                    }
                    break;
                case AcE_STATE.START:
                    _chat.gameObject.SetActive(false);

                    _waitEndTime = DateTime.Now;
                    if (_waitStartTime != null && _waitEndTime != null)
                    {
                        // Both values are set in this block, so the cast is safe. TotalSeconds is
                        // truncated when cast to long, so a 95.7 second wait logs 95. Both times
                        // are reset so a later START cannot log the same wait again.
                        _waitingTime = (TimeSpan)(_waitEndTime - _waitStartTime);
                        AcSingleton<EventLogger>.Instance.LogWaitingTime((long)_waitingTime.TotalSeconds, AcSingleton<AcPlayerInfo>.Instance.p_user.league, AcSingleton<AcPlayerInfo>.Instance.p_PlayMode);
                        _waitStartTime = null;
                        _waitEndTime = null;
                    }

                    _waitRoomStateLabel.text = LocalizationDB.Dynamic("게임이 시작됩니다");
                    AcSingleton<AcGameManager>.Instance.p_modeStatus = AcE_GAME_MODE.PLAYING;
                    if (AcSingleton<AcUIManager>.Instance.p_messageBox.gameObject.activeInHierarchy)
                    {
                        AcSingleton<AcUIManager>.Instance.p_messageBox.Close();
                    }
                    // Stops the countdown, matching effect and delayed close-button coroutines
                    // before the scene is replaced.
                    StopAllCoroutines();
                    if (_isObserverMode && _isObserverPlayer)
                    {
                        AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.Observer);
                    }
                    else if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.TEAM)
                    {
                        AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.Ingame);
                    }
                    else
                    {
                        AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.Ingame);
                    }
                    break;
                default: break;
            }
        }
    }
    #endregion // Properties

    #region Methods
    #region AcUIScene
    /// <summary>
    /// Looks up child references once. Every later method assumes these lookups succeeded.
    /// </summary>
    public override void _Awake()
    {
        GetReferences();
    }

    /// <summary>
    /// Finds child objects by their hierarchy names and wires the close, invite, AI invite and
    /// start buttons to their handlers. It also initializes chat and resolves the three slot parts
    /// that SetData_UserList chooses between.
    /// </summary>
    private void GetReferences()
    {
        _observerOwnerObj = AcGameObject.FindChild(this.gameObject, "Sprite_ObserverOwner");
        AcGameObject.FindComponent<UILabel>(_observerOwnerObj, "Label_Nickname", ref _observerOwenerNicknameLabel);
        AcGameObject.FindComponent<UILabel>(this.gameObject, "Label_WaitRoomState", ref _waitRoomStateLabel);

        _roomInfoObj = AcGameObject.FindChild(this.gameObject, "RoomInfo");
        AcGameObject.FindComponent<UILabel>(_roomInfoObj, "Label_Desc", ref _roomInfoDescLabel);
        AcGameObject.FindComponent<UILabel>(_roomInfoObj, "Label_RoomCode", ref _roomInfoRoomCodeLabel);

        _broadcastRewardObj = AcGameObject.FindChild(this.gameObject, "BroadcastReward");

        // The close button opens the leave confirmation, the same path used by _OnBack.
        _closeBtnObj = AcUIButton.EventClick(this.gameObject, "Button_Close", ShowPopUp_LeftRoom);

        _averageLeagueObj = AcGameObject.FindChild(this.gameObject, "AverageLeague");
        AcGameObject.FindComponent<UILabel>(_averageLeagueObj, "Label", ref _averageLeagueLabel);

        AcGameObject.FindComponent<AcUIButton>(this.gameObject, "Button_Invite", ref _inviteBtn);
        AcUIButton.EventClick(_inviteBtn.gameObject, _inviteBtn.name, OnClick_Btn_Invite);
        AcSingleton<AcUIManager>.Instance.SetUILabel(_inviteBtn.gameObject, "Label", "초대");

        AcGameObject.FindComponent<AcUIButton>(this.gameObject, "Button_InviteAI", ref _inviteAIBtn);
        AcUIButton.EventClick(_inviteAIBtn.gameObject, _inviteAIBtn.name, OnClick_Btn_InviteAI);
        AcSingleton<AcUIManager>.Instance.SetUILabel(_inviteAIBtn.gameObject, "Label", "AI초대");

        AcGameObject.FindComponent<AcUIButton>(this.gameObject, "Button_Start", ref _startBtn);
        AcUIButton.EventClick(_startBtn.gameObject, _startBtn.name, OnClick_Btn_Start);
        AcSingleton<AcUIManager>.Instance.SetUILabel(_startBtn.gameObject, "Label", "시작");

        AcGameObject.FindComponent<AcUIL_Chat>(this.gameObject, "UIL_Chat", ref this._chat);
        this._chat.Init();

        p_partNormal = FindPart<AcUIL_GameWaitingPart_Normal>(AcE_UI_PART.L_GameWaiting_Normal, "Part_Normal");
        p_partTeam = FindPart<AcUIL_GameWaitingPart_Team>(AcE_UI_PART.L_GameWaiting_Team, "Part_Team");
        p_partTeamRoom = FindPart<AcUIL_GameWaitingPart_TeamRoom>(AcE_UI_PART.L_GameWaiting_TeamRoom, "Part_TeamRoom");
    }

    /// <summary>
    /// Resets the room each time the scene starts, so nothing from a previous room carries over.
    /// </summary>
    public override void _Start()
    {
        Clear();
    }

    /// <summary>
    /// The normal and team parts show the room description and the AI button state. Non-owners lose
    /// the invite and start buttons. The close button appears after a delay. The team-room part
    /// hides every shared control.
    /// </summary>
    public override void _ChangeScene(AcE_UI_PART partType)
    {
        switch (partType)
        {
            case AcE_UI_PART.L_GameWaiting_Normal:
            case AcE_UI_PART.L_GameWaiting_Team:
                UpdateObserverUI();
                UpdateButtonAI();
                if (!p_isOwner)
                {
                    _inviteBtn.gameObject.SetActive(false);
                    _startBtn.gameObject.SetActive(false);
                }
                // Shows the close button later rather than right away. See
                // ActiveOnCloseBtnAfterConnectedSocket.
                StartCoroutine(ActiveOnCloseBtnAfterConnectedSocket());
                break;
            case AcE_UI_PART.L_GameWaiting_TeamRoom:
                _roomInfoObj.SetActive(false);
                _averageLeagueObj.SetActive(false);
                _closeBtnObj.SetActive(false);
                _broadcastRewardObj.SetActive(false);
                _waitRoomStateLabel.gameObject.SetActive(false);
                _observerOwnerObj.SetActive(false);

                _inviteBtn.gameObject.SetActive(false);
                _inviteAIBtn.gameObject.SetActive(false);
                _startBtn.gameObject.SetActive(false);
                _chat.gameObject.SetActive(false);
                break;
        }
    }

    public override void _CloseScene()
    {
        // Only queue matches stop the heartbeat sound effect on close.
        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsQueueMatch())
        {
            AcSingleton<AcSoundManager>.Instance.StopHeartBeatFx();
        }
        Clear();
    }

    /// <summary>
    /// During the countdown, back shows a message and returns true. At START it returns false. In
    /// every other state it opens the leave confirmation and returns true.
    /// </summary>
    public override bool _OnBack()
    {
        if (this._waitRoomStatus == AcE_STATE.COUNT_DOWN)
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("게임이 시작되었습니다.", AcE_MESSAGE_BOX_TYPE.OK);
            return true;
        }
        else if (this._waitRoomStatus == AcE_STATE.START)
        {
            return false;
        }

        ShowPopUp_LeftRoom();
        return true;
    }

    /// <summary>
    /// Only stores the values. UpdateObserverUI reads them when the normal or team part is shown,
    /// so call this before switching to those parts.
    /// </summary>
    public void SetObserver(bool isObserver, string observerNickName = "", long observerUserNum = 0L)
    {
        _isObserverMode = isObserver;
        _observerUserNum = observerUserNum;
        _observerNickName = observerNickName;
    }

    /// <summary>
    /// Waits two seconds, then shows the close button only if leaving is still allowed. The button
    /// is never shown in TEAM mode.
    /// </summary>
    private IEnumerator ActiveOnCloseBtnAfterConnectedSocket()
    {
        yield return new WaitForSeconds(2);
        if (IsPossibleLeft())
        {
            _closeBtnObj.SetActive(AcSingleton<AcPlayerInfo>.Instance.p_PlayMode != PlayMode.TEAM);
        }
    }

    // 데이터 초기화와 UI갱신 및 Active조절
    public void SetData_UserList(
        List<Character> joinUserList,
        int myTeamNumber,
        Dictionary<long, List<int>> perkList,
        Dictionary<long, int> userTitleListMap)
    {
        // Merges incoming perks into the stored map, replacing the list contents for each user it
        // includes. Users missing from the argument keep their old entries.
        if (perkList != null && 0 < perkList.Count)
        {
            foreach (long key in perkList.Keys)
            {
                if (!_perkDic.ContainsKey(key))
                {
                    _perkDic.Add(key, new List<int>());
                }
                _perkDic[key].Clear();
                _perkDic[key].AddRange(perkList[key]);
            }
        }

        if (userTitleListMap != null && 0 < userTitleListMap.Count)
        {
            foreach (long key in userTitleListMap.Keys)
            {
                if (!_titleDic.ContainsKey(key))
                {
                    _titleDic.Add(key, 0);
                }
                _titleDic[key] = userTitleListMap[key];
            }
        }

        _joinedUserCharacters = joinUserList;
        if (null == _joinedUserCharacters)
        {
            _joinedUserCharacters = new List<Character>();
        }

        // Updates the status label for queue matches before the slots are drawn.
        InitWaitRoomStatus();

        switch (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode)
        {
            case PlayMode.TEAM:
                _waitRoomStateLabel.text = string.Empty;
                if (_joinedUserCharacters != null)
                {
                    // TEAM mode shows only the player's own team in the team-room part.
                    List<Character> teamMy = _joinedUserCharacters.FindAll(x => x.teamNumber == myTeamNumber);
                    teamMy.Sort((x, y) =>
                    {
                        // Booleans sort false before true, so comparing y's flag to x's puts the
                        // local user first. For example, if x is the local user and y is not,
                        // false.CompareTo(true) is -1, so x comes first.
                        return (y.userNum == AcSingleton<AcPlayerInfo>.Instance.p_user.userNum).CompareTo(x.userNum == AcSingleton<AcPlayerInfo>.Instance.p_user.userNum);
                    });
                    p_partTeamRoom.SetData(teamMy, myTeamNumber, _perkDic, _titleDic);
                }
                break;
            case PlayMode.TEAM_PRIVATE:
                p_partTeam.SetData(_joinedUserCharacters);
                break;
            default:
                p_partNormal.SetData(_joinedUserCharacters);
                break;
        }

        // Queue matches stop after the part's SetData. Only custom rooms lay out slots here and
        // set the owner buttons.
        if (!AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsQueueMatch())
        {
            if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsTeamMode())
                InitUserListAtJoinRoom(_joinedUserCharacters, p_partTeam.p_joinedUserItems);
            else
                InitUserListAtJoinRoom(_joinedUserCharacters, p_partNormal.p_joinedUserItems);

            CheckOwnerBtn();
        }
    }

    // 대기방 상태 감시
    private void InitWaitRoomStatus()
    {
        // Only queue matches get the "searching" text. When the mode has a difficulty the matching
        // limit description is appended, except in TEAM, which leaves the label blank.
        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsQueueMatch())
        {
            _waitRoomStateLabel.gameObject.SetActive(true);
            if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsExistDifficulty())
            {
                if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.TEAM)
                {
                    _waitRoomStateLabel.text = string.Empty;
                }
                else
                {
                    _waitRoomStateLabel.text = LocalizationDB.StringFormat("{0}을 찾고 있습니다.\\n{1}", AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.GetName(), AcSingleton<AcPlayerInfo>.Instance.p_SelectedNormalMatching.GetLimitedDesc());
                }
            }
            else
            {
                _waitRoomStateLabel.text = LocalizationDB.StringFormat("{0}을 찾고 있습니다.", AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.GetName());
            }
        }
    }

    // 캐릭터 수에 따른 대기자 유저 슬롯 처리
    public void InitUserListAtJoinRoom(List<Character> joinUsers, List<AcUIL_GameWaiting_Item> joinedUsers)
    {
        // In TEAM_PRIVATE the team part lays out its own slots from the list, so the generic slot
        // loop is skipped.
        if (PlayMode.TEAM_PRIVATE == AcSingleton<AcPlayerInfo>.Instance.p_PlayMode)
        {
            p_partTeam.SortTeamList(joinUsers);
            return;
        }

        // Fills no more slots than exist. For example, 12 users with 10 items gives 10 filled
        // slots, and 3 users with 10 items fills slots 0 to 2 and hides 3 to 9.
        int joinUserCount = Mathf.Clamp(joinUsers.Count, 0, joinedUsers.Count);
        for (int i = 0; i < joinedUsers.Count; i++)
        {
            if (i < joinUserCount)
            {
                if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsTeamMode())
                {
                    // Data goes into the team or normal part's items, chosen by mode, while the
                    // join effect and hiding below use the joinedUsers argument.
                    SetJoinUserInfoAndActiveOn(p_partTeam.p_joinedUserItems[i], joinUsers[i]);
                }
                else
                {
                    SetJoinUserInfoAndActiveOn(p_partNormal.p_joinedUserItems[i], joinUsers[i]);
                }

                // Every filled slot gets ShowJoinEffect, but only the last one is passed true, and
                // only that user's league sound plays.
                joinedUsers[i].ShowJoinEffect(i == joinUserCount - 1);
                if (i == joinUserCount - 1)
                {
                    PlaySound_JoinUserByLeague(joinUsers[i].league);
                }
            }
            else
            {
                joinedUsers[i].gameObject.SetActive(false);
            }
        }
    }

    // 방장 체크
    private void CheckOwnerBtn()
    {
        // Modes without a room key have no owner controls, so nothing changes.
        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsNecessaryRoomKey() == false)
        {
            return;
        }
        // In observer mode no player slot is marked as owner. The observer's owner state comes
        // from UpdateObserverUI.
        if (_isObserverMode)
        {
            if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsTeamMode())
            {
                p_partTeam.p_joinedUserItems.ForEach(x => x.SetOwner(false));
            }
            else
            {
                p_partNormal.p_joinedUserItems.ForEach(x => x.SetOwner(false));
            }
            return;
        }

        // Modes that do not check ownership treat the local player as owner.
        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsNecessaryCheckingOwner() == false)
        {
            ActiveOwner(true);
            EnableInviteAIButton(true);
        }
        else
        {
            if (_joinedUserCharacters != null && 0 < _joinedUserCharacters.Count)
            {
                // The host flag decides ownership. If no character has it, p_isOwner and the
                // buttons stay as they were.
                Character owner = _joinedUserCharacters.Find(x => x.host == true);
                if (owner != null)
                {
                    ActiveOwner(owner.userNum == AcSingleton<AcPlayerInfo>.Instance.p_user.userNum);
                }

                // Marks the host's slot by matching each character's userNum with the character
                // already set on a slot item.
                _joinedUserCharacters.ForEach(x =>
                {
                    AcUIL_GameWaiting_Item Item = null;
                    // 캐릭터 슬롯 갱신
                    if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsTeamMode())
                    {
                        Item = p_partTeam.p_joinedUserItems.Find(y => y.p_character.userNum == x.userNum);
                    }
                    else
                    {
                        Item = p_partNormal.p_joinedUserItems.Find(y => y.p_character.userNum == x.userNum);
                    }
                    if (Item != null)
                    {
                        Item.SetOwner(x.host);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Sets every owner-dependent control. The invite button also stays hidden in SCENARIO and AI
    /// modes, and the broadcast reward shows whenever the broadcast manager has a bound room prize.
    /// </summary>
    private void ActiveOwner(bool isOwner)
    {
        p_isOwner = isOwner;
        _inviteBtn.gameObject.SetActive(p_isOwner && AcSingleton<AcPlayerInfo>.Instance.p_PlayMode != PlayMode.SCENARIO && AcSingleton<AcPlayerInfo>.Instance.p_PlayMode != PlayMode.AI);
        EnableInviteAIButton(p_isOwner);
        _inviteAIBtn.gameObject.SetActive(isOwner);
        _startBtn.gameObject.SetActive(p_isOwner);
        _isObserverPlayer = p_isOwner;

        // In TEAM_PRIVATE the owner gets the team swap button, and AI invites are disabled.
        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.TEAM_PRIVATE && p_isOwner)
        {
            _inviteAIBtn.Enable(false);
            p_partTeam.ActiveTeamSwapBtn(true);
        }
        else
        {
            p_partTeam.ActiveTeamSwapBtn(false);
        }

        _broadcastRewardObj.SetActive(AcSingleton<AcBroadcastManager>.Instance.IsBindRoomPrize);
    }

    // 유저 입장시
    public void JoinUser(Character joinUserChar, List<int> perkIdList, int title = 0)
    {
        // Perks are stored only when the list is non-empty. The title is always written,
        // defaulting to 0.
        if (perkIdList != null && 0 < perkIdList.Count)
        {
            if (!_perkDic.ContainsKey(joinUserChar.userNum))
            {
                _perkDic.Add(joinUserChar.userNum, new List<int>());
            }
            _perkDic[joinUserChar.userNum].Clear();
            _perkDic[joinUserChar.userNum].AddRange(perkIdList);
        }

        if (!_titleDic.ContainsKey(joinUserChar.userNum))
        {
            _titleDic.Add(joinUserChar.userNum, title);
        }
        else
        {
            _titleDic[joinUserChar.userNum] = title;
        }

        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.TEAM)
        {
            // TEAM mode also passes the player to the team-room part, even when this is a queue
            // match that returns early below.
            p_partTeamRoom.JoinTeamPlayer(joinUserChar, perkIdList, title);
        }

        if (!_joinedUserCharacters.Contains(joinUserChar))
        {
            _joinedUserCharacters.Add(joinUserChar);
        }
        InitWaitRoomStatus();

        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsQueueMatch())
        {
            return;
        }

        // Passing true plays the join effect on the newest slot.
        CheckJoinUserListAndUIUpdate(true);
        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.TEAM_PRIVATE)
        {
            UpdateTeamPrivate(_joinedUserCharacters);
        }
    }

    // 유저 퇴장시
    public void DeleteLastLeftUser(Character leftUserChar)
    {
        // The team-room part is updated only while characters are being selected.
        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.TEAM && _waitRoomStatus == AcE_STATE.SELECT_CHARACTER)
        {
            p_partTeamRoom.ExitPlayer(leftUserChar);
        }
        // Matches by userNum rather than by object, and only logs the nickname if nobody was
        // removed.
        if (_joinedUserCharacters.RemoveAll(x => x.userNum == leftUserChar.userNum) == 0)
        {
            AcLogger.Log("[Remove 실패] = " + leftUserChar.userNickname);
        }

        InitWaitRoomStatus();

        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsQueueMatch())
        {
            return;
        }

        CheckJoinUserListAndUIUpdate();
        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.TEAM_PRIVATE)
        {
            UpdateTeamPrivate(_joinedUserCharacters);
        }
    }

    // 대기 중인 유저들을 슬롯에 다시 갱신하기
    public void CheckJoinUserListAndUIUpdate(bool isjoin = false)
    {
        for (int i = 0; i < MAX_JOINED_USER_COUNT; i++)
        {
            // The part is chosen on every pass, and the loop ends at the smaller of
            // MAX_JOINED_USER_COUNT and the part's item count.
            List<AcUIL_GameWaiting_Item> joinedUserItems = AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsTeamMode() ? p_partTeam.p_joinedUserItems : p_partNormal.p_joinedUserItems;

            if (i >= joinedUserItems.Count)
            {
                break;
            }

            if (i < _joinedUserCharacters.Count)
            {
                SetJoinUserInfoAndActiveOn(joinedUserItems[i], _joinedUserCharacters[i]);

                if (isjoin)
                {
                    // On a join, only the last listed user's slot gets the effect flag set to
                    // true.
                    joinedUserItems[i].ShowJoinEffect(i == _joinedUserCharacters.Count - 1);
                }
            }
            else
            {
                joinedUserItems[i].gameObject.SetActive(false);
            }
        }

        CheckOwnerBtn();
        UpdateButtonAI();
    }

    /// <summary>
    /// Copies team numbers from the given characters onto stored entries with the same userNum,
    /// ignoring unknown users, and then redraws the slots.
    /// </summary>
    public void UpdateTeamPrivate(List<Character> chracters)
    {
        chracters.ForEach(x =>
        {
            Character joinedUser = _joinedUserCharacters.Find(y => y.userNum == x.userNum);
            if (joinedUser != null)
            {
                joinedUser.teamNumber = x.teamNumber;
            }
        });
        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsTeamMode())
        {
            InitUserListAtJoinRoom(_joinedUserCharacters, p_partTeam.p_joinedUserItems);
        }
        else
        {
            InitUserListAtJoinRoom(_joinedUserCharacters, p_partNormal.p_joinedUserItems);
        }
    }

    /// <summary>
    /// Modes that hide the key show a dash. A ready room in progress shows the bound room's title
    /// instead of a code.
    /// </summary>
    public void SetRoomCode(string code)
    {
        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsHideRoomKey())
        {
            _roomInfoRoomCodeLabel.text = LocalizationDB.StringFormat("방 코드 : {0}", "-");
        }
        else
        {
            if (AcSingleton<AcBroadcastManager>.Instance.IsReadyRoomProgress)
            {
                _roomInfoRoomCodeLabel.text = AcSingleton<AcBroadcastManager>.Instance.p_bindJoinReadyRoom.title;
            }
            else
            {
                _roomInfoRoomCodeLabel.text = LocalizationDB.StringFormat("방 코드 : {0}", code);
            }
        }
    }

    /// <summary>
    /// Leaving is refused once the room is about to start or has started.
    /// </summary>
    public bool IsPossibleLeft()
    {
        if (_waitRoomStatus == AcE_STATE.EXIT_BAN || _waitRoomStatus == AcE_STATE.COUNT_DOWN || _waitRoomStatus == AcE_STATE.START)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public void LeftRoom()
    {
        // Switches back to the lobby music before asking the socket to leave. If there is no
        // socket, only the music changes.
        AcSingleton<AcSoundManager>.Instance.PlayBgm(AcSingleton<AcPlayerInfo>.Instance.p_invenManager.LobbyBGM);

        if (Ingame_Socket.Instance != null)
        Ingame_Socket.Instance.LeftRoom(true);
    }

    /// <summary>
    /// TEAM mode has no leave confirmation. The message text differs between queue matches and
    /// custom rooms.
    /// </summary>
    private void ShowPopUp_LeftRoom()
    {
        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.TEAM)
        {
            return;
        }

        string msg = AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsQueueMatch() ? LocalizationDB.StringFormat("{0} 대기열에서\\n나갈까요?", AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.GetName()) : LocalizationDB.Dynamic("대기방을 나가시겠습니까?");
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(
            msg,
            LocalizationDB.Dynamic("나가기"),
            AcE_MESSAGE_BOX_TYPE.OK_CANCEL,
            res =>
            {
                // Only result 0 proceeds. The state is checked again when the answer arrives,
                // because the room may have moved into the countdown while the box was open.
                if (res == 0)
                {
                    if (IsPossibleLeft())
                    {
                        LeftRoom();
                    }
                    else
                    {
                        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("곧 게임이 시작됩니다.", AcE_MESSAGE_BOX_TYPE.OK);
                    }
                }
            });
    }

    /// <summary>
    /// Values above zero show the localized league name. Zero and below hide the label, as with the
    /// NONE set on WAIT.
    /// </summary>
    public void SetAvgLeague(League league)
    {
        if (league > 0)
        {
            _averageLeagueObj.SetActive(true);
            _averageLeagueLabel.text = league.GetLocalizationName();
        }
        else
        {
            _averageLeagueObj.SetActive(false);
        }
    }

    /// <summary>
    /// Lowers the in-memory count of each booster and supply item by one when entering the
    /// countdown. Missing items and counts already at zero are skipped, so no count goes below
    /// zero.
    /// </summary>
    private void ConsumeReadyItem()
    {
        if (AcSingleton<AcPlayerInfo>.Instance.p_BoosterIdList != null
            && AcSingleton<AcPlayerInfo>.Instance.p_BoosterIdList.Count > 0)
        {
            foreach (string id in AcSingleton<AcPlayerInfo>.Instance.p_BoosterIdList)
            {
                Goods goods = GameDB.product.Find(id).goods;
                InvenGoods invenGoods = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoods(goods.goodsType, goods.subType);
                if (invenGoods != null && invenGoods.amount > 0)
                {
                    invenGoods.amount--;
                }
            }
        }

        if (AcSingleton<AcPlayerInfo>.Instance.p_SupplyIdList != null
            && AcSingleton<AcPlayerInfo>.Instance.p_SupplyIdList.Count > 0)
        {
            // 초식만 연회 입장할 때 연회티켓 소모하지 않음
            if (AcSingleton<AcPlayerInfo>.Instance.p_user.league.IsHerbivoreLeague())
            {
                return;
            }

            foreach (string id in AcSingleton<AcPlayerInfo>.Instance.p_SupplyIdList)
            {
                Goods goods = GameDB.product.Find(id).goods;
                InvenGoods invenGoods = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoods(goods.goodsType, goods.subType);
                if (invenGoods != null && invenGoods.amount > 0)
                {
                    invenGoods.amount--;
                }
            }
        }
    }

    /// <summary>
    /// Replaces the stored characters with the given list, sorted by ascending teamNumber, and
    /// replaces the perk map with the given map object. The old list is cleared before it is
    /// swapped out.
    /// </summary>
    public void UpdateListByTeam(List<Character> modiJoinUserList, int myTeamNumber, Dictionary<long, List<int>> perkList)
    {
        if (_joinedUserCharacters == null)
        {
            _joinedUserCharacters = new List<Character>();
        }

        if (0 < _joinedUserCharacters.Count)
        {
            _joinedUserCharacters.Clear();
        }

        _joinedUserCharacters = modiJoinUserList;
        _joinedUserCharacters.Sort(delegate (Character x, Character y)
        {
            return x.teamNumber.CompareTo(y.teamNumber);
        });
        _perkDic.Clear();
        _perkDic = perkList;
    }

    /// <summary>
    /// Hides the visible slots so ShowMatchingEffect can reveal them one by one. In team modes it
    /// first switches from the team-room part to the team part, because the effect draws there.
    /// </summary>
    public void StartMatchingEffect()
    {
        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsTeamMode())
        {
            if (p_curPart == AcE_UI_PART.L_GameWaiting_TeamRoom)
            {
                AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_GameWaiting, AcE_UI_PART.L_GameWaiting_Team);
            }

            if (p_partTeam.p_joinedUserItems != null)
            {
                p_partTeam.p_joinedUserItems.Where(x => x.gameObject.activeSelf).ToList().ForEach(x =>
                {
                    x.gameObject.SetActive(false);
                });
            }
        }
        else
        {
            if (p_partNormal.p_joinedUserItems != null)
            {
                p_partNormal.p_joinedUserItems.Where(x => x.gameObject.activeSelf).ToList().ForEach(x =>
                {
                    x.gameObject.SetActive(false);
                });
            }
        }


        StartCoroutine(ShowMatchingEffect());
    }

    /// <summary>
    /// Reveals matched players and then starts the countdown. In TEAM mode it adds one character at
    /// a time, re-sorts the team list, waits a frame for the layout, then plays the effect on the
    /// newest slot, 0.2 seconds per player. Other modes fill slots in order at 0.2 seconds each and
    /// hide unused slots at 0.1 seconds each.
    /// </summary>
    private IEnumerator ShowMatchingEffect()
    {
        List<AcUIL_GameWaiting_Item> joinedUserItems = AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsTeamMode() ? p_partTeam.p_joinedUserItems : p_partNormal.p_joinedUserItems;

        WaitForSeconds sec = new WaitForSeconds(0.2f);

        AcSingleton<AcSoundManager>.Instance.StopBgm();

        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.TEAM)
        {
            p_partTeam.ActiveTeamSwapBtn(false);

            List<Character> joinCharacter = new List<Character>();
            foreach (Character ch in _joinedUserCharacters)
            {
                joinCharacter.Add(ch);
                // The list is re-sorted after each addition, so the newest player's slot is taken
                // to be the last index of the growing list.
                p_partTeam.SortTeamList(joinCharacter);
                yield return null;
                joinedUserItems[joinCharacter.Count - 1].ShowJoinEffect(true);
                yield return sec;
            }

            p_partTeam.ShowMatchingEffect();
            yield return new WaitForSeconds(0.35f);
        }
        else
        {
            WaitForSeconds secBlue = new WaitForSeconds(0.1f);

            // A byte counter is enough because the loop runs only up to MAX_JOINED_USER_COUNT.
            for (byte i = 0; i < MAX_JOINED_USER_COUNT; i++)
            {
                if (i < _joinedUserCharacters.Count)
                {
                    SetJoinUserInfoAndActiveOn(joinedUserItems[i], _joinedUserCharacters[i]);
                    PlaySound_JoinUserByLeague(_joinedUserCharacters[i].league);

                    joinedUserItems[i].ShowJoinEffect(true);
                    yield return sec;
                }
                else if (i < joinedUserItems.Count)
                {
                    joinedUserItems[i].gameObject.SetActive(false);
                    yield return secBlue;
                }
            }
        }

        StartCountDown();
    }

    /// <summary>
    /// Activates the slot and sets the character. Perks and title are applied only when the maps
    /// hold that userNum, so a slot can keep perks or a title it showed before.
    /// </summary>
    public void SetJoinUserInfoAndActiveOn(AcUIL_GameWaiting_Item Item, Character character)
    {
        Item.gameObject.SetActive(true);
        Item.SetData(character);
        if (_perkDic.ContainsKey(character.userNum))
        {
            Item.SetPerkIcon(_perkDic[character.userNum]);
        }
        if (_titleDic.ContainsKey(character.userNum))
        {
            Item.SetTitle(GameDB.product.FindResearcherTitle(_titleDic[character.userNum]));
        }
    }

    /// <summary>
    /// Updates the local user's perks in the team-room part and in the map, storing the main perk
    /// id and then the two normal perk ids.
    /// </summary>
    public void SetPerk(PerkApi.PerkPreset perk)
    {
        p_partTeamRoom.SetPerk_My(perk);
        List<int> list = new List<int>();
        list.Add(perk.GetPerkData().id);
        list.Add(perk.GetPerkData_NormalFirst().id);
        list.Add(perk.GetPerkData_NormalSecond().id);
        SetPerk(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, list);
    }

    /// <summary>
    /// Replaces the list only for users already in the map. Unknown userNums are ignored.
    /// </summary>
    public void SetPerk(long userNum, List<int> list)
    {
        if (_perkDic.ContainsKey(userNum))
        {
            _perkDic[userNum].Clear();
            _perkDic[userNum] = list;
        }
    }

    // 연회 인원이 온전하지 않아 리그별 효과가 비활성화
    private bool IsAssigningLeague()
    {
        // True for players outside the herbivore league while p_carnivorousTenPlay is between 0
        // and MAX_JOINED_USER_COUNT - 1. In that case join sounds by league are not played.
        return !AcSingleton<AcPlayerInfo>.Instance.p_user.league.IsHerbivoreLeague()
            &&
            (AcSingleton<AcPlayerInfo>.Instance.p_carnivorousTenPlay >= 0 && AcSingleton<AcPlayerInfo>.Instance.p_carnivorousTenPlay < MAX_JOINED_USER_COUNT);
    }

    // 참가자 입장 시 리그별 사운드 재생
    private void PlaySound_JoinUserByLeague(League userLeague)
    {
        if (!IsAssigningLeague()
             && !AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsQueueMatch())
        {
            // Drops the last character of the league enum name and looks up a WAITROOM_READY_
            // sound with that prefix. Enum.Parse throws if no such member exists, so the
            // assignment above it is overwritten.
            string leagueName = userLeague.ToString().Remove(userLeague.ToString().Length - 1);
            AcE_SOUND_FX_TYPE fxType = AcE_SOUND_FX_TYPE.COMMAND_MOVE;
            
            fxType = (AcE_SOUND_FX_TYPE)Enum.Parse(typeof(AcE_SOUND_FX_TYPE), string.Format("WAITROOM_READY_{0}", leagueName));
            PlaySound(fxType);
        }
    }

    // 사운드 재생
    public void PlaySound(AcE_SOUND_FX_TYPE type)
    {
        // Throttles sounds: a sound within 0.05 seconds of the previous one is dropped.
        if (UnityEngine.Time.time - _lastSoundTime > 0.05f)
        {
            AcSingleton<AcSoundManager>.Instance.PlayFx(type);
            _lastSoundTime = Time.time;
        }
    }

    /// <summary>
    /// Shows the status label and starts the countdown from p_countDownMaxCount.
    /// </summary>
    private void StartCountDown()
    {
        _waitRoomStateLabel.gameObject.SetActive(true);
        _waitRoomStateLabel.text = string.Empty; // 입장할 때 온 동사? 이벤트와 겹쳐서 한번 날림.
        StartCoroutine(CountDownEffect(p_countDownMaxCount));
    }

    /// <summary>
    /// Shows the number, waits a second, then decrements. Starting from 3 it shows 3, 2, 1 and sets
    /// START about three seconds later. A start value of 0 or less never sets START.
    /// </summary>
    private IEnumerator CountDownEffect(int countDown)
    {
        while (countDown > 0)
        {
            _waitRoomStateLabel.text = LocalizationDB.StringFormat("게임이 시작됩니다... {0}", countDown);

            yield return new WaitForSeconds(1);

            countDown--;
            if (countDown < 1)
            {
                p_waitRoomStatus = AcE_STATE.START;
                break;
            }
        }
    }

    /// <summary>
    /// Locks the start, invite and AI buttons while a start request is pending. p_isClickedStart
    /// also blocks repeated start and AI clicks.
    /// </summary>
    public void EnableBtnsForMatchingStart(bool isClicked)
    {
        p_isClickedStart = isClicked;

        _startBtn.Enable(!isClicked);
        _inviteBtn.Enable(!isClicked);
        EnableInviteAIButton(!isClicked);
    }

    // '옵저버 모드'를 포함한 '방 정보' UI 갱신
    private void UpdateObserverUI()
    {
        // Builds the room description from three localized parts: private, whether the owner
        // watches or plays, and a visibility text that depends on TEAM_PRIVATE.
        string visibility = AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.TEAM_PRIVATE ? LocalizationDB.Dynamic("SB_FM_014") : LocalizationDB.Dynamic("SB_FM_013");
        string observerDescStr = _isObserverMode ? LocalizationDB.Dynamic("방장 관전") : LocalizationDB.Dynamic("방장 참가");
        _roomInfoDescLabel.text = string.Format("{0}/{1}/{2}", LocalizationDB.Dynamic("비공개"), observerDescStr, visibility);

        // The owner, when recorded as the observer user, gets a hint about tapping slots to kick
        // players. Others get the general chat greeting.
        if (_observerUserNum == AcSingleton<AcPlayerInfo>.Instance.p_user.userNum)
        {
            _chat.CreateChat(string.Format("[DBA107]{0}[-]", LocalizationDB.Dynamic("캐릭터 슬롯을 터치하면 해당 유저를 강퇴할 수 있습니다.")));
        }
        else
        {
            _chat.CreateChat(LocalizationDB.Dynamic("대화를 할 수 있습니다."));
        }

        _observerOwnerObj.SetActive(_isObserverMode);
        if (_isObserverMode)
        {
            _observerOwenerNicknameLabel.text = _observerNickName;
            // In observer mode ownership comes from whether the local user is the recorded
            // observer.
            ActiveOwner(_observerUserNum == AcSingleton<AcPlayerInfo>.Instance.p_user.userNum);
        }
    }

    // [AI초대] 버튼 활성화 처리
    private void UpdateButtonAI()
    {
        // AI invites are available only to an owner who is not in observer mode and whose room is
        // not full.
        if (IsFullUser() || _isObserverMode || !p_isOwner)
        {
            EnableInviteAIButton(false);
        }
        else
        {
            EnableInviteAIButton(true);
        }
    }

    // [AI초대] 버튼 활성화
    private void EnableInviteAIButton(bool isEnable)
    {
        // TEAM_PRIVATE and a HIDDEN-mode ready room always disable the AI button, whatever value
        // is passed.
        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.TEAM_PRIVATE)
        {
            _inviteAIBtn.Enable(false);
            return;
        }

        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.HIDDEN
            && AcSingleton<AcBroadcastManager>.Instance.IsReadyRoomProgress)
        {
            _inviteAIBtn.Enable(false);
            return;
        }

        // A full room overrides a true request and logs a warning.
        if (IsFullUser() && isEnable)
        {
            isEnable = false;
            AcLogger.LogWarning("[Lobby_WaitRoom.SetInviteAlButton] room is full -> force enable false");
        }
        _inviteAIBtn.Enable(isEnable);
    }

    private bool IsFullUser()
    {
        // A room with a null list never counts as full.
        return _joinedUserCharacters != null && _joinedUserCharacters.Count >= MAX_JOINED_USER_COUNT;
    }

    /// <summary>
    /// Restores the shared controls. The invite button stays hidden during a ready room, and the
    /// reward shows only when a room prize is bound.
    /// </summary>
    public void ActiveObjsForCoveringJoinUserList()
    {
        _closeBtnObj.SetActive(true);
        _chat.gameObject.SetActive(true);
        _inviteBtn.gameObject.SetActive(!AcSingleton<AcBroadcastManager>.Instance.IsReadyRoomProgress);
        _inviteAIBtn.gameObject.SetActive(true);
        _startBtn.gameObject.SetActive(true);
        _broadcastRewardObj.SetActive(AcSingleton<AcBroadcastManager>.Instance.IsBindRoomPrize);
    }

    /// <summary>
    /// Hides all shared controls while teams are being swapped.
    /// ActiveObjsForOnClickBtnTeamSwapComplete brings them back.
    /// </summary>
    public void ActiveObjsForOnClickBtnTeamSwap()
    {
        _closeBtnObj.SetActive(false);
        _chat.gameObject.SetActive(false);
        _inviteBtn.gameObject.SetActive(false);
        _inviteAIBtn.gameObject.SetActive(false);
        _startBtn.gameObject.SetActive(false);
        _broadcastRewardObj.SetActive(false);
    }

    public void ActiveObjsForOnClickBtnTeamSwapComplete()
    {
        _closeBtnObj.SetActive(true);
        _chat.gameObject.SetActive(true);
        _inviteBtn.gameObject.SetActive(!AcSingleton<AcBroadcastManager>.Instance.IsReadyRoomProgress);
        _inviteAIBtn.gameObject.SetActive(true);
        _startBtn.gameObject.SetActive(true);
        _broadcastRewardObj.SetActive(AcSingleton<AcBroadcastManager>.Instance.IsBindRoomPrize);
    }

    /// <summary>
    /// Resets the UI and room state. It also clears the invited friends list, the network secret
    /// room key and the broadcast ready-room binding held by shared singletons, so a new room
    /// starts without a key.
    /// </summary>
    private void Clear()
    {
        _closeBtnObj.SetActive(false);
        _observerOwnerObj.SetActive(false);
        _roomInfoObj.SetActive(true);
        _averageLeagueObj.SetActive(false);

        _inviteBtn.Enable(true);
        _inviteAIBtn.Enable(true);
        _startBtn.Enable(true);

        _waitRoomStateLabel.gameObject.SetActive(false);
        _waitRoomStateLabel.text = string.Empty;

        _broadcastRewardObj.SetActive(false);

        _chat.Clear();

        // Clears the list object in place, which is the same object that SetData_UserList stored.
        _joinedUserCharacters.Clear();
        p_isOwner = false;
        p_isClickedStart = false;
        p_isInvited = false;
        AcSingleton<AcPlayerInfo>.Instance.p_listInvitedFriends.Clear();

        AcSingleton<AcNetworkManager>.Instance.secretRoomKey = string.Empty;

        AcSingleton<AcBroadcastManager>.Instance.p_bindJoinReadyRoom = null;
        AcSingleton<AcBroadcastManager>.Instance.IsReadyRoomProgress = false;
    }
    #endregion // AcUIScene

    #region Handler
    private void OnClick_Btn_Invite()
    {
        // Opens the invite-friend popup with no preset data.
        AcSingleton<AcUIPopupManager>.Instance.p_inviteFriend.SetData(null);
    }

    private void OnClick_Btn_InviteAI()
    {
        // Ignored after start was pressed, during countdown or start, and when the room is full.
        if (p_isClickedStart)
        {
            return;
        }

        if (_waitRoomStatus == AcE_STATE.COUNT_DOWN
            || _waitRoomStatus == AcE_STATE.START)
        {
            return;
        }

        if (IsFullUser())
        {
            return;
        }

        // The button is disabled while the request is pending. On failure, UpdateButtonAI
        // recomputes its state. The loading overlay hides either way.
        EnableInviteAIButton(false);
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
        Ingame_Socket.Instance.JoinAi((isSuccess) =>
        {
            if (!isSuccess)
            {
                UpdateButtonAI();
            }
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
        });
    }

    private void OnClick_Btn_Start()
    {
        // A TEAM_PRIVATE start needs exactly six players with three on team 1. For example, 6
        // players with a 4 and 2 split shows the message and returns.
        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.TEAM_PRIVATE)
        {
            List<Character> teamOne = _joinedUserCharacters.Where(x => x.teamNumber == 1).ToList();
            if (_joinedUserCharacters.Count != 6 || teamOne.Count != 3)
            {
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("SB_FM_020", AcE_MESSAGE_BOX_TYPE.OK);
                return;
            }
        }

        if (p_isClickedStart)
        {
            return;
        }

        // Without a room key or a socket, the click does nothing and shows no message.
        if (string.IsNullOrEmpty(AcSingleton<AcNetworkManager>.Instance.secretRoomKey) || AcSingleton<AcNetworkManager>.Instance.secretRoomKey.Length < 1)
        {
            return;
        }

        if (Ingame_Socket.Instance == null)
        {
            return;
        }

        // One player alone cannot start. A null list skips this check.
        if (_joinedUserCharacters != null && _joinedUserCharacters.Count < 2)
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("혼자서는 시작할 수 없습니다.", "시작 불가", AcE_MESSAGE_BOX_TYPE.ERROR_OK);
            return;
        }

        if (_waitRoomStatus == AcE_STATE.COUNT_DOWN
            || _waitRoomStatus == AcE_STATE.START)
        {
            return;
        }

        // Buttons lock and the loading overlay shows before the request. Nothing here re-enables
        // them or hides the overlay.
        EnableBtnsForMatchingStart(true);
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
        Ingame_Socket.Instance.StartRoom(AcSingleton<AcNetworkManager>.Instance.secretRoomKey);
    }
    #endregion // Handler
    #endregion
}
