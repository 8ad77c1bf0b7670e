/*
 * Fills the left side of the battle result screen: the mode title, the nickname with an optional
 * researcher title sprite, the league icons, and rows of reward values taken from the inherited
 * GetEmptyRewardEntry. Awake caches child objects by name, and Init needs them. Init chooses
 * between a scenario layout (XP and goal) and a battle layout whose point row depends on the
 * league and the mode. In the battle layout, SetAssigningLeague also writes the rank and promotion
 * flags and the tier state on the shared Ingame_Result panel instance. SetLeague is called more
 * than once, and the last call decides which league icon is shown.
 */
using UnityEngine;

using BlackSurvival.Model;
using System.Collections.Generic;
using Scenario;
using System;

public class IngmeRewardLeft : IngameRewardWidget
{
    public UILabel gameMode;
    public UISprite iconLeague;
    public UISprite iconLeagueLevel;
    public UISprite iconPoint;

    public UILabel nickName;    
    public UITable table;
    public GameObject goPoint;

    UITable _nameTable;
    UISprite _titleSprite;

    private void Awake()
    {
        // Replaces any value set in the inspector with the child named "point", and becomes null
        // when that child is absent.
        goPoint = transform.Find("point")?.gameObject;
        _nameTable = transform.Find("Table").GetComponent<UITable>();
        _titleSprite = _nameTable.transform.Find("Sprite_Title").GetComponent<UISprite>();
    }

