/*
 * Fills the ranking screen with rows for either the league list or the top list, chosen by two
 * tabs wired in _Awake. Each scene change refreshes the league badge from the player info and
 * reopens the league tab. ShowRanking asks the server and passes the reply, or null on error, to
 * SetData. SetData grows a pool of row objects only as needed, never destroys them, and hides the
 * spare ones, so rows made for a long list are reused by later shorter lists.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UIL_Ranking 화면. 내 리그의 순위(RankingApi.leagueRankings)와 전체 상위 100위(RankingApi.topRankings)를 탭으로 나누어
/// Top100Item 줄로 보여주고, 아래에 내 순위와 내 리그(LeagueButton)를 보여준다.
/// </summary>
public class AcUIL_Ranking : AcUIScene
{
    private const string RANKING_ITEM_PREFAB = "UIL_Ranking_Item";

    private UIScrollView _scrollView;
    private UIGrid _grid;
    private Top100Item _myRanking;
    private LeagueButton _myLeague;
    private GameObject _noDataObj;
    /// <summary>
    /// Row pool under the grid; its length only grows, so after a 100-row list a 10-row list shows
    /// the first 10 rows and hides the other 90.
    /// </summary>
    private readonly List<Top100Item> _items = new List<Top100Item>();

    public override void _Awake()
    {
        AcGameObject.FindComponent(gameObject, "ScrollView", ref _scrollView);
        AcGameObject.FindComponent(_scrollView.gameObject, "Grid", ref _grid);
        AcGameObject.FindComponent(gameObject, "MyRanking", ref _myRanking);
        AcGameObject.FindComponent(gameObject, "LeagueButton", ref _myLeague);
        _noDataObj = AcGameObject.FindChild(gameObject, "Label_NoData");

        GameObject tab = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Ranking, gameObject, "Tab_League", () => ShowRanking(true));
        AcSingleton<AcUIManager>.Instance.SetUILabel(tab, "Label_Selected", "RANKING_TAB_01");
        AcSingleton<AcUIManager>.Instance.SetUILabel(tab, "Label_UnSelected", "RANKING_TAB_01");
        tab = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Ranking, gameObject, "Tab_Top100", () => ShowRanking(false));
        AcSingleton<AcUIManager>.Instance.SetUILabel(tab, "Label_Selected", "RANKING_TAB_02");
        AcSingleton<AcUIManager>.Instance.SetUILabel(tab, "Label_UnSelected", "RANKING_TAB_02");
        AcSingleton<AcUIManager>.Instance.SetUILabel(_noDataObj, "RANKING_EMPTY", true);
    }

    public override void _ChangeScene(AcE_UI_PART partType)
    {
        AcPlayerInfo player = AcSingleton<AcPlayerInfo>.Instance;
        _myLeague.UpdateLeague(player.p_user.league, player.p_user.leaguePoint, player.IsAssigningLeague);
        ShowRanking(true);
    }

    // 리그 탭은 내 리그의 순위, Top100 탭은 전체 상위 순위.
    private void ShowRanking(bool isLeague)
    {
        AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Ranking, isLeague ? "Tab_League" : "Tab_Top100");
        if (isLeague)
        {
            RequestDelegate.request<RankingApi.RankingResult>(RankingApi.leagueRankings(), (err, res) =>
            {
                if (err != null)
                    AcLogger.LogError(err.message);
                // On error the null reply makes SetData show the empty label and hide the own-rank
                // row, so the old rows don't stay on screen.
                SetData(err == null ? res : null, true);
            });
        }
        else
        {
            RankingApi.RequestTopRankings(res => SetData(res, false));
        }
    }

    private void SetData(RankingApi.RankingResult res, bool isCurrentRanking)
    {
        List<Ranking> rankings = res != null && res.rankings != null ? res.rankings : new List<Ranking>();
        // Only tops up the pool: with 5 pooled rows and 12 rankings, 7 rows are created here.
        for (int i = _items.Count; i < rankings.Count; i++)
            _items.Add(AcSingleton<AcUIManager>.Instance.CreateUI<Top100Item>(_grid.transform, RANKING_ITEM_PREFAB));

        for (int i = 0; i < _items.Count; i++)
        {
            _items[i].gameObject.SetActive(i < rankings.Count);
            if (i < rankings.Count)
                _items[i].SetLeagueTop100Info(rankings[i], isCurrentRanking);
        }

        _noDataObj.SetActive(rankings.Count == 0);
        _myRanking.gameObject.SetActive(res != null && res.myRanking != null);
        if (res != null && res.myRanking != null)
            _myRanking.SetMyRankInfo(res.myRanking);

        // The grid is laid out after the activation changes above, and the scroll view is reset
        // after that, so a shorter list doesn't stay scrolled past its end.
        _grid.Reposition();
        _scrollView.ResetPosition();
    }
}
