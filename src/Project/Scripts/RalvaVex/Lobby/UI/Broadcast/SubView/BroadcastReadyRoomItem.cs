/*
 * Renders one recycled row of the ready-room list and reports clicks back to the ready sub-view.
 * SetInfo resets the three option icons and fills title, host, league, capacity and mode. It then
 * stores the room in bindRoom and colors the row from the room's isSelect flag. Selection lives on
 * the room data, so BroadcastReady can change isSelect across rooms and call SetColor on each
 * active row to repaint it. Each option is a pair of sprites whose alphas are swapped.
 */
using BlackSurvival.Model;
using UnityEngine;

public class BroadcastReadyRoomItem : MonoBehaviour
{
    public UISprite rightBackground;
    public UISprite leftBackground;
    public UISprite sideBar;

    public System.Collections.Generic.List<UISprite> innerLine;

    public UILabel masterNameLabel;

    public UILabel roomTitleLabel;

    public UISprite leagueSprite;
    public UISprite leagueCountSprite;

    public UILabel modeLabel;            //하단부 (방 모드)
    public UILabel personnelLabel;       //하단부 (인원)

    public UISprite rewardActiveSprite;
    public UISprite observerActiveSprite;
    public UISprite privateActiveSprite;

    public UISprite rewardDeactiveSprite;
    public UISprite observerDeactiveSprite;
    public UISprite privateDeactiveSprite;


    public UIDragScrollView dragScrollView;

    /// <summary>
    /// The room this row shows, read by the click callback and SetColor; null until SetInfo first
    /// succeeds.
    /// </summary>
    private BroadcastReadyRoom bindRoom;

    private readonly UnityEngine.Color32 SELECT_LEFT_BACKGROUND_COLOR = new UnityEngine.Color32(92, 92, 93, 89);
    private readonly UnityEngine.Color32 DESELECT_LEFT_BACKGROUND_COLOR = new UnityEngine.Color32(0, 0, 0, 127);
    private readonly UnityEngine.Color32 SELECT_RIGHT_BACKGROUND_COLOR = new UnityEngine.Color32(255, 255, 255, 38);
    private readonly UnityEngine.Color32 DESELECT_RIGHT_BACKGROUND_COLOR = new UnityEngine.Color32(0, 0, 0, 76);
    private readonly UnityEngine.Color32 SELECT_SIDEBAR_COLOR = new UnityEngine.Color32(56, 145, 214, 255);
    private readonly UnityEngine.Color32 SELECT_LINE_COLOR = new UnityEngine.Color32(171, 172, 173, 255);
    private readonly UnityEngine.Color32 DESELECT_LINE_COLOR = new UnityEngine.Color32(92, 92, 93, 255);
    private readonly UnityEngine.Color32 SELECT_FONT_COLOR = new UnityEngine.Color32(255, 255, 255, 255);
    private readonly UnityEngine.Color32 DESELECT_FONT_COLOR = new UnityEngine.Color32(207, 207, 207, 255);
    /// <summary>
    /// Capacity as current over maximum; 3 and 8 give "3/8".
    /// </summary>
    private readonly string personnelCountFormat = "{0}/{1}" ;
    private void Awake()
    {
        // On each click, finds the ready sub-view at "SubView/Ready" under the panel and passes it
        // this row's current bindRoom. A recycled row therefore reports whichever room it was last
        // bound to.
        GetComponent<ArchTweenButton>().SetClickCallback(new EventDelegate(
            () =>
            {
                AcGameObject.FindComponent<BroadcastReady>(Lobby_Panel<BroadcastPanel>.inst.transform, "SubView/Ready").OnClickReadyItem(bindRoom);
            }
            ));

        // Every option icon starts in its off state before any data arrives.
        InitSpriteAlpha();
    }

