/*
 * Fills a ranked-record panel for the current season with a game summary, a per-character list and
 * two overlaid radar charts. Awake resolves every widget by hierarchy path and must run before
 * Init, which reads those fields. Init sends one battle-record request, and its callback picks
 * between a deny label, an empty state and a filled view. RenderCharacterRecord reuses a growing
 * pool of row objects, and SetTotalRecord turns the raw counts into percentages, averages and a
 * best-tier badge.
 */
using UnityEngine;
using System.Collections.Generic;
using BlackSurvival;
using Model = BlackSurvival.Model;
using BlackSurvival.Model;

public class LeagueViewTotalRecord : MonoBehaviour
{
    /// <summary>
    /// Pool of character rows under the grid. Rows are only ever added, never destroyed, and are
    /// hidden and reused on every render.
    /// </summary>
    List<CharacterRecordItem> characterRecordItem_list = new List<CharacterRecordItem>();

    //Obj
    UIScrollView scrollView;

    UIGrid gridCharacterRecord;

    UILabel lbTotalGameCount;
    UILabel lbWinCount;
    UILabel lbKillCount;
    UILabel lbBestTier;
    UISprite bestLeagueIcon;
    UISprite bestLeagueGrade;

    UILabel denyLabel;

    GameObject seasonReviewBtn_obj;

    GameObject rankBattleTip_obj;

    GameObject growthTip_obj;

    AcUIL_ProfileLeagueHistory leagueHistory;

    [SerializeField]
    RadarChart radarChart_prefab;

    /// <summary>
    /// Two instances of the same prefab share one parent and position, so the league-average shape
    /// and the player's shape are drawn on top of each other.
    /// </summary>
    RadarChart league_radarChart;
    RadarChart my_radarChart;

    [SerializeField] private AcUIL_SeasonReviewPopup seasonReview;

