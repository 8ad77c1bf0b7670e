/*
 * Lobby quest screen pieces: scroll-view rows for single quests, pass quests and league groups of
 * quests, plus the pass and daily tabs that feed them. A tab's SetData sorts the QuestProgress
 * list in place and sets a claimable flag on AcLobbyQuestManager. It then redraws only if the tab
 * is active and the list isn't empty. Rows run _Init once and SetData per quest, and they look
 * quest rules up in GameDB.quest by questId. They read the pass tab's p_aPassProgress through the
 * UI manager singleton to decide paid-only behaviour.
 */
using System;
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// Row for one QuestProgress in a scroll view. The pass rows below reuse CommonInit and the
/// protected steps UpdateData_Progress, UpdateTag and _UpdateReceiveBtn from their own SetData.
/// </summary>
public class AcUIL_Quest_Item : AcUIScrollViewItem
{
	/// <summary>
	/// The event tag and description are looked up only here. AcUIL_QuestAglaia_Item overrides
	/// _Init with CommonInit alone, so in pass rows these two fields stay unset and that SetData
	/// never touches them.
	/// </summary>
	protected override void _Init()
	{
		this.CommonInit();
		this._eventTagObj = AcGameObject.FindChild(base.gameObject, "Sprite_Event");
		AcGameObject.FindComponent<UILabel>(base.gameObject, "Label_Desc", ref this._descLabel, false);
	}

	/// <summary>
	/// The progress slider and the receive button must be found before the lookups that search
	/// inside them for the foreground sprite and the button label.
	/// </summary>
	protected void CommonInit()
	{
		AcGameObject.FindComponent<UISprite>(base.gameObject, "Sprite_Item", ref this._awardIconSprite, false);
		AcGameObject.FindComponent<UILabel>(base.gameObject, "Label_Count", ref this._awardCountLabel, false);
		AcGameObject.FindComponent<UILabel>(base.gameObject, "Label_Quest", ref this._questLabel, false);
		AcGameObject.FindComponent<UISprite>(base.gameObject, "Sprite_Tag", ref this._tagSprite, false);
		AcGameObject.FindComponent<UISlider>(base.gameObject, "Slider_Progress", ref this._progressSlider, false);
		AcGameObject.FindComponent<UISprite>(this._progressSlider.gameObject, "Sprite_Foreground", ref this._progressSliderSprite, false);
		AcGameObject.FindComponent<UILabel>(base.gameObject, "Label_Progress", ref this._progressLabel, false);
		AcGameObject.FindComponent<AcUIButton>(base.gameObject, "Btn_Receive", ref this._receiveBtn, false);
		this._receiveBtn.EventClick(new Callback(this._OnClick_Btn_Receive), AcE_SOUND_FX_TYPE.UI_BTN);
		AcGameObject.FindComponent<UILabel>(this._receiveBtn.gameObject, "Label", ref this._receiveBtnLabel, false);
		this._clearObj = AcGameObject.FindChild(base.gameObject, "Clear");
		this._redDotObj = AcGameObject.FindChild(base.gameObject, "Sprite_RedDot");
	}

	/// <summary>
	/// Data that is not a QuestProgress is ignored, and the row keeps its old content. If GameDB
	/// doesn't know the questId, the row is hidden after _questProgress has already been replaced.
	/// </summary>
	public override void SetData(object data)
	{
		if (data != null && data is QuestProgress)
		{
			this._questProgress = (data as QuestProgress);
			QuestData questData = GameDB.quest.Find(this._questProgress.questId);
			if (questData == null)
			{
				AcLogger.LogError(string.Format("퀘스트아이디가 {0}인 퀘스트데이터가 없습니다", this._questProgress.questId));
				base.gameObject.SetActive(false);
				return;
			}
			this._awardIconSprite.atlas = questData.rewardGoods.GetSpriteAtlas();
			this._awardIconSprite.spriteName = questData.rewardGoods.GetSpriteName();
			this._awardCountLabel.text = questData.rewardGoods.amount.ToString();
			this._eventTagObj.SetActive(this._questProgress.renewalType == QuestRenewalType.DAILY_EVENT);
			this._descLabel.text = questData.getQuestTypeTitle();
			this._questLabel.text = GameDB.quest.getQuestProgressLabel(this._questProgress, false);
			this.UpdateData_Progress();
			this.UpdateTag(questData);
			this._UpdateReceiveBtn();
			// The clear mark follows rewarded, not cleared, so a cleared quest still waiting to be
			// claimed shows no mark.
			this._clearObj.SetActive(this._questProgress.rewarded);
		}
	}

