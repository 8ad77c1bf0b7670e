/*
 * Drives the alpha of the panel found in Awake toward 1 or 0 in a coroutine, then runs an optional
 * callback. FadeIn and FadeOut both go through Play, which cancels any running fade and any armed
 * timeout before starting a new one. SetTimeOut arms a deadline that Update checks every frame;
 * once it is reached, Update clears it and calls FadeOut. A fade-out deactivates the object when
 * it ends.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 화면 전체를 덮는 페이드. FadeIn 은 화면을 가리고 FadeOut 은 드러낸다. 끝나면 nextEvent 를 부른다.
/// </summary>
public class AcUIG_FadeInOut : AcUIGlobal
{
    private const float TIME_OUT = 10f;

    private UIPanel _panel;
    private float _timeOutTime;

    private void Awake()
    {
        AcGameObject.FindComponent<UIPanel>(gameObject, ref _panel);
    }

    public void FadeIn(float delayTime = 0, float playTime = 0, System.Action nextEvent = null)
    {
        Play(true, delayTime, playTime, nextEvent);
    }

    public void FadeOut(float delayTime = 0, float playTime = 0, System.Action nextEvent = null)
    {
        Play(false, delayTime, playTime, nextEvent);
    }

    /// <summary>
    /// 가린 화면이 TIME_OUT 초 안에 드러나지 않으면 드러낸다.
    /// </summary>
    public void SetTimeOut()
    {
        _timeOutTime = Time.time + TIME_OUT;
    }

    private void Update()
    {
        if (_timeOutTime > 0 && Time.time >= _timeOutTime)
        {
            _timeOutTime = 0;
            FadeOut();
        }
    }

    private void Play(bool isFadeIn, float delayTime, float playTime, System.Action nextEvent)
    {
        // Every new fade disarms the timeout, so SetTimeOut has to be called after FadeIn, not
        // before it.
        _timeOutTime = 0;
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(Fade(isFadeIn, delayTime, playTime, nextEvent));
    }

    private IEnumerator Fade(bool isFadeIn, float delayTime, float playTime, System.Action nextEvent)
    {
        // Starting from the current alpha lets an interrupted fade carry on; for example, a
        // fade-in cut at alpha 0.6 by FadeOut runs from 0.6 to 0.
        float from = _panel.alpha;
        float to = isFadeIn ? 1 : 0;
        if (delayTime > 0)
            yield return new WaitForSeconds(delayTime);

        // With playTime 0 the loop never runs, and alpha jumps straight to the target after any
        // delay.
        for (float time = 0; time < playTime; time += Time.deltaTime)
        {
            _panel.alpha = Mathf.Lerp(from, to, time / playTime);
            yield return null;
        }
        _panel.alpha = to;

        if (!isFadeIn)
            gameObject.SetActive(false);
        if (nextEvent != null)
            nextEvent();
    }
}
