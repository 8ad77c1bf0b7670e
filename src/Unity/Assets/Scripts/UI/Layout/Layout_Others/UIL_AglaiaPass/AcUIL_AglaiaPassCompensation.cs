/*
 * Drives a battle-pass style panel that shows step levels, a scrolling list of per-step rewards, a
 * preview of the next special reward, point progress and buy/claim buttons. Init must run first to
 * find the child widgets by name. SetData then builds one AcAglaiaPassItemInfo per free step,
 * fills the scroll view and configures the buttons from the status, and remembers the progress it
 * was given. A repeating coroutine keeps the special-reward preview in step with the scroll
 * position. SetStepUp compares new progress with the bound one and animates each gained level, and
 * OnDisable stops both coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Row model for one step in the scroll view, pairing the free and paid sides of that step.
/// </summary>
public class AcAglaiaPassItemInfo
{
	public int step;

	/// <summary>
	/// Record from the reward list for this step's free side, or null when rewardList has none.
	/// </summary>
	public AglaiaPassReward normalReward;

	public AglaiaPassReward paidReward;

	public AglaiaPassData normalData;

	public AglaiaPassData paidData;

	/// <summary>
	/// True for every row once the pass is CLEAR, otherwise only for steps at or below the current
	/// step.
	/// </summary>
	public bool isRewardOpen;

	/// <summary>
	/// True only for the row directly after the current step.
	/// </summary>
	public bool isSelected;

	public bool isProgressPaid;

	public bool isUnlock;
}

public class AcUIL_AglaiaPassCompensation : MonoBehaviour
{
	private Animator _stepAnimator;

	private UILabel _currentLevelLabel;

	private UILabel _nextLevelLabel;

	private UILabel _specialLevelLabel;

	private AcUIL_AglaiaPassReward _specialReward;

	private AcUIL_AglaiaPassPaidReward _specialPaidReward;

	private UISprite _conditionSprite;

	private AcUIL_ExpiredTimeLabel _expiredTimeLabel;

	private UILabel _timeLabel;

	private UILabel _descLabel;

	private UISlider _progressSlider;

	private GameObject _infoObject;

	private GameObject _shortBackground;

	private GameObject _longBackground;

	private AcUIButton _paidPointButton;

	private AcUIButton _receiveAllButton;

	private GameObject _bsPassButton;

	private UILabel _bsPassButtonLabel;

	private GameObject _pointSliderEffect;

	private AcUIScrollView _scrollView;

	private UIGrid _uiGrid;

	private AglaiaPassProgress _bindProgress;

	private AcE_AGLAIA_PASS_STATUS _currentStatus;

	private float _itemWidth;

	private float _scrollViewMinX;

	private float _scrollViewMaxX;

	private Coroutine _checkStepCoroutine;

	private int _currentShowStep;

	private Coroutine _runStepUpCoroutine;

	private const string STEP_ITEM_PREFABS = "UIL_AglaiaPass_Item";

	private const string POINT_UP_ANIMATION_PREFABS = "UIL_AglaiaPass_StepUpEffect";

	private const string STEP_UP_ANIMATION_STATUS = "DefaultStart";

	private const int PAID_PRICE = 100;

	private const float STEP_UP_ANIMATION_TIME = 1.5f;

	private const float POINT_UP_ANIMATION_TIME = 0.3f;

	private const int MIN_AVAILABLE_REWARD_COUNT = 2;

	private const float CURRENT_STEP_CHECK_TIME = 0.7f;

	private List<AcAglaiaPassItemInfo> _itemInfoList = new List<AcAglaiaPassItemInfo>();

	/// <summary>
	/// Clearing the handles matters: SetData starts the step checker only while its handle is null,
	/// so a later SetData restarts it after re-enabling.
	/// </summary>
	private void OnDisable()
	{
		if (_checkStepCoroutine != null)
		{
			StopCoroutine(_checkStepCoroutine);
			_checkStepCoroutine = null;
		}
		if (_runStepUpCoroutine != null)
		{
			StopCoroutine(_runStepUpCoroutine);
			_runStepUpCoroutine = null;
		}
		if (_stepAnimator != null)
		{
			_stepAnimator.Play("Default");
		}
	}

	public void Init()
	{
		// Every later lookup hangs off named children, so Init must run before any other call or
		// the fields stay null.
		AcGameObject.FindComponent(base.gameObject, "Panel_Level", out _stepAnimator);
		AcGameObject.FindComponent(_stepAnimator.gameObject, "Label_CurrentLv", out _currentLevelLabel);
		AcGameObject.FindComponent(_stepAnimator.gameObject, "Label_NextLv", out _nextLevelLabel);
		GameObject go = AcGameObject.FindChild(base.gameObject, "Special");
		AcGameObject.FindComponent(go, "Label_Lv", out _specialLevelLabel);
		AcGameObject.FindComponent(go, "Btn_FreeItem", out _specialReward);
		AcGameObject.FindComponent(go, "Btn_BSItem", out _specialPaidReward);
		_specialReward.Init(null);
		_specialPaidReward.Init(null);
		_infoObject = AcGameObject.FindChild(base.gameObject, "ApassInfo");
		AcGameObject.FindComponent(_infoObject, "Sprite_Condition", out _conditionSprite);
		// Both timer fields are read from the same "Label_Time" object: one drives the countdown
		// and the other is used as a plain label.
		AcGameObject.FindComponent(_infoObject, "Label_Time", out _expiredTimeLabel);
		AcGameObject.FindComponent(_infoObject, "Label_Time", out _timeLabel);
		AcGameObject.FindComponent(_infoObject, "Label_Desc", out _descLabel);
		AcGameObject.FindComponent(_infoObject, "Slider_Progress", out _progressSlider);
		_shortBackground = AcGameObject.FindChild(_infoObject, "Bg_01");
		_longBackground = AcGameObject.FindChild(_infoObject, "Bg_02");
		_paidPointButton = AcUIButton.EventClick(_infoObject, "Btn_Point", OnClickAglaiaQuestButton, AcE_SOUND_FX_TYPE.UI_BTN).GetComponent<AcUIButton>();
		AcSingleton<AcUIManager>.Instance.SetUILabel(_paidPointButton.gameObject, "Label", "SB_AP_12");
		_receiveAllButton = AcUIButton.EventClick(_infoObject, "Btn_ReceiveAll", OnClickAllRewardButton, AcE_SOUND_FX_TYPE.UI_BTN).GetComponent<AcUIButton>();
		AcSingleton<AcUIManager>.Instance.SetUILabel(_receiveAllButton.gameObject, "Label", "Clear All");
		_bsPassButton = AcUIButton.EventClick(base.gameObject, "Button_BS", OnClickBuyPassButton, AcE_SOUND_FX_TYPE.UI_BTN);
		AcGameObject.FindComponent(_bsPassButton, "Label", out _bsPassButtonLabel);
		_pointSliderEffect = AcGameObject.FindChild(_infoObject, "UIL_AglaiaPass_StepUpEffect");
		AcGameObject.FindComponent(base.gameObject, "ScrollView", out _scrollView);
		_scrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_AglaiaPass_Item"));
		AcGameObject.FindComponentInChild(_scrollView.gameObject, out _uiGrid);
		GameObject gameObject = AcGameObject.FindChild(_scrollView.gameObject, "WrapContent");
		// Item width and the starting x of the scroll view feed the step calculation in
		// RunCheckCurrentStep.
		_itemWidth = gameObject.GetComponent<AcUIWrapContent>().itemSize;
		_scrollViewMinX = _scrollView.transform.localPosition.x;
		go = AcGameObject.FindChild(base.gameObject, "Sprite_FreeBg");
		AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label", "AGLAIAPASS_FREE_01");
		go = AcGameObject.FindChild(base.gameObject, "Sprite_BSBg");
		AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label", "AGLAIAPASS_PURCHASE_BSPASS_01");
	}

	public void SetData(AglaiaPassProgress progress, List<AglaiaPassReward> rewardList, AcE_AGLAIA_PASS_STATUS status, bool isGoLastStep = true)
	{
		// Episode data holds both a free and a paid entry per step; they are split here and paired
		// again by list index below.
		List<AglaiaPassData> aglaiaPassData = GameDB.aglaiaPass.GetEpisodeData(progress.episode);
		List<AglaiaPassData> normalData = aglaiaPassData.Where((AglaiaPassData x) => !x.paid).ToList();
		List<AglaiaPassData> paidData = aglaiaPassData.Where((AglaiaPassData x) => x.paid).ToList();
		int currentStep = GameDB.aglaiaPass.GetStep(progress.episode, progress.point);
		bool isUnlock = status == AcE_AGLAIA_PASS_STATUS.PAID_EPISODE || status == AcE_AGLAIA_PASS_STATUS.PREMIUM_PAID_EPISODE || status == AcE_AGLAIA_PASS_STATUS.DISABLE_PAID_EPISODE || status == AcE_AGLAIA_PASS_STATUS.DISABLE_PREMIUM_PAID_EPISODE;
		_currentStatus = status;
		_itemInfoList.Clear();
		for (int i = 0; i < normalData.Count; i++)
		{
			// Collects every reward record for this step; a paid record fills paidReward and a
			// free one fills normalReward, and a later duplicate overwrites an earlier one.
			List<AglaiaPassReward> list = rewardList.FindAll((AglaiaPassReward x) => x.step == normalData[i].step);
			AglaiaPassReward normalReward = null;
			AglaiaPassReward paidReward = null;
			list?.ForEach(delegate(AglaiaPassReward x)
			{
				if (x.paid)
				{
					paidReward = x;
				}
				else
				{
					normalReward = x;
				}
			});
			AcAglaiaPassItemInfo item = new AcAglaiaPassItemInfo
			{
				step = normalData[i].step,
				normalReward = normalReward,
				paidReward = paidReward,
				normalData = normalData[i],
				paidData = paidData[i],
				isRewardOpen = ((_currentStatus == AcE_AGLAIA_PASS_STATUS.CLEAR) ? true : ((normalData[i].step <= currentStep) ? true : false)),
				isSelected = (currentStep + 1 == normalData[i].step),
				isProgressPaid = progress.paid,
				isUnlock = isUnlock
			};
			_itemInfoList.Add(item);
		}
		_scrollView.SetData(_itemInfoList, isGoLastStep);
		// Entries whose point threshold is reached; paid entries count only when the progress is
		// paid. Any of them with no record in rewardList of the same step and paid flag counts as
		// available. Example: paid, 350 points, free and paid entries at 100, 200 and 300 give six
		// sendable entries; with four matching records, two remain and the Receive All button
		// shows.
		List<AglaiaPassData> sendableData = aglaiaPassData.FindAll((AglaiaPassData x) => progress.paid ? (progress.point >= x.point) : (progress.point >= x.point && !x.paid));
		int availableRewardCount = 0;
		sendableData.ForEach(delegate(AglaiaPassData x)
		{
			if (!rewardList.Exists((AglaiaPassReward reward) => reward.step == x.step && reward.paid == x.paid))
			{
				int count = availableRewardCount;
				availableRewardCount = count + 1;
			}
		});
		_infoObject.SetActive(true);
		bool showReceiveAll = availableRewardCount >= 2;
		_longBackground.SetActive(showReceiveAll);
		_receiveAllButton.gameObject.SetActive(showReceiveAll);
		_shortBackground.SetActive(!showReceiveAll);
		_paidPointButton.GrayScale(isGrayScale: false);
		// When the pass is paid and CLEAR the button label is left as it was.
		if (!progress.paid)
		{
			_bsPassButtonLabel.text = LocalizationDB.Dynamic("AGLAIAPASS_MAIN_01");
		}
		else if (_currentStatus != AcE_AGLAIA_PASS_STATUS.CLEAR)
		{
			_bsPassButtonLabel.text = LocalizationDB.Dynamic("AGLAIAPASS_MAIN_02");
		}
		// For the two paid-step-level statuses the current level label keeps its previous text.
		if (_currentStatus != AcE_AGLAIA_PASS_STATUS.PAID_STEP_LEVEL && status != AcE_AGLAIA_PASS_STATUS.DISABLE_PAID_STEP_LEVEL)
		{
			_currentLevelLabel.text = currentStep.ToString();
		}
		_stepAnimator.Play("DefaultStop");
		bool hasAvailableReward = availableRewardCount > 0;
		// Statuses are folded into CLEAR or EXPIRED here, and the click handlers only check those
		// two values afterwards.
		switch (_currentStatus)
		{
		case AcE_AGLAIA_PASS_STATUS.CLEAR:
		case AcE_AGLAIA_PASS_STATUS.CLEAR_PAID_STEP_LABEL:
			_infoObject.SetActive(hasAvailableReward);
			_paidPointButton.GrayScale(isGrayScale: true);
			_bsPassButton.SetActive(!progress.paid);
			_currentStatus = AcE_AGLAIA_PASS_STATUS.CLEAR;
			break;
		default:
			_bsPassButton.SetActive(status != AcE_AGLAIA_PASS_STATUS.CLEAR);
			break;
		case AcE_AGLAIA_PASS_STATUS.DISABLE:
		case AcE_AGLAIA_PASS_STATUS.EXPIRED:
		case AcE_AGLAIA_PASS_STATUS.DISABLE_PAID_STEP_LEVEL:
		case AcE_AGLAIA_PASS_STATUS.DISABLE_PAID_EPISODE:
		case AcE_AGLAIA_PASS_STATUS.DISABLE_PREMIUM_PAID_EPISODE:
			_paidPointButton.GrayScale(isGrayScale: true);
			_currentStatus = AcE_AGLAIA_PASS_STATUS.EXPIRED;
			// The buy-pass button stays visible in these states only while the point total is
			// below 6000.
			_bsPassButton.SetActive(progress.point < 6000);
			break;
		}
		_conditionSprite.spriteName = (progress.paid ? "AP_BSBg" : "AP_FreeBg");
		_expiredTimeLabel.gameObject.SetActive(value: true);
		if (_currentStatus == AcE_AGLAIA_PASS_STATUS.EXPIRED)
		{
			_expiredTimeLabel.GetComponent<UILabel>().text = LocalizationDB.Dynamic("AGLAIAPASS_MAIN_EXPIRE_02");
		}
		else if (progress.expireDtm > DateTime.Now)
		{
			_expiredTimeLabel.SetTimer(progress.expireDtm);
		}
		// Only the remainder within the current step is shown: 350 points gives 50.
		SetProgressPoint(progress.point % 100, progress.paid);
		// Started once per enable; later calls do not replace it, so it keeps the lists from the
		// first call until OnDisable clears the handle.
		if (_checkStepCoroutine == null)
		{
			_checkStepCoroutine = StartCoroutine(RunCheckCurrentStep(aglaiaPassData, rewardList));
		}
		// Bound after the animation check in SetStepUp would need it, so SetStepUp must see the
		// new progress before SetData binds it.
		_bindProgress = progress;
		if (isGoLastStep)
		{
			GoStep(currentStep);
		}
	}

	private IEnumerator RunCheckCurrentStep(List<AglaiaPassData> dataList, List<AglaiaPassReward> rewardList)
	{
		// Keyed by step, each value holds the free and paid entry of a step where either side is a
		// special reward; step 1 is skipped. The missing half is looked up in dataList and can be
		// null.
		Dictionary<int, (AglaiaPassData, AglaiaPassData)> specialItemDic = new Dictionary<int, (AglaiaPassData, AglaiaPassData)>();
		foreach (AglaiaPassData cacheData in dataList)
		{
			if (cacheData.step != 1 && cacheData.goods.IsAglaiaPassSpecialReward())
			{
				if (cacheData.paid)
				{
					specialItemDic[cacheData.step] = (dataList.Find((AglaiaPassData x) => x.step == cacheData.step && !x.paid), cacheData);
				}
				else
				{
					specialItemDic[cacheData.step] = (cacheData, dataList.Find((AglaiaPassData x) => x.step == cacheData.step && x.paid));
				}
			}
		}
		if (specialItemDic.Count <= 0)
		{
			AcLogger.LogError("[AcUIL_AglaiaPassCompensation.RunCheckCurrentStep] specialItemDic Count is Zero");
			yield break;
		}
		// Fixed x reference made from the starting scroll position plus the width of all grid
		// children.
		float checkPointPositionX = _scrollViewMinX + (float)_uiGrid.GetChildList().Count * _itemWidth;
		while (true)
		{
			// Turns the scroll offset into a step number. Example: start x 0, 5 children, width
			// 100 gives a reference of 500. At scroll x -250 that is ceil(750 / 100) = 8.
			int currentStep = Mathf.CeilToInt((checkPointPositionX - _scrollView.transform.localPosition.x) / _itemWidth);
			SetSpecialStep(currentStep, specialItemDic, rewardList);
			yield return new WaitForSeconds(0.7f);
		}
	}

	/// <summary>
	/// Picks the first entry, in the dictionary's enumeration order, whose step is at or beyond
	/// currentStep. It redraws only when that step differs from the one shown, so the 0.7 second
	/// polling does not rebuild widgets for nothing.
	/// </summary>
	private void SetSpecialStep(int currentStep, Dictionary<int, (AglaiaPassData normalData, AglaiaPassData paidData)> dataDic, List<AglaiaPassReward> rewardList)
	{
		AglaiaPassData normal = null;
		AglaiaPassData paid = null;
		foreach (KeyValuePair<int, (AglaiaPassData normalData, AglaiaPassData paidData)> item in dataDic)
		{
			(AglaiaPassData normalData, AglaiaPassData paidData) value = item.Value;
			AglaiaPassData normalData = value.normalData;
			AglaiaPassData paidData = value.paidData;
			if (item.Key >= currentStep && (normalData.goods.IsAglaiaPassSpecialReward() || paidData.goods.IsAglaiaPassSpecialReward()))
			{
				normal = normalData;
				paid = paidData;
				break;
			}
		}
		if (normal != null && paid != null && _currentShowStep != normal.step)
		{
			AglaiaPassReward passReward = rewardList.Find((AglaiaPassReward x) => x.step == normal.step && !x.paid);
			AglaiaPassReward paidReward = rewardList.Find((AglaiaPassReward x) => x.step == paid.step && x.paid);
			// The last argument marks the preview as already passed when its step is below the
			// computed step.
			_specialReward.SetData(passReward, normal, normal.step < currentStep);
			_specialPaidReward.SetData(paidReward, paid, paid.step < currentStep, isPaid: true);
			_specialLevelLabel.text = LocalizationDB.StringFormat("AGLAIAPASS_MAIN_03", normal.step);
			_currentShowStep = normal.step;
		}
	}

	public void SetStepUp(AglaiaPassProgress progress)
	{
		if (_bindProgress != null && progress != null)
		{
			// Levels are counted in blocks of 100 points. Example: bound 250 and new 480 give 4 -
			// 2 = 2 level-ups. The bound progress itself is not updated here.
			int upCount = progress.point / 100 - _bindProgress.point / 100;
			if (upCount > 0)
			{
				// A new request restarts the animation, so overlapping calls do not run two loops.
				if (_runStepUpCoroutine != null)
				{
					StopCoroutine(_runStepUpCoroutine);
				}
				_runStepUpCoroutine = StartCoroutine(RunStepUpAnimation(upCount));
			}
		}
	}

	private IEnumerator RunStepUpAnimation(int upCount)
	{
		// Counts up from the bound level, so each pass shows N on the current label and N+1 on the
		// next label before advancing.
		int startCount = _bindProgress.point / 100;
		while (upCount > 0)
		{
			if (_stepAnimator != null)
			{
				// Fills the slider to full over 0.5 seconds, then resets it to empty and flashes
				// the point effect.
				DOTween.To(() => _progressSlider.value, delegate(float v)
				{
					_progressSlider.value = v;
				}, 1f, 0.5f).OnComplete(delegate
				{
					StartCoroutine(RunPointSliderAnimation());
					_progressSlider.value = 0f;
				});
				_currentLevelLabel.text = startCount.ToString();
				_stepAnimator.PlayInFixedTime("DefaultStart");
				UILabel nextLevelLabel = _nextLevelLabel;
				int nextCount = startCount + 1;
				startCount = nextCount;
				nextLevelLabel.text = nextCount.ToString();
			}
			// Each level takes 1.5 seconds; with two level-ups the loop runs twice, showing 2→3
			// and then 3→4.
			yield return new WaitForSeconds(1.5f);
			int remaining = upCount;
			upCount = remaining - 1;
		}
		// Cleared only on normal completion, so SetStepUp can tell whether a run is still in
		// progress.
		_runStepUpCoroutine = null;
	}

	private IEnumerator RunPointSliderAnimation()
	{
		if (_pointSliderEffect != null)
		{
			_pointSliderEffect.SetActive(value: true);
			yield return new WaitForSeconds(0.3f);
			_pointSliderEffect.SetActive(value: false);
		}
	}

	private void GoStep(int step)
	{
		if (_scrollView != null)
		{
			// Steps are one-based while the scroll view's item index is zero-based.
			_scrollView.MoveToItemPos(step - 1, isSpring: true, 4f);
		}
	}

	private void SetProgressPoint(int nextPoint, bool isPaid)
	{
		_descLabel.color = (isPaid ? AcColorUtil.AGLAIA_PAID_PROGRESS : AcColorUtil.AGLAIA_DEFAULT_PROGRESS);
		// Shows the points still needed for the next step: a remainder of 50 shows 50 and sets the
		// slider to 0.5.
		_descLabel.text = LocalizationDB.StringFormat("AGLAIAPASS_MAIN_POINT_01", 100 - nextPoint);
		_progressSlider.Set((float)nextPoint / 100f);
	}

	public void ShowBSPassPopup()
	{
		OnClickBuyPassButton();
	}

	private void OnClickAglaiaQuestButton()
	{
		// A grayed button does not open the quest scene; it only explains why for EXPIRED or CLEAR
		// and does nothing for other statuses.
		if (_paidPointButton.IsGrayScale())
		{
			switch (_currentStatus)
			{
			case AcE_AGLAIA_PASS_STATUS.EXPIRED:
				AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("AGLAIAPASS_SP_07"), AcE_MESSAGE_BOX_TYPE.OK);
				return;
			case AcE_AGLAIA_PASS_STATUS.CLEAR:
				AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("AGLAIAPASS_SP_08"), AcE_MESSAGE_BOX_TYPE.OK);
				return;
			}
			return;
		}
		AcSingleton<AcUIManager>.Instance.SetReservationScene();
		AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Quest, AcE_UI_PART.L_Quest_Aglaia);
	}

	private void OnClickAllRewardButton()
	{
		if (_bindProgress != null)
		{
			// Claims every available reward for the bound episode; the callback shows the same
			// message box without reading its arguments.
			AcSingleton<AcAglaiaPassManager>.Instance.RequestRewardAvailable(_bindProgress.episode, _bindProgress, delegate(List<AglaiaPassReward> passReward, RequestDelegateError err)
			{
				AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("AGLAIAPASS_SP_05"), AcE_MESSAGE_BOX_TYPE.OK);
			});
		}
	}

	private void OnClickBuyPassButton()
	{
		if (_bindProgress != null)
		{
			// A paid pass that is not CLEAR opens the paid popup; unpaid or cleared passes open
			// the BS pass purchase popup.
			if (_bindProgress.paid && _currentStatus != AcE_AGLAIA_PASS_STATUS.CLEAR)
			{
				AcSingleton<AcUIPopupManager>.Instance.p_aglaiaPassPaid.SetData(_bindProgress);
			}
			else
			{
				AcSingleton<AcUIPopupManager>.Instance.p_aglaiaPassBSPass.SetData(_bindProgress);
			}
		}
	}
}
