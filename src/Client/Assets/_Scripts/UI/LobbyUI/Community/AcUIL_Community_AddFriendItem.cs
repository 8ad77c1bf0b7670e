/*
 * A scroll-list row for one friend request the player has sent, showing the receiver's nickname,
 * title, rank icon and elapsed time, with a button to cancel the request. SetData binds a
 * RequestInformation, and the cancel handler sends the cancel to the server, updates the player's
 * sent-request list and redraws the add-friend part's list.
 */
using BlackSurvival.Model;

public class AcUIL_Community_AddFriendItem : AcUIScrollViewItem
{
    private UILabel _lblNicName = null;
    private UISprite _sprTitle = null;
    private UISprite _sprRank = null;
    private UILabel _lblLastLogin = null;

    private RequestInformation _info = null;
    public RequestInformation p_info
    {
        get
        {
            return _info;
        }
    }

    protected override void _Init()
    {
        AcGameObject.FindComponent(gameObject, "Label_NicName", ref _lblNicName);
        AcGameObject.FindComponent(gameObject, "Label_FinalConnection", ref _lblLastLogin);
        AcGameObject.FindComponent(gameObject, "Sprite_TournamentTitle", ref _sprTitle);
        AcGameObject.FindComponent(gameObject, "Sprite_Rank", ref _sprRank);
        AcUIButton.EventClick(gameObject, "Btn_Cancel", OnClick_Btn_Cancel, AcE_SOUND_FX_TYPE.UI_BTN);
    }

    public override void SetData(object data)
    {
        // Null or any other data type leaves the row unbound and its widgets as they were.
        _info = data as RequestInformation;
        if (_info == null)
        {
            return;
        }

        ResearcherTitleType resenritType = GameDB.product.FindResearcherTitle(_info.researcherTitleCode);
        // The title sprite shows only for a known title with a positive code; code 0 or an unknown
        // code hides it.
        if (resenritType != null && resenritType.p_code > 0)
        {
            _sprTitle.gameObject.SetActive(true);
            _sprTitle.spriteName = resenritType.p_texture;
        }
        else
        {
            _sprTitle.gameObject.SetActive(false);
        }

        _lblNicName.text = _info.nickname;

        // Elapsed time is measured from addDtm.
        _lblLastLogin.text = DateTimeString.GetElapsedTime(_info.addDtm);
        // When isBatch is true, the NONE league icon is shown instead of the player's league.
        _sprRank.spriteName = (_info.isBatch == true) ? LeagueExtension.GetIconName(League.NONE) : LeagueExtension.GetIconName(_info.league);
    }

    private void OnClick_Btn_Cancel()
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);

        RequestDelegate.request<CommunityApi.RequestListResult>(CommunityApi.CancelAddFriend(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, _info.recieveUserNum), (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false);

            // For the already-canceled and already-accepted errors, the request is dropped from
            // the local list after the message, but the handler returns here before SendListUI
            // runs.
            if (err != null)
            {
                if (err.errorType == ErrorType.ALREADY_CANCELED_REQUE)
                {
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("SB_CM_012", AcE_MESSAGE_BOX_TYPE.OK);
                    AcSingleton<AcPlayerInfo>.Instance.p_listSendRequests.RemoveAll(data => data.recieveUserNum == _info.recieveUserNum);
                }

                if (err.errorType == ErrorType.ALREADY_ACCEPT_FRIEND)
                {
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("SB_CM_060", AcE_MESSAGE_BOX_TYPE.OK);
                    AcSingleton<AcPlayerInfo>.Instance.p_listSendRequests.RemoveAll(data => data.recieveUserNum == _info.recieveUserNum);
                }

                AcLogger.LogError(err.message);
                return;
            }

            // On success the server list replaces the local one, is sorted by date, and any entry
            // for this receiver is removed; a null list empties the local list.
            if (res.userRequestList != null)
            {
                AcSingleton<AcPlayerInfo>.Instance.p_listSendRequests = res.userRequestList;
                AcSingleton<AcPlayerInfo>.Instance.p_listSendRequests.Sort(AcSingleton<AcPlayerInfo>.Instance.SortByDateTime);
                AcSingleton<AcPlayerInfo>.Instance.p_listSendRequests.RemoveAll(data => data.recieveUserNum == _info.recieveUserNum);
            }
            else
            {
                AcSingleton<AcPlayerInfo>.Instance.p_listSendRequests.Clear();
            }

            // The list is redrawn only after the local sent-request list has been updated.
            AcSingleton<AcUIManager>.Instance.p_communityUI.p_partAddFriend.SendListUI();
        });
    }
}
