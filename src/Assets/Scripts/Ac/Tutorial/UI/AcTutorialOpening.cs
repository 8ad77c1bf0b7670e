/*
 * Plays the prologue opening: it activates the object and plays the "Opening" state if an Animator
 * is attached. After a fixed three seconds it calls the callback, whatever the clip's length.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 프롤로그 오프닝 연출. 애니메이션을 끝까지 틀고 콜백을 부른다.
/// </summary>
public class AcTutorialOpening : MonoBehaviour
{
    private const float OPENING_TIME = 3f;

    public void StartOpening(Action endCallback)
    {
        SetActive(true);
        Animator animator = GetComponent<Animator>();
        if (animator != null)
            animator.Play("Opening");
        StartCoroutine(EndOpening(endCallback));
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    private IEnumerator EndOpening(Action endCallback)
    {
        yield return new WaitForSeconds(OPENING_TIME);
        // A null callback is allowed; the opening then stays active with no follow-up.
        if (endCallback != null)
            endCallback();
    }
}
