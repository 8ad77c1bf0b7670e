/*
 * A panel that shows one searched user's profile and a button to send that user a friend request.
 * UpdateUI takes a FriendInformation and an optional callback. A null value hides the panel;
 * otherwise it fills the nickname, researcher title, league icons, level, rank points and last
 * login time. The button handler refuses requests to oneself; otherwise it sends RequestAddFriend.
 * On success it replaces p_listSendRequests, prunes the recommendations, refreshes the add-friend
 * send list, hides the panel and runs the stored callback. Awake caches the child components, so
 * it must run before UpdateUI.
 */
using System;
using UnityEngine;
using BlackSurvival.Model;

/// <summary>
/// 검색된 유저 정보 
/// </summary>
public class AcUIL_Community_SearchInfo : MonoBehaviour
{
    #region member variable
    UISprite _sprLeagueIcon;    // 리그 아이콘 
    UISprite _sprLeagueNumber;  // 리그 숫자
    UISprite _sprTitle;         // 타이틀
    UILabel _lblNickNname;      // 닉네임
    UILabel _lblLevelCount;     // 레벨 수치
    UILabel _lblRankPoint;      // Rank 포인트 수치
    UILabel _lblDataTime;       // 마지막접속 일자.
    UILabel _lblLevel;
    UILabel _lblRank;
    UITable _tb;
    /// <summary>
    /// This is the button object returned by EventClick. Start labels it, and each non-null
    /// UpdateUI makes it active again.
    /// </summary>
    private GameObject _goRequest;

    FriendInformation _info = null;
    /// <summary>
    /// The callback is kept because the request's response arrives later. It is reset by every
    /// UpdateUI call, including UpdateUI(null).
    /// </summary>
    Callback _call = null;
    #endregion

    #region implements MonoBehaviour
    void Awake()
    {
        AcGameObject.FindComponent(this.gameObject, "Sprite_Rank", ref _sprLeagueIcon);   // 리그 아이콘 
        AcGameObject.FindComponent(this.gameObject, "Sprite_Number", ref _sprLeagueNumber); // 리그 숫자
        AcGameObject.FindComponent(this.gameObject, "Sprite_TournamentTitle", ref _sprTitle); // 타이틀
        AcGameObject.FindComponent(this.gameObject, "Label_NicName", ref _lblNickNname); // 닉네임
        AcGameObject.FindComponent(this.gameObject, "Label_LevelCount", ref _lblLevelCount);   // 레벨 수치
        AcGameObject.FindComponent(this.gameObject, "Label_RPCount", ref _lblRankPoint);    // Rank 포인트 수치
        AcGameObject.FindComponent(this.gameObject, "Label_Date", ref _lblDataTime); // 마지막접속 일자.
        AcGameObject.FindComponent(this.gameObject, "Label_RP", ref _lblRank);
        AcGameObject.FindComponent(this.gameObject, "Label_Lv", ref _lblLevel);
        AcGameObject.FindComponent(this.gameObject, "Table", ref _tb);

        _goRequest = AcUIButton.EventClick(gameObject, "Button_Apply", OnClick_Btn_Request);
    }

    private void Start()
    {
        AcSingleton<AcUIManager>.Instance.SetUILabel(this.gameObject, "Label_FinalConnection", "SB_CM_021");
        AcSingleton<AcUIManager>.Instance.SetUILabel(_goRequest, "Label", "SB_CM_009");
    }
    #endregion

    #region public methods

