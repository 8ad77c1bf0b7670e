using UnityEngine;

/// <summary>
/// 스킬 사용 연출. 내 캐릭터 그림과 함께 스킬 이름의 애니메이션을 튼다.
/// </summary>
public class SkillEffectManager : MonoBehaviour
{
    private Animator _animator;
    private UITexture _characterTexture;

    public void Init()
    {
        _animator = GetComponent<Animator>();
        AcGameObject.FindComponent(gameObject, "Texture_Character", ref _characterTexture);
    }

    public void SetCharacter(int skinType)
    {
        _characterTexture.mainTexture = GameDB.character.GetSkinTexture(skinType);
    }

    public void Play(string skillName)
    {
        gameObject.SetActive(true);
        _animator.Play(skillName);
    }
}
