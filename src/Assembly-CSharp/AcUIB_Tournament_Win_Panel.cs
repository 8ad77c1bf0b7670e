/*
 * Shows a tournament result animation for one battle result and, once the panel closes, follows it
 * with a popup. SetData stores the result, sets the label text and the icon animation, then
 * schedules "close". OnClosed reads that stored result, so SetData must run before the panel
 * closes. Final-stage results get a reward popup with the rank and bonus TP; other results get a
 * one-button notice.
 */
using BlackSurvival.Model;
using System;
using Console = ArchExtension.Console;
using UnityEngine;

public class AcUIB_Tournament_Win_Panel : Ingame_Panel<AcUIB_Tournament_Win_Panel>
{
	protected override void _Awake()
	{
		base._Awake();
		this._animator = base.GetComponent<Animator>();
		this._iconAnimator = base.transform.Find("tournament_win").GetComponent<Animator>();
		this._stateLabel = base.transform.Find("Text/Label_Win").GetComponent<UILabel>();
		this._stateShadowLabel = base.transform.Find("Text/Label_Shadow").GetComponent<UILabel>();
	}

	protected override void OnClosed()
	{
		base.OnClosed();
		if (this._battleResult.tournamentFinalStage)
		{
			string text = string.Empty;
			// Rank 1 has its own localization key; any other final rank is formatted into a second
			// key, e.g. rank 3 fills its placeholder with 3.
			if (this._battleResult.rank == 1)
			{
				text = LocalizationDB.Dynamic("TOURNAMENT_RESULT_POPUP_01");
			}
			else
			{
				text = LocalizationDB.StringFormat("TOURNAMENT_RESULT_POPUP_05", new object[]
				{
					this._battleResult.rank
				});
			}
			PopUpControl.inst.RewardPopup2(text, LocalizationDB.Dynamic("TOURNAMENT_25"), this._battleResult.tournamentBonusTP, AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.Common), "Tp_Icon");
		}
		else
		{
			PopUpControl.inst.CustomSimplePopup(ButtonCountType.ONE, PopupTitleType.DEFAULT, LocalizationDB.Dynamic("알림"), LocalizationDB.Dynamic("TOURNAMENT_RESULT_POPUP_02"), "확인", "취소", null, null);
		}
	}

	public void SetData(BattleResult result)
	{
		this._battleResult = result;
		if (this._battleResult.tournamentFinalStage)
		{
			// The rank is zero-padded to two digits, so rank 2 builds a key ending in "_02".
			string text = "TOURNAMENT_RESULT_FX_WIN_" + this._battleResult.rank.ToString("00");
			this._stateLabel.text = LocalizationDB.Dynamic(text);
			this._stateShadowLabel.text = LocalizationDB.Dynamic(text);
		}
		else
		{
			string text2 = "TOURNAMENT_RESULT_FX_PASS_01";
			this._stateLabel.text = LocalizationDB.Dynamic(text2);
			this._stateShadowLabel.text = LocalizationDB.Dynamic(text2);
		}
		if (this._battleResult.IsTournamentFinalWinner())
		{
			this._iconAnimator.SetTrigger("Win");
		}
		else
		{
			this._iconAnimator.SetTrigger("NextRound");
		}
		// The delay is the length of the panel animator's layer-0 state at the moment of the call,
		// so a 2-second state closes the panel after 5 seconds.
		base.Invoke("close", this._animator.GetCurrentAnimatorStateInfo(0).length * 2.5f);
	}

	public void sfx_play(AcE_SOUND_FX_TYPE sfxtype)
	{
		AcSingleton<AcSoundManager>.Instance.PlayFx(sfxtype);
	}

	private Animator _animator;

	private Animator _iconAnimator;

	private UILabel _stateLabel;

	private UILabel _stateShadowLabel;

	private BattleResult _battleResult;
}
