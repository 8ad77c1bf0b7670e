/*
 * Shows the current season's ranked statistics as two radar charts, the league average and the
 * player's own, and opens a detail panel or a previous-season review popup. SetData requests the
 * current-season record. When both radar lists are present, it caches the result, the
 * league-average radar for the league matching the player's best league point, and the player's
 * average radar, then draws both charts. Otherwise both charts get one empty UserRadarInfo. The
 * detail button reads only these cached values, so it depends on SetData's callback having
 * completed. The review button makes its own request each time. Back, part changes and closing all
 * hide the detail panel.
 */
using BlackSurvival.Model;
using static BattleApi;

public class AcUIL_ProfilePart_SeasonRankStatistics : AcUIL_ProfilePart
{
    // 시즌 기록 리스트
    private RadarChart _leagueRadar;
    private RadarChart _myRadar;

    /// <summary>
    /// Detail panel child. The detail button opens it, and back, part change and close hide it.
    /// </summary>
    private AcUIL_ProfileLeagueStatisticsDetail _leagueDetail;

    // 캐싱
    private AllBattleRecordResult _cachingBattleRecordResult;
    /// <summary>
    /// Set only in SetData's branch where both radar lists are present; OnClickDetailButton reads
    /// it.
    /// </summary>
    private UserRadarInfo _cachingCurrentLeagueInfo;
    private UserRadarInfo _cachingMyInfo;

    // ----------------------------------------------------

    public override void _ChangePart()
    {
        base._ChangePart();

        // Hides the detail panel when switching to another part.
        if (_leagueDetail.isActiveAndEnabled)
            _leagueDetail.gameObject.SetActive(false);
    }

    public override void _ClosePart()
    {
        if (_leagueDetail != null)
            _leagueDetail.gameObject.SetActive(false);
    }

    public override bool _OnBack()
    {
        // Returning true tells the caller the back action was used to close the detail panel;
        // false passes it on.
        if (_leagueDetail.isActiveAndEnabled)
        {
            _leagueDetail.Close();
            return true;
        }

        return false;
    }

    public override void Init( bool isActiveTitle, bool isActiveTip, string titleText = "" )
    {
        base.Init(isActiveTitle, isActiveTip, titleText);

        // 그래프 설명
        var chartDescObject = AcGameObject.FindChild(gameObject, "Graph");
        // Sets the five chart axis captions, Label_01 to Label_05, from their localization keys.
        AcSingleton<AcUIManager>.Instance.SetUILabel(chartDescObject, "Label_01", "Rank_Record_Chart_Grow");
        AcSingleton<AcUIManager>.Instance.SetUILabel(chartDescObject, "Label_02", "Rank_Record_Chart_Animal");
        AcSingleton<AcUIManager>.Instance.SetUILabel(chartDescObject, "Label_03", "Rank_Record_Chart_Mastery");
        AcSingleton<AcUIManager>.Instance.SetUILabel(chartDescObject, "Label_04", "Rank_Record_Chart_Battle");
        AcSingleton<AcUIManager>.Instance.SetUILabel(chartDescObject, "Label_05", "Rank_Record_Chart_Survive");

        var leagueNoticeObject = AcGameObject.FindChild(gameObject,  "Guide_01");
        AcSingleton<AcUIManager>.Instance.SetUILabel(leagueNoticeObject, "Label", "Rank_Record_Chart_League");

        var userNoticeObject = AcGameObject.FindChild(gameObject,  "Guide_02");
        AcSingleton<AcUIManager>.Instance.SetUILabel(userNoticeObject, "Label", "Rank_Record_Chart_User");

        // 시즌 레이더
        AcGameObject.FindComponent(gameObject, "UIL_RadarChart_League", ref _leagueRadar);
        AcGameObject.FindComponent(gameObject, "UIL_RadarChart_My", ref _myRadar);

        // 시즌 기록 상세 
        AcGameObject.FindComponent(gameObject, "DetailRecord", ref _leagueDetail);
        // Initialized here, before the detail button can call its SetData.
        _leagueDetail.Init();

        var btnDetail = AcUIButton.EventClick(gameObject, "Btn_DetailRecord", OnClickDetailButton);
        AcSingleton<AcUIManager>.Instance.SetUILabel(btnDetail, "Label", "Lobby_LUI/Mail/Detail");

        var btnRecentSeason = AcUIButton.EventClick(gameObject, "Btn_Main", OnClickSeasonReviewButton);
        // The button caption is formatted with the previous season's value.
        AcSingleton<AcUIManager>.Instance.SetUILabel(btnRecentSeason, "Label", LocalizationDB.StringFormat("Rank_Record_Season_Review",
        AcSingleton<AcStatisticsManager>.Instance.GetPreviousSeason()), false);
    }

