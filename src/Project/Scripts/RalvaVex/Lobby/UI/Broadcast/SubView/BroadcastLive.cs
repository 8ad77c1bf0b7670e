/*
 * Lists live broadcasts with a pinned banner entry on top, ordered or filtered by language.
 * Showing the view asks the broadcast manager to reload rooms after a one-second delay and makes
 * the panel's language combo box visible. A combo pick calls ListFiltering, which rebuilds
 * filteringItemList from the manager's p_roomList, puts the banner at index 0 and hands off to the
 * base class. Each visible row is filled through the wrap content's onUpdateItem callback.
 */
using BlackSurvival.Model;
using System.Collections.Generic;
using UnityEngine;

public class BroadcastLive : BroadcastRoomListSubView<BroadcastRoom>
{

    private readonly string TWITCH_URL = "https://www.twitch.tv/directory/game/Black%20Survival";
    
    /// <summary>
    /// Built once in OnInit and reused on every rebuild.
    /// </summary>
    private BroadcastRoom bannerRoom;

    protected override void OnInit()
    {
        base.OnInit();

        bannerRoom = CreateBannerRoom();

        // Recycled rows receive their list entry; entries of any other type are ignored.
        itemWrapContent.onUpdateItem = (Transform trans, object item) =>
        {
            if (item is BroadcastRoom)
            {
                var roomItem = (BroadcastRoom)item;
                trans.GetComponent<BroadcastLiveItem>().SetInfo(roomItem);
            }
        };

        SUBVIEW_TEXT = "BSBC_BSLive_Main_Title";
    }

    protected override void OnShow()
    {
        base.OnShow();

        AcSingleton<AcBroadcastManager>.Instance.BroadcastListAllDelay(1f);
        Lobby_Panel<BroadcastPanel>.inst.HideLanguageBoxActive(false);
    }

    protected override void OnClickComboBoxItem(int language)
    {
        AcLogger.Log(string.Format("[BroadcastLive.OnClickComboBoxItem] : Language Code Index ==> {0}", language));
        // Code 0, the first combo row, selects the grouped all-languages ordering. Any other code
        // keeps only rooms whose langCode equals that code's ConvertAppLanguage string.
        if(language == 0)
        {
            ListFiltering();
        }
        else
        {
            ListFiltering(true, language);
        }
    }

    protected override void OnClickCreateRoomButton()
    {
        // Non-streamers get no response from the create button.
        if (AcSingleton<AcBroadcastManager>.Instance.IsStreamer)
        {
            Lobby_Panel<BigPopupControl>.inst.open(BigPopupCategory.BroadcastSettingView);
        }
    }

    protected override void OnClickRefreshButton()
    {
        AcSingleton<AcBroadcastManager>.Instance.BroadcastListAllDelay(1f);      
    }

    protected override void ListFiltering(bool filtering = false, int filteringLanguage = 0)
    {
        if (filteringItemList == null)
        {
            AcLogger.LogError("[BraodcastLive.FilteringBroadcastList] filteringRoomList is Null");
            return;
        }

        filteringItemList.Clear();

        List<BroadcastRoom> originList = AcSingleton<AcBroadcastManager>.Instance.p_roomList;

        if (filtering)
        {
            if(originList == null)
            {
                return;
            }

            for (int i = 0; i < originList.Count; i++)
            {
                if (originList[i].langCode.Equals(filteringLanguage.ConvertAppLanguage()))
                {
                    filteringItemList.Add(originList[i]);
                }
            }
            // Matching rooms end up in the reverse of the manager's order; for example, manager
            // order A, B, C with A and C matching gives C, A.
            filteringItemList.Reverse();
        }
        else
        {
            // Rooms in the client's language come first, then the rest grouped by
            // BroadcastLanguage value from 1 upward, each group reversed. With the client on
            // language X, rooms X1, Y1, X2, Z1, and Y valued 1 and Z valued 2, the result is X2,
            // X1, Y1, Z1.
            for (int i = 0; i < originList.Count; i++)
            {
                if ((int)System.Enum.Parse(typeof(BroadcastLanguage), originList[i].langCode) == LocalizationDB.language.ConvertBroadcastLanguage())
                {
                    filteringItemList.Add(originList[i]);
                }
            }
            filteringItemList.Reverse();

            for(int i = 1; i <= System.Enum.GetValues(typeof(BroadcastLanguage)).Length; i++)
            {
                List<BroadcastRoom> temp = new List<BroadcastRoom>();

                for (int j = 0; j < originList.Count; j++)
                {
                    // Rooms in the client's language were already added above, so they are
                    // excluded from every group here.
                    if (originList[j].langCode.ConvertBroadcastLanguage() != LocalizationDB.language.ConvertBroadcastLanguage()
                        && (int)System.Enum.Parse(typeof(BroadcastLanguage), originList[j].langCode) == i)
                    {
                        temp.Add(originList[j]);
                    }
                }
                temp.Reverse();
                filteringItemList.AddRange(temp);
            }
        }

        // Recreated if missing so the list always starts with the banner.
        if(bannerRoom == null)
        {
            AcLogger.LogError("[BroadcastPanel.BroadcastListRefresh] bannerRoom is Null");
            bannerRoom = CreateBannerRoom();
        }

        // The banner sits at index 0 in both branches, so real rooms start at index 1.
        filteringItemList.Insert(0, bannerRoom);
        
        base.ListFiltering();
    }

    /// <summary>
    /// Builds the pinned entry from localized banner strings and the fixed directory address it
    /// opens.
    /// </summary>
    private BroadcastRoom CreateBannerRoom()
    {
        return new BroadcastRoom(LocalizationDB.Dynamic("BSBC_BSLive_Banner_Title"), LocalizationDB.Dynamic("BSBC_BSLive_Banner_Language"), LocalizationDB.Dynamic("BSBC_BSLive_Banner_Platform"), LocalizationDB.Dynamic("BSBC_BSLive_Banner_Desc"), TWITCH_URL, default(System.DateTime), default(System.DateTime), true, 0, 0, "");
    }
}
