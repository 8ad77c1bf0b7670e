// Stand-in for NGUI's UITweener: moves a value from `from` to `to` over `duration` seconds of the engine clock
// (after `delay`), once, looping or ping-ponging, and runs onFinished when a one-shot tween ends. A tween begun anew
// (Begin) starts with no finish callbacks but those set since its last run ended.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	/// <summary>
	/// Null by default, so Sample passes the factor on unchanged; NGUI's UITweener starts with an
	/// ease-in-out curve, and its Begin sets one.
	/// </summary>
	public AnimationCurve animationCurve;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished { get { return mOnFinished; } set { mOnFinished = value; mEnded = false; } }

	List<EventDelegate> mOnFinished = new List<EventDelegate>();
	bool mEnded;   // the last run ended and ran its finish callbacks; none set since

	bool mStarted;
	float mStartTime;
	float mDuration;
	float mAmountPerDelta = 1000f;
	float mFactor;

	public float amountPerDelta
	{
		get
		{
			if (duration == 0f) return 1000f * Mathf.Sign(mAmountPerDelta);
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs(1f / duration) * Mathf.Sign(mAmountPerDelta);
			}
			return mAmountPerDelta;
		}
	}

	public float tweenFactor
	{
		get { return mFactor; }
		set { mFactor = Mathf.Clamp01(value); }
	}

	protected virtual void Update()
	{
		// Always scaled game time here; NGUI's UITweener by default (ignoreTimeScale) steps on
		// real time instead.
		float time = Time.time;
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime) return;

		mFactor += amountPerDelta * Time.deltaTime;
		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}

		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			mEnded = true;
			EventDelegate.Execute(onFinished);
		}
		else Sample(mFactor, false);
	}

	public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); mEnded = false; }

	public void SetOnFinished(EventDelegate del) { EventDelegate.Set(onFinished, del); mEnded = false; }

	public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); mEnded = false; }

	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(val) : val, isFinished);
	}

	public void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		if (!enabled)
		{
			enabled = true;
			mStarted = false;
		}
		Update();
	}

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public static T Begin<T>(GameObject go, float duration, float delay = 0f) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		comp.style = Style.Once;
		comp.animationCurve = null;
		comp.delay = delay;
		// NGUI's Begin always clears onFinished; this stub clears it only after a run has ended.
		if (comp.mEnded) comp.onFinished = new List<EventDelegate>();
		comp.enabled = true;
		return comp;
	}

	protected T Started<T>() where T : UITweener
	{
		if (duration <= 0f)
		{
			Sample(1f, true);
			enabled = false;
		}
		return this as T;
	}
}
