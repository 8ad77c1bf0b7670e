/*
 * Builds and drives the multiplayer mode picker on the game-ready screen, which has two expandable
 * groups: classic and team. Awake wires the click handlers and caches child objects. _ChangePart
 * resets everything and sets up the rank button from the player's league and any pending
 * promotion. Opening a group plays its arrow tween, and the tween's finished callback shows the
 * button grid and auto-selects one mode, using the mode stored by ShowMode when there is one.
 * Opening one group first collapses the other. Every mode button asks the owning AcUIL_GameReady
 * scene through CheckMode, and only its callback marks the button selected and calls UpdateData.
 */
using UnityEngine;

public class AcUIL_GameReadyPart_MultiPlay : AcUIPart
{
	/// <summary>
	/// Mode a caller can request through ShowMode. Rank, Normal and Private open the classic group;
	/// the three Team values open the team group. None means no request, so the open callback picks
	/// a default.
	/// </summary>
	public enum AcE_PLAY_MODE
	{
		None,
		Rank,
		Normal,
		Private,
		Team,
		Team_Together,
		Team_Private
	}

	private UITable _modeTable;

	private TweenRotation _classicGameBtnArrowTweenRotation;

	private GameObject _classicGameBtnGridObj;

	private GameObject _classicGameRankModeSelectedObj;

	private UISprite _classicGameRankModeIconSprite;

	private UILabel _classicGameRankModeLabel;

	private GameObject _classicGameRankModeLockObj;

	private GameObject _classicGameRankModePromotionObj;

	/// <summary>
	/// Three fixed round-marker slots, filled in Awake; _ChangePart loops over the array's Length.
	/// </summary>
	private GameObject[] _classicGameRankModePromotionIconObjs = new GameObject[3];

	private UILabel _classicGameRankModePromotionGoalRpLabel;

	private UILabel _classicGameRankModePromotionCurrentRpLabel;

	private GameObject _classicGameNormalModeSelectedObj;

	private GameObject _classicGameNormalModeIconObj;

	private GameObject _classicGamePrivateModeSelectedObj;

	private GameObject _classicGamePrivateModeIconObj;

	private TweenRotation _teamGameBtnArrowTweenRotation;

	private GameObject _teamGameBtnGridObj;

	private GameObject _teamGameNormalModeSelectedObj;

	private GameObject _teamGameNormalModeIconObj;

	private GameObject _teamGameTogetherModeSelectedObj;

	private GameObject _teamGameTogetherModeIconObj;

	private GameObject _teamGamePrivateModeSelectedObj;

	private GameObject _teamGamePrivateModeIconObj;

	/// <summary>
	/// Pending request from ShowMode. It is read inside the groups' tween-finished callbacks and
	/// reset to None there and in Clear.
	/// </summary>
	private AcE_PLAY_MODE _needShowPlayMode;

