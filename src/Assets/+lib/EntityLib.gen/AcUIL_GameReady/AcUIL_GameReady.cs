/*
 * Runs the lobby's game-ready screen. At wake it finds its tab bar, info panel, skin preview,
 * settings panel, two button grids and three parts under its own object. Each call to UpdateButton
 * rebuilds the start buttons from the player's current play mode. Each button leads to one of
 * three click handlers; they check the character, register boosters and supply boxes, and once the
 * potential-skill change finishes they switch on the play mode again to start matching, create a
 * room or join one. Play mode, invite flag and secret room key live in singletons and are read at
 * click time, not when a button is wired.
 */
using UnityEngine;
using System.Collections.Generic;
using BlackSurvival.Model;

public class AcUIL_GameReady : AcUIScene
{
    #region Classes
    /// <summary>
    /// Carries a difficulty from a wired button into OnClick_Btn_StartMatching. A null instance
    /// means the button chose no difficulty, and the last stored selection is used instead.
    /// </summary>
    private class ButtonInfo
    {
        public NormalMatchingMode normalMatchingMode;
    }
    #endregion // Classes

    #region Fields
    private GameObject                                          _tabObj;
    private GameObject                                          _defaultInfoObj;
    private SkinRenderer                                        _skinRenderer;
    private GameObject                                          _matchingSettingLimitedBtnGridObj;
    private GameObject                                          _matchingSettingNormalBtnGridObj;
    private AcUIL_GameReadySetting                              _gameReadySetting;
    /// <summary>
    /// Two slots for the difficulty grid, looked up as Btn_Main_01 and Btn_Main_02 in _Awake.
    /// UpdateButton fills at most two, one per difficulty.
    /// </summary>
    private AcUIButton[]                                        _matchingSettingLimitedBtns     = new AcUIButton[2];
    /// <summary>
    /// Three slots for the normal grid, as UpdateButton uses them: index 0 holds the main action,
    /// index 1 the create-room or enter-by-code button, and index 2 the observer-room button.
    /// </summary>
    private AcUIButton[]                                        _matchingSettingNormalBtns      = new AcUIButton[3];
    /// <summary>
    /// The difficulty used for normal matching. It is set from a ButtonInfo on click, or forced to
    /// Normal5 when a team room is created. The message-box retry callbacks read it again when OK
    /// is pressed.
    /// </summary>
    private NormalMatchingMode                                  _selectedNormalMatchingMode;
    #endregion // Fields

    #region Properties
    public AcUIL_GameReadySetting p_gameReadySetting { get { return _gameReadySetting; } }
    public AcUIL_GameReadyPart_MultiPlay p_partMultiPlay { get; private set; }
    public AcUIL_GameReadyPart_SinglePlay p_partSinglePlay { get; private set; }
    public AcUIL_GameReadyPart_TeamRoom p_partTeamRoom { get; private set; }
    public NormalMatchingMode p_selectedNormalMatchingMode { get { return _selectedNormalMatchingMode; } }
    /// <summary>
    /// Picks the team-mode layout in UpdateButton. True gives the create, enter and owner-start
    /// buttons. False gives one start button, which creates a room flagged to start at once when no
    /// room or invite applies.
    /// </summary>
    public bool p_selectedTeamTogetherMode;
    #endregion // Properties

    #region Methods
    /// <summary>
    /// Resolves every child reference once. Later methods use these fields without null checks, so
    /// each child name looked up here must exist under this object.
    /// </summary>
    public override void _Awake()
    {
        GameObject obj = null;

        _tabObj = AcGameObject.FindChild(gameObject, "Tab");
        // Both tabs join the same toggle group, so only one shows as selected. Each gets the same
        // key for its selected and unselected labels, so its text stays the same either way.
        obj = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_GameReady, _tabObj, "UIL_Tab_01", OnClick_Tab_MultiPlay, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(obj, "Label_Selected", "LOBBY_START_TAB_01");
        AcSingleton<AcUIManager>.Instance.SetUILabel(obj, "Label_UnSelected", "LOBBY_START_TAB_01");
        obj = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_GameReady, _tabObj, "UIL_Tab_02", OnClick_Tab_SinglePlay, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(obj, "Label_Selected", "LOBBY_START_TAB_02");
        AcSingleton<AcUIManager>.Instance.SetUILabel(obj, "Label_UnSelected", "LOBBY_START_TAB_02");
        
        _defaultInfoObj = AcGameObject.FindChild(gameObject, "Info");
        AcSingleton<AcUIManager>.Instance.SetUILabel(_defaultInfoObj, "Label", "LOBBY_START_DESC_01");
        AcGameObject.FindComponent<SkinRenderer>(gameObject, "UIL_SkinRenderer", ref _skinRenderer);
        _matchingSettingLimitedBtnGridObj = AcGameObject.FindChild(gameObject, "Grid_Btn_Limited");
        for (int i = 0; i < _matchingSettingLimitedBtns.Length; i++)
        {
            // The name uses a two-digit pad of i + 1, so index 0 finds Btn_Main_01 and index 1
            // finds Btn_Main_02. The normal grid below uses the same naming.
            AcGameObject.FindComponent<AcUIButton>(_matchingSettingLimitedBtnGridObj.gameObject, "Btn_Main_" + (i + 1).ToString("00"), ref _matchingSettingLimitedBtns[i]);
        }
        _matchingSettingNormalBtnGridObj = AcGameObject.FindChild(gameObject, "Grid_Btn_Normal");
        for (int i = 0; i < _matchingSettingNormalBtns.Length; i++)
        {
            AcGameObject.FindComponent<AcUIButton>(_matchingSettingNormalBtnGridObj.gameObject, "Btn_Main_" + (i + 1).ToString("00"), ref _matchingSettingNormalBtns[i]);
        }

        AcGameObject.FindComponent<AcUIL_GameReadySetting>(gameObject, "UIL_GameReadySetting", ref _gameReadySetting);
        // The settings panel is set up with this scene's id here. It stays hidden through Clear
        // until UpdateData or ActiveTabObj shows it.
        _gameReadySetting.Init(AcE_UI_SCENE.L_GameReady);
        
        // Each part is found by child name and tied to its part enum value, the same values
        // _ChangeScene switches on.
        p_partMultiPlay = FindPart<AcUIL_GameReadyPart_MultiPlay>(AcE_UI_PART.L_GameReady_MultiPlay, "Part_MultiPlay");
        p_partSinglePlay = FindPart<AcUIL_GameReadyPart_SinglePlay>(AcE_UI_PART.L_GameReady_SinglePlay, "Part_SinglePlay");
        p_partTeamRoom = FindPart<AcUIL_GameReadyPart_TeamRoom>(AcE_UI_PART.L_GameReady_TeamRoom, "Part_TeamRoom");
    }

