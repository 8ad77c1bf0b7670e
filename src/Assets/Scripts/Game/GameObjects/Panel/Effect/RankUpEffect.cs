/*
 * Shows a promotion animation on the result screen, plus two one-button popups for a promotion
 * series starting or failing. ShowRankUpEffect resets the icon from the player's league, or uses
 * the NONE icon when ResultTierState is ENTERASSIGN. A chain of coroutines then scales the icon
 * up, sets the text, plays a league sound at 1.1 s and shows the confirm button at 3.1 s. It
 * closes itself at 9.1 s if the panel alpha is still 1. Closing flies the icon to transChangeIcon,
 * then hides the panel, passes the league to Ingame_Result, clears IsRankUp and resets
 * ResultTierState to NORMAL.
 */
using UnityEngine;
using System.Collections;
using BlackSurvival.Model;
using DG.Tweening;
using System;

public class RankUpEffect : MonoBehaviourInstance<RankUpEffect>
{
    private GameObject objConfirmBtn;
    private GameObject objBackShade;
    private UILabel lbRankUpDesc;
    private UISprite sprRankIcon;
    private UISprite sprRankLevelIcon;

	public GameObject wing;

    private LeagueData leagueData;
	
	public Transform transChangeIcon;

    private Vector3 resetPos;

    /// <summary>
    /// upgradepoint fills the {0} of the localized start text; the fail popup below does the same
    /// with resultpoint.
    /// </summary>
    public void ShowTireUpStart(int upgradepoint = 0)
    {
        string popUpDesc = string.Format(LocalizationDB.Dynamic("Promotion_System_Start_Txt"), upgradepoint);
        PopUpControl.inst.CustomSimplePopup(ButtonCountType.ONE, PopupTitleType.DEFAULT, LocalizationDB.Dynamic("Promotion_System_Start_Title"), popUpDesc, "확인", "취소");
    }

    public void ShowTireUpFail(int resultpoint = 0)
    {
        string popUpDesc = string.Format(LocalizationDB.Dynamic("Promotion_System_Fail_Txt"), resultpoint);
        PopUpControl.inst.CustomSimplePopup(ButtonCountType.ONE, PopupTitleType.DEFAULT, LocalizationDB.Dynamic("Promotion_System_Fail_Title"), popUpDesc, "확인", "취소");
    }

    protected override void _Awake()
    {
        sprRankIcon = transform.Find("Panel/Spr_RankUp_League_Icon").GetComponent<UISprite>();
        objBackShade = transform.Find("Spr_Back_Shade").gameObject;
        sprRankLevelIcon = sprRankIcon.transform.Find("Spr_RankUp_League_Level_Icon").GetComponent<UISprite>();
        objConfirmBtn = transform.Find("Panel/Btn_RankUp_Confirm").gameObject;
        lbRankUpDesc = transform.Find("Panel/Label_RankUp_Desc").GetComponent<UILabel>();
        // Captured once from the layout so every run can put the icon back after the close tween
        // has moved it.
        resetPos = sprRankIcon.transform.localPosition;
    }

    void InitBeforeRankUpEffect()
    {
        lbRankUpDesc.text = "";
        objConfirmBtn.SetActive(false);
        objBackShade.SetActive(true);
        lbRankUpDesc.gameObject.SetActive(true);
        sprRankIcon.transform.localPosition = resetPos;
        // Looked up here and read again by EffectStep1 for the league name, so this must run
        // before the coroutine chain starts.
        leagueData = GameDB.league.Find(AcSingleton<AcPlayerInfo>.Instance.p_user.league);
        // ENTERASSIGN shows the NONE icon without a level mark. SetBatnStatusAndClosePanel later
        // passes League.NONE for the same case.
        if (Ingame_Result.inst.ResultTierState == Ingame_Result.Result_TierState.ENTERASSIGN)
        {
            sprRankIcon.spriteName = League.NONE.GetIconName();
            sprRankLevelIcon.gameObject.SetActive(false);
        }
        else
        {
            sprRankLevelIcon.gameObject.SetActive(true);
            sprRankIcon.spriteName = AcSingleton<AcPlayerInfo>.Instance.p_user.league.GetIconName();
            sprRankLevelIcon.spriteName = leagueData.GetLevelMarkSprite();
        }

        gameObject.GetComponent<UIPanel>().alpha = 1;
		
		wing.SetActive(true);
    }

