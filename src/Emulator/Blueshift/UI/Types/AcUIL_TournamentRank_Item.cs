/*
 * Renders one row of the tournament rank list, filled by AcUIL_TournamentRank with the current
 * part and one rank entry. Awake caches the row's widgets. SetData then shows either the real-time
 * group (stage state and prize) or the accumulated group (wins and TP), and fills rank, nickname
 * and tier.
 */
using UnityEngine;

public class AcUIL_TournamentRank_Item : MonoBehaviour
{
    private UISprite _rankIconSprite;
    private UISprite _rankNumberSprite;
    private UILabel _rankNumberLabel;
    private UILabel _nickNameLabel;
    private UISprite _tierSprite;
    private GameObject _realTimeInfoObj;
    private UILabel _realTimeInfo_stateLabel;
    private UILabel _realTimeInfo_prizeLabel;
    private GameObject _accumulateInfoObj;
    private UILabel _accumulateInfo_winLabel;
    private UILabel _accumulateInfo_tpLabel;

    /// <summary>
    /// Holds the tier last passed to SetTier.
    /// </summary>
    private BlackSurvival.Model.LeagueBorder _league;

    void Awake()
    {
        AcGameObject.FindComponent<UISprite>(gameObject, "RankIcon", ref _rankIconSprite);
        AcGameObject.FindComponent<UISprite>(gameObject, "Sprite_Number", ref _rankNumberSprite);
        AcGameObject.FindComponent<UILabel>(gameObject, "Label_Number", ref _rankNumberLabel);
        AcGameObject.FindComponent<UILabel>(gameObject, "UserName", ref _nickNameLabel);
        AcGameObject.FindComponent<UISprite>(gameObject, "UserTier", ref _tierSprite);
        _realTimeInfoObj = AcGameObject.FindChild(gameObject, "RealTime_info");
        AcGameObject.FindComponent<UILabel>(_realTimeInfoObj, "State_Label", ref _realTimeInfo_stateLabel);
        AcGameObject.FindComponent<UILabel>(_realTimeInfoObj, "PrizeMoney", ref _realTimeInfo_prizeLabel);
        _accumulateInfoObj = AcGameObject.FindChild(gameObject, "Accumulate_info");
        AcGameObject.FindComponent<UILabel>(_accumulateInfoObj, "Win", ref _accumulateInfo_winLabel);
        AcGameObject.FindComponent<UILabel>(_accumulateInfoObj, "TP", ref _accumulateInfo_tpLabel);
    }

    /// <summary>
    /// The part groups are toggled before the null check, so a null entry switches the layout but
    /// keeps the previous rank, name and values. Any part other than these two leaves both groups
    /// hidden.
    /// </summary>
    public void SetData(AcE_UI_PART curPart, TournamentApi.TournamentRankEntry rankEntry)
    {
        _realTimeInfoObj.SetActive(curPart == AcE_UI_PART.L_TournamentRank_RealTime);
        _accumulateInfoObj.SetActive(curPart == AcE_UI_PART.L_TournamentRank_Accumulate);

        if (rankEntry == null)
            return;

        SetRank(rankEntry.ranking);
        SetNickname(rankEntry.nickname);
        SetTier(rankEntry.leagueBorder);

        if (curPart == AcE_UI_PART.L_TournamentRank_RealTime)
        {
            // A null stage list skips SetState, so the previous state text stays; only an empty
            // list clears it.
            if (rankEntry.tournamentEntryList != null)
                SetState(rankEntry.tournamentEntryList);

            SetPrize(rankEntry.score);
        }
        else
        {
            SetWin(rankEntry.winCount);
            SetTp(rankEntry.score);
        }
    }

    /// <summary>
    /// Ranks up to 3, including zero or negative ones, use a mark sprite and a number sprite named
    /// by the rank, e.g. 2 gives "Lobby_League_Mark_2" and "Lobby_League_Rank_2". Higher ranks use
    /// mark 0 and a plain text number.
    /// </summary>
    private void SetRank(int rank)
    {
        if (rank <= 3)
        {
            _rankIconSprite.spriteName = "Lobby_League_Mark_" + rank;
            _rankNumberSprite.gameObject.SetActive(true);
            _rankNumberLabel.gameObject.SetActive(false);
            _rankNumberSprite.spriteName = "Lobby_League_Rank_" + rank;
        }
        else
        {
            _rankIconSprite.spriteName = "Lobby_League_Mark_0";
            _rankNumberSprite.gameObject.SetActive(false);
            _rankNumberLabel.gameObject.SetActive(true);
            _rankNumberLabel.text = rank.ToString();
        }
    }

    private void SetNickname(string nickName)
    {
        if (nickName == null)
            _nickNameLabel.text = string.Empty;
        else
            _nickNameLabel.text = nickName;
    }

    private void SetTier(BlackSurvival.Model.LeagueBorder league)
    {
        _league = league;
        _tierSprite.spriteName = BlackSurvival.Model.LeagueBorderExtension.GetSpriteName(_league);
    }

    /// <summary>
    /// Builds the state text from the last stage entry. If the tournament is still running, there
    /// is more than one entry and the last one is a final stage with ranking 0, it recurses with
    /// only the first entry; that single-entry call cannot recurse again. Otherwise ranking 1 uses
    /// STATE_05, ranking 2 or 3 or any final stage uses STATE_03 with the ranking, and everything
    /// else uses STATE_04. For example, a preliminary ranking of 7 gives STATE_04 with the
    /// preliminary stage name.
    /// </summary>
    private void SetState(System.Collections.Generic.List<BlackSurvival.Model.TournamentEntry> entry)
    {
        if (entry != null && entry.Count > 0)
        {
            var lastEntry = entry[entry.Count - 1];
            bool isFinalStage = AcSingleton<AcTournamentManager>.Instance.IsFinalStage(lastEntry.stage);
            string stageName = isFinalStage ? LocalizationDB.Dynamic("TOURNAMENT_FINAL") : LocalizationDB.Dynamic("TOURNAMENT_PRELIMINARY");

            if (entry.Count > 1 && !AcSingleton<AcTournamentManager>.Instance.IsEnd() && isFinalStage && lastEntry.ranking == 0)
            {
                SetState(new System.Collections.Generic.List<BlackSurvival.Model.TournamentEntry>() { entry[0] });
            }
            else if (lastEntry.ranking == 1)
            {
                _realTimeInfo_stateLabel.text = LocalizationDB.StringFormat("TOURNAMENT_STATE_05", stageName);
            }
            else if (lastEntry.ranking == 2 || lastEntry.ranking == 3 || isFinalStage)
            {
                _realTimeInfo_stateLabel.text = LocalizationDB.StringFormat("TOURNAMENT_STATE_03", stageName, lastEntry.ranking);
            }
            else
            {
                _realTimeInfo_stateLabel.text = LocalizationDB.StringFormat("TOURNAMENT_STATE_04", stageName);
            }
        }
        else
        {
            _realTimeInfo_stateLabel.text = string.Empty;
        }
    }

    private void SetPrize(long prize)
    {
        _realTimeInfo_prizeLabel.text = StringUtil.GetNumberToDigit(prize);
    }

    private void SetWin(int win)
    {
        _accumulateInfo_winLabel.text = LocalizationDB.StringFormat("TOURNAMENT_41", StringUtil.GetNumberToDigit(win));
    }

    private void SetTp(int tp)
    {
        _accumulateInfo_tpLabel.text = StringUtil.GetNumberToDigit(tp);
    }
}
