/*
 * Shows the details of one selected friend and deletes that friend with a single-item server
 * request. AddFriend replaces the current selection and fills the league icon, tier mark, RP,
 * level, name, last login and title from the friend's FriendInformation and the game tables. It
 * then repositions the table. Show and Close drop the selection and return to the empty label. A
 * successful delete refreshes the shared friend list and the friend part, then calls Show.
 */
using BlackSurvival.Model;
using System.Collections.Generic;
using UnityEngine;


public class AcUIL_Community_FriendInfoBox_InfoBox : MonoBehaviour
{
	private UILabel					_lblEmpty;
	private GameObject				_goInfo;
	private UISprite				_sprRank;
	private UISprite				_sprNum;
	private UISprite				_sprTitle;
	private UILabel					_lblRP;
	private UILabel					_lblRPCount;
	private UILabel					_lblLevel;
	private UILabel					_lblLevelCount;
	private UILabel					_lblName;
	private UILabel					_lblLastLogin;
	private UILabel					_lblLastLoginTime;
	private UITable					_tb;
	/// <summary>
	/// The one selected list item, or null when nothing is selected; the delete button does nothing
	/// while it is null.
	/// </summary>
	private AcUIL_Community_FriendItem	_info;

	private void Awake()
	{
		AcGameObject.FindComponent(gameObject, "Label_InfoNoData", ref _lblEmpty);
		GameObject	obj = AcUIButton.EventClick(gameObject, "Button_Delete", OnClick_Btn_Delete, AcE_SOUND_FX_TYPE.UI_BTN);
		AcSingleton<AcUIManager>.Instance.SetUILabel(obj, "Label", "SB_CM_024", true);

		_goInfo = AcGameObject.FindChild(gameObject, "Info");
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_InfoTitle", "SB_CM_057", true);
		_lblEmpty.text = LocalizationDB.Dynamic("SB_CM_050");

		AcGameObject.FindComponent(_goInfo, "Table",				ref _tb);
		AcGameObject.FindComponent(_goInfo, "Sprite_Rank",			ref _sprRank);			// 티어 이미지
		AcGameObject.FindComponent(_goInfo, "Sprite_Number",		ref _sprNum);			// 티어 레벨 이미지
		AcGameObject.FindComponent(_goInfo, "Sprite_TournamentTitle",ref _sprTitle);		// 토너먼트 타이틀
		AcGameObject.FindComponent(_goInfo, "Label_RP",				ref _lblRP);
		AcGameObject.FindComponent(_goInfo, "Label_RPCount",		ref _lblRPCount);
		AcGameObject.FindComponent(_goInfo, "Label_Lv",				ref _lblLevel);
		AcGameObject.FindComponent(_goInfo, "Label_LvCount",		ref _lblLevelCount);
		AcGameObject.FindComponent(_goInfo, "Label_NicName",		ref _lblName);
		AcGameObject.FindComponent(_goInfo, "Label_FinalConnection",ref _lblLastLogin);
		AcGameObject.FindComponent(_goInfo, "Label_Date",			ref _lblLastLoginTime);
	}

	public void Show()
	{
		InitData();

		if (_lblEmpty != null)
		{
			_lblEmpty.gameObject.SetActive(true);
		}

		if (_goInfo != null)
		{
			_goInfo.SetActive(false);
		}
	}

	public void Close()
	{
		InitData();
	}

	private void InitData()
	{
		if (_info != null)
		{
			_info.SelectUI(false);
		}
		_info = null;
	}

