/*
 * Shows the profile's recent-games list. SetData asks the statistics manager for battle history,
 * and a non-empty result goes to SetBattleHistory. That method grows a pool of row items under the
 * scroll view's table, binds row i to entry i, hides surplus rows and re-lays out the list. Init
 * must run first, because the callback uses the label, scroll view and table that Init looks up.
 * Closing the part collapses every pooled row but keeps the rows for reuse.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_ProfilePart_RecentGames : AcUIL_ProfilePart
{
    private GameObject    _descObject;

    private AcUIScrollView _scrollView;
    private UITable        _scrollViewTable;

    /// <summary>
    /// Row pool that only grows; it is never shrunk or destroyed here.
    /// </summary>
    private List<AcUIL_ProfileRecentItem> _recentItemList = new List<AcUIL_ProfileRecentItem>();
    private const string RECENT_GAME_ITEM_PREFABS = "UIL_Profile_RecentGamesItem";

    // ----------------------------------------------------

    public override void _ChangePart()
    {
        base._ChangePart();
    }

    public override void _ClosePart()
    {
        base._ClosePart();

        // Resets each row's selected and detail flags and hides its detail section, so the part
        // reopens with every row collapsed.
        _recentItemList.ForEach(x => x.Clear());
    }

    public override bool _OnBack()
    {
        // Returning false leaves the back action to the caller.
        return false;
    }

    public override void Init( bool isActiveTitle, bool isActiveTip, string titleText = "" )
    {
        base.Init(isActiveTitle, isActiveTip, titleText);

        _descObject = AcGameObject.FindChild(gameObject, "Label_Desc");
        AcGameObject.FindComponent(gameObject, "ScrollView", ref _scrollView);
        AcGameObject.FindComponent(_scrollView.gameObject, "Table", ref _scrollViewTable);

        // The Korean text is passed to LocalizationDB.Dynamic as the lookup key.
        _descObject.GetComponent<UILabel>().text = LocalizationDB.Dynamic("터치하면 상세 정보를 볼 수 있습니다.");
    }

    protected override void SetData()
    {
        AcSingleton<AcStatisticsManager>.Instance.RequestBattleHistory((battleHistoryList, err) =>
        {
            // On error nothing changes, and the rows keep what they last showed.
            if (err != null)
                return;

            // The hint label is visible by default and is hidden only in the empty case below.
            _descObject.SetActive(true);

            if (battleHistoryList != null)
            {
                // An empty list hides the hint and the scroll view and shows the profile's no-data
                // message instead.
                if (battleHistoryList.Count <= 0)
                {
                    _descObject.SetActive(false);
                    AcSingleton<AcUIManager>.Instance.p_profileUI.SetNoData(true, LocalizationDB.Dynamic("PROFILE_RECORD_EMPTYDATA_03"));
                    _scrollView.gameObject.SetActive(false);
                    return;
                }

                SetBattleHistory(battleHistoryList);
            }
        });
    }

    private void SetBattleHistory(List<BattleHistory> battleHistoryList)
    {
        // An earlier empty result may have hidden the scroll view.
        if (!_scrollView.gameObject.activeSelf)
        {
            _scrollView.gameObject.SetActive(true);
        }

        // Creates only the missing rows. With 3 pooled rows and 5 entries it adds 2, and with 5
        // rows and 3 entries it adds none.
        for (int i = _recentItemList.Count; i < battleHistoryList.Count; i++)
        {
            var item = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_ProfileRecentItem>(_scrollViewTable.transform, RECENT_GAME_ITEM_PREFABS);
            _recentItemList.Add(item);
            item.Init(_scrollView, _scrollViewTable);
        }

        // Walks the pool rather than the data so that surplus rows can be hidden. With 5 rows and
        // 3 entries, rows 3 and 4 are deactivated.
        for (int i = 0; i < _recentItemList.Count; i++)
        {
            if (i >= battleHistoryList.Count)
            {
                _recentItemList[i].gameObject.SetActive(false);
                continue;
            }

            // false binds the data without expanding the row's detail section.
            _recentItemList[i].SetData(battleHistoryList[i], false);
        }

        // The table is repositioned first so the scroll view works from the new row layout.
        _scrollViewTable.Reposition();
        _scrollView.RePosition();
    }
}