    public void UpdateUI(FriendInformation info, Callback call = null)
    {
        _info = info;
        _call = call;
        // Null hides the whole panel and leaves its labels as they were.
        if (_info == null)
        {
            this.gameObject.SetActive(false);
            return;
        }

        _lblNickNname.text = _info.nickname;
        ResearcherTitleType title = GameDB.product.FindResearcherTitle(_info.researcherTitleCode);
        // The title shows only when it is found and has a positive code. Reposition then makes the
        // table lay out its children again after the title sprite's visibility changes.
        if (title != null && title.p_code > 0)
        {
            _sprTitle.gameObject.SetActive(true);
            _sprTitle.spriteName = title.p_texture;
        }
        else
        {
            _sprTitle.gameObject.SetActive(false);
        }
        _tb.Reposition();

        LeagueData league = GameDB.league.Find(_info.league);
        if (league == null)
        {
            _sprLeagueIcon.gameObject.SetActive(false);
        }
        else
        {
            if (!_sprLeagueIcon.gameObject.activeSelf)
            {
                _sprLeagueIcon.gameObject.SetActive(true);
            }

            // A player with isBatch set shows the NONE league icon, but the number sprite still
            // comes from the found league data.
            _sprLeagueIcon.spriteName = (_info.isBatch) ? League.NONE.GetIconName() : _info.league.GetIconName();
            _sprLeagueNumber.spriteName = league.GetLevelMarkSprite();
        }

        _lblLevel.text = "Lv";
        _lblLevelCount.text = _info.researcherLv.ToString();
        _lblRank.text = "RP";
        // The conversion is told whether the league is not a herbivore league. Its result is
        // displayed only when the league is neither herbivore nor isBatch; otherwise "-" is shown.
        int point = GameDB.league.GetPointFromServer(_info.league.IsHerbivoreLeague() == false, _info.rankPoint);
        _lblRankPoint.text = ((_info.league.IsHerbivoreLeague() || _info.isBatch) ? "-" : point.ToString());

        // The {1:00} to {4:00} formats pad to two digits, so month 3 and minute 5 print as "03"
        // and "05" after the unpadded year.
        _lblDataTime.text = string.Format("{0}. {1:00}. {2:00} {3:00}:{4:00}", _info.lastLoginDtm.Year, _info.lastLoginDtm.Month, _info.lastLoginDtm.Day, _info.lastLoginDtm.Hour, _info.lastLoginDtm.Minute);

        _goRequest.SetActive(true);
    }
    #endregion

    #region event
    public void OnClick_Btn_Request()
    {
        // Targeting oneself is caught before any request is sent. Confirming the message clears
        // the panel through UpdateUI(null).
        if (AcSingleton<AcPlayerInfo>.Instance.p_user.userNum == _info.friendUserNum)
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("SB_CM_058", AcE_MESSAGE_BOX_TYPE.OK, (confirmType)=>
            {
                UpdateUI(null);
            });
            return;
        }

        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10.0f); //연결에 실패하였습니다.@#@다시시도
       
        //service
        RequestDelegate.request<CommunityApi.RequestListResult>(CommunityApi.RequestAddFriend(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, _info.friendUserNum), (err, res)=> {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10.0f);
            // Each listed errorType shows its own message. Every error is logged, and the panel
            // keeps _info and _call, so the button can be pressed again.
            if (err != null)
            {
                if(err.errorType == ErrorType.CANNOT_ADD_MYSELF)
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
                else if (err.errorType == ErrorType.REJECT_ADD_FRIEND_STATUS_USER)
                {
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("SB_CM_045"), LocalizationDB.Dynamic("SB_CM_048"), AcE_MESSAGE_BOX_TYPE.ERROR_OK);
                }
                else if (err.errorType == ErrorType.NO_MORE_ADD_FRIEND)
                {
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("SB_CM_013", AcE_MESSAGE_BOX_TYPE.OK);
                }
                else if (err.errorType == ErrorType.FULL_COUNT_FRIEND)
                {
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.StringFormat("SB_CM_065", _info.nickname), AcE_MESSAGE_BOX_TYPE.OK);
                }

                AcLogger.LogError(err.message);
                return;
            }

            // The old send list is emptied before replacement, so a null server list leaves it
            // empty. On success, recommendations whose friendUserNum appears as a recieveUserNum
            // in the new send list are removed. For example, if u2 is in the send list,
            // recommendations [u1, u2] become [u1].
            AcSingleton<AcPlayerInfo>.Instance.p_listSendRequests.Clear();
            if (res.userRequestList != null)
            {
                AcSingleton<AcPlayerInfo>.Instance.p_listSendRequests = res.userRequestList;
                AcSingleton<AcPlayerInfo>.Instance.p_listSendRequests.Sort(AcSingleton<AcPlayerInfo>.Instance.SortByDateTime);

                //추천친구 리스트에서도 새로운 리스트를 추가한 친구는 지워준다
                AcSingleton<AcPlayerInfo>.Instance.p_listRecommends.RemoveAll(data => 
                AcSingleton<AcPlayerInfo>.Instance.p_listSendRequests.Exists(x => x.recieveUserNum == data.friendUserNum));
            }
            AcSingleton<AcUIManager>.Instance.p_communityUI.p_partAddFriend.SendListUI();
            // The callback is copied first because UpdateUI(null) clears _call. Without the copy,
            // the callback would be lost before it could run.
            Callback call = _call;
            UpdateUI(null);
            if (call != null)
                call();
        });
    }

    #endregion
}
