/*
 * Runs the end-of-match result screen. SetResult (or SetResultSenario for scenario runs) stores
 * the battle result, prepares the three reward widgets, styles the title and updates the cached
 * player league, points and experience. Show then plays the widget reward animations in sequence.
 * When they finish or are skipped, it raises diary or tournament popups and then the effect for
 * the tier state that callers set through ResultTierState. Buttons stay hidden via InitButtons
 * until SetEnableButtons reveals them by ResultStatus and play mode, and OnClickLeft leaves the
 * match through GoToLobby once, guarded by a flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using BlackSurvival;
using BlackSurvival.Model;
using Neptune.Http;
using Scenario;
using UnityEngine;

/// <summary>
/// The back-key handler reaches this panel through the static inst of its generic panel base.
/// </summary>
public class Ingame_Result : Ingame_Panel<Ingame_Result>
{
	/// <summary>
	/// Share component found in _Awake; it stays null if no AcUIB_Share was active at that moment.
	/// </summary>
	public AcUIB_Share p_share
	{
		get
		{
			return _share;
		}
	}

	/// <summary>
	/// Child objects are looked up by fixed hierarchy paths, so renaming a child in the prefab
	/// makes Find return null and the following gameObject access throw.
	/// </summary>
	protected override void _Awake()
	{
		isRankUp = false;
		ThisTransform = base.transform;
		objChatBtn = base.transform.Find("Panel/btn_chat").gameObject;
		objDetailBtn = base.transform.Find("Panel/btn_players").gameObject;
		objSnsBtn = base.transform.Find("Panel/btn_sns").gameObject;
		transEndBtn = base.transform.Find("Panel/btn_end");
		lbTitle = AcGameObject.FindComponent<UILabel>(base.transform, "Panel/bg_top/labelTitle");
		MainTexture = AcGameObject.FindComponent<SkinRenderer>(base.transform, "SkinRenderer");
		win_line = base.transform.Find("Panel/bg_top/bg_winTitleLine").gameObject;
		backlight_line = AcGameObject.FindComponent<UISprite>(base.transform, "Panel/bg_top/bg_title");
		// The SNS button starts hidden; SetEnableButtons is the only method here that turns it on.
		objSnsBtn.SetActive(false);
		// Takes the first active share widget in the scene and hides it until OnClickSnsBtn shows
		// it.
		AcUIB_Share[] array = NGUITools.FindActive<AcUIB_Share>();
		if (array.Length != 0)
		{
			_share = array[0];
			_share.gameObject.SetActive(false);
		}
	}

	public Result_Status ResultStatus
	{
		get
		{
			return resultStatus;
		}
		set
		{
			resultStatus = value;
		}
	}

	public bool IsRankDown
	{
		get
		{
			return isRankDown;
		}
		set
		{
			isRankDown = value;
		}
	}

	public bool IsPromotionStart
	{
		get
		{
			return isPromotionStart;
		}
		set
		{
			isPromotionStart = value;
		}
	}

	public bool IsPromotionFail
	{
		get
		{
			return isPromotionFail;
		}
		set
		{
			isPromotionFail = value;
		}
	}

	public int PromotionPoint
	{
		get
		{
			return promotionPoint;
		}
		set
		{
			promotionPoint = value;
		}
	}

	/// <summary>
	/// Besides storing the state, setting RANKUP while the cached league is below 26 flags new
	/// post, e.g. league 25 raises the flag and league 26 does not.
	/// </summary>
	public Result_TierState ResultTierState
	{
		get
		{
			return tierState;
		}
		set
		{
			tierState = value;
			if (tierState == Result_TierState.RANKUP && (int)AcSingleton<AcPlayerInfo>.Instance.p_user.league < 26)
			{
				AcSingleton<AcPlayerInfo>.Instance.SetNewPostArrived(true);
			}
		}
	}

	/// <summary>
	/// Applies the same league-below-26 rule as ResultTierState, but is triggered by this flag
	/// instead of the tier state.
	/// </summary>
	public bool IsRankUp
	{
		get
		{
			return isRankUp;
		}
		set
		{
			isRankUp = value;
			if (value && (int)AcSingleton<AcPlayerInfo>.Instance.p_user.league < 26)
			{
				AcSingleton<AcPlayerInfo>.Instance.SetNewPostArrived(true);
			}
		}
	}

	public void ChattingButtonOn()
	{
		objChatBtn.SetActive(true);
	}

	/// <summary>
	/// Read only by GoToLobby, and only in tutorial mode, to choose between the server-closed popup
	/// and the lobby.
	/// </summary>
	public void SetServerClose(bool _flag)
	{
		isServerClose = _flag;
	}

	public bool GetServerClose()
	{
		return isServerClose;
	}

	/// <summary>
	/// Must follow SetResult, because the reward callback reads battleResult, clearedDiaries and
	/// isWin, which SetResult fills.
	/// </summary>
	public void Show()
	{
		AcLogger.DebugHighlight("[Ingame_Result] Show!");
		AddOption(Options.Static);
		AcSingleton<AcPlayerInfo>.Instance.BackKeyStatusInScence = BackKeyStatus.NONE;
		SetCharacterSkin();
		// Closes a still-open player list so it does not cover the result animation.
		if (Ingame_Panel<Ingame_Result_Players>.inst.IsOpened())
		{
			Ingame_Panel<Ingame_Result_Players>.inst.close();
		}
		// Plays the tier effect after the reward sequence. Only the promotion cases and the
		// default branch enable buttons here; rank-up, assignment and rank-down leave the buttons
		// as InitButtons set them.
		Action checkUp = delegate()
		{
			switch (ResultTierState)
			{
			case Result_TierState.RANKUP:
			case Result_TierState.ENTERASSIGN:
				AcSingleton<EventLogger>.Instance.AchievedRank(AcSingleton<AcPlayerInfo>.Instance.p_user.league);
				MonoBehaviourInstance<RankUpEffect>.Instance.ShowRankUpEffect();
				return;
			case Result_TierState.PROMOTIONSTART:
				MonoBehaviourInstance<RankUpEffect>.Instance.ShowTireUpStart(PromotionPoint);
				SetEnableButtons();
				return;
			case Result_TierState.PROMOTIONFAIL:
				MonoBehaviourInstance<RankUpEffect>.Instance.ShowTireUpFail(PromotionPoint);
				SetEnableButtons();
				return;
			case Result_TierState.RANKDOWN:
				MonoBehaviourInstance<RankDownEffect>.Instance.ShowRankDownEffect();
				return;
			default:
				SetEnableButtons();
				return;
			}
		};
		// This callback runs at most once, either after the last widget animation or earlier from
		// OnClickSkip.
		base.StartCoroutine(StartRewardEffect(delegate()
		{
			// Both popup buttons call checkUp, so the tier effect waits until the diary popup
			// closes. The return stops the second checkUp call at the end from running.
			if (clearedDiaries.Count > 0 && Ingame.inst.game.PlayMode != PlayMode.TOURNURMENT)
			{
				string text = "";
				CharacterDiaryData characterDiaryData = GameDB.character.FindDiaryData(Ingame.inst.player.fieldCharacter.characterClass);
				// Joins the diary names with ", " and skips the separator after the last one; e.g.
				// diaries [3, 7] give "name3, name7". If no diary data exists for the class, the
				// text stays empty.
				for (int i = 0; i < clearedDiaries.Count; i++)
				{
					if (characterDiaryData != null)
					{
						text += characterDiaryData.GetDiaryName(clearedDiaries[i]);
						if (i < clearedDiaries.Count - 1)
						{
							text += ", ";
						}
					}
				}
				PopUpControl.inst.CustomSimplePopup(ButtonCountType.ONE, PopupTitleType.DEFAULT, "", LocalizationDB.StringFormat("실험일지({0})를 달성했습니다.\\n({1} BP 지급)", new object[]
				{
					text,
					battleResult.diaryBonusBearpoint
				}), "확인", "취소", delegate()
				{
					checkUp();
				}, delegate()
				{
					checkUp();
				});
				return;
			}
			// Tournament popups are only opened here; checkUp below runs right away without
			// waiting for them to close.
			if (Ingame.inst.game.PlayMode == PlayMode.TOURNURMENT)
			{
				// In the final stage, ranks 1 to 3 get the win panel and others get a TP reward
				// popup. Outside it, rank 1 gets the win panel, ranks 2 and 3 a notice, and the
				// rest the TP popup; e.g. a non-final rank 2 shows only the notice.
				if (battleResult.tournamentFinalStage)
				{
					if (battleResult.rank < 4)
					{
						Ingame_Panel<AcUIB_Tournament_Win_Panel>.inst.open();
						Ingame_Panel<AcUIB_Tournament_Win_Panel>.inst.SetData(battleResult);
					}
					else
					{
						PopUpControl.inst.RewardPopup2(LocalizationDB.StringFormat("TOURNAMENT_RESULT_POPUP_05", new object[]
						{
							battleResult.rank
						}), LocalizationDB.Dynamic("TOURNAMENT_25"), battleResult.tournamentBonusTP, AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.Common), "Tp_Icon");
					}
				}
				else if (battleResult.rank == 1)
				{
					Ingame_Panel<AcUIB_Tournament_Win_Panel>.inst.open();
					Ingame_Panel<AcUIB_Tournament_Win_Panel>.inst.SetData(battleResult);
				}
				else if (battleResult.rank == 2 || battleResult.rank == 3)
				{
					PopUpControl.inst.CustomSimplePopup(ButtonCountType.ONE, PopupTitleType.DEFAULT, LocalizationDB.Dynamic("알림"), LocalizationDB.Dynamic("TOURNAMENT_RESULT_POPUP_03"), "확인", "취소", null, null);
				}
				else
				{
					PopUpControl.inst.RewardPopup2(LocalizationDB.Dynamic("TOURNAMENT_RESULT_POPUP_04"), LocalizationDB.Dynamic("TOURNAMENT_25"), battleResult.tournamentBonusTP, AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.Common), "Tp_Icon");
				}
			}
			checkUp();
		}));
	}

	public void SetLeague(League league, bool isAssigning)
	{
		widgetLeft.SetLeague(league, isAssigning);
	}

	/// <summary>
	/// Ignored for scenario results. Otherwise the chat button is hidden while the player list is
	/// open.
	/// </summary>
	public void OnOpenPlayers()
	{
		if (ResultStatus == Result_Status.SCENARIO)
		{
			return;
		}
		objChatBtn.SetActive(false);
		Ingame_Panel<Ingame_Result_Players>.inst.open();
	}

	/// <summary>
	/// Back-key priority: close the player list, do nothing while a game-over or win effect is
	/// open, close any active popup, else ask before leaving through OnClickLeft.
	/// </summary>
	public void OnClickBackKey()
	{
		if (Ingame_Panel<Ingame_Result_Players>.inst.IsOpened())
		{
			Ingame_Panel<Ingame_Result_Players>.inst.close();
			return;
		}
		if (Ingame_Panel<GameOverEffect>.inst.IsOpened())
		{
			return;
		}
		if (Ingame_Panel<GameWinEffect>.inst.IsOpened())
		{
			return;
		}
		if (PopUpControl.inst.isActiveAndEnabled)
		{
			PopUpControl.inst.ClosePopUp();
			return;
		}
		PopUpControl.inst.TwoButtonAlert(LocalizationDB.Dynamic("종료"), LocalizationDB.Dynamic("로비로 이동하시겠습니까?"), delegate()
		{
			Ingame_Panel<Ingame_Result>.inst.OnClickLeft();
		}, null);
	}

	/// <summary>
	/// Ends all widget animations at once and fires the pending callback. Nulling it keeps
	/// StartRewardEffect from firing it a second time when that coroutine reaches its end.
	/// </summary>
	public void OnClickSkip()
	{
		widgetUserInfo.Skip();
		widgetLeft.Skip();
		widgetRight.Skip();
		if (onfinishedRewardEffect != null)
		{
			onfinishedRewardEffect();
			onfinishedRewardEffect = null;
		}
	}

	/// <summary>
	/// Keeps the callback in a field so OnClickSkip can fire it early. Each widget coroutine is
	/// awaited in turn: user info, left, right, then both boosters.
	/// </summary>
	private IEnumerator StartRewardEffect(Action callback)
	{
		onfinishedRewardEffect = callback;
		yield return widgetUserInfo.Show();
		yield return widgetLeft.Show();
		yield return widgetRight.Show();
		yield return widgetLeft.ShowBoster();
		yield return widgetRight.ShowBoster();
		// Checked again because a skip during the animations may already have used and cleared the
		// callback.
		if (onfinishedRewardEffect != null)
		{
			onfinishedRewardEffect();
			onfinishedRewardEffect = null;
		}
		yield break;
	}

	/// <summary>
	/// Fills the screen for a regular match; call it before Show.
	/// </summary>
	public void SetResult(BattleResult result)
	{
		AcLogger.DebugHighlight("[Ingame_Result] SetResult");
		battleResult = result;
		// Clear empties the previous list. When the result carries diaries, the field then points
		// at the result's own list.
		clearedDiaries.Clear();
		InitButtons();
		if (result.cleardDiaries != null && result.cleardDiaries.Count > 0)
		{
			clearedDiaries = result.cleardDiaries;
		}
		widgetUserInfo.Init(false, result);
		widgetLeft.Init(false, true, result);
		widgetRight.Init(false, true, result);
		SetTitle(Ingame.inst.game.PlayMode, result.showRank, false);
		// BattleStatus answers later through a callback, so snsMsg keeps its previous value until
		// that reply arrives, and it is not updated at all without a socket.
		if (Ingame_Socket.Instance != null)
		{
			Ingame_Socket.Instance.BattleStatus(delegate(BattleStatusResult battleStatusResult)
			{
				SetSnsMsg(Ingame.inst.game.PlayMode, result, battleStatusResult);
			});
		}
		_share.SetIndividualRankData(result.showRank);
		if (PlayMode.RANK == Ingame.inst.game.PlayMode && (result.upgradeLeagueInfo != null || result.startUpgradeLeague))
		{
			if (Result_TierState.RANKUP == tierState)
			{
				AcSingleton<AcPlayerInfo>.Instance.p_user.league = result.afterLeague;
			}
			else
			{
				AcSingleton<AcPlayerInfo>.Instance.p_user.league = result.beforeLeague;
			}
		}
		// The cached user ends with afterLeague. leaguePoint grows by gainedRankPoint, while
		// researcherExp is replaced outright.
		AcSingleton<AcPlayerInfo>.Instance.p_user.league = result.afterLeague;
		AcSingleton<AcPlayerInfo>.Instance.p_user.leaguePoint += result.gainedRankPoint;
		AcSingleton<AcPlayerInfo>.Instance.p_user.researcherExp = result.researcherExp;
		AcSingleton<EventLogger>.Instance.LogGameResult(Ingame.inst.player.SkinType, result.rank);
		// Read by SetCharacterSkin during Show to play the victory motion.
		if (result.showRank == 1)
		{
			isWin = true;
		}
		// Complete1Game is tracked only for NORMAL, HIDDEN and AI matches.
		if (Ingame.inst.game.PlayMode == PlayMode.NORMAL || Ingame.inst.game.PlayMode == PlayMode.HIDDEN || Ingame.inst.game.PlayMode == PlayMode.AI)
		{
			AcSingleton<AcPluginLogManager>.Instance.TrackEvent(AcPluginLogManager.AcE_EVENT_LOG_TYPE.Complete1Game);
		}
		// Uses the league just written from afterLeague.
		TrackingEventLeague((int)AcSingleton<AcPlayerInfo>.Instance.p_user.league);
		CheckAchievement(result);
		InitButtons();
		_share.SetBattleResult(battleResult);
	}

	/// <summary>
	/// Setting SCENARIO status keeps detail, chat and SNS hidden and blocks the player list. The
	/// clear requests start as a coroutine, so the log calls and title below run while those
	/// requests are still pending.
	/// </summary>
	public void SetResultSenario(bool isSuccess, bool isBattleTraining, BattleResult battleResult)
	{
		if (isSuccess)
		{
			if (isBattleTraining)
			{
				AcSingleton<AcPluginLogManager>.Instance.TrackEvent(AcPluginLogManager.AcE_EVENT_LOG_TYPE.CompleteCombatPractice);
			}
			else
			{
				AcSingleton<AcPluginLogManager>.Instance.TrackEvent(AcPluginLogManager.AcE_EVENT_LOG_TYPE.CompleteTutorial);
			}
		}
		AcLogger.DebugHighlight("[Ingame_Result] SetResultSenario / isSuccess = {0} / isBattleTraining = {1}", new object[]
		{
			isSuccess,
			isBattleTraining
		});
		ResultStatus = Result_Status.SCENARIO;
		InitButtons();
		List<ScenarioInfo> scenarioData = ScenarioLoader.Instance.GetScenarioData();
		StartCoroutine(RequestClearScenario(isSuccess, scenarioData, battleResult));
		if (scenarioData != null)
		{
			if (isSuccess)
			{
				for (int i = 0; i < scenarioData.Count; i++)
				{
					AcSingleton<EventLogger>.Instance.LogScenarioClear(scenarioData[i]);
				}
			}
			else
			{
				for (int j = 0; j < scenarioData.Count; j++)
				{
					AcSingleton<EventLogger>.Instance.LogScenarioFailed(scenarioData[j]);
				}
			}
		}
		SetTitle(PlayMode.SCENARIO, 0, isSuccess);
	}

	/// <summary>
	/// On success, sends one clear request per scenario in order and sums rewards only from
	/// non-null responses; scenarios whose request fails are logged and not marked clear. E.g. two
	/// scenarios rewarding 10 and 15 rank points give xp 25, which is added to leaguePoint before
	/// the league is recomputed from the total.
	/// </summary>
	private IEnumerator RequestClearScenario(bool isSuccess, List<ScenarioInfo> list, BattleResult battleResult)
	{
		int xp = 0;
		int gold = 0;
		int gem = 0;
		if (isSuccess)
		{
			for (int i = 0; i < list.Count; i++)
			{
				// The using block disposes each request before the next one is built.
				using (HttpRequest req = ScenarioApi.ScenarioClear(Convert.ToInt32(list[i].id)))
				{
					yield return StartCoroutine(req);
					ScenarioApi.ScenarioClearResult result = ApiRequestHandler.Process<ScenarioApi.ScenarioClearResult>(req);
					if (result != null)
					{
						xp += result.taskReward.rankPoint;
						gold += result.taskReward.gold;
						gem += result.taskReward.gem;
						list[i].SetClear();
					}
					else
					{
						AcLogger.LogError("[Ingame_Result]  ScenarioClearResult is null");
					}
				}
			}
			AcSingleton<AcPlayerInfo>.Instance.p_user.leaguePoint += xp;
			AcSingleton<AcPlayerInfo>.Instance.p_user.league = (League)GameDB.league.GetLeagueByPoint(AcSingleton<AcPlayerInfo>.Instance.p_user.leaguePoint);
		}
		// A passed result gets its gain fields overwritten. Without one, a fresh result is built
		// from the character's current enhance experience and its grade's max experience, so the
		// widgets still have a baseline.
		if (battleResult != null)
		{
			battleResult.gainedRankPoint = xp;
			battleResult.gainedGold = gold;
			battleResult.gainedGem = gem;
			widgetUserInfo.Init(true, battleResult);
			widgetLeft.Init(true, true, battleResult);
			widgetRight.Init(true, true, battleResult);
		}
		else
		{
			BattleResult battleResult2 = new BattleResult();
			battleResult2.gainedRankPoint = xp;
			battleResult2.gainedGold = gold;
			battleResult2.gainedGem = gem;
			battleResult2.beforeExp = Ingame.inst.player.fieldCharacter.enhanceExp;
			battleResult2.maxExp = GameDB.character.GetCharacterGradeData(Ingame.inst.player.fieldCharacter.characterGrade).p_maxExp;
			widgetUserInfo.Init(true, battleResult2);
			widgetLeft.Init(true, true, battleResult2);
			widgetRight.Init(true, true, battleResult2);
		}
		// League tracking runs from the point total even when the scenario failed and no points
		// were added.
		int num = GameDB.league.GetLeagueByPoint(AcSingleton<AcPlayerInfo>.Instance.p_user.leaguePoint);
		TrackingEventLeague(num);
		yield break;
	}

	/// <summary>
	/// Maps the league number to one event in brackets of five: 6–10, 11–15, 16–20, 21–25, then 26
	/// and above; below 6 nothing is tracked. E.g. 13 tracks LeagueUpHorse.
	/// </summary>
	private void TrackingEventLeague(int league)
	{
		AcLogger.DebugHighlight("[Ingame_Result.TrackingEventLeague] league = {0}", new object[]
		{
			((League)league).ToString()
		});
		if (league >= 6 && league < 11)
		{
			AcSingleton<AcPluginLogManager>.Instance.TrackEvent(AcPluginLogManager.AcE_EVENT_LOG_TYPE.LeagueUpRabbit);
			return;
		}
		if (league >= 11 && league < 16)
		{
			AcSingleton<AcPluginLogManager>.Instance.TrackEvent(AcPluginLogManager.AcE_EVENT_LOG_TYPE.LeagueUpHorse);
			return;
		}
		if (league >= 16 && league < 21)
		{
			AcSingleton<AcPluginLogManager>.Instance.TrackEvent(AcPluginLogManager.AcE_EVENT_LOG_TYPE.LeagueUpBuffalo);
			return;
		}
		if (league >= 21 && league < 26)
		{
			AcSingleton<AcPluginLogManager>.Instance.TrackEvent(AcPluginLogManager.AcE_EVENT_LOG_TYPE.LeagueUpElephant);
			return;
		}
		if (league >= 26)
		{
			AcSingleton<AcPluginLogManager>.Instance.TrackEvent(AcPluginLogManager.AcE_EVENT_LOG_TYPE.LeagueUpFox);
		}
	}

	/// <summary>
	/// Hides detail, chat and end buttons. The SNS button is hidden only for modes outside the
	/// listed five; in those modes it keeps whatever state it had.
	/// </summary>
	private void InitButtons()
	{
		objDetailBtn.SetActive(false);
		objChatBtn.SetActive(false);
		switch (Ingame.inst.game.PlayMode)
		{
		case PlayMode.HIDDEN:
		case PlayMode.NORMAL:
		case PlayMode.RANK:
		case PlayMode.TEAM:
		case PlayMode.TEAM_PRIVATE:
			break;
		default:
			objSnsBtn.SetActive(false);
			break;
		}
		transEndBtn.gameObject.SetActive(false);
	}

	/// <summary>
	/// Fills the SNS_BODY template with nickname, mode name, reason and rank text; the result is
	/// read back through GetSnsMsg.
	/// </summary>
	private void SetSnsMsg(PlayMode mode, BattleResult battleResult, BattleStatusResult battleStatusResult)
	{
		GameDB.character.FindClassDataBySkinType(Ingame.inst.player.SkinType);
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(LocalizationDB.StringFormat("SNS_BODY", new object[]
		{
			Ingame.inst.player.GetMyNickname(),
			GetGameModeToString(Ingame.inst.game.PlayMode),
			GetBattleResultToReason(battleResult, battleStatusResult),
			GetRankToString(mode, battleResult.showRank)
		}));
		snsMsg = stringBuilder.ToString();
	}

	public string GetSnsMsg()
	{
		return snsMsg;
	}

	/// <summary>
	/// Any mode not listed, such as AI or TOURNURMENT, gives an empty mode name.
	/// </summary>
	private string GetGameModeToString(PlayMode playMode)
	{
		switch (playMode)
		{
		case PlayMode.TEAM_PRIVATE:
			return LocalizationDB.Dynamic("SNS_GameMode_01");
		case PlayMode.HIDDEN:
			return LocalizationDB.Dynamic("SNS_GameMode_02");
		case PlayMode.TEAM:
			return LocalizationDB.Dynamic("SNS_GameMode_03");
		case PlayMode.NORMAL:
			return LocalizationDB.Dynamic("SNS_GameMode_04");
		case PlayMode.RANK:
			return LocalizationDB.Dynamic("SNS_GameMode_06");
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Reasons are checked in priority order: hacking win, then the player trapped a rank-2
	/// character, then kill-count brackets. Those brackets are 0–1 Reason_06, 2–5 Reason_04, 6–9
	/// Reason_03 and 10 or more Reason_05; e.g. 7 kills give Reason_03.
	/// </summary>
	private string GetBattleResultToReason(BattleResult battleResult, BattleStatusResult battleStatusResult)
	{
		if (battleResult.hackingWin)
		{
			return LocalizationDB.Dynamic("SNS_Reason_01");
		}
		List<FieldCharacterStatus> list = null;
		// The rank-2 search runs only when the status reply lists more than one character.
		if (battleStatusResult != null && battleStatusResult.fieldCharacterStatus != null && battleStatusResult.fieldCharacterStatus.Count > 1)
		{
			list = battleStatusResult.fieldCharacterStatus.FindAll((FieldCharacterStatus x) => x.rank == 2);
		}
		// The trap killer is matched to the local player by nickname.
		if (list != null && list.Exists((FieldCharacterStatus x) => x.deadReasonResult != null && x.deadReasonResult.type == DeadReasonResult.Type.Trap && x.deadReasonResult.killerNickName == Ingame.inst.player.GetMyNickname()))
		{
			return LocalizationDB.Dynamic("SNS_Reason_02");
		}
		if (battleResult.playerKillCount < 2)
		{
			return LocalizationDB.Dynamic("SNS_Reason_06");
		}
		if (1 < battleResult.playerKillCount && battleResult.playerKillCount < 6)
		{
			return LocalizationDB.Dynamic("SNS_Reason_04");
		}
		if (5 < battleResult.playerKillCount && battleResult.playerKillCount < 10)
		{
			return LocalizationDB.Dynamic("SNS_Reason_03");
		}
		if (9 < battleResult.playerKillCount)
		{
			return LocalizationDB.Dynamic("SNS_Reason_05");
		}
		return string.Empty;
	}

	/// <summary>
	/// Team modes take their text from the team context's result. Other modes use a dedicated key
	/// for rank 1 and a formatted rank number otherwise, e.g. rank 4 fills the template with 4.
	/// </summary>
	private string GetRankToString(PlayMode mode, int rank)
	{
		if (mode == PlayMode.TEAM || mode == PlayMode.TEAM_PRIVATE)
		{
			TeamGameContext teamGameContext = Ingame.inst.game.Casting<TeamGameContext>();
			if (teamGameContext == null)
			{
				return LocalizationDB.Dynamic("알 수 없는 오류");
			}
			if (teamGameContext.Result == TeamGameContext.TeamResult.DRAW)
			{
				return LocalizationDB.Dynamic("무승부");
			}
			if (teamGameContext.Result == TeamGameContext.TeamResult.WIN)
			{
				return LocalizationDB.Dynamic("SNS_Result_11");
			}
			if (teamGameContext.Result == TeamGameContext.TeamResult.LOSE)
			{
				return LocalizationDB.Dynamic("SNS_Result_12");
			}
			return string.Empty;
		}
		else
		{
			if (rank == 1)
			{
				return LocalizationDB.Dynamic("SNS_Result_01");
			}
			return LocalizationDB.StringFormat("{0}위", new object[]
			{
				rank
			});
		}
	}

	/// <summary>
	/// NONE and NORMAL show detail, chat and end, and show SNS for the listed modes, TOURNURMENT
	/// included. NO_ACTION and SCENARIO leave only the end button visible.
	/// </summary>
	public void SetEnableButtons()
	{
		switch (ResultStatus)
		{
		case Result_Status.NONE:
		case Result_Status.NORMAL:
			objDetailBtn.SetActive(true);
			objChatBtn.SetActive(true);
			switch (Ingame.inst.game.PlayMode)
			{
			case PlayMode.HIDDEN:
			case PlayMode.NORMAL:
			case PlayMode.RANK:
			case PlayMode.TEAM:
			case PlayMode.TEAM_PRIVATE:
			case PlayMode.TOURNURMENT:
				objSnsBtn.SetActive(true);
				break;
			default:
				objSnsBtn.SetActive(false);
				break;
			}
			transEndBtn.gameObject.SetActive(true);
			break;
		case Result_Status.NO_ACTION:
		case Result_Status.SCENARIO:
			objDetailBtn.SetActive(false);
			objChatBtn.SetActive(false);
			objSnsBtn.SetActive(false);
			transEndBtn.gameObject.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// The victory motion plays only if SetResult set isWin before Show called this.
	/// </summary>
	private void SetCharacterSkin()
	{
		int skinType = Ingame.inst.player.SkinType;
		MainTexture.SetSkin(skinType, Ingame.inst.player.fieldCharacter.activeLive2D, false, true);
		MainTexture.gameObject.SetActive(true);
		if (isWin)
		{
			MainTexture.PlayMotion("victory", 0.03f);
		}
	}

	/// <summary>
	/// The flag makes repeated clicks or back-key confirmations start only one exit; this class
	/// never resets it.
	/// </summary>
	public void OnClickLeft()
	{
		if (isClickedGoToLobby)
		{
			return;
		}
		isClickedGoToLobby = true;
		Scenario.ScenarioLoader.Instance.Clear();
		MonoBehaviourInstance<IngameUIManager>.inst.OpenLoading();
		// Records the mode being left before the scene changes.
		AcSingleton<AcNetworkManager>.Instance.previousPlayMode = Ingame.inst.game.PlayMode;
		StartCoroutine(GoToLobby());
	}

	/// <summary>
	/// After half a second, a tutorial goes to the lobby, or to the start scene through a popup if
	/// the server closed. Otherwise the socket leaves the room if present, else the start scene
	/// loads. Ingame is destroyed right away in all cases, without waiting for the popup.
	/// </summary>
	private IEnumerator GoToLobby()
	{
		yield return new WaitForSeconds(0.5f);
		if (AcSingleton<AcTutorialManager>.Instance.isTutorial)
		{
			if (isServerClose)
			{
				MonoBehaviourInstance<IngameUIManager>.inst.CloseLoading();
				PopUpControl.inst.Error(LocalizationDB.Dynamic("알림"), LocalizationDB.Dynamic("서버가 닫혀 메인화면으로 돌아갑니다."), delegate()
				{
					AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
				});
			}
			else
			{
				AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.LobbyScene);
			}
		}
		else if (Ingame_Socket.Instance != null)
		{
			Ingame_Socket.Instance.LeftRoom(false);
		}
		else
		{
			AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
		}
		if (Ingame.inst != null)
		{
			Ingame.inst.Destroy();
		}
		yield break;
	}

	/// <summary>
	/// Chat does not open while the tier state is RANKUP.
	/// </summary>
	public void OnClickChatBtn()
	{
		if (Result_TierState.RANKUP == ResultTierState)
		{
			return;
		}
		AcSingleton<IngamePanelManager>.Instance.openPopupPanel(Ingame_Panel<ChattingManager>.inst);
	}

	/// <summary>
	/// Hides this panel and any open player list before showing the share widget.
	/// </summary>
	public void OnClickSnsBtn()
	{
		close();
		if (Ingame_Panel<Ingame_Result_Players>.inst != null && Ingame_Panel<Ingame_Result_Players>.inst.IsOpened())
		{
			Ingame_Panel<Ingame_Result_Players>.inst.close();
		}
		_share.Show(null);
	}

	/// <summary>
	/// Scenario runs show CLEAR or FAIL. Team modes follow the team context, and a result matching
	/// none of its cases leaves the title unchanged. Other modes show a win for rank 1 and a
	/// rank-styled title otherwise; e.g. rank 3 uses the third-place palette.
	/// </summary>
	private void SetTitle(PlayMode mode, int rank, bool isSuccess = false)
	{
		if (mode != PlayMode.SCENARIO)
		{
			if (mode == PlayMode.TEAM || mode == PlayMode.TEAM_PRIVATE)
			{
				TeamGameContext teamGameContext = Ingame.inst.game.Casting<TeamGameContext>();
				if (teamGameContext == null)
				{
					SetTitleLose(false, 0, LocalizationDB.Dynamic("알 수 없는 오류"));
					return;
				}
				if (teamGameContext.Result == TeamGameContext.TeamResult.DRAW)
				{
					SetTitleLose(false, 0, LocalizationDB.Dynamic("무승부"));
					return;
				}
				if (teamGameContext.Result == TeamGameContext.TeamResult.WIN)
				{
					SetTitleWin(LocalizationDB.Dynamic("승리"));
					return;
				}
				if (teamGameContext.Result == TeamGameContext.TeamResult.LOSE)
				{
					SetTitleLose(false, 0, LocalizationDB.Dynamic("패배"));
				}
				return;
			}
		}
		else
		{
			if (isSuccess)
			{
				SetTitleWin("CLEAR");
				return;
			}
			SetTitleLose(false, 0, "FAIL");
			return;
		}
		if (rank == 1)
		{
			SetTitleWin(LocalizationDB.Dynamic("승리"));
			return;
		}
		SetTitleLose(true, rank, LocalizationDB.StringFormat("{0}위", new object[]
		{
			rank
		}));
	}

	/// <summary>
	/// Applies the success palette with an Outline8 effect and shows the win line and backlight.
	/// </summary>
	private void SetTitleWin(string desc)
	{
		win_line.SetActive(true);
		lbTitle.text = desc;
		lbTitle.color = success_color;
		lbTitle.applyGradient = true;
		lbTitle.gradientBottom = success_gradient;
		lbTitle.effectStyle = UILabel.Effect.Outline8;
		lbTitle.effectColor = success_line;
		backlight_line.color = success_backlight;
		backlight_line.gameObject.SetActive(true);
	}

	/// <summary>
	/// Ranks 2 and 3 get their own palette and backlight. Other ranks get the default color without
	/// gradient. When isRank is false, only the text changes and the win line hides, so the label
	/// keeps its earlier colors, effect and backlight state.
	/// </summary>
	private void SetTitleLose(bool isRank, int rank, string desc)
	{
		win_line.SetActive(false);
		lbTitle.text = desc;
		if (isRank)
		{
			switch (rank)
			{
			case 2:
				lbTitle.color = second_color;
				lbTitle.applyGradient = true;
				lbTitle.gradientBottom = second_gradient;
				lbTitle.effectColor = Color.black;
				backlight_line.color = second_backlight;
				backlight_line.gameObject.SetActive(true);
				return;
			case 3:
				lbTitle.color = third_color;
				lbTitle.applyGradient = true;
				lbTitle.gradientBottom = third_gradient;
				lbTitle.effectColor = Color.black;
				backlight_line.color = third_backlight;
				backlight_line.gameObject.SetActive(true);
				return;
			}
			lbTitle.color = default_color;
			lbTitle.applyGradient = false;
			lbTitle.effectColor = Color.black;
		}
	}

	private void CheckAchievement(BattleResult result)
	{
	}

	public void SuccessHacking()
	{
	}

	private bool GetAchievement(string _AchievementId)
	{
		return false;
	}

	private Transform ThisTransform;

	private UILabel lbTitle;

	private SkinRenderer MainTexture;

	private GameObject objChatBtn;

	private GameObject objDetailBtn;

	private GameObject objSnsBtn;

	private Transform transEndBtn;

	private bool isServerClose;

	private Result_Status resultStatus;

	private bool isRankUp;

	private bool isRankDown;

	private bool isPromotionStart;

	private bool isPromotionFail;

	private int promotionPoint;

	private Result_TierState tierState;

	/// <summary>
	/// Set once by OnClickLeft to block a second exit.
	/// </summary>
	private bool isClickedGoToLobby;

	private GameObject win_line;

	private UISprite backlight_line;

	/// <summary>
	/// True once SetResult sees showRank 1.
	/// </summary>
	private bool isWin;

	public IngameRewardRight widgetRight;

	public IngmeRewardLeft widgetLeft;

	public IngameUserInfo widgetUserInfo;

	private AcUIB_Share _share;

	/// <summary>
	/// Built asynchronously by SetSnsMsg; empty until the battle status reply arrives.
	/// </summary>
	private string snsMsg = string.Empty;

	/// <summary>
	/// Pending end-of-animation callback. It is cleared after its single use, whether that comes
	/// from the coroutine or from a skip.
	/// </summary>
	private Action onfinishedRewardEffect;

	/// <summary>
	/// Diary ids from the last result; a non-empty list triggers the diary popup in Show.
	/// </summary>
	private List<int> clearedDiaries = new List<int>();

	/// <summary>
	/// Last result given to SetResult, read later by the Show callback and the share widget.
	/// </summary>
	private BattleResult battleResult;

	/// <summary>
	/// Title palette colors as RGBA bytes, all with full alpha.
	/// </summary>
	private readonly Color success_color = new Color32(232, 223, 164, byte.MaxValue);

	private readonly Color success_gradient = new Color32(221, 118, 0, byte.MaxValue);

	private readonly Color success_backlight = new Color32(byte.MaxValue, 168, 71, byte.MaxValue);

	private readonly Color success_line = new Color32(228, 145, 2, byte.MaxValue);

	private readonly Color second_color = new Color32(225, 239, 251, byte.MaxValue);

	private readonly Color second_gradient = new Color32(50, 74, 93, byte.MaxValue);

	private readonly Color second_backlight = new Color32(131, 143, 167, byte.MaxValue);

	private readonly Color third_color = new Color32(228, 185, 143, byte.MaxValue);

	private readonly Color third_gradient = new Color32(116, 55, 42, byte.MaxValue);

	private readonly Color third_backlight = new Color32(187, 121, 95, byte.MaxValue);

	private readonly Color default_color = new Color32(187, 179, 165, byte.MaxValue);

	/// <summary>
	/// Set by callers through ResultTierState. RANKUP and ENTERASSIGN share the rank-up effect, and
	/// NORMAL falls to the default branch that only enables the buttons.
	/// </summary>
	public enum Result_TierState
	{
		NORMAL,
		RANKUP,
		RANKDOWN,
		PROMOTIONSTART,
		PROMOTIONFAIL,
		ENTERASSIGN
	}
}
