/*
 * Represents one member slot in the team room. It shows a member's nickname, league icon and host
 * crown, or a plus icon when the slot is empty. A click does something only when the room's
 * team-room part says the player is the owner. On an empty slot it opens the friend-invite popup.
 * On a filled slot it asks to confirm a ban, sends it over MatchingSocket, and on the socket
 * callback removes the user from the network manager's team list and empties the slot.
 */
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_GameReady_TeamRoom_Player_Item : MonoBehaviour
{
	private UITable _infoTable;

	private UISprite _tournamentTitleSprite;

	private UILabel _nicknameLabel;

	private GameObject _crownObj;

	private GameObject _inviteIconObj;

	private UISprite _rankIconSprite;

	private UISprite _rankNumberIconSprite;

	/// <summary>
	/// A null value marks the slot as empty. SetData sets it and Clear resets it.
	/// </summary>
	private MatchingUser _matchingUser;

	public bool p_isOwner { get; set; }

	private void Awake()
	{
		AcUIButton.EventClick(base.gameObject, OnClick_Btn);
		AcGameObject.FindComponent(base.gameObject, "Table_Info", ref _infoTable);
		AcGameObject.FindComponent(_infoTable.gameObject, "Sprite_TournamentTitle", ref _tournamentTitleSprite);
		AcGameObject.FindComponent(_infoTable.gameObject, "Label", ref _nicknameLabel);
		_crownObj = AcGameObject.FindChild(base.gameObject, "Sprite_Icon_Crown");
		_inviteIconObj = AcGameObject.FindChild(base.gameObject, "Sprite_Icon_Plus");
		AcGameObject.FindComponent(base.gameObject, "Sprite_Icon_Rank", ref _rankIconSprite);
		AcGameObject.FindComponent(_rankIconSprite.gameObject, "Sprite_Icon_RankNumber", ref _rankNumberIconSprite);
	}

	public void SetData(MatchingUser matchingUser)
	{
		// Clear runs first, so SetData(null) leaves an empty slot with the plus icon shown.
		Clear();
		if (matchingUser != null)
		{
			_matchingUser = matchingUser;
			_nicknameLabel.text = matchingUser.nickname;
			_infoTable.Reposition();
			League leagueByPoint = (League)GameDB.league.GetLeagueByPoint(matchingUser.rankPoint);
			_rankIconSprite.gameObject.SetActive(value: true);
			// When batchEnd is true, the NONE league icon is used and the number icon is hidden.
			// Otherwise both the icon and the level mark come from the league matched to
			// rankPoint.
			_rankIconSprite.spriteName = (matchingUser.batchEnd ? LeagueExtension.GetIconName(League.NONE) : leagueByPoint.GetIconName());
			_rankNumberIconSprite.gameObject.SetActive(!matchingUser.batchEnd);
			_rankNumberIconSprite.spriteName = (matchingUser.batchEnd ? string.Empty : GameDB.league.GetLevelMarkSprite(leagueByPoint));
			_crownObj.SetActive(matchingUser.isHost);
			_inviteIconObj.SetActive(value: false);
		}
	}

	private void Clear()
	{
		_tournamentTitleSprite.gameObject.SetActive(value: false);
		_nicknameLabel.text = string.Empty;
		_rankIconSprite.gameObject.SetActive(value: false);
		_crownObj.SetActive(value: false);
		_inviteIconObj.SetActive(value: true);
		_matchingUser = null;
	}

	private void OnClick_Btn()
	{
		// Ownership is read from the scene's team-room part, not from this item's p_isOwner.
		if (AcSingleton<AcUIManager>.Instance.p_gameReadyUI.p_partTeamRoom.p_isOwner)
		{
			if (_matchingUser == null)
			{
				AcSingleton<AcUIPopupManager>.Instance.p_inviteFriend.SetData();
			}
			else
			{
				AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.StringFormat("{0}(을)를 강퇴하시겠습니까?", _matchingUser.nickname), LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.OK_CANCEL, delegate(AcE_MESSAGE_BOX_CONFIRM_TYPE type)
				{
					// The ban is sent only after OK is chosen and only while a socket instance
					// exists.
					if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK && MatchingSocket.inst != null)
					{
						MatchingSocket inst = MatchingSocket.inst;
						string nickname = _matchingUser.nickname;
						Callback callback = delegate
						{
							// The user is removed, and the slot emptied, only if the user is still
							// in the team list when the callback runs.
							if (AcSingleton<AcNetworkManager>.Instance.p_teamRoomUserList.Contains(_matchingUser))
							{
								AcSingleton<AcNetworkManager>.Instance.p_teamRoomUserList.Remove(_matchingUser);
								SetData(null);
							}
						};
						inst.UserBan(nickname, callback);
					}
				});
			}
		}
	}
}