    public void ShowRankUpEffect()
    {
        InitBeforeRankUpEffect();
        StartRankUpEffectStep();
    }

    void StartRankUpEffectStep()
    {
        StartCoroutine(EffectStep1());
    }

    private IEnumerator EffectStep1()
    {
        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.RESULT_LEAGUE_UP);
        // The scale tween is not awaited; the text below appears while the icon grows from its
        // current scale to 1.6 over 0.3 s.
        sprRankIcon.transform.DOScale(1.6f, 0.3f);
        if(Ingame_Result.inst.ResultTierState == Ingame_Result.Result_TierState.ENTERASSIGN)
        {
            lbRankUpDesc.text = LocalizationDB.Dynamic("Promotion_Carnovire_league");
        }
        else 
        { 
            lbRankUpDesc.text = LocalizationDB.StringFormat("{0}리그로 승급하셨습니다!", leagueData.name);
        }
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(EffectStep2());
    }

    private IEnumerator EffectStep2()
    {
        // Timings add up from the 0.1 s in EffectStep1: sound at 1.1 s, button at 3.1 s, timed
        // close at 9.1 s.
        yield return new WaitForSeconds(1f);
        PlayRankUpSoundByLeagueAnimal();
        yield return new WaitForSeconds(2f);
        objConfirmBtn.SetActive(true);
        yield return new WaitForSeconds(6f);
        // Alpha is 0 once a close has finished, so the pending timeout does nothing after a
        // confirm click.
        if (gameObject.GetComponent<UIPanel>().alpha == 1)
        {
            OnClickCloseRankUpEffect();
        }
    }

    void PlayRankUpSoundByLeagueAnimal()
    {
        AcE_SOUND_FX_TYPE t = AcE_SOUND_FX_TYPE.COMMAND_MOVE;
        // Drops the last character of the league's enum name. A name "Abc2" gives "Abc", and then
        // the sound WAITROOM_READY_Abc. Enum.Parse throws ArgumentException if no such sound
        // member exists.
        string strLeaguetype = AcSingleton<AcPlayerInfo>.Instance.p_user.league.ToString().Remove(AcSingleton<AcPlayerInfo>.Instance.p_user.league.ToString().Length -1);
        t = (AcE_SOUND_FX_TYPE)Enum.Parse(typeof(AcE_SOUND_FX_TYPE),string.Format("WAITROOM_READY_{0}", strLeaguetype));

        AcSingleton<AcSoundManager>.Instance.PlayFx(t);
    }

    private void SetActiveFalseObjExceptLeagueMark()
    {
        objConfirmBtn.SetActive(false);
        objBackShade.SetActive(false);
        lbRankUpDesc.gameObject.SetActive(false);
		wing.SetActive(false);
    }

    void SetBatnStatusAndClosePanel()
    {
        gameObject.GetComponent<UIPanel>().alpha = 0f;
        // Both branches read ResultTierState, so it may only be reset to NORMAL after them, as
        // done below.
        if(Ingame_Result.inst.ResultTierState == Ingame_Result.Result_TierState.ENTERASSIGN)
        { 
            Ingame_Result.inst.SetLeague(League.NONE, true);
        }
        else 
        { 
            Ingame_Result.inst.SetLeague(AcSingleton<AcPlayerInfo>.Instance.p_user.league, AcSingleton<AcPlayerInfo>.Instance.IsAssigningLeague);
        }
        Ingame_Result.inst.SetEnableButtons();
        Ingame_Result.inst.IsRankUp = false;
        Ingame_Result.inst.ResultTierState = Ingame_Result.Result_TierState.NORMAL;
    }

    public void OnClickCloseRankUpEffect()
    {
        SetActiveFalseObjExceptLeagueMark();
        sprRankIcon.transform.DOScale(0.85f, 0.85f).SetEase(Ease.OutExpo);
        // Unlike the demotion effect, no coroutine is stopped here; the alpha check in EffectStep2
        // covers a click made before the timeout.
        sprRankIcon.transform.DOMove(transChangeIcon.position, 1f).OnComplete(SetBatnStatusAndClosePanel).SetEase(Ease.OutExpo);
    }
}