    protected override void SetData()
    {
        AcSingleton<AcStatisticsManager>.Instance.RequestSeasonBattleRecord( AcE_STATISTICS_TYPE.CURRENT_SEASON_BATTLE_RECORD,
        (res, err) =>
        {
            // On error nothing is cached and the charts keep their earlier state.
            if (err != null)
                return;

            // Both lists are required. If either is null, both charts are drawn from an empty
            // UserRadarInfo instead.
            if (res.myRadarInfoList != null && res.userRadarInfoList != null)
            {
                // 캐싱
                _cachingBattleRecordResult = res;
                // Maps bestLeaguePoint to a league through GameDB, casts it to League, and takes
                // that league's average radar for comparison.
                _cachingCurrentLeagueInfo  = res.GetLeagueAverageRadarInfo((League)GameDB.league.GetLeagueByPoint(res.battleRecord.bestLeaguePoint));
                _cachingMyInfo             =  res.GetMyAverageRadarInfo();

                _leagueRadar.SetData(RadarChart.ChartType.LeagueAverage, RadarChart.RadarSize.SeasonReview, _cachingCurrentLeagueInfo);
                _myRadar.SetData(RadarChart.ChartType.My               , RadarChart.RadarSize.SeasonReview, _cachingMyInfo);
            }
            else
            {
                var dummyInfo = new UserRadarInfo();
                _leagueRadar.SetData(RadarChart.ChartType.LeagueAverage, RadarChart.RadarSize.SeasonReview, dummyInfo);
                _myRadar.SetData(RadarChart.ChartType.My               , RadarChart.RadarSize.SeasonReview, dummyInfo);
            }
        });
    }

    private void OnClickDetailButton()
    {
        // Shows the no-info message if nothing is cached, the detail list is null or empty, the
        // panel is missing, or no detail entry has battleMode equal to 30.
        if (_cachingBattleRecordResult == null
         || _cachingBattleRecordResult.recordDetailList == null
         || _cachingBattleRecordResult.recordDetailList.Count == 0
         || _cachingMyInfo          == null
         || _leagueDetail           == null
         || _cachingCurrentLeagueInfo == null
         || _cachingBattleRecordResult.recordDetailList.Exists((x) => x.battleMode == 30) == false )
        {
            // Both the message text and the title are formatted with the current season.
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.StringFormat("Rank_Record_No_Info_Txt",
            AcSingleton<AcStatisticsManager>.Instance.GetCurrentSeason()), LocalizationDB.StringFormat("Rank_Record_No_Info_Title",
            AcSingleton<AcStatisticsManager>.Instance.GetCurrentSeason()), AcE_MESSAGE_BOX_TYPE.OK);

            return;
        }

        // Only the two cached radar infos reach the panel; recordDetailList is used just for the
        // checks above.
        _leagueDetail.SetData(_cachingCurrentLeagueInfo, _cachingMyInfo);
    }

    private void OnClickSeasonReviewButton()
    {
        // Requests the previous season on every click; the result is handed on and not cached.
        AcSingleton<AcStatisticsManager>.Instance.RequestSeasonBattleRecord(AcE_STATISTICS_TYPE.PREVIOUS_SEASON_BATTLE_RECORD,
        (res, err) => {

            // A null response, no record details, or no player radar info shows the no-info
            // message for the previous season.
            if (res == null
            || res.recordDetailList == null
            || res.recordDetailList.Count == 0
            || res.myRadarInfoList == null
            || res.myRadarInfoList.Count == 0)
            {
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.StringFormat("Rank_Record_No_Info_Txt",
                AcSingleton<AcStatisticsManager>.Instance.GetPreviousSeason()),LocalizationDB.StringFormat("Rank_Record_No_Info_Title",
                AcSingleton<AcStatisticsManager>.Instance.GetPreviousSeason()), AcE_MESSAGE_BOX_TYPE.OK);

                return;
            }

            // The popup receives the whole response.
            AcSingleton<AcUIPopupManager>.Instance.p_seasonReview.SetData(res);
        });
    }
}
