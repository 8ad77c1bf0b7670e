/*
 * Fills one recycled row of the live broadcast list and opens the stream address after the user
 * confirms. SetInfo overwrites every field each call. Banner entries get a platform logo and
 * banner texts; ordinary rooms get elapsed time, league icons and tag markers. Two atlases are
 * loaded in Awake because the league sprite switches atlas with the entry type. The address is
 * kept for OnClickWatchingButton.
 */
using BlackSurvival.Model;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class BroadcastLiveItem : MonoBehaviour
{
    public UILabel titleLabel;

    public UISprite leagueSprite;
    public UISprite leagueCountSprite;

    public UILabel streamerLabel;

    public UILabel languageLabel;
    public UILabel platformLabel;

    public GameObject itemTimeObj;
    public UILabel itemTime;
    public UITable tagTable;
    public List<GameObject> tagList;

    public UILabel watchingLabel;

    public UIDragScrollView dragScrollView;

    /// <summary>
    /// Set by SetInfo and read only when the watch confirmation returns OK, so it holds the row's
    /// latest entry.
    /// </summary>
    private string broadcastURL;

    private INGUIAtlas twitchAtlas;
    private INGUIAtlas leagueAtlas;
    private int count;

    private void Awake()
    {
        twitchAtlas = AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.LobbyUI_2nd);
        leagueAtlas = AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.Common);
    }

    public void SetInfo(BroadcastRoom broadcastRoom)
    {
        // Binds the drag handler to the enclosing scroll view on first use so dragging a row
        // scrolls the list.
        if (dragScrollView.scrollView == null)
        {
            dragScrollView.scrollView = GetComponentInParent<UIScrollView>();
        }

        titleLabel.text = broadcastRoom.title;
        streamerLabel.text = broadcastRoom.nickname;
        platformLabel.text = broadcastRoom.platformType;

        broadcastURL = broadcastRoom.webAddress;

        // Banner rows move the league sprite onto the logo atlas. Ordinary rows set leagueAtlas
        // back, because a recycled row may have shown a banner before.
        if (broadcastRoom.isBanner)
        {
            itemTimeObj.SetActive(false);

            leagueSprite.atlas = twitchAtlas;
            leagueSprite.spriteName = "twich_logo";
            leagueCountSprite.gameObject.SetActive(false);

            watchingLabel.text = LocalizationDB.Dynamic("BSBC_BSLive_Banner_Link");
            languageLabel.text = LocalizationDB.Dynamic("BSBC_BSLive_Banner_Language");
        }
        else
        {
            if(!itemTimeObj.activeSelf)
            {
                itemTimeObj.SetActive(true);
            }
            itemTime.text = BroadcastingTime(broadcastRoom.startDtm);

            leagueSprite.atlas = leagueAtlas;
            // Rank points map to a league, which then supplies both the icon name and the level
            // mark sprite.
            var league = (League)GameDB.league.GetLeagueByPoint(broadcastRoom.rankPoint);
            leagueSprite.spriteName = league.GetIconName();

            leagueCountSprite.gameObject.SetActive(true);
            leagueCountSprite.spriteName = GameDB.league.GetLevelMarkSprite((League)league);

            watchingLabel.text = LocalizationDB.Dynamic("BSBC_BSLive_List_Link");
            languageLabel.text = broadcastRoom.langCode.ConvertLanguageDesc();
        }
        // Every tag is hidden first so tags from a previous entry don't carry over.
        tagList.ForEach(x =>
        {
            if (x.activeSelf)
            {
                x.SetActive(false);
            }
        });

        if (!broadcastRoom.concept.Equals(String.Empty))
        {
            int index = 0;

            string[] conceptArray = broadcastRoom.concept.Split(',');

            // Walks tag slots while stepping through the comma-separated concepts in ascending
            // ConceptType order. For entries parsing to 1 and 3: slot 0 jumps i to 0 and moves to
            // slot 1, where tag 1 shows. Slot 2 then jumps so slot 3 shows tag 3, and index
            // reaches the array length and breaks.
            for (int i = 0; i < tagList.Count; i++)
            {
                if (conceptArray.Length <= index)
                {
                    break;
                }

                if (!conceptArray[index].IsConceptType())
                {
                    continue;
                }

                int conceptIndex = (int)System.Enum.Parse(typeof(ConceptType), conceptArray[index]);

                if (conceptIndex == i)
                {
                    tagList[i].SetActive(true);
                    index++;
                }
                else if(conceptIndex > i)
                {
                    // Setting i one below the target lets the loop's i++ land directly on the
                    // parsed slot.
                    i = conceptIndex - 1;
                }
            }
        }
        tagTable.Reposition();
    }

    /// <summary>
    /// Returns "Nm" under one hour and total hours plus minutes otherwise; 45 minutes gives "45m"
    /// and 2 hours 35 minutes gives "2h35m". Elapsed time is taken from local DateTime.Now.
    /// </summary>
    private string BroadcastingTime(DateTime startTime)
    {
        var sb = new StringBuilder();
        var list = new List<string>();
        TimeSpan time = DateTime.Now - startTime;

        if (time.TotalHours < 1)
        {
            sb.Append("{0}m");
        }
        else
        {
            sb.Append("{0}h{1}m");
            list.Add(((int)time.TotalHours).ToString());
        }
        list.Add(time.Minutes.ToString());

        return string.Format(sb.ToString(), list.ToArray());
    }
    /// <summary>
    /// Shows an OK/Cancel box naming the streamer label's text. Only OK opens broadcastURL via
    /// Application.OpenURL.
    /// </summary>
    public void OnClickWatchingButton()
    {
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.StringFormat("BSBC_BSLive_Popup_Link", streamerLabel.text), AcE_MESSAGE_BOX_TYPE.OK_CANCEL, (x) =>
        {
            if (x == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
            {
                AcLogger.LogError(string.Format("[BroadcastLiveItem.OnClickWatchingButton] URL : {0}", broadcastURL));
                Application.OpenURL(broadcastURL);
            }
        });
    }
}
