using UnityEngine;

// 실험체 연구 마크: 빈 상태(stay) 또는 연구 계열 번호의 애니메이션을 재생한다.
public class ResearchMark : MonoBehaviour
{
    // stay 뒤의 값은 연구 계열 번호다 (PerkData.GetCategoryNum).
    public enum AnimationName
    {
        stay,
    }

    private Animator _animator;

    public void PlayAnimation(AnimationName animationName)
    {
        if (_animator == null)
        {
            _animator = GetComponentInChildren<Animator>(true);
        }
        _animator.Play(animationName.ToString());
    }
}
