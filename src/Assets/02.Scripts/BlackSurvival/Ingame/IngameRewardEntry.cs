/*
 * Drives one row of the in-game result reward list. A row is a Count row that rolls random digits
 * before settling on a formatted number, a Text row with fixed text, or a Gage row whose bar and
 * percentage label fill in two stages. An Init method fills the row and marks it dirty so the
 * owning widget stops handing it out. Show then plays the stage before boosters and ShowBoost the
 * booster stage, Skip jumps to the end state, and Clear hides the row and frees it for reuse.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class IngameRewardEntry : MonoBehaviour
{
    public UILabel title;
    public UILabel desc;
    public UISprite rewardIcon;
    public UISprite upIcon;
    public UIProgressBar progressBar;
    public int groupNumber;
    public bool isGroupTitle;

    private int animationOrder;
    
    private int reward;
    private int gainedGageValue;
    private int boostGageValue;
    private int maxGageValue;

    /// <summary>
    /// Set by every Init method and reset only by Clear; while true, the widget's lookups treat
    /// this row as taken.
    /// </summary>
    private bool isDirty = false;

    private RewardEntryType rewardEntryType;
    private BoosterIconType boosterIconType;

    /// <summary>
    /// The number is not written yet: desc stays empty until Show or ShowBoost rolls it, or Skip
    /// writes it.
    /// </summary>
    public void InitCount(string title, int reward, string rewardSpriteName, float rewardIconSizeRate, int boost, int bonus, int animationOrder)
    {
        if (!gameObject.activeSelf) { gameObject.SetActive(true); }

        rewardEntryType = RewardEntryType.Count;
        this.title.text = title;
        SetBoost(boost, bonus);

        this.reward = reward;
        this.animationOrder = animationOrder;

        this.desc.text = "";

        if (!string.IsNullOrEmpty(rewardSpriteName))
        {
            rewardIcon.spriteName = rewardSpriteName;
        }

        if (upIcon != null) { upIcon.gameObject.SetActive(false); }

        isDirty = true;
    }

    public void InitText(string title, string desc, string rewardSpriteName, float rewardIconSizeRate, int boost, int bonus, int animationOrder)
    {
        AcLogger.DebugHighlight("[IngameRewardEntry.InitText] desc = " + desc);

        if (!gameObject.activeSelf) { gameObject.SetActive(true); }

        this.rewardEntryType = RewardEntryType.Text;

        this.title.text = title;
        SetBoost(boost, bonus);

        this.animationOrder = animationOrder;

        this.desc.text = desc;

        if (!string.IsNullOrEmpty(rewardSpriteName))
        {
            rewardIcon.spriteName = rewardSpriteName;
        }

        if (upIcon != null) { upIcon.gameObject.SetActive(false); }

        isDirty = true;
    }
    
    public void InitGage(string title, string rewardSpriteName, 
        int preValue, int ganedValue, int maxValue, 
        int boost, int bonus, int animationOrder)
    {
        if (!gameObject.activeSelf) { gameObject.SetActive(true); }

        rewardEntryType = RewardEntryType.Gage;
        this.title.text = title;
        SetBoost(boost, bonus);

        this.animationOrder = animationOrder;

        this.desc.text = "";

        if (upIcon != null) { upIcon.gameObject.SetActive(false); }

        // Example: preValue 40, ganedValue 20 and boost 5 give 55 for the Show stage and 60 for
        // the ShowBoost stage.
        gainedGageValue = preValue + ganedValue - boost; // 부스터 적용 전
        boostGageValue = preValue + ganedValue; // 부스터 적용 후
        maxGageValue = maxValue;

        SetGage(preValue, maxGageValue, false);

        isDirty = true; 
    }

    /// <summary>
    /// The offset is added to the current local position rather than replacing it; with an interval
    /// of -26, positionCount 2 moves the row down 52 units.
    /// </summary>
    public void InitPosition(int positionCount, float boosterInterval)
    {
        gameObject.transform.localPosition = new Vector2(this.transform.localPosition.x, this.transform.localPosition.y + (positionCount * boosterInterval));
    }
    
    /// <summary>
    /// Boost 3 with bonus 0 gives BOOSTER, both positive give BOOSTER_BONUS, and neither gives
    /// NONE.
    /// </summary>
    private void SetBoost(int boost, int bonus)
    {
        if (boost <= 0 && bonus <= 0)
        {
            boosterIconType = BoosterIconType.NONE;
        }
        else if (boost > 0 && bonus > 0)
        {
            boosterIconType = BoosterIconType.BOOSTER_BONUS;
        }
        else if (boost > 0)
        {
            boosterIconType = BoosterIconType.BOOSTER;
        }
        else if (bonus > 0)
        {
            boosterIconType = BoosterIconType.BONUS;
        }
    }

    public BoosterIconType GetBoosterIconType()
    {
        return boosterIconType;
    }

    public int GetGroupNumber()
    {
        return groupNumber;
    }

    public bool IsGageBar()
    {
        return progressBar != null;
    }

    public int GetAniOrder()
    {
        return animationOrder;
    }

    public bool IsGroubTitle()
    {
        return isGroupTitle;
    }

    public bool IsDirty()
    {
        return isDirty;
    }

    /// <summary>
    /// Gauge rows start a tween to the unboosted value and return at once. Count rows with no
    /// booster roll their number now, while boosted rows leave it for ShowBoost; the sequence then
    /// waits 0.1 s.
    /// </summary>
    public IEnumerator Show()
    {
        if (IsGageBar()) 
        {
            SetGage(gainedGageValue, maxGageValue, true);
            yield break;
        }

        if (boosterIconType == BoosterIconType.NONE && isActiveAndEnabled && rewardEntryType == RewardEntryType.Count)
        {
            StartCoroutine(RewardNumberEffect(desc, reward, 0.2f));
        }

        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Shows random numbers bounded by the digit count n of reward, (n-1)*10 to 10^n-1 (for 305, 20
    /// and 999), each fixed step until summed frame time reaches duration, then the real value.
    /// </summary>
    private IEnumerator RewardNumberEffect(UILabel label, int reward, float duration)
    {
        int numbLength = GetNumbLength(reward);
        float curreuntTime = 0f;

        do
        {
            curreuntTime += Time.deltaTime;
            label.text = string.Format("{0}", EffectControl.Random((numbLength == 0 ? 0 : (numbLength - 1) * 10), (int)(System.Math.Pow(10, numbLength) - 1)).ToString());

            yield return new WaitForFixedUpdate();
        }
        while (curreuntTime < duration);

        SetReward(reward);
    }

    /// <summary>
    /// The field decides whether this runs, and the parameter only picks the icon sprite. The 0.3 s
    /// wait matches the punch and gauge tween length.
    /// </summary>
    public IEnumerator ShowBoost(BoosterIconType boosterIconType)
    {
        if (this.boosterIconType == BoosterIconType.NONE) { yield break; }

        if (isActiveAndEnabled && rewardEntryType == RewardEntryType.Count)
        {
            StartCoroutine(RewardNumberEffect(desc, reward, 0.2f));
        }

        if (upIcon != null)
        {
            upIcon.spriteName = boosterIconType.GetIconName();

            upIcon.gameObject.SetActive(true);
            upIcon.transform.DOPunchScale(new Vector3(1.2f, 1.2f, 1.2f), 0.3f, 5);
        }

        SetGage(boostGageValue, maxGageValue, true);

        yield return new WaitForSeconds(0.3f);
    }

    /// <summary>
    /// The do-while makes 0 yield 1; 305 goes 30, 3, 0 and yields 3.
    /// </summary>
    private int GetNumbLength(int numb)
    {
        int result = 0;

        do
        {
            numb = numb / 10;
            ++result;
        } while (numb > 0);

        return result;
    }

    public void Clear()
    {
        isDirty = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Boosted rows get the icon at normal scale with its punch tween killed, and the gauge at the
    /// boosted value without animation.
    /// </summary>
    public void Skip()
    {
        StopAllCoroutines();

        if (rewardEntryType == RewardEntryType.Count) { SetReward(reward); }

        if (boosterIconType != BoosterIconType.NONE)
        {
            if (upIcon != null)
            {
                upIcon.gameObject.SetActive(true);
                upIcon.DOKill();
                upIcon.transform.localScale = Vector3.one;
            }

            SetGage(boostGageValue, maxGageValue, false);
        }
    }

    /// <summary>
    /// Fill is current/max, or 0 when max is 0; 45 of 60 gives 0.75 and "45 (75.0%)". The direct
    /// path kills any running tween first so its completion cannot overwrite the label.
    /// </summary>
    private void SetGage(int current, int max, bool isAniOn)
    {
        if (progressBar == null) { return; }

        float barGage = 0;
        if (max != 0)
        {
            barGage = (float)current / (float)max;
        }
        
        if (isAniOn) 
        {
            DOTween.To(() => { return progressBar.value; },
                v => progressBar.value = v,
                barGage, 0.3f)
                .SetTarget(progressBar)
                .OnComplete(() =>
                {
                    desc.text = string.Format("{0} ({1:F1}%)", boostGageValue, barGage * 100);
                });
        }
        else 
        {
            progressBar.DOKill();
            progressBar.value = barGage;
            desc.text = string.Format("{0} ({1:F1}%)", current, barGage * 100);
        }
    }

    private void SetReward(int reward)
    {
        desc.text = StringUtil.GetNumberToDigit(reward);
    }
}