	private void Awake()
	{
		// The table is looked up first because both group buttons are searched under it. Each
		// EventClick result is then reused as the search root for that button's children.
		AcGameObject.FindComponent(base.gameObject, "Table_MultiPlay", ref _modeTable);
		GameObject gameObject = AcUIButton.EventClick(_modeTable.gameObject, "Btn_ClassicGame", OnClick_Btn_ClassicGame);
		AcGameObject.FindComponent(gameObject, "Sprite_Arrow", ref _classicGameBtnArrowTweenRotation);
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label", "LOBBY_START_MULTI_NAME_01");
		_classicGameBtnGridObj = AcGameObject.FindChild(gameObject, "Grid_Btns");
		gameObject = AcUIButton.EventClick(_classicGameBtnGridObj, "Btn_RankMode", OnClick_Btn_ClassicRankMode);
		_classicGameRankModeSelectedObj = AcGameObject.FindChild(gameObject, "Sprite_Selected_Bg");
		AcGameObject.FindComponent(gameObject, "Sprite_Icon", ref _classicGameRankModeIconSprite);
		AcGameObject.FindComponent(gameObject, "Label_Title", ref _classicGameRankModeLabel);
		_classicGameRankModeLockObj = AcGameObject.FindChild(gameObject, "Sprite_LockIcon");
		_classicGameRankModePromotionObj = AcGameObject.FindChild(gameObject, "Promotion");
		// The "00" format pads the round number, so i = 0 gives "Sprite_Round_01" and i = 2 gives
		// "Sprite_Round_03".
		for (int i = 0; i < 3; i++)
		{
			_classicGameRankModePromotionIconObjs[i] = AcGameObject.FindChild(_classicGameRankModePromotionObj.transform, "PromotionIcons/Sprite_Round_" + (i + 1).ToString("00") + "/Sprite_Selected");
		}
		AcGameObject.FindComponent(gameObject, "Label_RP", ref _classicGameRankModePromotionGoalRpLabel);
		AcGameObject.FindComponent(gameObject, "Label_PromotionRP", ref _classicGameRankModePromotionCurrentRpLabel);
		gameObject = AcUIButton.EventClick(_classicGameBtnGridObj, "Btn_NomalMode", OnClick_Btn_ClassicNormalMode);
		_classicGameNormalModeSelectedObj = AcGameObject.FindChild(gameObject, "Sprite_Selected_Bg");
		_classicGameNormalModeIconObj = AcGameObject.FindChild(gameObject, "Sprite_Icon");
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Title", "LOBBY_START_MODE_02");
		gameObject = AcUIButton.EventClick(_classicGameBtnGridObj, "Btn_PrivateMode", OnClick_Btn_ClassicPrivateMode);
		_classicGamePrivateModeSelectedObj = AcGameObject.FindChild(gameObject, "Sprite_Selected_Bg");
		_classicGamePrivateModeIconObj = AcGameObject.FindChild(gameObject, "Sprite_Icon");
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Title", "LOBBY_START_MODE_04");
		gameObject = AcUIButton.EventClick(_modeTable.gameObject, "Btn_TeamGame", OnClick_Btn_TeamGame);
		AcGameObject.FindComponent(gameObject, "Sprite_Arrow", ref _teamGameBtnArrowTweenRotation);
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label", "LOBBY_START_MULTI_NAME_02");
		_teamGameBtnGridObj = AcGameObject.FindChild(gameObject, "Grid_Btns");
		gameObject = AcUIButton.EventClick(_teamGameBtnGridObj, "Btn_NormalMode", OnClick_Btn_TeamNormalMode);
		_teamGameNormalModeSelectedObj = AcGameObject.FindChild(gameObject, "Sprite_Selected_Bg");
		_teamGameNormalModeIconObj = AcGameObject.FindChild(gameObject, "Sprite_Icon");
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Title", "LOBBY_START_MODE_02");
		gameObject = AcUIButton.EventClick(_teamGameBtnGridObj, "Btn_TogetherMode", OnClick_Btn_TeamTogetherMode);
		_teamGameTogetherModeSelectedObj = AcGameObject.FindChild(gameObject, "Sprite_Selected_Bg");
		_teamGameTogetherModeIconObj = AcGameObject.FindChild(gameObject, "Sprite_Icon");
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Title", "LOBBY_START_MODE_03");
		gameObject = AcUIButton.EventClick(_teamGameBtnGridObj, "Btn_PrivateMode", OnClick_Btn_TeamPrivateMode);
		_teamGamePrivateModeSelectedObj = AcGameObject.FindChild(gameObject, "Sprite_Selected_Bg");
		_teamGamePrivateModeIconObj = AcGameObject.FindChild(gameObject, "Sprite_Icon");
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Title", "LOBBY_START_MODE_04");
	}

	public override void _ChangePart()
	{
		// Clear collapses both groups and hides the lock and promotion objects before the rank
		// button is set up again.
		Clear();
		// The same objects are reused each time the part changes, so both branches set lock, icon
		// alpha and label alpha. A locked rank button is dimmed to 0.1, and the other branch
		// restores full opacity.
		if (AcSingleton<AcPlayerInfo>.Instance.p_user.league.IsHerbivoreLeague())
		{
			_classicGameRankModeLockObj.SetActive(value: true);
			_classicGameRankModeIconSprite.alpha = 0.1f;
			_classicGameRankModeLabel.alpha = 0.1f;
		}
		else
		{
			_classicGameRankModeLockObj.SetActive(value: false);
			_classicGameRankModeIconSprite.alpha = 1f;
			_classicGameRankModeLabel.alpha = 1f;
		}
		// With no promotion info the normal rank title and icon are shown, and the early return
		// leaves the promotion object hidden by Clear.
		if (AcSingleton<AcPlayerInfo>.Instance.p_upgradeLeagueInfo == null)
		{
			_classicGameRankModeIconSprite.gameObject.SetActive(value: true);
			_classicGameRankModeLabel.text = LocalizationDB.Dynamic("LOBBY_START_MODE_01");
			return;
		}
		_classicGameRankModeIconSprite.gameObject.SetActive(value: false);
		_classicGameRankModeLabel.text = LocalizationDB.Dynamic("Promotion_System_01");
		_classicGameRankModePromotionObj.SetActive(value: true);
		// One round marker is lit per promotion game played. For example, playCount 2 lights the
		// first two of three markers, 0 lights none, and any count of 3 or more lights all three.
		for (int i = 0; i < _classicGameRankModePromotionIconObjs.Length; i++)
		{
			_classicGameRankModePromotionIconObjs[i].SetActive(i < AcSingleton<AcPlayerInfo>.Instance.p_upgradeLeagueInfo.playCount);
		}
		// The goal RP comes from the league entry for NextPromotionLeague. The current RP is the
		// total gained so far in the promotion.
		LeagueData leagueData = GameDB.league.Find(AcSingleton<AcPlayerInfo>.Instance.p_user.league.NextPromotionLeague());
		_classicGameRankModePromotionGoalRpLabel.text = $"{LocalizationDB.Dynamic("Promotion_Carnovire_Quest_RP")} : {leagueData.p_needUpgradePoint}";
		_classicGameRankModePromotionCurrentRpLabel.text = $"RP : {AcSingleton<AcPlayerInfo>.Instance.p_upgradeLeagueInfo.getTotalGainPoint}";
	}

