using UnityEngine;

/// <summary>
/// 퍽 편집의 연구 마크. 퍽이 없으면 대기(stay), 있으면 퍽 분류 번호의 애니메이션을 튼다.
/// </summary>
public class ResearchMark : MonoBehaviour
{
    public enum AnimationName
    {
        stay
    }

    public void PlayAnimation(AnimationName animationName)
    {
        GetComponent<Animator>().Play(animationName.ToString());
    }
}
