/*
 * Runs the lobby screen. _Awake finds each button by child name, binds its click handler, sets its
 * localized label, and caches red-dot markers, child panels and the left-button table. Each scene
 * change calls UpdateData, which refreshes the entered character, the matching buttons, league
 * locks, the tournament countdown, team chat, event banners and red dots, mostly by reading
 * singleton managers. LobbyOpenEvent runs the entry sequence unless matching is waiting. Click
 * handlers switch scenes through the UI manager or open popups, and some first check for a dead
 * character or a restricted league.
 */
using BlackSurvival;
using BlackSurvival.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AcUIL_Lobby : AcUIScene
{
	private AcUIL_LobbyCharacter _lobbyCharacter;

	private AcUIL_Lobby_TournamentInfo _tournamentInfo;

	private AcUIL_LobbyApassButton _apassBtn;

	private GameObject _gameReadyBtnObj;

	private GameObject _gameWaitingBtnObj;

	private GameObject _googleBtnObj;

	private GameObject _goBtnAdmin;

	private GameObject _goBtnBan;

	private AcUIButton _tournamentBtn;

	private GameObject _tournamentLockObj;

	private GameObject _tournamentWaitingTimeObj;

	private GameObject _teamChatBtnObj;

	private AcUIL_LobbyTeamChat _teamChat;

	private UILabel _tournamentWaitingTimeLabel;

	private UITable _tbLeftButton;

	private AcUIL_Lobby_EventBanner _eventBanner;

	private GameObject _technologyBtnRedDotObj;

	private GameObject _shopBtnRedDotObj;

	private GameObject _questBtnRedDotObj;

	private GameObject _mockTestBtnRedDotObj;

	public AcUIL_LobbyCharacter p_lobbyCharacter
	{
		get
		{
			return this._lobbyCharacter;
		}
	}

	public AcUIL_Lobby_TournamentInfo p_tournamentInfo
	{
		get
		{
			return this._tournamentInfo;
		}
	}

	public AcUIL_LobbyTeamChat p_teamChat
	{
		get
		{
			return this._teamChat;
		}
	}

	public override void _Awake()
	{
		// Each button object that EventClick returns is reused to find its own Label and
		// Sprite_RedDot children, so renaming a child breaks both the label and the red dot.
		GameObject label = null;
		label = AcUIButton.EventClick(base.gameObject, "BTN_Character", new Callback(this.OnClick_Btn_Character), AcE_SOUND_FX_TYPE.UI_BTN);
		AcSingleton<AcUIManager>.Instance.SetUILabel(label, "Label", "캐릭터", true);
		label = AcUIButton.EventClick(base.gameObject, "BTN_Experiment", new Callback(this.OnClick_Btn_Experiment), AcE_SOUND_FX_TYPE.UI_BTN);
		AcSingleton<AcUIManager>.Instance.SetUILabel(label, "Label", "도감", true);
		label = AcUIButton.EventClick(base.gameObject, "BTN_Technology", new Callback(this.OnClick_Btn_Technology), AcE_SOUND_FX_TYPE.UI_BTN);
		this._technologyBtnRedDotObj = AcGameObject.FindChild(label, "Sprite_RedDot");
		AcSingleton<AcUIManager>.Instance.SetUILabel(label, "Label", "기술실", true);
		label = AcUIButton.EventClick(base.gameObject, "BTN_Shop", new Callback(this.OnClick_Btn_Shop), AcE_SOUND_FX_TYPE.UI_BTN);
		this._shopBtnRedDotObj = AcGameObject.FindChild(label, "Sprite_RedDot");
		AcSingleton<AcUIManager>.Instance.SetUILabel(label, "Label", "상점", true);
		label = AcUIButton.EventClick(base.gameObject, "BTN_Quest", new Callback(this.OnClick_Btn_Quest), AcE_SOUND_FX_TYPE.UI_BTN);
		this._questBtnRedDotObj = AcGameObject.FindChild(label, "Sprite_RedDot");
		AcSingleton<AcUIManager>.Instance.SetUILabel(label, "Label", "SB_AP_25", true);
		label = AcUIButton.EventClick(base.gameObject, "BTN_MockTest", new Callback(this.OnClick_Btn_MockTest), AcE_SOUND_FX_TYPE.UI_BTN);
		this._mockTestBtnRedDotObj = AcGameObject.FindChild(label, "Sprite_RedDot");
		label = AcUIButton.EventClick(base.gameObject, "BTN_Dictionary", new Callback(this.OnClick_Btn_Dictionary), AcE_SOUND_FX_TYPE.UI_BTN);
		AcSingleton<AcUIManager>.Instance.SetUILabel(label, "Label", "GNB_DICTIONARY", true);
		label = AcUIButton.EventClick(base.gameObject, "BTN_Collection", new Callback(this.OnClick_Btn_Collection), AcE_SOUND_FX_TYPE.UI_BTN);
		AcSingleton<AcUIManager>.Instance.SetUILabel(label, "Label", "가방", true);
		this._gameReadyBtnObj = AcUIButton.EventClick(base.gameObject, "Btn_GameReady", new Callback(this.OnClick_Btn_GameReady), AcE_SOUND_FX_TYPE.UI_BTN);
		AcSingleton<AcUIManager>.Instance.SetUILabel(this._gameReadyBtnObj, "Label", "LOBBY_START_BTN_01", true);
		this._gameWaitingBtnObj = AcUIButton.EventClick(base.gameObject, "Btn_GameWaiting", new Callback(this.OnClick_Btn_GameWaiting), AcE_SOUND_FX_TYPE.UI_BTN);
		AcSingleton<AcUIManager>.Instance.SetUILabel(this._gameWaitingBtnObj, "Label", "LOBBY_START_BTN_02", true);
		this._googleBtnObj = AcUIButton.EventClick(base.gameObject, "Btn_Google", new Callback(this.OnClick_Btn_Google), AcE_SOUND_FX_TYPE.UI_BTN);
		AcUIButton.EventClick(base.gameObject, "Btn_Laboratory", new Callback(this.OnClick_Btn_Laboratory), AcE_SOUND_FX_TYPE.UI_BTN);
		this._goBtnAdmin = AcUIButton.EventClick(base.gameObject, "Btn_Admin", new Callback(this.OnClick_Btn_Admin), AcE_SOUND_FX_TYPE.UI_BTN);
		// The admin and ban buttons start hidden; LobbyOpenEvent shows them from the player's
		// flags.
		this._goBtnAdmin.SetActive(false);
		this._goBtnBan = AcUIButton.EventClick(base.gameObject, "Btn_Ban", new Callback(this.OnClick_Btn_Ban), AcE_SOUND_FX_TYPE.UI_BTN);
		this._goBtnBan.SetActive(false);
		AcGameObject.FindComponent<AcUIL_LobbyCharacter>(base.gameObject, "MainCharacter", ref this._lobbyCharacter, false);
		AcGameObject.FindComponent<AcUIL_LobbyApassButton>(base.gameObject, "Btn_APass", ref this._apassBtn, false);
		AcGameObject.FindComponent<UITable>(base.gameObject, "Table_LeftButton", ref this._tbLeftButton, false);
		label = AcUIButton.EventClick(base.gameObject, "Btn_Tournament", new Callback(this.OnClick_Btn_Tournament), AcE_SOUND_FX_TYPE.UI_BTN);
		this._tournamentLockObj = AcGameObject.FindChild(label, "Lock");
		AcSingleton<AcUIManager>.Instance.SetUILabel(label, "Label", "TOURNAMENT_01", true);
		this._tournamentWaitingTimeObj = AcGameObject.FindChild(label, "TournamentWaiting_Time");
		AcGameObject.FindComponent<UILabel>(this._tournamentWaitingTimeObj, "Label", ref this._tournamentWaitingTimeLabel, false);
		AcGameObject.FindComponent<AcUIL_Lobby_TournamentInfo>(base.gameObject, "TournamentInfo", ref this._tournamentInfo, false);
		this._teamChatBtnObj = AcUIButton.EventClick(base.gameObject, "Btn_TeamChat", new Callback(this.OnClick_Btn_TeamChat), AcE_SOUND_FX_TYPE.UI_BTN);
		AcSingleton<AcUIManager>.Instance.SetUILabel(this._teamChatBtnObj, "Label", "LOBBY_MATCHING_01", true);
		AcGameObject.FindComponent<AcUIL_LobbyTeamChat>(base.gameObject, "TeamChat", ref this._teamChat, false);
		// Team chat is initialized here, before UpdateData calls its UpdateData or Close.
		this._teamChat.Init();
		AcGameObject.FindComponent<AcUIL_Lobby_EventBanner>(base.gameObject, "EventBanner", ref this._eventBanner, false);
	}

	public override void _Start()
	{
		this._apassBtn.Init();
		AcSingleton<AcStatisticsManager>.Instance.ClearRequestTimeTable();
	}

	public override void _ChangeScene(AcE_UI_PART partType)
	{
		this.UpdateData();
	}

	public override void _CloseScene()
	{
	}

	public override bool _OnBack()
	{
		return false;
	}

	private void OnEnable()
	{
		// The subscription is paired with the removal in OnDisable, so the singleton holds no
		// handler while the lobby is disabled.
		AcSingleton<AcSocialManager>.Instance.OnUpdateSocial += this.UpdateGoogleBtn;
	}

	private void OnDisable()
	{
		AcSingleton<AcSocialManager>.Instance.OnUpdateSocial -= this.UpdateGoogleBtn;
	}

	public void UpdateData()
	{
		// The left-button table is repositioned inside UpdateEventBanner, after the banner data is
		// set.
		this._lobbyCharacter.UpdateEnterCharacter();
		this.UpdateGameReadyBtn();
		this.UpdateMockTestBtn();
		this.UpdateGoogleBtn(AcSingleton<AcPlayerInfo>.Instance.p_userIdentity.authProvider);
		this.UpdateTournament();
		this.UpdateTeamChat();
		this._apassBtn.SetData();
		this.UpdateEventBanner();
		this.UpdateRedDot();
	}

	private void UpdateGameReadyBtn()
	{
		// Exactly one of the ready and waiting buttons is active, chosen by the matching UI's
		// waiting state.
		bool flag = AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(false);
		this._gameReadyBtnObj.SetActive(!flag);
		this._gameWaitingBtnObj.SetActive(flag);
	}

	public void UpdateMockTestBtn()
	{
		// In the herbivore or assigning league, mock test is locked: the label is empty, the icon
		// fades to alpha 0.2 and the lock sprite shows. The click handler enforces the same
		// condition.
		bool flag = AcSingleton<AcPlayerInfo>.Instance.IsHerbivoreLeague || AcSingleton<AcPlayerInfo>.Instance.IsAssigningLeague;
		string noti_text = (!flag) ? LocalizationDB.Dynamic("모의실험") : string.Empty;
		GameObject gameObject = AcGameObject.FindChild(base.gameObject, "BTN_MockTest");
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label", noti_text, false);
		AcGameObject.FindComponent<UISprite>(gameObject, "Sprite_Icon", false).alpha = (!flag) ? 1f : 0.2f;
		AcGameObject.FindComponent<UISprite>(gameObject, "Sprite_Lock", false).gameObject.SetActive(flag);
	}

	private void UpdateGoogleBtn(AuthProvider authProvider)
	{
		AcLogger.DebugHighlight("[google btn] authProvider = " + authProvider.ToString());
		// The provider is only logged; the button is hidden for every provider.
		this._googleBtnObj.SetActive(false);
	}

	public void UpdateTournament()
	{
		bool flag = AcSingleton<AcPlayerInfo>.Instance.IsHerbivoreLeague || AcSingleton<AcPlayerInfo>.Instance.IsAssigningLeague;
		// The countdown object starts hidden, and the coroutine shows it again only once 30
		// minutes or less remain.
		this._tournamentWaitingTimeObj.SetActive(false);
		if (!flag && AcSingleton<AcTournamentManager>.Instance.IsEnd())
		{
			// Stopping every coroutine on this component keeps two countdowns from running at once
			// when UpdateTournament is called again.
			base.StopAllCoroutines();
			base.StartCoroutine(this.UpdateTournmanetTime((int)AcSingleton<AcTournamentManager>.Instance.GetRemainTimeForOpen().TotalSeconds));
		}
		// Tournament info shows only in tournament mode while matching is waiting. Otherwise the
		// lock follows the league flag, and in the first branch the lock is left as it was.
		if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.TOURNURMENT && AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(false))
		{
			this._tournamentInfo.gameObject.SetActive(true);
			this._tournamentInfo.SetData(AcSingleton<AcTournamentManager>.Instance.p_selectedMode);
		}
		else
		{
			this._tournamentInfo.gameObject.SetActive(false);
			this._tournamentLockObj.SetActive(flag);
		}
	}

	/// <summary>
	/// Waits without showing anything until 1800 seconds remain, then counts down once per second.
	/// With 5400 seconds it waits 3600 and then counts from 1800. With 600 it counts from 600 at
	/// once. With 0 or less the object shows and the summary is requested right away.
	/// </summary>
	private IEnumerator UpdateTournmanetTime(int seconds)
	{
		int halfHour_to_seconds = 1800;
		int remainSeconds = 0;
		int num = seconds - halfHour_to_seconds;
		if (num > 0)
		{
			yield return new WaitForSeconds((float)num);
			remainSeconds = halfHour_to_seconds;
		}
		else
		{
			remainSeconds = seconds;
		}
		WaitForSeconds delay = new WaitForSeconds(1f);
		this._tournamentWaitingTimeObj.SetActive(true);
		while (remainSeconds > 0)
		{
			// The label is written before each one-second wait, so the last value shown is 1, not
			// 0.
			this._tournamentWaitingTimeLabel.text = LocalizationDB.StringFormat("TOURNAMENT_02_2", new object[]
			{
				AcTime.GetTimeToString_AutoUseTwoUnit(remainSeconds, false)
			});
			yield return delay;
			int num2 = remainSeconds;
			remainSeconds = num2 - 1;
		}
		// Once the countdown ends, the summary request calls UpdateTournament again, which may
		// hide the object and start a new countdown.
		AcSingleton<AcTournamentManager>.Instance.RequestApi_Summary(new Action(this.UpdateTournament));
		yield break;
	}

	private void UpdateTeamChat()
	{
		// The team chat button needs team mode, a waiting match and more than one user in the team
		// room list.
		if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.TEAM && AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(false) && AcSingleton<AcNetworkManager>.Instance.p_teamRoomUserList.Count > 1)
		{
			this._teamChatBtnObj.SetActive(true);
			this._teamChat.UpdateData();
		}
		else
		{
			this._teamChatBtnObj.SetActive(false);
		}
		// Close runs on every refresh, so the chat panel is shut even when its button is shown.
		this._teamChat.Close();
	}

	public void UpdateEventBanner()
	{
		// Banners are added in a fixed order: new-character packages, then league-up packages,
		// then the first-purchase attendance banner.
		List<AcUIL_Lobby_EventBanner.BannerInfo> list = new List<AcUIL_Lobby_EventBanner.BannerInfo>();
		List<ValueTuple<Product, ProductName, bool>> newCharacterPackageList = AcBannerConfig.GetNewCharacterPackageList();
		for (int i = 0; i < newCharacterPackageList.Count; i++)
		{
			Product item = newCharacterPackageList[i].Item1;
			ProductName item2 = newCharacterPackageList[i].Item2;
			bool item3 = newCharacterPackageList[i].Item3;
			// Entries whose third tuple value is true are skipped.
			if (!item3)
			{
				list.Add(new AcUIL_Lobby_EventBanner.BannerInfo
				{
					productName = item2,
					bannerConfig = AcBannerConfig.Find(item2),
					product = item
				});
			}
		}
		List<ValueTuple<Product, ProductName, bool>> leagueUpPackageList = AcBannerConfig.GetLeagueUpPackageList();
		for (int j = 0; j < leagueUpPackageList.Count; j++)
		{
			Product item4 = leagueUpPackageList[j].Item1;
			ProductName item5 = leagueUpPackageList[j].Item2;
			bool item6 = leagueUpPackageList[j].Item3;
			if (!item6)
			{
				list.Add(new AcUIL_Lobby_EventBanner.BannerInfo
				{
					productName = item5,
					bannerConfig = AcBannerConfig.Find(item5),
					product = item4
				});
			}
		}
		if (AcSingleton<AcPlayerInfo>.Instance.p_attendanceEventRecords != null)
		{
			// Only the attendance record with eventId 3 is used. It gives a banner only while it
			// is not rewarded and not expired, and it carries no product.
			AttendanceEventRecord attendanceEventRecord = AcSingleton<AcPlayerInfo>.Instance.p_attendanceEventRecords.Find((AttendanceEventRecord x) => x.eventId == 3);
			if (attendanceEventRecord != null && !attendanceEventRecord.rewarded && !attendanceEventRecord.IsExpired())
			{
				list.Add(new AcUIL_Lobby_EventBanner.BannerInfo
				{
					productName = ProductName.FIRST_IAP,
					bannerConfig = AcBannerConfig.Find(ProductName.FIRST_IAP),
					attendanceEventRecord = attendanceEventRecord
				});
			}
		}
		this._eventBanner.SetData(list);
		// The left-button table is laid out again because the banner contents can change.
		this._tbLeftButton.Reposition();
	}

	/// <summary>
	/// Builds the event popup list from league-up packages and the first-purchase attendance event,
	/// then opens the popup only if the list is not empty.
	/// </summary>
	public void UpdateEventPopup()
	{
		List<AcUIL_EventBannerPopup_Base.PopupInfo> list = new List<AcUIL_EventBannerPopup_Base.PopupInfo>();
		List<ValueTuple<Product, ProductName, bool>> leagueUpPackageList = AcBannerConfig.GetLeagueUpPackageList();
		for (int i = 0; i < leagueUpPackageList.Count; i++)
		{
			Product item = leagueUpPackageList[i].Item1;
			ProductName item2 = leagueUpPackageList[i].Item2;
			bool item3 = leagueUpPackageList[i].Item3;
			if (!item3)
			{
				// A product seen for the first time is added with true, so by default it shows. It
				// is listed only while its entry in p_needShowEventBannerPopup stays true.
				if (!AcSingleton<AcPlayerInfo>.Instance.p_needShowEventBannerPopup.ContainsKey(item2))
				{
					AcSingleton<AcPlayerInfo>.Instance.p_needShowEventBannerPopup.Add(item2, true);
				}
				if (AcSingleton<AcPlayerInfo>.Instance.p_needShowEventBannerPopup[item2])
				{
					list.Add(new AcUIL_EventBannerPopup_Base.PopupInfo
					{
						product = item,
						bannerConfig = AcBannerConfig.Find(item2)
					});
				}
			}
		}
		if (AcSingleton<AcPlayerInfo>.Instance.p_attendanceEventRecords != null)
		{
			// The FIRST_IAP flag is registered whenever attendance records exist, even before the
			// eventId 3 record is checked.
			if (!AcSingleton<AcPlayerInfo>.Instance.p_needShowEventBannerPopup.ContainsKey(ProductName.FIRST_IAP))
			{
				AcSingleton<AcPlayerInfo>.Instance.p_needShowEventBannerPopup.Add(ProductName.FIRST_IAP, true);
			}
			if (AcSingleton<AcPlayerInfo>.Instance.p_needShowEventBannerPopup[ProductName.FIRST_IAP])
			{
				AttendanceEventRecord attendanceEventRecord = AcSingleton<AcPlayerInfo>.Instance.p_attendanceEventRecords.Find((AttendanceEventRecord x) => x.eventId == 3);
				if (attendanceEventRecord != null && !attendanceEventRecord.rewarded && !attendanceEventRecord.IsExpired())
				{
					// This popup entry has a banner config and no product.
					list.Add(new AcUIL_EventBannerPopup_Base.PopupInfo
					{
						bannerConfig = AcBannerConfig.Find(ProductName.FIRST_IAP)
					});
				}
			}
		}
		if (list.Count > 0)
		{
			AcSingleton<AcUIPopupManager>.Instance.p_eventBanner.SetData(list);
		}
	}

	/// <summary>
	/// Runs the lobby entry sequence: it refreshes the buff bar and the entered character, then,
	/// unless matching is waiting, shows popups, sets the admin and ban buttons, repositions the
	/// table and fades in.
	/// </summary>
	public void LobbyOpenEvent()
	{
		AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.p_buffUI.SetData();
		this.p_lobbyCharacter.UpdateEnterCharacter();
		// While matching is waiting, everything after this is skipped, including the fade-out
		// call.
		if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(true))
		{
			return;
		}
		// On the first lobby entry the notice popup replaces the event popups.
		if (!AcSingleton<AcPlayerInfo>.Instance.isFirstLobby)
		{
			this.UpdateEventPopup();
		}
		else
		{
			AcSingleton<AcUIPopupManager>.Instance.p_notice.SetData(null);
		}
		this._apassBtn.SetData();
		this._goBtnBan.SetActive(AcSingleton<AcPlayerInfo>.Instance.p_isExsitBanCharacter || AcSingleton<AcPlayerInfo>.Instance.p_isExsitBanMode);
		this._goBtnAdmin.SetActive(AcSingleton<AcPlayerInfo>.Instance.p_isAdmin);
		this._tbLeftButton.Reposition();
		AcSingleton<AcUIManager>.Instance.p_fadeInOut.FadeOut(0.3f, 0.2f, null);
	}

	public void UpdateRedDot()
	{
		// The technology red dot is set later, when the free roulette response arrives with
		// remainTime 0 or less. The other dots are set right away, and the shop dot is always off.
		UserApi.RequestFreeBpRouletteTime(delegate(UserApi.FreeBpRouletteTimeResult res)
		{
			this._technologyBtnRedDotObj.SetActive(res.remainTime <= 0);
		});
		this._shopBtnRedDotObj.SetActive(false);
		this._questBtnRedDotObj.SetActive(AcRedDotChecker.IsNeed_Lobby_Quest());
		this._mockTestBtnRedDotObj.SetActive(AcRedDotChecker.IsNeed_Lobby_MockTest());
	}

	/// <summary>
	/// When matching is waiting, callback runs only after the running-battle check answers;
	/// otherwise it runs at once. A null callback is allowed in both paths.
	/// </summary>
	private void CheckServerMatchingStatus(Action callback)
	{
		if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(false))
		{
			LobbyApi.RequestCheckRunningBattle(delegate
			{
				if (callback != null)
				{
					callback();
				}
			});
		}
		else if (callback != null)
		{
			callback();
		}
	}

	private void OnClick_Btn_Character()
	{
		AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Character, AcE_UI_PART.L_Character_All);
	}

	private void OnClick_Btn_Experiment()
	{
		AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Experiment, AcE_UI_PART.L_Experiment_Perk);
	}

	private void OnClick_Btn_Technology()
	{
		AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Technology, AcE_UI_PART.L_Technology_Season);
	}

	private void OnClick_Btn_Shop()
	{
		AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Shop, AcE_UI_PART.L_Shop_Recommend);
	}

	private void OnClick_Btn_Quest()
	{
		AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Quest, AcE_UI_PART.L_Quest_Daily);
	}

	private void OnClick_Btn_MockTest()
	{
		if (AcSingleton<AcPlayerInfo>.Instance.IsHerbivoreLeague || AcSingleton<AcPlayerInfo>.Instance.IsAssigningLeague)
		{
			AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("육식리그만 진입 가능합니다", AcE_MESSAGE_BOX_TYPE.OK, null);
			return;
		}
		AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_MockTest, AcE_UI_PART.None);
	}

	private void OnClick_Btn_Dictionary()
	{
		AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Dictionary, AcE_UI_PART.L_Dictionary_Item);
	}

	private void OnClick_Btn_Admin()
	{
		AcSingleton<AcUIPopupManager>.Instance.p_admin.SetData(null);
	}

	private void OnClick_Btn_Ban()
	{
		AcSingleton<AcUIPopupManager>.Instance.p_ban.SetData(null);
	}

	private void OnClick_Btn_Collection()
	{
		AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Collection, AcE_UI_PART.None);
	}

	/// <summary>
	/// Clicks are ignored while matching is waiting, and a dead character is refused. The ping
	/// server list is requested before the game-ready scene opens.
	/// </summary>
	public void OnClick_Btn_GameReady()
	{
		if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(true))
		{
			return;
		}
		if (AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.IsDead())
		{
			AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("사망 상태인 캐릭터는\\n출전할 수 없습니다.", AcE_MESSAGE_BOX_TYPE.OK, null);
			return;
		}
		BattleApi.RequestPingServerList();
		AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_GameReady, AcE_UI_PART.L_GameReady_MultiPlay);
	}

	private void OnClick_Btn_GameWaiting()
	{
		AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.OnClickStopWaitingMatching();
	}

	private void OnClick_Btn_Google()
	{
		if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(true))
		{
			return;
		}
		// Off mobile it shows a message; on mobile it runs the matching status check with an empty
		// callback.
		if (!Application.isMobilePlatform)
		{
			AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("모바일 기기에서만 클릭하세요", AcE_MESSAGE_BOX_TYPE.OK, null);
			return;
		}
		this.CheckServerMatchingStatus(delegate
		{
		});
	}

	private void OnClick_Btn_Laboratory()
	{
		AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_ResearchRoom, AcE_UI_PART.None);
	}

	/// <summary>
	/// The checks run in a fixed chain: server enabled, then a dead character, then a restricted
	/// league, then the tournament mode enabled. A summary is then requested, and a null summary
	/// shows an error instead of opening the tournament scene.
	/// </summary>
	private void OnClick_Btn_Tournament()
	{
		AcSingleton<AcNetworkManager>.Instance.CheckServerEnable(delegate
		{
			if (AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.IsDead())
			{
				AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("사망 상태인 캐릭터는\\n출전할 수 없습니다.", AcE_MESSAGE_BOX_TYPE.OK, null);
			}
			else if (AcSingleton<AcPlayerInfo>.Instance.IsHerbivoreLeague || AcSingleton<AcPlayerInfo>.Instance.IsAssigningLeague)
			{
				AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("TOURNAMENT_SP_01", AcE_MESSAGE_BOX_TYPE.OK, null);
			}
			else
			{
				AcSingleton<AcNetworkManager>.Instance.CheckModeEnable(PlayMode.TOURNURMENT, delegate(bool isEnterable)
				{
					if (isEnterable)
					{
						AcSingleton<AcTournamentManager>.Instance.RequestApi_Summary(delegate
						{
							if (AcSingleton<AcTournamentManager>.Instance.p_summary == null)
							{
								AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("TOURNAMENT_EXCEPTION_ERROR_01", AcE_MESSAGE_BOX_TYPE.OK, null);
							}
							else
							{
								AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Tournament, AcE_UI_PART.None);
							}
						});
					}
					else
					{
						AcLogger.DebugHighlight("[Lobby_Container_Main.OnClick_Btn_Tournament] is not enterable.");
					}
				});
			}
		});
	}

	private void OnClick_Btn_TeamChat()
	{
		this._teamChat.Open();
	}
}