    public override void Init(bool isScenario, bool isWin, BattleResult result)
    {
        // When no gameMode label is assigned, the whole header is left untouched: point display,
        // nickname and title.
        if(gameMode != null)
        {
            goPoint.SetActive(true);
            
            if(Ingame.inst != null)
            {
                if (Ingame.inst.game.PlayMode == PlayMode.TOURNURMENT)
                {
                    gameMode.text = LocalizationDB.StringFormat("TOURNAMENT_23", result.tournamentleagueBorder.GetName());
                }
                else if(Ingame.inst.game.PlayMode == PlayMode.RANK &&
                    AcSingleton<AcPlayerInfo>.Instance.IsAssigningLeague == true)
                {
                    // Builds the mode name, then a localized label and the count of games played
                    // out of ten. For example, a count of 3 ends with "3/10".
                    gameMode.text = string.Format("{0} ({1} {2}/10)", Ingame.inst.game.PlayMode.GetName(), LocalizationDB.Dynamic("배치"), AcSingleton<AcPlayerInfo>.Instance.p_carnivorousTenPlay);
                }
                else
                {
                    AcLogger.DebugHighlight("[IngameRewardLeft] GameMode = " + Ingame.inst.game.PlayMode.GetName());
                    
                    if (isScenario)
                    {
                        gameMode.text = PlayMode.SCENARIO.GetName();
                    }
                    else
                    {
                        gameMode.text = Ingame.inst.game.PlayMode.GetName();

                        //승급 미별신청의 경우
                        if(PlayMode.RANK == Ingame.inst.game.PlayMode && result.upgradeLeagueInfo != null &&
                            0 < result.upgradeLeagueInfo.playCount)
                        {
                            // Overrides the plain mode name set just above.
                            gameMode.text = LocalizationDB.Dynamic("Promotion_System_01");
                        }

                        // Hides the point display for this league step, the same one that
                        // SetAssigningLeague marks as ENTERASSIGN.
                        if (BlackSurvival.Model.League.ELEPHANT1 == result.beforeLeague && BlackSurvival.Model.League.FOX2 == result.afterLeague)
                        {
                            goPoint.SetActive(false);
                        }
                    }
                }

                nickName.text = Ingame.inst.player.GetMyNickname();

                // 연구자 칭호 있을 경우 출력

                ResearcherTitleType resTitle = GameDB.product.FindResearcherTitle(Ingame.inst.player.fieldCharacter.researcherTitleCode);
                // A title counts only when it is found and has a positive code. Otherwise the
                // sprite is hidden.
                if (resTitle != null && resTitle.p_code > 0)
                {
                    _titleSprite.gameObject.SetActive(true);
                    _titleSprite.spriteName = resTitle.p_texture;
                }
                else
                    _titleSprite.gameObject.SetActive(false);
            }
            else
            {
                AcLogger.LogError("[IngameRewardLeft] ingame.inst is null");

                // Placeholder text used when no ingame instance exists.
                gameMode.text = "Game Mode";
                nickName.text = "nickName";
                _titleSprite.gameObject.SetActive(false);
            }
            // The table is laid out again because the title sprite may have been shown or hidden.
            _nameTable.Reposition();
        }

        // Returns before any reward row is added when the inherited rewards holder is missing.
        if (rewards == null)
        {
            AcLogger.LogError("this.rewards is null");
            return;
        }

        iconPoint.enabled = true;

        if (isScenario)
        {
            iconPoint.spriteName = "Common_Exp";
            // The boost is split into its own row. For example, 30 gained with a boost of 10 shows
            // "XP : 20" and then "+ 10".
            GetEmptyRewardEntry(RewardEntryType.Count, 0).InitCount("XP :", result.gainedRankPoint - result.boostBonusRankPoint, "", 0.7f, 0, 0, 0);
            
            if(result.boostBonusRankPoint > 0)
            {
                GetEmptyRewardEntry(RewardEntryType.Count, 0).InitCount("+", result.boostBonusRankPoint, "", 0.7f, 0, 0, 0);
            }
            

            List<ScenarioInfo> scenario = ScenarioLoader.Instance.GetScenarioData();
            if (scenario != null && 0 < scenario.Count)
            {
                // Shows the goal of the first scenario entry, or a localized "none" text when the
                // list is null or empty.
                GetEmptyRewardEntry(RewardEntryType.Text, 1).InitText(LocalizationDB.Dynamic("달성 목표"), scenario[0].goal, "", 1f, 0, 0, 1);
            }
            else
            {
                GetEmptyRewardEntry(RewardEntryType.Text, 1).InitText(LocalizationDB.Dynamic("달성 목표"), LocalizationDB.Dynamic("없음"), "", 1f, 0, 0, 1);
            }
            SetLeague(AcSingleton<AcPlayerInfo>.Instance.p_user.league, AcSingleton<AcPlayerInfo>.Instance.IsAssigningLeague);
        }
        else
        {
            if (result == null)
            {
                AcLogger.LogError("[IngameResultLeft.Init] battleResult is null");
                return;
            }

            // Herbivore league is checked first, so it shows XP even in a tournament.
            if (AcSingleton<AcPlayerInfo>.Instance.IsHerbivoreLeague)
            {
                iconPoint.spriteName = "Common_Exp";
                GetEmptyRewardEntry(RewardEntryType.Count, 0).InitCount("XP :", result.gainedRankPoint - result.boostBonusRankPoint, "", 0.7f, 0, 0, 0);
            }
            else if (Ingame.inst.game.PlayMode == PlayMode.TOURNURMENT)
            {
                iconPoint.spriteName = "Tp_Icon";
                // The tournament icon is freed from its aspect lock and scaled to 0.6.
                iconPoint.keepAspectRatio = UIWidget.AspectRatioSource.Free;
                iconPoint.transform.localScale = 0.6f * Vector3.one;
                GetEmptyRewardEntry(RewardEntryType.Count, 0).InitCount("TP :", result.tournamentBonusTP, "", 0.6f, 0, 0, 0);
            }
            else
            {
                iconPoint.spriteName = "Common_League";
                GetEmptyRewardEntry(RewardEntryType.Count, 0).InitCount("RP :", result.gainedRankPoint - result.boostBonusRankPoint, "", 0.5f, 0, 0, 0);
            }

            // The boost row is added in every non-scenario mode, including tournaments, where the
            // main row shows TP.
            if(result.boostBonusRankPoint > 0)
            {
                GetEmptyRewardEntry(RewardEntryType.Count, 0).InitCount("+", result.boostBonusRankPoint, "", 0.7f, 0, 0, 1);
            }

            GetEmptyRewardEntry(RewardEntryType.Count, 1).InitCount(LocalizationDB.Dynamic("참가자 수"), result.playerCount, "", 1f, 0, 0, 2);
            GetEmptyRewardEntry(RewardEntryType.Count, 1).InitCount(LocalizationDB.Dynamic("플레이어 킬"), result.playerKillCount, "", 1f, 0, 0, 3);
            GetEmptyRewardEntry(RewardEntryType.Count, 1).InitCount(LocalizationDB.Dynamic("야생동물 킬"), result.monsterKillCount, "", 1f, 0, 0, 4);

            // The assist row exists only in the two team modes.
            if (Ingame.inst.game.PlayMode == PlayMode.TEAM || Ingame.inst.game.PlayMode == PlayMode.TEAM_PRIVATE)
            {
                GetEmptyRewardEntry(RewardEntryType.Count, 1).InitCount(LocalizationDB.Dynamic("도움"), result.assistKillCount, "", 1f, 0, 0, 5);
            }

            if (Ingame.inst.game.PlayMode == PlayMode.TOURNURMENT)
            {
                SetLeague(result.afterLeague, false);
            }
            else
            {
                // Not the final icon: SetAssigningLeague calls SetLeague again, with NONE or with
                // the league before the battle.
                SetLeague(AcSingleton<AcPlayerInfo>.Instance.p_user.league, AcSingleton<AcPlayerInfo>.Instance.IsAssigningLeague);
                SetAssigningLeague(result, AcSingleton<AcPlayerInfo>.Instance.IsAssigningLeague);
            }

            // Mini league points appear only outside placement and herbivore leagues, and only
            // when the result marks the player as in a mini league.
            if (!AcSingleton<AcPlayerInfo>.Instance.IsAssigningLeague && !AcSingleton<AcPlayerInfo>.Instance.IsHerbivoreLeague &&
            result.isInMiniLeague == true)
            {
                GetEmptyRewardEntry(RewardEntryType.Count, 1).InitCount(LocalizationDB.Dynamic("실험포인트"), result.miniLeaguePoint, "", 1f, 0, 0, 6);
            }
        }

        // The adaptability gauge is added for both layouts, and always after the other rows.
        GetEmptyRewardEntry(RewardEntryType.Gage, 1).InitGage(LocalizationDB.Dynamic("적응도"), "", result.beforeExp, result.gainedExp, result.maxExp, result.boostExp, result.bonusEventCharacterExp, 6);

        table.Reposition();
    }
    /// <summary>
    /// During placement, shows the NONE league icon and hides the level mark. Otherwise it looks up
    /// the league data and shows its level mark, except for NONE or a tournament.
    /// </summary>
    public void SetLeague(League _userLeague, bool isAssigning)
    {
        if (isAssigning == true)
        {
            iconLeagueLevel.gameObject.SetActive(false);
            iconLeague.spriteName = LeagueExtension.GetIconName(League.NONE);
        }
        else
        {
            LeagueData leagueData = GameDB.league.Find(_userLeague);

            if (_userLeague == League.NONE || Ingame.inst.game.PlayMode == PlayMode.TOURNURMENT)
            {
                iconLeagueLevel.gameObject.SetActive(false);
            }
            else
            {
                iconLeagueLevel.gameObject.SetActive(true);
            }
            iconLeague.spriteName = LeagueExtension.GetIconName(_userLeague);
            // The level mark sprite is set even when its object was hidden just above.
            iconLeagueLevel.spriteName = leagueData.GetLevelMarkSprite();
        }
    }

