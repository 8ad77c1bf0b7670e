/*
 * Fills the tournament info panel. SetData clears every label and mode picture, then shows the
 * picture for the chosen mode and writes the title, mode text, reward text and the user's
 * standing. Participant and prize counts come separately through UpdateTournamentInfo, and every
 * SetData call erases them. The tooltip button picks its message by the same participation and
 * ranking rules that pick the standing label.
 */
using UnityEngine;
using BlackSurvival.Model;

public class AcUIL_Lobby_TournamentInfo : MonoBehaviour
{
#region UI Member Methods
    private void Awake()
    {
        AcGameObject.FindComponent(gameObject, "Label_Title", out _titleLabel);
        AcGameObject.FindComponent(gameObject, "Label_ModeTitle", out _modeLabel);
        AcGameObject.FindComponent(gameObject, "Label_ModeReward", out _rewardLabel);

        _tomasTextureObj = gameObject.FindChild("Texture_Tomas");
        _nadjaTextureObj = gameObject.FindChild("Texture_Nadja");
        _mageTextureObj = gameObject.FindChild("Texture_Mage");
        _angelikaTextureObj = gameObject.FindChild("Texture_Angelika");

        AcGameObject.FindComponent(gameObject, "Label_UserState", out _userStateLabel);
        // The button object is kept so the tooltip can be anchored to it.
        _tooltipBtnObj = AcUIButton.EventClick(gameObject, "Btn_Tooltip", OnClick_Btn_ToolTip);

        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Participant", "TOURNAMENT_09");
        AcGameObject.FindComponent(gameObject, "Label_Participant_Count", out _participantLabel);
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_PrizeMoney", "TOURNAMENT_10");
        AcGameObject.FindComponent(gameObject, "Label_PrizeMoney_Count", out _prizeLabel);
    }
#endregion


#region Custom Methods
    public void SetData(AcE_TOURNAMENT_MODE mode)
    {
        // Clear runs first so only the new mode's picture is active; a mode with no case, such as
        // None, leaves all four pictures hidden.
        Clear();
        SetMode(mode);
        UpdateTitle();
        UpdateModeTitle();
        UpdateModeReward();
        UpdateUserState();
    }

    private void UpdateTitle()
    {
        // The stage word is final or preliminary by the manager's final-stage check, and it goes
        // into the title format together with the selected league's name.
        string stage = AcSingleton<AcTournamentManager>.Instance.IsFinalStage() ? LocalizationDB.Dynamic("TOURNAMENT_FINAL") : LocalizationDB.Dynamic("TOURNAMENT_PRELIMINARY");
        _titleLabel.text = LocalizationDB.StringFormat("TOURNAMENT_08", AcSingleton<AcTournamentManager>.Instance.p_selectedLeagueBorder.GetName(), stage);
    }

    private void UpdateModeTitle()
    {
        // Reads _mode, so SetMode must run before this call, as SetData orders it.
        _modeLabel.text = AcTournamentMode.GetModeTitle(_mode);
    }

    private void UpdateModeReward()
    {
        _rewardLabel.text = AcTournamentMode.GetModeReward(_mode);
    }

    private void SetMode(AcE_TOURNAMENT_MODE mode)
    {
        _mode = mode;
        switch (mode)
        {
            case AcE_TOURNAMENT_MODE.Tomas:
                _tomasTextureObj.SetActive(true);
                break;
            case AcE_TOURNAMENT_MODE.Nadja:
                _nadjaTextureObj.SetActive(true);
                break;
            case AcE_TOURNAMENT_MODE.Mage:
                _mageTextureObj.SetActive(true);
                break;
            case AcE_TOURNAMENT_MODE.Angelica:
                _angelikaTextureObj.SetActive(true);
                break;
        }
    }

