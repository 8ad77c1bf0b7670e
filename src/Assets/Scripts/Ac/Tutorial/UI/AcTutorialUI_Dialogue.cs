/*
 * Dialogue box driven by a state machine. SetData fills the labels and Show starts the typewriter
 * in Typing. It reaches TypeFinished when typing ends or on a tap, and Idle on a second tap.
 * FadeOutInterval later, Update fades it out, sets Disable and calls the end callback, which is
 * how AcTutorialUI moves through its message queue. Taps come from the current tutorial's touch
 * background, subscribed only while the box is enabled. The positioning methods place the box near
 * a target or a screen edge, then clamp it on-screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AcTutorialUI_Dialogue : MonoBehaviour
{
	/// <summary>
	/// Used both as the fade-in duration in Show and as the wait between the closing tap and the
	/// fade-out.
	/// </summary>
	private const float FadeOutInterval = 0.1f;

	public enum State
	{
		Disable = 0,
		Typing,
		TypeFinished,
		Idle,
	}
	
	public State state;
	
	private UILabel _lblName;
	private UILabel _lblText;
	private UITexture _texFace;
	private UISprite _sprBG;
	private TypewriterEffect _typewriter;
	private float _fadeOutTime;
	private bool _noTouch;
	private Vector2 _size;
	private Action _endCall;
	/// <summary>
	/// Collected once in Awake; SetMessageBoxDepth renumbers them.
	/// </summary>
	private List<UIPanel> _listPanels = new List<UIPanel>();

	void Awake()
	{
		AcGameObject.FindComponent<UILabel>(gameObject, "Label_Name", ref _lblName, false);
		AcGameObject.FindComponent<UITexture>(gameObject, "Tex", ref _texFace, false);
		AcGameObject.FindComponent<UILabel>(gameObject, "Label_Text", ref _lblText, false);
		AcGameObject.FindComponent<TypewriterEffect>(gameObject, "Label_Text", ref _typewriter, false);
        AcGameObject.FindComponent<UISprite>(this.gameObject, "Spr_SelectMiddle", ref _sprBG, false);
        Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(gameObject.transform, true);
        // Measured once in Awake, so later content changes do not change the offsets used by
        // SetPostionTarget and SetPositionSide.
        _size = new Vector2(bound.size.x, bound.size.y);
        AcGameObject.FindComponentsInchild<UIPanel>(gameObject, ref _listPanels);

        state = State.Disable;
	}

    /// <summary>
    /// Raises the enable event.
    /// </summary>
    void OnEnable()
    {
        // Subscribes only if a tutorial is current at enable time; OnDisable unsubscribes under
        // the same check.
        if (AcSingleton<AcTutorialManager>.Instance.p_curTutorial != null)
        {
            AcSingleton<AcTutorialManager>.Instance.p_curTutorial.p_tutorialUI.p_touchBG.Touch += OnClick;
        }
    }

    /// <summary>
    /// Raises the disable event.
    /// </summary>
    void OnDisable()
    {
        if (AcSingleton<AcTutorialManager>.Instance.p_curTutorial != null)
        {
            AcSingleton<AcTutorialManager>.Instance.p_curTutorial.p_tutorialUI.p_touchBG.Touch -= OnClick;
        }
    }

	void Update()
	{
		switch (state)
		{
		// Typing becomes TypeFinished as soon as the typewriter stops on its own, without a tap.
		case State.Typing:
			{
				if (_typewriter.isActive == false)
				{
					state = State.TypeFinished;
					break;
				}

				break;
			}

		case State.TypeFinished:
			{
				_typewriter.enabled = false;
				break;
			}

		// State is set to Disable before _endCall runs, so the callback fires once, and a SetData
		// from inside it can start the next line.
		case State.Idle:
			{
				if (_fadeOutTime < Time.time)
				{
					EffectControl.Play_Alpha(gameObject, 0.3f, 0, UITweener.Style.Once);
					state = State.Disable;

					if (_endCall != null)
					{
						_endCall();
					}
				}

				break;
			}
		}
	}

	public void OnClick()
	{
		// Taps are ignored while a no-touch line is shown; only a later SetData clears the flag.
		if (_noTouch == true)
		{
			return;
		}

		// A tap while typing shows the full text. A tap after that schedules the close
		// FadeOutInterval later. Taps in Idle or Disable do nothing.
		switch (state)
		{
		case State.Typing:
			{
				_typewriter.Finish();
				state = State.TypeFinished;
				break;
			}

		case State.TypeFinished:
			{
				state = State.Idle;
				_fadeOutTime = Time.time + FadeOutInterval;
				break;
			}
		}
	}

    /// <summary>
    /// Sets the data.
    /// </summary>
    /// <param name="info">Message info.</param>
    /// <param name="callback">Callback.</param>
    public void SetData(AcTutorialUI.MessageInfo info, Action callback = null)
    {
        // Null info shows nothing and runs the callback at once.
        if (info == null)
        {
            if (callback != null)
            {
                callback();
            }
            return;
        }

        _endCall = callback;

        // Empty name or texture strings leave the previous name label and face texture in place.
        if (_lblName != null && info.p_name.Length > 0)
        {
            _lblName.text = LocalizationDB.Dynamic(info.p_name);
        }

        if (_texFace != null && info.p_texName.Length > 0)
        {
            _texFace.mainTexture = AcSingleton<AcResourceManager>.Instance.LoadTexture2D(info.p_texName);
        }
        _lblText.text = LocalizationDB.Dynamic(info.p_message);
		_noTouch = false;

		// The no-touch callback runs synchronously here, before Show starts.
		if (info.p_noTouchCallBack != null)
		{
			_noTouch = true;
			info.p_noTouchCallBack();
		}

		StartCoroutine(Show());
	}

	IEnumerator Show()
	{
		// The typewriter is switched off for one frame, then re-enabled and reset so it replays
		// the new text from its beginning. State becomes Typing only after that frame.
		_typewriter.enabled = false;
		yield return null;

		_typewriter.enabled = true;
		_typewriter.ResetToBeginning();

		if (_lblName != null)
		{
			EffectControl.Play_Alpha(_lblName.gameObject, 0.3f, 1, UITweener.Style.Once);
		}
		
		EffectControl.Play_Alpha(gameObject, FadeOutInterval, 1, UITweener.Style.Once);
		state = State.Typing;
	}

    /// <summary>
    /// Sets the postion target.
    /// </summary>
    /// <param name="target">Target.</param>
    /// <param name="dir">Dir.</param>
    public void SetPostionTarget(GameObject target, E_DIRECTION dir, float addX = 0, float addY = 0)
    {
        // Moves to the target's world position, then shifts by half the box's measured size toward
        // dir, plus the offsets. Other directions leave the box centred on the target before
        // clamping.
        gameObject.transform.position = target.transform.position;
        Vector3 localpos = gameObject.transform.localPosition;

        switch (dir)
        {
            case E_DIRECTION.Left:
                {
                    gameObject.transform.localPosition = new Vector3(localpos.x - _size.x / 2 + addX, localpos.y + addY, localpos.z);
                    break;
                }

            case E_DIRECTION.Right:
                {
                    gameObject.transform.localPosition = new Vector3(localpos.x + _size.x / 2 + addX, localpos.y + addY, localpos.z);
                    break;
                }

            case E_DIRECTION.Bottom:
                {
                    gameObject.transform.localPosition = new Vector3(localpos.x + addX, localpos.y - _size.y / 2 + addY, localpos.z);
                    break;
                }

            case E_DIRECTION.Top:
                {
                    gameObject.transform.localPosition = new Vector3(localpos.x + addX, localpos.y + _size.y / 2 + addY, localpos.z);
                    break;
                }
        }

        MovePosition();
    }

    /// <summary>
    /// Sets the position side.
    /// </summary>
    /// <param name="dir">Dir.</param>
    public void SetPositionSide(E_DIRECTION dir)
    {
        // Anchors the box flush to a screen edge or corner by offsetting half the box size from
        // the half-screen extents. Example: width 1280, box width 400, Left → x = -640 + 200 =
        // -440.
        float height = AcSingleton<AcUIManager>.Instance.UI_SCREEN_HEIGHT;
        float width = AcSingleton<AcUIManager>.Instance.UI_SCREEN_WIDTH;

        switch (dir)
        {
            case E_DIRECTION.Left:
                {
                    gameObject.transform.localPosition = new Vector3(-width / 2 + _size.x / 2, 0, 0);
                    break;
                }

            case E_DIRECTION.TopLeft:
                {
                    gameObject.transform.localPosition = new Vector3(-width / 2 + _size.x / 2, height / 2 - _size.y / 2, 0);
                    break;
                }

            case E_DIRECTION.BottomLeft:
                {
                    gameObject.transform.localPosition = new Vector3(-width / 2 + _size.x / 2, -height / 2 + _size.y / 2, 0);
                    break;
                }

            case E_DIRECTION.Right:
                {
                    gameObject.transform.localPosition = new Vector3(width / 2 - _size.x / 2, 0, 0);
                    break;
                }

            case E_DIRECTION.TopRight:
                {
                    gameObject.transform.localPosition = new Vector3(width / 2 - _size.x / 2, height / 2 - _size.y / 2, 0);
                    break;
                }

            case E_DIRECTION.BottomRight:
                {
                    gameObject.transform.localPosition = new Vector3(width / 2 - _size.x / 2, -height / 2 + _size.y / 2, 0);
                    break;
                }

            case E_DIRECTION.Bottom:
                {
                    gameObject.transform.localPosition = new Vector3(0, -height / 2 + _size.y / 2, 0);
                    break;
                }

            case E_DIRECTION.Top:
                {
                    gameObject.transform.localPosition = new Vector3(0, height / 2 - _size.y / 2, 0);
                    break;
                }

            case E_DIRECTION.Center:
                {
                    gameObject.transform.localPosition = new Vector3(0, 0, 0);
                    break;
                }
        }

        MovePosition();
    }

    /// <summary>
    /// Moves the position.
    /// </summary>
    private void MovePosition()
    {
        // Pulls the box back inside the screen with a 10-unit margin. Example: half-width 640,
        // half box 200, x 500 → 500 + 200 > 640, so x = 430. Each check uses the unclamped
        // position, so when the box is wider than the screen the left-edge rule runs last and
        // wins.
        Vector3 msgPos = gameObject.transform.localPosition;
        float screenWidth = AcSingleton<AcUIManager>.Instance.UI_SCREEN_WIDTH / 2.0f;
        float screenHeight = AcSingleton<AcUIManager>.Instance.UI_SCREEN_HEIGHT / 2.0f;
        // The sprite width and height are ints, so the halving truncates (e.g. 401 → 200).
        float msgWidth = _sprBG.width / 2;
        float msgHeight = _sprBG.height / 2;

        Vector3 movePos = msgPos;
        if (msgPos.x + msgWidth > screenWidth)
        {
            movePos.x = screenWidth - msgWidth - 10;
        }

        if (msgPos.y + msgHeight > screenHeight)
        {
            movePos.y = screenHeight - msgHeight - 10;
        }

        if (msgPos.x - msgWidth < -screenWidth)
        {
            movePos.x = -screenWidth + msgWidth + 10;
        }

        if (msgPos.y - msgHeight < -screenHeight)
        {
            movePos.y = -screenHeight + msgHeight + 10;
        }

        gameObject.transform.localPosition = movePos;
    }

    /// <summary>
    /// Sets the message box depth.
    /// </summary>
    /// <param name="depth">Depth.</param>
    public void SetMessageBoxDepth(int depth)
    {
        // Numbers the panels from depth + 1 upward; AcTutorialUI passes its reserved depth here.
        int nowDepth = depth;
        _listPanels.ForEach((panel) =>
        {
            panel.depth = ++nowDepth;
        });
    }

    /// <summary>
    /// Close this instance.
    /// </summary>
    public void Close()
    {
        // 강제로 바로 닫는다.
        EffectControl.Play_Alpha(gameObject, 0.0f, 0, UITweener.Style.Once);
        // Because Update only acts on Idle, setting Disable here cancels any pending fade-out, and
        // _endCall is not invoked.
        state = State.Disable;
    }
}
