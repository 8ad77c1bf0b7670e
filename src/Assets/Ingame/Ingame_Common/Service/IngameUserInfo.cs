/*
 * Shows the researcher's level and experience bar after a battle, animating from the exp before
 * the battle to the exp after it. Init turns both exp totals into levels and bar fractions using
 * the level table, and makes the widget visible for non-scenario games only. Show then runs the
 * animation only if the widget is visible, and waits long enough for it to finish. PlayAnimation
 * restarts itself from each tween's completion, once per level gained, and Skip jumps straight to
 * the final level and bar value. Init must run before Show or Skip.
 */
using BlackSurvival.Model;
using DG.Tweening;
using UnityEngine;

public class IngameUserInfo : MonoBehaviour
{
    public GameObject effectLevelUp;
    public GameObject effectLevelUpBar;

    public UILabel nickName;
    public UILabel level;

    public UISprite rightLevelIcon;
    public UISprite leftLevelIcon;

    public UISlider silderExp;
    public UIWidget widget;

    /// <summary>
    /// Show waits one fast fill for each level gained plus one normal fill, which matches the chain
    /// of tweens that PlayAnimation runs.
    /// </summary>
    private const float normalDuration = 1f;
    private const float fastDuration = 0.5f;
    private const float barEffectDuration = 0.3f;

    private readonly Vector3 basicNickNamePos = new Vector3(-410f, 224f, 0);
    private readonly Vector3 tutorialNickNamePos = new Vector3(-437.5f, 224f, 0);

    private float currentExpValue;
    private int beforeLevel;
    private int currentLevel;
    /// <summary>
    /// Counts the level-ups still to animate. It is set by Init and decremented after each full
    /// bar, so the last tween in the chain runs with it at zero.
    /// </summary>
    private int upCount;
    private bool isUp; //레벨1 에서 레벨2로 넘어간 경우를 위해서 추가

    private void Awake()
    {
        // Hidden and empty until Init sets values, so a scenario game, which skips that block,
        // never shows the widget.
        silderExp.value = 0f;
        widget.alpha = 0f;
    }

    public void Init(bool isScenario, BattleResult result)
    {
        if (result == null)
        {
            return;
        }

        nickName.transform.localPosition = isScenario ? tutorialNickNamePos : basicNickNamePos;

        if (!isScenario)
        {
            beforeLevel = GameDB.researcherLevel.GetLevel(result.beforeResearcherExp);
            currentLevel = GameDB.researcherLevel.GetLevel(result.researcherExp);

            int beforeRemaindExp = result.beforeResearcherExp - GameDB.researcherLevel.GetLevelData(beforeLevel).minExp;
            int remaindExp = result.researcherExp - GameDB.researcherLevel.GetLevelData(currentLevel).minExp;
            int beforeMaxExp = GameDB.researcherLevel.GetNextLevelData(beforeLevel).minExp - GameDB.researcherLevel.GetLevelData(beforeLevel).minExp;
            int maxExp = GameDB.researcherLevel.GetNextLevelData(currentLevel).minExp - GameDB.researcherLevel.GetLevelData(currentLevel).minExp;

            widget.alpha = 1f;
            upCount = currentLevel - beforeLevel;

            UpdateLevel(beforeLevel);

            silderExp.value = beforeRemaindExp > 0 ? beforeRemaindExp / (float)beforeMaxExp : 0f;
            currentExpValue = remaindExp > 0 ? remaindExp / (float)maxExp : 0f;
            // At maxLevel - 1 the bar is pinned full at the start and at the end.
            if (currentLevel == GameDB.researcherLevel.maxLevel - 1)
            {
                silderExp.value = 1f;
                currentExpValue = 1f;
            }
        }
    }

    private void UpdateLevel(int level)
    {
        this.level.text = level.ToString();
        this.rightLevelIcon.spriteName = GameDB.researcherLevel.GetLevelIconName(level);
        this.leftLevelIcon.spriteName = GameDB.researcherLevel.GetLevelIconName(level);
    }

    public System.Collections.IEnumerator Show()
    {
        if (0 < widget.alpha)
        {
            PlayAnimation();
        }

        // For example, two level-ups wait 2 × 0.5 + 1 = 2 seconds. The wait is spent even when the
        // widget is hidden and nothing animates.
        float duration = upCount * fastDuration + normalDuration;
        yield return new WaitForSeconds(duration);
    }

    public void Skip()
    {
        // DOKill finds the tween through SetTarget(silderExp), so the OnComplete chain stops and
        // the bar jumps to the final level and value.
        StopAllCoroutines();
        silderExp.DOKill();
        UpdateLevel(currentLevel);
        silderExp.value = currentExpValue;
    }

    private void PlayAnimation()
    {
        // While levels remain, each tween fills the bar to 1 quickly. Only the last tween runs
        // toward the real end fraction at normal speed.
        float currentExp = 0 < upCount ? 1f : currentExpValue;
        float duration = 0 < upCount ? fastDuration : normalDuration;
        DOTween.To(() => silderExp.value,  (v) => silderExp.value = v, currentExp, duration)
            .SetTarget(silderExp)
            .OnComplete(() =>
            {
                if (0 < upCount)
                {
                    AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.EFFECT_LEVELUP);
                    isUp = true;
                    upCount--;
                    silderExp.value = 0f;
                    // During the chain only the number advances. The level icons change only in
                    // the final UpdateLevel call.
                    ++beforeLevel;

                    level.text = beforeLevel.ToString();
                    StartCoroutine(ShowBarEffect());
                    PlayAnimation();
                }
            }
        );

        // This runs on the final call, right after its tween starts. The effect shows only if at
        // least one level was gained during the chain.
        if (upCount == 0 && isUp)
        {
            UpdateLevel(currentLevel);
            effectLevelUp.SetActive(true);
        }
    }

    private System.Collections.IEnumerator ShowBarEffect()
    {
        effectLevelUpBar.SetActive(true);
        yield return new WaitForSeconds(barEffectDuration);
        effectLevelUpBar.SetActive(false);
    }
}
