/*
 * Keeps one manager for every UI screen in the game, split into two layers: a global layer under a
 * UI_Global object that is kept across scene loads (message boxes, loading, fade, door, tooltip,
 * lobby overlay), and a per-scene layer under a UI_Root object whose screens are stored by enum
 * value in _sceneUIDic. Screens are loaded lazily from prefabs, either when a global getter is
 * first read or when ChangeScene first targets a scene. Each screen is parented under its root and
 * has its anchors pointed at the right camera. ChangeScene hides the old screen, tells every
 * global UI about the switch, shows the new one and records the current scene and part. The
 * Escape/back key runs through a fixed chain of handlers that ends in MovePrevScene, which uses a
 * reserved scene or falls back to the lobby. In the start scene, the message box, loading and fade
 * getters return the copies registered by SetStartSceneUI instead of the global ones.
 */
using DG.Tweening;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

using BlackSurvival.Model;

/// <summary>
/// UI관련 관리
/// </summary>
public class AcUIManager : AcSingleton<AcUIManager>
{
	/// <summary>
	/// Screen size from the last Update. Both fields start at 0, so the first Update with a real
	/// screen size counts as a change and calls SetScreenCamera.
	/// </summary>
	private int							_screenOrgWidth;
	private int							_screenOrgHeight;
	/// <summary>
	/// Reference UI resolution. GetIncreaseUIScreenSizeForRootSize reports how far the measured UI
	/// size goes beyond it.
	/// </summary>
	public readonly float 				UI_SCREEN_WIDTH = 1280;
	public readonly float 				UI_SCREEN_HEIGHT = 720;
	/// <summary>
	/// Measured size of the UI camera's view in UIRoot local units, set by SetUIScreenSize. It
	/// stays zero until Initialize runs.
	/// </summary>
	private Vector2                     _uiScreenSize = Vector2.zero;
	/// <summary>
	/// Current scene and part are stored as int so they can key _sceneUIDic directly. A value of 0
	/// means no scene: CloseUI sets it, and SetReservationScene checks for it.
	/// </summary>
	private int							_curUIScene;
	private int							_curUIPart;
	/// <summary>
	/// Scene and part for MovePrevScene to return to. AcE_UI_SCENE.None means nothing is reserved,
	/// and then back navigation falls back to the lobby.
	/// </summary>
	private AcE_UI_SCENE				_reservationScene;
	private AcE_UI_PART					_reservationPart;
	/// <summary>
	/// Set to the UI_Root instance by CreateSceneUI. SetScreenCamera then reassigns this field to
	/// that root's child named "Camera", and LoadSceneUI parents scene screens under whatever this
	/// field holds.
	/// </summary>
	private GameObject					_goUIRoot;
	public  GameObject					p_goUIRoot						{ get { return _goUIRoot;} set { _goUIRoot = value;} }
	/// <summary>
	/// UI_Global instance built once by CreateGlobalUI and marked DontDestroyOnLoad. While it is
	/// null, LoadUIGlobal returns null, so every global getter yields null.
	/// </summary>
	private GameObject					_goUIGlobal;
    public Camera                       p_uiRootCamera                  { get; private set; }
	/// <summary>
	/// Both maps are keyed by (int)AcE_UI_SCENE. Global entries are added on demand by GetGlobalUI.
	/// Scene entries are cleared on each CreateSceneUI and prefilled with null slots for the active
	/// game scene.
	/// </summary>
	private Dictionary<int, AcUIGlobal>	_globalUIDic					= new Dictionary<int, AcUIGlobal>();
	private Dictionary<int, AcUIScene>	_sceneUIDic						= new Dictionary<int, AcUIScene>();
    /// <summary>
    /// True when the main camera's aspect ratio is below 1.4. For example, 4:3 gives 1.333 (true)
    /// and 16:9 gives 1.778 (false). PadSkinSize reads it.
    /// </summary>
    public	bool                        p_isPadScreen                   { get; private set; }

    private Callback_SceneType			_changeSceneCallBack;
    public Callback_SceneType			p_changeSceneCallBack			{ get { return _changeSceneCallBack;}set{_changeSceneCallBack = value;} }
    public AcE_UI_SCENE                 p_curUIScene                    { get { return (AcE_UI_SCENE)_curUIScene;} }
    public AcE_UI_PART                  p_curUIPart                     { get { return (AcE_UI_PART)_curUIPart; } }
    public AcE_UI_SCENE                 p_reservationScene              { get { return _reservationScene; } }

    /// <summary>
    /// Last value passed to SetDisplayNotch. It is kept so callers can read it after the callback
    /// has fired.
    /// </summary>
    public float displayNotchValue = 0;