	public override void _ClosePart()
	{
		Clear();
	}

	public override bool _OnBack()
	{
		return false;
	}

	/// <summary>
	/// Returns the picker to its collapsed state. Reposition runs after the grids are deactivated
	/// so the table lays out the shorter rows.
	/// </summary>
	private void Clear()
	{
		_classicGameBtnGridObj.SetActive(value: false);
		_classicGameRankModeLockObj.SetActive(value: false);
		_classicGameRankModePromotionObj.SetActive(value: false);
		ClearClassicButton();
		_teamGameBtnGridObj.SetActive(value: false);
		ClearTeamButton();
		_modeTable.Reposition();
		_needShowPlayMode = AcE_PLAY_MODE.None;
	}

	private void ClearClassicButton()
	{
		_classicGameRankModeSelectedObj.SetActive(value: false);
		_classicGameNormalModeSelectedObj.SetActive(value: false);
		_classicGamePrivateModeSelectedObj.SetActive(value: false);
	}

	private void ClearTeamButton()
	{
		_teamGameNormalModeSelectedObj.SetActive(value: false);
		_teamGameTogetherModeSelectedObj.SetActive(value: false);
		_teamGamePrivateModeSelectedObj.SetActive(value: false);
	}

	/// <summary>
	/// The request is stored before the group click so the tween callback can read it. If that
	/// group is already open, the click collapses it instead, and the stored mode waits for the
	/// next open or Clear. Any other value only stores the mode.
	/// </summary>
	public void ShowMode(AcE_PLAY_MODE mode)
	{
		_needShowPlayMode = mode;
		switch (mode)
		{
		case AcE_PLAY_MODE.Rank:
		case AcE_PLAY_MODE.Normal:
		case AcE_PLAY_MODE.Private:
			OnClick_Btn_ClassicGame();
			break;
		case AcE_PLAY_MODE.Team:
		case AcE_PLAY_MODE.Team_Together:
		case AcE_PLAY_MODE.Team_Private:
			OnClick_Btn_TeamGame();
			break;
		}
	}

	private void OnClick_Btn_ClassicGame()
	{
		// The grid's active state serves as the open/closed flag. The grid becomes active only
		// when the forward tween finishes, not when the click arrives.
		if (!_classicGameBtnGridObj.activeInHierarchy)
		{
			if (_teamGameBtnGridObj.activeInHierarchy)
			{
				OnClick_Btn_TeamGame();
			}
			_classicGameBtnArrowTweenRotation.PlayForward();
			// NGUI's SetOnFinished replaces the earlier finished callback, so only the open or
			// close action set by the latest click runs.
			_classicGameBtnArrowTweenRotation.SetOnFinished(delegate
			{
				_classicGameBtnGridObj.SetActive(value: true);
				// A Private request takes priority. Otherwise an IsHerbivoreLeague player or a
				// Normal request gets normal mode, and everything else (Rank or None) gets rank
				// mode. For example, ShowMode(Rank) for an IsHerbivoreLeague player ends on
				// Normal.
				if (_needShowPlayMode == AcE_PLAY_MODE.Private)
				{
					OnClick_Btn_ClassicPrivateMode();
				}
				else if (AcSingleton<AcPlayerInfo>.Instance.p_user.league.IsHerbivoreLeague() || _needShowPlayMode == AcE_PLAY_MODE.Normal)
				{
					OnClick_Btn_ClassicNormalMode();
				}
				else
				{
					OnClick_Btn_ClassicRankMode();
				}
				_modeTable.Reposition();
				_needShowPlayMode = AcE_PLAY_MODE.None;
			});
		}
		else
		{
			_classicGameBtnArrowTweenRotation.PlayReverse();
			_classicGameBtnArrowTweenRotation.SetOnFinished(delegate
			{
				(p_scene as AcUIL_GameReady).Clear();
				_classicGameBtnGridObj.SetActive(value: false);
				_modeTable.Reposition();
			});
		}
	}

