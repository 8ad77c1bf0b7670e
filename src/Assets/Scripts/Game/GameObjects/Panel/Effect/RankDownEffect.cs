/*
 * Plays a demotion animation on the result screen. ShowRankDownEffect fills the before and after
 * league icons and the text from the player's current league. It then holds for 1.5 s, slides the
 * old icon down and the new one into place, plays a sound, shows the confirm button and shakes the
 * new icon. Closing happens through the button or a 3 s timeout. It hides everything but the new
 * icon, flies that icon to transChangeIcon, then hides the panel and hands the league back to
 * Ingame_Result. The panel alpha is 1 while the effect shows and 0 after it closes, and the
 * timeout reads it.
 */
using UnityEngine;
using System.Collections;
using BlackSurvival.Model;
using DG.Tweening;

public class RankDownEffect : MonoBehaviourInstance<RankDownEffect>
{
    private GameObject objConfirmBtn;
    private GameObject objBackShade;
    private UISprite sprRankIcon_Before;
    private UISprite sprRankLevelIcon_Before;
    private UISprite sprRankIcon_After;
    private UISprite sprRankLevelIcon_After;
    private UILabel lbRankDownDesc;

    private League leagueDown_Before;
    private League leagueDown_After;
	
	public Transform transChangeIcon;

    protected override void _Awake()
    {
        objConfirmBtn = transform.Find("Btn_RankDown_Confirm").gameObject;
        objBackShade = transform.Find("Spr_Back_Shade").gameObject;
        sprRankIcon_Before = transform.Find("Spr_RankDown_League_Icon_Before").GetComponent<UISprite>();
        sprRankLevelIcon_Before = transform.Find("Spr_RankDown_League_Icon_Before/Spr_RankDown_League_Level_Icon").GetComponent<UISprite>();
        sprRankIcon_After = transform.Find("Spr_RankDown_League_Icon_After").GetComponent<UISprite>();
        sprRankLevelIcon_After = transform.Find("Spr_RankDown_League_Icon_After/Spr_RankDown_League_Level_Icon").GetComponent<UISprite>();
        lbRankDownDesc = transform.Find("Label_RankDown_Desc").GetComponent<UILabel>();
    }

    /// <summary>
    /// Resets state left by an earlier run: the close path hides these objects and moves the after
    /// icon, so each one is restored here before new sprites are assigned.
    /// </summary>
    void InitBeforeRankDownEffect()
    {
        gameObject.GetComponent<UIPanel>().alpha = 1;
        // Kills any leftover punch or move tween first, so it cannot overwrite the start position
        // set below.
        sprRankIcon_After.transform.DOKill();
        sprRankIcon_Before.gameObject.SetActive(true);
        sprRankIcon_After.gameObject.SetActive(true);
        lbRankDownDesc.gameObject.SetActive(true);
        // y 18 is also where ShowDownLeague brings the after icon to rest, so the new icon ends
        // where the old one started; y 600 parks it above.
        sprRankIcon_Before.transform.localPosition = new Vector2(0, 18);
        sprRankIcon_After.transform.localPosition = new Vector2(0, 600);
    }

    public void ShowRankDownEffect()
    {
        InitBeforeRankDownEffect();
        // The player's league is already the demoted one, so the league held before is taken as
        // NextLeague() of it.
        leagueDown_Before = AcSingleton<AcPlayerInfo>.Instance.p_user.league.NextLeague();
        leagueDown_After =AcSingleton<AcPlayerInfo>.Instance.p_user.league;
        LeagueData data_Before = GameDB.league.Find(leagueDown_Before);
        LeagueData data_After = GameDB.league.Find(leagueDown_After);

        sprRankIcon_Before.spriteName = leagueDown_Before.GetIconName();
        sprRankLevelIcon_Before.spriteName = data_Before.GetLevelMarkSprite();
        sprRankIcon_After.spriteName = leagueDown_After.GetIconName();
        sprRankLevelIcon_After.spriteName = data_After.GetLevelMarkSprite();
        lbRankDownDesc.text = LocalizationDB.StringFormat("{0}리그로 강등되었습니다!", data_After.name);

        StartCoroutine(StarDownLeagueEffect());
    }

    private IEnumerator StarDownLeagueEffect()
    {
        yield return new WaitForSeconds(1.5f);
        ShowDownLeague();
    }

    private void ShowDownLeague()
    {
        // Only the after icon's tween carries the completion callback, so SlowMovementChangeLeague
        // fires 0.3 s after this call. That is independent of the before icon's 0.2 s delay.
        sprRankIcon_Before.transform.DOLocalMoveY(-620, 0.3f).SetDelay(0.2f);
        sprRankIcon_After.transform.DOLocalMoveY(18, 0.3f).OnComplete(SlowMovementChangeLeague);
    }

    void SlowMovementChangeLeague()
    {
        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UPGRADE_FAIL);
        objConfirmBtn.gameObject.SetActive(true);
        // Started by name so OnClickCloseRankDownEffect can stop it with StopCoroutine(string),
        // which matches only coroutines started by name.
        StartCoroutine("LastMovementChangedLeague");
    }

    private IEnumerator LastMovementChangedLeague()
    {
        // The shake lasts 3 s, the same as the wait below, so the timed close starts just as it
        // ends.
        sprRankIcon_After.transform.DOPunchPosition(new Vector3(-10, 10), 3f, 4, 1);
        yield return new WaitForSeconds(3f);
        // Closes only if the panel is still shown; SetBatnStatusAndClosePanel sets alpha to 0.
        if (gameObject.GetComponent<UIPanel>().alpha == 1)
        {
            OnClickCloseRankDownEffect();
        }
    }

    /// <summary>
    /// The after icon stays visible because the close tween flies it onto the result screen.
    /// </summary>
    private void SetActiveFalseObjExceptLeagueMark()
    {
        sprRankIcon_Before.gameObject.SetActive(false);
        lbRankDownDesc.gameObject.SetActive(false);
        objConfirmBtn.gameObject.SetActive(false);
        objBackShade.SetActive(false);
    }

    /// <summary>
    /// Runs when the fly tween completes. Alpha 0 hides the panel without deactivating it, then the
    /// result screen gets the current league, its buttons back and IsRankDown cleared.
    /// </summary>
    void SetBatnStatusAndClosePanel()
    {
        gameObject.GetComponent<UIPanel>().alpha = 0f;
        Ingame_Result.inst.SetLeague(AcSingleton<AcPlayerInfo>.Instance.p_user.league, AcSingleton<AcPlayerInfo>.Instance.IsAssigningLeague);
        Ingame_Result.inst.SetEnableButtons();
        Ingame_Result.inst.IsRankDown = false;
    }

    public void OnClickCloseRankDownEffect()
    {
        // The timeout and shake are stopped first so neither fights the scale and move tweens
        // started below.
        StopCoroutine("LastMovementChangedLeague");
        sprRankIcon_After.transform.DOKill();
        SetActiveFalseObjExceptLeagueMark();
        sprRankIcon_After.transform.DOScale(0.85f, 0.85f).SetEase(Ease.OutExpo);
        // DOMove targets the world position of transChangeIcon. It runs 1 s alongside the 0.85 s
        // scale, so the panel hides only after both finish.
        sprRankIcon_After.transform.DOMove(transChangeIcon.position, 1f).OnComplete(SetBatnStatusAndClosePanel).SetEase(Ease.OutExpo);
    }
}
