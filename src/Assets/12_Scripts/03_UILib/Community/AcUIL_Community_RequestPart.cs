/*
 * A scroll-view row that shows one received request, either a friend add or a game invite, and
 * lets the player accept or reject it. SetData keeps the request and fills the labels. The Y/N
 * buttons branch on requestType into one of four request wrappers, and each wrapper shows the
 * loading indicator and sends a CommunityApi call bound to its own OnResp_ handler. Each handler
 * hides the indicator, then either handles the error or replaces the shared p_listReceiveRequests
 * on AcPlayerInfo with the server's list. Accepting an invite also stores the room key and an
 * invited flag, then opens the game-ready scene through OpenReadyView.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;
using BlackSurvival.Model;

public class AcUIL_Community_RequestItem : AcUIScrollViewItem
{
    #region member variable

    UILabel _lblDesc = null;
    UILabel _lblTag  = null;
    UILabel _lblTime = null;

    /// <summary>
    /// Set by SetData and read by every button and response handler, so those handlers assume
    /// SetData has already run with a RequestInformation.
    /// </summary>
    RequestInformation _info = null;
    #endregion

    // Use this for initialization
    override protected void _Init()
    {
        // The children are found by name, so these names must match the row's prefab hierarchy.
        AcGameObject.FindComponent(this.gameObject, "Label_Desc", ref _lblDesc);
        AcGameObject.FindComponent(this.gameObject, "Label_Tag", ref _lblTag);
        AcGameObject.FindComponent(this.gameObject, "Label_Time", ref _lblTime);

        GameObject go = null;
        // 받기
        go = AcUIButton.EventClick(this.gameObject, "Btn_Y", this.OnClick_Btn_Y);
        // EventClick returns the button object, and its child "Label" gets the localized key's
        // text.
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label", "SB_CM_003");
        // 거절
        go = AcUIButton.EventClick(this.gameObject, "Btn_N", this.OnClick_Btn_N);
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label", "SB_CM_004");
    }

    public override void SetData(object data)
    {
        // The `as` cast yields null for any other type. On that early return, _info is cleared,
        // but the labels keep whatever they showed before.
        _info = data as RequestInformation;

        if (_info == null) return;
        // The mode arrives as a number. It is cast to PlayMode here for its display name, and
        // again when an accepted invite opens the ready view.
        PlayMode playMode = (PlayMode)_info.mode;

        _lblDesc.text = _info.requestType.GetLabel(_info.senderNickname, playMode.GetName());
        _lblTime.text = DateTimeString.GetElapsedTime(_info.addDtm);
        _lblTag.text  = _info.requestType.GetTitle();
    }

    #region event
    /// <summary>
    /// Only FRIEND_ADD and GAME_INVITE are handled, so any other request type makes both buttons do
    /// nothing.
    /// </summary>
    void OnClick_Btn_Y()
    {
        if (_info.requestType == RequestType.FRIEND_ADD)
        {
            //친구수락
            this.RequestAcceptFriend();
        }
        else if (_info.requestType == RequestType.GAME_INVITE)
        {
            //팀방수락
            this.RequestAcceptInvite();
        }
    }
    void OnClick_Btn_N()
    {
        if (_info.requestType == RequestType.FRIEND_ADD)
        {
            //친구거절
            this.RequestRejectFriend();
        }
        else if (_info.requestType == RequestType.GAME_INVITE)
        {
            //팀방 거절
            this.RequestRejectInvite();
        }
    }
    #endregion

    #region private methods - request wrapper

    /// <summary>
    /// Friend wrappers send the player's userNum with the sender's userNum, while invite wrappers
    /// send the request's requestMatchingkey instead.
    /// </summary>
    void RequestRejectFriend()
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10.0f); //연결에 실패하였습니다.@#@다시시도
        //request
        RequestDelegate.request<CommunityApi.RequestListResult>(CommunityApi.RejectAddFriend(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, _info.sendUserNum), OnResp_RejectFriend);
    }

    void RequestAcceptFriend()
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10.0f); //연결에 실패하였습니다.@#@다시시도
        //request
        RequestDelegate.request<CommunityApi.RequestListResult>(CommunityApi.AcceptAddFriend(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, _info.sendUserNum), OnResp_AcceptFriend);
    }

    void RequestRejectInvite()
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10.0f); //연결에 실패하였습니다.@#@다시시도
        //request
        RequestDelegate.request<CommunityApi.RequestListResult>(CommunityApi.RejectRoom(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, _info.requestMatchingkey), OnResp_RejectInvite);
    }


    void RequestAcceptInvite()
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10.0f); //연결에 실패하였습니다.@#@다시시도
        //request
        RequestDelegate.request<CommunityApi.RequestListResult>(CommunityApi.AcceptRoom(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, _info.requestMatchingkey), OnResp_AcceptInvite);
    }

    /// <summary>
    /// The request is removed from the shared list by its index only when the OK box is confirmed.
    /// This method does not refresh the list UI itself.
    /// </summary>
    void AcceptErrorPopup(long index, String msg)
    {
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(msg, AcE_MESSAGE_BOX_TYPE.OK, (AcE_MESSAGE_BOX_CONFIRM_TYPE type)=>
        {
            AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests.RemoveAll(data => data.index == index);
        });
    }

    /// <summary>
    /// A dead entering character stops here with a message. Otherwise the network manager is asked
    /// whether the mode can be entered, and the scene change happens only inside that callback.
    /// </summary>
    void OpenReadyView(PlayMode playMode)
    {
        if (AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.IsDead())
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("회복 단계부터\\n출전이 가능합니다.");
            return;
        }

        AcSingleton<AcNetworkManager>.Instance.CheckModeEnable(playMode, (bool isEnterable) =>
        {
            if (isEnterable)
            {
                AcSingleton<AcPlayerInfo>.Instance.p_PlayMode = playMode;
                AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_GameReady, AcE_UI_PART.L_GameReady_MultiPlay);

                // TEAM maps to Team_Together, HIDDEN to Private and TEAM_PRIVATE to Team_Private.
                // Any other mode changes the scene without choosing a multiplay sub-mode.
                if (playMode == PlayMode.TEAM)
                {
                    AcSingleton<AcUIManager>.Instance.p_gameReadyUI.ShowMultyPlayMode(AcUIL_GameReadyPart_MultiPlay.AcE_PLAY_MODE.Team_Together);
                }
                else if (playMode == PlayMode.HIDDEN)
                {
                    AcSingleton<AcUIManager>.Instance.p_gameReadyUI.ShowMultyPlayMode(AcUIL_GameReadyPart_MultiPlay.AcE_PLAY_MODE.Private);
                }
                else if (playMode == PlayMode.TEAM_PRIVATE)
                {
                    AcSingleton<AcUIManager>.Instance.p_gameReadyUI.ShowMultyPlayMode(AcUIL_GameReadyPart_MultiPlay.AcE_PLAY_MODE.Team_Private);
                }
            }
            else
            {
                // When the mode is not enterable, the player gets no message; the event is only
                // logged.
                AcLogger.DebugHighlight("[LobbyNormalPanel.OnClick] is not enterable.");
            }
        });
    }

    #endregion

    #region response

    /// <summary>
    /// On error, the row is dropped locally by index and logged, but UpdateList is not called. On
    /// success, the server's list replaces the local one, is sorted, and the handled index is
    /// removed. For example, if the server returns [A, B] and B.index equals _info.index, the list
    /// becomes [A].
    /// </summary>
    void OnResp_RejectFriend(RequestDelegateError err, CommunityApi.RequestListResult res)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10.0f);
        if (err != null)
        {
            // 서버 응답 실패 시 로컬에서 삭제
            AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests.RemoveAll(data => data.index == _info.index);
            AcLogger.LogError(err.message);
            return;
        }

        // Clear empties the old list object before it is replaced, so other holders of that object
        // see it empty. A null server list also leaves the shared list empty.
        AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests.Clear();
        if (res.userRequestList != null)
        {
            AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests = res.userRequestList;
            AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests.Sort(AcSingleton<AcPlayerInfo>.Instance.SortByDateTime);
            AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests.RemoveAll(data => data.index == _info.index);
        }
        AcSingleton<AcUIManager>.Instance.p_communityUI.p_partRequest.UpdateList();
    }

    void OnResp_AcceptFriend(RequestDelegateError err, CommunityApi.RequestListResult res)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10.0f);
        if (err != null)
        {
            // Each known errorType shows a localized popup that removes the request once
            // confirmed. Error types not listed here are only logged.
            if (err.errorType == ErrorType.ALREADY_CANCELED_REQUE)
            {
                AcceptErrorPopup(_info.index, LocalizationDB.Dynamic("SB_CM_012"));
            }
            else if (err.errorType == ErrorType.FULL_COUNT_FRIEND)
            {
                // The sender's nickname is taken from the shared list entry with the same index.
                // If no entry is found, a generic message without the name is shown instead.
                RequestInformation request = AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests.Find(data => data.index == _info.index);
                if (request == null)
                {
                    AcceptErrorPopup(_info.index, LocalizationDB.Dynamic("SB_CM_013"));
                }
                else
                {
                    AcceptErrorPopup(_info.index, LocalizationDB.StringFormat("SB_CM_065", request.senderNickname));
                }
            }
            else if (err.errorType == ErrorType.NO_MORE_ADD_FRIEND)
            {
                AcceptErrorPopup(_info.index, LocalizationDB.Dynamic("SB_CM_013"));
            }
            else if (err.errorType == ErrorType.ALREADY_REGISTED_FRIEND)
            {
                AcceptErrorPopup(_info.index, LocalizationDB.Dynamic("SB_CM_059"));
            }
            else if (err.errorType == ErrorType.REJECT_ADD_FRIEND_STATUS_USER)
            {
                AcceptErrorPopup(_info.index, LocalizationDB.Dynamic("SB_CM_045"));
            }

            AcLogger.LogError(err.message);
            return;
        }

        // The success path matches the reject-friend handler: clear, replace, sort, drop the
        // handled index, then refresh.
        AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests.Clear();
        if (res.userRequestList != null)
        {
            AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests = res.userRequestList;
            AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests.Sort(AcSingleton<AcPlayerInfo>.Instance.SortByDateTime);
            AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests.RemoveAll(data => data.index == _info.index);
        }
        AcSingleton<AcUIManager>.Instance.p_communityUI.p_partRequest.UpdateList();
    }

    /// <summary>
    /// This handler does not clear before assigning. Instead, the else branch clears when the
    /// server list is null, so the resulting contents match the other handlers.
    /// </summary>
    void OnResp_RejectInvite(RequestDelegateError err, CommunityApi.RequestListResult res)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10.0f);
        if (err != null)
        {
            // 서버 응답 실패 시 로컬에서 삭제
            AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests.RemoveAll(data => data.index == _info.index);
            AcLogger.LogError(err.message);
            return;
        }

        if (res.userRequestList != null)
        {
            AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests = res.userRequestList;
            AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests.Sort(AcSingleton<AcPlayerInfo>.Instance.SortByDateTime);
            AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests.RemoveAll(data => data.index == _info.index);
        }
        else
        {
            AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests.Clear();
        }
        AcSingleton<AcUIManager>.Instance.p_communityUI.p_partRequest.UpdateList();
    }

    /// <summary>
    /// The accept-invite handler differs from the other three. Its success path does not remove the
    /// accepted request and does not call UpdateList; it moves into the game-ready flow instead.
    /// </summary>
    void OnResp_AcceptInvite(RequestDelegateError err, CommunityApi.RequestListResult res)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10.0f);
        if (err != null)
        {
            if (err.errorType == ErrorType.CANNOT_FIND_GAME_ROOM)
            {
                AcceptErrorPopup(_info.index, LocalizationDB.Dynamic("SB_CM_012"));
            }
            else if (err.errorType == ErrorType.FULL_GAME_ROOM)
            {
                // While a ready room is in progress, a plain message is shown and the method
                // returns without logging and without removing the request.
                if (AcSingleton<AcBroadcastManager>.Instance.IsReadyRoomProgress)
                {
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("대기방이 가득 찼습니다");
                    return;
                }
                AcceptErrorPopup(_info.index, LocalizationDB.Dynamic("SB_CM_012"));
            }

            AcLogger.LogError(err.message);
            return;
        }

        AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests.Clear();
        if (res.userRequestList != null)
        {
            AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests = res.userRequestList;
            AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests.Sort(AcSingleton<AcPlayerInfo>.Instance.SortByDateTime);
        }

        // The room key and the invited flag are stored before OpenReadyView, whose scene change
        // runs later in the mode-check callback.
        AcSingleton<AcNetworkManager>.Instance.secretRoomKey = _info.requestMatchingkey;
        AcSingleton<AcPlayerInfo>.Instance.p_Invited = true;
        OpenReadyView((PlayMode)_info.mode);
    }

    #endregion
}
