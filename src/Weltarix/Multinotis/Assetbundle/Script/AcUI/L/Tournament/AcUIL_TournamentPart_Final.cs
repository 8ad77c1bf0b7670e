/*
 * Shows the tournament final-stage panel with the title, the user's standing, the participant
 * count, the prize and a two-position scroll view of per-round history. Each time the part is
 * shown, _ChangePart has the parent scene refresh its data. It then picks the TournamentState for
 * the selected league border from AcTournamentManager's summary and hands it to SetData, together
 * with the user's entries. SetData fills the labels and the scroll view, then scrolls to position
 * 1, and the arrow buttons switch between positions 0 and 1. The user-status label and the tooltip
 * button read the same stage rank, so their texts stay in step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using BlackSurvival;
using BlackSurvival.Model;

public class AcUIL_TournamentPart_Final : AcUIPart
{
    UILabel _titleLabel;            // 제목
    UILabel _userLabel;             // 유저 상태
    GameObject _tooltipBtnObj;      // 툴팁 버튼
    UILabel _participantLabel;      // 참가자
    UILabel _prizeLabel;            // 상금

    AcUIScrollView _scrollView;     // 라운드별 스크롤 뷰
    AcUI_CenterOnChild _acUICenterOnChild; // 라운드별 스크롤 뷰 빔 on child

    List<AcUIL_Tournament_History_Item> _tournamentHistoryItem_list = new List<AcUIL_Tournament_History_Item>(); // 라운드별 아이템 리스트

    int cur_showing_item_idx = 0;   // 현재 보여지는 아이템 순번

    /// <summary>
    /// Binds the labels and buttons by child name and sets the fixed caption keys. It also gives
    /// the history scroll view its item prefab before any SetData call fills it.
    /// </summary>
    void Awake()
    {
        AcGameObject.FindComponent<UILabel>(gameObject, "Title", ref _titleLabel);
        AcGameObject.FindComponent<UILabel>(gameObject, "UserLabel", ref _userLabel);
        _tooltipBtnObj = AcUIButton.EventClick(gameObject, "InfoBT", OnClick_Btn_ToolTip, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Participant", "TOURNAMENT_09");
        AcGameObject.FindComponent<UILabel>(gameObject, "Participant_Number", ref _participantLabel);
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "PrizeMoney", "TOURNAMENT_10");
        AcGameObject.FindComponent<UILabel>(gameObject, "PrizeMoney_Number", ref _prizeLabel);
        AcUIButton.EventClick(gameObject, "Start", OnClick_Btn_Start, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label", "TOURNAMENT_12");
        AcGameObject.FindComponent<AcUIScrollView>(gameObject, "ScrollView_History", ref _scrollView);
        _scrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_Tournament_SecondRound_Item"));
        AcGameObject.FindComponent<AcUI_CenterOnChild>(_scrollView.gameObject, "Grid", ref _acUICenterOnChild);
        AcUIButton.EventClick(gameObject, "Arrow_L", OnClick_Btn_Arrow_L, AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(gameObject, "Arrow_R", OnClick_Btn_Arrow_R, AcE_SOUND_FX_TYPE.UI_BTN);
    }

    public override void _ChangePart()
    {
        (p_scene as AcUIL_Tournament).UpdateData();

        // When the summary has no states, a default TournamentState is used so the labels are
        // still set. The user entries are passed in either case.
        if (AcSingleton<AcTournamentManager>.Instance.p_summary.stateList != null && AcSingleton<AcTournamentManager>.Instance.p_summary.stateList.Count > 0)
        {
            // Matches on p_selectedLeagueBorder, so the panel shows the league the user picked.
            var state = AcSingleton<AcTournamentManager>.Instance.p_summary.stateList.Find(x => x.LeagueBorder == AcSingleton<AcTournamentManager>.Instance.p_selectedLeagueBorder);
            SetData(state, AcSingleton<AcTournamentManager>.Instance.p_summary.userEntryList);
        }
        else
        {
            SetData(new TournamentState(), AcSingleton<AcTournamentManager>.Instance.p_summary.userEntryList);
        }

    }

    public override void _ClosePart()
    {
    }

    public override bool _OnBack()
    {
        return false;
    }

    // 토너먼트 결승 데이터 세팅
    private void SetData(TournamentState state, List<TournamentEntry> tournamentEntries)
    {
        UpdateTitle(state.LeagueBorder);
        UpdateUserStatus();
        UpdateParticipant(state.participantCount);
        UpdatePrize(state.totalReward);

        // Builds one ItemInfo per user entry, in entry order. isFinalStage comes from the
        // manager's check on that entry's stage, and rank comes from its ranking. A null or empty
        // entry list leaves the scroll view with no items.
        List<AcUIL_Tournament_History_Item.ItemInfo> tempList = new List<AcUIL_Tournament_History_Item.ItemInfo>();

        if (tournamentEntries != null && tournamentEntries.Count > 0)
        {
            foreach (var item in tournamentEntries)
            {
                tempList.Add(new AcUIL_Tournament_History_Item.ItemInfo { isFinalStage = AcSingleton<AcTournamentManager>.Instance.IsFinalStage(item.stage), rank = item.ranking });
            }

            // 1개일 시 본선 도전하기 List 하나 추가
            if (tempList.Count == 1)
            {
                tempList.Add(new AcUIL_Tournament_History_Item.ItemInfo { isChallenge = true });
            }
        }

        _scrollView.SetData(tempList);
        // Position 1 is the second item, for example the added challenge item when the user has a
        // single entry. Arrow_R returns to this same spot.
        _scrollView.MoveToItemPos(1, true);
    }// end of SetData(TournamentState state)

    // 제목
    private void UpdateTitle(LeagueBorder leagueBorder)
    {
        // The parameterless IsFinalStage picks the stage word, which fills the second slot of
        // TOURNAMENT_08 after the league name.
        string dynamicStr = AcSingleton<AcTournamentManager>.Instance.IsFinalStage() ? LocalizationDB.Dynamic("TOURNAMENT_FINAL") : LocalizationDB.Dynamic("TOURNAMENT_PRELIMINARY");
        _titleLabel.text = LocalizationDB.StringFormat("TOURNAMENT_08", leagueBorder.GetName(), dynamicStr);
    }

    // 유저 상태
    private void UpdateUserStatus()
    {
        // While the status is ENTRY, the rank is read for the previous stage. With summary stage 2
        // and status ENTRY, GetStageRank(1) is used; with any other status, stage 2 itself is
        // used.
        int stage = AcSingleton<AcTournamentManager>.Instance.GetParticipantStatus() == TournamentParticipantStatus.ENTRY ? AcSingleton<AcTournamentManager>.Instance.p_summary.stage - 1 : AcSingleton<AcTournamentManager>.Instance.p_summary.stage;

        // Ranks 1 to 3 each pick their own text, and any other rank clears the label.
        switch (AcSingleton<AcTournamentManager>.Instance.GetStageRank(stage))
        {
            case 1: _userLabel.text = LocalizationDB.StringFormat("TOURNAMENT_USER_STATE_01", LocalizationDB.Dynamic("TOURNAMENT_PRELIMINARY")); break;
            case 2: _userLabel.text = LocalizationDB.Dynamic("TOURNAMENT_USER_STATE_02"); break;
            case 3: _userLabel.text = LocalizationDB.Dynamic("TOURNAMENT_USER_STATE_03"); break;
            default: _userLabel.text = string.Empty; break;
        }
    } // end of UpdateUserStatus()

    // 참가자 인원 업데이트
    private void UpdateParticipant(int count)
    {
        _participantLabel.text = StringUtil.GetNumberToDigit(count);
    } // end of UpdateParticipant(int count)
    
    // 지급될 상금 업데이트
    private void UpdatePrize(long prize)
    {
        _prizeLabel.text = StringUtil.GetNumberToDigit(prize);
    } // end of UpdatePrize(long prize)


    void OnClick_Btn_ToolTip()
    {
        // Uses the same stage rule as UpdateUserStatus, so the tooltip matches the status text.
        // Ranks outside 1 to 3 show no tooltip.
        int tempStage = AcSingleton<AcTournamentManager>.Instance.GetParticipantStatus() == TournamentParticipantStatus.ENTRY ? AcSingleton<AcTournamentManager>.Instance.p_summary.stage - 1 : AcSingleton<AcTournamentManager>.Instance.p_summary.stage;
        switch (AcSingleton<AcTournamentManager>.Instance.GetStageRank(tempStage))
        {
            // The tooltip is anchored to the InfoBT button object kept from Awake and opens toward
            // the bottom left.
            case 1: AcSingleton<AcUIManager>.Instance.p_tooltipBox.ShowMessageFromGameText("TOURNAMENT_TOOLTIP_04", _tooltipBtnObj, E_DIRECTION.BottomLeft); break;
            case 2: AcSingleton<AcUIManager>.Instance.p_tooltipBox.ShowMessageFromGameText("TOURNAMENT_TOOLTIP_05", _tooltipBtnObj, E_DIRECTION.BottomLeft); break;
            case 3: AcSingleton<AcUIManager>.Instance.p_tooltipBox.ShowMessageFromGameText("TOURNAMENT_TOOLTIP_06", _tooltipBtnObj, E_DIRECTION.BottomLeft); break;
            default: break;
        }
    } // end of OnClick_Btn_ToolTip()

    void OnClick_Btn_Start()
    {
        // Starts matching through StartMatching_Second on the UI manager's p_tournament.
        AcSingleton<AcUIManager>.Instance.p_tournament.StartMatching_Second();
    } // end of OnClick_Btn_Start()

    /// <summary>
    /// The arrow buttons scroll to one of the two fixed positions; they do not step through further
    /// items.
    /// </summary>
    void OnClick_Btn_Arrow_L()
    {
        _scrollView.MoveToItemPos(0, true);
    }
    
    void OnClick_Btn_Arrow_R()
    {
        _scrollView.MoveToItemPos(1, true);
    }


} // end of class AcUIL_TournamentPart_Final
