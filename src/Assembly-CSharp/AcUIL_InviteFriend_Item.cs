/*
 * One friend row in the invite list, showing a league icon, a nickname and an invite button.
 * Invites are tracked in a set kept on the player info, not in the row. Rows built again for the
 * same friend therefore keep showing "초대 완료", and a second click sends nothing. The request
 * carries the player's user number, the friend's, the room key and the play mode.
 */
using BlackSurvival.Model;
using UnityEngine;

// A friend in the invite popup: its league and nickname, and the button that invites it into the player's room
// (the room code and mode the player is in); once invited, the button is spent.
public class AcUIL_InviteFriend_Item : AcUIScrollViewItem
{
    protected override void _Init()
    {
        AcGameObject.FindComponent<UILabel>(gameObject, "Label_Nickname", ref _nicknameLabel);
        AcGameObject.FindComponent<UISprite>(gameObject, "Sprite_League", ref _leagueSprite);
        _inviteBtn = AcUIButton.EventClick(gameObject, "Btn_Invite", OnClick_Btn_Invite, AcE_SOUND_FX_TYPE.UI_BTN);
        AcGameObject.FindComponent<UILabel>(_inviteBtn, "Label", ref _inviteLabel);
    }

    public override void SetData(object data)
    {
        // Data that is not FriendInformation leaves the row as it was.
        _friend = data as FriendInformation;
        if (_friend == null)
            return;
        _nicknameLabel.text = _friend.nickname;
        // Friends with isBatch set show the NONE league icon instead of their league.
        _leagueSprite.spriteName = _friend.isBatch ? League.NONE.GetIconName() : _friend.league.GetIconName();
        UpdateButton();
    }

    private bool IsInvited()
    {
        return AcSingleton<AcPlayerInfo>.Instance.p_listInvitedFriends.Contains(_friend.friendUserNum);
    }

    private void UpdateButton()
    {
        _inviteLabel.text = LocalizationDB.Dynamic(IsInvited() ? "초대 완료" : "초대");
    }

    private void OnClick_Btn_Invite()
    {
        // Guards against a second request for an already-invited friend.
        if (_friend == null || IsInvited())
            return;
        // Shows the loading overlay while the request runs; the callback hides it on both the
        // success and the error path.
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);
        RequestDelegate.request<CommunityApi.RequestListResult>(CommunityApi.InviteRoom(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, _friend.friendUserNum,
            AcSingleton<AcNetworkManager>.Instance.secretRoomKey, (int)AcSingleton<AcPlayerInfo>.Instance.p_PlayMode), (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
            if (err != null)
            {
                ApiErrorHandler.OnServerError(err.errorType, err.errorAction, err.message);
                return;
            }
            // Only a successful reply marks the friend, so a failed invite can be tried again.
            AcSingleton<AcPlayerInfo>.Instance.p_listInvitedFriends.Add(_friend.friendUserNum);
            UpdateButton();
        });
    }

    private FriendInformation _friend;
    private UILabel _nicknameLabel;
    private UISprite _leagueSprite;
    private GameObject _inviteBtn;
    private UILabel _inviteLabel;
}