	/// <summary>
	/// Scene types ordered above COMMON use a sprite named by their numeric value, so a value of 3
	/// gives Summary_Tag_3; COMMON and anything below it share Summary_Tag_Etc.
	/// </summary>
	protected void UpdateTag(QuestData questData)
	{
		if (questData.questScenetype > QuestScenetype.COMMON)
		{
			this._tagSprite.spriteName = "Summary_Tag_" + ((int)questData.questScenetype).ToString();
			return;
		}
		this._tagSprite.spriteName = "Summary_Tag_Etc";
	}

	/// <summary>
	/// Starts disabled with no red dot, and the first matching state wins: expired before rewarded
	/// before cleared. Only a cleared, unrewarded, unexpired quest enables the button and lights
	/// the red dot. A quest still in progress shows the QUEST_BTN_CONDITION_01 text.
	/// </summary>
	protected virtual void _UpdateReceiveBtn()
	{
		this._redDotObj.SetActive(false);
		this._receiveBtn.Enable(false);
		if (this._questProgress.isExpired())
		{
			this._receiveBtnLabel.text = LocalizationDB.Dynamic("만료");
			return;
		}
		if (this._questProgress.rewarded)
		{
			this._receiveBtnLabel.text = LocalizationDB.Dynamic("완료");
			return;
		}
		if (this._questProgress.cleared)
		{
			this._redDotObj.SetActive(true);
			this._receiveBtn.Enable(true);
			this._receiveBtnLabel.text = LocalizationDB.Dynamic("획득");
			return;
		}
		this._receiveBtnLabel.text = LocalizationDB.Dynamic("QUEST_BTN_CONDITION_01");
	}

	/// <summary>
	/// Relies on SetData having found this quest, since the lookup is repeated here unchecked.
	/// Progress 3 of count 5 gives 0.6 and "3/5". A count of 0 or less skips the division and shows
	/// 1/1 or 0/1, taken from the cleared and rewarded flags.
	/// </summary>
	protected void UpdateData_Progress()
	{
		QuestData questData = GameDB.quest.Find(this._questProgress.questId);
		float num = 0f;
		if (questData.count > 0)
		{
			num = (float)this._questProgress.progress / (float)questData.count;
			this._progressLabel.text = string.Format("{0}/{1}", this._questProgress.progress, questData.count);
		}
		else if (this._questProgress.cleared || this._questProgress.rewarded)
		{
			num = 1f;
			this._progressLabel.text = "1/1";
		}
		else
		{
			this._progressLabel.text = "0/1";
		}
		// Mathf.Lerp clamps its fraction to 0..1, so progress beyond count fills the bar while the
		// label still shows it, e.g. "7/5".
		this._progressSlider.value = Mathf.Lerp(0f, 1f, num);
		// The bottom colour blends between two fixed colours by the same fraction; paid pass
		// quests use their own pair.
		if (questData.questTarget == QuestTarget.AGLAIA_PAID)
		{
			this._progressSliderSprite.gradientBottom = Color.Lerp(NGUIMath.HexToColor(3971171583u), NGUIMath.HexToColor(4260817407u), num);
			return;
		}
		this._progressSliderSprite.gradientBottom = Color.Lerp(NGUIMath.HexToColor(1937160191u), NGUIMath.HexToColor(3570788863u), num);
	}

	/// <summary>
	/// Does nothing while IsWaiting(true) returns true, or unless the quest is cleared and not yet
	/// rewarded. Gem and vote-spend event quests are claimed through Clear_GemEvent, and every
	/// other quest through Clear.
	/// </summary>
	protected virtual void _OnClick_Btn_Receive()
	{
		if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(true))
		{
			return;
		}
		if (this._questProgress.cleared && !this._questProgress.rewarded)
		{
			if (this._questProgress.renewalType == QuestRenewalType.GEM_EVENT || this._questProgress.renewalType == QuestRenewalType.VOTE_SPEND_EVENT)
			{
				AcSingleton<AcLobbyQuestManager>.Instance.Clear_GemEvent(this._questProgress);
				return;
			}
			AcSingleton<AcLobbyQuestManager>.Instance.Clear(this._questProgress, null);
		}
	}

	protected UISprite _awardIconSprite;

	protected UILabel _awardCountLabel;

	private GameObject _eventTagObj;

	private UILabel _descLabel;

	protected UILabel _questLabel;

	private UISprite _tagSprite;

	protected UISlider _progressSlider;

	protected UISprite _progressSliderSprite;

	protected UILabel _progressLabel;

	protected AcUIButton _receiveBtn;

	protected UILabel _receiveBtnLabel;

	protected GameObject _clearObj;

	protected GameObject _redDotObj;

	/// <summary>
	/// Set by SetData and read by every other method here, so presses and refreshes assume a row
	/// that has already been given a QuestProgress.
	/// </summary>
	protected QuestProgress _questProgress;
}

