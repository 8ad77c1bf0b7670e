/*
 * Drives one skill or status icon: its sprite, frame color, tooltip text, stack label and a mask
 * whose fill changes over time. Awake finds the child widgets and adds the tooltip, so the Init
 * overloads, which write into them, need it to have run. StartDuration and StartCooltime begin a
 * timed mask animation that Update advances each frame. ResetProgress ends it, snaps the mask to
 * its target and runs the stored callback once.
 */
using System;
using System.Text;
using UnityEngine;

public class Spectator_StatusIcon : MonoBehaviour
{
    public enum Status
    {
        Activate,
        Duration,
        Deactivate,
        Cooltime
    }

    bool isShowStack;

    int stackCount;
    int maxStackCount;

    UISprite iconSprite;
    UILabel label;
    UISprite mask;
    UISprite frame;

    ArchTooltip tooltip;

    public int sortingGroup;
    public int iconIndex;

    int _skillId;
    public int p_skillId
    {
        get
        {
            return _skillId;
        }
    }

    /// <summary>
    /// progressTick counts seconds up to durationFillAmount, while the mask moves linearly from
    /// progressStartValue to progressTarget over that span.
    /// </summary>
    bool isProgress;
    float progressTick;
    float progressStartValue;
    float progressTarget;
    float durationFillAmount;

    Action progressCallback;


    void Awake()
    {
        isProgress = false;

        iconSprite = AcGameObject.FindComponent<UISprite>(transform, "icon");
        label = AcGameObject.FindComponent<UILabel>(transform, "label");
        mask = AcGameObject.FindComponent<UISprite>(transform, "mask");
        frame = AcGameObject.FindComponent<UISprite>(transform, "frame");

        if (tooltip == null)
        {
            tooltip = gameObject.AddComponent<ArchTooltip>();
            tooltip.autoSize = true;
            tooltip.fontSize = 18;
            tooltip.limitWidth = 400;
            tooltip.localization = false;
            tooltip.pivot = UIWidget.Pivot.BottomLeft;
            tooltip.alignment = NGUIText.Alignment.Left;
        }
    }

    public void Init(SkillData skillData)
    {
        StringBuilder tooltipText = new StringBuilder();
        // The tooltip is the colored name and cooldown label, a blank line, then the description.
        // The extra description follows after another blank line when it is not empty.
        tooltipText.AppendLine(string.Format("{0} {1}", skillData.GetColorName(), skillData.GetCooltimeTooltipLabel()));
        tooltipText.AppendLine();
        tooltipText.Append(skillData.GetDesc());

        if (!string.IsNullOrEmpty(skillData.GetDescAdd()))
        {
            tooltipText.AppendLine();
            tooltipText.AppendLine();
            tooltipText.Append(skillData.GetDescAdd());
        }

        tooltip.Text = tooltipText.ToString();
        iconSprite.mainSprite = skillData.GetArchSprite();

        _skillId = skillData.id;
    }

    public void Init(int sortingGroup, int idx, Color frameColor, SkillData skillData)
    {  
        iconIndex = idx;
        this.sortingGroup = sortingGroup;

        frame.color = frameColor;

        Init(skillData);
    }

    /// <summary>
    /// This overload does not set p_skillId, so it keeps whatever value it had before.
    /// </summary>
    public void Init(int sortingGroup, int idx, Color frameColor, string name, string desc, ArchSprite sprite)
    {
        iconIndex = idx;
        this.sortingGroup = sortingGroup;

        frame.color = frameColor;

        StringBuilder tooltipText = new StringBuilder();
        tooltipText.AppendLine(string.Format("{0}", name));
        tooltipText.AppendLine();
        tooltipText.Append(desc);

        tooltip.Text = tooltipText.ToString();
        iconSprite.mainSprite = sprite;
    }

    public void SetStack(int stack, int maxStack, bool isShowStack)
    {
        stackCount = stack;
        maxStackCount = maxStack;
        this.isShowStack = isShowStack;

        UpdateLabel();
    }

    void Update()
    {
        if (isProgress)
        {
            progressTick += Time.deltaTime;
            // The fraction is tick over full duration. A 10 s cooltime started with 4 s left
            // begins at tick 6, so the mask starts at 0.4 and reaches 0 after 4 more seconds.
            mask.fillAmount = Mathf.Lerp(progressStartValue, progressTarget, progressTick / durationFillAmount);
            UpdateLabel();

            if (progressTick >= durationFillAmount)
            {
                ResetProgress();
            }

        }
    }


    public void ResetProgress()
    {
        if (isProgress == false)
            return;

        mask.fillAmount = progressTarget;
        isProgress = false;

        if (progressCallback != null)
        {
            // The callback is cleared before it is invoked, so a callback that starts a new
            // progress keeps its own new callback and cannot fire twice for one run.
            var callback = progressCallback;
            progressCallback = null;
            callback();
        }

        UpdateLabel();
    }

    void UpdateLabel()
    {
        if (isProgress && !isShowStack)
        {
            // While counting down without stacks, the label shows whole seconds left rounded up;
            // for example, 2.3 s shows 3.
            label.text = Mathf.CeilToInt(durationFillAmount - progressTick).ToString();
        }
        else
        {
            // A maximum of 99999 or more shows the count alone, a positive maximum shows
            // count/max, and zero or less leaves the label empty.
            if (maxStackCount >= 99999)
            {
                label.text = stackCount.ToString();
            }
            else if (maxStackCount > 0)
            {
                label.text = string.Format("{0}/{1}", stackCount, maxStackCount);
            }
            else
            {
                label.text = "";
            }
        }
    }

    void StartProgress(bool toEnable, float duration, float maxDuration)
    {
        // Starting the tick at maxDuration minus duration resumes a partly elapsed run. A cooltime
        // (toEnable true) empties the mask from 1 to 0, and a duration fills it from 0 to 1 with
        // the fill inverted.
        progressTick = maxDuration - duration;
        progressStartValue = toEnable ? 1f : 0f;
        progressTarget = toEnable ? 0f : 1f;
        mask.fillAmount = progressStartValue;
        mask.invert = !toEnable;
        durationFillAmount = maxDuration;

        // A zero remaining time only sets the mask to its end value; no progress starts and the
        // label is left as it was.
        if (duration == 0f)
        {
            mask.fillAmount = progressTarget;
            return;
        }

        isProgress = true;

        UpdateLabel();
    }

    public void Reset()
    {
        // Clearing the callback first makes Reset stop a running progress without invoking it,
        // then the mask is emptied.
        progressCallback = null;
        ResetProgress();
        mask.fillAmount = 0f;
    }

    public void StartDuration(float time, float maxTime, Action callback = null)
    {
        StartProgress(false, time, maxTime);
        progressCallback = callback;
    }

    public void StartCooltime(float time, float maxTime, Action callback = null)
    {
        AcLogger.DebugBlue("Start Cooltime");
        StartProgress(true, time, maxTime);
        progressCallback = callback;
    }
}
