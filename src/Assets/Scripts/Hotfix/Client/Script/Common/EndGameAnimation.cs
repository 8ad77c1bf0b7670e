using UnityEngine;

/// <summary>
/// 게임 종료(패배/승리/무승부) 연출의 애니메이션. 모드에 맞는 연출을 틀고, 뒤로 가기에 TV 꺼짐으로 끝낸다.
/// </summary>
public class EndGameAnimation : MonoBehaviour
{
    public enum GameMode
    {
        Normal,
        Team,
        Draw
    }

    private Animator _animator;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    public void SetGameMode(GameMode mode)
    {
        _animator.Play(mode.ToString());
    }

    public void tvoff()
    {
        _animator.Play("TvOff");
    }
}