/// <summary>
/// Pass row with a lock overlay, shown while the current pass is known and unpaid; its difficulty
/// is drawn as VERYEASY whatever the quest data says.
/// </summary>
[ExecuteInEditMode]
public class AcUIL_QuestAglaia_BSItem : AcUIL_QuestAglaia_Item
{
	/// <summary>
	/// base._Init fills the pass row's widgets first. The loop needs at least five children under
	/// Anchor_Difficulty and finds Icon_01 to Icon_05 in them, since i = 0 formats as "01".
	/// Contains keeps the serialized list free of duplicates when it already holds them.
	/// </summary>
	protected override void _Init()
	{
		base._Init();
		this._lockObj = AcGameObject.FindChild(base.gameObject, "Lock");
		AcSingleton<AcUIManager>.Instance.SetUILabel(this._lockObj, "Label_Title", "QUEST_APASS_NOT_BSPASS_TITLE_01", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(this._lockObj, "Label_Desc", "QUEST_APASS_NOT_BSPASS_DESC_01", true);
		GameObject gameObject = AcUIButton.EventClick(this._lockObj, "Btn_Purchase", new Callback(this.OnClick_Btn_Buy), AcE_SOUND_FX_TYPE.UI_BTN);
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label", "QUEST_APASS_NOT_BSPASS_BTN_01", true);
		Transform transform = AcGameObject.FindComponent<Transform>(base.gameObject, "Anchor_Difficulty", false);
		for (int i = 0; i < 5; i++)
		{
			GameObject gameObject2 = AcGameObject.FindChild(transform.GetChild(i).gameObject, "Icon_" + (i + 1).ToString("00"));
			if (!this._difficultyIconObjList.Contains(gameObject2))
			{
				this._difficultyIconObjList.Add(gameObject2);
			}
		}
	}

	/// <summary>
	/// _questProgress stays null until a QuestProgress arrives, which the check guards. The lock is
	/// hidden when p_aPassProgress is null and shows only for a known, unpaid pass.
	/// </summary>
	public override void SetData(object data)
	{
		base.SetData(data);
		if (this._questProgress != null)
		{
			this._lockObj.SetActive(AcSingleton<AcUIManager>.Instance.p_quest.p_partAglaia.p_aPassProgress != null && !AcSingleton<AcUIManager>.Instance.p_quest.p_partAglaia.p_aPassProgress.paid);
		}
	}

	/// <summary>
	/// Writes VERYEASY into the QuestData it is handed before drawing. Both the pass row's sprites
	/// and this row's icons then light each index below the difficulty's numeric value.
	/// </summary>
	protected override void SetDifficulty(QuestData questData)
	{
		questData.questDifficulty = QuestDifficulty.VERYEASY;
		base.SetDifficulty(questData);
		for (int i = 0; i < this._difficultyIconObjList.Count; i++)
		{
			this._difficultyIconObjList[i].SetActive(i < (int)questData.questDifficulty);
		}
	}

	/// <summary>
	/// This button sits on the lock, which SetData shows only when p_aPassProgress is non-null, so
	/// the episode is read here without a check. The scene changes before the detail view receives
	/// its data.
	/// </summary>
	private void OnClick_Btn_Buy()
	{
		if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(true))
		{
			return;
		}
		AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_AglaiaPass_Detail, AcE_UI_PART.None);
		AcSingleton<AcUIManager>.Instance.p_aglaiaPassDetail.SetData(AcSingleton<AcUIManager>.Instance.p_quest.p_partAglaia.p_aPassProgress.episode, AcE_AGLAIA_PASS_STATUS.ACTIVE, false, true, true);
	}

	/// <summary>
	/// For a paid-only quest while the pass is unpaid, the button stays enabled with the SB_AP_38
	/// text, so a press reaches the purchase prompt in the inherited _OnClick_Btn_Receive.
	/// Otherwise the base state rules decide.
	/// </summary>
	protected override void _UpdateReceiveBtn()
	{
		if (this._questProgress.IsPaidApassQuest() && AcSingleton<AcUIManager>.Instance.p_quest.p_partAglaia.p_aPassProgress != null && !AcSingleton<AcUIManager>.Instance.p_quest.p_partAglaia.p_aPassProgress.paid)
		{
			this._receiveBtn.Enable(true);
			this._receiveBtnLabel.text = LocalizationDB.Dynamic("SB_AP_38");
			return;
		}
		base._UpdateReceiveBtn();
	}

	[SerializeField]
	private GameObject _lockObj;

	[SerializeField]
	protected List<GameObject> _difficultyIconObjList = new List<GameObject>();
}

