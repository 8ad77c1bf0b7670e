/*
 * Shows the lantern object and plays its Lantern animator state at the given speed. The spectator
 * variant can switch to the Trap state and invokes a callback after PLAY_TIME seconds, scaled by
 * that speed. Stop cancels a pending callback and hides the object.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 랜턴(탐색 중) 효과. timeScale 배속으로 틀고, 관전에서는 끝나면 콜백을 부른다.
/// </summary>
public class LanternFX_PlayControl : MonoBehaviour
{
    private const float PLAY_TIME = 1f;

    private Animator _animator;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    public void Play(float timeScale)
    {
        gameObject.SetActive(true);
        _animator.speed = timeScale;
        _animator.Play("Lantern");
    }

    public void Play_Spectator(float timeScale, Action callback, bool trap)
    {
        Play(timeScale);
        // Replaces the Lantern state that Play started a moment earlier.
        if (trap)
            _animator.Play("Trap");
        // The wait shrinks as speed grows; for example, timeScale 2 fires the callback after 0.5
        // s.
        StartCoroutine(EndCall(PLAY_TIME / timeScale, callback));
    }

    public void Stop()
    {
        // Cancels the pending EndCall, so the callback never fires after Stop.
        StopAllCoroutines();
        gameObject.SetActive(false);
    }

    private IEnumerator EndCall(float time, Action callback)
    {
        yield return new WaitForSeconds(time);
        if (callback != null)
            callback();
    }
}
