/*
 * Shows a current and maximum value as truncated integer text and as a progress bar fill.
 */
using UnityEngine;

public class SpectatePlayerLifeBar : MonoBehaviour
{
    private UIProgressBar bar;
    private UILabel point;

    void Awake()
    {
        bar = gameObject.GetComponent<UIProgressBar>();
        point = AcGameObject.FindComponent<UILabel>(transform, "Label_Point");
    }

    public void UpdateBar(float current, float max)
    {
        this.point.text = string.Format("{0} / {1}", (int)current, (int)max);
        // The fill is current/max, so 45 of 60 gives 0.75; the text truncates, so 45.9 shows "45 /
        // 60".
        this.bar.value = current / max;
    }
}
