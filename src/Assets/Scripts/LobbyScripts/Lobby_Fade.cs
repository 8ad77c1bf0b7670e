/*
 * Fades a full-screen UI texture in or out by driving its alpha, either as a single fade or as a
 * fade-out followed by a fade-in, then runs a callback. FadeIn, FadeOut and FadeOutIn each build
 * FadeInfo entries that hold a PlayFade enumerator. They pass these to StartFades, which runs them
 * in order. isFading rejects new requests until the sequence ends, and ForceStopFade clears it by
 * stopping every coroutine. The panel depth can also be raised for a while for game-rating
 * display.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Lobby_Fade : MonoBehaviourInstance<Lobby_Fade>
{
    public enum Curve
    {
        None,
        Linear,
        EaseIn,
        SmoothStep,
        Expo,
    }

	private UIPanel panel;
	private bool isFading = false;
	public bool IsFading{ get { return isFading; } }

	public GameObject fadeObject;
    public UITexture texture;
    public bool IsEaseIn;

    protected override void _Awake()
	{
		panel = GetComponent<UIPanel>();
	}

	/// <summary>
	/// Stopping all coroutines also stops StartFades, so the pending callback never runs and
	/// fadeObject keeps its active state. Alpha snaps to 1 by default, or to 0.
	/// </summary>
	public void ForceStopFade(bool defaultstate = true)
	{
		isFading = false;
		StopAllCoroutines();
		if(defaultstate == true)
		{
			texture.alpha = 1;
		}
		else
		{
			texture.alpha = 0;
		}
	}

    public void FadeIn(float duration, Curve curve, Action callback)
    {
        if (isFading == true)
        {
            AcLogger.LogWarning("[Lobby_Fade.FadeIn] is already fading");
            return;
        }

        FadeInfo fadeIn = new FadeInfo()
        {
            duration = duration,
            curve = curve,
            isFadeOut = false
        };
        fadeIn.enumerator = PlayFade(fadeIn);

        StartCoroutine(StartFades(new FadeInfo[] { fadeIn }, callback));
    }

    public void FadeOut(float duration, Curve curve, Action callback)
    {
        if (isFading == true)
        {
            AcLogger.LogWarning("[Lobby_Fade.FadeOut] is already fading");
            return;
        }

        FadeInfo fadeOut = new FadeInfo()
        {
            duration = duration,
            curve = curve,
            isFadeOut = true
        };
        fadeOut.enumerator = PlayFade(fadeOut);

        StartCoroutine(StartFades(new FadeInfo[] { fadeOut }, callback));
    }

    public void FadeOutIn(float outDuration, float inDuration, Curve curve, Action callback)
    {
        if (isFading == true)
        {
            AcLogger.LogWarning("[Lobby_Fade.FadeOutIn] is already fading");
            return;
        }

        FadeInfo fadeOut = new FadeInfo()
        {
            duration = outDuration,
            curve = curve,
            isFadeOut = true
        };
        fadeOut.enumerator = PlayFade(fadeOut);

        FadeInfo fadeIn = new FadeInfo()
        {
            duration = inDuration,
            curve = curve,
            isFadeOut = false
        };
        fadeIn.enumerator = PlayFade(fadeIn);

        StartCoroutine(StartFades(new FadeInfo[] { fadeOut, fadeIn }, callback));
    }

	IEnumerator PlayFade(FadeInfo fadeInfo)
	{
		if (fadeObject.activeSelf == false)
			fadeObject.SetActive(true);

		float currentDuration = 0.0f;
		// Elapsed time multiplied by this gives progress from 0 to 1. For example, a duration of
		// 0.5 makes it 2, so 0.25 s elapsed gives 0.5.
		float timeValue = 1.0f / fadeInfo.duration;
		float from = 0, to = 0;
		
		// A fade-out raises alpha from 0 to 1 to cover the screen; a fade-in lowers it from 1 to
		// 0.
		if (fadeInfo.isFadeOut)
		{
			from = 0.0f;
			to = 1.0f;
		}
		else
		{
			from = 1.0f;
			to = 0.0f;
		}
		
		float startTime = Time.time;
		
		// Steps once per physics tick (WaitForFixedUpdate) and recomputes progress from Time.time
		// each step.
		while(currentDuration <= fadeInfo.duration)
		{
			currentDuration = Time.time - startTime;
			float value = currentDuration * timeValue;

			value = GetCurveValue(fadeInfo.curve, value);

			texture.alpha = Mathf.Lerp(from, to, value);
			yield return new WaitForFixedUpdate();
		}
	}
	
	IEnumerator StartFades(FadeInfo[] fades, Action callback)
	{
		isFading = true;
		bool isLastFadeOut = false;

		for (int i = 0; i < fades.Length; i++) 
		{
			FadeInfo fade = fades[i];
			if (fade.enumerator == null)
			{
				AcLogger.LogError("[Lobby_Fade] enumerator is null");
				yield break;
			}

			// set last info flag
			if (fades.Length - 1 == i)
			{
				isLastFadeOut = fade.isFadeOut;
			}
			
			// Yielding the nested enumerator makes Unity finish this fade before the next one
			// starts.
			yield return fade.enumerator;
		}
		
		// The callback runs while isFading is still true. Afterwards fadeObject is hidden only if
		// the final fade was a fade-in, so the cover stays up after a fade-out.
		if (callback != null) callback();
		isFading = false;

		if (isLastFadeOut == false && fadeObject.activeSelf == true)
			fadeObject.SetActive(false);
	}

    private class FadeInfo
    {
        public IEnumerator enumerator;
        public Curve curve;
        public float duration;
        public bool isFadeOut;
    }

    /// <summary>
    /// Maps linear progress t to eased progress. At t = 0.5, EaseIn gives about 0.29, SmoothStep
    /// 0.5, Expo 0.25, and Linear and None both give 0.5.
    /// </summary>
    float GetCurveValue(Curve curve, float t)
    {
        switch (curve)
        {
            case Curve.EaseIn:
                return 1 - Mathf.Cos(t * Mathf.PI * 0.5f);
            case Curve.SmoothStep:
                return t * t * (3.0f - 2.0f * t);
            case Curve.Expo:
                return t * t;
            default:
                return t;
        }
    }

	/// <summary>
	/// Only one previous depth is kept, so each Open_For_GameRating should be followed by
	/// Close_For_GameRating before the next Open.
	/// </summary>
	int prev_depth;
	public void Open_For_GameRating(int depth)
	{
		prev_depth = panel.depth;
		panel.depth = depth;
	}

	public void Close_For_GameRating()
	{
		panel.depth = prev_depth;
	}
}
