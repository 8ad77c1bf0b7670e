/*
 * Fades the GameObject that holds this component in when it is enabled and out when closed, by
 * tweening alpha on its UIWidget or UIPanel. IsFading blocks overlapping fades. It is set when a
 * fade starts and cleared by ClearEventList, which the default finish methods call, or by
 * OnDisable. Fade-in and fade-out end by calling named methods on target behaviours. Both targets
 * default to this component, with ClearEventList after a fade-in and DeActivePopUp, which also
 * hides the object, after a fade-out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FadeControl : MonoBehaviour
{
	/// <summary>
	/// This list is the shared onFinished list handed to TweenAlpha. ClearEventList empties it
	/// after each fade.
	/// </summary>
	private List<EventDelegate> eventOnFinishedFadeList;

	/// <summary>
	/// A single delegate is reused for every fade. SetFinishCallBack points it at a new target and
	/// method each time.
	/// </summary>
	private EventDelegate eventOnFinishedFade;

	private MonoBehaviour monoEventTargetClassFadeIn;

	private MonoBehaviour monoEventTargetClassFadeOut;

	private const string DEFAULT_FINISHED_METHOD_FADE_IN = "ClearEventList";

	private const string DEFAULT_FINISHED_METHOD_FADE_OUT = "DeActivePopUp";

	public bool onFadeEffect = true;

	/// <summary>
	/// Fade duration in seconds, used by every fade except FadeOut with an explicit time.
	/// </summary>
	private float FADE_SPEED = 0.1f;

	private string methodOnFinishedFadeIn = "ClearEventList";

	private string methodOnFinishedFadeOut = "DeActivePopUp";

	public bool isSoundOn = true;

	public bool isFading;

	/// <summary>
	/// Creates the list and delegate if they are missing. Any event target not set beforehand
	/// defaults to this component, so the default method names resolve on this class.
	/// </summary>
	private void Init()
	{
		if (eventOnFinishedFadeList == null)
		{
			eventOnFinishedFadeList = new List<EventDelegate>();
		}
		if (eventOnFinishedFade == null)
		{
			eventOnFinishedFade = new EventDelegate();
		}
		if (Event_Target_Class_Fade_In == null)
		{
			Event_Target_Class_Fade_In = base.gameObject.GetComponent<FadeControl>();
		}
		if (Event_Target_Class_Fade_Out == null)
		{
			Event_Target_Class_Fade_Out = base.gameObject.GetComponent<FadeControl>();
		}
	}

	/// <summary>
	/// Sets the start alpha on whichever of UIWidget and UIPanel the object has.
	/// </summary>
	public void InitAlphaAtFadeStart(float fAlpha)
	{
		if ((bool)base.gameObject.GetComponent<UIWidget>())
		{
			base.gameObject.GetComponent<UIWidget>().alpha = fAlpha;
		}
		if ((bool)base.gameObject.GetComponent<UIPanel>())
		{
			base.gameObject.GetComponent<UIPanel>().alpha = fAlpha;
		}
	}

	public MonoBehaviour Event_Target_Class_Fade_In
	{
		get
		{
			return monoEventTargetClassFadeIn;
		}
		set
		{
			monoEventTargetClassFadeIn = value;
		}
	}

	public MonoBehaviour Event_Target_Class_Fade_Out
	{
		get
		{
			return monoEventTargetClassFadeOut;
		}
		set
		{
			monoEventTargetClassFadeOut = value;
		}
	}

	public string Method_Onfinished_Fade_In
	{
		get
		{
			return methodOnFinishedFadeIn;
		}
		set
		{
			methodOnFinishedFadeIn = value;
		}
	}

	public string Method_Onfinished_Fade_Out
	{
		get
		{
			return methodOnFinishedFadeOut;
		}
		set
		{
			methodOnFinishedFadeOut = value;
		}
	}

	public bool IsFading
	{
		get
		{
			return isFading;
		}
		set
		{
			isFading = value;
		}
	}

	/// <summary>
	/// Init must run before FadeIn, because SetFinishCallBack uses the list and delegate that Init
	/// creates.
	/// </summary>
	private void OnEnable()
	{
		Init();
		FadeIn();
	}

	/// <summary>
	/// Clearing the flag here lets the next enable fade in, even if a fade was cut short by
	/// deactivation.
	/// </summary>
	private void OnDisable()
	{
		if (IsFading)
		{
			IsFading = false;
		}
	}

	/// <summary>
	/// Skipped while a fade runs or when fading is turned off. Otherwise the alpha is set to 0, the
	/// fade-in finish method is registered, and alpha is tweened to 1.
	/// </summary>
	public void FadeIn()
	{
		if (IsFading || !onFadeEffect)
		{
			return;
		}
		if (!base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(true);
		}
		IsFading = true;
		InitAlphaAtFadeStart(0f);
		SetFinishCallBack(Event_Target_Class_Fade_In, Method_Onfinished_Fade_In);
		TweenAlpha.Begin(base.gameObject, FADE_SPEED, 1f, 0f);
	}

	/// <summary>
	/// When fading is turned off, the object is hidden at once; otherwise it fades from 1 to 0 and
	/// then calls the fade-out finish method. Either way IsFading is set, and DeActivePopUp's
	/// ClearEventList later resets it.
	/// </summary>
	public void FadeOut()
	{
		if (!IsFading)
		{
			IsFading = true;
			if (onFadeEffect)
			{
				InitAlphaAtFadeStart(1f);
				SetFinishCallBack(Event_Target_Class_Fade_Out, Method_Onfinished_Fade_Out);
				TweenAlpha.Begin(base.gameObject, FADE_SPEED, 0f, 0f);
			}
			else
			{
				DeActivePopUp();
			}
		}
	}

	/// <summary>
	/// Plays the close sound if sound is on and a sound manager exists, then fades out over
	/// fadeOutTime seconds. When done, it calls onfinishedCallback if one was given and then
	/// DeActivePopUp. This path replaces the tweener's finish listeners through SetOnFinished
	/// instead of using the shared list.
	/// </summary>
	public void FadeOut(Action onfinishedCallback, float fadeOutTime)
	{
		if (IsFading)
		{
			return;
		}
		IsFading = true;
		if (isSoundOn && AcSingleton<AcSoundManager>.Instance != null)
		{
			AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_POPUP_CLOSE);
		}
		if (onFadeEffect)
		{
			InitAlphaAtFadeStart(1f);
			if (!base.gameObject.GetComponent<TweenAlpha>())
			{
				base.gameObject.AddComponent<TweenAlpha>();
			}
			Action addCallback = delegate
			{
				if (onfinishedCallback != null)
				{
					onfinishedCallback();
				}
				DeActivePopUp();
			};
			base.gameObject.GetComponent<TweenAlpha>().SetOnFinished(new EventDelegate(addCallback.Invoke));
			TweenAlpha.Begin(base.gameObject, fadeOutTime, 0f, 0f);
		}
		else
		{
			DeActivePopUp();
		}
	}

	/// <summary>
	/// Same as the timed overload, but uses FADE_SPEED for the duration.
	/// </summary>
	public void FadeOut(Action onfinishedCallback)
	{
		if (IsFading)
		{
			return;
		}
		IsFading = true;
		if (isSoundOn && AcSingleton<AcSoundManager>.Instance != null)
		{
			AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_POPUP_CLOSE);
		}
		if (onFadeEffect)
		{
			InitAlphaAtFadeStart(1f);
			if (!base.gameObject.GetComponent<TweenAlpha>())
			{
				base.gameObject.AddComponent<TweenAlpha>();
			}
			Action addCallback = delegate
			{
				if (onfinishedCallback != null)
				{
					onfinishedCallback();
				}
				DeActivePopUp();
			};
			base.gameObject.GetComponent<TweenAlpha>().SetOnFinished(new EventDelegate(addCallback.Invoke));
			TweenAlpha.Begin(base.gameObject, FADE_SPEED, 0f, 0f);
		}
		else
		{
			DeActivePopUp();
		}
	}

	/// <summary>
	/// Points the shared delegate at EventTartget.method and appends it, plus addEvent if given, to
	/// the shared list. That list then becomes the tweener's onFinished, so the listeners run when
	/// the alpha tween ends.
	/// </summary>
	private void SetFinishCallBack(MonoBehaviour EventTartget, string method, EventDelegate addEvent = null)
	{
		eventOnFinishedFade.Set(EventTartget, method);
		eventOnFinishedFadeList.Add(eventOnFinishedFade);
		if (addEvent != null)
		{
			eventOnFinishedFadeList.Add(addEvent);
		}
		if (!base.gameObject.GetComponent<TweenAlpha>())
		{
			base.gameObject.AddComponent<TweenAlpha>();
		}
		base.gameObject.GetComponent<TweenAlpha>().onFinished = eventOnFinishedFadeList;
	}

	/// <summary>
	/// Empties the finish list and clears IsFading, which lets the next fade start.
	/// </summary>
	public void ClearEventList()
	{
		if (eventOnFinishedFadeList != null && eventOnFinishedFadeList.Count > 0)
		{
			eventOnFinishedFadeList.Clear();
		}
		IsFading = false;
	}

	/// <summary>
	/// Hides the object first, then clears the list and the flag.
	/// </summary>
	public void DeActivePopUp()
	{
		base.gameObject.SetActive(false);
		ClearEventList();
	}

	/// <summary>
	/// Does anything only while a fade is running. Clearing the flag gets past FadeIn's guard, so
	/// the object restarts from alpha 0 and fades back in.
	/// </summary>
	public void FadeInAfterCancelFadeOut()
	{
		if (IsFading)
		{
			IsFading = false;
			FadeIn();
		}
	}
}
