/*
 * Drives the start scene. Awake and Start set up the UI manager and localization. The scene then
 * fills a queue with start-up step components found under this object and runs them one at a time
 * through NextStep; each step receives this scene and finishes with its own End. A fresh launch
 * queues the full sequence starting with the logo. When the network manager already reports a
 * signed-in session, a shorter queue that begins at server selection is used instead. When the
 * queue is empty the screen fades in, and FinishStartScene sends the player to the tutorial, the
 * story or the lobby and destroys the start-only UI; RejoinGame is a separate path that reconnects
 * to a battle still in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using BlackSurvival.Model;
using BlackSurvival;

using System;
using System.Security.Cryptography;

public class AcUIS_StartSceneUI : AcUIScene
{
    public AcUIS_AccessTerms p_accessTerms { get { return _accessTerms; } }

    private UILabel _lblState;
    private AcUIS_AccessTerms _accessTerms;

    /// <summary>
    /// StartGameText를 정의해줍니다.
    /// </summary>
    [SerializeField]
    private TextAsset _startGameText;

    /// <summary>
    /// Pending start-up steps, run front to back by NextStep; GameStart and RestoreSession clear it
    /// before refilling, so old entries never mix with a new sequence.
    /// </summary>
    private Queue<AcUIS_StepBase> _stepQueue = new Queue<AcUIS_StepBase>();

    /// <summary>
    /// Caches the state label and the terms panel by child name, registers this scene with the UI
    /// manager and copies the notch value from the user config.
    /// </summary>
    public override void _Awake()
    {
        WillNotPlayFade();
        WillNotPlayNotch();

        AcGameObject.FindComponent(gameObject, "State_Label", ref _lblState);
        AcGameObject.FindComponent(gameObject, "UIS_AccessTerms", ref _accessTerms);

        AcSingleton<AcUIManager>.Instance.SetStartSceneUI(this);
        AcSingleton<AcUIManager>.Instance.displayNotchValue = AcSingleton<AcUserConfig>.Instance.GetNotch();
        AcSingleton<AcUIManager>.Instance.PadSkinSize(AcGameObject.FindChild(gameObject, "CharacterModel"), 1.4f);
    }

    /// <summary>
    /// Sets the UI root and builds the scene UI before loading the start-game text, so GameStart at
    /// the end runs with both in place.
    /// </summary>
    private void Start()
    {
        AcSingleton<AcUIManager>.Instance.p_goUIRoot = GameObject.Find("UI_Root");
        AcSingleton<AcUIManager>.Instance.CreateSceneUI();
        AcSingleton<AcUIManager>.Instance.RefreshUIAnchor(gameObject);

        // _init() 메소드로 로직을 옮기면 기본적인 초기화가 제대로 이루어지지 않는 문제가 있어 Start 에서 호출하는것으로 수정
        LocalizationDB.StartTextLoad(_startGameText);

        // The current Android activity is fetched through the Unity player class and handed to
        // ApiConstants before any step runs.
        var activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        ApiConstants.setJavaObject(activity);
        AcSingleton<AcUIManager>.Instance.p_fadeInOut.FadeOut(0.5f);
        AcSingleton<AcUIManager>.Instance.p_fadeInOut.gameObject.SetActive(false);

        GameStart();
    }

    /// <summary>
    /// Chooses between the full sequence and the restore sequence; the login step sets
    /// isSigninSession to true after a successful login, so later calls take the short path while
    /// that flag stays set.
    /// </summary>
    public void GameStart()
    {
        if (AcSingleton<AcNetworkManager>.Instance.isSigninSession)
        {
            RestoreSession();
            return;
        }

        // Order matters: login comes before terms, hacking detection and data loading, and hacking
        // detection reports with the AcPlayerInfo user that login initializes.
        _stepQueue.Clear();
        _stepQueue.Enqueue(AcGameObject.FindComponent<AcUIS_Step_Logo>(gameObject, "Step_Logo"));
        _stepQueue.Enqueue(AcGameObject.FindComponent<AcUIS_Step_VersionCheck>(gameObject, "Step_VersionCheck"));
        _stepQueue.Enqueue(AcGameObject.FindComponent<AcUIS_Step_DetermineServer>(gameObject, "Step_DetermineServer"));
        _stepQueue.Enqueue(AcGameObject.FindComponent<AcUIS_Step_Login>(gameObject, "Step_LoginRequest"));
        _stepQueue.Enqueue(AcGameObject.FindComponent<AcUIS_Step_TermsAgree>(gameObject, "Step_TermsAgree"));
        _stepQueue.Enqueue(AcGameObject.FindComponent<AcUIS_Step_HackingDetection>(gameObject, "Step_HackingDetection"));
        _stepQueue.Enqueue(AcGameObject.FindComponent<AcUIS_Step_ResourceDown>(gameObject, "Step_ResourceDown"));
        _stepQueue.Enqueue(AcGameObject.FindComponent<AcUIS_Step_InitalizePlugin>(gameObject, "Step_IntializePlugin"));
        _stepQueue.Enqueue(AcGameObject.FindComponent<AcUIS_Step_GameTextLoad>(gameObject, "Step_GameTextLoad"));
        _stepQueue.Enqueue(AcGameObject.FindComponent<AcUIS_Step_GameDBLoad>(gameObject, "Step_GameDBLoad"));
        _stepQueue.Enqueue(AcGameObject.FindComponent<AcUIS_Step_PromotionInfoLoad>(gameObject, "Step_PromotionInfoLoad"));
        _stepQueue.Enqueue(AcGameObject.FindComponent<AcUIS_Step_ScenarioRequest>(gameObject, "Step_ScenarioRequest"));
        _stepQueue.Enqueue(AcGameObject.FindComponent<AcUIS_Step_Push>(gameObject, "Step_Push"));
        // Writes the version label once the queue is built, before the first step runs.
        ChangeGameVersion();

        NextStep();
    }

    public override bool _OnBack()
    {
        return false;
    }

    public override void _ChangeScene(AcE_UI_PART partType)
    {
    }

    public override void _CloseScene()
    {
    }

    /// <summary>
    /// 다음 스탭을 진행합니다.
    /// </summary>
    public void NextStep()
    {
        // Runs the next queued step or finishes the scene when none remain; with the 13 steps
        // GameStart queues, the fourteenth call takes the empty branch, and with RestoreSession's
        // 8 it is the ninth.
        if (_stepQueue.Count == 0)
        {
            // FinishStartScene is passed as the fade's callback rather than called here.
            AcSingleton<AcUIManager>.Instance.p_fadeInOut.FadeIn(0.3f, 1.5f, FinishStartScene);
            return;
        }

        // Clears the state text so a step that sets none shows an empty label instead of the
        // previous step's message.
        ChangeStateUI(string.Empty);
        // Dequeue removes the step before it runs, so each queued step runs at most once per
        // sequence.
        _stepQueue.Dequeue().Excute(this);
    }

    /// <summary>
    /// Drops the logo, version check, resource download, plugin setup and game-text steps and
    /// starts from server selection, keeping the remaining steps in their full-sequence order.
    /// </summary>
    private void RestoreSession()
    {
        _stepQueue.Clear();
        _stepQueue.Enqueue(AcGameObject.FindComponent<AcUIS_Step_DetermineServer>(gameObject, "Step_DetermineServer"));
        _stepQueue.Enqueue(AcGameObject.FindComponent<AcUIS_Step_Login>(gameObject, "Step_LoginRequest"));
        _stepQueue.Enqueue(AcGameObject.FindComponent<AcUIS_Step_TermsAgree>(gameObject, "Step_TermsAgree"));
        _stepQueue.Enqueue(AcGameObject.FindComponent<AcUIS_Step_HackingDetection>(gameObject, "Step_HackingDetection"));
        _stepQueue.Enqueue(AcGameObject.FindComponent<AcUIS_Step_GameDBLoad>(gameObject, "Step_GameDBLoad"));
        _stepQueue.Enqueue(AcGameObject.FindComponent<AcUIS_Step_PromotionInfoLoad>(gameObject, "Step_PromotionInfoLoad"));
        _stepQueue.Enqueue(AcGameObject.FindComponent<AcUIS_Step_ScenarioRequest>(gameObject, "Step_ScenarioRequest"));
        _stepQueue.Enqueue(AcGameObject.FindComponent<AcUIS_Step_Push>(gameObject, "Step_Push"));
        NextStep();
    }

    /// <summary>
    /// 초기화단계를 변경해줍니다.
    /// </summary>
    /// <param name="lblState"></param>
    public void ChangeStateUI(string lblState)
    {
        _lblState.text = lblState;
    }

    /// <summary>
    /// Builds the label from the server code and client version; a server code of 3 and a client
    /// version of 120 give "Version 3.120".
    /// </summary>
    public void ChangeGameVersion()
    {
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "GameVersion_Label",
            string.Format("Version {0}.{1}", ApiConstants.GetServerCode(), ApiConstants.AppClientVersion));
    }

    /// <summary>
    /// The coroutine runs on this component, so it stops if this object is destroyed.
    /// </summary>
    public void StartRunningGame()
    {
        StartCoroutine(RejoinGame());
    }

    /// <summary>
    /// 다시 진행중인 게임에 접속합니다.
    /// </summary>
    /// <returns></returns>
    private IEnumerator RejoinGame()
    {
        // Waits 0.3 s, then asks the server for a running battle; every error path returns to the
        // start scene once its message box is answered.
        yield return new WaitForSeconds(0.3f);
        RequestDelegate.request<BattleApi.BattleRunningResult>(BattleApi.BattleRunning(), false, (err, res) =>
        {
            if (err != null)
            {
                // A missing battle gets a fixed game-text message; any other error shows the
                // server's message text.
                if (err.errorType == ErrorType.NO_RUNNING_BATTLE_EXISTS)
                {
                    AcSingleton<EventLogger>.Instance.LogBattleResume(false, err.errorType.ToString());
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("게임이 이미 종료되었습니다.", "알림",
                        AcE_MESSAGE_BOX_TYPE.ERROR_OK,
                        type => { AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene); }
                    );
                }
                else
                {
                    AcSingleton<EventLogger>.Instance.LogBattleResume(false, err.message);
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText(err.message, LocalizationDB.Dynamic("실패"),
                    AcE_MESSAGE_BOX_TYPE.ERROR_OK,
                    type => { AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene); }
                );
                }
            }
            else
            {
                AcSingleton<EventLogger>.Instance.LogBattleResume(true);
                // A started battle rejoins the room by host; one not yet started joins the matched
                // room with the current user number, room key, host and seat key.
                if (res.isStarted)
                {
                    AcSingleton<AcNetworkManager>.Instance.CreateSocket("Ingame_Socket_Rejoin")
                        .StartRejoinRoom(res.battleHost, true, res.isChatRestricted);
                }
                else
                {
                    AcSingleton<AcNetworkManager>.Instance.CreateSocket("Ingame_Socket_RejoinMatched")
                        .JoinMatchedRoom(true, AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, res.roomKey,
                          res.battleHost, res.battleSeatKey);
                }
            }
        });
    }

    /// <summary>
    /// Runs after the final fade. A test-tutorial flag goes straight to the prologue, an empty
    /// nickname marks a new user and loads the story tutorial, and anyone else goes to the lobby.
    /// </summary>
    private void FinishStartScene()
    {
        AcLogger.Log("StartScene Complete!!! Change LobbyScene");
        if (AcSingleton<AcTutorialManager>.Instance.isTestTutorial)
        {
            // 재 로그인하여 시작하는 튜토리얼
            AcSingleton<AcTutorialManager>.Instance.isTutorial = true;
            Ingame.InitScenario();
            AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.PrologueTutorial);
        }
        else
        {
            // A nickname that is null or empty is taken as a new account.
            if (string.IsNullOrEmpty(AcSingleton<AcPlayerInfo>.Instance.p_user.nickname) ||
                AcSingleton<AcPlayerInfo>.Instance.p_user.nickname.Length < 1)
            {
                // 신규 유저.
                //개발 서버 초기화로 인해 기존 유저를 신규유저로 처리해서 발생하는 문제 방지
                AcSingleton<AcUserConfig>.Instance.SetOldUser(false);
                AcSingleton<AcPlayerInfo>.Instance.isNewUser = true;

                // 게스트를 사용하지 않음으로 방어 로직을 걸어둠.
                if (AcSingleton<AcPlayerInfo>.Instance.p_userIdentity.authProvider == AuthProvider.GOOGLE)
                    AcSingleton<EventLogger>.Instance.NewUserEvent(EventLogger.NewUserEventType.GoogleLoginSuccess);
                else
                    AcSingleton<EventLogger>.Instance.NewUserEvent(EventLogger.NewUserEventType.GoogleLoginFailed);
                // The sign-in result event is logged before the tutorial-begin event, and both
                // come before LoadTutorial changes the scene.
                AcSingleton<EventLogger>.Instance.NewUserEvent(EventLogger.NewUserEventType.TutorialBegin);

                LoadTutorial();
            }
            else
            {
                AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.LobbyScene);
            }
        }

        // 더이상 필요 없으므로 팝업 풀에서 지워준다.
        Destroy(AcSingleton<AcUIManager>.Instance.p_startUI);
        // The start-only popups are destroyed on every branch, after the scene change has been
        // requested.
        Destroy(AcSingleton<AcUIManager>.Instance.p_s_loading);
        Destroy(AcSingleton<AcUIManager>.Instance.p_s_messageBox);
        Destroy(AcSingleton<AcUIManager>.Instance.p_s_fadeInOut);
    }

    /// <summary>
    /// Queues scenario 0, flags the tutorial, logs the scenario start and initializes it before
    /// switching to the story scene asynchronously.
    /// </summary>
    private void LoadTutorial()
    {
        Scenario.ScenarioLoader.Instance.AddScenario(0);
        AcSingleton<AcTutorialManager>.Instance.isTutorial = true;
        AcSingleton<EventLogger>.Instance.LogScenarioStart(GameDB.scenario.GetScenario(0));
        Ingame.InitScenario();
        AcSingleton<AcGameManager>.Instance.ChangeSceneAsync(AcE_GAMESCENE_TYPE.Story);
    }
}