    public void SetInfo(BroadcastReadyRoom readyRoom)
    {
        // A null room returns early, leaving the row's previous content and bindRoom in place.
        if(readyRoom == null)
        {
            AcLogger.LogError("[BroadcastReadyRoomItem.SetInfo] room is Null");
            return;
        }

        if (dragScrollView.scrollView == null)
        {
            dragScrollView.scrollView = GetComponentInParent<UIScrollView>();
        }

        // Rows are reused, so icons lit for a previous room are reset before this room's flags are
        // applied.
        InitSpriteAlpha();

        roomTitleLabel.text = readyRoom.title;

        masterNameLabel.text = readyRoom.hostUserNick;

        var league = (League)GameDB.league.GetLeagueByPoint(readyRoom.leaguePoint);
        leagueSprite.spriteName = league.GetIconName();
        leagueCountSprite.gameObject.SetActive(true);
        leagueCountSprite.spriteName = GameDB.league.GetLevelMarkSprite((League)league);

        personnelLabel.text = string.Format(personnelCountFormat, readyRoom.curCapacity, readyRoom.maxCapacity).ToString();

        string mode = string.Empty;
        // Only HIDDEN and TEAM_PRIVATE have a label; any other play mode leaves modeLabel empty.
        switch (readyRoom.playMode)
        {
            case PlayMode.HIDDEN: mode = LocalizationDB.Dynamic("BSBC_CustomGameLobby_CGCreate_Mode_Option1"); break;
            case PlayMode.TEAM_PRIVATE: mode = LocalizationDB.Dynamic("BSBC_CustomGameLobby_CGCreate_Mode_Option2"); break;
        }
        modeLabel.text = mode;

        // 현재 켜져있음
        if (readyRoom.enablePrize)
        {
            ChangeSpriteAlpha(rewardActiveSprite, rewardDeactiveSprite);
        }

        // 현재 켜져있음
        if (readyRoom.hostObserver)
        {
            ChangeSpriteAlpha(observerActiveSprite, observerDeactiveSprite);
        }

        // 현재 켜져있음
        if (string.IsNullOrEmpty(readyRoom.password) == false)
        {
            ChangeSpriteAlpha(privateActiveSprite, privateDeactiveSprite);
        }

        // bindRoom must be set before SetColor, which reads its isSelect flag to pick the row
        // colors.
        bindRoom = readyRoom;
        SetColor();
    }

    /// <summary>
    /// Makes each off sprite visible and its on twin invisible.
    /// </summary>
    private void InitSpriteAlpha()
    {
        ChangeSpriteAlpha(rewardDeactiveSprite, rewardActiveSprite);
        ChangeSpriteAlpha(observerDeactiveSprite, observerActiveSprite);
        ChangeSpriteAlpha(privateDeactiveSprite, privateActiveSprite);
    }

    /// <summary>
    /// Shows one sprite and hides the other by alpha alone, keeping both objects active.
    /// </summary>
    private void ChangeSpriteAlpha(UISprite visibleSprite, UISprite invisibelSprite)
    {
        visibleSprite.alpha = 1;
        invisibelSprite.alpha = 0;
    }

    /// <summary>
    /// 외부 클릭 이벤트 발생시 색상 변경을 위해 호출
    /// </summary>
    public void SetColor()
    {
        // Before any successful SetInfo there is no room to read selection from, so the row keeps
        // its current colors.
        if (bindRoom == null)
        {
            AcLogger.LogError("[BroadcastReadyRoomItem.SetColor] bindRoom is Null");
            return;
        }

        if (bindRoom.isSelect)
        {
            SetSelectColor();
        }
        else
        {
            SetDeselectColor();
        }
    }

    private void SetSelectColor()
    {
        SetFontColor(SELECT_FONT_COLOR);

        rightBackground.color = this.SELECT_RIGHT_BACKGROUND_COLOR;
        leftBackground.color = this.SELECT_LEFT_BACKGROUND_COLOR;
        
        sideBar.color = this.SELECT_SIDEBAR_COLOR;
        
        for (int i = 0; i < innerLine.Count; i++)
        {
            innerLine[i].color = this.SELECT_LINE_COLOR;
        }
    }

    private void SetDeselectColor()
    {
        SetFontColor(DESELECT_FONT_COLOR);
        rightBackground.color = this.DESELECT_RIGHT_BACKGROUND_COLOR;
        leftBackground.color = this.DESELECT_LEFT_BACKGROUND_COLOR;
        // When deselected, the side bar takes the same color as the inner lines.
        sideBar.color = this.DESELECT_LINE_COLOR;
        
        for (int i = 0; i < innerLine.Count; i++)
        {
            innerLine[i].color = this.DESELECT_LINE_COLOR;
        }
    }

    /// <summary>
    /// All four row labels share one color per state.
    /// </summary>
    private void SetFontColor(UnityEngine.Color32 color)
    {
        masterNameLabel.color = color;
        roomTitleLabel.color = color;
        modeLabel.color = color;
        personnelLabel.color = color;
    }
}
