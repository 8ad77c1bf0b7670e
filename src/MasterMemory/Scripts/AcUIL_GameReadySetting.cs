/*
 * Manages the mode information header and the matching setting panel, which holds the perk,
 * potential, booster and supply box controls, on the game ready and tournament screens. Init must
 * run before UpdateData: it finds the title, wires the buttons that suit the given scene, and
 * initializes the four sub-panels. UpdateData sets the mode title from the current play mode,
 * shows or hides the help and tip buttons, refreshes each sub-panel, and reloads the goods list on
 * the lobby navigation bar. The button handlers show the team guide, a tooltip for the mode, or
 * close the panel and notify the tournament screen.
 */
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_GameReadySetting : MonoBehaviour
{
    private GameObject _modeInfoTitleObj = null;
    private UILabel _modeInfoTitleLabel = null;
    private GameObject _modeInfoHelpBtnObj = null;
    private GameObject _modeInfoTipBtnObj = null;

    private GameObject _matchingSettingObj = null;

    private AcUIL_GameReady_Perk _perk = null;
    private AcUIL_GameReady_Potential _potential = null;
    private AcUIL_GameReady_Booster _booster = null;
    private AcUIL_GameReady_SupplyBox _supplyBox = null;

    public AcUIL_GameReady_Perk p_perk { get { return _perk; } }
    public AcUIL_GameReady_Potential p_potential { get { return _potential; } }
    public AcUIL_GameReady_Booster p_booster { get { return _booster; } }
    public AcUIL_GameReady_SupplyBox p_supplyBox { get { return _supplyBox; } }

    /// <summary>
    /// Looks up the child objects and wires the buttons; the help button object is set only for the
    /// game ready scene.
    /// </summary>
    public void Init(AcE_UI_SCENE scene)
    {
        _modeInfoTitleObj = AcGameObject.FindChild(gameObject, "Title");
        AcGameObject.FindComponent<UILabel>(_modeInfoTitleObj, "Label_Title", ref _modeInfoTitleLabel);

        // The game ready scene puts help and tip buttons under the title label; the tournament
        // scene puts the tip and close buttons under the title object instead.
        if (scene == AcE_UI_SCENE.L_GameReady)
        {
            _modeInfoHelpBtnObj = AcUIButton.EventClick(_modeInfoTitleLabel.gameObject, "Btn_Help", OnClick_Btn_Help, AcE_SOUND_FX_TYPE.UI_BTN);
            _modeInfoTipBtnObj = AcUIButton.EventClick(_modeInfoTitleLabel.gameObject, "Btn_Tip", OnClick_Btn_Tip, AcE_SOUND_FX_TYPE.UI_BTN);
        }
        else if (scene == AcE_UI_SCENE.L_Tournament)
        {
            _modeInfoTipBtnObj = AcUIButton.EventClick(_modeInfoTitleObj, "Btn_Tip", OnClick_Btn_Tip, AcE_SOUND_FX_TYPE.UI_BTN);
            AcUIButton.EventClick(_modeInfoTitleObj, "Btn_Close", OnClick_Btn_Close, AcE_SOUND_FX_TYPE.UI_BTN);
        }
        _matchingSettingObj = AcGameObject.FindChild(gameObject, "MatchingSetting");
        AcGameObject.FindComponent<AcUIL_GameReady_Perk>(_matchingSettingObj, "Perk", ref _perk);
        AcGameObject.FindComponent<AcUIL_GameReady_Potential>(_matchingSettingObj, "Potential", ref _potential);
        AcGameObject.FindComponent<AcUIL_GameReady_Booster>(_matchingSettingObj, "Booster", ref _booster);
        AcGameObject.FindComponent<AcUIL_GameReady_SupplyBox>(_matchingSettingObj, "SupplyBox", ref _supplyBox);

        // Each sub-panel is initialized once here, before any UpdateData call reaches it.
        _perk.Init();
        _potential.Init();
        _booster.Init();
        _supplyBox.Init();
    }

    private void OnDisable()
    {
        // The goods list is refreshed whenever this panel is disabled, provided the lobby global
        // UI exists.
        if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI != null)
        {
            AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.GoodsListRefresh();
        }
    }

    public void UpdateData()
    {
        UpdateModeTitle();

        // The help button exists only in the game ready scene, and it is shown only for team play
        // modes.
        if (_modeInfoHelpBtnObj != null)
            _modeInfoHelpBtnObj.SetActive(AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsTeamMode());

        // The tip button is shown only in normal and tournament modes, the two cases
        // OnClick_Btn_Tip handles.
        _modeInfoTipBtnObj.SetActive(AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.NORMAL || AcSingleton<AcPlayerInfo>.Instance.p_PlayMode is PlayMode.TOURNURMENT);

        _perk.UpdateData();
        _potential.UpdateData();
        // The booster and supply box receive this panel itself, while perk and potential take no
        // argument.
        _booster.UpdateData(this);
        _supplyBox.UpdateData(this);
        AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.GoodsListRefresh();
    }

    private void UpdateModeTitle()
    {
        var plueMode = AcSingleton<AcPlayerInfo>.Instance.p_PlayMode;

        // Picks the localized title for the current play mode, and falls back to the mode's own
        // name for modes without a case.
        switch (plueMode)
        {
            case PlayMode.HIDDEN:
                _modeInfoTitleLabel.text = LocalizationDB.Dynamic("LOBBY_START_STATUS_03");
                break;
            case PlayMode.AI:
                _modeInfoTitleLabel.text = LocalizationDB.Dynamic("LOBBY_START_STATUS_06");
                break;
            case PlayMode.NORMAL:
                _modeInfoTitleLabel.text = LocalizationDB.Dynamic("LOBBY_START_STATUS_02");
                break;
            case PlayMode.TEAM:
                _modeInfoTitleLabel.text = LocalizationDB.Dynamic("LOBBY_START_STATUS_04");
                break;
            case PlayMode.TEAM_PRIVATE:
                _modeInfoTitleLabel.text = LocalizationDB.Dynamic("LOBBY_START_STATUS_05");
                break;
            case PlayMode.RANK:
                // Rank mode shows the plain rank title unless promotion league info is present; in
                // that case the title depends on the user's league.
                if (AcSingleton<AcPlayerInfo>.Instance.p_upgradeLeagueInfo == null)
                {
                    _modeInfoTitleLabel.text = LocalizationDB.Dynamic("LOBBY_START_STATUS_01");
                }
                else
                {
                    // Each listed league shows the key of the next named division, e.g. FOX1 shows
                    // the Wolf key; other leagues leave the label text unchanged.
                    switch (AcSingleton<AcPlayerInfo>.Instance.p_user.league)
                    {
                        case BlackSurvival.Model.League.FOX1:
                            _modeInfoTitleLabel.text = LocalizationDB.Dynamic("Promotion_System_Division_Wolf");
                            break;
                        case BlackSurvival.Model.League.WOLF1:
                            _modeInfoTitleLabel.text = LocalizationDB.Dynamic("Promotion_System_Division_Lion");
                            break;
                        case BlackSurvival.Model.League.LION1:
                            _modeInfoTitleLabel.text = LocalizationDB.Dynamic("Promotion_System_Division_Bear");
                            break;
                        case BlackSurvival.Model.League.BEAR1:
                            _modeInfoTitleLabel.text = LocalizationDB.Dynamic("Promotion_System_Division_Dragon");
                            break;
                    }
                }
                break;
            case PlayMode.TOURNURMENT:
                // The stage text, final or preliminary, and the selected league border's name fill
                // the two slots of the tournament format key.
                var xBorder = AcSingleton<AcTournamentManager>.Instance.IsFinalStage() ? LocalizationDB.Dynamic("TOURNAMENT_FINAL") : LocalizationDB.Dynamic("TOURNAMENT_PRELIMINARY");
                _modeInfoTitleLabel.text = LocalizationDB.StringFormat("TOURNAMENT_READY_LABEL_01", xBorder, AcSingleton<AcTournamentManager>.Instance.p_selectedLeagueBorder.GetName());
                break;
            default:
                _modeInfoTitleLabel.text = plueMode.GetName();
                break;
        }
    }

    private void OnClick_Btn_Help()
    {
        AcSingleton<AcUIPopupManager>.Instance.p_guide.SetData(AcUIL_Guide_Popup.AcE_TYPE.TeamGuide);
    }

    private void OnClick_Btn_Tip()
    {
        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.NORMAL)
        {
            // Uses the last entry of the difficulty array for the user's league, e.g. index 2 when
            // the array has three entries.
            var normalModeArray = AcSingleton<AcPlayerInfo>.Instance.p_user.league.GetDifficulty();
            var normalModeMax = normalModeArray[normalModeArray.Length - 1];
            // The tooltip gives the difficulty's name and mode description, then the league
            // description inside an NGUI color tag, anchored bottom-left of the tip button.
            AcSingleton<AcUIManager>.Instance.p_tooltipBox.ShowMessage("", $"{normalModeMax.GetName()}: {normalModeMax.GetModeDesc()}\n[4BAFEFFF]{normalModeMax.GetLeagueDesc()}[-]", _modeInfoTipBtnObj, E_DIRECTION.BottomLeft);
        }
        else if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.TOURNURMENT)
        {
            // Tournament mode shows one fixed localized tooltip; other modes show none.
            AcSingleton<AcUIManager>.Instance.p_tooltipBox.ShowMessage("", LocalizationDB.Dynamic("TOURNAMENT_TOOLTIP_03"), _modeInfoTipBtnObj, E_DIRECTION.BottomLeft);
        }
    }

    private void OnClick_Btn_Close()
    {
        // Hides this panel, which also triggers the goods refresh in OnDisable, then tells the
        // tournament UI that the setting panel closed.
        gameObject.SetActive(false);
        AcSingleton<AcUIManager>.Instance.p_tournament.ClosedGameReadySetting();
    }
}
