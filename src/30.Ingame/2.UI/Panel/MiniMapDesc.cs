using UnityEngine;

/// <summary>
/// 미니맵 설명. 금지 구역 진행 단계와 다시 열리는 단계를 보여준다.
/// </summary>
public class MiniMapDesc : MonoBehaviour
{
    private UILabel _restrictionLabel;
    private UILabel _reopenLabel;

    private void Awake()
    {
        AcGameObject.FindComponent(gameObject, "Label_Restriction", ref _restrictionLabel);
        AcGameObject.FindComponent(gameObject, "Label_Reopen", ref _reopenLabel);
    }

    public void SetRestrictionStep(int restrictionStep, int reopenStep)
    {
        _restrictionLabel.text = restrictionStep.ToString();
        _reopenLabel.text = reopenStep.ToString();
    }
}
