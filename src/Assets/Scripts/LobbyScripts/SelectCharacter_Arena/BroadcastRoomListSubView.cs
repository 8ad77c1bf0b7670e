/*
 * Generic base class for broadcast room list tabs. Showing the tab hides the list and sets the
 * shared BroadcastPanel's title and button text. It also subscribes to the panel's combo box,
 * create and refresh buttons, and to the broadcast manager's update event. Each manager update
 * refilters the list, resets the combo box to "all" and makes the list visible. Closing removes
 * the same handlers and deactivates the view. Subclasses supply SUBVIEW_TEXT, override the
 * handlers and override ListFiltering to build filteringItemList.
 */
using System.Collections.Generic;

// 방송방 리스트형 뷰의 상위 클래스 (예 : 달리기 진행 방송)
public class BroadcastRoomListSubView<T> : ContainerSubView
{
    public UIScrollView listScrollView;
    public UIPanel listScrollViewPanel;
    public ArchWrapContent itemWrapContent;

    protected List<T> filteringItemList = new List<T>();
    protected string CREATE_BUTTON_TEXT = "BSBC_BSLive_Main_BCSetting";
    protected string SUBVIEW_TEXT;

    protected override void OnInit()
    {
    }

    protected override void OnShow()
    {
        // The list stays invisible until RoomListRefresh sets alpha to 1 on the next manager
        // update.
        listScrollViewPanel.alpha = 0.0f;

        if (gameObject.activeSelf == false)
        {
            gameObject.SetActive(true);
        }

        if (string.IsNullOrWhiteSpace(SUBVIEW_TEXT) || string.IsNullOrWhiteSpace(CREATE_BUTTON_TEXT))
        {
            AcLogger.LogError("[BroadcastRoomListView.OnShow] Text key is Null or WhiteSpace");
        }
        else
        {
            Lobby_Panel<BroadcastPanel>.inst.SetPanelUI(LocalizationDB.Dynamic(SUBVIEW_TEXT), LocalizationDB.Dynamic(CREATE_BUTTON_TEXT));
        }

        Lobby_Panel<BroadcastPanel>.inst.SetButtonActive(true);

        Lobby_Panel<BroadcastPanel>.inst.OnClickComboBox             += OnClickComboBoxItem;
        Lobby_Panel<BroadcastPanel>.inst.OnClickSettingButton        += OnClickCreateRoomButton;
        Lobby_Panel<BroadcastPanel>.inst.OnClickRefreshButton        += OnClickRefreshButton;

        AcSingleton<AcBroadcastManager>.Instance.OnUpdate += RoomListRefresh;
    }

    /// <summary>
    /// Must remove exactly the handlers that OnShow added; otherwise each reopen would register
    /// them again and they would fire more than once.
    /// </summary>
    protected override void OnClose()
    {
        Lobby_Panel<BroadcastPanel>.inst.OnClickComboBox             -= OnClickComboBoxItem;
        Lobby_Panel<BroadcastPanel>.inst.OnClickSettingButton        -= OnClickCreateRoomButton;
        Lobby_Panel<BroadcastPanel>.inst.OnClickRefreshButton        -= OnClickRefreshButton;

        AcSingleton<AcBroadcastManager>.Instance.OnUpdate -= RoomListRefresh;

        listScrollViewPanel.alpha = 0.0f;

        gameObject.SetActive(false);
    }

    // 생성방 필터링
    protected virtual void OnClickComboBoxItem(int language)
    {
        AcLogger.Log(string.Format("[BroadcastLive.OnClickComboBoxItem] : Language Code Index ==> {0}", language));

        // Index 0 means all languages and lists without filtering; any other index filters by that
        // language.
        if (language == 0)                      // 전체 선택
        {
            ListFiltering();
        }
        else
        {
            ListFiltering(true, language);      // 다른 언어 선택
        }
    }

    // 생성방 버튼 클릭
    protected virtual void OnClickCreateRoomButton()
    {

    }

    // 새로고침 버튼 클릭
    protected virtual void OnClickRefreshButton()
    {

    }

    // 리스트 업데이트
    protected virtual void RoomListRefresh()
    {
        ListFiltering();

        // 4.리스트를 전체로 바꾸고 콤보박스의 내용을 전체로 변경
        Lobby_Panel<BroadcastPanel>.inst.SetComboBoxIndex(0);

        // 5.새로고침
        listScrollViewPanel.alpha = 1.0f;
    }

    // 리스트 필터링
    protected virtual void ListFiltering(bool filtering = false, int filteringLanguage = 0)
    {
        // The base version ignores its arguments, shows filteringItemList as it is, then resets
        // the scroll position.
        itemWrapContent.SetItemList(filteringItemList);

        listScrollView.ResetPosition();
    }
}
