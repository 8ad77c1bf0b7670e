/*
 * Lists custom-game ready rooms, newest first, and opens the room popup for creating a room or for
 * a clicked one. Showing the view asks the manager to reload ready rooms after a one-second delay
 * and hides the panel's language combo box. ListFiltering copies p_readyRoomList into
 * filteringItemList and sorts it. OnClickReadyItem, called from a row, finds the room's position
 * in that list, moves the single isSelect flag onto it, repaints visible rows and opens the popup
 * with that room.
 */
using BlackSurvival.Model;
using System.Collections.Generic;
using UnityEngine;

public class BroadcastReady : BroadcastRoomListSubView<BroadcastReadyRoom>
{
    /// <summary>
    /// Row components are gathered once, including inactive rows, the first time a room is focused,
    /// and reused after that.
    /// </summary>
    private List<BroadcastReadyRoomItem> roomItemList = new List<BroadcastReadyRoomItem>();

    /// <summary>
    /// -1 means no room chosen; reset on init and refresh, set on a row click.
    /// </summary>
    private int currentRoomIndex;

    protected override void OnInit()
    {
        base.OnInit();

        // Without wrap content, init stops here: no row callback, no title keys and no index
        // reset.
        if(null == itemWrapContent)
        {
            return;
        }

        itemWrapContent.onUpdateItem = (Transform trans, object item) =>
        {
            if (item is BroadcastReadyRoom)
            {
                var roomItem = (BroadcastReadyRoom)item;
                trans.GetComponent<BroadcastReadyRoomItem>().SetInfo(roomItem);
            }
        };

        SUBVIEW_TEXT = "BSBC_CustomGameLobby_Main_Title";
        CREATE_BUTTON_TEXT = "BSBC_CustomGameLobby_CGCreate_Head";

        SetRoomIndex();
        
    }

    protected override void OnShow()
    {
        base.OnShow();
        AcSingleton<AcBroadcastManager>.Instance.ReadyRoomListAllDelay(1f);
        Lobby_Panel<BroadcastPanel>.inst.HideLanguageBoxActive(true);
    }

    protected override void OnClickComboBoxItem(int language)
    {
        AcLogger.LogError("[BroadcastReay.OnClickComboBoxItem] Ready Not Use LanguageComboBox");
    }

    protected override void OnClickCreateRoomButton()
    {
        if (AcSingleton<AcBroadcastManager>.Instance.IsStreamer)
        {
            // Creating passes no room and false to the popup, where an item click passes the room
            // and true.
            Lobby_Panel<BigPopupControl>.inst.GetBigPopupInst<BroadcastReadyView>().SetRoomInformation(null, false);
            Lobby_Panel<BigPopupControl>.inst.open(BigPopupCategory.BroadcastReadyView);

        }
    }

    protected override void OnClickRefreshButton()
    {
        SetRoomIndex();

        AcSingleton<AcBroadcastManager>.Instance.ReadyRoomListAllDelay(1f);
    }

    protected override void ListFiltering(bool filtering = false, int language = 0)
    {
        if (filteringItemList == null)
        {
            AcLogger.LogError("[BraodcastLive.FilteringBroadcastList] filteringRoomList is Null");
            return;
        }

        filteringItemList.Clear();

        // The list is copied only when the manager's empty flag is false.
        if (!AcSingleton<AcBroadcastManager>.Instance.p_readyRoomEmpty)
        {
            filteringItemList.AddRange(AcSingleton<AcBroadcastManager>.Instance.p_readyRoomList);
        }

        // 최신의 방이 맨 위로
        filteringItemList.Sort((BroadcastReadyRoom x, BroadcastReadyRoom y) => { return y.createdAT.CompareTo(x.createdAT); });

        // The base class receives the sorted list; rooms created at times t1 < t2 < t3 and listed
        // as t2, t1, t3 are handed over as t3, t2, t1.
        base.ListFiltering();
    }

    /// <summary>
    /// BroadcastReadyRoomItem에서 호출됨
    /// </summary>
    /// <param name="room"></param>
    public void OnClickReadyItem(BroadcastReadyRoom room)
    {
        if(room == null)
        {
            AcLogger.LogError("[BraodcastReady.OnClickReadyItem] room is Null");
            return;
        }

        // IndexOf matches the room object itself, the same reference the row received from this
        // list.
        int roomIndex = this.filteringItemList.IndexOf(room);

        // Focus is set before the popup opens, so the rows already show the selection.
        SetItemFocus(roomIndex);
        SetRoomIndex(roomIndex);
        
        Lobby_Panel<BigPopupControl>.inst.GetBigPopupInst<BroadcastReadyView>().SetRoomInformation(filteringItemList[roomIndex], true);
        Lobby_Panel<BigPopupControl>.inst.open(BigPopupCategory.BroadcastReadyView);

    }

    private void SetRoomIndex(int index = -1)
    {
        currentRoomIndex = index;
    }

    private void SetItemFocus(int roomIndex)
    {
        // Clears isSelect on every other room and then sets it on the chosen one, so at most one
        // room is selected.
        for (int i = 0; i < filteringItemList.Count; i++)
        {
            if (i == roomIndex)
            {
                continue;
            }

            filteringItemList[i].isSelect = false;
        }

        filteringItemList[roomIndex].isSelect = true;

        if (roomItemList.Count <= 0)
        {
            foreach (var item in this.itemWrapContent.GetComponentsInChildren<BroadcastReadyRoomItem>(true))
            {
                roomItemList.Add(item);
            }
        }

        // Only active rows are recolored now. Inactive ones get the right colors when SetInfo next
        // binds them, since SetInfo ends with SetColor.
        for (int i = 0; i < roomItemList.Count; i++)
        {
            if (roomItemList[i].isActiveAndEnabled)
            {
                roomItemList[i].SetColor();
            }
        }
    }
}