	private Callback_Float _updateNotchCallBack;
	public Callback_Float p_updateNotchCallBack {
		get { return _updateNotchCallBack; }
		set { _updateNotchCallBack = value; }
	}
    /// <summary>
    /// Each global getter goes through GetGlobalUI. Reading it loads the prefab on first use, and
    /// reloads it if the stored object has been destroyed.
    /// </summary>
    public AcUIG_MessageBox_Input       p_messageBox_input              { get { return GetGlobalUI<AcUIG_MessageBox_Input>(AcE_UI_SCENE.G_MessageBox_Input); } }
    public AcUIG_MessageBox_Input_Purchase       p_messageBox_input_purchase              { get { return GetGlobalUI<AcUIG_MessageBox_Input_Purchase>(AcE_UI_SCENE.G_MessageBox_Input_Purchase); } }
    public AcUIG_ToolTipBox             p_tooltipBox                    { get { return GetGlobalUI<AcUIG_ToolTipBox>(AcE_UI_SCENE.G_TooltipBox); } }
    public AcUIG_Door                   p_door                          { get { return GetGlobalUI<AcUIG_Door>(AcE_UI_SCENE.G_Door); } }
	/// <summary>
	/// In the start scene these three return the components found by SetStartSceneUI, which are
	/// null until it runs. In every other scene they return the global copies, loading them when
	/// needed.
	/// </summary>
	public AcUIG_MessageBox				p_messageBox									{ get { return AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.StartScene) ? p_s_messageBox : GetGlobalUI<AcUIG_MessageBox>(AcE_UI_SCENE.G_MessageBox); } }
    public AcUIG_Loading                p_loading                       { get { return AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.StartScene) ? p_s_loading : GetGlobalUI<AcUIG_Loading>(AcE_UI_SCENE.G_Loading); } }
    public AcUIG_FadeInOut				p_fadeInOut										{ get { return AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.StartScene) ? p_s_fadeInOut : GetGlobalUI<AcUIG_FadeInOut>(AcE_UI_SCENE.G_FadeInOut); } }

    public AcUIG_Loading                p_s_loading                     { get; private set; }
    public AcUIG_MessageBox             p_s_messageBox                  { get; private set; }
    public AcUIG_FadeInOut              p_s_fadeInOut                   { get; private set; }
    public AcUIS_StartSceneUI			p_startUI			            { get; private set; }

	/// <summary>
	/// Scene getters only read _sceneUIDic and never load anything. They return null when the key
	/// is absent, when the screen has not been loaded by ChangeScene yet, or when the stored screen
	/// is not of the requested type.
	/// </summary>
	public AcUIL_LobbyGlobalUI			p_lobbyGlobalUI								{ get { return GetGlobalUI<AcUIL_LobbyGlobalUI>(AcE_UI_SCENE.G_LobbyGlobalUI); } }
	public AcUIL_Lobby					p_lobbyUI											{ get { return GetSceneUI<AcUIL_Lobby>(AcE_UI_SCENE.L_Lobby); } }
	public AcUIL_Shop					p_shopUI											{ get { return GetSceneUI<AcUIL_Shop>(AcE_UI_SCENE.L_Shop); } }
	public AcUIL_Character				p_characterrUI										{ get { return GetSceneUI<AcUIL_Character>(AcE_UI_SCENE.L_Character); } }
	public AcUIL_CharacterDetail		p_characterDetailUI									{ get { return GetSceneUI<AcUIL_CharacterDetail>(AcE_UI_SCENE.L_Character_Detail); } }
	public AcUIL_Collection				p_collectionUI										{ get { return GetSceneUI<AcUIL_Collection>(AcE_UI_SCENE.L_Collection); } }
	public AcUIL_Experiment				p_experimentUI										{ get { return GetSceneUI<AcUIL_Experiment>(AcE_UI_SCENE.L_Experiment); } }
    public AcUIL_Experiment_Perk_Edit	p_experimentPerkEditUI								{ get { return GetSceneUI<AcUIL_Experiment_Perk_Edit>(AcE_UI_SCENE.L_Experiment_Perk_Edit); } }
	public AcUIL_Community				p_communityUI										{ get { return GetSceneUI<AcUIL_Community>(AcE_UI_SCENE.L_Community); } }
    public AcUIL_Dictionary             p_dictionaryUI                                      { get { return GetSceneUI<AcUIL_Dictionary>(AcE_UI_SCENE.L_Dictionary); } }
    public AcUIL_Technology				p_technologyUI										{ get { return GetSceneUI<AcUIL_Technology>(AcE_UI_SCENE.L_Technology); } }
	public AcUIL_TechnologyGacha		p_technologyGachaUI									{ get { return GetSceneUI<AcUIL_TechnologyGacha>(AcE_UI_SCENE.L_TechnologyGacha); } }
	public AcUIL_TechnologyBearPoint	p_technologyBearPointUI								{ get { return GetSceneUI<AcUIL_TechnologyBearPoint>(AcE_UI_SCENE.L_TechnologyBearPoint); } }
	public AcUIL_TrainingRoom			p_trainingRoomUI									{ get { return GetSceneUI<AcUIL_TrainingRoom>(AcE_UI_SCENE.L_TrainingRoom); } }
	public AcUIL_Profile				p_profileUI											{ get { return GetSceneUI<AcUIL_Profile>(AcE_UI_SCENE.L_Profile); } }
	public AcUIL_GameReady				p_gameReadyUI        								{ get { return GetSceneUI<AcUIL_GameReady>(AcE_UI_SCENE.L_GameReady); } }
	public AcUIL_GameWaiting			p_gameWaitingUI        								{ get { return GetSceneUI<AcUIL_GameWaiting>(AcE_UI_SCENE.L_GameWaiting); } }
    public AcUIL_ResearchRoom			p_researchRoom										{ get { return GetSceneUI<AcUIL_ResearchRoom>(AcE_UI_SCENE.L_ResearchRoom); } }
    public AcUIL_SDRoom                 p_sdRoom                                            { get { return GetSceneUI<AcUIL_SDRoom>(AcE_UI_SCENE.L_SDRoom); } }
    public AcUIL_AglaiaPassArchive      p_aglaiaPassArchive                                 { get { return GetSceneUI<AcUIL_AglaiaPassArchive>(AcE_UI_SCENE.L_AglaiaPass_Archive); } }
    public AcUIL_AglaiaPassDetail       p_aglaiaPassDetail                                  { get { return GetSceneUI<AcUIL_AglaiaPassDetail>(AcE_UI_SCENE.L_AglaiaPass_Detail); } }
    public AcUIL_Tournament             p_tournament                                        { get { return GetSceneUI<AcUIL_Tournament>(AcE_UI_SCENE.L_Tournament); } }
    public AcUIL_TournamentRank         p_tournamentRank                                    { get { return GetSceneUI<AcUIL_TournamentRank>(AcE_UI_SCENE.L_TournamentRank); } }
    public AcUIL_TournamentShop         p_tournamentShop                                    { get { return GetSceneUI<AcUIL_TournamentShop>(AcE_UI_SCENE.L_TournamentShop); } }
    public AcUIL_Quest					p_quest					{ get { return GetSceneUI<AcUIL_Quest>(AcE_UI_SCENE.L_Quest); } }
	public AcUIL_Ranking				p_ranking    			{ get { return GetSceneUI<AcUIL_Ranking>(AcE_UI_SCENE.L_Ranking); } }
	public AcUIL_MockTest				p_mockTest										{ get { return GetSceneUI<AcUIL_MockTest>(AcE_UI_SCENE.L_MockTest); } }
    public AcUIL_MailBox				            p_mailbox											{ get { return GetSceneUI<AcUIL_MailBox>(AcE_UI_SCENE.L_MailBox); } }
	
	public void Initialize()
	{
		// The camera is looked up before the size is measured, so p_uiRootCamera is ready for
		// later anchor refreshes.
		SetScreenCamera();
		SetUIScreenSize();
	}

	public void Update()
	{
		// Unity reports the Android back button as Escape, so both inputs go through OnBack.
		if (Input.GetKeyUp(KeyCode.Escape))
			OnBack();
		// Only the camera lookup is redone on resize. _uiScreenSize is measured once, in
		// Initialize.
		if (_screenOrgWidth != Screen.width ||
			_screenOrgHeight != Screen.height)
		{
			_screenOrgWidth = Screen.width;
			_screenOrgHeight = Screen.height;
			SetScreenCamera();
		}
	}

    public void SetScreenCamera()
	{
        // Pad detection uses the main camera, not the UI camera. This line throws if there is no
        // camera tagged MainCamera.
        p_isPadScreen = Camera.main.aspect < 1.4f;
        float width = UI_SCREEN_WIDTH / Screen.width;
        float height = UI_SCREEN_HEIGHT / Screen.height;

        // When _goUIRoot is null the method returns early and leaves p_uiRootCamera holding its
        // previous camera.
        if (_goUIRoot != null)
			_goUIRoot = AcGameObject.FindChild(_goUIRoot, "Camera");
		if (_goUIRoot == null)
			return;
		Camera objCam = _goUIRoot.GetComponent<Camera>();
        p_uiRootCamera = objCam;
	}

    private void SetUIScreenSize()
    {
        // These fall back to the reference size when there is no UIRoot, or no child "Camera"
        // under it.
        float width = UI_SCREEN_WIDTH;
        float height = UI_SCREEN_HEIGHT;

        UIRoot rootObj = GameObject.FindObjectOfType<UIRoot>();

        if (rootObj != null)
        {
            Camera uiCamera = AcGameObject.FindComponent<Camera>(rootObj.gameObject, "Camera", false);
            if (uiCamera != null)
            {
                // The camera's pixel rectangle corners are converted to world space, then into
                // UIRoot local space, and rounded to whole units.
                var rect = uiCamera.pixelRect;
                Vector3 min = new Vector3(rect.xMin, rect.yMin, 0);
                Vector3 max = new Vector3(rect.xMax, rect.yMax, 0);

                min = uiCamera.ScreenToWorldPoint(min);
                max = uiCamera.ScreenToWorldPoint(max);

                min = rootObj.transform.InverseTransformPoint(min); 
                min.x = Mathf.RoundToInt(min.x);
                min.y = Mathf.RoundToInt(min.y);

                max = rootObj.transform.InverseTransformPoint(max);
                max.x = Mathf.RoundToInt(max.x);
                max.y = Mathf.RoundToInt(max.y);

                // Summing absolute values assumes the root's origin lies between the two corners.
                // For example, corners at x = -683 and 683 give a width of 1366.
                width = (int)(Mathf.Abs(min.x) + Mathf.Abs(max.x));
                height = (int)(Mathf.Abs(min.y) + Mathf.Abs(max.y));
            }
        }

        _uiScreenSize = new Vector2(width, height);
    }

    public Vector3 GetIncreaseUIScreenSizeForRootSize()
    {
        // Example: a measured size of 1366x768 returns (86, 48, 0). The Vector2 result becomes a
        // Vector3 with z = 0.
        return _uiScreenSize - new Vector2(UI_SCREEN_WIDTH, UI_SCREEN_HEIGHT);
    }

    //----------------------------------------------------------------------------
    public void OnBack()
	{
		// The back key does nothing in battle or AglaiaStory scenes. After that, the first handler
		// below that consumes the press ends the method, so the order here sets the priority.
		if (AcSingleton<AcGameManager>.Instance.IsLoadedBattleScene() || AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.AglaiaStory))
			return;
		// Reading p_messageBox or p_tooltipBox outside the start scene can load that global UI as
		// a side effect of GetGlobalUI.
		if (p_messageBox != null && p_messageBox.OnBack())
			return;
        if (p_tooltipBox != null && p_tooltipBox.OnBack())
            return;
        // While a loading screen is showing, the press is swallowed rather than passed on.
        if (p_loading != null && p_loading.p_isLoading)
			return;
        if (AcSingleton<AcNaninovelManager>.Instance.p_isInitialized)
            return;
        // In the start scene the only back action is the quit prompt. Popups, global UIs and scene
        // screens are not consulted.
        if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.StartScene))
        {
            QuitApplicationMessageBox();
            return;
        }

        if (AcSingleton<AcUIPopupManager>.Instance.OnBack())
			return;
        // All open lobby popup panels are closed at once, and this counts as handling the press.
        if (AcSingleton<LobbyPanelManager>.Instance.IsOpenedPopupPanel(true))
        {
            AcSingleton<LobbyPanelManager>.Instance.closeAllPopupPanel();
            return;
        }

        // The loop walks a copy of the values, so a global UI's OnBack can add or remove entries
        // in _globalUIDic without breaking the enumeration.
        Dictionary<int, AcUIGlobal>.ValueCollection values = new Dictionary<int, AcUIGlobal>(_globalUIDic).Values;
		foreach(AcUIGlobal ui in values)
		{
			if (ui == null)
				continue;
			if (ui.OnBack())
				return;
		}
        AcUIScene uiScene = null;
        // The current scene's screen gets the press only after every global UI has declined it.
        _sceneUIDic.TryGetValue(_curUIScene, out uiScene);
		if (uiScene != null && uiScene.OnBack())
			return;

        // If nothing consumed the press, navigation moves to the reserved scene, or to the lobby,
        // or shows the quit prompt.
        MovePrevScene();
	}

	//----------------------------------------------------------------------------
	public AcUIScene GetSceneUI(AcE_UI_SCENE type)
	{
		// Returns null both for a key that was never registered and for a prefilled slot that has
		// not been loaded yet.
		if (!_sceneUIDic.ContainsKey((int)type))
			return null;
		return _sceneUIDic[(int)type];
	}

	//----------------------------------------------------------------------------
	public void SetStartSceneUI(AcUIS_StartSceneUI ui)
	{
		// The start-scene UI must have children named UIS_Loading, UIS_MessageBox and
		// UIS_FadeInOut. These become the start-scene versions of p_loading, p_messageBox and
		// p_fadeInOut.
		p_startUI = ui;
        p_s_loading = AcGameObject.FindChild(p_startUI.gameObject, "UIS_Loading").GetComponent<AcUIG_Loading>();
		p_s_messageBox = AcGameObject.FindChild(p_startUI.gameObject, "UIS_MessageBox").GetComponent<AcUIG_MessageBox>();
		p_s_fadeInOut = AcGameObject.FindChild(p_startUI.gameObject, "UIS_FadeInOut").GetComponent<AcUIG_FadeInOut>();
	}

	//----------------------------------------------------------------------------
	public void QuitApplicationMessageBox()
	{
		// Only YES quits the application. Any other answer just closes the box.
		p_messageBox.ShowMessage(LocalizationDB.Dynamic("게임을 종료하시겠습니까?"), LocalizationDB.Dynamic("종료"), AcE_MESSAGE_BOX_TYPE.YES_NO, delegate(AcE_MESSAGE_BOX_CONFIRM_TYPE type) {
			if(type == AcE_MESSAGE_BOX_CONFIRM_TYPE.YES)
				AcSingleton<AcGameManager>.Instance.QuitApplication();
		});
	}

	//----------------------------------------------------------------------------
	public GameObject CreateUI(Transform parant, string prefab)
	{
		// The instance is renamed to the prefab string, which replaces Unity's "(Clone)" suffix.
		// It is then parented with a zero local position. If loading fails, null is returned and
		// nothing is parented.
		GameObject goUI = AcSingleton<AcResourceManager>.Instance.LoadInstantiate<GameObject>(prefab);
		if (goUI != null)
		{
			goUI.name = prefab;
			AcUIUtill.SetParent(goUI, parant, AcUIUtill.AcE_InitializeType.ZeroPositionStays);
		}
		return goUI;
	}

	//----------------------------------------------------------------------------
	public T CreateUI<T>(Transform parent, string prefab, bool addComponent = true) where T : Component
	{
		// Returns null when the prefab fails to load. If the component is missing, it is added
		// only when addComponent is true; otherwise null is returned.
		GameObject go = CreateUI(parent, prefab);
		if(go == null)
			return null;
		T ui = go.GetComponent<T>();
		if (ui == null)
		{
			if(addComponent)
				ui = go.AddComponent<T>();
		}
		return ui;
	}

	//----------------------------------------------------------------------------
	public void CreateGlobalUI()
	{
		// Does nothing in the start scene. That scene uses the start-scene UI copies instead of
		// the global root.
		if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.StartScene))
			return;
		if(_goUIGlobal == null)
		{
			string prefab = "UI_Global";
			// The global root is created once and survives scene loads. The camera lookup is
			// redone right after it is created.
			_goUIGlobal = AcSingleton<AcResourceManager>.Instance.LoadGlobalInstantiate(prefab);
			_goUIGlobal.name = prefab;
			DontDestroyOnLoad(_goUIGlobal);
			SetScreenCamera();
		}
		// This private overload's start-scene case is never reached from here, because of the
		// early return above, so only the lobby list is deleted. Those UIs are rebuilt lazily on
		// their next access.
		CreateGlobalUI(_goUIGlobal);
	}

	//----------------------------------------------------------------------------
	public void CreateSceneUI()
	{
		// Order matters here. Global UIs are handled first, then stale scene entries are dropped,
		// the root and camera are ensured, and any reservation is cleared before the slots for the
		// new game scene are prefilled.
		CreateGlobalUI();
        _sceneUIDic.Clear();
       
        if (_goUIRoot == null)
        {
            string prefab = "UI_Root";
            // Unlike UI_Global, this root is not marked DontDestroyOnLoad.
            _goUIRoot = Instantiate(AcSingleton<AcResourceManager>.Instance.LoadPrefab(prefab)) as GameObject;
            _goUIRoot.name = prefab;
        }
        SetScreenCamera();
		ResetPrevScene();
		CreateSceneUI(_goUIRoot);
    }

	//----------------------------------------------------------------------------
	private void DeleteGlobalUI(AcE_UI_SCENE[] types)
	{
		// Destroys each listed global UI and removes its key, so GetGlobalUI will build a new one
		// on next access. Keys that are absent, or that hold null, are left unchanged.
		for (int ii = 0; ii < types.Length; ii++)
		{
			AcUIGlobal ui = null;
			int key = (int)types[ii];
			_globalUIDic.TryGetValue(key, out ui);
			if (ui != null)
			{
				Destroy(ui.gameObject);
				_globalUIDic[(int)types[ii]] = null;
				_globalUIDic.Remove(key);
			}
		} // for
	}

	//----------------------------------------------------------------------------
	private void CreateGlobalUI(GameObject goUI)
	{
		// The active scene's build index is cast straight to AcE_GAMESCENE_TYPE, so the enum
		// values must match the scene order in the build settings.
		AcE_GAMESCENE_TYPE eGameScene = (AcE_GAMESCENE_TYPE)SceneManager.GetActiveScene().buildIndex;
		switch (eGameScene)
		{
		case AcE_GAMESCENE_TYPE.StartScene:
			AcE_UI_SCENE[] StartScenes ={
				AcE_UI_SCENE.G_MessageBox,
                AcE_UI_SCENE.G_MessageBox_Input,
                AcE_UI_SCENE.G_MessageBox_Input_Purchase,
                AcE_UI_SCENE.G_Loading,
				AcE_UI_SCENE.G_FadeInOut,
				AcE_UI_SCENE.G_Door,
                AcE_UI_SCENE.G_TooltipBox,
				AcE_UI_SCENE.G_LobbyGlobalUI
			};
			DeleteGlobalUI(StartScenes);
			break;
		case AcE_GAMESCENE_TYPE.LobbyScene:
			AcE_UI_SCENE[] LobbyScenes ={
				AcE_UI_SCENE.G_MessageBox,
                AcE_UI_SCENE.G_MessageBox_Input,
                AcE_UI_SCENE.G_MessageBox_Input_Purchase,
                AcE_UI_SCENE.G_Loading,
				AcE_UI_SCENE.G_FadeInOut,
				AcE_UI_SCENE.G_Door,
                AcE_UI_SCENE.G_TooltipBox,
                AcE_UI_SCENE.G_LobbyGlobalUI
			};
			DeleteGlobalUI(LobbyScenes);
			break;
		}
	}

    //---------------------------------------------------------------------------
    private AcUIGlobal LoadUIGlobal<T>(AcE_UI_SCENE type) where T : Component
	{
		// The game scene is read again here because the message box and loading prefabs use UIS_
		// variants while the start scene is active.
		AcE_GAMESCENE_TYPE gameSceneType = (AcE_GAMESCENE_TYPE)SceneManager.GetActiveScene().buildIndex;
		string prefab = string.Empty;
		switch (type)
		{
		case AcE_UI_SCENE.G_MessageBox:		prefab = gameSceneType == AcE_GAMESCENE_TYPE.StartScene ? "UIS_MessageBox" : "UIG_MessageBox"; break;
        case AcE_UI_SCENE.G_MessageBox_Input: prefab = "UIG_MessageBox_Input"; break;
        case AcE_UI_SCENE.G_MessageBox_Input_Purchase: prefab = "UIG_MessageBox_Input_Purchase"; break;
        case AcE_UI_SCENE.G_Loading:		prefab = gameSceneType == AcE_GAMESCENE_TYPE.StartScene ? "UIS_Loading" : "UIG_Loading"; break;
		case AcE_UI_SCENE.G_TooltipBox:		prefab = "UIG_TooltipBox"; break;
		case AcE_UI_SCENE.G_FadeInOut:		prefab = "UIG_FadeInOut"; break;
        case AcE_UI_SCENE.G_Door:		    prefab = "UIG_Door"; break;
        case AcE_UI_SCENE.G_LobbyGlobalUI:  prefab = "UIL_LobbyGlobalUI"; break;
        }

		// Without the global root nothing is loaded. An existing key is returned as stored, even
		// if it holds null. A component that is not an AcUIGlobal is stored as null.
		if (_goUIGlobal == null)
			return null;
		if (!_globalUIDic.ContainsKey((int)type))
		{
			_globalUIDic.Add((int)type, LoadSceneUI<T>(prefab, true) as AcUIGlobal);
		}
		return _globalUIDic[(int)type];
	}

	//----------------------------------------------------------------------------
	private void CreateSceneUI(GameObject goUI)
	{
        Scene activeScene = SceneManager.GetActiveScene();
        AcE_GAMESCENE_TYPE gameSceneType = (AcE_GAMESCENE_TYPE)activeScene.buildIndex;
		switch (gameSceneType)
		{
		case AcE_GAMESCENE_TYPE.StartScene:
			// The start scene reserves a single slot and loads nothing. Its screen is registered
			// through SetStartSceneUI instead.
			for (int ii = (int)AcE_UI_SCENE.S_StartSceneUI; ii <= (int)AcE_UI_SCENE.S_StartSceneUI; ii++)
				_sceneUIDic.Add(ii, null);
			break;
		case AcE_GAMESCENE_TYPE.LobbyScene:
            // Every lobby enum value from L_Lobby through L_ResearchRoomGamble gets a null slot.
            // Add cannot hit a duplicate key because the dictionary was just cleared. Only the
            // lobby and game-waiting screens are loaded eagerly.
            for (int ii = (int)AcE_UI_SCENE.L_Lobby; ii <= (int)AcE_UI_SCENE.L_ResearchRoomGamble; ii++)
                _sceneUIDic.Add(ii, null);
			_sceneUIDic[(int)AcE_UI_SCENE.L_Lobby] = LoadUI(AcE_UI_SCENE.L_Lobby);
			_sceneUIDic[(int)AcE_UI_SCENE.L_GameWaiting] = LoadUI(AcE_UI_SCENE.L_GameWaiting);
			break;
		} // switch
	}

	//----------------------------------------------------------------------------
	private AcUIScene LoadUI(AcE_UI_SCENE type)
	{
		// Maps each scene enum to its component type and prefab name. Unmatched types return null
		// and are not given SetData.
		AcUIScene ui = null;
		switch (type)
		{
		case AcE_UI_SCENE.S_StartSceneUI:		ui = LoadSceneUI<AcUIS_StartSceneUI>("UIS_StartSceneUI"); break;
		case AcE_UI_SCENE.L_Lobby:				ui = LoadSceneUI<AcUIL_Lobby>("UIL_Lobby"); break;
		case AcE_UI_SCENE.L_Shop:				ui = LoadSceneUI<AcUIL_Shop>("UIL_Shop"); break;
		case AcE_UI_SCENE.L_Character:			ui = LoadSceneUI<AcUIL_Character>("UIL_Character"); break;
		case AcE_UI_SCENE.L_Character_Detail:	ui = LoadSceneUI<AcUIL_CharacterDetail>("UIL_CharacterDetail"); break;
		case AcE_UI_SCENE.L_Collection:			ui = LoadSceneUI<AcUIL_Collection>("UIL_Collection"); break;
		case AcE_UI_SCENE.L_Experiment:			ui = LoadSceneUI<AcUIL_Experiment>("UIL_Experiment"); break;
		case AcE_UI_SCENE.L_Experiment_Perk_Edit:		ui = LoadSceneUI<AcUIL_Experiment_Perk_Edit>("UIL_Experiment_Perk_Edit"); break;
		case AcE_UI_SCENE.L_Community:			ui = LoadSceneUI<AcUIL_Community>("UIL_Community"); break;
        case AcE_UI_SCENE.L_Dictionary: ui = LoadSceneUI<AcUIL_Dictionary>("UIL_Dictionary"); break;
        case AcE_UI_SCENE.L_Technology:         ui = LoadSceneUI<AcUIL_Technology>("UIL_Technology"); break;
		case AcE_UI_SCENE.L_TechnologyGacha:	ui = LoadSceneUI<AcUIL_TechnologyGacha>("UIL_TechnologyGacha"); break;
		case AcE_UI_SCENE.L_TechnologyBearPoint:	ui = LoadSceneUI<AcUIL_TechnologyBearPoint>("UIL_TechnologyBearPoint"); break;
		case AcE_UI_SCENE.L_TrainingRoom:		ui = LoadSceneUI<AcUIL_TrainingRoom>("UIL_TrainingRoom"); break;
		case AcE_UI_SCENE.L_Profile:			ui = LoadSceneUI<AcUIL_Profile>("UIL_Profile"); break;
		case AcE_UI_SCENE.L_GameReady:			ui = LoadSceneUI<AcUIL_GameReady>("UIL_GameReady"); break;
		case AcE_UI_SCENE.L_GameWaiting:			ui = LoadSceneUI<AcUIL_GameWaiting>("UIL_GameWaiting"); break;
            case AcE_UI_SCENE.L_ResearchRoom: ui =      LoadSceneUI<AcUIL_ResearchRoom>("UIL_ResearchRoom"); break;
            case AcE_UI_SCENE.L_SDRoom: ui =      LoadSceneUI<AcUIL_SDRoom>("UIL_SDRoom"); break;
            case AcE_UI_SCENE.L_AglaiaPass_Archive: ui =      LoadSceneUI<AcUIL_AglaiaPassArchive>("UIL_AglaiaPass_Archives"); break;
            case AcE_UI_SCENE.L_AglaiaPass_Detail: ui =      LoadSceneUI<AcUIL_AglaiaPassDetail>("UIL_AglaiaPass"); break;
            case AcE_UI_SCENE.L_Tournament: ui =      LoadSceneUI<AcUIL_Tournament>("UIL_Tournament"); break;
            case AcE_UI_SCENE.L_TournamentRank: ui =      LoadSceneUI<AcUIL_TournamentRank>("UIL_TournamentRank"); break;
            case AcE_UI_SCENE.L_TournamentShop: ui =      LoadSceneUI<AcUIL_TournamentShop>("UIL_TournamentShop"); break;
            case AcE_UI_SCENE.L_Quest:			ui = LoadSceneUI<AcUIL_Quest>("UIL_Quest"); break;
		case AcE_UI_SCENE.L_Ranking:			ui = LoadSceneUI<AcUIL_Ranking>("UIL_Ranking"); break;
		case AcE_UI_SCENE.L_MockTest:           ui = LoadSceneUI<AcUIL_MockTest>("UIL_MockTest"); break;
			case AcE_UI_SCENE.L_MailBox:            ui = LoadSceneUI<AcUIL_MailBox>("UIL_MailBox"); break;
		}
        // SetData hands the screen its own enum value.
        if (ui != null)
            ui.SetData(type);
		return ui;
	}


    private T LoadSceneUI<T>(string strPrefab, bool isGlobal = false) where T : Component
    {
        GameObject goUI = null;
        if (isGlobal)
        {
            goUI = AcSingleton<AcResourceManager>.Instance.LoadGlobalInstantiate(strPrefab);
        }
        else
        {
            goUI = AcSingleton<AcResourceManager>.Instance.LoadInstantiate<GameObject>(strPrefab);
        }
        // Global UIs go under the persistent root and scene UIs under _goUIRoot, in both cases
        // with a zero local position.
        AcUIUtill.SetParent(goUI, isGlobal ? _goUIGlobal.transform : _goUIRoot.transform, AcUIUtill.AcE_InitializeType.ZeroPositionStays);

        // Check Camera Reference
        RefreshUIAnchor(goUI, isGlobal);

        // Returns null when the prefab has no component of type T.
        return goUI.GetComponent<T>();
    }

    public void RefreshUIAnchor(GameObject root, bool isGlobal = false)
    {
        // Scene UIs have every UIAnchor tied to p_uiRootCamera. Global UIs have it set to null.
        // Every anchor is enabled again afterward.
        List<UIAnchor> uiAnchors = new List<UIAnchor>();
        AcGameObject.FindComponentsInchild<UIAnchor>(root, ref uiAnchors);
        Camera orgUICamera = isGlobal == false ? p_uiRootCamera : null;
        foreach (UIAnchor uiAnchor in uiAnchors)
        {
            uiAnchor.uiCamera = orgUICamera;

            uiAnchor.enabled = true;
        }
    }

    //----------------------------------------------------------------------------
    private T GetSceneUI<T>(AcE_UI_SCENE eType) where T : Component
	{
		if (!_sceneUIDic.ContainsKey((int)eType))
			return null;
		// The "as T" cast yields null, rather than throwing, when the stored screen is a different
		// type.
		return _sceneUIDic[(int)eType] as T;
	}

	//----------------------------------------------------------------------------
	private T GetGlobalUI<T>(AcE_UI_SCENE eType) where T : Component
	{
		int key = (int)eType;
		// First access loads the UI. If the entry then holds null, the key is removed and one more
		// load is tried. Because of Unity's == operator, a destroyed object also counts as null
		// and gets rebuilt. The result can still be null when the global root is missing.
		if (!_globalUIDic.ContainsKey(key))
			LoadUIGlobal<T>(eType);
        AcUIGlobal globalUI = null;
        _globalUIDic.TryGetValue(key, out globalUI);

        if (globalUI == null)
        {
			_globalUIDic.Remove(key);
			LoadUIGlobal<T>(eType);
		}
		else
		{
			return globalUI as T;
		}
        

		if (!_globalUIDic.TryGetValue(key, out globalUI))
			return null;
		return globalUI as T;
	}

	//----------------------------------------------------------------------------
	public void ChangeScene(AcE_UI_SCENE type, AcE_UI_PART part = AcE_UI_PART.None)
	{
        // A true result from CheckChangeScene blocks the change completely: no state changes and
        // no callback fires.
        if (CheckChangeScene(type)) // 팀 대기중에 입장 불가
            return;

        // The requested part may be replaced here, for example to pick an available roulette or
        // tournament stage.
        part = CheckChangePart(type, part);

		int curScene = (int)type;
        int curPart = (int)part;
        
        // Re-requesting the current scene and part does nothing, so the callback does not fire and
        // the sleep timeout is not touched.
        if (_curUIScene == curScene && _curUIPart == curPart)
            return;

		// Only a scene switch hides every scene screen, closes the old one and closes lobby
		// popups. A part-only change keeps the current screen up.
		if(_curUIScene != curScene)
		{
			foreach (AcUIScene ui in _sceneUIDic.Values)
			{
				if (ui == null || ui.gameObject == null)
					continue;
				ui.gameObject.SetActive(false);
			}
			if(_sceneUIDic.ContainsKey(_curUIScene) && _sceneUIDic[_curUIScene] != null)
				_sceneUIDic[_curUIScene].CloseScene();
			AcSingleton<LobbyPanelManager>.Instance.closeAllPopupPanel();
		}

		// Global UIs are told about every change, whether it is a scene switch or a part-only
		// change.
		foreach (AcUIGlobal ui in _globalUIDic.Values)
		{
			if (ui == null)
				continue;
			ui.ChangeScene(type, part);
		}

		// Missing keys are added through the indexer, so scenes outside the prefilled range can
		// still be loaded.
		if (!_sceneUIDic.ContainsKey(curScene) || _sceneUIDic[curScene] == null)
			_sceneUIDic[curScene] = LoadUI((AcE_UI_SCENE)curScene);
		if(_sceneUIDic[curScene] != null)
		{
			if(_sceneUIDic[curScene].gameObject != null)
				_sceneUIDic[curScene].gameObject.SetActive(true);
			// The screen receives the old part and the new part. _curUIPart must still hold the
			// old value here, so the fields are updated only after this call.
			_sceneUIDic[curScene].ChangeScene(_curUIPart, curPart);
		}
		_curUIScene = curScene;
		_curUIPart = curPart;
		if (p_changeSceneCallBack != null)
			p_changeSceneCallBack(type);
		// The screen timeout is turned off after every successful change.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

    #region |    .etc Logic 이벤트, 티켓과 같은 특수 기능    |

    /// <summary>
    /// Returns true to block the move. The check only applies while the team room list is non-empty
    /// and the local user is in it, the current screen is the game-ready team room, and team
    /// matching has not started.
    /// </summary>
    private bool CheckChangeScene(AcE_UI_SCENE type)
    {
        // 팀 대기중 씬 이동 허용 여부 확인
        if((object)AcSingleton<AcNetworkManager>.Instance.p_teamRoomUserList != null && AcSingleton<AcNetworkManager>.Instance.p_teamRoomUserList.Count > 0) // 팀대기중
        {
            if (AcSingleton<AcNetworkManager>.Instance.p_teamRoomUserList.Find(x => x.userNum == AcSingleton<AcPlayerInfo>.Instance.p_user.userNum) == null) // 팀원이 아니면
                return false;

            if (p_curUIScene == AcE_UI_SCENE.L_GameReady && p_curUIPart == AcE_UI_PART.L_GameReady_TeamRoom)
            {
                if (MatchingSocket.inst != null && MatchingSocket.inst.p_startTeamMatching)  // readygame 상태이면
                    return false;

                if (type == AcE_UI_SCENE.L_Lobby) // 로비로 나가려면
                {
                    // Moving to the lobby shows a confirm box and is still blocked for now. On OK,
                    // the room is flagged for exit and any waiting match is cancelled.
                    p_messageBox.ShowMessageFromGameText("LOBBY_START_READY_TEAM_SP_01", AcE_MESSAGE_BOX_TYPE.OK_CANCEL, delegate (AcE_MESSAGE_BOX_CONFIRM_TYPE boxType) {
                        if (boxType == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                        {
                            p_gameReadyUI.p_partTeamRoom.p_isExit = true;
                            if (p_lobbyGlobalUI.p_matchingUI.IsWaiting(false))
                            {
                                p_lobbyGlobalUI.p_matchingUI.CancelMatch();
                            }
                        }
                    });
                    return true;
                }
                else if (type != AcE_UI_SCENE.L_GameReady)
                {
                    p_messageBox.ShowMessageFromGameText("LOBBY_START_READY_TEAM_SP_02", AcE_MESSAGE_BOX_TYPE.OK);
                    return true;
                }

            }
        }

		return false;
    }

    public AcE_UI_PART CheckChangePart(AcE_UI_SCENE scene, AcE_UI_PART part)
    {
        if (scene == AcE_UI_SCENE.L_Technology)
        {
            // For the technology scene, a request for the season part (or no part) is redirected
            // when the season roulette is off schedule. It goes to the Aglaia part if that
            // roulette is on schedule, otherwise to mileage.
            if ((part == AcE_UI_PART.L_Technology_Season || part == AcE_UI_PART.None) && !GameDB.product.CheckSchedule(AcE_ROULETTE_TYPE.SEASON_ROULETTE))
            {
                if (GameDB.product.CheckSchedule(AcE_ROULETTE_TYPE.AGLAIA_ROULETTE))
                    part = AcE_UI_PART.L_Technology_Aglaia;
                else
                    part = AcE_UI_PART.L_Technology_Mileage;
            }
        }
        else if (scene == AcE_UI_SCENE.L_Tournament)
        {
            // For the tournament scene, the requested part is always overridden. The rule uses
            // "&&" binding tighter than "||": the preliminary part is chosen when the user has not
            // participated, or has participated(1) and dropped out of the previous stage.
            // Otherwise the final part is chosen. Once the tournament has ended, preliminary is
            // always chosen.
            if (!AcSingleton<AcTournamentManager>.Instance.IsEnd())
            {
                // 토너먼트 파티 코드가 다른 경우도 포함
                if (!AcSingleton<AcTournamentManager>.Instance.p_summary.IsParticipated() ||
                    AcSingleton<AcTournamentManager>.Instance.p_summary.IsParticipated(1) && AcSingleton<AcTournamentManager>.Instance.IsDropOutForPrevStage())
                    part = AcE_UI_PART.L_Tournament_Preliminary;
                else
                    part = AcE_UI_PART.L_Tournament_Final;
            }
            else
            {
                part = AcE_UI_PART.L_Tournament_Preliminary;
            }
        }

        return part;
    }

    #endregion |-------------------------------------------------------------------|

    //---------------------------------------------------------------------------
    public void SetReservationScene()
	{
		// Reserves the current scene and part, so a later back press returns to them.
		SetReservationScene((AcE_UI_SCENE)_curUIScene, (AcE_UI_PART)_curUIPart);
	}

	//---------------------------------------------------------------------------
	public void SetReservationScene(AcE_UI_SCENE type, AcE_UI_PART iPart = AcE_UI_PART.None)
	{
		// A reservation is ignored while no scene is set, such as before the first ChangeScene or
		// after CloseUI.
		if (_curUIScene == 0)
			return;
		_reservationScene = type;
		_reservationPart = iPart;
	}

    //---------------------------------------------------------------------------
    public void MovePrevScene()
	{
        // Back navigation only works in the lobby game scene.
        if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene) == false)
            return;

        if(_reservationScene != AcE_UI_SCENE.None)
		{
			// The reservation is cleared after the ChangeScene call, even if CheckChangeScene
			// blocked that change.
			ChangeScene(_reservationScene, _reservationPart);
			ResetPrevScene();
		}
		else
		{
			if (p_curUIScene == AcE_UI_SCENE.L_Lobby)
			{
				// In the lobby with nothing reserved, the quit prompt appears unless a tutorial is
				// running.
				if (AcSingleton<AcTutorialManager>.Instance.p_isRunning)
					return;
				QuitApplicationMessageBox();
			}
            else
            {
                ChangeScene(AcE_UI_SCENE.L_Lobby);
            }
		}
	}

	//---------------------------------------------------------------------------
	public void ResetPrevScene()
	{
		_reservationScene = AcE_UI_SCENE.None;
		_reservationPart = AcE_UI_PART.None;
	}

	//----------------------------------------------------------------------------
	public void CloseUI()
	{
		// Closes the current screen and clears the current scene and both callbacks. Loaded
		// screens stay in _sceneUIDic.
		if (_sceneUIDic.ContainsKey(_curUIScene) && _sceneUIDic[_curUIScene] != null)
			_sceneUIDic[_curUIScene].CloseScene();
		_curUIScene = 0;
		_curUIPart = 0;
		p_changeSceneCallBack = null;
		p_updateNotchCallBack = null;
	}

	//----------------------------------------------------------------------------
	public void CreateTexture(UITexture uiTex, string texName)
	{
		// An empty name leaves the texture unchanged. Otherwise ".png" is appended, and
		// UI_Mark.png is used when that load returns no Texture2D.
		if (texName.Length <= 0)
			return;

		Texture2D tex = AcSingleton<AcResourceManager>.Instance.Load(texName + ".png", true) as Texture2D;
		if (tex == null)
			tex = AcSingleton<AcResourceManager>.Instance.Load("UI_Mark.png", true) as Texture2D;
		uiTex.mainTexture = tex;
	}

	//----------------------------------------------------------------------------
	public UITexture CreateTexture(GameObject goTarget, string strTexName)
	{
		// Returns the target's UITexture, which is the one the texture was just assigned to.
		UITexture texture = goTarget.GetComponent<UITexture>();
		CreateTexture(texture, strTexName);
		return texture;
	}

	//----------------------------------------------------------------------------
	public UITexture CreateTexture(GameObject go, string goTarget, string texture)
	{
		// Returns null when no child has the given name.
		GameObject obj = AcGameObject.FindChild(go, goTarget);
		if (obj == null)
			return null;
		return CreateTexture(obj, texture);
	}

	//----------------------------------------------------------------------------
	public void SetUILabel(GameObject go, string label, bool getGameText = true)
	{
		UILabel uiLabel = null;
		// Uses the first UILabel found under the object. The text is passed through
		// LocalizationDB.Dynamic unless getGameText is false.
		AcGameObject.FindComponentInChild(go, ref uiLabel, false);
		if (uiLabel == null)
			return;
		uiLabel.text = getGameText ? LocalizationDB.Dynamic(label) : label;
	}

	//----------------------------------------------------------------------------
	public UILabel SetUILabel(GameObject goUI, string strUI, string strText, bool build_string_key = true)
	{
		if (goUI == null)
			return null;
		UILabel uiLabel = null;
		// Same as above, but the label is looked up by child name, and null is returned when
		// either the object or the label is missing.
		AcGameObject.FindComponent<UILabel>(goUI, strUI, ref uiLabel, false);
		if (uiLabel == null)
			return null;
		uiLabel.text = build_string_key ? LocalizationDB.Dynamic(strText) : strText;
		return uiLabel;
	}

	//----------------------------------------------------------------------------
	public UISprite SetSprite(GameObject goUI, string strUI, string sprName)
	{
		if (goUI == null)
			return null;
		// Finds the named child and defers to the single-object overload, returning null when the
		// parent or child is missing.
		GameObject go = AcGameObject.FindChild(goUI, strUI);
		if (go == null)
			return null;
		return SetSprite(go, sprName);
	}

    public void PadSkinSize(GameObject target, float size = 1.4f, float posY = 100)
    {
        if (target == null)
            return;

        // Only pad screens are changed. The offset is added to the current position, so each
        // repeated call moves the target another posY units up (100 by default).
        if (p_isPadScreen == false)
            return;

        target.transform.localScale = new Vector3(size, size, 1);
        target.transform.localPosition = new Vector3(target.transform.localPosition.x, target.transform.localPosition.y + posY, target.transform.localPosition.z);
    }

	//----------------------------------------------------------------------------
	public UISprite SetSprite(GameObject ui, string sprName)
	{
		UISprite uiSprite = ui.GetComponent<UISprite>();
		// Nothing happens when the sprite already has that name. The scale is saved and restored
		// around MakePixelPerfect so only the widget's size follows the new sprite.
		if (uiSprite != null && uiSprite.spriteName != sprName)
        {
			uiSprite.spriteName = sprName;
			Vector3 scale = uiSprite.gameObject.transform.localScale;
			uiSprite.MakePixelPerfect();
			uiSprite.gameObject.transform.localScale = scale;
		}
		return uiSprite;
	}

	//----------------------------------------------------------------------------
	public GameObject SetGameObjectActive(GameObject goUI, string ui, bool active)
	{
		if (goUI == null)
			return null;
		GameObject go = AcGameObject.FindChild(goUI, ui);
		if (go == null)
			return null;
		// SetActive is called only when the state would actually change. The child is returned
		// either way.
		if (go.activeSelf != active)
			go.SetActive(active);
		return go;
	}

	//----------------------------------------------------------------------------
	public void ChangeMaterial(GameObject ui, string name)
	{
		UITexture texture = ui.GetComponent<UITexture>();
		if (texture == null)
			return;
		// ".mat" is appended to the name. If loading fails, an error is logged and the current
		// material stays.
		Material mat = AcSingleton<AcResourceManager>.Instance.Load(name + ".mat", true) as Material;
		if (mat == null)
		{
			AcLogger.LogError("Loading fail. Material");
			return;
		}
		texture.material = mat;
	}

	//---------------------------------------------------------------------------
	public void ClearGlobalUIWhenStartBattle()
	{
		// Removes the listed global UIs before battle. Loading and the door are not in the list,
		// so they stay loaded. Then assets that are no longer referenced are unloaded.
		AcE_UI_SCENE[] types = {
				AcE_UI_SCENE.G_MessageBox,
                AcE_UI_SCENE.G_MessageBox_Input,
                AcE_UI_SCENE.G_MessageBox_Input_Purchase,
                AcE_UI_SCENE.G_TooltipBox,
                AcE_UI_SCENE.G_FadeInOut,
				AcE_UI_SCENE.G_LobbyGlobalUI
            };
		DeleteGlobalUI(types);
        Resources.UnloadUnusedAssets();
    }

    public void ClearUIWhenStartBattle()
    {
        // Only the battle loading screen is removed from the scene map. The popup manager is also
        // cleared before unused assets are released.
        AcE_UI_SCENE[] types = {
                AcE_UI_SCENE.B_Loading
            };

        for (int ii = 0; ii < types.Length; ii++)
        {
            AcUIScene ui = null;
            int key = (int)types[ii];
            _sceneUIDic.TryGetValue(key, out ui);
            if (ui != null)
            {
                Destroy(ui.gameObject);
                _sceneUIDic[(int)types[ii]] = null;
                _sceneUIDic.Remove(key);
            }
        }
        AcSingleton<AcUIPopupManager>.Instance.Clear();
        Resources.UnloadUnusedAssets();
    }

    public void SetDisplayNotch(float value)
	{
		// Stores the value first, then notifies the listener if one is set. CloseUI drops that
		// listener.
		displayNotchValue = value;
		if (_updateNotchCallBack != null)
			_updateNotchCallBack(value);
	}
}
