/*
 * Loads the lobby. On wake it builds the scene UI, fades in and switches to the lobby screen; on
 * start it clears request and latency state and fires nine requests through ArchAsync.Parallel.
 * Each request copies its response into the player, product, quest, pass or league singletons and
 * reports through its cb callback, and the OnSuccess handler then refreshes lobby widgets. As the
 * Helpshift campaigns delegate it redraws the navigation bar red dot, and on quit it may hand off
 * to the community cafe.
 */
using System;
using System.Collections.Generic;
using BlackSurvival.Model;
using Helpshift;
using UnityEngine;

public class AcLobbySceneObject : MonoBehaviour, IHelpshiftCampaignsDelegate
{
	/// <summary>
	/// Runs before Start, so the lobby UI exists before any response handler writes into it; FadeIn
	/// is given zero durations and no callback.
	/// </summary>
	private void Awake()
	{
		AcSingleton<AcUIManager>.Instance.CreateSceneUI();
		AcSingleton<AcUIManager>.Instance.p_fadeInOut.FadeIn(0f, 0f, null);
		AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.Show(true);
		AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Lobby, AcE_UI_PART.None);
	}

	private void Start()
	{
		this.LobbyDataRequest();
	}

	public void OnApplicationQuit()
	{
		// Quitting calls GoToCafe only when the game manager's open-community request flag is set.
		if (AcSingleton<AcGameManager>.Instance.requestOpencommunity)
		{
			AcSingleton<AcGameManager>.Instance.GoToCafe();
		}
	}

	private void OnApplicationFocus(bool focus)
	{
		// Losing focus changes nothing; regaining it reapplies Confined so the cursor is kept
		// inside the game window again.
		if (focus == true)
		{
			Cursor.lockState = CursorLockMode.Confined;
		}
	}

	/// <summary>
	/// The Helpshift session callbacks are required by the interface but do nothing here.
	/// </summary>
	public void sessionBegan()
	{
	}

	public void sessionEnded()
	{
	}

	public void didReceiveUnreadMessagesCount(int count)
	{
		// The received count is only logged; the stored notification count is set to zero and the
		// red dot is refreshed.
		AcLogger.DebugHighlight("[Lobby_Initializer.didReceiveUnreadMessagesCount] count = {0}", new object[]
		{
			count
		});
		AcSingleton<AcPlayerInfo>.Instance.p_HelpshiftNotiCount = 0;
		AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.RefreshRedDot();
	}

	private void LobbyDataRequest()
	{
		// Ping, latency and pending-request state and the speed-mode flag are cleared before any
		// request is sent, so these requests start from cleared state.
		SingletonMonoBehaviour<ArchPingChecker>.Instance.Clear();
		ArchLatencyLogger.Clear();
		SingletonMonoBehaviour<RequestDelegate>.Instance.Clear();
		GameDB.isSpeedMode = false;
		// Each of the nine tasks gets a cb and calls it once from its response handler. Only the
		// lobby task ever reports false, on a request error; every other task reports true, even
		// where its callback carries an error.
		ArchAsync.Parallel(new Action<Action<bool>>[]
		{
			delegate(Action<bool> cb)
			{
				AcLogger.Log("<================================================================LobbyData Request - LobbyApi.LobbyInitResult");
				// Each task calls SetTimeOut on the fade controller right before sending its
				// request.
				AcSingleton<AcUIManager>.Instance.p_fadeInOut.SetTimeOut();
				RequestDelegate.request(LobbyApi.lobby(), delegate(RequestDelegateError err, LobbyApi.LobbyInitResult res)
				{
					// On error the lobby result is not applied: the message is logged and
					// cb(false) is returned without touching player state.
					if (err != null)
					{
						AcLogger.LogError(err.message);
						cb(false);
						return;
					}
					// Tutorial, gesture-lock and game-win flags are reset first, before the
					// result's fields are copied into the player info.
					AcSingleton<AcTutorialManager>.Instance.isTutorial = false;
					TouchGesture.gestureLock = false;
					AcSingleton<AcNetworkManager>.Instance.isGameWin = false;
					AcSingleton<AcPlayerInfo>.Instance.p_dormantAccount = res.dormantAccount;
					AcSingleton<AcPlayerInfo>.Instance.p_dormantAccountDays = res.dormantAccountDays;
					AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter = res.activeCharacter;
					AcSingleton<AcPlayerInfo>.Instance.p_isExsitBanCharacter = res.existBanCharacter;
					AcSingleton<AcPlayerInfo>.Instance.p_isExsitBanMode = res.existBanMode;
					AcSingleton<AcPlayerInfo>.Instance.p_isAdmin = res.isAdmin;
					AcSingleton<AcPlayerInfo>.Instance.p_isDefaultPerk = res.isDefaultPerk;
					AcSingleton<AcPlayerInfo>.Instance.p_carnivorousTenPlay = res.carnivorousTenPlay;
					AcSingleton<AcPlayerInfo>.Instance.p_attendanceEventRecords = res.attendanceEventRecords;
					AcSingleton<AcPlayerInfo>.Instance.p_upgradeLeagueInfo = res.upgradeLeagueInfo;
					AcSingleton<AcPlayerInfo>.Instance.p_presetGroups = res.navPresetGroups;
					AcSingleton<AcPlayerInfo>.Instance.p_buffs = res.bonusRewardEvents;
					// The inventory is replaced here, ahead of the PlayBgm call below that reads
					// LobbyBGM from the same inventory manager.
					AcSingleton<AcPlayerInfo>.Instance.p_invenManager.Replace(res.invenGoodsList);
					AcSingleton<AcPlayerInfo>.Instance.p_invenManager.UpdateLabList(res.labList);
					AcSingleton<AcPlayerInfo>.Instance.p_user.leaguePoint = res.rankPoint;
					AcSingleton<AcPlayerInfo>.Instance.p_user.activatedPotentialSkillId = res.activatedPotentialSkillId;
					AcSingleton<AcPlayerInfo>.Instance.SetNewPostArrived(res.newPostArrived);
					// A missing votePhase counts as not votable and opens no award view;
					// Award_Master.Open runs only when the phase exists and reports its end phase.
					AcSingleton<AcPlayerInfo>.Instance.UpdateVoteIcon(res.votePhase != null && res.votePhase.IsPossibleVote());
					if (res.votePhase != null && res.votePhase.IsEndPhase())
						Award_Master.Open(res.votePhase);
					AcSingleton<AcSocialManager>.Instance.UpdateUI();
					AcSingleton<AcLobbyQuestManager>.Instance.UpdateQuest(res.dailyQuestClear, res.weeklyQuestClear, res.tutorialQuestClear, res.dailyEventQuestClear, res.aPassQuestClear, res.isExistExpiredReward);
					AcSingleton<AcPlayerInfo>.Instance.p_furnitureManager.InitThemeFurniture();
					AcSingleton<AcProductManager>.Instance.SetOwnSkinList(res.ownSkins);
					AcSingleton<AcProductManager>.Instance.UpdateTodayPurchaseHistory(res.todaysPurchaseHistory);
					AcSingleton<AcProductManager>.Instance.SetUserPromotionList(res.userPromotions);
					// The quest list is reset before Refresh applies progressList, so the reset
					// cannot wipe the progress just applied.
					AcSingleton<AcLobbyQuestManager>.Instance.ResetQuestList();
					AcSingleton<AcLobbyQuestManager>.Instance.Refresh(res.progressList);
					AcSingleton<AcBroadcastManager>.Instance.LoadMyBroadcastRoom(null);
					AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyBackground.InitBackground();
					AcSingleton<AcUIManager>.Instance.p_lobbyUI.p_lobbyCharacter.RequestActiveCharacter();
					AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.SetPlayerProfile();
					AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.GoodsListRefresh(null);
					AcSingleton<AcSoundManager>.Instance.PlayBgm(AcSingleton<AcPlayerInfo>.Instance.p_invenManager.LobbyBGM);
					AcSingleton<AcAglaiaPassManager>.Instance.p_activeAglaiaPass = res.activeAglaiaPass;
					cb(true);
				});
			},
			delegate(Action<bool> cb)
			{
				AcLogger.Log("<================================================================LobbyData Request - UserModifyModel");
				AcSingleton<AcUIManager>.Instance.p_fadeInOut.SetTimeOut();
				UserApi.RequestModify(delegate(UserApi.ModifyResult res)
				{
					AcSingleton<AcPlayerInfo>.Instance.UpdateUserData(res.user);
					cb(true);
				});
			},
			delegate(Action<bool> cb)
			{
				AcLogger.Log("<================================================================LobbyData Request - CharactersResult");
				AcSingleton<AcUIManager>.Instance.p_fadeInOut.SetTimeOut();
				CharacterApi.RequestAllCharacterList(delegate(CharacterApi.CharactersResult res)
				{
					// Steps in this task run in sequence: the full product update is requested
					// only after the character list arrives, and cb fires after both.
					AcSingleton<AcProductManager>.Instance.UpdateAllProduct(delegate(ProductApi.ProductAllResult result)
					{
						cb(true);
					});
				});
			},
			delegate(Action<bool> cb)
			{
				AcLogger.Log("<================================================================LobbyData Request - SkinsResult");
				AcSingleton<AcUIManager>.Instance.p_fadeInOut.SetTimeOut();
				CharacterApi.RequestAllCharacterSkinList(delegate(CharacterApi.SkinsResult res)
				{
					cb(true);
				});
			},
			delegate(Action<bool> cb)
			{
				AcLogger.Log("<================================================================LobbyData Request - InvenResult");
				AcSingleton<AcUIManager>.Instance.p_fadeInOut.SetTimeOut();
				InvenApi.RequestInven(delegate(InvenApi.InvenResult res)
				{
					cb(true);
				});
			},
			delegate(Action<bool> cb)
			{
				AcLogger.Log("<================================================================LobbyData Request - PotentialSkillListResult");
				AcSingleton<AcUIManager>.Instance.p_fadeInOut.SetTimeOut();
				UserApi.RequestPotentialList(delegate(UserApi.PotentialSkillListResult res)
				{
					// After the potential list arrives, the selected perk preset becomes the first
					// preset with activated set, or the default value when none is.
					AcSingleton<AcPlayerInfo>.Instance.p_selectPerkPreset = AcSingleton<AcPlayerInfo>.Instance.p_perkPresetList.Find((PerkApi.PerkPreset x) => x.activated == true);
					cb(true);
				});
			},
			delegate(Action<bool> cb)
			{
				AcLogger.Log("<================================================================LobbyData Request - ProgressListResult");
				AcSingleton<AcUIManager>.Instance.p_fadeInOut.SetTimeOut();
				AcSingleton<AcAglaiaPassManager>.Instance.RequestAglaiaPassProgress(delegate(List<AglaiaPassProgress> progress, RequestDelegateError err)
				{
					// The err argument is ignored, so a failed pass request still reports true;
					// the notice task below does the same.
					cb(true);
				}, true);
			},
			delegate(Action<bool> cb)
			{
				AcLogger.Log("<================================================================LobbyData Request - NoticeResult");
				AcSingleton<AcUIManager>.Instance.p_fadeInOut.SetTimeOut();
				AcSingleton<AcAglaiaPassManager>.Instance.RequestAglaiaPassNotice(delegate(List<Notice> progress, RequestDelegateError err)
				{
					cb(true);
				}, true);
			},
			delegate(Action<bool> cb)
			{
				AcLogger.Log("<================================================================LobbyData Request - GetCurrentLeagueResult");
				AcSingleton<AcUIManager>.Instance.p_fadeInOut.SetTimeOut();
				MiniLeagueApi.RequestCurrentLeague(delegate(MiniLeagueApi.GetCurrentLeagueResult res)
				{
					AcSingleton<AcPlayerInfo>.Instance.p_miniLeague = res.miniLeague;
					cb(true);
				});
			}
		}).OnSuccess(delegate
		{
			// The OnSuccess handler updates the mock-test button, tournament, event banner, open
			// events and red dots of the lobby UI, in that order.
			AcLogger.Log("<================================================================LobbyData Request - Complete");
			AcSingleton<AcUIManager>.Instance.p_lobbyUI.UpdateMockTestBtn();
			AcSingleton<AcUIManager>.Instance.p_lobbyUI.UpdateTournament();
			AcSingleton<AcUIManager>.Instance.p_lobbyUI.UpdateEventBanner();
			AcSingleton<AcUIManager>.Instance.p_lobbyUI.LobbyOpenEvent();
			AcSingleton<AcUIManager>.Instance.p_lobbyUI.UpdateRedDot();
		}).Excute(null);
	}

	private void RestorePurchaseHistory()
	{
		// Each step is guarded: a stored restore record must exist, load as non-null and yield a
		// non-null receipt before the IAP reward is requested.
		if (AcSingleton<AcUserConfig>.Instance.IsExsitRestorePayments())
		{
			AcRestorePayments restorePayments = AcSingleton<AcUserConfig>.Instance.GetRestorePayments();
			if (restorePayments != null)
			{
				InAppReceipt receipt = restorePayments.GetReceipt();
				if (receipt != null)
				{
					AcSingleton<AcPurchaseManager>.Instance.RequestIAPReward(receipt, true);
				}
			}
		}
	}
}
