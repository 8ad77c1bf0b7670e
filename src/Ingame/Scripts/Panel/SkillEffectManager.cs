using UnityEngine;

// 스킬 사용 시 캐릭터별 스킬 연출 스프라이트 애니메이션.
public class SkillEffectManager : MonoBehaviour
{
    private UISpriteAnimation _animation;
    private int _skinType;

    public void Init()
    {
        _animation = GetComponent<UISpriteAnimation>();
        _animation.loop = false;
        _animation.EndActive = true;
        gameObject.SetActive(false);
    }

    public void SetCharacter(int skinType)
    {
        _skinType = skinType;
    }

    public void Play(string skillName)
    {
        gameObject.SetActive(true);
        _animation.namePrefix = string.Format("{0}_{1}_", skillName, _skinType);
        _animation.ResetToBeginning();
    }
}
