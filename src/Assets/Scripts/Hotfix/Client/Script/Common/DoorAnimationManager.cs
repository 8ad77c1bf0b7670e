/*
 * Door animation for entering a game. Awake stores the component in the static inst and caches its
 * Animator and child label. The play methods activate the object before starting a state, and
 * PlayAnimation delays the state by a number of milliseconds. Delete clears inst and destroys the
 * object.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 게임 입장 때의 문 연출. 닫힌 채 기다리다가(Idle) 게임이 시작되면 열린다(End).
/// </summary>
public class DoorAnimationManager : MonoBehaviour
{
    /// <summary>
    /// Set by the latest Awake and cleared by Delete.
    /// </summary>
    public static DoorAnimationManager inst;

    private Animator _animator;
    private UILabel _label;

    private void Awake()
    {
        inst = this;
        _animator = GetComponent<Animator>();
        AcGameObject.FindComponent(gameObject, "Label", ref _label);
    }

    public void PlayIdle()
    {
        gameObject.SetActive(true);
        _animator.Play("Idle");
    }

    public void PlayEnd()
    {
        _animator.Play("End");
    }

    /// <summary>
    /// ms 밀리초 뒤에 type 애니메이션을 튼다.
    /// </summary>
    public void PlayAnimation(string type, float ms)
    {
        gameObject.SetActive(true);
        // The object is activated first because a coroutine cannot start on an inactive object.
        // Milliseconds become seconds, so 1500 waits 1.5 s.
        StartCoroutine(PlayLater(type, ms / 1000f));
    }

    private IEnumerator PlayLater(string type, float delay)
    {
        yield return new WaitForSeconds(delay);
        _animator.Play(type);
    }

    public void ChangeLabel(string text)
    {
        _label.text = text;
    }

    public void Delete()
    {
        inst = null;
        Destroy(gameObject);
    }
}