/// <summary>
/// Pass quest row: the base row plus a rank title, difficulty sprites and a gem-priced refresh
/// button. While the pass is unpaid, receive presses on paid-only quests turn into a prompt.
/// </summary>
[ExecuteInEditMode]
public class AcUIL_QuestAglaia_Item : AcUIL_Quest_Item
{
	/// <summary>
	/// Calls CommonInit directly instead of base._Init. Anchor_Difficulty needs at least five
	/// children with a Sprite_Difficulty each, and it also holds the refresh button.
	/// </summary>
	protected override void _Init()
	{
		this.CommonInit();
		AcGameObject.FindComponent<UILabel>(base.gameObject, "Label_Rank", ref this._rankLabel, false);
		AcSingleton<AcUIManager>.Instance.SetUILabel(base.gameObject, "Label_Difficulty", "QUEST_APASS_DIFFICULT_01", true);
		Transform transform = AcGameObject.FindComponent<Transform>(base.gameObject, "Anchor_Difficulty", false);
		for (int i = 0; i < 5; i++)
		{
			GameObject gameObject = AcGameObject.FindChild(transform.GetChild(i).gameObject, "Sprite_Difficulty");
			if (!this._difficultyIconSpriteObjList.Contains(gameObject))
			{
				this._difficultyIconSpriteObjList.Add(gameObject);
			}
		}
		AcGameObject.FindComponent<AcUIButton>(transform.gameObject, "Btn_Refresh", ref this._refreshBtn, false);
		this._refreshBtn.EventClick(new Callback(this.OnClick_Btn_Refresh), AcE_SOUND_FX_TYPE.UI_BTN);
	}

	/// <summary>
	/// Mirrors the base SetData, with three differences: the amount text comes from GetAmount, the
	/// rank label replaces the description and event tag, and difficulty and the refresh button are
	/// drawn as well.
	/// </summary>
	public override void SetData(object data)
	{
		if (data != null && data is QuestProgress)
		{
			this._questProgress = (data as QuestProgress);
			QuestData questData = GameDB.quest.Find(this._questProgress.questId);
			if (questData == null)
			{
				AcLogger.LogError(string.Format("퀘스트아이디가 {0}인 퀘스트데이터가 없습니다", this._questProgress.questId));
				base.gameObject.SetActive(false);
				return;
			}
			this._awardIconSprite.atlas = questData.rewardGoods.GetSpriteAtlas();
			this._awardIconSprite.spriteName = questData.rewardGoods.GetSpriteName();
			this._awardCountLabel.text = questData.rewardGoods.GetAmount();
			this._questLabel.text = GameDB.quest.getQuestProgressLabel(this._questProgress, false);
			this._rankLabel.text = GameDB.quest.GetQuestTypeTitle(this._questProgress);
			this.SetDifficulty(questData);
			this.UpdateData_Progress();
			this.UpdateTag(questData);
			this._UpdateReceiveBtn();
			this.UpdateRefreshBtn();
			this._clearObj.SetActive(this._questProgress.rewarded);
		}
	}

	/// <summary>
	/// Lights the first N sprites, where N is the difficulty's numeric value: 3 lights indexes 0 to
	/// 2 of five, and 5 or more lights all of them.
	/// </summary>
	protected virtual void SetDifficulty(QuestData questData)
	{
		for (int i = 0; i < this._difficultyIconSpriteObjList.Count; i++)
		{
			this._difficultyIconSpriteObjList[i].SetActive(i < (int)questData.questDifficulty);
		}
	}

	/// <summary>
	/// Visible only for pass quests. Cleared or rewarded disables it, and other groups than S are
	/// always enabled. A group S quest is enabled only when the pass is paid; with a null
	/// p_aPassProgress, its enabled state is left as it was.
	/// </summary>
	private void UpdateRefreshBtn()
	{
		this._refreshBtn.gameObject.SetActive(QuestTypeExtention.IsAglaiaPassQuest(this._questProgress.renewalType));
		if (QuestTypeExtention.IsAglaiaPassQuest(this._questProgress.renewalType))
		{
			if (this._questProgress.cleared || this._questProgress.rewarded)
			{
				this._refreshBtn.Enable(false);
				return;
			}
			if (GameDB.quest.Find(this._questProgress.questId).questGroupName == QuestGroupName.S)
			{
				if (AcSingleton<AcUIManager>.Instance.p_quest.p_partAglaia.p_aPassProgress != null)
				{
					this._refreshBtn.Enable(AcSingleton<AcUIManager>.Instance.p_quest.p_partAglaia.p_aPassProgress.paid);
					return;
				}
			}
			else
			{
				this._refreshBtn.Enable(true);
			}
		}
	}

