/*
 * Fades the UIWidget and/or UIPanel on this object, giving each one present the same alpha. FadeIn
 * and FadeOut set the starting alpha immediately, then step it each frame by deltaTime divided by
 * the fade time, and call the callback once the end is passed.
 */
using System.Collections;
using UnityEngine;

public class AcFadeControl : MonoBehaviour
{
    private const float FADE_TIME = 0.3f;

    private UIWidget _widget;
    private UIPanel _panel;

    private void Awake()
    {
        _widget = gameObject.GetComponent<UIWidget>();
        _panel = gameObject.GetComponent<UIPanel>();
    }

    public void FadeIn(System.Action nextEvent = null, float time = FADE_TIME)
    {
        SetAlpha(0);
        StartCoroutine(RunFadeIn(time, nextEvent));
    }

    public void FadeOut(System.Action nextEvent = null, float time = FADE_TIME)
    {
        SetAlpha(1);
        StartCoroutine(RunFadeOut(time, nextEvent));
    }

    /// <summary>
    /// Either component may be missing. Only the ones found on Awake are updated.
    /// </summary>
    public void SetAlpha(float value)
    {
        if (_widget != null)
        {
            _widget.alpha = value;
        }

        if (_panel != null)
        {
            _panel.alpha = value;
        }
    }

    private IEnumerator RunFadeIn(float fadeTime, System.Action nextEvent = null)
    {   
        float tempAlpha = 0;

        while(tempAlpha < 1)
        {
            // With fadeTime 0.3 at 60 fps, each frame adds about 0.056, so the fade takes about 18
            // frames. The last step can go past 1 before the loop exits.
            tempAlpha += Time.deltaTime/fadeTime;
            SetAlpha(tempAlpha);
            yield return null;
        }

        if(nextEvent != null)
        {
            nextEvent();
        }
    }

    private IEnumerator RunFadeOut(float fadeTime, System.Action nextEvent = null)
    {
        float tempAlpha = 1;

        while (tempAlpha > 0)
        {
            tempAlpha -= Time.deltaTime / fadeTime;
            SetAlpha(tempAlpha);
            yield return null;
        }

        if (nextEvent != null)
        {
            nextEvent();
        }
    }
}
