using System.Collections.Generic;
using UnityEngine;

// The friends the player may invite into its room (the waiting room's Invite button, a team room's empty seat):
// each friend with an invite button; an invite sent goes to the friend's received requests.
public class AcUIL_InviteFriend_Popup : AcUIPopup
{
    protected override void _Awake()
    {
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Title", "친구 초대");
        AcGameObject.FindComponent<AcUIScrollView>(gameObject, "ScrollView", ref _scrollView);
        _scrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_InviteFriend_Item"));
        AcGameObject.FindComponent<UILabel>(gameObject, "Label_Empty", ref _emptyLabel);
        _emptyLabel.text = LocalizationDB.Dynamic("초대할 친구가 없습니다.");
    }

    protected override void _SetData(object data)
    {
        _emptyLabel.gameObject.SetActive(false);
        CommunityApi.RequestAllFriends(res =>
        {
            List<FriendInformation> friends = res.userFriendList ?? new List<FriendInformation>();
            _scrollView.SetData(friends, true);
            _emptyLabel.gameObject.SetActive(friends.Count == 0);
        });
    }

    protected override void _Close() { }

    private AcUIScrollView _scrollView;
    private UILabel _emptyLabel;
}
