/*
 * Counts down a revive timer. StartProgress shows the view and arms Update, which adds frame time
 * until the duration passes, then hides the view and calls the end callback. The label shows the
 * whole seconds left, rounded up, and is rewritten only when that number changes.
 */
using UnityEngine;

public class TeamReviveView : MonoBehaviour
{
    public UIProgressBar progressBar;
    public UILabel name;
    public UILabel desc;
    public UITexture icon;

    /// <summary>
    /// -1 forces the first UpdateDesc to write the label.
    /// </summary>
    private int curreuntRemainTime = -1;

    float duration;
    float progressValue;
    bool isEnable;
    System.Action endCallback;

    void Awake()
    {

    }

    void Reset()
    {
        isEnable = false;
        SetProgressBar(1.0f);

        if (icon.mainTexture != null)
        {
            icon.mainTexture = null;
        }
    }

    void Update()
    {
        if (isEnable)
        {
            // Example: with duration 5 and 1.2 s elapsed, 3.8 s remain and the label shows 4.
            progressValue += Time.deltaTime;
            if (progressValue > duration)
            {
                progressValue = duration;
                isEnable = false;

                // 타임아웃
                SetProgressBar(1.0f);
                Close();

                if (endCallback != null)
                {
                    endCallback();
                    // Cleared after the call, so the callback runs once per StartProgress.
                    endCallback = null;
                }
            }
            else
            {
                UpdateDesc(duration - progressValue);
            }
        }
    }

    void UpdateDesc(float remainTime)
    {
        // A zero or negative time blanks the label. A duration of 0 therefore shows no number, and
        // Update ends the countdown on the next frame.
        if (remainTime <= 0f)
        {
            desc.text = "";
            return;
        }

        int remainTimeInt = Mathf.CeilToInt(remainTime);
        if (remainTimeInt != curreuntRemainTime)
        {
            curreuntRemainTime = remainTimeInt;
            desc.text = curreuntRemainTime.ToString();
        }
    }

    void SetProgressBar(float value)
    {
        value = Mathf.Clamp(value, 0f, 1f);
        progressBar.value = value;
    }

    public void StartProgress(float duration, Texture2D texture, string text, string name, System.Action endCallback)
    {
        gameObject.SetActive(true);
        SetProgressBar(1.0f);

        curreuntRemainTime = -1;

        this.name.text = name;

        UpdateDesc(duration);

        icon.mainTexture = texture;

        gameObject.SetActive(true);

        isEnable = true;
        progressValue = 0f;
        this.duration = duration;

        this.endCallback = endCallback;
    }

    public void Hide()
    {
        Reset();
        Close();
    }

    void Close()
    {
        gameObject.SetActive(false);
    }
}