    private void UpdateUserState()
    {
        // A user who did not take part gets a fixed state text, and the method stops there.
        if (AcSingleton<AcTournamentManager>.Instance.p_summary.IsParticipated() == false)
        {
            _userStateLabel.text = LocalizationDB.Dynamic("TOURNAMENT_USER_STATE_04");
            return;
        }
        
        if (AcSingleton<AcTournamentManager>.Instance.p_summary.userEntryList != null && AcSingleton<AcTournamentManager>.Instance.p_summary.userEntryList.Count > 0)
        {
            // The entry looked up is the one for the previous stage: with a summary stage of 3,
            // the entry with stage 2 is used.
            TournamentEntry findUserEntry = AcSingleton<AcTournamentManager>.Instance.p_summary.userEntryList.Find(x => x.stage == (AcSingleton<AcTournamentManager>.Instance.p_summary.stage - 1));
            if (findUserEntry != null)
            {
                // Rankings 1 to 3 each pick their own text, and ranking 1 also inserts the
                // preliminary word. Any other ranking, a missing entry or an empty list leaves the
                // label blank from Clear.
                if (findUserEntry.ranking == 1)
                {
                    _userStateLabel.text = LocalizationDB.StringFormat("TOURNAMENT_USER_STATE_01", LocalizationDB.Dynamic("TOURNAMENT_PRELIMINARY"));
                }
                else if (findUserEntry.ranking == 2)
                {
                    _userStateLabel.text = LocalizationDB.Dynamic("TOURNAMENT_USER_STATE_02");
                }
                else if (findUserEntry.ranking == 3)
                {
                    _userStateLabel.text = LocalizationDB.Dynamic("TOURNAMENT_USER_STATE_03");
                }
            }
        }
    }

    public void UpdateTournamentInfo(int count, long totalReward)
    {
        // Both counts are formatted by StringUtil.GetNumberToDigit; call this after SetData, since
        // SetData empties these labels.
        _participantLabel.text = StringUtil.GetNumberToDigit(count);
        _prizeLabel.text = StringUtil.GetNumberToDigit(totalReward);
    }

    private void Clear()
    {
        _titleLabel.text = string.Empty;
        _modeLabel.text = string.Empty;
        _rewardLabel.text = string.Empty;
        _tomasTextureObj.SetActive(false);
        _nadjaTextureObj.SetActive(false);
        _mageTextureObj.SetActive(false);
        _angelikaTextureObj.SetActive(false);
        _userStateLabel.text = string.Empty;
        _participantLabel.text = string.Empty;
        _prizeLabel.text = string.Empty;
        // _mode goes back to None so a stale mode is not kept between calls.
        _mode = AcE_TOURNAMENT_MODE.None;
    }

    private void OnClick_Btn_ToolTip()
    {
        // The branches mirror UpdateUserState. Non-participants get a message with no anchor,
        // rankings 1 to 3 get a message anchored bottom-left of the tooltip button, and any other
        // case shows nothing.
        if (AcSingleton<AcTournamentManager>.Instance.p_summary.IsParticipated() == false)
        {
            AcSingleton<AcUIManager>.Instance.p_tooltipBox.ShowMessageFromGameText("TOURNAMENT_TOOLTIP_07");
            return;
        }

        if (AcSingleton<AcTournamentManager>.Instance.p_summary.userEntryList != null && AcSingleton<AcTournamentManager>.Instance.p_summary.userEntryList.Count > 0)
        {
            TournamentEntry findUserEntry = AcSingleton<AcTournamentManager>.Instance.p_summary.userEntryList.Find(x => x.stage == (AcSingleton<AcTournamentManager>.Instance.p_summary.stage - 1));
            if (findUserEntry != null)
            {
                if (findUserEntry.ranking == 1)
                {
                    AcSingleton<AcUIManager>.Instance.p_tooltipBox.ShowMessageFromGameText("TOURNAMENT_TOOLTIP_04", _tooltipBtnObj, E_DIRECTION.BottomLeft);
                }
                else if (findUserEntry.ranking == 2)
                {
                    AcSingleton<AcUIManager>.Instance.p_tooltipBox.ShowMessageFromGameText("TOURNAMENT_TOOLTIP_05", _tooltipBtnObj, E_DIRECTION.BottomLeft);
                }
                else if (findUserEntry.ranking == 3)
                {
                    AcSingleton<AcUIManager>.Instance.p_tooltipBox.ShowMessageFromGameText("TOURNAMENT_TOOLTIP_06", _tooltipBtnObj, E_DIRECTION.BottomLeft);
                }
            }
        }
    }
#endregion


#region UI Members
    private UILabel _titleLabel = null;
    private UILabel _modeLabel = null;
    private UILabel _rewardLabel = null;
    private GameObject _tomasTextureObj = null;
    private GameObject _nadjaTextureObj = null;
    private GameObject _mageTextureObj = null;
    private GameObject _angelikaTextureObj = null;
    private UILabel _userStateLabel = null;

    private GameObject _tooltipBtnObj = null;
    private UILabel _participantLabel = null;
    private UILabel _prizeLabel = null;
#endregion


#region Members
    /// <summary>
    /// Set by SetMode and read by the mode title and reward lookups.
    /// </summary>
    private AcE_TOURNAMENT_MODE _mode = AcE_TOURNAMENT_MODE.None;
#endregion
}
