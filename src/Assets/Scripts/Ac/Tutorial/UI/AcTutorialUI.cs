/*
 * Runs a step-by-step tutorial overlay. A subclass stores a start action, an update action and a
 * delay with SetStartFunc; StartTutorial passes them to AcTutorialManager.NextStep. ChangeStep
 * closes the dialogue and hides the current step object. After a delay it activates or creates the
 * next "Step{n}" child, runs the start action and installs the update action, which Update then
 * calls every frame. Focus helpers clone live UI under the current step object, raise the clones'
 * panel depths above this panel and wire their clicks; queued messages play one at a time in the
 * dialogue box. _topPanelDepth is a counter shared by SetStartFunc, NextStep and SetPanelDepth,
 * and p_key tells AcTutorialManager which tutorial to end or remove.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AcTutorialUI : MonoBehaviour
{
    /// <summary>
    /// Writes the static _maxDepth, so a call through any instance changes the base depth for every
    /// tutorial UI created or stepped afterwards.
    /// </summary>
    public Action<int> SetMaxDepth = (depth) =>
    {
        _maxDepth = depth;
    };
    /// <summary>
    /// Base panel depth for the tutorial itself; focused clones, the touch background's skip layer
    /// and the dialogue are numbered upward from here.
    /// </summary>
    static int _maxDepth = 30;

    /// <summary>
    /// Passed to AcTutorialManager by EndTutorial and C_CloseTutorial.
    /// </summary>
    private int _key;
    /// <summary>
    /// Gets or sets the key.
    /// </summary>
    /// <value>The key.</value>
    public int p_key {
        set { _key = value; }
        get { return _key; }
    }

    /// <summary>
    /// Dialogue lines waiting to be shown; each AddMessage call replaces its contents rather than
    /// appending.
    /// </summary>
    private Queue<MessageInfo> _messageQueue = new Queue<MessageInfo>();
    /// <summary>
    /// One dialogue line. Every field is set only by the constructor. Empty name or texture strings
    /// make the dialogue keep its previous name and face. A non-null no-touch callback makes the
    /// dialogue ignore taps and run the callback as soon as the line is set.
    /// </summary>
    public class MessageInfo
    {
        private string _name = string.Empty;
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string p_name
        {
            get { return _name; }
        }

        private string _texName = string.Empty;
        /// <summary>
        /// Gets the name of the tex.
        /// </summary>
        /// <value>The name of the tex.</value>
        public string p_texName
        {
            get { return _texName; }
        }

        private string _message = string.Empty;
        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>The message.</value>
        public string p_message
        {
            get { return _message; }
        }

        private Action _noTouchCallBack;
        public Action p_noTouchCallBack
        {
            get { return _noTouchCallBack; }
        }

        /// <summary>
        /// The message comes first in the parameter list, so positional calls pass the text before
        /// the speaker name.
        /// </summary>
        public MessageInfo(string msg = "", string name = "", string texName = "", Action noTouchCallBack = null)
        {
            _name = name;
            _texName = texName;
            _message = msg;
            _noTouchCallBack = noTouchCallBack;
        }
    }

    /// <summary>
    /// Parent for step objects this class creates; found as "StepObject" in Awake. If it is absent,
    /// new steps go under this object's parent instead.
    /// </summary>
    private GameObject _goStepRoot;
    protected GameObject _goStep;
    /// <summary>
    /// Gets the current step object.
    /// </summary>
    /// <value>The step object.</value>
    public GameObject p_goStep
    {
        get { return _goStep; }
    }
    /// <summary>
    /// The current step.
    /// </summary>
    protected int _step;

    /// <summary>
    /// Clones made by _FocusUI since the last NextStep; NextStep only empties the list and does not
    /// destroy them.
    /// </summary>
    private List<GameObject> _focusUIList = new List<GameObject>();

    private GameObject _goGuideArrow;

    /// <summary>
    /// _startFunc, _updateFunc and _delay hold the values given to SetStartFunc until StartTutorial
    /// uses them; _updateFunc is also the per-frame action that C_ChangeStep replaces.
    /// </summary>
    private Action _startFunc;
    private Action _updateFunc;
    /// <summary>
    /// Runs once when the message queue drains; SetMessage clears it before invoking.
    /// </summary>
    private Action _endCallBack;
    private float _delay;

    /// <summary>
    /// Running depth counter: NextStep resets it to _maxDepth, SetStartFunc sets it to _maxDepth +
    /// 1, and each SetPanelDepth(go) call moves it upward.
    /// </summary>
    private int _topPanelDepth;
    /// <summary>
    /// Gets the top panel depth.
    /// </summary>
    /// <value>The top panel depth.</value>
    protected int p_topPanelDepth
    {
        get { return _topPanelDepth; }
    }
    
    private AcTutorialUI_Dialogue _messageBox;
    /// <summary>
    /// Gets the message box.
    /// </summary>
    /// <value>The message box.</value>
    protected AcTutorialUI_Dialogue p_messageBox
    {
        get
        {
            // Created on first access. The prefab is chosen by whether a battle scene is loaded at
            // that moment and stays cached afterwards. Null checks in callers such as ChangeStep
            // therefore create the dialogue as a side effect.
            if (_messageBox == null)
            {
                string path = AcSingleton<AcGameManager>.Instance.IsLoadedBattleScene() ?
                    "TutorialUI_DialogueInGame" : "TutorialUI_Dialogue";

                _messageBox = AcSingleton<AcUIManager>.Instance.CreateUI<AcTutorialUI_Dialogue>(transform, path);
            }
            
            return _messageBox;
        }
    }

    private AcUIT_FadeInOut _fadeInOut;
    /// <summary>
    /// Gets the fade in out.
    /// </summary>
    /// <value>The fade in out.</value>
    public AcUIT_FadeInOut p_fadeInOut
    {
        get
        {
            // Created under this object the first time it is read.
            if (_fadeInOut == null)
            {
                _fadeInOut = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIT_FadeInOut>(transform, "UIT_FadeInOut");
            }
            
            return _fadeInOut;
        }
    }

    private AcTutorialUI_TouchBackBG _touchBG;
    /// <summary>
    /// Gets the p touch bg.
    /// </summary>
    /// <value>The p touch bg.</value>
    public AcTutorialUI_TouchBackBG p_touchBG
    {
        get
        {
            return _touchBG;
        }
    }

    void Awake()
    {
        // Unlike the dialogue and the fade, the touch background is created eagerly, because the
        // dialogue subscribes to its Touch event whenever the dialogue is enabled.
        _touchBG = AcSingleton<AcUIManager>.Instance.CreateUI<AcTutorialUI_TouchBackBG>(transform, "TutorialUI_TouchBackBG");
        _goStepRoot = AcGameObject.FindChild(gameObject, "StepObject");

        // Subclass setup runs after the touch background and step root exist.
        _Awake();
    }

    /// <summary>
    /// Override point for subclasses; the base does nothing.
    /// </summary>
    public virtual void _Awake()
    {
    }

    /// <summary>
    /// Determines wheter this instance is run the specified tutorial_key.
    /// </summary>
    /// <returns><c>true</c> if this instance is run the specified tutorial_key; otherwise, <c>false</c>.</returns>
    /// <param name="tutorial_key">Tutorial_key.</param>
    public virtual bool _IsRun(int tutorial_key)
    {
        // Default lets the tutorial run for any key; subclasses override it.
        return true;
    }

    /// <summary>
    /// Skips the condition.
    /// </summary>
    /// <returns><c>true</c>, if condition was skipped, <c>false</c> otherwise.</returns>
    public virtual bool _SkipCondition()
    {
        // Default never skips; subclasses override it.
        return false;
    }

    /// <summary>
    /// Raises the disable event.
    /// </summary>
    void OnDisable()
    {
        StopCoroutine("C_ChangeStep");
        StopCoroutine("C_CloseTutorial");
    }

    /// <summary>
    /// Sets the start func.
    /// </summary>
    /// <param name="start">Start.</param>
    /// <param name="update">Update.</param>
    /// <param name="delay">Delay.</param>
    protected void SetStartFunc(Action start, Action update = null, float delay = 0.0f)
    {
        // Stores the first step for StartTutorial. It puts this panel at _maxDepth and places the
        // touch background's skip layer one above it, e.g. 30 → panel 30, skip 31.
        _startFunc = start;
        _updateFunc = update;
        _delay = delay;
        
        gameObject.GetComponent<UIPanel>().depth = _maxDepth;
        _topPanelDepth = _maxDepth + 1;

        if (p_touchBG != null)
        {
            p_touchBG.SetSkipDepth(_topPanelDepth);
        }
    }

    /// <summary>
    /// Starts the tutorial.
    /// </summary>
    public void StartTutorial()
    {
        // Uses the values stored by SetStartFunc; if that was never called, the start and update
        // actions are null and the delay is 0.
        NextStep(_startFunc, _updateFunc, _delay);
    }

    /// <summary>
    /// Changes the step.
    /// </summary>
    /// <param name="start">Start.</param>
    /// <param name="update">Update.</param>
    /// <param name="delay">Delay.</param>
    public void ChangeStep(Action start, Action update, float delay = 0.5f)
    {
        // The dialogue and the current step are hidden at once, but the next step appears only
        // after the delay. _step is incremented now, so the first call targets "Step1".
        if (p_messageBox != null)
        {
            p_messageBox.Close();
        }

        if (_goStep != null)
        {
            _goStep.SetActive(false);
        }

        _step++;
        StartCoroutine(C_ChangeStep(start, update, delay));
    }

    /// <summary>
    /// Cs the change step.
    /// </summary>
    /// <returns>The change step.</returns>
    /// <param name="start">Start.</param>
    /// <param name="update">Update.</param>
    /// <param name="delay">Delay.</param>
    IEnumerator C_ChangeStep(Action start, Action update, float delay)
    {
        // The previous update action keeps running every frame during this wait, because
        // _updateFunc is replaced only at the end.
        yield return new WaitForSeconds(delay);

        // Hides leftover direct children before the next step is shown.
        _AllHide();

        // With _step == 3 this looks for a child named "Step3"; if none exists, an empty one is
        // built with this object's layer and unit scale.
        GameObject findStep = AcGameObject.FindChild(this.gameObject, "Step" + _step.ToString());

        if (findStep == null)
        {
            findStep = new GameObject();
            findStep.name = "Step" + _step;
            findStep.transform.parent = _goStepRoot != null ? _goStepRoot.transform : gameObject.transform.parent;
            findStep.transform.localScale = Vector3.one;
            findStep.layer = gameObject.layer;
        }

        _goStep = findStep;
        _goStep.SetActive(true);

        if (start != null)
        {
            start();
        }
        
        // Installed after start() so the start action has run before the first Update tick of the
        // new step.
        _updateFunc = update;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        if (_updateFunc != null)
        {
            // Runs the current step's per-frame logic; the action is null until a step installs
            // one.
            _updateFunc();
        }
    }

    /// <summary>
    /// Alls the hide.
    /// </summary>
    void _AllHide()
    {
        // Deactivates each active direct child whose name contains none of the four substrings, so
        // the touch background, step root, fade and "Tutorial_OP" objects persist across steps.
        foreach (Transform trans in gameObject.transform)
        {
            if (!trans.name.Contains("TutorialUI_TouchBackBG") && 
                !trans.name.Contains("StepObject") && 
                !trans.name.Contains("Tutorial_OP") &&
                !trans.name.Contains("UIT_FadeInOut") && 
                trans.gameObject.activeSelf)
            {
                trans.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sets the panel depth.
    /// </summary>
    /// <param name="go">Go.</param>
    public void SetPanelDepth(GameObject go)
    {
        // Gives each UIPanel found under go the next depth above _topPanelDepth, then reserves one
        // more for the skip layer and the dialogue. Example: counter 31 and two panels → 32 and
        // 33, then 34 is sent to the touch background and the dialogue, whose own panels become 35
        // and up.
        List<UIPanel> panels = new List<UIPanel>();
        AcGameObject.FindComponentsInchild<UIPanel>(go, ref panels);
        panels.ForEach((panel) =>
        {
            _topPanelDepth++;
            panel.depth = _topPanelDepth;
        });

        _topPanelDepth++;
        if (p_touchBG != null)
        {
            p_touchBG.SetSkipDepth(_topPanelDepth);
        }

        if (p_messageBox != null)
        {
            p_messageBox.SetMessageBoxDepth(_topPanelDepth);
        }
    }

    /// <summary>
    /// Sets the panel depth.
    /// </summary>
    /// <param name="go">Go.</param>
    public void SetPanelDepth(GameObject go, int depth)
    {
        // Numbers the panels from depth + 1 upward without touching _topPanelDepth, the touch
        // background or the dialogue.
        int topDepth = depth;

        List<UIPanel> panels = new List<UIPanel>();
        AcGameObject.FindComponentsInchild<UIPanel>(go, ref panels);
        panels.ForEach((panel) =>
        {
            panel.depth = ++topDepth;
        });
    }

    /// <summary>
    /// Finds the U.
    /// </summary>
    /// <returns>The U.</returns>
    /// <param name="parent">Parent.</param>
    /// <param name="ui">Ui.</param>
    protected GameObject FindUI(GameObject parent, string ui)
    {
        GameObject find = null;

        if (parent == null)
        {
            // With no parent the search is scene-wide by name, and GameObject.Find only returns
            // active objects.
            find = GameObject.Find(ui);

            // A match with no children is deactivated and the search repeated, so another active
            // object with the same name can be found.
            if (find != null && find.transform.childCount == 0)
            {
                find.SetActive(false);
                find = GameObject.Find(ui);
            }
        }
        else
        {
            find = AcGameObject.FindChild(parent, ui);
        }

        // A missing UI ends the whole tutorial, and null is still returned, so callers must check
        // the result.
        if (find == null)
        {
            EndTutorial();
        }

        return find;
    }

    /// <summary>
    /// Focuses the U.
    /// </summary>
    /// <returns>The U.</returns>
    /// <param name="orgUI">Org U.</param>
    /// <param name="endCall">End call.</param>
    protected GameObject FocusUI(GameObject orgUI, Callback endCall, E_DIRECTION arrowDir = E_DIRECTION.None)
    {
        // Clones orgUI under the current step and makes the clone a button that calls endCall. An
        // arrow is placed only when a direction is given. Returns null when orgUI is null.
        GameObject target = _FocusUI(orgUI);

        if (target == null)
        {
            return null;
        }

        AddButtonUI(target, orgUI, endCall);

        if (arrowDir != E_DIRECTION.None)
        {
            LocateGuideArrow(target, arrowDir);
        }

        return target;
    }

    /// <summary>
    /// Display-only focus: by default every 2D collider on the clone is disabled so it cannot be
    /// clicked.
    /// </summary>
    protected GameObject FocusUI(GameObject orgUI, bool deleteCollider = true)
    {
        GameObject target = _FocusUI(orgUI);

        if (target == null)
        {
            return null;
        }

        if (deleteCollider)
        {
            RemoveCollider(target);
        }

        return target;
    }

    protected void RemoveCollider(GameObject go)
    {
        // GetComponentsInChildren includes go itself but not inactive descendants, so colliders
        // under inactive children stay enabled.
        Transform[] _childs = go.GetComponentsInChildren<Transform>();

        foreach (Transform _child in _childs)
        {
            if (_child == null) continue;
            Collider2D _findCollier = _child.GetComponent<Collider2D>();

            if (_findCollier != null)
            {
                _findCollier.enabled = false;
            }
        }
    }

    protected void FocusUIAllHide()
    {
        // Deactivates every clone recorded since the last NextStep.
        _focusUIList.ForEach((item) => { item.SetActive(false); });
    }

    /// <summary>
    /// Adds the button U.
    /// </summary>
    /// <param name="target">Target.</param>
    /// <param name="orgTarget">Org target.</param>
    /// <param name="endCall">End call.</param>
    /// <param name="ClearSet">If set to <c>true</c> clear set.</param>
    protected void AddButtonUI(GameObject target, GameObject orgTarget, Callback endCall = null, bool ClearSet = false)
    {
        // Removes UIDragScrollView so drags on the clone do not scroll a list; when endCall is
        // null, nothing else is changed.
        UIDragScrollView drag = target.GetComponent<UIDragScrollView>();
        if (drag != null)
        {
            Destroy(drag);
        }

        if (endCall == null)
        {
            return;
        }
        
        // The first component found of AcUIButton, AcUITabButton and ArchTweenButton decides the
        // wiring; if none is found, an AcUIButton is added. Without ClearSet, the clone's click
        // first triggers the same component on the original so the real UI reacts, then calls
        // endCall. With ClearSet, only endCall runs.
        AcUIButton acButton = target.GetComponent<AcUIButton>();
        if (acButton != null)
        {
            if (ClearSet == true)
            {
                acButton.EventClick(endCall, AcE_SOUND_FX_TYPE.UI_BTN);
            }
            else
            {
                acButton.EventClick(() =>
                {
                    // Relies on orgTarget carrying the same component as the clone, which holds
                    // when target was cloned from it by _FocusUI.
                    orgTarget.GetComponent<AcUIButton>().OnClick();
                    endCall();
                }, AcE_SOUND_FX_TYPE.UI_BTN);
            }

            _focusBtn = acButton.gameObject;
            SetActiveFocusUI(true);
            return;
        }

        AcUITabButton tabButton = target.GetComponent<AcUITabButton>();
        if (tabButton != null)
        {
            if (ClearSet == true)
            {
                tabButton.EventClick(AcE_TOOGLE_GROUP.None, endCall, AcE_SOUND_FX_TYPE.UI_BTN);
            }
            else
            {
                tabButton.EventClick(AcE_TOOGLE_GROUP.None, () =>
                {
                    orgTarget.GetComponent<AcUITabButton>().OnClick();
                    endCall();
                }, AcE_SOUND_FX_TYPE.UI_BTN);
            }

            _focusBtn = tabButton.gameObject;
            SetActiveFocusUI(true);
            return;
        }

        ArchTweenButton tweenButton = target.GetComponent<ArchTweenButton>();
        if (tweenButton != null)
        {
            // For tween buttons, ClearSet replaces the existing click callbacks; otherwise endCall
            // is added alongside them and the original is not invoked.
            if (ClearSet == true)
            {
                tweenButton.SetClickCallback(new EventDelegate(delegate() {
                    endCall();
                }));
            }
            else
            {
                tweenButton.AddClickCallback(new EventDelegate(delegate() {
                    endCall();
                }));
            }

            _focusBtn = tweenButton.gameObject;
            SetActiveFocusUI(true);
            return;
        }

        // The target has no known button component, so one is added that only calls endCall.
        AcUIButton callButton = target.AddComponent<AcUIButton>();
        callButton.EventClick(endCall, AcE_SOUND_FX_TYPE.UI_BTN);
        _focusBtn = callButton.gameObject;
        SetActiveFocusUI(true);
    }

    private GameObject _FocusUI(GameObject orgUI)
    {
        if (orgUI == null)
        {
            return null;
        }

        // Requires _goStep, which exists only after C_ChangeStep has run at least once.
        var target = Instantiate<GameObject>(orgUI);
        // Keeps the original name, which would otherwise carry Unity's "(Clone)" suffix, so
        // name-based lookups still match.
        target.name = orgUI.name;
        target.transform.position = orgUI.transform.position;
        // World position is copied before parenting, and setting transform.parent keeps world
        // position. The local scale is copied after parenting, so the clone uses the original's
        // local scale under the step object.
        target.transform.parent = _goStep.transform;
        target.transform.localScale = orgUI.transform.localScale;
        NGUITools.SetLayer(target, _goStep.layer);
        SetPanelDepth(target);
        target.SetActive(true);
        _focusUIList.Add(target);

        return target;
    }

    /// <summary>
    /// Last button wired by AddButtonUI; SetActiveFocusUI toggles its colliders.
    /// </summary>
    private GameObject _focusBtn;
    protected void SetActiveFocusUI(bool active)
    {
        // Only BoxCollider2D and PolygonCollider2D are toggled; other collider types are left as
        // they are.
        if (_focusBtn == null)
        {
            return;
        }

        var boxCol = _focusBtn.GetComponent<BoxCollider2D>();
        if (boxCol != null)
        {
            boxCol.enabled = active;
        }

        var polycol = _focusBtn.GetComponent<PolygonCollider2D>();
        if (polycol != null)
        {
            polycol.enabled = active;
        }
    }

    /// <summary>
    /// Ends the tutorial.
    /// </summary>
    /// <param name="cb">Cb.</param>
    protected void EndTutorial(Action cb = null)
    {
        // The callback must be stored on the manager before EndTutorial is called, so it is in
        // place when the manager ends the tutorial.
        AcSingleton<AcTutorialManager>.Instance.p_endCallBack = cb;
        AcSingleton<AcTutorialManager>.Instance.EndTutorial(p_key);
    }

    /// <summary>
    /// Adds the message.
    /// </summary>
    /// <param name="msg">Message.</param>
    /// <param name="cb">Cb.</param>
    protected void AddMessage(MessageInfo msg, Action cb = null)
    {
        // Replaces any pending lines with this one, shows it at once and centres the dialogue in
        // its parent.
        _endCallBack = cb;
        _messageQueue.Clear();
        _messageQueue.Enqueue(msg);
        SetMessage();
        p_messageBox.gameObject.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Adds the message.
    /// </summary>
    /// <param name="msgList">Message list.</param>
    /// <param name="cb">Cb.</param>
    protected void AddMessage(List<MessageInfo> msgList, Action cb = null)
    {
        // Same as the single-line overload; an empty list runs cb immediately through SetMessage.
        _endCallBack = cb;
        _messageQueue.Clear();
        msgList.ForEach((item) => { _messageQueue.Enqueue(item); });
        SetMessage();
        p_messageBox.gameObject.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Sets the message.
    /// </summary>
    private void SetMessage()
    {
        // Passes itself as the dialogue's end callback, so each finished line pulls the next.
        // Example: three lines → three SetData calls; the fourth SetMessage finds the queue empty
        // and runs cb.
        if (_messageQueue.Count > 0)
        {
            p_messageBox.gameObject.SetActive(true);
            p_messageBox.SetData(_messageQueue.Dequeue(), SetMessage);
        }
        else
        {
            if (_endCallBack != null)
            {
                // Cleared before invoking, so a callback that calls AddMessage again can install a
                // new end callback without it being wiped.
                Action cb = _endCallBack;
                _endCallBack = null;
                cb();
            }
        }
    }

    /// <summary>
    /// Next the step.
    /// </summary>
    /// <param name="start">Start.</param>
    /// <param name="update">Update.</param>
    /// <param name="delay">Delay.</param>
    protected void NextStep(Action start, Action update = null, float delay = 0)
    {
        // Resets the depth counter and forgets previous clones before AcTutorialManager starts the
        // step.
        _topPanelDepth = _maxDepth;
        _focusUIList.Clear();
        AcSingleton<AcTutorialManager>.Instance.NextStep(start, update, delay);
    }

    /// <summary>
    /// Closes the tutorial.
    /// </summary>
    public void CloseTutorial()
    {
        StartCoroutine(C_CloseTutorial());
    }

    /// <summary>
    /// Cs the close tutorial.
    /// </summary>
    /// <returns>The close tutorial.</returns>
    IEnumerator C_CloseTutorial()
    {
        // Removal is deferred by one frame instead of happening inside the caller's frame.
        yield return null;
        AcSingleton<AcTutorialManager>.Instance.Remove(p_key);
    }

    /// <summary>
    /// Creates the arrow once and reuses it, reparenting it under target. It is placed at the
    /// middle of an edge or at a corner of target's widget bounds, plus the offsets, and rotated to
    /// match. Example: bounds 200×80, Bottom → local (0, -40), rotated 180°. Center ignores the
    /// offsets; None or an unhandled direction leaves the previous local pose.
    /// </summary>
    protected GameObject LocateGuideArrow(GameObject target, E_DIRECTION dir, float addPosX = 0, float addPosY = 0)
    {
        Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(target.transform, true);
        Vector2 size = new Vector2(bound.size.x, bound.size.y);

        if (_goGuideArrow == null)
        {
            _goGuideArrow = AcSingleton<AcUIManager>.Instance.CreateUI(transform, "TutorialUI_GuideArrow");
        }

        _goGuideArrow.SetActive(true);
        _goGuideArrow.transform.parent = target.transform;

        switch (dir)
        {
            case E_DIRECTION.Bottom:
                {
                    _goGuideArrow.transform.localPosition = new Vector2(addPosX, (-size.y / 2) + addPosY);
                    _goGuideArrow.transform.localRotation = Quaternion.Euler(0, 0, 180);
                    break;
                }

            case E_DIRECTION.Top:
                {
                    _goGuideArrow.transform.localPosition = new Vector2(addPosX, (size.y / 2) + addPosY);
                    _goGuideArrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    break;
                }

            case E_DIRECTION.Left:
                {
                    _goGuideArrow.transform.localPosition = new Vector2((-size.x / 2) + addPosX, addPosY);
                    _goGuideArrow.transform.localRotation = Quaternion.Euler(0, 0, -90);
                    break;
                }

            case E_DIRECTION.Right:
                {
                    _goGuideArrow.transform.localPosition = new Vector2((size.x / 2) + addPosX, addPosY);
                    _goGuideArrow.transform.localRotation = Quaternion.Euler(0, 0, 90);
                    break;
                }

            case E_DIRECTION.Center:
                {
                    _goGuideArrow.transform.localPosition = new Vector2(0, 0);
                    _goGuideArrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    break;
                }

            case E_DIRECTION.BottomLeft:
                {
                    _goGuideArrow.transform.localPosition = new Vector2((-size.x / 2) + addPosX, (-size.y / 2) + addPosY);
                    _goGuideArrow.transform.localRotation = Quaternion.Euler(0, 0, 135);
                    break;
                }

            case E_DIRECTION.BottomRight:
                {
                    _goGuideArrow.transform.localPosition = new Vector2((size.x / 2) + addPosX, (-size.y / 2) + addPosY);
                    _goGuideArrow.transform.localRotation = Quaternion.Euler(0, 0, -135);
                    break;
                }

            case E_DIRECTION.TopLeft:
                {
                    _goGuideArrow.transform.localPosition = new Vector2((-size.x / 2) + addPosX, (size.y / 2) + addPosY);
                    _goGuideArrow.transform.localRotation = Quaternion.Euler(0, 0, 45);
                    break;
                }

            case E_DIRECTION.TopRight:
                {
                    _goGuideArrow.transform.localPosition = new Vector2((size.x / 2) + addPosX, (size.y / 2) + addPosY);
                    _goGuideArrow.transform.localRotation = Quaternion.Euler(0, 0, -45);
                    break;
                }
        }
        return _goGuideArrow;
    }

    protected void StartStory(string tutorialCode, Action storyEndCallback, bool isEndDestroy = true)
    {
        // Forwards to AcTutorialStoryManager unchanged.
        AcSingleton<AcTutorialStoryManager>.Instance.StartTutorialStory(tutorialCode, storyEndCallback, isEndDestroy);
    }
}
