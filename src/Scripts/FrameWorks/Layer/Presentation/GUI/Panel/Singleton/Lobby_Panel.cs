/*
 * Gives lobby UI panels a shared base that keeps one live instance per concrete panel type,
 * registers it with LobbyPanelManager in Awake and removes it in OnDestroy. Subclasses set option
 * flags in _Awake and add behaviour in the OnStart, OnOpen/OnOpened and OnClose/OnClosed hooks.
 * open turns the GameObject on, then either fades it in with a TweenAlpha or sets alpha to 1 at
 * once. close runs OnClose, then either fades out or sets alpha to 0, and onfinishedFadeOut
 * finally turns the object off. When a fade ends, the tween calls the panel back by method name
 * through an EventDelegate kept in a reusable list.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lets code hold and drive any Lobby_Panel&lt;T&gt; without knowing T.
/// </summary>
public interface Lobby_Panel_Interface {
	bool IsClosable();
	bool IsBackkeyException();
	bool IsStaticPanel();
    bool IsBigPopup();
	void open();
	void close();
	bool IsOpened(bool includeFading = true);
	string Name();
}
/// <summary>
/// T is the concrete subclass itself, so the static _instance field is separate for each panel
/// type.
/// </summary>
public class Lobby_Panel<T> : MonoBehaviour, Lobby_Panel_Interface where T : Lobby_Panel<T> {
	/// <summary>
	/// Each value is a single bit, so AddOption can combine them. IsClosable, IsStaticPanel and
	/// IsFadeOff test one bit, while IsBackkeyException and IsBigPopup compare the whole value.
	/// </summary>
	[Flags]
	public enum Options {
		None = 0,
		OpenableAfterEndGame = 1 << 0,
		FadeOff = 1 << 1,
		Static = 1 << 2,
		Closable = 1 << 3,
        UponPanel = 1 << 4,
        BigPopup = 1 << 5,
	}

	private static T _instance;
	
	protected List<EventDelegate> eventOnFinishedFadeList = new List<EventDelegate>();

	public bool isEarlyAwake = false;
	public bool isEarlyBackkeyControl = false;
	public bool isInitialized = false;
	protected bool isOpened = false;
	
	private Options options;

	protected UIPanel uiPanel;
	protected EventDelegate eventOnFinishedFade;

	protected bool isFading;

	
	/// <summary>
	/// If no instance has registered yet, this searches the main camera's children, inactive ones
	/// included. Instance below returns the field without searching, so it can be null.
	/// </summary>
	public static T inst {
		set {
			Lobby_Panel<T>._instance = value;
		}
		get {
			if (Lobby_Panel<T>._instance == null) {
				_instance = Camera.main.transform.GetComponentInChildren<T>(true);			
			}	
			return Lobby_Panel<T>._instance;
		}
	}
	
	public static T Instance {
		get {
            return _instance;
		}
	}

	//options
	protected void SetOption(Options options) {
		this.options = options;
	}
	
	protected void AddOption(Options option) {
		options |= option;
	}

	public bool IsClosable() {
		return (options & Options.Closable) != 0;
	}

    /// <summary>
    /// Returns true only when UponPanel is the sole option set.
    /// </summary>
    public bool IsBackkeyException()
    {
        return options == Options.UponPanel;
    }

	public bool IsStaticPanel() {
		return (options & Options.Static) != 0;
	}

    public bool IsBigPopup() {
        return options == Options.BigPopup;
    }

    /// <summary>
    /// With isEarlyAwake, open() can call Awake before Unity does. Once initialized, Unity's later
    /// call returns here, so registration and setup are not repeated.
    /// </summary>
    void Awake() {
		if (isEarlyAwake && isInitialized) {
			return;
		}
		
		if (_instance == null) {
			_instance = this as T;
		} else if (_instance != this) {
			AcLogger.LogError("MonoBehaviourInstance could not make duplicated instance");
			return;
		}
        AcSingleton<LobbyPanelManager>.Instance.addPanel(this);

		// Options are cleared before _Awake so the subclass sets them there. The static check
		// below reads them afterwards, and a static panel counts as open from the start.
		options = Options.None;
		if (uiPanel == null) {
			uiPanel = GetComponent<UIPanel>();
		}
		
		
		if (eventOnFinishedFadeList == null) {
			eventOnFinishedFadeList = new List<EventDelegate>();
		}
		if (eventOnFinishedFade == null) {
			eventOnFinishedFade = new EventDelegate();
		}
		// By default the fade-finished callbacks go to the T component on this object, which has
		// onfinishedFadeIn and onfinishedFadeOut.
		if (Event_Target_Class_Fade_In == null) {
			Event_Target_Class_Fade_In = gameObject.GetComponent<T>();
		}
		if (Event_Target_Class_Fade_Out == null) {
			Event_Target_Class_Fade_Out = gameObject.GetComponent<T>();
		}
		

		_Awake();

        if (IsStaticPanel()) {
			isOpened = true;
		}
	}

	void OnDestroy() {
		if (_instance == this) {
			_instance = null;
            AcSingleton<LobbyPanelManager>.Instance.removePanel(this);
			_OnDestroy();
		}
	}

	protected virtual void _Awake() {
	}

	protected virtual void _OnDestroy() {
	}

	// set option, use component
	protected virtual void OnStart() {
	}

	protected virtual void OnOpen() {
	}
	protected virtual void OnOpened() {
	}
	protected virtual void OnClose() {
	}
	protected virtual void OnClosed() {
	}

	/// <summary>
	/// OnStart runs once. A panel already marked open (static, or opened early) gets OnOpen here,
	/// because OnEnable skipped it while uninitialized.
	/// </summary>
	void Start() {
		if (!isInitialized) {
			isInitialized = true;
			
			OnStart();
			
			if (isOpened) {
				OnOpen();
			}
		}
	}
	
	/// <summary>
	/// After initialization, every reactivation calls OnOpen. This is how open() reaches OnOpen,
	/// since activePanel turns the object on.
	/// </summary>
	void OnEnable() {		
		if (!isInitialized) {
			return;
		}

		OnOpen();
	}
	
	/// <summary>
	/// These are the method names the fade targets are called with when the tween ends, so renaming
	/// those methods means changing these strings too.
	/// </summary>
	private string callbackFinishedFadeIn = "onfinishedFadeIn";
	private string callbackFinishedFadeOut = "onfinishedFadeOut";
	
	protected float FADE_IN_DURATION = 0.25f;
	protected float FADE_OUT_DURATION = 0.25f;



	protected MonoBehaviour monoEventTargetClassFadeIn;
	public MonoBehaviour Event_Target_Class_Fade_In {
		get {
			return monoEventTargetClassFadeIn;
		}
		set {
			monoEventTargetClassFadeIn = value;
		}
	}
	
	protected MonoBehaviour monoEventTargetClassFadeOut;
	public MonoBehaviour Event_Target_Class_Fade_Out {
		get {
			return monoEventTargetClassFadeOut;
		}
		set {
			monoEventTargetClassFadeOut = value;
		}
	}
	
	public bool IsFadeOff() {
		return (options & Options.FadeOff) != 0;
	}

	/// <summary>
	/// isOpened is set before activation so that OnEnable, Start and IsOpened already see the panel
	/// as open.
	/// </summary>
	public void open() {
		if (isOpened) {
			return;
		}
		isOpened = true;
		
		activePanel();
		
		// With isEarlyAwake the panel can be opened before Unity has run Awake and Start, so they
		// are called here by hand.
		if (isEarlyAwake && !isInitialized) {
			Awake();
			Start();
		}
		
		if (!IsFadeOff()) {
			FadeIn();
		} else {
			setPanelAlpha(1f);
			OnOpened();
		}
	}
	
	public void close() {
		if (!isOpened) {
			return;
		}
		isOpened = false;
		
		OnClose();
	
		if (!IsFadeOff()) {
			FadeOut();
		} else {
			setPanelAlpha(0f);
			onfinishedFadeOut();
		}
	}

	/// <summary>
	/// With includeFading true, a panel still fading in reports not open. Passing false reports the
	/// flag alone.
	/// </summary>
	public virtual bool IsOpened(bool includeFading = true) {
		if (includeFading) {
			return isOpened && !isFading;
		} else {
			return isOpened;
		} 	
	}

	public string Name() {
		return gameObject.name;
	}
	
	private void activePanel() {
		transform.gameObject.SetActive(true);
	}
	
	private void deactivePanel() {
		transform.gameObject.SetActive(false);
	}
	
	public void setPanelAlpha(float _alpha) {
		
		uiPanel.alpha = _alpha;

	}
	


	/// <summary>
	/// Clears the tween's current callbacks, points the single shared eventOnFinishedFade at the
	/// given target and method, adds it to the list, and hands that list to the tween as
	/// onFinished.
	/// </summary>
	private void setFinishCallBack (MonoBehaviour EventTarget, string method) {
		if (gameObject.GetComponent<TweenAlpha>().onFinished.Count > 0) {
			gameObject.GetComponent<TweenAlpha>().onFinished.Clear();
		}
		
		eventOnFinishedFade.Set(EventTarget, method);
		eventOnFinishedFadeList.Add(eventOnFinishedFade);
		gameObject.GetComponent<TweenAlpha>().onFinished = eventOnFinishedFadeList;
	}
	
	public void clearEventList() {
		if (eventOnFinishedFadeList != null || eventOnFinishedFadeList.Count > 0) {
			eventOnFinishedFadeList.Clear();
		}
	}
	
	public void FadeIn() {
		isFading = true;	
		
		if (!gameObject.GetComponent<TweenAlpha>()) {
			gameObject.AddComponent<TweenAlpha>();
		}
		
		setFinishCallBack(Event_Target_Class_Fade_In, callbackFinishedFadeIn);
		TweenAlpha.Begin(gameObject, FADE_IN_DURATION, 1f, 0f);
	}
	
	public void FadeOut() {
		isFading = true;

		if (!gameObject.GetComponent<TweenAlpha>()) {
			gameObject.AddComponent<TweenAlpha>();
		}
		
		setFinishCallBack(Event_Target_Class_Fade_Out, callbackFinishedFadeOut);
		TweenAlpha.Begin(gameObject, FADE_OUT_DURATION, 0f, 0f);
	}
	
	public void onfinishedFadeIn() {
		OnOpened();

		isFading = false;
	}

	/// <summary>
	/// Both close paths end here: it runs OnClosed, resets the flags and alpha, clears the callback
	/// list, and then turns the GameObject off.
	/// </summary>
	public void onfinishedFadeOut() {
		OnClosed();
		
		isOpened = false;
		isFading = false;
		uiPanel.alpha = 0f;
		
		clearEventList();
		
		deactivePanel();
	}

	/// <summary>
	/// Static panels ignore this. For any other open panel, the manager reopens the static panels
	/// before this one closes.
	/// </summary>
	public virtual void ReturnBack() {
		if (isOpened && !IsStaticPanel()) {
			//handling previous static panel

            AcSingleton<LobbyPanelManager>.Instance.openAllStaticPanel();
			close();
		}
	}
}
