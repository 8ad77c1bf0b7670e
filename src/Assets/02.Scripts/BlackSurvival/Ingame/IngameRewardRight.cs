/*
 * Fills the right-hand reward panel from a battle result, assigning pooled entries to three
 * groups: gold (0), bear points (1) and gems (2). Each group takes its title entry first, then one
 * row per reward source. The last argument of each InitCount call sets the play order that the
 * base widget sorts by. Outside scenario mode, each group's rows are stacked vertically, and the
 * gem group appears only for tournament play or expert research support. The table is repositioned
 * last.
 */
using UnityEngine;
using System.Collections.Generic;
using BlackSurvival.Model;

public class IngameRewardRight : IngameRewardWidget
{
    public UITable rewardScrollView;
    public GameObject rewardGemGroup;

    /// <summary>
    /// Vertical step per row; negative so each later row sits lower.
    /// </summary>
    const float boosteInterval = -26f;
    /// <summary>
    /// Holds only the most recently stacked group; each reposition overwrites it.
    /// </summary>
    List<IngameRewardEntry> repositionLEntry = new List<IngameRewardEntry>();

    /// <summary>
    /// Titles must be claimed before rows, because GetEmptyRewardEntry does not exclude title
    /// entries and a row request made first could take the group's title slot. The pool needs
    /// enough clean entries in each group for every row requested, since a null lookup leaves
    /// nothing to call InitCount on.
    /// </summary>
    public override void Init(bool isScenario, bool isWin, BattleResult result)
    {
        if (rewards == null)
        {
            AcLogger.LogError("this.rewards is null");
            return;
        }

        // Scenario results fill one basic row per group and skip the per-group stacking.
        if (isScenario)
        {
            // Titles receive the booster and event amounts, so their icon type is set and they
            // animate in the booster stage. Rows pass 0 for both and never do.
            GetGroupTitleEntry(RewardEntryType.Count, 0).InitCount(LocalizationDB.Dynamic("금화수당"), result.gainedGold, "Common_Icon_Gold", 0.35f, result.boostBonusGold, result.bonusEventGold, 0);
            GetEmptyRewardEntry(RewardEntryType.Count, 0).InitCount(LocalizationDB.Dynamic("기본"), result.GetNomalReward_Gold(), "", 1f, 0, 0, 1);

            GetGroupTitleEntry(RewardEntryType.Count, 1).InitCount(LocalizationDB.Dynamic("베어포인트"), result.bearpoint, "Common_Icon_BearPoint", 0.6f, result.boostBonusBearpoint, result.bonusEventBearpoint, 9);
            GetEmptyRewardEntry(RewardEntryType.Count, 1).InitCount(LocalizationDB.Dynamic("기본"), result.GetNormalReward_BearPoint(), "", 1f, 0, 0, 6);

            rewardGemGroup.SetActive(true);
            GetGroupTitleEntry(RewardEntryType.Count, 2).InitCount(LocalizationDB.Dynamic("보석"), result.gainedGem, "Common_Icon_Gem", 0.45f, 0, 0, 12);
            GetEmptyRewardEntry(RewardEntryType.Count, 2).InitCount(LocalizationDB.Dynamic("기본"), result.gainedGem, "", 0.5f, 0, 0, 2);
        }
        else
        {
            if (result == null)
            {
                AcLogger.LogError("[IngameResultRight.Init] battleResult is null");
                return;
            }

            GetGroupTitleEntry(RewardEntryType.Count, 0).InitCount(LocalizationDB.Dynamic("금화 수당"), result.gainedGold, "Common_Icon_Gold", 0.35f, result.boostBonusGold, result.bonusEventGold, 5);
            GetEmptyRewardEntry(RewardEntryType.Count, 0).InitCount(LocalizationDB.Dynamic("기본"), result.GetNomalReward_Gold(), "", 1f, 0, 0, 1);

            // Top-battle and event rows appear only when positive, whereas the booster, avatar and
            // league rows are added even when their amount is zero.
            if (result.normalBattleBonusGold > 0)
                GetEmptyRewardEntry(RewardEntryType.Count, 0).InitCount(LocalizationDB.Dynamic("상위대전 보너스"), result.normalBattleBonusGold, "", 1f, 0, 0, 4);

            GetEmptyRewardEntry(RewardEntryType.Count, 0).InitCount(LocalizationDB.Dynamic("부스터"), result.boostBonusGold, "", 1f, 0, 0, 2);
            GetEmptyRewardEntry(RewardEntryType.Count, 0).InitCount(LocalizationDB.Dynamic("Game_Result_Avatar_Booster"), result.avatarBonusGold, "", 1f, 0, 0, 2);
            GetEmptyRewardEntry(RewardEntryType.Count, 0).InitCount(LocalizationDB.Dynamic("리그 보너스"), result.leagueBonusGold, "", 1f, 0, 0, 3);

            if (result.bonusEventGold > 0)
            {
                GetEmptyRewardEntry(RewardEntryType.Count, 0).InitCount(LocalizationDB.Dynamic("이벤트 보상"), result.bonusEventGold, "", 1f, 0, 0, 5);
            }

            // Runs after the group's rows are claimed, so only dirty non-title rows are stacked.
            RewardEntryReposition(0);

            GetGroupTitleEntry(RewardEntryType.Count, 1).InitCount(LocalizationDB.Dynamic("베어포인트"), result.bearpoint, "Common_Icon_BearPoint", 0.6f, result.boostBonusBearpoint, result.bonusEventBearpoint, 10);
            GetEmptyRewardEntry(RewardEntryType.Count, 1).InitCount(LocalizationDB.Dynamic("기본"), result.GetNormalReward_BearPoint(), "", 1f, 0, 0, 6);
            GetEmptyRewardEntry(RewardEntryType.Count, 1).InitCount(LocalizationDB.Dynamic("실험일지 보상"), result.diaryBonusBearpoint, "", 1f, 0, 0, 8);
            GetEmptyRewardEntry(RewardEntryType.Count, 1).InitCount(LocalizationDB.Dynamic("부스터"), result.boostBonusBearpoint, "", 1f, 0, 0, 7);
            GetEmptyRewardEntry(RewardEntryType.Count, 1).InitCount(LocalizationDB.Dynamic("Game_Result_Avatar_Booster"), result.avatarBonusBearpoint, "", 1f, 0, 0, 7);

            if (result.bonusEventBearpoint > 0)
            {
                GetEmptyRewardEntry(RewardEntryType.Count, 1).InitCount(LocalizationDB.Dynamic("이벤트 보상"), result.bonusEventBearpoint, "", 1f, 0, 0, 9);
            }

            RewardEntryReposition(1);

            rewardGemGroup.SetActive((Ingame.inst.game.PlayMode == PlayMode.TOURNURMENT) || result.enableExpertResearchSupport);

            if (rewardGemGroup.activeSelf)
            {
                // Tournament games show the kill gem bonus. Otherwise the gems come from expert
                // research support, plus an avatar booster row.
                if (Ingame.inst.game.PlayMode == PlayMode.TOURNURMENT)
                {
                    GetGroupTitleEntry(RewardEntryType.Count, 2).InitCount(LocalizationDB.Dynamic("보석"), result.tournamentKillBonusGem, "Common_Icon_Gem", 0.45f, 0, 0, 11);
                    GetEmptyRewardEntry(RewardEntryType.Count, 2).InitCount(LocalizationDB.Dynamic("TOURNAMENT_GAME_RESULT_GEM"), result.tournamentKillBonusGem, "", 1f, 0, 0, 11);
                }
                else
                {
                    GetGroupTitleEntry(RewardEntryType.Count, 2).InitCount(LocalizationDB.Dynamic("보석"), result.expertResearchSupport, "Common_Icon_Gem", 0.45f, 0, 0, 11);
                    GetEmptyRewardEntry(RewardEntryType.Count, 2).InitCount(LocalizationDB.Dynamic("심화연구지원 보상"), result.expertResearchSupport, "", 1f, 0, 0, 10);
                    GetEmptyRewardEntry(RewardEntryType.Count, 2).InitCount(LocalizationDB.Dynamic("Game_Result_Avatar_Booster"), result.avatarBonusGem, "", 1f, 0, 0, 10);
                }
                RewardEntryReposition(2);
            }
        }

        rewardScrollView.Reposition();
    }

    private void RewardEntryReposition(int groupNumber)
    {
        repositionLEntry = GetActiveRewardEntry(groupNumber);

        for (int i = 0; i < repositionLEntry.Count; i++)
        {
            repositionLEntry[i].InitPosition(i, boosteInterval);
        }
    }
}
