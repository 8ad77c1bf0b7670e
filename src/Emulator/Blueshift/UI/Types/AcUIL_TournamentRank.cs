/*
 * Drives the tournament ranking screen, which has a real-time view and an accumulated view (chosen
 * by the current UI part), league tabs and a paged list of rank rows. _Awake caches the widgets,
 * creates one row per grid slot and wires the tab, page and back handlers. An outside caller
 * passes a rank result to SetData(res, activeLeagueTab). That call fills the player's own summary,
 * lays out and labels the league tabs, selects a tab without a server request, and fills the rows
 * from the result's entry list. Later tab or page clicks go through SelectPage, which redraws the
 * page labels and fetches that page; the request's callback refills the rows. _rankResult,
 * _selectedLeague and _showingRankPage are the state these paths share.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AcUIL_TournamentRank : AcUIScene
{
    /// <summary>
    /// Container for the player's summary, league tabs, rows and paging. SetData and Clear toggle
    /// it opposite _endLabel, so either the summary or the notice label shows, never both.
    /// </summary>
    private GameObject _rankInfoObj;
    private UITexture _rankIconBgTexture;
    private UILabel _stateLabel;
    private UISprite _myTierSprite;
    private UISprite _myTierBgSprite;
    private UILabel _myNicknameLabel;
    /// <summary>
    /// Parent of both the real-time prize group and the accumulated win/TP group. It is shown only
    /// for a participant whose score is above zero.
    /// </summary>
    private GameObject _prizeParticipationObj;
    private GameObject _participationForRealTimeObj;
    private UILabel _prizeMoneyLabel;
    private UILabel _rankLabel;
    private UILabel _rankPercentLabel;
    private GameObject _participationForAccumulateObj;
    private UILabel _winNumberLabel;
    private UILabel _tpNumberLabel;
    private GameObject _prizeNonParticipationObj;
    private UIGrid _rankLeagueTabGrid;
    /// <summary>
    /// Maps each league to its tab button. _Awake fills it with six entries; NONE is the
    /// all-leagues tab, which AlignmentRankTab hides.
    /// </summary>
    private Dictionary<BlackSurvival.Model.LeagueBorder, GameObject> _rankLeagueTabObjDic = new Dictionary<BlackSurvival.Model.LeagueBorder, GameObject>();
    private UILabel _rankInfo_titleUserLabel;
    private UILabel _rankInfo_titleStateLabel;
    private UIGrid _rankItemGrid;
    /// <summary>
    /// Reusable rows, one per grid slot. Their count is the page size used for request offsets and
    /// for the last-page calculation.
    /// </summary>
    private List<AcUIL_TournamentRank_Item> _rankItemList = new List<AcUIL_TournamentRank_Item>();
    private UILabel _endLabel;
    /// <summary>
    /// Page number labels, with each label's selection underline at the same index in
    /// _pageSelectLineObjs. SelectPage indexes both lists with the same i.
    /// </summary>
    private List<UILabel> _pageLabels = new List<UILabel>();
    private List<GameObject> _pageSelectLineObjs = new List<GameObject>();

    public AcUIL_TournamentRankPart_RealTime p_partRealTime { get; private set; }
    public AcUIL_TournamentRankPart_Accumulate p_partAccumulate { get; private set; }

    /// <summary>
    /// False until the first SetData finishes, and forced false while SetData selects the initial
    /// tab. The league-tab handlers therefore request data only on later clicks.
    /// </summary>
    private bool _needRequestDatasForSelectLeagueTab;
    /// <summary>
    /// One-based page currently shown; SelectPage always clamps it into 1..last page.
    /// </summary>
    private int _showingRankPage;

    private BlackSurvival.Model.LeagueBorder _selectedLeague;

    /// <summary>
    /// Last result passed to SetData. Until then it is null, and SelectPage treats the last page as
    /// 1.
    /// </summary>
    private TournamentApi.TournamentRankResult _rankResult;

    /// <summary>
    /// Caches widgets and wires handlers. It must run before SetData or any click, since the other
    /// methods dereference the fields filled here.
    /// </summary>
    public override void _Awake()
    {
        // Top tabs switch between the real-time and accumulated parts; each tab's selected and
        // unselected labels get the same text key.
        GameObject obj = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_TournamentRank, gameObject
            , "Tab_RealTimeRank", new Callback(OnClick_Btn_RealTimeRank), AcE_SOUND_FX_TYPE.UI_BTN);

        AcSingleton<AcUIManager>.Instance.SetUILabel(obj, "Label_Selected", "TOURNAMENT_20", true);
        AcSingleton<AcUIManager>.Instance.SetUILabel(obj, "Label_UnSelected", "TOURNAMENT_20", true);

        obj = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_TournamentRank, gameObject
            , "Tab_Accumulate", new Callback(OnClick_Btn_AccumulateRank), AcE_SOUND_FX_TYPE.UI_BTN);

        AcSingleton<AcUIManager>.Instance.SetUILabel(obj, "Label_Selected", "TOURNAMENT_21", true);
        AcSingleton<AcUIManager>.Instance.SetUILabel(obj, "Label_UnSelected", "TOURNAMENT_21", true);

        _rankInfoObj = AcGameObject.FindChild(gameObject, "RankInfo");
        AcGameObject.FindComponent<UITexture>(_rankInfoObj, "Texture_LightBg", ref _rankIconBgTexture);
        AcGameObject.FindComponent<UILabel>(_rankInfoObj, "Label_State", ref _stateLabel);
        AcGameObject.FindComponent<UISprite>(_rankInfoObj, "Sprite_TierIcon", ref _myTierSprite);
        AcGameObject.FindComponent<UISprite>(_rankInfoObj, "Sprite_IconBg", ref _myTierBgSprite);
        AcGameObject.FindComponent<UILabel>(_rankInfoObj, "Label_Nickname", ref _myNicknameLabel);
        _prizeParticipationObj = AcGameObject.FindChild(_rankInfoObj, "Participation");
        _participationForRealTimeObj = AcGameObject.FindChild(_prizeParticipationObj, "Prize");
        AcGameObject.FindComponent<UILabel>(_participationForRealTimeObj, "Label_PrizeMoney_Number", ref _prizeMoneyLabel);
        AcSingleton<AcUIManager>.Instance.SetUILabel(_participationForRealTimeObj, "Label_Prize", "TOURNAMENT_25", true);
        AcGameObject.FindComponent<UILabel>(_prizeParticipationObj, "Label_Rank_Number", ref _rankLabel);
        AcGameObject.FindComponent<UILabel>(_prizeParticipationObj, "Label_Rank", ref _rankPercentLabel);
        _participationForAccumulateObj = AcGameObject.FindChild(_prizeParticipationObj, "TP_Win_Number");
        AcGameObject.FindComponent<UILabel>(_participationForAccumulateObj, "Label_Win_Number", ref _winNumberLabel);
        AcGameObject.FindComponent<UILabel>(_participationForAccumulateObj, "Label_TP_Number", ref _tpNumberLabel);
        _prizeNonParticipationObj = AcGameObject.FindChild(_rankInfoObj, "NonParticipation");
        AcGameObject.FindComponent<UIGrid>(_rankInfoObj, "Grid_RankTab", ref _rankLeagueTabGrid);
        // Disabled here, so the tabs are laid out only through AlignmentRankTab's explicit
        // Reposition call.
        _rankLeagueTabGrid.enabled = false;

        _rankLeagueTabObjDic.Add(BlackSurvival.Model.LeagueBorder.NONE, AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_TournamentRank_League, _rankLeagueTabGrid.gameObject
            , "Tab_BT_00", new Callback(OnClick_Tab_League_All), AcE_SOUND_FX_TYPE.UI_BTN));
        _rankLeagueTabObjDic.Add(BlackSurvival.Model.LeagueBorder.DRAGON, AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_TournamentRank_League, _rankLeagueTabGrid.gameObject
            , "Tab_BT_01", new Callback(OnClick_Tab_League_Dragon), AcE_SOUND_FX_TYPE.UI_BTN));
        _rankLeagueTabObjDic.Add(BlackSurvival.Model.LeagueBorder.BEAR, AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_TournamentRank_League, _rankLeagueTabGrid.gameObject
            , "Tab_BT_02", new Callback(OnClick_Tab_League_Bear), AcE_SOUND_FX_TYPE.UI_BTN));
        _rankLeagueTabObjDic.Add(BlackSurvival.Model.LeagueBorder.LION, AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_TournamentRank_League, _rankLeagueTabGrid.gameObject
            , "Tab_BT_03", new Callback(OnClick_Tab_League_Lion), AcE_SOUND_FX_TYPE.UI_BTN));
        _rankLeagueTabObjDic.Add(BlackSurvival.Model.LeagueBorder.WOLF, AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_TournamentRank_League, _rankLeagueTabGrid.gameObject
            , "Tab_BT_04", new Callback(OnClick_Tab_League_Wolf), AcE_SOUND_FX_TYPE.UI_BTN));
        _rankLeagueTabObjDic.Add(BlackSurvival.Model.LeagueBorder.FOX, AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_TournamentRank_League, _rankLeagueTabGrid.gameObject
            , "Tab_BT_05", new Callback(OnClick_Tab_League_Fox), AcE_SOUND_FX_TYPE.UI_BTN));

        AcSingleton<AcUIManager>.Instance.SetUILabel(_rankInfoObj, "Label_RankInfo_Rank", "TOURNAMENT_REAL_RANKING_LABEL_01", true);
        AcGameObject.FindComponent<UILabel>(_rankInfoObj, "Label_RankInfo_User", ref _rankInfo_titleUserLabel);
        AcGameObject.FindComponent<UILabel>(_rankInfoObj, "Label_RankInfo_State", ref _rankInfo_titleStateLabel);
        AcGameObject.FindComponent<UIGrid>(_rankInfoObj, "Grid_RankItem", ref _rankItemGrid);

        // Creates one hidden row per grid slot, so maxPerLine sets the page size. For example, a
        // value of 10 gives 10 rows and requests of 10 entries.
        for (int i = 0; i < _rankItemGrid.maxPerLine; ++i)
        {
            AcUIL_TournamentRank_Item item = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_TournamentRank_Item>(_rankItemGrid.transform, "UIL_TournamentRank_Item");
            item.gameObject.SetActive(false);
            _rankItemList.Add(item);
        }

        _rankItemGrid.Reposition();

        AcUIButton.EventClick(_rankInfoObj, "Btn_Page_L", new Callback(OnClick_Btn_LeftPage), AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(_rankInfoObj, "Btn_Page_R", new Callback(OnClick_Btn_RightPage), AcE_SOUND_FX_TYPE.UI_BTN);
        GameObject grid_Page = AcGameObject.FindChild(_rankInfoObj, "Grid_Page");
        AcGameObject.FindComponentsInchild<UILabel>(grid_Page, ref _pageLabels);

        // Each page label is expected to own a Sprite_Select_Line child. The underline list is
        // built in the same order as the label list.
        foreach (UILabel pageLabel in _pageLabels)
        {
            _pageSelectLineObjs.Add(AcGameObject.FindChild(pageLabel.gameObject, "Sprite_Select_Line"));
        }

        AcGameObject.FindComponent<UILabel>(gameObject, "Label_End", ref _endLabel);

        p_partRealTime = this.FindPart<AcUIL_TournamentRankPart_RealTime>(AcE_UI_PART.L_TournamentRank_RealTime, "Part_RealTime");
        p_partAccumulate = this.FindPart<AcUIL_TournamentRankPart_Accumulate>(AcE_UI_PART.L_TournamentRank_Accumulate, "Part_Accumulate");
    }

    public override void _Start()
    {
        Clear();
    }

    /// <summary>
    /// Syncs the top tab highlight with the part being shown. For AcE_UI_PART.None it instead
    /// re-enters ChangeScene with a default part: accumulated once the tournament has ended,
    /// real-time otherwise.
    /// </summary>
    public override void _ChangeScene(AcE_UI_PART partType)
    {
        switch (partType)
        {
            case AcE_UI_PART.L_TournamentRank_RealTime:
                AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_TournamentRank, "Tab_RealTimeRank");
                break;
            case AcE_UI_PART.L_TournamentRank_Accumulate:
                AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_TournamentRank, "Tab_Accumulate");
                break;
            case AcE_UI_PART.None:
                if (AcSingleton<AcTournamentManager>.Instance.IsEnd())
                    AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_TournamentRank, AcE_UI_PART.L_TournamentRank_Accumulate);
                else
                    AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_TournamentRank, AcE_UI_PART.L_TournamentRank_RealTime);
                break;
        }
    }

    public override void _CloseScene()
    {
        Clear();
    }

    /// <summary>
    /// Refreshes the tournament summary first and switches to the main tournament scene only inside
    /// its callback. The method returns true right away, whatever the request's outcome.
    /// </summary>
    public override bool _OnBack()
    {
        AcSingleton<AcTournamentManager>.Instance.RequestApi_Summary(delegate ()
       {
           AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Tournament, AcE_UI_PART.None);
       });

        return true;
    }

    /// <summary>
    /// Entry point for a fresh result. It stores the result, fills the summary, lays out and labels
    /// the tabs, selects activeLeagueTab and fills the rows from res.rankEntryList, so the first
    /// page comes from res rather than from a new request.
    /// </summary>
    public void SetData(TournamentApi.TournamentRankResult res, BlackSurvival.Model.LeagueBorder activeLeagueTab)
    {
        _rankResult = res;
        SetData(_rankResult);
        AlignmentRankTab();

        // Only tabs active in the hierarchy get labels. The NONE tab was just hidden by
        // AlignmentRankTab, and if the summary step deactivated _rankInfoObj, no tab is labeled at
        // all.
        foreach (KeyValuePair<BlackSurvival.Model.LeagueBorder, GameObject> pair in _rankLeagueTabObjDic)
        {
            if (pair.Value.activeInHierarchy)
            {
                // The label index counts down from the tab count. With six tabs, a league whose
                // enum value is 2 gets index 4 and the key suffix "04".
                int index = _rankLeagueTabObjDic.Count - (int)pair.Key;

                if (p_curPart == AcE_UI_PART.L_TournamentRank_RealTime)
                {
                    AcSingleton<AcUIManager>.Instance.SetUILabel(pair.Value, "Label_Selected", "TOURNAMENT_RANKING_LABEL_" + index.ToString("00"), true);
                    AcSingleton<AcUIManager>.Instance.SetUILabel(pair.Value, "Label_UnSelected", "TOURNAMENT_RANKING_LABEL_" + index.ToString("00"), true);
                }
                else
                {
                    if (pair.Key == BlackSurvival.Model.LeagueBorder.NONE)
                    {
                        AcSingleton<AcUIManager>.Instance.SetUILabel(pair.Value, "Label_Selected", "전체", true);
                        AcSingleton<AcUIManager>.Instance.SetUILabel(pair.Value, "Label_UnSelected", "전체", true);
                    }
                    else
                    {
                        AcSingleton<AcUIManager>.Instance.SetUILabel(pair.Value, "Label_Selected", "TOURNAMENT_ACC_RANKING_LABEL_" + index.ToString("00"), true);
                        AcSingleton<AcUIManager>.Instance.SetUILabel(pair.Value, "Label_UnSelected", "TOURNAMENT_ACC_RANKING_LABEL_" + index.ToString("00"), true);
                    }
                }
            }
        }

        // Cleared so the tab handlers called below only set _selectedLeague and redraw the page
        // labels without issuing a request. The rows are filled from res at the end instead.
        _needRequestDatasForSelectLeagueTab = false;

        // A league value not listed here selects no tab and leaves the previous selection and page
        // in place.
        switch (activeLeagueTab)
        {
            case BlackSurvival.Model.LeagueBorder.NONE:
                OnClick_Tab_League_All();
                AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_TournamentRank_League, "Tab_BT_00");
                break;
            case BlackSurvival.Model.LeagueBorder.FOX:
                OnClick_Tab_League_Fox();
                AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_TournamentRank_League, "Tab_BT_05");
                break;
            case BlackSurvival.Model.LeagueBorder.WOLF:
                OnClick_Tab_League_Wolf();
                AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_TournamentRank_League, "Tab_BT_04");
                break;
            case BlackSurvival.Model.LeagueBorder.LION:
                OnClick_Tab_League_Lion();
                AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_TournamentRank_League, "Tab_BT_03");
                break;
            case BlackSurvival.Model.LeagueBorder.BEAR:
                OnClick_Tab_League_Bear();
                AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_TournamentRank_League, "Tab_BT_02");
                break;
            case BlackSurvival.Model.LeagueBorder.DRAGON:
                OnClick_Tab_League_Dragon();
                AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_TournamentRank_League, "Tab_BT_01");
                break;
        }

        // Restored so that later user tab clicks fetch page 1 of the chosen league from the
        // server.
        _needRequestDatasForSelectLeagueTab = true;
        SetRankItemData(res.rankEntryList);
    }

    /// <summary>
    /// Fills the player's summary for the current part. In real-time mode the summary is replaced
    /// by a notice while rank data is being collected; in accumulated mode it is replaced when the
    /// result has no data. Otherwise the state line reflects end, participation or score, and the
    /// details below are filled.
    /// </summary>
    public void SetData(TournamentApi.TournamentRankResult myRankResult)
    {
        if (p_curPart == AcE_UI_PART.L_TournamentRank_RealTime)
        {
            if (AcSingleton<AcTournamentManager>.Instance.IsCollectingRankData())
            {
                _rankInfoObj.SetActive(false);
                _endLabel.gameObject.SetActive(true);
                _endLabel.text = LocalizationDB.Dynamic("TOURNAMENT_22");
            }
            else
            {
                _rankInfoObj.SetActive(true);
                _endLabel.gameObject.SetActive(false);

                // An ended tournament takes precedence over participation when the state text is
                // chosen.
                if (AcSingleton<AcTournamentManager>.Instance.IsEnd())
                {
                    SetState(LocalizationDB.Dynamic("TOURNAMENT_42"));
                }
                else if (myRankResult.IsParticipated())
                {
                    SetState(LocalizationDB.StringFormat("TOURNAMENT_43", myRankResult.GetParticipatedLeagueName()));
                }
                else
                {
                    SetState(LocalizationDB.Dynamic("TOURNAMENT_26"));
                }
            }
        }
        else
        {
            if (myRankResult.IsExistData() == true)
            {
                _rankInfoObj.SetActive(true);
                _endLabel.gameObject.SetActive(false);

                // The accumulated state text depends only on whether the score is above zero.
                if (myRankResult.rankEntry.score > 0)
                {
                    SetState(LocalizationDB.Dynamic("TOURNAMENT_37"));
                }
                else
                {
                    SetState(LocalizationDB.Dynamic("TOURNAMENT_36"));
                }
            }
            else
            {
                _rankInfoObj.SetActive(false);
                _endLabel.gameObject.SetActive(true);
                _endLabel.text = LocalizationDB.Dynamic("TOURNAMENT_ACC_RANKING_EMPTYDATA");
            }
        }

        // activeInHierarchy also needs this scene's own object to be active. The details are
        // skipped whenever the notice branch above hid the summary.
        if (_rankInfoObj.activeInHierarchy)
        {
            if (p_curPart == AcE_UI_PART.L_TournamentRank_RealTime && myRankResult.IsParticipated()
                || p_curPart == AcE_UI_PART.L_TournamentRank_Accumulate && myRankResult.rankEntry.score > 0)
            {
                // Even inside the participation branch, this group stays hidden when the score is
                // zero. A real-time participant with score 0 then sees neither the participation
                // group nor the non-participation group.
                _prizeParticipationObj.SetActive(myRankResult.rankEntry.score > 0);
                _prizeNonParticipationObj.SetActive(false);
                _rankIconBgTexture.color = NGUIMath.HexToColor(4290863103u);
            }
            else
            {
                _prizeParticipationObj.SetActive(false);
                _prizeNonParticipationObj.SetActive(true);
                _rankIconBgTexture.color = NGUIMath.HexToColor(3250700799u);
            }
            SetTier(myRankResult.rankEntry.leagueBorder);

            if (myRankResult != null)
            {
                SetNickname(myRankResult.rankEntry.nickname);

                // Real-time mode shows the score as prize money. Accumulated mode shows the win
                // count and shows the score as TP, each mode in its own group.
                if (p_curPart == AcE_UI_PART.L_TournamentRank_RealTime)
                {
                    _participationForRealTimeObj.SetActive(true);
                    SetPrizeMoney(myRankResult.rankEntry.score);
                    _participationForAccumulateObj.SetActive(false);
                }
                else
                {
                    _participationForRealTimeObj.SetActive(false);
                    _participationForAccumulateObj.SetActive(true);
                    SetWinNumber(myRankResult.rankEntry.winCount);
                    SetTPNumber(myRankResult.rankEntry.score);
                }

                SetRank(myRankResult);
            }

            _rankInfo_titleUserLabel.text = (p_curPart == AcE_UI_PART.L_TournamentRank_RealTime) ? LocalizationDB.Dynamic("TOURNAMENT_REAL_RANKING_LABEL_02") : LocalizationDB.Dynamic("TOURNAMENT_38");
            _rankInfo_titleStateLabel.text = (p_curPart == AcE_UI_PART.L_TournamentRank_RealTime) ? LocalizationDB.Dynamic("TOURNAMENT_REAL_RANKING_LABEL_03") : LocalizationDB.Dynamic("TOURNAMENT_39");
        }
    }

    /// <summary>
    /// Hides the all-leagues tab and lets the grid lay out the remaining tabs. It then overwrites
    /// the x of each active child with i times -10.5, keeping the y that Reposition set; for i = 3
    /// that is x = -31.5.
    /// </summary>
    private void AlignmentRankTab()
    {
        _rankLeagueTabObjDic[BlackSurvival.Model.LeagueBorder.NONE].gameObject.SetActive(false);
        _rankLeagueTabGrid.Reposition();

        for (int i = 0; i < _rankLeagueTabGrid.transform.childCount; ++i)
        {
            Transform child = _rankLeagueTabGrid.GetChild(i);

            if (child != null && child.gameObject.activeInHierarchy)
            {
                Vector3 localPosition = child.localPosition;
                localPosition.x = i * -10.5f;

                child.localPosition = localPosition;
            }
        }
    }

    private void SetState(string text)
    {
        _stateLabel.text = text.ToString();
    }

    private void SetTier(BlackSurvival.Model.LeagueBorder leagueBorder)
    {
        _myTierSprite.spriteName = BlackSurvival.Model.LeagueBorderExtension.GetSpriteName(leagueBorder);
        _myTierBgSprite.spriteName = BlackSurvival.Model.LeagueBorderExtension.GetSpriteName(leagueBorder);
    }

    private void SetNickname(string nickName)
    {
        _myNicknameLabel.text = nickName;
    }

    private void SetPrizeMoney(int prize)
    {
        _prizeMoneyLabel.text = StringUtil.GetNumberToDigit(prize);
    }

    private void SetWinNumber(int win)
    {
        _winNumberLabel.text = StringUtil.GetNumberToDigit(win);
    }

    private void SetTPNumber(int tp)
    {
        _tpNumberLabel.text = StringUtil.GetNumberToDigit(tp);
    }

    /// <summary>
    /// Shows the rank number and a percentile rounded to one decimal place. The percentile comes
    /// from the real-time or the accumulated calculation on the result, according to the current
    /// part.
    /// </summary>
    private void SetRank(TournamentApi.TournamentRankResult rankResult)
    {
        _rankLabel.text = LocalizationDB.StringFormat("TOURNAMENT_24", StringUtil.GetNumberToDigit(rankResult.rankEntry.ranking));

        if (p_curPart == AcE_UI_PART.L_TournamentRank_RealTime)
            _rankPercentLabel.text = LocalizationDB.StringFormat("TOURNAMENT_24_1", StringUtil.GetNumberToDecimalPlace(rankResult.GetRankPercentForRealTime(), 1));
        else
            _rankPercentLabel.text = LocalizationDB.StringFormat("TOURNAMENT_24_1", StringUtil.GetNumberToDecimalPlace(rankResult.GetRankPercentForAccumulate(), 1));
    }

    /// <summary>
    /// Clamps the requested page and redraws the page labels as a window of _pageLabels.Count
    /// numbers. When needRequestDatas is set, it also fetches that page for _selectedLeague.
    /// </summary>
    private void SelectPage(int page, bool needRequestDatas)
    {
        int lastPage = _rankResult != null ? _rankResult.GetRankingLastPage(_selectedLeague, _rankItemList.Count) : 1;
        _showingRankPage = Mathf.Clamp(page, 1, lastPage);

        // Window start and highlighted slot. With 5 labels and page 7, (6 / 5) * 5 + 1 = 6 and 6 %
        // 5 = 1, so the labels read 6..10 and the second one is highlighted.
        int selectLabelIndex = (_showingRankPage - 1) / _pageLabels.Count * _pageLabels.Count + 1;
        int localSelectPageIndex = (_showingRankPage - 1) % _pageLabels.Count;

        for (int i = 0; i < _pageLabels.Count; ++i)
        {
            int labelPageIndex = selectLabelIndex + i;

            // Slots past the last page are blanked and lose their underline. For example, with
            // last page 8 and labels 6..10, the labels for 9 and 10 stay empty.
            if (labelPageIndex <= lastPage)
            {
                _pageLabels[i].text = labelPageIndex.ToString();
                _pageLabels[i].color = localSelectPageIndex == i ? Color.white : new Color(1.0f, 1.0f, 1.0f, 0.5f);
                _pageSelectLineObjs[i].gameObject.SetActive(localSelectPageIndex == i);
            }
            else
            {
                _pageLabels[i].text = string.Empty;
                _pageSelectLineObjs[i].gameObject.SetActive(false);
            }
        }

        if (needRequestDatas)
        {
            Neptune.Http.HttpRequest request = null;

            // The endpoint follows the current part; both endpoints take the same league, offset
            // and count.
            if (p_curPart == AcE_UI_PART.L_TournamentRank_RealTime)
            {
                // Offset and count come from the row count. With 10 rows, page 3 asks for up to 10
                // entries starting at offset 20.
                request = TournamentApi.getTournamentRankAll(_selectedLeague, (_showingRankPage - 1) * _rankItemList.Count, _rankItemList.Count);
            }
            else
            {
                request = TournamentApi.getTournamentAccrueRankAll(_selectedLeague, (_showingRankPage - 1) * _rankItemList.Count, _rankItemList.Count);
            }

            // The loading indicator is shown before the request and hidden in its callback on both
            // success and error.
            AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);
            RequestDelegate.request(request, delegate (RequestDelegateError err, TournamentApi.TournamentRankAllResult res)
            {
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);

                // On error the entry list is dropped, so SetRankItemData hides every row.
                if (err != null)
                {
                    AcLogger.LogError(err.message);
                    res.rankEntryList = null;
                }

                SetRankItemData(res.rankEntryList);
            }
            );
        }
    }

    /// <summary>
    /// Shows one row per entry, in order, and hides the rest. A null list behaves like an empty
    /// one, and entries beyond the row count are ignored.
    /// </summary>
    private void SetRankItemData(List<TournamentApi.TournamentRankEntry> rankEntryList)
    {
        if (rankEntryList == null)
            rankEntryList = new List<TournamentApi.TournamentRankEntry>();

        for (int i = 0; i < _rankItemList.Count; ++i)
        {
            if (i < rankEntryList.Count)
            {
                _rankItemList[i].gameObject.SetActive(true);
                _rankItemList[i].SetData(p_curPart, rankEntryList[i]);
            }
            else
            {
                _rankItemList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Called on start and on close, so the screen opens with the notice label rather than a
    /// previous summary.
    /// </summary>
    private void Clear()
    {
        _rankInfoObj.SetActive(false);
        _endLabel.gameObject.SetActive(true);
    }

    #region Event
    /// <summary>
    /// Tab handlers only change the scene part; _ChangeScene then syncs the tab highlight.
    /// </summary>
    private void OnClick_Btn_RealTimeRank()
    {
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_TournamentRank, AcE_UI_PART.L_TournamentRank_RealTime);
    }

    private void OnClick_Btn_AccumulateRank()
    {
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_TournamentRank, AcE_UI_PART.L_TournamentRank_Accumulate);
    }

    /// <summary>
    /// League tab handlers reset to page 1. Whether they request data depends on
    /// _needRequestDatasForSelectLeagueTab.
    /// </summary>
    private void OnClick_Tab_League_All()
    {
        _selectedLeague = BlackSurvival.Model.LeagueBorder.NONE;
        SelectPage(1, _needRequestDatasForSelectLeagueTab);
    }

    private void OnClick_Tab_League_Dragon()
    {
        _selectedLeague = BlackSurvival.Model.LeagueBorder.DRAGON;
        SelectPage(1, _needRequestDatasForSelectLeagueTab);
    }

    private void OnClick_Tab_League_Bear()
    {
        _selectedLeague = BlackSurvival.Model.LeagueBorder.BEAR;
        SelectPage(1, _needRequestDatasForSelectLeagueTab);
    }

    private void OnClick_Tab_League_Lion()
    {
        _selectedLeague = BlackSurvival.Model.LeagueBorder.LION;
        SelectPage(1, _needRequestDatasForSelectLeagueTab);
    }

    private void OnClick_Tab_League_Wolf()
    {
        _selectedLeague = BlackSurvival.Model.LeagueBorder.WOLF;
        SelectPage(1, _needRequestDatasForSelectLeagueTab);
    }

    private void OnClick_Tab_League_Fox()
    {
        _selectedLeague = BlackSurvival.Model.LeagueBorder.FOX;
        SelectPage(1, _needRequestDatasForSelectLeagueTab);
    }

    /// <summary>
    /// Does nothing on page 1; otherwise requests the previous page.
    /// </summary>
    private void OnClick_Btn_LeftPage()
    {
        int pageIndex = _showingRankPage - 1;
        if (pageIndex < 1)
            return;

        SelectPage(pageIndex, true);
    }

    /// <summary>
    /// Stops at the last page computed from _rankResult for the selected league and page size;
    /// otherwise requests the next page.
    /// </summary>
    private void OnClick_Btn_RightPage()
    {
        int pageIndex = _showingRankPage + 1;
        if (pageIndex > _rankResult.GetRankingLastPage(_selectedLeague, _rankItemList.Count))
            return;

        SelectPage(pageIndex, true);
    }
    #endregion
}
