/*
 * Shows the player's friend list in a scroll view, with a count in the title, and forwards item
 * selection to an info box. _ChangePart resets the info box and shows the empty state. The
 * callback from CommunityApi.RequestAllFriends then calls SetUI, which draws the shared
 * AcPlayerInfo.p_listFriends; the callback does not read its result argument.
 */
using System.Linq;

public class AcUIL_CommunityPart_Friend : AcUIPart
{
    private AcUIScrollView _scr;
    private UILabel _lblListTitle;
    private UILabel _lblListEmpty;
    private AcUIL_Community_FriendInfoBox _info;

    //----------------------------------------------------------------
    // MonoBehaviour
    //----------------------------------------------------------------
    private void Awake()
    {
        AcGameObject.FindComponent<UILabel>(gameObject, "Label_ListTitle", ref _lblListTitle);
        AcGameObject.FindComponent<UILabel>(gameObject, "Label_ListNoData", ref _lblListEmpty);
        AcGameObject.FindComponent<AcUIScrollView>(gameObject, "ScrollView", ref _scr);
        AcGameObject.FindComponent<AcUIL_Community_FriendInfoBox>(gameObject, "InfoBox", ref _info);

        _scr.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_Community_FriendItem"));
        
    }

    private void Start()
    {
        _lblListEmpty.text = LocalizationDB.Dynamic("SB_CM_049");
        // Placeholder count until SetUI formats the real one.
        _lblListTitle.text = string.Format(LocalizationDB.Dynamic("SB_CM_016"), "0");
    }

    //----------------------------------------------------------------
    // Override
    //----------------------------------------------------------------
    public override void _ChangePart()
    {
        _info.Init();

        _lblListEmpty.gameObject.SetActive(true);
        // The scroll view stays hidden until the friend request completes.
        _scr.gameObject.SetActive(false);

        CommunityApi.RequestAllFriends((res) => 
        {
            SetUI();
        });
    }

    public override void _ClosePart()
    {
    }

    public override bool _OnBack()
    {
        return false;
    }

    //----------------------------------------------------------------
    // Public Func
    //----------------------------------------------------------------
    public void SetUI()
    {
        // The empty label and the list are toggled from the same count, so only one of them is
        // visible; SetData still runs on an empty list.
        _lblListEmpty.gameObject.SetActive(AcSingleton<AcPlayerInfo>.Instance.p_listFriends.Count <= 0);
        _scr.gameObject.SetActive(AcSingleton<AcPlayerInfo>.Instance.p_listFriends.Count > 0);

        _scr.SetData<FriendInformation>(AcSingleton<AcPlayerInfo>.Instance.p_listFriends);
        _scr.RePosition();
        // The title always shows the count of the shared list as it stands when SetUI runs.
        _lblListTitle.text = string.Format(LocalizationDB.Dynamic("SB_CM_016"), AcSingleton<AcPlayerInfo>.Instance.p_listFriends.Count.ToString());
    }

    //----------------------------------------------------------------
    // Callback
    //----------------------------------------------------------------
    public void SelectItem(AcUIL_Community_FriendItem item)
    {
        // Called by list items on selection; the info box then shows that item.
        _info.SetFriendItem(item);
    }
}