    public void Awake()
    {
        denyLabel = AcGameObject.FindComponent<UILabel>(transform, "DenyLabel");
        lbTotalGameCount = AcGameObject.FindComponent<UILabel>(transform, "RecordPanel/Table/MyRecord/Body/Contents/totalGameCount");
        lbWinCount = AcGameObject.FindComponent<UILabel>(transform, "RecordPanel/Table/MyRecord/Body/Contents/winCount");
        lbKillCount = AcGameObject.FindComponent<UILabel>(transform, "RecordPanel/Table/MyRecord/Body/Contents/killCount");
        lbBestTier = AcGameObject.FindComponent<UILabel>(transform, "RecordPanel/Table/MyRecord/Body/Contents/bestTier/label");
        bestLeagueIcon = AcGameObject.FindComponent<UISprite>(transform, "RecordPanel/Table/MyRecord/Body/Contents/bestTier/icon");
        bestLeagueGrade = AcGameObject.FindComponent<UISprite>(transform, "RecordPanel/Table/MyRecord/Body/Contents/bestTier/icon/grade");
        gridCharacterRecord = AcGameObject.FindComponent<UIGrid>(transform, "RecordPanel/Table/CharacterRecord/Grid");

        // Every lookup below goes through the scroll view's transform, so a changed child path
        // gives a null reference here during Awake.
        scrollView = AcGameObject.FindComponent<UIScrollView>(transform, "RecordPanel");

        //rank battle tip
        scrollView.transform.Find("Table/MyRecord/Tip").GetComponent<ArchTweenButton>().SetClickCallback(new EventDelegate(OnClick_Btn_RankBattleTip));
        rankBattleTip_obj = scrollView.transform.Find("Table/MyRecord/TipLabel").gameObject;
        rankBattleTip_obj.transform.Find("Label").GetComponent<UILabel>().text = LocalizationDB.Dynamic("Rank_Record_Tooltip_Txt");
        // Both tip labels start hidden and are toggled by their Tip buttons.
        rankBattleTip_obj.SetActive(false);
        //rank battle title
        scrollView.transform.Find("Table/MyRecord/ListTitle/Label").GetComponent<UILabel>().text = string.Format(LocalizationDB.Dynamic("Rank_Record_Season"), GetCurrentSeason());
        //growth graph
        scrollView.transform.Find("Table/GrowthRecord/ListTitle/Label").GetComponent<UILabel>().text = LocalizationDB.Dynamic("Rank_Record_Chart");
        scrollView.transform.Find("Table/GrowthRecord/Graph/Label_01").GetComponent<UILabel>().text = LocalizationDB.Dynamic("Rank_Record_Chart_Grow");
        scrollView.transform.Find("Table/GrowthRecord/Graph/Label_02").GetComponent<UILabel>().text = LocalizationDB.Dynamic("Rank_Record_Chart_Animal");
        scrollView.transform.Find("Table/GrowthRecord/Graph/Label_03").GetComponent<UILabel>().text = LocalizationDB.Dynamic("Rank_Record_Chart_Mastery");
        scrollView.transform.Find("Table/GrowthRecord/Graph/Label_04").GetComponent<UILabel>().text = LocalizationDB.Dynamic("Rank_Record_Chart_Battle");
        scrollView.transform.Find("Table/GrowthRecord/Graph/Label_05").GetComponent<UILabel>().text = LocalizationDB.Dynamic("Rank_Record_Chart_Survive");
        scrollView.transform.Find("Table/GrowthRecord/Graph/Guide_01/Label").GetComponent<UILabel>().text = LocalizationDB.Dynamic("Season_Review_Chart_League");
        scrollView.transform.Find("Table/GrowthRecord/Graph/Guide_02/Label").GetComponent<UILabel>().text = LocalizationDB.Dynamic("Season_Review_Chart_User");
        //growth graph tip
        scrollView.transform.Find("Table/GrowthRecord/DetailView/Tip").GetComponent<ArchTweenButton>().SetClickCallback(new EventDelegate(OnClick_Btn_GrowthTip));
        growthTip_obj = scrollView.transform.Find("Table/GrowthRecord/DetailView/TipLabel").gameObject;
        growthTip_obj.transform.Find("Label").GetComponent<UILabel>().text = LocalizationDB.Dynamic("Rank_Record_Chart_Tooltip_Txt");
        growthTip_obj.SetActive(false);
        leagueHistory = scrollView.GetComponentInChildren<AcUIL_ProfileLeagueHistory>();

        league_radarChart = Instantiate(radarChart_prefab, scrollView.transform.Find("Table/GrowthRecord/Graph"));
        league_radarChart.transform.localPosition = new Vector3(-1, -1, 0);
        my_radarChart = Instantiate(radarChart_prefab, scrollView.transform.Find("Table/GrowthRecord/Graph"));
        my_radarChart.transform.localPosition = new Vector3(-1, -1, 0);
        //season review
        seasonReviewBtn_obj = scrollView.transform.Find("Table/MyRecord/SeasonalReview").gameObject;
        seasonReviewBtn_obj.GetComponent<ArchTweenButton>().SetClickCallback(new EventDelegate(OnClick_Btn_SeasonalReview));
        // The button text uses the season before the current one.
        seasonReviewBtn_obj.transform.Find("Label").GetComponent<UILabel>().text = LocalizationDB.StringFormat("Rank_Record_Season_Review", GetPreviousSeason());
    }

