/*
 * Sets the alpha of the child widget named Blood from a HealthStatus, with more blood for worse
 * statuses. CRITICAL shows it fully, then 0.7, 0.4 and 0.2.
 */
using BlackSurvival.Model;
using UnityEngine;

// 체력 상태에 따라 화면 가장자리에 피를 보여주는 패널.
public class BloodEffect : Ingame_Panel<BloodEffect>
{
    private UIWidget _blood;

    protected override void _Awake()
    {
        // _Awake must run before SetStatus, or _blood is still null.
        _blood = AcGameObject.FindComponent<UIWidget>(transform, "Blood");
    }

    public void SetStatus(HealthStatus status)
    {
        switch (status)
        {
            case HealthStatus.CRITICAL:
                _blood.alpha = 1f;
                break;
            case HealthStatus.SERIOUS:
                _blood.alpha = 0.7f;
                break;
            case HealthStatus.SLIGHT:
                _blood.alpha = 0.4f;
                break;
            case HealthStatus.SCRATCHED:
                _blood.alpha = 0.2f;
                break;
            // Any status not listed above hides the blood with an alpha of 0.
            default:
                _blood.alpha = 0f;
                break;
        }
    }
}