	private void OnClick_Btn_ClassicRankMode()
	{
		// For an IsHerbivoreLeague player a message is shown and the current selection is left
		// unchanged.
		if (AcSingleton<AcPlayerInfo>.Instance.p_user.league.IsHerbivoreLeague())
		{
			AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("Lobby_LUI/Common/Rank_Not_Available");
		}
		else
		{
			(p_scene as AcUIL_GameReady).CheckMode(PlayMode.RANK, delegate
			{
				// Selection visuals change only inside the callback given to CheckMode. The
				// highlight is cleared across the whole classic group first, so just one classic
				// button shows as selected.
				ClearClassicButton();
				_classicGameRankModeSelectedObj.SetActive(value: true);
				(p_scene as AcUIL_GameReady).UpdateData();
			});
		}
	}

	private void OnClick_Btn_ClassicNormalMode()
	{
		(p_scene as AcUIL_GameReady).CheckMode(PlayMode.NORMAL, delegate
		{
			ClearClassicButton();
			_classicGameNormalModeSelectedObj.SetActive(value: true);
			(p_scene as AcUIL_GameReady).UpdateData();
		});
	}

	public void ClickPrivateMode()
	{
		OnClick_Btn_TeamGame();
	}

	private void OnClick_Btn_ClassicPrivateMode()
	{
		(p_scene as AcUIL_GameReady).CheckMode(PlayMode.HIDDEN, delegate
		{
			ClearClassicButton();
			_classicGamePrivateModeSelectedObj.SetActive(value: true);
			(p_scene as AcUIL_GameReady).UpdateData();
		});
	}

	private void OnClick_Btn_TeamGame()
	{
		if (!_teamGameBtnGridObj.activeInHierarchy)
		{
			if (_classicGameBtnGridObj.activeInHierarchy)
			{
				OnClick_Btn_ClassicGame();
			}
			_teamGameBtnArrowTweenRotation.PlayForward();
			_teamGameBtnArrowTweenRotation.SetOnFinished(delegate
			{
				_teamGameBtnGridObj.SetActive(value: true);
				// Together and Private requests select those buttons. Any other value, including
				// Team and None, selects normal team mode.
				if (_needShowPlayMode == AcE_PLAY_MODE.Team_Together)
				{
					OnClick_Btn_TeamTogetherMode();
				}
				else if (_needShowPlayMode == AcE_PLAY_MODE.Team_Private)
				{
					OnClick_Btn_TeamPrivateMode();
				}
				else
				{
					OnClick_Btn_TeamNormalMode();
				}
				_modeTable.Reposition();
				_needShowPlayMode = AcE_PLAY_MODE.None;
			});
		}
		else
		{
			_teamGameBtnArrowTweenRotation.PlayReverse();
			_teamGameBtnArrowTweenRotation.SetOnFinished(delegate
			{
				(p_scene as AcUIL_GameReady).Clear();
				_teamGameBtnGridObj.SetActive(value: false);
				_modeTable.Reposition();
			});
		}
	}

	private void OnClick_Btn_TeamNormalMode()
	{
		(p_scene as AcUIL_GameReady).CheckMode(PlayMode.TEAM, delegate
		{
			// Normal and Together both pass PlayMode.TEAM to CheckMode. The scene's
			// p_selectedTeamTogetherMode flag set here is what tells them apart in UpdateData.
			ClearTeamButton();
			_teamGameNormalModeSelectedObj.SetActive(value: true);
			(p_scene as AcUIL_GameReady).p_selectedTeamTogetherMode = false;
			(p_scene as AcUIL_GameReady).UpdateData();
		});
	}

	private void OnClick_Btn_TeamTogetherMode()
	{
		(p_scene as AcUIL_GameReady).CheckMode(PlayMode.TEAM, delegate
		{
			ClearTeamButton();
			_teamGameTogetherModeSelectedObj.SetActive(value: true);
			(p_scene as AcUIL_GameReady).p_selectedTeamTogetherMode = true;
			(p_scene as AcUIL_GameReady).UpdateData();
		});
	}

	private void OnClick_Btn_TeamPrivateMode()
	{
		(p_scene as AcUIL_GameReady).CheckMode(PlayMode.TEAM_PRIVATE, delegate
		{
			ClearTeamButton();
			_teamGamePrivateModeSelectedObj.SetActive(value: true);
			(p_scene as AcUIL_GameReady).UpdateData();
		});
	}
}