    public void Init()
    {
        // The loading overlay is hidden first thing in the callback, on success and on error
        // alike.
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10.0f);
        RequestDelegate.request<BattleApi.AllBattleRecordResult>(BattleApi.AllBattleRecord(GetCurrentSeason(), (int)AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, 30), (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10.0f);
            // On error only the log is written, so widgets keep whatever state the previous Init
            // left.
            if (err != null)
            {
                AcLogger.LogError(err.message);
            }
            else
            {
                // Players in either of these league states get the deny label and no record view
                // at all, even when data came back.
                if (AcSingleton<AcPlayerInfo>.Instance.IsHerbivoreLeague || AcSingleton<AcPlayerInfo>.Instance.IsAssigningLeague)
                {
                    denyLabel.gameObject.SetActive(true);
                    scrollView.gameObject.SetActive(false);
                }
                else
                {
                    denyLabel.gameObject.SetActive(false);

                    // A null result hides the list but still resets the summary labels and both
                    // charts to zeroed data, so no values from an earlier call stay on screen.
                    if (res == null)
                    {
                        scrollView.gameObject.SetActive(false);
                        SetTotalRecord(new BattleRecord(), 0);
                        league_radarChart.SetData(RadarChart.ChartType.LeagueAverage, RadarChart.RadarSize.RankHistroy, new UserRadarInfo());
                        my_radarChart.SetData(RadarChart.ChartType.My, RadarChart.RadarSize.RankHistroy, new UserRadarInfo());
                    }
                    else
                    {
                        scrollView.gameObject.SetActive(true);
                        scrollView.ResetPosition();
                        // A missing battleRecord falls back to an all-default record, so the
                        // percentage guards in SetTotalRecord produce zeros.
                        BattleRecord record = res.battleRecord == null ? new BattleRecord() : res.battleRecord;
                        SetTotalRecord(record, (int)res.GetMyAverageRadarInfo().avgPlaySec);
                        if (res.recordDetailList != null && res.recordDetailList.Count > 0)
                            res.recordDetailList.Sort((x, y) => {
                                return x.playCount != y.playCount
                                    ? x.playCount.CompareTo(y.playCount) * -1
                                    : x.winCount != y.winCount
                                        ? x.winCount.CompareTo(y.winCount) * -1
                                        : x.characterClass.CompareTo(y.characterClass);
                            });
                        RenderCharacterRecord(ref res);
                        UserRadarInfo leagueInfo = res.GetLeagueAverageRadarInfo(AcSingleton<AcPlayerInfo>.Instance.p_user.league);
                        UserRadarInfo myInfo = res.GetMyAverageRadarInfo();
                        leagueHistory.SetData(leagueInfo, myInfo);
                        league_radarChart.SetData(RadarChart.ChartType.LeagueAverage, RadarChart.RadarSize.RankHistroy, leagueInfo);
                        my_radarChart.SetData(RadarChart.ChartType.My, RadarChart.RadarSize.RankHistroy, myInfo);
                    }
                }
                // Both tips are closed again and the review button is shown whenever the request
                // succeeds.
                rankBattleTip_obj.SetActive(false);
                growthTip_obj.SetActive(false);
                seasonReviewBtn_obj.SetActive(true);
            }
        });
    }

    void RenderCharacterRecord(ref BattleApi.AllBattleRecordResult allBattleRecordResult)
    {
        // Hides every pooled row first, so rows left over from a longer earlier list do not stay
        // visible.
        for (int i = 0; i < characterRecordItem_list.Count; i++)
        {
            characterRecordItem_list[i].gameObject.SetActive(false);
        }

        if (allBattleRecordResult.recordDetailList == null || allBattleRecordResult.recordDetailList.Count == 0)
            return;

        // Grows the pool to at least one row per detail entry. When the pool is already large
        // enough, count is zero or negative and the loop does nothing.
        int count = allBattleRecordResult.recordDetailList.Count - characterRecordItem_list.Count;
        for (int i = 0; i < count; i++)
        {
            CreateCharacterRecordItem(gridCharacterRecord.transform);
        }

        int orderIdx = 0;

        for (int i = 0; i < allBattleRecordResult.recordDetailList.Count; i++)
        {
            var detail = allBattleRecordResult.recordDetailList[i];

            // Zero-play entries are skipped, and orderIdx fills rows with no gaps. Because of the
            // descending sort, those entries sit at the end, and their spare rows stay hidden.
            if (detail.playCount > 0)
            {
                SetCharacterRecordItem(characterRecordItem_list[orderIdx], detail);
                orderIdx++;
            }
        }

        gridCharacterRecord.Reposition();
    }

    void CreateCharacterRecordItem(Transform parent)
    {
        // Each new row is loaded from Resources and starts inactive. SetCharacterRecordItem
        // activates it.
        CharacterRecordItem item = Instantiate(Resources.Load<CharacterRecordItem>("PoolPrefab/LobbyPrefab/CharacterRecordItem"));
        item.transform.SetParent(parent);
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        item.gameObject.SetActive(false);

        characterRecordItem_list.Add(item);
    }

    void SetCharacterRecordItem(CharacterRecordItem item, BattleRecordDetail recordDetail)
    {
        item.gameObject.SetActive(true);
        item.SetCharacterRecordItem(recordDetail);
    }

    void SetTotalRecord(BattleRecord record, int averageSurvivalTime)
    {
        float winPer = 0;
        float hackingPer = 0;
        string killAvg = "0";

        // The totalBattle check prevents division by zero. For example, 4 wins in 20 battles gives
        // 20.
        if (record.rankWin != 0 && record.totalBattle != 0)
            winPer = (float)record.rankWin / (float)record.totalBattle * 100.0f;

        if (record.hackingSuccess != 0 && record.totalBattle != 0)
            hackingPer = (float)record.hackingSuccess / (float)record.totalBattle * 100.0f;

        // The "0.##" format drops trailing zeros: 7 kills over 20 battles gives "0.35", and 10
        // over 20 gives "0.5".
        if (record.characterKill != 0 && record.totalBattle != 0)
            killAvg = ((float)record.characterKill / (float)record.totalBattle).ToString("0.##");

        // Only the Minutes and Seconds components are passed on. For example, 125 seconds becomes
        // 2 and 5.
        System.TimeSpan ts = new System.TimeSpan(0, 0, averageSurvivalTime);

        lbTotalGameCount.text = LocalizationDB.StringFormat("Rank_Record_Total_Play_2", record.totalBattle, record.averageRank.ToString("0.##"), ts.Minutes, ts.Seconds);
        // The format string is passed directly as the key, with four arguments: wins, win percent,
        // hacking count and hacking percent, the percentages rounded by F0.
        lbWinCount.text = LocalizationDB.StringFormat("우승 {0}회({1:F0}%)   해킹 {2:F0}회({3:F0}%)", record.rankWin, winPer, record.hackingSuccess, hackingPer);
        lbKillCount.text = LocalizationDB.StringFormat("Rank_Record_Player_Kill_2", record.characterKill, killAvg);

        if (AcSingleton<AcPlayerInfo>.Instance.IsAssigningLeague)
        {
            // Shows ten minus p_carnivorousTenPlay. With 3 recorded, 7 is shown. The league icon
            // is set to NONE and the grade mark is hidden.
            lbBestTier.text = LocalizationDB.StringFormat("배치중 ({0}판 남음)", 10 - AcSingleton<AcPlayerInfo>.Instance.p_carnivorousTenPlay);

            bestLeagueIcon.spriteName = League.NONE.GetIconName();
            bestLeagueGrade.gameObject.SetActive(false);
        }
        else
        {
            // Reactivates the grade mark, which the branch above may have hidden on an earlier
            // call.
            bestLeagueGrade.gameObject.SetActive(true);
            if (record.bestLeaguePoint > 0)
            {
                // A positive best point total is mapped to a league, and that league drives the
                // label, icon and grade. Otherwise the player's current league is shown instead.
                int league = GameDB.league.GetLeagueByPoint(record.bestLeaguePoint);

                lbBestTier.text = ((League)league).GetLocalizationName();
                bestLeagueIcon.spriteName = ((League)league).GetIconName();
                bestLeagueGrade.spriteName = GameDB.league.GetLevelMarkSprite((League)league);

            }
            else
            {
                lbBestTier.text = AcSingleton<AcPlayerInfo>.Instance.p_user.league.GetLocalizationName();

                bestLeagueIcon.spriteName = AcSingleton<AcPlayerInfo>.Instance.p_user.league.GetIconName();
                bestLeagueGrade.spriteName = GameDB.league.Find(AcSingleton<AcPlayerInfo>.Instance.p_user.league).GetLevelMarkSprite();
            }
        }
    }

    void OnClick_Btn_SeasonalReview()
    {

    }

    void OnClick_Btn_RankBattleTip()
    {
        // Toggles on activeInHierarchy, so a tip under an inactive parent reads as hidden and is
        // switched on.
        rankBattleTip_obj.SetActive(!rankBattleTip_obj.activeInHierarchy);
    }


    void OnClick_Btn_GrowthTip()
    {
        growthTip_obj.SetActive(!growthTip_obj.activeInHierarchy);
    }

    public int GetPreviousSeason()
    {
        return GetCurrentSeason() - 1;
    }

    public int GetCurrentSeason()
    {
        // Takes the part of BsConstants.appVersion before the first dot as the season number. A
        // version string starting with "12." gives 12, and int.Parse throws if that part is not
        // numeric.
        return int.Parse(BsConstants.appVersion.Split('.')[0]);
    }
}
