/*
 * Base class for in-game panels, working as a per-type singleton that registers with
 * IngamePanelManager and opens and closes with an optional alpha fade. The first instance of each
 * panel type records itself in Awake and joins the manager's list, while later duplicates only
 * log. open activates the GameObject and fades the UIPanel alpha to 1, and close runs OnClose and
 * fades to 0. The TweenAlpha finish callbacks onfinishedFadeIn and onfinishedFadeOut complete each
 * transition, and onfinishedFadeOut also clears isOpened and deactivates the object. Subclasses
 * set option flags in _Awake and hook the OnInit, OnOpen, OnOpened, OnClose and OnClosed steps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using BlackSurvival.Model;

/// <summary>
/// The constraint T : Ingame_Panel&lt;T&gt; gives each subclass its own static instance field and a
/// typed inst accessor.
/// </summary>
public class Ingame_Panel<T> : MonoBehaviour, Ingame_Panel_Interface where T : Ingame_Panel<T>
{
    [Flags]
    public enum Options
    {
        None = 0,
        OpenableAfterEndGame = 1 << 0,          // 게임 종료 후에도 손 쓸 수 있는 Panel
        FadeOff = 1 << 1,                       // 페이드 효과 끄기
        Static = 1 << 2,
        Closable = 1 << 3,                      // 클릭해서 닫을 수 있는 Panel
        BlockBackEvent = 1 << 4,                // pagebackEvent를 막는 Panel
        ForceOpen = 1 << 5,                     // 게임중 상태에 상관없이 열 수 있는 Pannel
        KEEP_MINIMIZE = 1 << 6,
        ALL_ANIMATION_END = 1 << 7,
        LEVEL1 = 1 << 8,
        /// <summary>
        /// ALL is the complement of Static and BlockBackEvent, so it sets every other bit,
        /// including bits that have no named option.
        /// </summary>
        ALL = ~(Static | BlockBackEvent),       // 정적 패널(게임 시작 때 함께 열리는 Panel)도, 백키를 막는 Panel도 아닌 모든 옵션
    }

    /// <summary>
    /// One list and one EventDelegate are reused for every fade; the TweenAlpha's onFinished is
    /// given this same list, so clearing it also clears the tween's callbacks.
    /// </summary>
    List<EventDelegate> eventOnFinishedFadeList = new List<EventDelegate>();
    protected EventDelegate eventOnFinishedFade;

    /// <summary>
    /// Method names that EventDelegate invokes on the fade event targets, so the targets need
    /// public methods with these names.
    /// </summary>
    string callbackFinishedFadeIn = "onfinishedFadeIn";
    string callbackFinishedFadeOut = "onfinishedFadeOut";

    public bool isInitialized = false;


    /// <summary>
    /// Subclasses may change these; a value of 0 or less takes the instant path, which sets alpha
    /// and calls the finish step directly.
    /// </summary>
    protected float FADE_IN_DURATION = 0.2f;
    protected float FADE_OUT_DURATION = 0.1f;

    private static T _instance;

    protected UIPanel uiPanel = null;

    public static T inst
    {
        get
        {
            // Falls back first to FindObjectOfType, which only sees active objects, and then to a
            // search under the main camera that includes inactive children; the result is cached.
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));
            }

            if (_instance == null)
            {
                _instance = Camera.main.transform.GetComponentInChildren<T>(true);
            }

            return _instance;
        }
    }

    protected virtual void _Awake()
    {
    }
    protected virtual void _OnDestroy()
    {
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this as T;
        }
        else if (_instance != this)
        {
            // A duplicate keeps its GameObject but is never added to the manager and skips the
            // rest of setup, including _Awake.
            AcLogger.LogError("MonoBehaviourInstance could not make duplicated instance. name = {0}", _instance.name);

            return; // Destroy안하고 그냥 return
        }

        AcSingleton<IngamePanelManager>.Instance.addPanel(this);

        // Options are reset here before _Awake runs, so subclasses must set their flags in _Awake
        // or later.
        options = Options.None;

        if (uiPanel == null)
        {
            uiPanel = GetComponent<UIPanel>();
        }

        if (eventOnFinishedFadeList == null)
        {
            eventOnFinishedFadeList = new List<EventDelegate>();
        }

        if (eventOnFinishedFade == null)
        {
            eventOnFinishedFade = new EventDelegate();
        }

        // Fade callbacks target this component unless a subclass has already set another target.
        if (Event_Target_Class_Fade_In == null)
        {
            Event_Target_Class_Fade_In = gameObject.GetComponent<T>();
        }

        if(Event_Target_Class_Fade_Out == null)
        {
            Event_Target_Class_Fade_Out = gameObject.GetComponent<T>();
        }

        _Awake();
    }

    void OnDestroy()
    {
        // Only the registered instance unregisters itself and runs _OnDestroy.
        if (_instance == this)
        {
            _instance = default(T);

            AcSingleton<IngamePanelManager>.Instance.removePanel(this);

            _OnDestroy();
        }
    }

    private void Start()
    {
        // OnInit runs once; if open was called before Start, OnOpen runs here, because OnEnable
        // skipped it.
        if (!isInitialized)
        {
            isInitialized = true;

            OnInit();

            if (isOpened)
            {
                OnOpen();
            }
        }   
    }

    private void OnEnable()
    {
        // Before Start, OnEnable does nothing; after that, every reactivation, such as the one in
        // open, runs OnOpen.
        if (!isInitialized)
        {
            return;
        }

        OnOpen();
    }

    // 플래그 옵션 Set
    protected void SetOption(Options options)
    {
        this.options = options;
    }

    // 플래그 옵션 Add
    protected void AddOption(Options option)
    {
        this.options |= option;
    }

    #region Interface
    // Back버튼 입력이 막히는지
    public bool IsBlockBackEvent()
    {
        return ((options & Options.BlockBackEvent) != 0);
    }
    // 닫을 수 있는지
    public bool IsClosable()
    {
        return ((options & Options.Closable) != 0);
    }
    // 정적인 패널인지
    public bool IsStaticPanel()
    {
        return ((options & Options.Static) != 0);
    }
    // 페이드 효과를 끄는지
    public bool IsFadeOff()
    {
        return ((options & Options.FadeOff) != 0);
    }
    // Panel을 구분할  이름 
    public string Name()
    {
        return gameObject.name;
    }
    // Fading 중인지
    public bool IsFading()
    {
        return isFading;
    }

    public bool IsOpened()
    {
        return isOpened;
    }

    public MonoBehaviour Event_Target_Class_Fade_In
    {
        get { return monoEventTargetClassFadeIn; }
        set { monoEventTargetClassFadeIn = value; }
    }
    public MonoBehaviour Event_Target_Class_Fade_Out
    {
        get { return monoEventTargetClassFadeOut; }
        set { monoEventTargetClassFadeOut = value; }
    }

    protected MonoBehaviour monoEventTargetClassFadeIn;
    protected MonoBehaviour monoEventTargetClassFadeOut;

    protected virtual void OnInit()
    {
    }

    protected virtual void OnOpen()
    {
    }
    protected virtual void OnOpened()
    {
    }
    protected virtual void OnClose()
    {
        ArchUIRecycle[] recycleItemComponent = transform.GetComponentsInChildren<ArchUIRecycle>(true);
        if (recycleItemComponent != null)
        {
            foreach (var recycleComponent in recycleItemComponent)
            {
                recycleComponent.Return();
            }
        }
    }
    protected virtual void OnClosed()
    {
    }
    protected virtual bool IsAvailable()
    {
        // OpenableAfterEndGame skips both end checks; otherwise a won game or the PLAYEND mode
        // makes the panel unavailable.
        if ((options & Options.OpenableAfterEndGame) != 0)
        {
            return true;
        }
        if (AcSingleton<AcNetworkManager>.Instance.isGameWin)
        {
            AcLogger.DebugHighlight("[Ingame_Panel.IsAbailable] false = game win");
            return false;
        }
        if (AcSingleton<AcGameManager>.Instance.p_modeStatus == AcE_GAME_MODE.PLAYEND)
        {
            AcLogger.DebugHighlight("[Ingame_Panel.IsAbailable] false = game end");
            return false;
        }

        return true;
    }

    public void close()
    {
        // The panel counts as opened until onfinishedFadeOut runs, so an open call made during a
        // fade-out returns without effect.
        if (!isOpened)
        {
            return;
        }

        OnClose();

        if (!IsFadeOff())
        {
            if (FADE_OUT_DURATION > 0)
            {
                FadeOut();
            }
            else
            {
                setPanelAlpha(0);
                onfinishedFadeOut();
            }
        }
        else
        {
            setPanelAlpha(0);
            onfinishedFadeOut();
        }

        // Closable panels turn the main collider off here, and openPopup turns it on, so the two
        // calls pair up.
        if (IsClosable())
        {
            // panel을 닫을 때 panel 외의 입력을 막기 위한 collider
            if (MonoBehaviourInstance<Ingame_MainCollider>.Instance != null)
            {
                MonoBehaviourInstance<Ingame_MainCollider>.Instance.SetActiveMainCollider(false);
            }
        }
    }

    public void openPopup()
    {
        // Unlike open, openPopup also refuses when IsAvailable returns false.
        if (isOpened || !IsAvailable())
        {
            return;
        }

        open();

        if (IsClosable())
        {
            if (MonoBehaviourInstance<Ingame_MainCollider>.Instance != null)
            {
                MonoBehaviourInstance<Ingame_MainCollider>.Instance.SetActiveMainCollider(true);
            }
        }
    }


    public void open()
    {
        if (isOpened)
        {
            return;
        }

        // The flag is set before activation, so a Start that runs on this activation calls OnOpen.
        isOpened = true;
        activePanel();

        if (!IsFadeOff())
        {
            if (FADE_IN_DURATION > 0)
            {
                // With a fade, OnOpened runs later from onfinishedFadeIn; without one, it runs
                // immediately.
                FadeIn();
            }
            else
            {
                setPanelAlpha(1);
                OnOpened();
            }
        }
        else
        {
            setPanelAlpha(1);
            OnOpened();
        }
    }


    /// <summary>
    /// OpenAndClose 효과 있을때 현재 Alpha값을 가져오는 함수
    /// </summary>
    public float getAlpha()
    {
        // Fetches the UIPanel if it has not been cached yet.
        if (uiPanel == null)
        {
            uiPanel = GetComponent<UIPanel>();
        }

        return uiPanel.alpha;
    }

    public void setPanelAlpha(float _alpha)
    {
        uiPanel.alpha = _alpha;
    }
    #endregion

    #region FadeIn/Out

    private void setFinishCallBack(MonoBehaviour EventTartget, string method)
    {
        // Clears the tween's current callbacks, points the shared delegate at the new target and
        // method, and hands the list back to the tween, so the previous fade's callback is
        // dropped.
        if (this.gameObject.GetComponent<TweenAlpha>().onFinished.Count > 0)
        {
            this.gameObject.GetComponent<TweenAlpha>().onFinished.Clear();
        }

        eventOnFinishedFade.Set(EventTartget, method);
        eventOnFinishedFadeList.Add(eventOnFinishedFade);
        this.gameObject.GetComponent<TweenAlpha>().onFinished = eventOnFinishedFadeList;
    }

    /// <summary>
    /// FadeIn - FadeOut 시 리스너에 등록된 EventDelegate 비우기
    /// </summary>
    public void clearEventList()
    {
        if (eventOnFinishedFadeList != null && eventOnFinishedFadeList.Count > 0)
        {
            eventOnFinishedFadeList.Clear();
        }
    }

    public void FadeIn()
    {
        isFading = true;

        // TweenAlpha is added if missing, because the finish callback is set on it before
        // TweenAlpha.Begin runs.
        if (!this.gameObject.GetComponent<TweenAlpha>())
        {
            this.gameObject.AddComponent<TweenAlpha>();
        }

        setFinishCallBack(Event_Target_Class_Fade_In, callbackFinishedFadeIn);

        TweenAlpha.Begin(this.gameObject, FADE_IN_DURATION, 1f);
    }

    public void FadeOut()
    {
        isFading = true;

        if (!this.gameObject.GetComponent<TweenAlpha>())
        {
            this.gameObject.AddComponent<TweenAlpha>();
        }

        setFinishCallBack(Event_Target_Class_Fade_Out, callbackFinishedFadeOut);

        TweenAlpha.Begin(this.gameObject, FADE_OUT_DURATION, 0);
    }

    public void onfinishedFadeIn()
    {
        OnOpened();

        isFading = false;
    }

    private void activePanel()
    {
        this.gameObject.SetActive(true);
    }
    private void deactivePanel()
    {
        this.gameObject.SetActive(false);
    }

    public void onfinishedFadeOut()
    {
        // Deactivating the GameObject does not remove the panel from the manager's list.
        OnClosed();

        isOpened = false;
        isFading = false;

        uiPanel.alpha = 0;

        clearEventList();
        deactivePanel();
    }

    #endregion

    protected bool isFading = false;
    protected bool isOpened = false;

    Options options;
}
