/*
 * Keeps one lazily created instance of each popup kind and a stack of the popups currently shown,
 * so that back handling and "is anything open" queries can look at them in opening order. Each
 * typed property passes its popup type and prefab name to GetPopupUI. On first use, GetPopupUI
 * instantiates the prefab under the UI root, caches it in _dicPopup and calls Initialize once.
 * Callers report visibility through ActivePopup, which pushes onto or removes from
 * _listActivePopup; OnBack and both GetActivePopup overloads only read that stack. Clear destroys
 * every cached popup, empties both collections and resets the depth value, so the next property
 * read builds a fresh instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class AcUIPopupManager : AcSingleton<AcUIPopupManager>
{
	/// <summary>
	/// Cache keyed by popup type; a key may be absent or map to null, and GetPopupUI treats both as
	/// not yet created.
	/// </summary>
	Dictionary<AcE_UIPopup_Type, AcUIPopup> _dicPopup = new Dictionary<AcE_UIPopup_Type, AcUIPopup>();
	/// <summary>
	/// Shown popups, with the most recently activated on top; the same popup can appear more than
	/// once if it is activated twice without being deactivated in between.
	/// </summary>
	Stack<AcUIPopup> _listActivePopup = new Stack<AcUIPopup>();

	private const int POPUP_PANEL_DEPTH = 20;
	/// <summary>
	/// 0 means unset: the getter substitutes POPUP_PANEL_DEPTH, so reading p_depth after
	/// construction or Clear gives 20, and assigning 0 also makes the next read return 20.
	/// </summary>
	private int _maxDepth = 0;
	/// <summary>
	/// Shared depth value; this class only supplies its starting value and resets it in Clear, and
	/// any increase comes through the setter.
	/// </summary>
	public int p_depth
	{
		get
		{
			if (_maxDepth == 0)
				_maxDepth = POPUP_PANEL_DEPTH;

			return _maxDepth;
		}
		set
		{
			_maxDepth = value;
		}
	}

	/// <summary>
	/// Each property below pairs a popup type with its prefab name; reading one instantiates and
	/// initializes the popup the first time, so a read that never shows the popup still creates its
	/// UI object.
	/// </summary>
	public AcUIL_Purchase_Popup p_purchase { get { return GetPopupUI<AcUIL_Purchase_Popup>(AcE_UIPopup_Type.Purchase, "UIL_Purchase_Popup"); } }
	public AcUIL_Simple_Purchase_Popup p_simplePurchase { get { return GetPopupUI<AcUIL_Simple_Purchase_Popup>(AcE_UIPopup_Type.SimplePurchase, "UIL_Simple_Purchase_Popup"); } }
	public AcUIL_NickChangePopup p_nickChange { get { return GetPopupUI<AcUIL_NickChangePopup>(AcE_UIPopup_Type.NickChange, "UIL_NickChangePopup"); } }
	public AcUIL_Guide_Popup p_guide { get { return GetPopupUI<AcUIL_Guide_Popup>(AcE_UIPopup_Type.Guide, "UIL_Guide_Popup"); } }
	public AcUIL_NoticePopup p_notice { get { return GetPopupUI<AcUIL_NoticePopup>(AcE_UIPopup_Type.Notice, "UIL_NoticePopup"); } }
	public AcUIL_RewardPopup p_reward { get { return GetPopupUI<AcUIL_RewardPopup>(AcE_UIPopup_Type.Reward, "UIL_RewardPopup"); } }
	public AcUIL_MailBoxRewardPopup p_mailBoxReward { get { return GetPopupUI<AcUIL_MailBoxRewardPopup>(AcE_UIPopup_Type.MailBoxReward, "UIL_MailBox_RewardPopup"); } }
	public AcUIL_CharacterDetail_Stat_Popup p_characterStat { get { return GetPopupUI<AcUIL_CharacterDetail_Stat_Popup>(AcE_UIPopup_Type.CharacterDetail_Stat, "UIL_CharacterDetail_Stat_Popup"); } }
	public AcUIL_CharacterDetail_Story_Popup p_characterStory { get { return GetPopupUI<AcUIL_CharacterDetail_Story_Popup>(AcE_UIPopup_Type.CharacterDetail_Story, "UIL_CharacterDetail_Story_Popup"); } }
	public AcUIL_CharacterDetail_Promotion_Popup p_characterPromotion { get { return GetPopupUI<AcUIL_CharacterDetail_Promotion_Popup>(AcE_UIPopup_Type.CharacterDetail_Promotion, "UIL_CharacterDetail_Promotion_Popup"); } }
	public AcUIL_CharacterDetail_Promotion_Ani_Popup p_characterPromotionAni { get { return GetPopupUI<AcUIL_CharacterDetail_Promotion_Ani_Popup>(AcE_UIPopup_Type.CharacterDetail_Promotion_Ani, "UIL_CharacterDetail_Promotion_Ani_Popup"); } }
	public AcUIL_CharacterDetail_Recover_Ani_Popup p_characterRecoverAni { get { return GetPopupUI<AcUIL_CharacterDetail_Recover_Ani_Popup>(AcE_UIPopup_Type.CharacterDetail_Recover_Ani, "UIL_CharacterDetail_Recover_Ani_Popup"); } }
	public AcUIL_Experiment_Perk_Edit_Select_Popup p_perkSelect { get { return GetPopupUI<AcUIL_Experiment_Perk_Edit_Select_Popup>(AcE_UIPopup_Type.Experiment_Perk_Edit_Select, "UIL_Experiment_Perk_Edit_Select_Popup"); } }
	public AcUIL_Experiment_Preset_Popup p_preset { get { return GetPopupUI<AcUIL_Experiment_Preset_Popup>(AcE_UIPopup_Type.Experiment_Preset, "UIL_Experiment_Preset_Popup"); } }
	public AcUIL_SettingPopup p_setting { get { return GetPopupUI<AcUIL_SettingPopup>(AcE_UIPopup_Type.Setting, "UIL_SettingPopup"); } }
	public AcUIL_TermAgreePopup p_termAgree { get { return GetPopupUI<AcUIL_TermAgreePopup>(AcE_UIPopup_Type.TermAgree, "UIL_TermAgreePopup"); } }
	public AcUIL_CodeInputPopup p_codeInput { get { return GetPopupUI<AcUIL_CodeInputPopup>(AcE_UIPopup_Type.DeviceDodeInput, "UIL_CodeInputPopup"); } }
	public AcUIL_ButtonPopup p_button { get { return GetPopupUI<AcUIL_ButtonPopup>(AcE_UIPopup_Type.Button, "UIL_ButtonPopup"); } }
	public AcUIL_GameReady_Help_Popup p_gameReadyHelp { get { return GetPopupUI<AcUIL_GameReady_Help_Popup>(AcE_UIPopup_Type.GameReadyHelp, "UIL_GameReady_Help"); } }
	public AcUIL_GameReadySetting_Perk_Popup p_gameReadySettingPerk { get { return GetPopupUI<AcUIL_GameReadySetting_Perk_Popup>(AcE_UIPopup_Type.GameReadySetting_Perk, "UIL_GameReadySetting_Perk_Popup"); } }
	public AcUIL_GameReadySetting_Potential_Popup p_gameReadySettingPotential { get { return GetPopupUI<AcUIL_GameReadySetting_Potential_Popup>(AcE_UIPopup_Type.GameReadySetting_Potential, "UIL_GameReadySetting_Potential_Popup"); } }
	public AcUIL_InviteFriend_Popup p_inviteFriend { get { return GetPopupUI<AcUIL_InviteFriend_Popup>(AcE_UIPopup_Type.InviteFriend, "UIL_InviteFriend_Popup"); } }
	public AcUIL_EventPopup p_event { get { return GetPopupUI<AcUIL_EventPopup>(AcE_UIPopup_Type.Event, "UIL_EventPopup"); } }
	public AcUIL_AdminPopup p_admin { get { return GetPopupUI<AcUIL_AdminPopup>(AcE_UIPopup_Type.Admin, "UIL_AdminPopup"); } }
	public AcUIL_RecordDetailPopup p_recordDetail { get { return GetPopupUI<AcUIL_RecordDetailPopup>(AcE_UIPopup_Type.Profile_RecordDetail, "UIL_Profile_RankRecord_Detail"); } }
	public AcUIL_SeasonReviewPopup p_seasonReview { get { return GetPopupUI<AcUIL_SeasonReviewPopup>(AcE_UIPopup_Type.Profile_SeasonReview, "UIL_SeasonalReview"); } }
	public AcUIL_SDRoomPopup p_sdRoom { get { return GetPopupUI<AcUIL_SDRoomPopup>(AcE_UIPopup_Type.SDRoom, "UIL_SDRoomPopup"); } }
	public AcUIL_SDRoomSimplePurchasePopup p_sdRoomPurchase { get { return GetPopupUI<AcUIL_SDRoomSimplePurchasePopup>(AcE_UIPopup_Type.SDRoom_SimplePopup, "UIL_SDRoom_Simple_Purchase_Popup"); } }
	public AcUIL_AglaiaPassArchivePopup p_aglaiaPassArchive { get { return GetPopupUI<AcUIL_AglaiaPassArchivePopup>(AcE_UIPopup_Type.AglaiaPassArchive, "UIL_AglaiaPass_Popup"); } }
	public AcUIL_Dictionary_AreaDetailPopup p_areaDetail { get { return GetPopupUI<AcUIL_Dictionary_AreaDetailPopup>(AcE_UIPopup_Type.AreaDetail, "UIL_Dictionary_AreaDetailPopup"); } }
	public AcUIL_Dictionary_WildAnimalsPopup p_mobDetail { get { return GetPopupUI<AcUIL_Dictionary_WildAnimalsPopup>(AcE_UIPopup_Type.MobDetail, "UIL_Dictionary_WildAnimalsDetailPopup"); } }
	public AcUIL_Dictionary_ItemDetailPopup p_itemDetail { get { return GetPopupUI<AcUIL_Dictionary_ItemDetailPopup>(AcE_UIPopup_Type.ItemDetail, "UIL_Dictionary_ItemDetailPopup"); } }
	public AcUIL_Tournament_SelectMode_Popup p_tournamentSelectMode { get { return GetPopupUI<AcUIL_Tournament_SelectMode_Popup>(AcE_UIPopup_Type.Tournament_SelectMode, "UIL_Tournament_SelectMode_Popup"); } }
	public AcUIL_BanPopup p_ban { get { return GetPopupUI<AcUIL_BanPopup>(AcE_UIPopup_Type.Ban, "UIL_BanPopup"); } }
	public AcUIL_AglaiaPassPaidPopup p_aglaiaPassPaid { get { return GetPopupUI<AcUIL_AglaiaPassPaidPopup>(AcE_UIPopup_Type.AglaiaPassPaid, "UIL_AglaiaPass_LevelPurchase"); } }
	public AcUIL_AglaiaPassBSPassPopup p_aglaiaPassBSPass { get { return GetPopupUI<AcUIL_AglaiaPassBSPassPopup>(AcE_UIPopup_Type.AglaiaPassBSPass, "UIL_AglaiaPass_BSPassPurchase"); } }
	public AcUIL_AglaiaPassStoryPopup p_aglaiaPassStory { get { return GetPopupUI<AcUIL_AglaiaPassStoryPopup>(AcE_UIPopup_Type.AglaiaPassStory, "UIL_AglaiaPass_Story_Popup"); } }
	public AcUIL_AglaiaPassStoryArchivePopup p_aglaiaPassStoryArchive { get { return GetPopupUI<AcUIL_AglaiaPassStoryArchivePopup>(AcE_UIPopup_Type.AglaiaPassStoryArchive, "UIL_AglaiaPass_Story"); } }
	public AcUIL_AglaiaPassItemReviewPopup p_aglaiaPassItemReview { get { return GetPopupUI<AcUIL_AglaiaPassItemReviewPopup>(AcE_UIPopup_Type.AglaiaPassItemReview, "UIL_AglaiaPass_Item_Popup"); } }
	public AcUIL_Quest_Help_Popup p_questHelp { get { return GetPopupUI<AcUIL_Quest_Help_Popup>(AcE_UIPopup_Type.Quest_Help, "UIL_Quest_Help_Popup"); } }
	public AcUIL_Lobby_EventBannerPopup p_eventBanner { get { return GetPopupUI<AcUIL_Lobby_EventBannerPopup>(AcE_UIPopup_Type.EventBanner, "UIL_EventBanner_Popup"); } }

	/// <summary>
	/// Offers the back action to the shown popups from newest to oldest and returns true as soon as
	/// one handles it; returns false when the stack is empty or every popup declines.
	/// </summary>
	public bool OnBack()
	{
		if (_listActivePopup != null && _listActivePopup.Count > 0)
		{
			// 현재 팝업이 소멸되는 중일 경우에는 OnBack()을 호출하지 못하도록 컬렉션을 순환
			foreach (var popup in _listActivePopup)
			{
				// Null entries are skipped rather than ending the search.
				if (popup != null && popup.OnBack())
					return true;
			}
		}

		return false;
	}

	public void Clear()
	{
		// Walks every AcE_UIPopup_Type value and destroys the game object of each cached popup;
		// entries whose value is already null are not destroyed here and are dropped by the
		// _dicPopup.Clear below.
		AcEnum.GetValues<AcE_UIPopup_Type>().ForEach(type =>
		{
			AcUIPopup popupInstance = null;
			if (_dicPopup.TryGetValue(type, out popupInstance) && popupInstance != null)
			{
				Destroy(popupInstance.gameObject);
				_dicPopup[type] = null;
				_dicPopup.Remove(type);
			}
		});

		// Resetting to 0 makes p_depth fall back to POPUP_PANEL_DEPTH on its next read.
		_maxDepth = 0;
		_dicPopup.Clear();
		// The active stack is emptied without calling any popup, so popups destroyed above leave
		// no entries behind for OnBack.
		_listActivePopup.Clear();
	}

	/// <summary>
	/// Records a popup being shown (push) or hidden (remove). Hiding the top popup is a plain Pop,
	/// and hiding one further down rebuilds the stack without it. Hiding a popup that is not on the
	/// stack, or hiding when the stack is empty, changes nothing.
	/// </summary>
	public void ActivePopup(AcUIPopup popup, bool active)
	{
		if (active)
		{
			_listActivePopup.Push(popup);
		}
		else
		{
			if (_listActivePopup.Count > 0 && _listActivePopup.Peek().Equals(popup))
			{
				_listActivePopup.Pop();
			}
			else
			{
				// Copying a Stack enumerates it top first, so remain starts with the newest popup
				// and Remove drops the topmost occurrence of this popup.
				List<AcUIPopup> remain = new List<AcUIPopup>(_listActivePopup);
				if (remain.Remove(popup))
				{
					// new Stack(IEnumerable) pushes in list order, so the list must be
					// oldest-first for the newest to end on top. Example: bottom A, B, top C;
					// hiding B gives remain [C, B, A], then [C, A], reversed to [A, C], which
					// rebuilds a stack with C on top and A below.
					remain.Reverse();
					_listActivePopup = new Stack<AcUIPopup>(remain);
				}
			}
		}
	}

	/// <summary>
	/// Returns the cached popup for type, creating it from prefName when the key is missing or its
	/// value is null. The T component is stored as AcUIPopup and Initialize is called on it
	/// straight away, so the prefab's T must be an AcUIPopup type. Initialize runs only on
	/// creation, not on every access.
	/// </summary>
	T GetPopupUI<T>(AcE_UIPopup_Type type, string prefName) where T : UnityEngine.Component
	{
		if (!_dicPopup.ContainsKey(type) || _dicPopup[type] == null)
		{
			_dicPopup[type] = LoadPoppuUI<T>(prefName) as AcUIPopup;
			_dicPopup[type].Initialize();
		}

		return _dicPopup[type] as T;
	}

	/// <summary>
	/// Instantiates the named prefab through AcResourceManager, parents it under AcUIManager's UI
	/// root and returns its T component; Unity's GetComponent gives null when the object has none.
	/// </summary>
	T LoadPoppuUI<T>(string strPrefab) where T : UnityEngine.Component
	{
		GameObject obj = AcResourceManager.Instance.LoadInstantiate<GameObject>(strPrefab);
		AcUIUtill.SetParent(obj, AcUIManager.Instance.p_goUIRoot.transform, AcUIUtill.AcE_InitializeType.ZeroPositionStays);
		return obj.GetComponent<T>();
	}

	/// <summary>
	/// True when the active stack holds at least one non-null entry; an empty stack, or one holding
	/// only null entries, gives false.
	/// </summary>
	public bool GetActivePopup()
	{
		// 하나라도 popup이 열려 있는 경우
		foreach (AcUIPopup popup in _listActivePopup)
		{
			if (popup != null)
				return true;
		}

		return false;
	}

	/// <summary>
	/// True when any entry on the active stack is of type T; null entries never match, and T can be
	/// any type, including an interface a popup implements.
	/// </summary>
	public bool GetActivePopup<T>()
	{
		// 하나라도 popup이 열려 있는 경우
		foreach (AcUIPopup popup in _listActivePopup)
		{
			if (popup is T)
				return true;
		}

		return false;
	}

}