    /// <summary>
    /// Sets the tier state and the flags on the Ingame_Result panel, then the league icon, and it
    /// checks cases in a fixed order. Placement resets everything to NORMAL. Ten counted rank games
    /// mean a rank up. Otherwise it checks, in turn, a promotion that has started, the promotion
    /// match info, and then a plain league change.
    /// </summary>
    void SetAssigningLeague(BattleResult result, bool isAssigning)
    {
        if (isAssigning == true)
        {
            Ingame_Panel<Ingame_Result>.inst.IsRankDown = false;
            Ingame_Panel<Ingame_Result>.inst.IsRankUp = false;

            Ingame_Panel<Ingame_Result>.inst.ResultTierState = Ingame_Result.Result_TierState.NORMAL;
            SetLeague(BlackSurvival.Model.League.NONE, isAssigning);
        }
        else
        {
            Ingame_Panel<Ingame_Result>.inst.ResultTierState = Ingame_Result.Result_TierState.NORMAL;

            // The counter reaching exactly 10 in rank mode means a rank up, and the icon shows
            // NONE.
            if (result.carnivBattleTenCount == 10 && Ingame.inst.game.PlayMode == PlayMode.RANK)
            {
                Ingame_Panel<Ingame_Result>.inst.IsRankUp = true;
                Ingame_Panel<Ingame_Result>.inst.IsRankDown = false;
                Ingame_Panel<Ingame_Result>.inst.ResultTierState = Ingame_Result.Result_TierState.RANKUP;
                SetLeague(BlackSurvival.Model.League.NONE, isAssigning);
            }
            else
            {
                Ingame_Panel<Ingame_Result>.inst.IsRankUp = false;
                Ingame_Panel<Ingame_Result>.inst.IsRankDown = false;
                // All four flags are cleared first, so any case below that matches nothing ends as
                // NORMAL with no flags.
                Ingame_Panel<Ingame_Result>.inst.IsPromotionStart = false;
                Ingame_Panel<Ingame_Result>.inst.IsPromotionFail = false;

                if(result.startUpgradeLeague)
                {
                    Ingame_Panel<Ingame_Result>.inst.ResultTierState = Ingame_Result.Result_TierState.PROMOTIONSTART;
                    Ingame_Panel<Ingame_Result>.inst.IsPromotionStart = true;
                    // The promotion point shown is the amount the next promotion league needs.
                    LeagueData pl = GameDB.league.Find(LeagueExtension.NextPromotionLeague(result.beforeLeague));
                    Ingame_Panel<Ingame_Result>.inst.PromotionPoint = pl.p_needUpgradePoint;
                }
                else if(result.upgradeLeagueInfo != null)
                {
                    if(result.upgradeLeagueInfo.playCount == 0)
                    {
                        // A promotion entry with no games played yet is treated the same as a
                        // promotion that has just started.
                        Ingame_Panel<Ingame_Result>.inst.ResultTierState = Ingame_Result.Result_TierState.PROMOTIONSTART;
                        Ingame_Panel<Ingame_Result>.inst.IsPromotionStart = true;
                        LeagueData pl = GameDB.league.Find(LeagueExtension.NextPromotionLeague(result.beforeLeague));
                        Ingame_Panel<Ingame_Result>.inst.PromotionPoint = pl.p_needUpgradePoint;
                    }
                    else if(0 < result.upgradeLeagueInfo.playCount)
                    {
                        if(result.upgradeLeagueInfo.isSuccessUpgrade)
                        {
                            Ingame_Panel<Ingame_Result>.inst.IsRankUp = true;
                            Ingame_Panel<Ingame_Result>.inst.ResultTierState = Ingame_Result.Result_TierState.RANKUP;
                        }
                        else if(2 < result.upgradeLeagueInfo.playCount && 
                            result.upgradeLeagueInfo.isSuccessUpgrade == false)
                        {
                            Ingame_Panel<Ingame_Result>.inst.IsPromotionFail = true;
                            Ingame_Panel<Ingame_Result>.inst.ResultTierState = Ingame_Result.Result_TierState.PROMOTIONFAIL;
                            Ingame_Panel<Ingame_Result>.inst.PromotionPoint = result.upgradeLeagueInfo.getTotalGainPoint;
                        }
                        AcLogger.DebugBlue("==========[IngmeRewardLeft.SetAssigningLeague.result.upgradeLeagueInfo][upgradeLeagueInfo.playCount:{0}]",
                            result.upgradeLeagueInfo.playCount);
                    }
                }
                else if (result.beforeLeague < result.afterLeague)
                {
                    //엘1에서 2로 가는 경우 승급전 안함
                    if(BlackSurvival.Model.League.ELEPHANT1 == result.beforeLeague && 
                        BlackSurvival.Model.League.FOX2 == result.afterLeague)
                    {
                        Ingame_Panel<Ingame_Result>.inst.ResultTierState = Ingame_Result.Result_TierState.ENTERASSIGN;
                    }
                    else
                    {
                        Ingame_Panel<Ingame_Result>.inst.ResultTierState = Ingame_Result.Result_TierState.RANKUP;
                    }
                }
                else if(result.beforeLeague > result.afterLeague)
                {
                    Ingame_Panel<Ingame_Result>.inst.IsRankDown = true;
                    Ingame_Panel<Ingame_Result>.inst.IsRankUp = false;
                    Ingame_Panel<Ingame_Result>.inst.ResultTierState = Ingame_Result.Result_TierState.RANKDOWN;
                }
                // Shows the league from before the battle in every non-rank-up case.
                SetLeague(result.beforeLeague, AcSingleton<AcPlayerInfo>.Instance.IsAssigningLeague);
            }
        }
    }
}
