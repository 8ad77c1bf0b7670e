using UnityEngine;

// 미니맵 아래 금지구역 단계 설명.
public class MiniMapDesc : MonoBehaviour
{
    public UILabel label;

    public void SetRestrictionStep(int step, int reopenStep)
    {
        label.text = step >= reopenStep
            ? LocalizationDB.Dynamic("지금부터 금지구역은 재개방되지 않는다.")
            : LocalizationDB.StringFormat("금지구역 {0}단계", step);
    }
}