	/// <summary>
	/// Opens the shared purchase popup with the SB_AP_05 message, the quest's type title and a GEM
	/// price of 10. Nothing is replaced unless the popup invokes ReplaceProgress.
	/// </summary>
	private void OnClick_Btn_Refresh()
	{
		if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(true))
		{
			return;
		}
		AcUIL_Simple_Purchase_Popup p_simplePurchase = AcSingleton<AcUIPopupManager>.Instance.p_simplePurchase;
		AcUIL_Simple_Purchase_Popup.PopupData popupData = new AcUIL_Simple_Purchase_Popup.PopupData();
		popupData.message = LocalizationDB.StringFormat("SB_AP_05", new object[]
		{
			GameDB.quest.Find(this._questProgress.questId).getQuestTypeTitle()
		});
		popupData.atlas = AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.Common);
		popupData.spriteName = BlackSurvival.Model.PurcharseMethodExtension.GetSpriteName(BlackSurvival.Model.PurchaseMethod.GEM);
		popupData.purchaseMethod = BlackSurvival.Model.PurchaseMethod.GEM;
		popupData.price = "10";
		popupData.callback = new Action(this.ReplaceProgress);
		p_simplePurchase.SetData(popupData);
	}

	/// <summary>
	/// The response isn't read. Once the callback runs, the quest scene refetches with
	/// RequestData(true) and the navigation bar refreshes its goods.
	/// </summary>
	private void ReplaceProgress()
	{
		QuestApi.RequestReplaceProgress(this._questProgress, delegate(QuestApi.ShareGameResult res)
		{
			AcSingleton<AcUIManager>.Instance.p_quest.RequestData(true);
			AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.GoodsListRefresh(null);
		});
	}

	/// <summary>
	/// A paid-only quest with a known, unpaid pass shows a yes/no box instead of claiming, and only
	/// YES opens the pass detail. Every other case goes to the base claim rules.
	/// </summary>
	protected override void _OnClick_Btn_Receive()
	{
		if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(true))
		{
			return;
		}
		if (this._questProgress.IsPaidApassQuest() && AcSingleton<AcUIManager>.Instance.p_quest.p_partAglaia.p_aPassProgress != null && !AcSingleton<AcUIManager>.Instance.p_quest.p_partAglaia.p_aPassProgress.paid)
		{
			AcSingleton<AcUIManager>.Instance.p_messageBox.ShowCustomMessage(LocalizationDB.Dynamic("SB_AP_55"), LocalizationDB.Dynamic("SB_AP_54"), LocalizationDB.Dynamic("이동"), LocalizationDB.Dynamic("취소"), AcE_MESSAGE_BOX_TYPE.YES_NO, delegate(AcE_MESSAGE_BOX_CONFIRM_TYPE type)
			{
				if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.YES)
				{
					AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_AglaiaPass_Detail, AcE_UI_PART.None);
					AcSingleton<AcUIManager>.Instance.p_aglaiaPassDetail.SetData(AcSingleton<AcUIManager>.Instance.p_quest.p_partAglaia.p_aPassProgress.episode, AcE_AGLAIA_PASS_STATUS.ACTIVE, false, true, true);
				}
			});
			return;
		}
		base._OnClick_Btn_Receive();
	}

	[SerializeField]
	protected List<GameObject> _difficultyIconSpriteObjList = new List<GameObject>();

	private AcUIButton _refreshBtn;

	private UILabel _rankLabel;
}

/// <summary>
/// Row for one league's group of quests, showing how many are cleared; a press anywhere on the row
/// opens the group in the growth part's detail.
/// </summary>
[ExecuteInEditMode]
public class AcUIL_QuestGrowth_Item : AcUIScrollViewItem
{
	public AcUIL_QuestGrowth_Item.ItemInfo p_itemInfo
	{
		get
		{
			return this._itemInfo;
		}
	}

	protected override void _Init()
	{
		AcGameObject.FindComponent<UISprite>(base.gameObject, "Sprite_Rank", ref this._leagueIconSprite, false);
		AcGameObject.FindComponent<UILabel>(base.gameObject, "Label_Rank", ref this._leagueLabel, false);
		AcGameObject.FindComponent<UISlider>(base.gameObject, "Slider_Progress", ref this._progressSlider, false);
		AcGameObject.FindComponent<UISprite>(this._progressSlider.gameObject, "Sprite_Foreground", ref this._progressSliderSprite, false);
		AcGameObject.FindComponent<UILabel>(base.gameObject, "Label_Progress", ref this._progressLabel, false);
		this._clearObj = AcGameObject.FindChild(base.gameObject, "Sprite_Clear");
		this._redDotObj = AcGameObject.FindChild(base.gameObject, "Sprite_RedDot");
		AcUIButton.EventClick(base.gameObject, new Callback(this.OnClick_Btn), AcE_SOUND_FX_TYPE.UI_BTN);
	}