	public void AddFriend(AcUIL_Community_FriendItem item)
	{
		// Clearing first removes the selection mark from the previously shown friend before the
		// new one is marked.
		InitData();
		_info = item;
		// A null item only clears the old selection; the info view keeps whatever visibility it
		// had.
		if (_info == null)
		{
			return;
		}

		_info.SelectUI(true);
		_goInfo.SetActive(true);
		_lblEmpty.gameObject.SetActive(false);
		FriendInformation	info = _info.p_info;

		// When the league has no table entry, both the league icon and the tier mark are hidden.
		LeagueData	data = GameDB.league.Find(info.league);
		if (data != null)
		{
			_sprRank.gameObject.SetActive(true);
			_sprNum.gameObject.SetActive(true);
			// For isBatch the icon uses League.NONE, but the tier mark still comes from the
			// league's table entry.
			if (info.isBatch)
			{
				_sprRank.spriteName = LeagueExtension.GetIconName(League.NONE);
			}
			else
			{
				_sprRank.spriteName = LeagueExtension.GetIconName(info.league);
			}
			_sprNum.spriteName	= data.GetLevelMarkSprite();
		}
		else
		{
			_sprRank.gameObject.SetActive(false);
			_sprNum.gameObject.SetActive(false);
		}

		_lblRP.text			= "RP";
		// The flag is true for any league that is not a herbivore league. The label shows "-" for
		// herbivore leagues or isBatch, and the converted score otherwise.
		int	score = GameDB.league.GetPointFromServer(!info.league.IsHerbivoreLeague(), info.rankPoint);
		_lblRPCount.text	= info.league.IsHerbivoreLeague() || info.isBatch ? "-" : score.ToString();
		_lblLevel.text		= "Lv";
		_lblLevelCount.text	= info.researcherLv.ToString();
		_lblName.text		= info.nickname;
		_lblLastLogin.text	= LocalizationDB.Dynamic("SB_CM_021");
		// The year is written as is; month, day, hour and minute are padded to two digits, so
		// month 3 and minute 7 print as 03 and 07.
		_lblLastLoginTime.text	= string.Format("{0}. {1:00}. {2:00} {3:00}:{4:00}",
				info.lastLoginDtm.Year,
				info.lastLoginDtm.Month,
				info.lastLoginDtm.Day,
				info.lastLoginDtm.Hour,
				info.lastLoginDtm.Minute);

		ResearcherTitleType titleData = GameDB.product.FindResearcherTitle(info.researcherTitleCode);
		// The title sprite appears only when a title is found and its code is positive.
		if (titleData != null && titleData.p_code > 0)
		{
			_sprTitle.gameObject.SetActive(true);
			_sprTitle.spriteName = titleData.p_texture;
		}
		else
		{
			_sprTitle.gameObject.SetActive(false);
		}

		// Runs after the sprites are toggled so the table lays out only the children now visible.
		_tb.Reposition();
	}

	private void OnClick_Btn_Delete()
	{
		if (_info == null)
		{
			return;
		}

		AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10.0f);
		RequestDelegate.request<CommunityApi.FriendListResult>(
			CommunityApi.DeleteFriends(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, new List<long>() { _info.p_info.friendUserNum }),
			(error, result) =>
		{
			AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10.0f);
			if (error != null)
			{
				AcLogger.LogError(error.message);
				// Only this error type shows a message box; any error leaves the selection in
				// place.
				if (error.errorType == ErrorType.NO_MORE_DELETE_FRIEND)
				{
					AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("SB_CM_051", AcE_MESSAGE_BOX_TYPE.OK, (Callback_MESSAGE_BOX)null);
				}
				return;
			}
			// Cleared before the replacement, so a null userFriendList leaves the shared list
			// empty.
			AcSingleton<AcPlayerInfo>.Instance.p_listFriends.Clear();
			if (result.userFriendList != null)
			{
				AcSingleton<AcPlayerInfo>.Instance.p_listFriends = result.userFriendList;
				AcSingleton<AcPlayerInfo>.Instance.p_listFriends.Sort(AcSingleton<AcPlayerInfo>.Instance.SortByDateTime);
			}
			AcSingleton<AcUIManager>.Instance.p_communityUI.p_partFriend.SetUI();
			Show();
		});
	}
}
