/*
 * Drives one skill button's widgets from a skill context: name, icon, a cover that shrinks as a
 * cooldown runs, and a label that shows either seconds left or a charge count. Init sets the
 * starting look, OnUpdateSkillStatus applies each Status, and StartCoolTime begins the cover
 * animation that Update advances frame by frame. The forceBlock flag, set by SetBlockButton and
 * cleared by SetEnableButton, makes status updates be ignored.
 */
using UnityEngine;

public class SkillButton : MonoBehaviour
{
    // Reference
    public ArchTweenButton button;
    public BoxCollider2D buttonCollider;
    public UISprite icon;
    public UISprite cover;
    public UILabel cooltime;
    public UILabel skillName;

    // Value
    private bool isProgress = false;
    private bool forceBlock = false;
    private float progressTick;
    private float progressStartValue;
    private float progressTarget;
    /// <summary>
    /// Holds the full cooldown length in seconds, not a fill ratio; Update divides the elapsed time
    /// by it.
    /// </summary>
    float fillAmount;
    private int stack = 0;
    private int maxStack;
    private StackType stackType;

    void Awake()
    {
        isProgress = false;
        forceBlock = false;
    }

    void Update()
    {
        if (isProgress)
        {
            progressTick += Time.deltaTime;
            // Mathf.Lerp clamps t to the 0 to 1 range, so the cover stops at 0 even on the frame
            // that overshoots.
            cover.fillAmount = Mathf.Lerp(progressStartValue, progressTarget, progressTick / fillAmount);
            UpdateCooltimeLabel();
            if (progressTick >= fillAmount)
            {
                ResetProgress();
            }
        }
    }

    public void Init(CharacterSkillContext ctx)
    {
        skillName.text = ctx.GetSkillName();
        icon.spriteName = ctx.GetSkillIcon();
        button.gameObject.SetActive(true);
        cover.gameObject.SetActive(true);
        cover.fillAmount = 0.0f;

        stack = ctx.stack;
        maxStack = ctx.maxStack;
        stackType = ctx.skillData.stackType;
        if (stackType != StackType.CHARGE) cooltime.text = "";
        else
        {
            // A maxStack of 99999 or more shows only the count, a positive maxStack shows
            // "stack/max", and anything else shows nothing.
            if (maxStack >= 99999)
                cooltime.text = stack.ToString();
            else if (maxStack > 0)
                cooltime.text = string.Format("{0}/{1}", stack, maxStack);
            else
                cooltime.text = "";
        }
    }

    public void SetActive(bool active)
    {
        button.gameObject.SetActive(active);
    }

    private bool ChackEnable(CharacterSkillContext.Status status, bool buttonEnable)
    {
        if (Ingame_Socket.Instance == null)
            return false;

        // Only Enable and RemainStack allow a press, and only while a socket instance exists and
        // the caller allows it.
        return buttonEnable && (status == CharacterSkillContext.Status.Enable || status == CharacterSkillContext.Status.RemainStack);
    }

    public void OnUpdateSkillStatus(CharacterSkillContext.Status status, bool buttonEnable)
    {
        if (forceBlock)
            return;

        var isEnable = ChackEnable(status, buttonEnable);
        button.IsBlock(!isEnable);
        button.GetComponent<UISprite>().color = isEnable ? Color.white : Color.gray;
        // Cooldown grays the button but keeps the icon white; only Disable and Activate gray the
        // icon.
        icon.color = status == CharacterSkillContext.Status.Disable || status == CharacterSkillContext.Status.Activate ? Color.gray : Color.white;
        UpdateCooltimeLabel();
    }

    public void OnChangeSkillButton(string name, string icon)
    {
        skillName.text = name;
        this.icon.spriteName = icon;
    }

    public void StartCoolTime(float time, float maxTime, int stack, int maxStack, StackType stackType)
    {
        // Counts are copied only for 0 < maxStack < 99999, so otherwise the label keeps its
        // earlier stack values.
        if (maxStack > 0 && maxStack < 99999)
        {
            this.stack = stack;
            this.maxStack = maxStack;
        }

        StartProgress(time, maxTime, stackType);
    }

    private void StartProgress(float cooltime, float maxCooltime, StackType stackType)
    {
        // Starts the animation partway through. Example: cooltime 3 with maxCooltime 10 gives
        // progressTick 7, so the next frame draws a cover of about 0.3 and the label shows
        // CeilToInt(10 - 7) = 3.
        progressTick = maxCooltime - cooltime;
        progressStartValue = 1.0f; // 100%
        progressTarget = 0.0f; // 0%

        cover.fillAmount = progressStartValue;
        fillAmount = maxCooltime;
        this.stackType = stackType;

        UpdateCooltimeLabel();

        if (cooltime <= 0)
        {
            cover.fillAmount = progressTarget;
            return;
        }

        isProgress = true;
    }

    bool IsEnableButton()
    {
        return button.enabled;
    }

    void UpdateCooltimeLabel()
    {
        // Label rules are tested in order: no stack and no progress gives an empty label. A
        // non-CHARGE skill shows seconds left while progressing. A CHARGE skill shows its count or
        // "stack/max", and falls back to seconds left.
        if (maxStack <= 0 && !isProgress)
        {
            cooltime.text = "";
            return;
        }

        if (stackType != StackType.CHARGE)
        {
            cooltime.text = isProgress ? Mathf.CeilToInt(fillAmount - progressTick).ToString() : string.Empty;
            return;
        }

        if (maxStack >= 99999)
        {
            cooltime.text = stack.ToString();
            return;
        }

        if (maxStack > 0)
        {
            cooltime.text = string.Format("{0}/{1}", stack, maxStack);
            return;
        }

        cooltime.text = Mathf.CeilToInt(fillAmount - progressTick).ToString();
    }

    void ResetProgress()
    {
        if (!isProgress) return;

        cover.fillAmount = progressTarget;
        isProgress = false;

        UpdateCooltimeLabel();
    }

    public void EnableButton(bool enabled)
    {
        if (IsEnableButton() != enabled)
        {
            button.enabled = enabled;
        }
    }

    public void SetBlockButton()
    {
        forceBlock = true;
        buttonCollider.enabled = false;
        button.GetComponent<UISprite>().GrayScale(true);
    }

    /// <summary>
    /// Does not set forceBlock, so later status updates still recolor the button. SetEnableButton
    /// turns the collider back on only after SetBlockButton has been called.
    /// </summary>
    public void SetBlockBlackButton()
    {
        buttonCollider.enabled = false;
        button.GetComponent<UISprite>().color = Color.gray;
    }

    public void SetEnableButton()
    {
        if (forceBlock)
        {
            forceBlock = false;
            buttonCollider.enabled = true;
            button.GetComponent<UISprite>().GrayScale(false);
            button.GetComponent<UISprite>().color = Color.white;
        }
    }

    public void SetButttonOpen()
    {
        button.GetComponent<UISprite>().color = Color.white;
    }
}