	/// <summary>
	/// The clear mark needs every quest cleared and rewarded, and the red dot needs one quest
	/// cleared but unrewarded.
	/// </summary>
	public override void SetData(object data)
	{
		if (data != null && data is AcUIL_QuestGrowth_Item.ItemInfo)
		{
			this._itemInfo = (data as AcUIL_QuestGrowth_Item.ItemInfo);
			this._leagueIconSprite.spriteName = BlackSurvival.Model.LeagueTypeDetailExtension.GetIconName(this._itemInfo.league);
			this._leagueLabel.text = BlackSurvival.Model.LeagueTypeDetailExtension.GetLocalizationName(this._itemInfo.league);
			this.UpdateData_Progress();
			this._clearObj.SetActive(this.IsAllRewarded());
			if (this._redDotObj != null)
			{
				this._redDotObj.SetActive(this.IsActveNewIcon());
			}
		}
	}

	private void UpdateData_Progress()
	{
		// Cleared over total: 2 cleared of 8 gives 0.25 and "2/8". Cleared quests count whether or
		// not they were rewarded.
		float num = (float)this.GetClearedCount() / (float)this._itemInfo.questProgresses.Count;
		this._progressSlider.value = Mathf.Lerp(0f, 1f, num);
		this._progressSliderSprite.gradientBottom = Color.Lerp(NGUIMath.HexToColor(1937160191u), NGUIMath.HexToColor(3570788863u), num);
		this._progressLabel.text = string.Format("{0}/{1}", this.GetClearedCount(), this._itemInfo.questProgresses.Count);
	}

	public int GetClearedCount()
	{
		int result = 0;
		if (this._itemInfo.questProgresses != null && this._itemInfo.questProgresses.Count > 0)
		{
			result = this._itemInfo.questProgresses.FindAll((QuestProgress x) => x.cleared).Count;
		}
		return result;
	}

	/// <summary>
	/// True only when every quest is cleared and rewarded, e.g. 3 of 3. An empty list gives false,
	/// while a null list is logged and gives true.
	/// </summary>
	private bool IsAllRewarded()
	{
		if (this._itemInfo.questProgresses == null)
		{
			AcLogger.LogError("[TutorialQuestEntry.IsAllRewarded] quests is null");
			return true;
		}
		if (this._itemInfo.questProgresses != null && this._itemInfo.questProgresses.Count > 0)
		{
			return this._itemInfo.questProgresses.FindAll((QuestProgress x) => x.cleared && x.rewarded).Count >= this._itemInfo.questProgresses.Count;
		}
		return false;
	}

	/// <summary>
	/// True as soon as one quest is cleared but unrewarded, the same rule as the single row's red
	/// dot. A null list is logged and gives true; an empty one gives false.
	/// </summary>
	private bool IsActveNewIcon()
	{
		if (this._itemInfo.questProgresses == null)
		{
			AcLogger.LogError("[TutorialQuestEntry.IsActveNewIcon] quests is null");
			return true;
		}
		using (List<QuestProgress>.Enumerator enumerator = this._itemInfo.questProgresses.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				QuestProgress questProgress = enumerator.Current;
				if (questProgress.cleared && !questProgress.rewarded)
				{
					return true;
				}
			}
		}
		return false;
	}

	private void OnClick_Btn()
	{
		AcSingleton<AcUIManager>.Instance.p_quest.p_partGrowth.SetData_Detail(this._itemInfo);
	}

	private UISprite _leagueIconSprite;

	private UILabel _leagueLabel;

	private UISlider _progressSlider;

	private UISprite _progressSliderSprite;

	private UILabel _progressLabel;

	private GameObject _clearObj;

	private GameObject _redDotObj;

	private AcUIL_QuestGrowth_Item.ItemInfo _itemInfo;

	public class ItemInfo
	{
		public LeagueTypeDetail league;

		public List<QuestProgress> questProgresses;
	}
}

/// <summary>
/// Pass quest tab: holds the current pass progress, whether a pass is active, and the sorted
/// quests. It shows either the pass info with its quest list or the no-pass panel.
/// </summary>
public class AcUIL_QuestPart_Aglaia : AcUIPart
{
	public AglaiaPassProgress p_aPassProgress
	{
		get
		{
			return this._aPassProgress;
		}
		set
		{
			this._aPassProgress = value;
		}
	}

	public List<QuestProgress> p_questProgressList
	{
		get
		{
			return this._questProgressList;
		}
		set
		{
			this._questProgressList = value;
		}
	}

	public bool p_isActiveApass
	{
		get
		{
			return this._isActiveApass;
		}
		set
		{
			this._isActiveApass = value;
		}
	}

