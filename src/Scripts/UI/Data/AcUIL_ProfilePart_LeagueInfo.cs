/*
 * Shows the player's league standing in a profile panel. Init looks up the UI widgets by child
 * name, builds one tab per entry in _leagueInfoList and wires the tip button. SetData then fills
 * the rank point labels, bonus and rank icon from the player's league and league point. For
 * carnivore-league players the labels and icon are filled inside the callback of an asynchronous
 * season battle record request, while herbivore-league players are filled at once. SetData ends by
 * selecting the tab for the player's own league group, which lays out one row per league entry and
 * reuses rows created earlier.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_ProfilePart_LeagueInfo : AcUIL_ProfilePart
{
    private UISprite _rankIconSprite;
    private UISprite _rankNumberSprite;
    private UILabel _currentLabel;
    private UILabel _currentRankPointLabel;
    private UILabel _nextLabel;
    private UILabel _nextRankPointLabel;
    private UILabel _bonusPercentLabel;
    private UILabel _LeagueBonusLabel;
    private UIGrid _modeGrid;
    private UIGrid _leagueGrid;

    /// <summary>
    /// Pool of league row items. It only grows in SetLeagueInfo, and rows beyond the current data
    /// count are hidden rather than removed.
    /// </summary>
    private List<AcUIL_ProfileLeagueItem> _leagueItemList = new List<AcUIL_ProfileLeagueItem>();
    /// <summary>
    /// Maps each league type to its tab button child name (Item1) and the localization key for the
    /// tab label (Item2). Init creates the tabs in this dictionary's enumeration order, and
    /// OnClickTabButton ignores any type not listed here.
    /// </summary>
    private readonly Dictionary<LeagueType, (string, string)> _leagueInfoList =
        new Dictionary<LeagueType, (string, string)>
            {
                { LeagueType.HERBIVOROUS, ( "UIL_SmallTab_HerbivoreLeague", "PROFILE_LEAGUE_INFO_TAB_01") },
                { LeagueType.CARNIVOROUS, ( "UIL_SmallTab_CarnivoreLeague", "PROFILE_LEAGUE_INFO_TAB_02") }
            };

    private const string LEAGUE_ITEM_PREFABS = "UIL_Profile_LeagueItem";

    /// <summary>
    /// Carnivore battle count below which the panel shows battles played and battles remaining
    /// instead of rank points, and uses League.NONE's icon with no level number.
    /// </summary>
    private const int MAX_CARNIV_COUNT = 10;

    public override void _ClosePart()
    {
    }

    public override bool _OnBack()
    {
        return false;
    }

    public override void Init(bool isActiveTitle, bool isActiveTip, string titleText = "")
    {
        base.Init(isActiveTitle, isActiveTip, titleText);

        // Init must run before SetData and before any tab click, because they all use the widget
        // references found here.
        AcGameObject.FindComponent(gameObject, "Sprite_RankIcon", ref _rankIconSprite);
        AcGameObject.FindComponent(gameObject, "Sprite_Number", ref _rankNumberSprite);
        AcGameObject.FindComponent(gameObject, "Label_CurrentRP", ref _currentLabel);
        AcGameObject.FindComponent(gameObject, "Label_CurrentCount", ref _currentRankPointLabel);
        AcGameObject.FindComponent(gameObject, "Label_TargetRP", ref _nextLabel);
        AcGameObject.FindComponent(gameObject, "Label_TargetCount", ref _nextRankPointLabel);
        AcGameObject.FindComponent(gameObject, "Label_Percent", ref _bonusPercentLabel);
        AcGameObject.FindComponent(gameObject, "Label_LeagueBonus", ref _LeagueBonusLabel);
        AcGameObject.FindComponent(gameObject, "Grid", ref _modeGrid);
        AcGameObject.FindComponent(gameObject, "Grid_LeagueItem", ref _leagueGrid);

        foreach (var leagueInfo in _leagueInfoList)
        {
            // The lambda captures the foreach variable; since C# 5 each iteration gets its own
            // copy, so each tab passes its own league type.
            var temp = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Profile_League, _modeGrid.gameObject,
                leagueInfo.Value.Item1,
                () => { OnClickTabButton(leagueInfo.Key); }, AcE_SOUND_FX_TYPE.UI_BTN);
            AcSingleton<AcUIManager>.Instance.SetUILabel(temp, "Label_Selected", leagueInfo.Value.Item2, true);
            AcSingleton<AcUIManager>.Instance.SetUILabel(temp, "Label_UnSelected", leagueInfo.Value.Item2, true);
        }

        AcUIButton.EventClick(gameObject, "Btn_Tip", OnClickTipButton, AcE_SOUND_FX_TYPE.UI_BTN);

        // These are default texts; SetData may overwrite the current and next labels depending on
        // the league and the battle count.
        _LeagueBonusLabel.text = LocalizationDB.Dynamic("리그 보너스");
        _currentLabel.text = LocalizationDB.Dynamic("RANKING_MYPOINT_STATUS_02");
        _nextLabel.text = LocalizationDB.Dynamic("RANKING_MYPOINT_STATUS_03");
    }

    protected override void SetData()
    {
        var currentLeague = AcSingleton<AcPlayerInfo>.Instance.p_user.league;
        var currentLeagueData = GameDB.league.Find(currentLeague);
        var nextLeagueData = GameDB.league.Find(currentLeague.NextLeague());
        // The first argument is true for carnivore leagues. The value is read before the request
        // is sent, so the callback uses the point as it stood when SetData ran.
        var currentRankPoint = GameDB.league.GetPointFromServer(!currentLeague.IsHerbivoreLeague(),
            AcSingleton<AcPlayerInfo>.Instance.p_user.leaguePoint);

        if (!currentLeague.IsHerbivoreLeague())
        {
            AcSingleton<AcStatisticsManager>.Instance.RequestSeasonBattleRecord(
                AcE_STATISTICS_TYPE.CURRENT_SEASON_BATTLE_RECORD,
                (res, err) =>
                {
                    // On failure only the two count labels become "-"; the header labels and the
                    // icon keep whatever they showed before.
                    if (err != null)
                    {
                        _currentRankPointLabel.text = "-";
                        _nextRankPointLabel.text = "-";
                        return;
                    }

                    var isDeploying = false;
                    // Example: with 7 carnivore battles, the current count shows 7 and the next
                    // count shows 10 - 7 = 3.
                    if (res.battleRecord.carnivBattle < MAX_CARNIV_COUNT)
                    {
                        isDeploying = true;
                        _currentLabel.text = LocalizationDB.Dynamic("RANKING_MYPOINT_STATUS_04");
                        _nextLabel.text = LocalizationDB.Dynamic("RANKING_MYPOINT_STATUS_05");
                        _currentRankPointLabel.text = $"{res.battleRecord.carnivBattle}";
                        _nextRankPointLabel.text = $"{MAX_CARNIV_COUNT - res.battleRecord.carnivBattle}";
                    }
                    else
                    {
                        _currentLabel.text = LocalizationDB.Dynamic("RANKING_MYPOINT_STATUS_02");
                        _currentRankPointLabel.text = $"{currentRankPoint:N0}";
                        // 승급조건 표시
                        _nextLabel.text = LocalizationDB.Dynamic(
                            AcSingleton<AcPlayerInfo>.Instance.p_upgradeLeagueInfo != null
                                ? "Promotion_System_01"
                                : "RANKING_MYPOINT_STATUS_03");
                        // For DRAGON1 no remaining gap is shown; otherwise the gap is the league's
                        // upper limit minus the points, e.g. a limit of 1500 and 1200 points gives
                        // 300.
                        _nextRankPointLabel.text = currentLeague == League.DRAGON1
                            ? "-"
                            : $"{currentLeagueData.UpperLimitPoint - currentRankPoint}";
                    }

                    // Runs after the labels in both branches, so the icon matches the placement
                    // state chosen above.
                    SetLeagueIcon(currentLeague, isDeploying);
                });
        }
        else
        {
            _currentLabel.text = LocalizationDB.Dynamic("RANKING_MYPOINT_STATUS_01");
            _currentRankPointLabel.text = $"{currentRankPoint:N0}";
            // 승급조건 표시
            _nextLabel.text = LocalizationDB.Dynamic(currentLeague == League.ELEPHANT1
                ? "RANKING_MYPOINT_STATUS_05"
                : "RANKING_MYPOINT_STATUS_03");

            // When there is no next league, the remaining-points label is left as it was.
            if (nextLeagueData != null)
            {
                _nextRankPointLabel.text = $"{currentLeagueData.UpperLimitPoint - currentRankPoint:N0}";
            }

            SetLeagueIcon(currentLeague);
        }

        if (currentLeagueData != null)
        {
            // The bonus is set synchronously, so for carnivore players it appears before the
            // battle record callback fills the rank labels.
            _bonusPercentLabel.text = $"+{currentLeagueData.GetWinGoldPercent()}%";
        }

        // Selects the tab for the player's own league group, which also fills the league list.
        OnClickTabButton(currentLeague.IsHerbivoreLeague() ? LeagueType.HERBIVOROUS : LeagueType.CARNIVOROUS);
    }

    private void OnClickTabButton(LeagueType leagueType)
    {
        if (_leagueInfoList.ContainsKey(leagueType))
        {
            AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Profile_League, _leagueInfoList[leagueType].Item1);
            SetLeagueInfo(leagueType);
        }
    }

    /// <summary>
    /// With both defaults, a call with no arguments shows League.NONE's icon and level mark.
    /// </summary>
    private void SetLeagueIcon(League league = League.NONE, bool isDeploying = false)
    {
        if (isDeploying)
        {
            // Placement state: shows League.NONE's icon and clears the number sprite, whatever
            // league is passed.
            _rankIconSprite.spriteName = League.NONE.GetIconName();
            _rankNumberSprite.spriteName = string.Empty;
            return;
        }

        _rankIconSprite.spriteName = league.GetIconName();
        _rankNumberSprite.spriteName = league.GetLevelMarkSpriteName();
    }

    private void SetLeagueInfo(LeagueType leagueType)
    {
        var leagueDatas = GameDB.league.Find(leagueType);
        if (leagueDatas != null && leagueDatas.Count > 0)
        {
            // Creates only the missing rows. For example, if 4 items exist and the league type has
            // 6 entries, two more are created and the first four are reused.
            for (var i = _leagueItemList.Count; i < leagueDatas.Count; i++)
            {
                var goldItem = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_ProfileLeagueItem>(
                    _leagueGrid.transform, LEAGUE_ITEM_PREFABS, true);
                _leagueItemList.Add(goldItem);
                goldItem.Init();
            }

            for (var i = 0; i < _leagueItemList.Count; i++)
            {
                // Rows past the data count are hidden; the other rows are refilled with the entry
                // at the same index.
                if (i >= leagueDatas.Count)
                {
                    _leagueItemList[i].gameObject.SetActive(false);
                }
                else
                {
                    _leagueItemList[i].SetData(leagueDatas[i]);
                }
            }

            // Re-arranges the grid children after the rows have been updated.
            _leagueGrid.Reposition();
        }
    }

    private void OnClickTipButton()
    {
        // Does nothing while the tooltip box is already showing, so repeated taps do not reopen
        // it.
        if (!AcSingleton<AcUIManager>.Instance.p_tooltipBox.isActiveAndEnabled)
        {
            AcSingleton<AcUIManager>.Instance.p_tooltipBox.ShowMessageFromGameText("RANKING_INFO_TOOLTIP_01");
        }
    }
}
