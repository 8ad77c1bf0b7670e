/*
 * Runs the add-friend panel of the community screen: it shows one randomly chosen recommended
 * user, the list of friend requests this player has sent, and a nickname search. _ChangePart
 * resets the widgets and fetches sent requests and recommendations in one call. It stores both in
 * the shared AcPlayerInfo lists, filters the recommendations against the sent, friend and received
 * lists held there, and redraws through SetRecommendInfo and SendListUI. The search button and the
 * request button each make their own server call. A successful request re-syncs the sent list and
 * picks a new recommendation the same way.
 */
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_CommunityPart_AddFriend : AcUIPart
{
    /// <summary>
    /// Hint text for the empty search input. Awake fills it from localization, and it is reapplied
    /// whenever the input is reset.
    /// </summary>
    private string _emptyNickName = string.Empty;

    /// <summary>
    /// Recommended user currently on display. It is null when the filtered recommendation list is
    /// empty, and SetRecommendInfo then shows the empty-state label. OnClick_Btn_Apply sends its
    /// friend request to this user.
    /// </summary>
    private FriendInformation _recommend;

    public FriendInformation p_recommendFriend
    {
        get { return _recommend; }
    }

    private UIInput _input;
    /// <summary>
    /// _goEmpty covers the search result area, _goListEmpty the sent-request list, and
    /// _goRecommendEmpty the recommendation slot.
    /// </summary>
    private GameObject _goEmpty;
    private GameObject _goListEmpty;
    private GameObject _goRecommendEmpty;
    private GameObject _goRecommendItem;
    private AcUIL_Community_SearchInfo _searchInfo;

    private AcUIScrollView _scr;

    //Recommend
    private UILabel _lblNicName;
    private UISprite _sprRank;
    private UISprite _sprTitle;

    //----------------------------------------------------------------
    // MonoBehaviour
    //----------------------------------------------------------------
    private void Awake()
    {
        AcGameObject.FindComponent<UIInput>(gameObject, "Input", ref _input);
        AcGameObject.FindComponent<AcUIL_Community_SearchInfo>(gameObject, "UserInfo", ref _searchInfo);
        AcGameObject.FindComponent<AcUIScrollView>(gameObject, "ScrollView", ref _scr);

        // The scroll view gets its item prefab here, before SendListUI binds the sent list to it.
        _scr.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_Community_AddFriendItem"));

        //label
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_RecommendTitle", "SB_CM_033");
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_ListTitle", "SB_CM_035");
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Search", "SB_CM_056");
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Result", "SB_CM_036");

        // SetUILabel returns the label component, so its GameObject is kept for toggling the
        // empty-state text later.
        _goEmpty = AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Empty", "SB_CM_040").gameObject;
        _goListEmpty = AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_NoData", "SB_CM_038").gameObject;
        _goRecommendEmpty = AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_RecommendEmpty", "SB_CM_037").gameObject;
        // Only stored here; _ChangePart and the search reset put it into the input's defaultText.
        _emptyNickName = LocalizationDB.Dynamic("SB_CM_039");

        //Recommend
        _goRecommendItem = AcGameObject.FindChild(gameObject, "Recommend_Item");
        // Rank, title and nickname widgets sit under the recommendation item, so they are looked
        // up from it rather than from the panel root.
        AcGameObject.FindComponent<UISprite>(_goRecommendItem, "Sprite_Rank", ref _sprRank);
        AcGameObject.FindComponent<UISprite>(_goRecommendItem, "Sprite_TournamentTitle", ref _sprTitle);
        AcGameObject.FindComponent<UILabel>(_goRecommendItem, "Label_NicName", ref _lblNicName);

        //Btn
        AcUIButton.EventClick(gameObject, "Btn_Search", OnClick_Btn_Search);
        // EventClick returns the button object, which is then used to localize the button's own
        // child label.
        GameObject goBtn = AcUIButton.EventClick(gameObject, "Btn_Request", OnClick_Btn_Apply);
        AcSingleton<AcUIManager>.Instance.SetUILabel(goBtn, "Label", "SB_CM_034");
    }

    private void Start()
    {
    }

    //----------------------------------------------------------------
    // Override
    //----------------------------------------------------------------
    public override void _ChangePart()
    {
        // Clears leftover search text and results so each visit starts with an empty search. The
        // recommendation item stays hidden until the server reply arrives.
        _input.defaultText = _emptyNickName;
        _input.value = string.Empty;

        _goListEmpty.SetActive(true);
        _searchInfo.gameObject.SetActive(false);
        _goRecommendItem.SetActive(false);
        _goEmpty.SetActive(true);

        // Fetches sent requests and recommendations together. All state below is written only in
        // this callback, so the panel shows its empty states until the reply returns.
        RequestDelegate.request<CommunityApi.RequestsAndRecommendsResult>(CommunityApi.AllSendRequests(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum),
        (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false);

            // On failure the cached lists are left as they were and the view is not redrawn.
            if (err != null)
            {
                AcLogger.LogError(err.message);
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("서버 요청이 실패했습니다.\\n네트워크 상태를 점검해주세요."), LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK);
                return;
            }

            // Clearing first means a null request list leaves the cache empty; a non-null one
            // replaces the list reference outright.
            AcSingleton<AcPlayerInfo>.Instance.p_listSendRequests.Clear();
            if (res.userRequestList != null)
            {
                AcSingleton<AcPlayerInfo>.Instance.p_listSendRequests = res.userRequestList;
                AcSingleton<AcPlayerInfo>.Instance.p_listSendRequests.Sort(AcSingleton<AcPlayerInfo>.Instance.SortByDateTime);
            }

            if (res.userFriendList != null)
            {
                // The three RemoveAll passes below read the friend and received-request lists as
                // last stored in AcPlayerInfo; this callback does not reload them. Example:
                // recommendations [A,B,C,D] with a sent request to B and an existing friend C
                // leave [A,D].
                AcSingleton<AcPlayerInfo>.Instance.p_listRecommends = res.userFriendList;
                AcSingleton<AcPlayerInfo>.Instance.p_listRecommends.Sort(AcSingleton<AcPlayerInfo>.Instance.SortByDateTime);

                //Own Friend[from me]에서 이미 친구신청 한 항목 제외
                AcSingleton<AcPlayerInfo>.Instance.p_listRecommends.RemoveAll((data) =>
                {
                    return AcSingleton<AcPlayerInfo>.Instance.p_listSendRequests.Exists(x => x.recieveUserNum == data.friendUserNum);
                });

                //Own Friend[to me, from me]에서 추천 친구목록 항목 제외
                AcSingleton<AcPlayerInfo>.Instance.p_listRecommends.RemoveAll((data) =>
                {
                    return AcSingleton<AcPlayerInfo>.Instance.p_listFriends.Exists(x => x.friendUserNum == data.friendUserNum);
                });

                //Recieve Friend[to me]에서 이미 추친되있는 항목 제외
                AcSingleton<AcPlayerInfo>.Instance.p_listRecommends.RemoveAll((data) =>
                {
                    return AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests.Exists(x => x.sendUserNum == data.friendUserNum);
                });

                // Picks one remaining recommendation at random. The int overload of Random.Range
                // excludes its maximum, so with 3 entries the index is 0, 1 or 2.
                if (AcSingleton<AcPlayerInfo>.Instance.p_listRecommends.Count <= 0)
                {
                    _recommend = null;
                }
                else
                {
                    int index = UnityEngine.Random.Range(0, AcSingleton<AcPlayerInfo>.Instance.p_listRecommends.Count);
                    _recommend = AcSingleton<AcPlayerInfo>.Instance.p_listRecommends[index];
                }
            }
            else
            {
                // With no recommendation data the old cache is emptied, so the later re-pick in
                // OnClick_Btn_Apply finds nothing stale.
                AcSingleton<AcPlayerInfo>.Instance.p_listRecommends.Clear();
                _recommend = null;
            }


            // The recommendation is chosen first, then both widgets redraw; SendListUI reads the
            // sent list just stored.
            SetRecommendInfo();
            SendListUI();
        });
    }

    public override void _ClosePart()
    {
        // Blanks the recommendation's rank icon and nickname when leaving the panel; the title
        // sprite and the cached lists stay as they are.
        _sprRank.spriteName = string.Empty;
        _lblNicName.text = string.Empty;
    }

    public override bool _OnBack()
    {
        return false;
    }

    //----------------------------------------------------------------
    // Public Func
    //----------------------------------------------------------------
    public void SendListUI()
    {
        // For an empty sent list the scroll view is hidden entirely instead of being bound to zero
        // items.
        if (AcSingleton<AcPlayerInfo>.Instance.p_listSendRequests.Count <= 0)
        {
            _goListEmpty.SetActive(true);
            _scr.gameObject.SetActive(false);
            return;
        }

        _goListEmpty.SetActive(false);
        _scr.gameObject.SetActive(true);
        // Binds the shared list itself; RePosition then lays the items out again after the data
        // change.
        _scr.SetData<RequestInformation>(AcSingleton<AcPlayerInfo>.Instance.p_listSendRequests);
        _scr.RePosition();
    }

    //----------------------------------------------------------------
    // Private Func
    //----------------------------------------------------------------
    private void SetRecommendInfo()
    {
        if (_recommend == null)
        {
            _goRecommendEmpty.SetActive(true);
            _goRecommendItem.SetActive(false);
            return;
        }

        _goRecommendEmpty.SetActive(false);
        _goRecommendItem.SetActive(true);

        _lblNicName.text = _recommend.nickname;

        // Users flagged isBatch get the NONE league icon instead of their own league's icon.
        if (_recommend.isBatch)
        {
            _sprRank.spriteName = League.NONE.GetIconName();
        }
        else 
        {
            _sprRank.spriteName = _recommend.league.GetIconName();
        }

        //Title
        ResearcherTitleType researcherTitle = GameDB.product.FindResearcherTitle(_recommend.researcherTitleCode);
        // The title sprite is shown only when the code resolves to a title with a positive code.
        // An unknown code, or code 0, hides it.
        if (researcherTitle != null && researcherTitle.p_code > 0)
        {
            _sprTitle.gameObject.SetActive(true);
            _sprTitle.spriteName = researcherTitle.p_texture;
        }
        else
        {
            _sprTitle.gameObject.SetActive(false);
        }
        
    }

    //----------------------------------------------------------------
    // Callback
    //----------------------------------------------------------------

    private void OnClick_Btn_Search()
    {
        // Hides any previous result before validating, so a rejected or failed search leaves the
        // empty state on screen.
        _goEmpty.SetActive(true);
        _searchInfo.gameObject.SetActive(false);

        // IsException returns true when the typed nickname is rejected, and the search then stops
        // here.
        if (NicknameCheck.IsException(_input.value, () => 
        {
            //ok 버튼 클릭 시, 초기화
            _input.value = string.Empty;
        }))
        {
            return;
        }

        // Searching for the player's own nickname is blocked on the client. The comparison is
        // exact and case-sensitive.
        if (AcSingleton<AcPlayerInfo>.Instance.p_user.nickname.Equals(_input.value))
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("SB_CM_058", AcE_MESSAGE_BOX_TYPE.OK);
            return;
        }

        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);

        // The input is cleared only after a successful search, so the not-found message can still
        // quote the searched name from _input.value.
        RequestDelegate.request<CommunityApi.FindUserResult>(CommunityApi.FindUser(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, _input.value), (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
            if (err != null)
            {
                // Only the not-found error gets a message box. Other errors are only logged, and
                // the result area stays empty.
                if (err.errorType == ErrorType.FAILED_FIND_USER)
                {
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(string.Format(LocalizationDB.Dynamic("SB_CM_041"), _input.value), AcE_MESSAGE_BOX_TYPE.OK);
                }
                else
                {
                    AcLogger.LogError(err.message);
                }
                return;
            }

            _goEmpty.SetActive(false);
            _searchInfo.gameObject.SetActive(true);
            // The callback given to UpdateUI shows the empty label again, so the info box can
            // restore the empty state on its own.
            _searchInfo.UpdateUI(res.userFriend, () => 
            {
                _goEmpty.SetActive(true);
            });

            //reset
            _input.defaultText = _emptyNickName;
            _input.value = string.Empty;
        });
    }

    private void OnClick_Btn_Apply()
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
        // Sends the request to the displayed recommendation, so _recommend must be non-null when
        // this button is clicked.
        RequestDelegate.request<CommunityApi.RequestListResult>(CommunityApi.RequestAddFriend(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, _recommend.friendUserNum), (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false);

            // Known error types each map to their own message. Every error, listed or not, is then
            // logged, and nothing is redrawn.
            if (err != null)
            {
                if (err.errorType == ErrorType.CANNOT_ADD_MYSELF)
                {
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("SB_CM_058", AcE_MESSAGE_BOX_TYPE.OK);
                }
                else if (err.errorType == ErrorType.CANNOT_SEND_SAME_REQUEST)
                {
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("SB_CM_043", AcE_MESSAGE_BOX_TYPE.OK);
                }
                else if (err.errorType == ErrorType.ALREADY_REGISTED_FRIEND)
                {
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("SB_CM_059", AcE_MESSAGE_BOX_TYPE.OK);
                }
                else if (err.errorType == ErrorType.REJECT_ADD_FRIEND_STATUS_USER) //상대방 친구수락 체크해제
                {
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("SB_CM_045"), LocalizationDB.Dynamic("SB_CM_048"), AcE_MESSAGE_BOX_TYPE.ERROR_OK);
                }
                else if (err.errorType == ErrorType.NO_MORE_ADD_FRIEND)
                {
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("SB_CM_013", AcE_MESSAGE_BOX_TYPE.OK);
                }
                else if (err.errorType == ErrorType.FULL_COUNT_FRIEND)
                {
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.StringFormat("SB_CM_065", _recommend.nickname), AcE_MESSAGE_BOX_TYPE.OK);
                }

                AcLogger.LogError(err.message);
                return;
            }

            // On success the returned sent list replaces the cache. Recommendations are filtered
            // again only against it here; they are not fetched again.
            AcSingleton<AcPlayerInfo>.Instance.p_listSendRequests.Clear();
            if (res.userRequestList != null)
            {
                AcSingleton<AcPlayerInfo>.Instance.p_listSendRequests = res.userRequestList;
                AcSingleton<AcPlayerInfo>.Instance.p_listSendRequests.Sort(AcSingleton<AcPlayerInfo>.Instance.SortByDateTime);

                //Own Friend[from me]에서 이미 친구신청 한 항목 제외
                AcSingleton<AcPlayerInfo>.Instance.p_listRecommends.RemoveAll((data) =>
                {
                    return AcSingleton<AcPlayerInfo>.Instance.p_listSendRequests.Exists(x => x.recieveUserNum == data.friendUserNum);
                });
            }

            //Random User
            if (AcSingleton<AcPlayerInfo>.Instance.p_listRecommends.Count <= 0)
            {
                _recommend = null;
            }
            else
            {
                int index = UnityEngine.Random.Range(0, AcSingleton<AcPlayerInfo>.Instance.p_listRecommends.Count);
                _recommend = AcSingleton<AcPlayerInfo>.Instance.p_listRecommends[index];
            }

            SetRecommendInfo();
            SendListUI();
        });
    }

    private void AcceptErrorPopup(long index, string msg)
    {
        // Shows the message and, once the box closes with any button, removes the received request
        // with the matching index from the shared cache. The list UI is not redrawn here.
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(msg, AcE_MESSAGE_BOX_TYPE.OK, (type) => 
        {
            AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests.RemoveAll(data => data.index == index);
        });
    }
}