	/// <summary>
	/// Widgets are found once. The info button and the episode card open the pass detail, the
	/// no-data button opens the pass archive, and rows come from the UIL_Quest_Aglaia_Item prefab.
	/// </summary>
	private void Awake()
	{
		this._infoObj = AcGameObject.FindChild(base.gameObject, "Info");
		GameObject gameObject = null;
		gameObject = AcUIButton.EventClick(this._infoObj, "Btn_ApassInfo", new Callback(this.OnClick_Btn_GoToAPassDetail), AcE_SOUND_FX_TYPE.UI_BTN);
		AcGameObject.FindComponent<UISprite>(gameObject, "Sprite_Condition", ref this._levelBgSprite, false);
		AcGameObject.FindComponent<UILabel>(this._levelBgSprite.gameObject, "Label_Lv", ref this._levelLabel, false);
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Desc", "QUEST_APASS_BTN_01", true);
		AcGameObject.FindComponent<UISlider>(gameObject, "Slider_Progress", ref this._progressSlider, false);
		AcGameObject.FindComponent<UISprite>(this._progressSlider.gameObject, "Sprite_Foreground", ref this._progressSliderSprite, false);
		AcGameObject.FindComponent<UILabel>(gameObject, "Label_Progress", ref this._progressLabel, false);
		AcGameObject.FindComponent<UITexture>(this._infoObj, "Texture_EPCard", ref this._episodTexture, false);
		AcUIButton.EventClick(this._episodTexture.gameObject, "Texture_EPCard", new Callback(this.OnClick_Btn_GoToAPassDetail), AcE_SOUND_FX_TYPE.UI_BTN);
		AcGameObject.FindComponent<UILabel>(this._episodTexture.gameObject, "Label_Title", ref this._episodTitleLabel, false);
		AcGameObject.FindComponent<AcUIL_ExpiredTimeLabel>(this._episodTexture.gameObject, "Label_Time", ref this._episodTimeLabel, false);
		AcGameObject.FindComponent<AcUIScrollView>(this._infoObj, "ScrollView", ref this._scrollView, false);
		this._scrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_Quest_Aglaia_Item"));
		this._emptyObj = AcGameObject.FindChild(base.gameObject, "NoData");
		AcSingleton<AcUIManager>.Instance.SetUILabel(this._emptyObj, "Label_NoData", "QUEST_APASS_NOT_EPISODE_01", true);
		AcUIButton.EventClick(this._emptyObj, "Button_NoData", new Callback(this.OnClick_Btn_GoToAPass), AcE_SOUND_FX_TYPE.UI_BTN);
		AcSingleton<AcUIManager>.Instance.SetUILabel(this._emptyObj, "Label", "QUEST_APASS_BTN_01", true);
	}

	/// <summary>
	/// UpdateData draws nothing while the part is inactive, so data set while it was hidden first
	/// appears here.
	/// </summary>
	public override void _ChangePart()
	{
		this.UpdateData();
	}

	public override void _ClosePart()
	{
	}

	public override bool _OnBack()
	{
		return false;
	}

	/// <summary>
	/// Sorts in place and keeps the caller's list, so that list is reordered too. Order is paid
	/// pass quests first, then ascending GetCompareFactor, then groupId, then questId. For example,
	/// two free quests with equal factors in groups 2 and 1 put group 1 first.
	/// </summary>
	public void SetData(List<QuestProgress> progresses)
	{
		this._questProgressList = progresses;
		this._questProgressList.Sort(delegate(QuestProgress x, QuestProgress y)
		{
			QuestData questData = GameDB.quest.Find(x.questId);
			QuestData questData2 = GameDB.quest.Find(y.questId);
			if (questData.questTarget == QuestTarget.AGLAIA_PAID && questData2.questTarget != QuestTarget.AGLAIA_PAID)
			{
				return -1;
			}
			if (questData2.questTarget == QuestTarget.AGLAIA_PAID && questData.questTarget != QuestTarget.AGLAIA_PAID)
			{
				return 1;
			}
			int num = x.GetCompareFactor().CompareTo(y.GetCompareFactor());
			if (num == 0)
			{
				if (questData.groupId == questData2.groupId)
				{
					return x.questId.CompareTo(y.questId);
				}
				return questData.groupId.CompareTo(questData2.groupId);
			}
			else
			{
				return num;
			}
		});
		// Set before UpdateData, so the claimable flag is updated even when the part is hidden and
		// drawing is skipped.
		AcSingleton<AcLobbyQuestManager>.Instance.p_APassQuestClear = ((AcUIL_Quest)this.p_scene).GetQuestClearCount(AcE_UI_PART.L_Quest_Aglaia, progresses) > 0;
		this.UpdateData();
	}

	/// <summary>
	/// An inactive part or a null or empty list leaves the previous contents and skips the scene's
	/// redraw. Episode, level and progress are filled only when the info panel is active in the
	/// hierarchy, while the scroll view always gets the list.
	/// </summary>
	private void UpdateData()
	{
		if (!base.isActiveAndEnabled || this._questProgressList == null || this._questProgressList.Count == 0)
		{
			return;
		}
		this._emptyObj.SetActive(!this._isActiveApass);
		this._infoObj.SetActive(this._isActiveApass);
		if (this._infoObj.activeInHierarchy)
		{
			this.UpdateData_Episod();
			this.UpdateData_Level();
			this.UpdateData_Progress();
		}
		this._scrollView.SetData<QuestProgress>(this._questProgressList, false);
		((AcUIL_Quest)this.p_scene).UpdateData();
	}