    /// <summary>
    /// Starts in the cleared state: tab bar and info shown, settings panel and every button hidden.
    /// </summary>
    public override void _Start()
    {
        Clear();
    }

    /// <summary>
    /// The skin preview is refreshed from the entered character on every part change, before tab
    /// handling. Multi play and single play show the tab bar and mark their own tab. Team room
    /// hides the bar. Any other part leaves the bar as it was.
    /// </summary>
    public override void _ChangeScene(AcE_UI_PART partType)
    {
        _skinRenderer.SetSkin(AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.activeCharacterSkinType);
        switch (partType)
        {
            case AcE_UI_PART.L_GameReady_MultiPlay:
                _tabObj.SetActive(true);
                AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_GameReady, "UIL_Tab_01");
                break;
            case AcE_UI_PART.L_GameReady_SinglePlay:
                _tabObj.SetActive(true);
                AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_GameReady, "UIL_Tab_02");
                break;
            case AcE_UI_PART.L_GameReady_TeamRoom:
                _tabObj.SetActive(false);
                break;
        } // switch (partType)
    }

    /// <summary>
    /// Clearing the invite flag stops a later visit from wiring the invite-only start buttons in
    /// UpdateButton. The tooltip is closed only if it is active in the hierarchy.
    /// </summary>
    public override void _CloseScene()
    {
        Clear();
        AcSingleton<AcPlayerInfo>.Instance.p_Invited = false;
        if (AcSingleton<AcUIManager>.Instance.p_tooltipBox.gameObject.activeInHierarchy)
        {
            AcSingleton<AcUIManager>.Instance.p_tooltipBox.Close();
        }
    }

    /// <summary>
    /// Returns false in every state; this scene handles no back action of its own.
    /// </summary>
    public override bool _OnBack()
    {
        return false;
    }

    /// <summary>
    /// Replaces the default info with live content. The settings panel shows in every mode except
    /// scenario. It is refreshed only if it ends up active in the hierarchy, which also depends on
    /// its parents. The buttons are rebuilt last.
    /// </summary>
    public void UpdateData()
    {
        _defaultInfoObj.SetActive(false);
        _gameReadySetting.gameObject.SetActive(AcSingleton<AcPlayerInfo>.Instance.p_PlayMode != PlayMode.SCENARIO);
        
        if (_gameReadySetting.gameObject.activeInHierarchy)
        {
            _gameReadySetting.UpdateData();
        }
        UpdateButton();
    }

    /// <summary>
    /// Hides everything through ClearButton, then shows and wires only what the current play mode
    /// needs. For example, HIDDEN with no ready-room broadcast and no invite shows enter (0),
    /// create (1) and observer (2); TEAM_PRIVATE in the same state shows only 0 and 1. Modes not
    /// listed leave every grid hidden.
    /// </summary>
    public void UpdateButton()
    {
        ClearButton();
        switch (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode)
        {
            case PlayMode.SCENARIO:
                _matchingSettingNormalBtnGridObj.gameObject.SetActive(true);
                _matchingSettingNormalBtns[0].gameObject.SetActive(true);
                // Scenario passes no ButtonInfo. The scenario to start is read from the
                // single-play part when the button is clicked.
                _matchingSettingNormalBtns[0].EventClick(() =>
                {
                    OnClick_Btn_StartMatching(null);
                }, AcE_SOUND_FX_TYPE.UI_BTN);
                AcSingleton<AcUIManager>.Instance.SetUILabel(_matchingSettingNormalBtns[0].gameObject, "출전하기");
                break;
            case PlayMode.AI:
                _matchingSettingNormalBtnGridObj.gameObject.SetActive(true);
                _matchingSettingNormalBtns[0].gameObject.SetActive(true);
                // AI mode gets one button that creates a private room; no joining or matching path
                // is offered.
                _matchingSettingNormalBtns[0].EventClick(OnClick_Btn_CreateRoom, AcE_SOUND_FX_TYPE.UI_BTN);
                AcSingleton<AcUIManager>.Instance.SetUILabel(_matchingSettingNormalBtns[0].gameObject, "SB_FM_001");
                break;
            case PlayMode.HIDDEN:
            case PlayMode.TEAM_PRIVATE:
                _matchingSettingNormalBtnGridObj.gameObject.SetActive(true);
                _matchingSettingNormalBtns[0].gameObject.SetActive(true);
                _matchingSettingNormalBtns[0].EventClick(OnClick_Btn_EnterRoom, AcE_SOUND_FX_TYPE.UI_BTN);
                AcSingleton<AcUIManager>.Instance.SetUILabel(_matchingSettingNormalBtns[0].gameObject, "입장하기");
                // This block runs only when no ready-room broadcast is in progress. An invited
                // player has index 0 wired again to start matching, which joins with the stored
                // room key. Anyone else also gets a create button, plus an observer button in
                // HIDDEN only.
                if (AcSingleton<AcBroadcastManager>.Instance.IsReadyRoomProgress == false)
                {
                    if (AcSingleton<AcPlayerInfo>.Instance.p_Invited)
                    {
                        _matchingSettingNormalBtns[0].gameObject.SetActive(true);
                        _matchingSettingNormalBtns[0].EventClick(() =>
                        {
                            OnClick_Btn_StartMatching(null);
                        }, AcE_SOUND_FX_TYPE.UI_BTN);
                        AcSingleton<AcUIManager>.Instance.SetUILabel(_matchingSettingNormalBtns[0].gameObject, "SB_FM_015");
                    }
                    else
                    {
                        _matchingSettingNormalBtns[1].gameObject.SetActive(true);
                        _matchingSettingNormalBtns[1].EventClick(OnClick_Btn_CreateRoom, AcE_SOUND_FX_TYPE.UI_BTN);
                        AcSingleton<AcUIManager>.Instance.SetUILabel(_matchingSettingNormalBtns[1].gameObject, "SB_FM_001");
                        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.HIDDEN)
                        {
                            _matchingSettingNormalBtns[2].gameObject.SetActive(true);
                            _matchingSettingNormalBtns[2].EventClick(OnClick_Btn_CreateObserverRoom, AcE_SOUND_FX_TYPE.UI_BTN);
                            AcSingleton<AcUIManager>.Instance.SetUILabel(_matchingSettingNormalBtns[2].gameObject, "LOBBY_START_READY_PRIVATE_01");
                        }
                    }
                }
                break;
            case PlayMode.NORMAL:
                // Difficulties come from the user's league. Null or empty is logged and the method
                // returns with both grids still hidden, because ClearButton has already run.
                NormalMatchingMode[] matchingModes = AcSingleton<AcPlayerInfo>.Instance.p_user.league.GetDifficulty();
                if (matchingModes == null || matchingModes.Length < 1)
                {
                    AcLogger.LogError("[AcUIL_GameREady] UpdateButton :  does not exist difficulties");
                    return;
                }

                _matchingSettingLimitedBtnGridObj.gameObject.SetActive(true);
                // Lengths 1 and 2 are handled; a longer list shows the grid with no buttons. With
                // two modes the order is reversed on screen: slot 0 gets matchingModes[1] and slot
                // 1 gets matchingModes[0].
                switch (matchingModes.Length)
                {
                    case 1:
                        _matchingSettingLimitedBtns[0].gameObject.SetActive(true);
                        // The lambda captures the local array. A click uses the entry as it was at
                        // wiring time and does not fetch the league difficulties again.
                        _matchingSettingLimitedBtns[0].EventClick(() =>
                        {
                            OnClick_Btn_StartMatching(new ButtonInfo() { normalMatchingMode = matchingModes[0] });
                        }, AcE_SOUND_FX_TYPE.UI_BTN);
                        AcSingleton<AcUIManager>.Instance.SetUILabel(_matchingSettingLimitedBtns[0].gameObject, "Label",
                            LocalizationDB.StringFormat("{0} 시작", matchingModes[0].GetName()), false);
                        AcSingleton<AcUIManager>.Instance.SetUILabel(_matchingSettingLimitedBtns[0].gameObject, "Label_Limited", matchingModes[0].GetLimitedStar(), false);
                        break;
                    case 2:
                        _matchingSettingLimitedBtns[0].gameObject.SetActive(true);
                        _matchingSettingLimitedBtns[0].EventClick(() =>
                        {
                            OnClick_Btn_StartMatching(new ButtonInfo() { normalMatchingMode = matchingModes[1] });
                        }, AcE_SOUND_FX_TYPE.UI_BTN);
                        AcSingleton<AcUIManager>.Instance.SetUILabel(_matchingSettingLimitedBtns[0].gameObject, "Label",
                            LocalizationDB.StringFormat("{0} 시작", matchingModes[1].GetName()), false);
                        AcSingleton<AcUIManager>.Instance.SetUILabel(_matchingSettingLimitedBtns[0].gameObject, "Label_Limited", matchingModes[1].GetLimitedStar(), false);
                        _matchingSettingLimitedBtns[1].gameObject.SetActive(true);
                        _matchingSettingLimitedBtns[1].EventClick(() =>
                        {
                            OnClick_Btn_StartMatching(new ButtonInfo() { normalMatchingMode = matchingModes[0] });
                        }, AcE_SOUND_FX_TYPE.UI_BTN);
                        AcSingleton<AcUIManager>.Instance.SetUILabel(_matchingSettingLimitedBtns[1].gameObject, "Label",
                            LocalizationDB.StringFormat("{0} 시작", matchingModes[0].GetName()), false);
                        AcSingleton<AcUIManager>.Instance.SetUILabel(_matchingSettingLimitedBtns[1].gameObject, "Label_Limited", matchingModes[0].GetLimitedStar(), false);
                        break;
                    default:
                        break;
                }
                break;
            case PlayMode.RANK:
                _matchingSettingNormalBtnGridObj.gameObject.SetActive(true);
                _matchingSettingNormalBtns[0].gameObject.SetActive(true);
                // Rank takes no difficulty, so the button sends a null ButtonInfo and
                // EnterRankMatching uses only the user's data and the battle options.
                _matchingSettingNormalBtns[0].EventClick(() =>
                {
                    OnClick_Btn_StartMatching(null);
                }, AcE_SOUND_FX_TYPE.UI_BTN);
                AcSingleton<AcUIManager>.Instance.SetUILabel(_matchingSettingNormalBtns[0].gameObject, "LOBBY_START_READY_03");

                break;
            case PlayMode.TEAM:

                _matchingSettingNormalBtnGridObj.gameObject.SetActive(true);
                
                // Team matching always uses Normal5. This single param instance is captured by
                // every start lambda below.
                var param = new ButtonInfo() { normalMatchingMode = NormalMatchingMode.Normal5 };
                // Together mode branches on three facts in turn: an invite, whether the team room
                // part is shown, and room ownership. Each branch ends the switch case with break
                // once its buttons are set.
                if (p_selectedTeamTogetherMode)
                {
                    if (AcSingleton<AcPlayerInfo>.Instance.p_Invited)
                    {
                        // An invited player whose team room is already shown gets no start button.
                        // Before the room appears, the start button joins the inviter's prepare
                        // room with the stored key.
                        if (p_partTeamRoom.gameObject.activeInHierarchy)
                        {
                            _matchingSettingNormalBtns[0].gameObject.SetActive(false);
                            break;
                        }
                        else
                        {
                            _matchingSettingNormalBtns[0].gameObject.SetActive(true);
                            _matchingSettingNormalBtns[0].EventClick(() =>
                            {
                                OnClick_Btn_StartMatching(param);
                            }, AcE_SOUND_FX_TYPE.UI_BTN);
                            AcSingleton<AcUIManager>.Instance.SetUILabel(_matchingSettingNormalBtns[0].gameObject, "SB_FM_015");

                            break;
                        }
                    }
                    // Inside a room, only the owner gets a start button, which starts matching
                    // through the room part. Other members see no buttons.
                    if (p_partTeamRoom.gameObject.activeInHierarchy)
                    {
                        if (p_partTeamRoom.p_isOwner)
                        {
                            _matchingSettingNormalBtns[0].gameObject.SetActive(true);
                            _matchingSettingNormalBtns[0].EventClick(() =>
                            {
                                OnClick_Btn_StartMatching(param);
                            }, AcE_SOUND_FX_TYPE.UI_BTN);
                            AcSingleton<AcUIManager>.Instance.SetUILabel(_matchingSettingNormalBtns[0].gameObject, "SB_FM_031");

                            break;
                        }
                        else
                        {
                            _matchingSettingNormalBtns[0].gameObject.SetActive(false);
                            _matchingSettingNormalBtns[1].gameObject.SetActive(false);
                            break;
                        }

                    }
                    // Outside a room and not invited, index 0 creates a team room and index 1 asks
                    // for a room code to enter.
                    _matchingSettingNormalBtns[0].gameObject.SetActive(true);
                    _matchingSettingNormalBtns[0].EventClick(() =>
                    {
                        OnClick_Btn_CreateRoom();
                    }, AcE_SOUND_FX_TYPE.UI_BTN);
                    AcSingleton<AcUIManager>.Instance.SetUILabel(_matchingSettingNormalBtns[0].gameObject, "SB_FM_001");
                    _matchingSettingNormalBtns[1].gameObject.SetActive(true);
                    _matchingSettingNormalBtns[1].EventClick(() =>
                    {
                        OnClick_Btn_EnterRoom();
                    }, AcE_SOUND_FX_TYPE.UI_BTN);
                    AcSingleton<AcUIManager>.Instance.SetUILabel(_matchingSettingNormalBtns[1].gameObject, "SB_FM_026");
                }
                else
                {
                    // Solo team mode has one start button. Its click either starts from an open
                    // room, joins on invite, or creates a room flagged to start at once.
                    _matchingSettingNormalBtns[0].gameObject.SetActive(true);
                    _matchingSettingNormalBtns[0].EventClick(() =>
                    {
                        OnClick_Btn_StartMatching(param);
                    }, AcE_SOUND_FX_TYPE.UI_BTN);
                    AcSingleton<AcUIManager>.Instance.SetUILabel(_matchingSettingNormalBtns[0].gameObject, "SB_FM_031");
                }
                break;
        } // switch (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode);
    } // void UpdateButton()

    /// <summary>
    /// A dead entered character stops the call before any network request. After the server check,
    /// HIDDEN is set at once without CheckModeEnable. Every other mode waits for that check; a
    /// refusal only writes a debug log and leaves the play mode unchanged. The callback runs after
    /// p_PlayMode is assigned, so it sees the new mode.
    /// </summary>
    public void CheckMode(PlayMode playMode, System.Action callback = null)
    {
        if (AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.IsDead())
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("회복 단계부터\\n출전이 가능합니다.");
            return;
        }
        AcSingleton<AcNetworkManager>.Instance.CheckServerEnable(() =>
        {
            if (playMode == PlayMode.HIDDEN)
            {
                AcSingleton<AcPlayerInfo>.Instance.p_PlayMode = playMode;
                if (callback != null)
                {
                    callback();
                }
                return;
            }

            AcSingleton<AcNetworkManager>.Instance.CheckModeEnable(playMode, (bool isEnterable) =>
            {
                if (isEnterable)
                {
                    AcSingleton<AcPlayerInfo>.Instance.p_PlayMode = playMode;
                    if (callback != null)
                    {
                        callback();
                    }
                }
                else
                {
                    AcLogger.DebugHighlight("[LobbyNormalPanel.OnClick] is not enterable.");
                }
            });
        });
    }

    /// <summary>
    /// Queues the chosen scenario's info, then converts its id to a scenario code. The tutorial
    /// code sets the tutorial flag and loads the ingame scene locally with no socket. Any other
    /// code joins through the private-room socket, passing the code as an int.
    /// </summary>
    private void StartGame_Scenario()
    {
        Scenario.ScenarioLoader.Instance.AddScenario(p_partSinglePlay.p_curScenarioData.scenarioInfo);
        AcUIL_GameReadyPart_SinglePlay.AcE_SCENARIO_CODE scenarioCode = AcEnum.Convert<AcUIL_GameReadyPart_SinglePlay.AcE_SCENARIO_CODE>(p_partSinglePlay.p_curScenarioData.scenarioInfo.id);
        
        if (scenarioCode == AcUIL_GameReadyPart_SinglePlay.AcE_SCENARIO_CODE.TutorialMode)
        {
            AcSingleton<AcTutorialManager>.Instance.isTutorial = true;
            Ingame.InitScenario();
            AcSingleton<AcGameManager>.Instance.ChangeSceneAsync(AcE_GAMESCENE_TYPE.Ingame);
            return;
        }
        AcSingleton<AcNetworkManager>.Instance.CreateSocket("Ingame_Socket_PrivateRoom").JoinScenario((int)scenarioCode, PlayMode.SCENARIO);
    }

    /// <summary>
    /// Gate shared by the start, enter and create click handlers; it shows a message before
    /// returning false. An empty nickname opens a box whose confirm callback sends the player back
    /// to the start scene.
    /// </summary>
    private bool CheckEnterableStatus()
    {
        if (AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.IsDead())
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("사망 상태인 캐릭터는\\n출전할 수 없습니다.");
            return false;
        }
        if (AcSingleton<AcPlayerInfo>.Instance.p_user.nickname.Length < 1)
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("닉네임이 정상적으로 생성되지 않았습니다. \\n 튜토리얼 1막 1장을 다시 시작합니다.", "알림",
                                                                AcE_MESSAGE_BOX_TYPE.OK, (AcE_MESSAGE_BOX_CONFIRM_TYPE res) =>
            {
                AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
            });
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns quietly if matching is already under way or no matching socket could be made.
    /// Otherwise it clears the tutorial flag and requests a team prepare room with user number,
    /// nickname, league points, battle options and the difficulty int.
    /// </summary>
    private void CreateTeamMatchingPrepareRoom(int difficulty)
    {
        if (AcSingleton<AcNetworkManager>.Instance.CheckMatching())
        {
            return;
        }
        MatchingSocket socket = AcSingleton<AcNetworkManager>.Instance.CreateMatchingSocket();
        if (socket == null)
        {
            return;
        }

        AcSingleton<AcTutorialManager>.Instance.isTutorial = false;
        socket.CreateTeamMatchingPrepareRoom(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, AcSingleton<AcPlayerInfo>.Instance.p_user.nickname, 
                                             AcSingleton<AcPlayerInfo>.Instance.p_user.leaguePoint, AcSingleton<AcNetworkManager>.Instance.GetBattleOption(), difficulty);
    }

    /// <summary>
    /// Sets the battle options to host and applies the observer flag before the mode switch, so
    /// every branch sends the same configured options. HIDDEN and TEAM_PRIVATE wait for
    /// CheckModeEnable and use different socket names; AI creates at once. TEAM checks the
    /// character's grade and opens a team prepare room instead of a private room. Other modes
    /// return after changing the options.
    /// </summary>
    private void CreateRoom(PlayMode playMode, bool useObserver)
    {
        if (AcSingleton<AcNetworkManager>.Instance.CheckMatching())
        {
            return;
        }

        BattleOptionParam battleOption = AcSingleton<AcNetworkManager>.Instance.GetBattleOption();
        battleOption.SetUseObserver(useObserver);
        battleOption.host = true;

        AcSingleton<AcTutorialManager>.Instance.isTutorial = false;
        switch (playMode)
        {
            case PlayMode.HIDDEN:
                // The callback captures battleOption, so the room created after the async check
                // uses the options configured above.
                AcSingleton<AcNetworkManager>.Instance.CheckModeEnable(playMode, (bool isEnterable) =>
                {
                    if (isEnterable)
                    {
                        AcSingleton<AcNetworkManager>.Instance.CreateSocket("Ingame_Socket_PrivateRoom").CreatePrivateRoom(battleOption, playMode);
                    }
                });
                break;
            case PlayMode.AI:
                AcSingleton<AcNetworkManager>.Instance.CreateSocket("Ingame_Socket_PrivateRoom").CreatePrivateRoom(battleOption, playMode);
                break;
            case PlayMode.TEAM_PRIVATE:
                AcSingleton<AcNetworkManager>.Instance.CheckModeEnable(playMode, (bool isEnterable) =>
                {
                    if (isEnterable)
                    {
                        AcSingleton<AcNetworkManager>.Instance.CreateSocket("Ingame_Socket_TeamPrivateRoom").CreatePrivateRoom(battleOption, playMode);
                    }
                });
                break;
            case PlayMode.TEAM:
                _selectedNormalMatchingMode = NormalMatchingMode.Normal5;

                 // IsSublatedToEnter returns warning text for the character's grade, and empty
                 // means allowed. When text is returned it is shown, and the box callback still
                 // creates the room whatever result it receives. The warning delays creation but
                 // does not block it.
                 var errorMsg = _selectedNormalMatchingMode.IsSublatedToEnter((int)AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.characterGrade);
                 
                 if (string.IsNullOrEmpty(errorMsg))
                 {
                     CreateTeamMatchingPrepareRoom((int)_selectedNormalMatchingMode);
                 }
                 else
                 {
                     AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(errorMsg, LocalizationDB.Dynamic("출전 등급제한 안내"),
                         AcE_MESSAGE_BOX_TYPE.ERROR_OK, (AcE_MESSAGE_BOX_CONFIRM_TYPE res) =>
                         {
                             CreateTeamMatchingPrepareRoom((int)_selectedNormalMatchingMode);
                         });
                 }
                break;
        } // switch (playMode)
    }

    /// <summary>
    /// Uses the same guards as the other matching entries: nothing happens if matching is already
    /// running or the socket is null. Rank sends no difficulty.
    /// </summary>
    private void EnterRankMatching()
    {
        if (AcSingleton<AcNetworkManager>.Instance.CheckMatching())
        {
            return;
        }
        MatchingSocket socket = AcSingleton<AcNetworkManager>.Instance.CreateMatchingSocket();
        if (socket == null)
        {
            return;
        }

        AcSingleton<AcTutorialManager>.Instance.isTutorial = false;
        socket.EnterRankMatching(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, AcSingleton<AcPlayerInfo>.Instance.p_user.leaguePoint, AcSingleton<AcNetworkManager>.Instance.GetBattleOption());
    }

    /// <summary>
    /// Stores the chosen difficulty in player info before sending the request. The int cast of the
    /// enum is what the socket receives.
    /// </summary>
    private void EnterNormalMatching(NormalMatchingMode normalMatchingMode)
    {
        if (AcSingleton<AcNetworkManager>.Instance.CheckMatching())
        {
            return;
        }
        MatchingSocket socket = AcSingleton<AcNetworkManager>.Instance.CreateMatchingSocket();
        if (socket == null)
        {
            return;
        }

        AcSingleton<AcTutorialManager>.Instance.isTutorial = false;
        AcSingleton<AcPlayerInfo>.Instance.p_SelectedNormalMatching = normalMatchingMode;
        socket.EnterNormalMatching(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, AcSingleton<AcPlayerInfo>.Instance.p_user.leaguePoint, AcSingleton<AcNetworkManager>.Instance.GetBattleOption(), (int)normalMatchingMode);
    }

    /// <summary>
    /// Callback from the room-code input box. The text is reduced by StringUtil.ExtractNumb. A null
    /// or empty result clears the stored key and shows an error whose confirm reopens the prompt. A
    /// valid key is stored, then TEAM joins a Normal5 prepare room and every other mode joins a
    /// private room in the current play mode.
    /// </summary>
    public void ValidationRoomKey(string roomKey)
    {
        roomKey = StringUtil.ExtractNumb(roomKey);
        if (roomKey == null || roomKey.Length < 1)
        {
            AcSingleton<AcNetworkManager>.Instance.secretRoomKey = string.Empty;
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("최소 1글자 이상의 숫자 코드가 필요합니다."),
                string.Format("RoomKey : {0}", roomKey), AcE_MESSAGE_BOX_TYPE.ERROR_OK, (AcE_MESSAGE_BOX_CONFIRM_TYPE res) =>
                 {
                     ShowPopUpInputRoomKey();
                 });
        }
        else
        {
            // Only the exact string "0" is refused here. It is handled like the empty case: the
            // key is cleared and the prompt reopens after the error box.
            if (roomKey.Equals("0"))
            {
                AcSingleton<AcNetworkManager>.Instance.secretRoomKey = string.Empty;
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("방을 찾을 수 없습니다."),
                    string.Format("RoomKey : {0}", roomKey), AcE_MESSAGE_BOX_TYPE.ERROR_OK, (AcE_MESSAGE_BOX_CONFIRM_TYPE res) =>
                    {
                        ShowPopUpInputRoomKey();
                    });
                return;
            }

            // Closes any error box still open from an earlier attempt before the join starts.
            if (AcSingleton<AcUIManager>.Instance.p_messageBox.gameObject.activeInHierarchy)
            {
                AcSingleton<AcUIManager>.Instance.p_messageBox.Close();
            }
            AcSingleton<AcNetworkManager>.Instance.secretRoomKey = roomKey;

            if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.TEAM)
            {
                JoinTeamMatchingPrepareRoom((int)NormalMatchingMode.Normal5, roomKey);
            }
            else
            {
                JoinPrivateRoom(roomKey, AcSingleton<AcPlayerInfo>.Instance.p_PlayMode);
            }
        }
    }

    /// <summary>
    /// Opens a number-pad OK/Cancel input box wired to ValidationRoomKey. Each refused code leads
    /// back here through the error box, so the player can retry until a code passes.
    /// </summary>
    public void ShowPopUpInputRoomKey()
    {
        var param = new AcMessageBoxInfo_Input()
        {
            message = LocalizationDB.Dynamic("입장하실 방 코드를 입력하세요"),
            textOK = "입장",
            textCancel = "취소",
            type = AcE_MESSAGE_BOX_TYPE.OK_CANCEL,
            keyboardType = UIInput.KeyboardType.NumberPad,
            onChangeCallback = ValidationRoomKey
        };
        AcSingleton<AcUIManager>.Instance.p_messageBox_input.ShowMessage(param);
    }

    /// <summary>
    /// Same guards as creating a prepare room, with the entered room key added so the server can
    /// place the player in the existing room.
    /// </summary>
    private void JoinTeamMatchingPrepareRoom(int difficulty, string roomKey)
    {
        if (AcSingleton<AcNetworkManager>.Instance.CheckMatching())
        {
            return;
        }
        MatchingSocket socket = AcSingleton<AcNetworkManager>.Instance.CreateMatchingSocket();
        if (socket == null)
        {
            return;
        }

        AcSingleton<AcTutorialManager>.Instance.isTutorial = false;
        socket.JoinTeamMatchingPrepareRoom(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, AcSingleton<AcPlayerInfo>.Instance.p_user.nickname,
                                           AcSingleton<AcPlayerInfo>.Instance.p_user.leaguePoint, AcSingleton<AcNetworkManager>.Instance.GetBattleOption(), difficulty, roomKey);
    }

    /// <summary>
    /// Checks for a running match but creates the socket without a null check. The loading overlay
    /// is shown before the join request, and the battle options are sent with host false, the
    /// reverse of CreateRoom.
    /// </summary>
    private void JoinPrivateRoom(string roomKey, PlayMode playMode)
    {
        if (AcSingleton<AcNetworkManager>.Instance.CheckMatching())
        {
            return;
        }

        AcSingleton<AcTutorialManager>.Instance.isTutorial = false;
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
        AcSingleton<AcNetworkManager>.Instance.CreateSocket("Ingame_Socket_PrivateRoom").JoinPrivateRoom(AcSingleton<AcNetworkManager>.Instance.GetBattleOption().SetHost(false), roomKey, playMode);
    }

    /// <summary>
    /// Shows or hides the tab bar, then always shows the settings panel whatever the play mode, and
    /// rebuilds the buttons for the current mode.
    /// </summary>
    public void ActiveTabObj(bool isActive)
    {
        _tabObj.gameObject.SetActive(isActive);
        _gameReadySetting.gameObject.SetActive(true);
        UpdateButton();
    }


    /// <summary>
    /// Resets the view before the multi-play part changes mode, so the previous mode's buttons stay
    /// hidden until UpdateData or UpdateButton runs.
    /// </summary>
    public void ShowMultyPlayMode(AcUIL_GameReadyPart_MultiPlay.AcE_PLAY_MODE mode)
    {
        Clear();
        p_partMultiPlay.ShowMode(mode);
    }

    /// <summary>
    /// Default state: tab bar and info shown, settings panel and all buttons hidden. It runs at
    /// start, on close and before each tab switch.
    /// </summary>
    public void Clear()
    {
        _tabObj.gameObject.SetActive(true);
        _defaultInfoObj.SetActive(true);
        _gameReadySetting.gameObject.SetActive(false);
        ClearButton();
    }
    /// <summary>
    /// Hides both grids and every slot in both arrays. UpdateButton calls it first, so each rebuild
    /// starts with nothing shown.
    /// </summary>
    private void ClearButton()
    {
        _matchingSettingNormalBtnGridObj.gameObject.SetActive(false);
        for (int i = 0; i < _matchingSettingNormalBtns.Length; i++)
        {
            _matchingSettingNormalBtns[i].gameObject.SetActive(false);
        }
        _matchingSettingLimitedBtnGridObj.gameObject.SetActive(false);
        for (int i = 0; i < _matchingSettingLimitedBtns.Length; i++)
        {
            _matchingSettingLimitedBtns[i].gameObject.SetActive(false);
        }
    }

    #region OnClick
    /// <summary>
    /// Clicking the tab for the current part does nothing. Otherwise the view is cleared before the
    /// manager is asked to change to the multi-play part.
    /// </summary>
    private void OnClick_Tab_MultiPlay()
    {
        if (p_curPart == AcE_UI_PART.L_GameReady_MultiPlay)
        {
            return;
        }
        Clear();
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_GameReady, AcE_UI_PART.L_GameReady_MultiPlay);
    }

    public void OnClick_Tab_SinglePlay()
    {
        if (p_curPart == AcE_UI_PART.L_GameReady_SinglePlay)
        {
            return;
        }
        Clear();
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_GameReady, AcE_UI_PART.L_GameReady_SinglePlay);
    }

    /// <summary>
    /// Shared start path. It runs the status gate, registers boosters and supply boxes, and after
    /// the potential-skill change switches on the play mode. A null param leaves
    /// _selectedNormalMatchingMode unchanged.
    /// </summary>
    private void OnClick_Btn_StartMatching(ButtonInfo param)
    {
        if (CheckEnterableStatus() == false)
        {
            return;
        }

        _gameReadySetting.p_booster.RegisterBoosters();
        _gameReadySetting.p_supplyBox.RegisterSupplyBoxs();

        AcSingleton<AcNetworkManager>.Instance.ChangeActivatedPotentialSkill(() =>
        {
            AcSingleton<AcPlayerInfo>.Instance.ChangeActivatedPerk();

            switch (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode)
            {
                case PlayMode.SCENARIO:
                    // A scenario whose task summary is not playable shows a message and goes no
                    // further.
                    if (p_partSinglePlay.p_curScenarioData.TaskSummary.playable == false)
                    {
                        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("튜토리얼을 클리어한 이후에\\n진입 가능합니다.");
                        break;
                    }
                    // If the active potential skill id is in this list, a change to id 6001 is
                    // requested first. The scenario then starts in the response callback whatever
                    // the result; otherwise it starts at once.
                    var potentialSkillList = new List<int>() { 6301, 6302, 6303, 6304, 6305 };
                    if (potentialSkillList.Exists(x => x == AcSingleton<AcPlayerInfo>.Instance.p_user.activatedPotentialSkillId))
                    {
                        UserApi.RequestChangePotentialSkill(6001, (UserApi.ChangePotentialSkillResult res) =>
                        {
                            StartGame_Scenario();
                        });
                    }
                    else
                    {
                        StartGame_Scenario();
                    }
                    break;

                case PlayMode.HIDDEN:
                case PlayMode.TEAM_PRIVATE:
                    // Only invited players act here. UpdateButton wires start for these modes only
                    // on invite, so the invite flag gets the waiting UI before the join with the
                    // stored key.
                    if (AcSingleton<AcPlayerInfo>.Instance.p_Invited)
                    {
                        AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_isInvited = true;
                        JoinPrivateRoom(AcSingleton<AcNetworkManager>.Instance.secretRoomKey, AcSingleton<AcPlayerInfo>.Instance.p_PlayMode);
                    }
                    break;
                case PlayMode.NORMAL:
                    // With a team potential active, normal matching stops here. Any message is
                    // left to IsActivatedTeamPotential.
                    if (AcSingleton<AcNetworkManager>.Instance.IsActivatedTeamPotential())
                    {
                        break;
                    }

                    if (param != null)
                    {
                        _selectedNormalMatchingMode = param.normalMatchingMode;
                    }

                    // Same grade warning as team room creation. The retry callback reads the field
                    // when OK is pressed, not the value held when the warning appeared.
                    var errorMsg = _selectedNormalMatchingMode.IsSublatedToEnter((int)AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.characterGrade);

                    if (string.IsNullOrEmpty(errorMsg))
                    {
                        EnterNormalMatching(_selectedNormalMatchingMode);
                    }
                    else
                    {
                        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(errorMsg, LocalizationDB.Dynamic("출전 등급제한 안내"),
                            AcE_MESSAGE_BOX_TYPE.ERROR_OK, (AcE_MESSAGE_BOX_CONFIRM_TYPE res) =>
                            {
                                EnterNormalMatching(_selectedNormalMatchingMode);
                            });
                    }
                    break;
                case PlayMode.RANK:
                    if (AcSingleton<AcNetworkManager>.Instance.IsActivatedTeamPotential())
                    {
                        break;
                    }
                    EnterRankMatching();
                    break;
                case PlayMode.TEAM:
                    // Three routes. With the room part shown, it starts matching. An invited
                    // player joins with the param's difficulty, or the stored one when param is
                    // null, and the stored key. Anyone else has the tabs hidden and the room part
                    // flagged to start at once, then creates a team room.
                    if (p_partTeamRoom.gameObject.activeInHierarchy)
                    {
                        p_partTeamRoom.MatchingStart();
                    }
                    else if (AcSingleton<AcPlayerInfo>.Instance.p_Invited)
                    {
                        AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_isInvited = true;

                        JoinTeamMatchingPrepareRoom(param != null ? (int)param.normalMatchingMode : (int)_selectedNormalMatchingMode, AcSingleton<AcNetworkManager>.Instance.secretRoomKey);
                    }
                    else
                    {
                        _tabObj.SetActive(false);
                        p_partTeamRoom.p_isImmediatelyStart = true;
                        CreateRoom(PlayMode.TEAM, false);
                    }
                    break;
            }
        });
    }

    /// <summary>
    /// Uses the same gate and registration order as starting a match, then picks an enter route by
    /// play mode.
    /// </summary>
    private void OnClick_Btn_EnterRoom()
    {
        if (CheckEnterableStatus() == false)
        {
            return;
        }

        _gameReadySetting.p_booster.RegisterBoosters();
        _gameReadySetting.p_supplyBox.RegisterSupplyBoxs();

        AcSingleton<AcNetworkManager>.Instance.ChangeActivatedPotentialSkill(() =>
        {
            AcSingleton<AcPlayerInfo>.Instance.ChangeActivatedPerk();

            switch (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode)
            {
                case PlayMode.HIDDEN:
                case PlayMode.TEAM_PRIVATE:
                    // Only HIDDEN is blocked by an active team potential; TEAM_PRIVATE goes on.
                    if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.HIDDEN
                        && AcSingleton<AcNetworkManager>.Instance.IsActivatedTeamPotential())
                    {
                        break;
                    }

                    // With no stored key, the broadcast manager either requests a ready room, or
                    // the key is reset and the code prompt opens after the mode is confirmed
                    // enterable. With a stored key, the join goes through the broadcast ready room
                    // when that flag is set, or straight to the private room.
                    if (string.IsNullOrEmpty(AcSingleton<AcNetworkManager>.Instance.secretRoomKey))
                    {
                        if (AcSingleton<AcBroadcastManager>.Instance.p_createReadyRoom)
                        {
                            AcSingleton<AcBroadcastManager>.Instance.RequestCreateReadyRoom();
                            break;
                        }
                        else
                        {
                            AcSingleton<AcNetworkManager>.Instance.secretRoomKey = string.Empty;
                            AcSingleton<AcNetworkManager>.Instance.CheckModeEnable(AcSingleton<AcPlayerInfo>.Instance.p_PlayMode, (bool isEnterable) =>
                            {
                                if (isEnterable)
                                {
                                    ShowPopUpInputRoomKey();
                                }
                            });
                            if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.HIDDEN
                                && AcSingleton<AcNetworkManager>.Instance.IsActivatedTeamPotential())
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (AcSingleton<AcBroadcastManager>.Instance.p_enterReadyRoom)
                        {
                            AcSingleton<AcBroadcastManager>.Instance.RequestJoinReadyRoom(AcSingleton<AcPlayerInfo>.Instance.p_PlayMode,
                                AcSingleton<AcNetworkManager>.Instance.secretRoomKey, AcSingleton<AcBroadcastManager>.Instance.p_joinRoomPass);
                        }
                        else
                        {
                            JoinPrivateRoom(AcSingleton<AcNetworkManager>.Instance.secretRoomKey, AcSingleton<AcPlayerInfo>.Instance.p_PlayMode);
                        }
                    }
                    break;

                case PlayMode.TEAM:
                    // Team mode always drops any stored key and asks for a fresh code once the
                    // mode is confirmed enterable. ValidationRoomKey then routes the code to a
                    // team prepare room.
                    AcSingleton<AcNetworkManager>.Instance.secretRoomKey = string.Empty;
                    AcSingleton<AcNetworkManager>.Instance.CheckModeEnable(AcSingleton<AcPlayerInfo>.Instance.p_PlayMode, (bool isEnterable) =>
                    {
                        if (isEnterable)
                        {
                            ShowPopUpInputRoomKey();
                        }
                    });
                    break;
            }
        });
    }

    /// <summary>
    /// TEAM_PRIVATE shows a game-text message in place of an observer room; other modes create a
    /// room with the observer flag on. This handler calls CreateRoom directly, without the status
    /// gate or booster registration.
    /// </summary>
    private void OnClick_Btn_CreateObserverRoom()
    {
        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.TEAM_PRIVATE)
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("SB_FM_016");
        }
        else
        {
            CreateRoom(AcSingleton<AcPlayerInfo>.Instance.p_PlayMode, true);
        }
    }

    /// <summary>
    /// Runs the same gate and registration as the other handlers, then creates a room by mode. AI
    /// clears the stored key first. AI and HIDDEN stop when a team potential is active.
    /// TEAM_PRIVATE and TEAM create at once, and TEAM goes on to the grade check in CreateRoom.
    /// </summary>
    private void OnClick_Btn_CreateRoom()
    {
        if (CheckEnterableStatus() == false)
        {
            return;
        }

        _gameReadySetting.p_booster.RegisterBoosters();
        _gameReadySetting.p_supplyBox.RegisterSupplyBoxs();

        AcSingleton<AcNetworkManager>.Instance.ChangeActivatedPotentialSkill(() =>
        {
            AcSingleton<AcPlayerInfo>.Instance.ChangeActivatedPerk();

            switch (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode)
            {
                case PlayMode.AI:
                    if (AcSingleton<AcNetworkManager>.Instance.IsActivatedTeamPotential())
                    {
                        break;
                    }
                    AcSingleton<AcNetworkManager>.Instance.secretRoomKey = string.Empty;
                    CreateRoom(PlayMode.AI, false);
                    break;
                case PlayMode.HIDDEN:
                    if (AcSingleton<AcNetworkManager>.Instance.IsActivatedTeamPotential())
                    {
                        break;
                    }
                    CreateRoom(AcSingleton<AcPlayerInfo>.Instance.p_PlayMode, false);
                    break;
                case PlayMode.TEAM_PRIVATE:
                    CreateRoom(AcSingleton<AcPlayerInfo>.Instance.p_PlayMode, false);
                    break;
                case PlayMode.TEAM:
                    CreateRoom(PlayMode.TEAM, false);
                    break;
            }
        });
    }
    #endregion // OnClick
    #endregion // Methods

} // AcUIL_GameReady
