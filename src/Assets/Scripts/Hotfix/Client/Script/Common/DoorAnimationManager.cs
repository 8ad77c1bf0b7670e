using UnityEngine;

/// <summary>
/// 게임 입장 때의 문 연출. 닫힌 채 기다리다가(Idle) 게임이 시작되면 열린다(End).
/// </summary>
public class DoorAnimationManager : MonoBehaviour
{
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