	private void UpdateData_Episod()
	{
		// The episode is zero-padded to two digits, so episode 3 loads AglaiaPass_03.
		this._episodTexture.mainTexture = AcSingleton<AcResourceManager>.Instance.LoadTexture2D(string.Format("AglaiaPass_{0:00}", this._aPassProgress.episode), true);
		Product aglaiaPassTicket = GameDB.product.GetAglaiaPassTicket(this._aPassProgress.episode);
		this._episodTitleLabel.text = ((aglaiaPassTicket == null) ? string.Empty : aglaiaPassTicket.goods.GetName());
		this._episodTimeLabel.SetTimer(this._aPassProgress.expireDtm, true, false, null);
	}

	private void UpdateData_Level()
	{
		this._levelBgSprite.spriteName = (this._aPassProgress.paid ? "AP_BSBg" : "AP_FreeBg");
		this._levelLabel.text = GameDB.aglaiaPass.GetStep(this._aPassProgress.episode, this._aPassProgress.point).ToString();
	}

	/// <summary>
	/// Shows progress inside the current 100-point step: point 250 gives 50, a half-filled bar and
	/// "50/100".
	/// </summary>
	private void UpdateData_Progress()
	{
		float num = (float)(this._aPassProgress.point % 100);
		this._progressSlider.value = Mathf.Lerp(0f, 1f, num / 100f);
		this._progressSliderSprite.gradientBottom = Color.Lerp(NGUIMath.HexToColor(1937160191u), NGUIMath.HexToColor(3570788863u), num / 100f);
		this._progressLabel.text = string.Format("{0}/100", (int)num);
	}

	private void OnClick_Btn_GoToAPassDetail()
	{
		if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(true))
		{
			return;
		}
		AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_AglaiaPass_Detail, AcE_UI_PART.None);
		AcSingleton<AcUIManager>.Instance.p_aglaiaPassDetail.SetData(this._aPassProgress.episode, AcE_AGLAIA_PASS_STATUS.ACTIVE, false, false, true);
	}

	private void OnClick_Btn_GoToAPass()
	{
		if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(true))
		{
			return;
		}
		AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_AglaiaPass_Archive, AcE_UI_PART.None);
	}

	private GameObject _infoObj;

	private UISprite _levelBgSprite;

	private UILabel _levelLabel;

	private UILabel _descLabel;

	private UISlider _progressSlider;

	private UISprite _progressSliderSprite;

	private UILabel _progressLabel;

	private UITexture _episodTexture;

	private UILabel _episodTitleLabel;

	private AcUIL_ExpiredTimeLabel _episodTimeLabel;

	private AcUIScrollView _scrollView;

	private GameObject _emptyObj;

	/// <summary>
	/// Starts as an empty AglaiaPassProgress, not null, so rows that test p_aPassProgress against
	/// null treat it as known until a caller sets null.
	/// </summary>
	private AglaiaPassProgress _aPassProgress = new AglaiaPassProgress();

	private List<QuestProgress> _questProgressList = new List<QuestProgress>();

	private bool _isActiveApass;
}

/// <summary>
/// Daily tab: draws nothing itself; it sorts with the scene's comparison, records whether a daily
/// quest can be claimed, and asks the scene to redraw.
/// </summary>
public class AcUIL_QuestPart_Daily : AcUIPart
{
	public List<QuestProgress> p_questProgressList
	{
		get
		{
			return this._questProgressList;
		}
		set
		{
			this._questProgressList = value;
		}
	}

	public override void _ChangePart()
	{
		this.UpdateData();
	}

	public override void _ClosePart()
	{
	}

	public override bool _OnBack()
	{
		return false;
	}

	/// <summary>
	/// Sorts the caller's list in place and sets p_DailyQuestClear before UpdateData, so the flag
	/// is updated even when drawing is skipped.
	/// </summary>
	public void SetData(List<QuestProgress> progresses)
	{
		this._questProgressList = progresses;
		this._questProgressList.Sort(new Comparison<QuestProgress>(((AcUIL_Quest)this.p_scene).SortQuestProgressCompare));
		AcSingleton<AcLobbyQuestManager>.Instance.p_DailyQuestClear = ((AcUIL_Quest)this.p_scene).GetQuestClearCount(AcE_UI_PART.L_Quest_Daily, progresses) > 0;
		this.UpdateData();
	}

	private void UpdateData()
	{
		if (!base.isActiveAndEnabled || this._questProgressList == null || this._questProgressList.Count == 0)
		{
			return;
		}
		((AcUIL_Quest)this.p_scene).UpdateData();
	}

	private List<QuestProgress> _questProgressList = new List<QuestProgress>();
}
