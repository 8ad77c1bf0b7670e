/*
 * Turns the server's search result in searchResult into a client reaction: starting a battle,
 * opening a corpse or item popup, logging experience, offering clue choices, playing a trap hit,
 * or showing a failed-search monologue. Callers fill searchResult and then call
 * ProcessSearchResult. That method branches on searchResultType, then readies the SearchManager,
 * passes the result to Ingame_Socket when it exists, and runs queued notifications unless a
 * surprise-attack battle is under way. The constructor only creates an empty SearchResult.
 */
using UnityEngine;
using BlackSurvival.Model;
using System;

[System.Serializable]
public class SearchResultProcess
{
    public SearchResult searchResult;

    public SearchResultProcess(SearchManager searchMgr)
    {
        searchResult = new SearchResult();
    }

    public void ProcessSearchResult()
    {
        AcLogger.Log("[searchResult.SearchResultProcess] {0}", searchResult.searchResultType);
        switch (searchResult.searchResultType)
        {
            case BattleSearchResultType.ENCOUNTER_ENEMY:
                {
                    BattleUserInfo enemyBattleInfo;
                    // Full enemy data from the server refreshes the game's stored record and is
                    // used directly. Without it, the stored information is looked up by the
                    // enemy's nickname.
                    if (searchResult.enemyInformation != null)
                    {
                        Ingame.inst.game.EnemyFindUpdated(searchResult.enemyInformation);
                        enemyBattleInfo = new BattleUserInfo(searchResult.enemyInformation);
                    }
                    else
                        enemyBattleInfo = new BattleUserInfo(Ingame.inst.game.GetEnemyInfomation(searchResult.enemyNickname));

                    SingletonMonoBehaviour<BattleManager>.Instance.Encounter(searchResult.fightInfoList, searchResult.myFightResult, searchResult.enemyFightResult, searchResult.items, enemyBattleInfo);
                }
                break;
            case BattleSearchResultType.ENCOUNTER_MONSTER:
                {
                    // monsterClass must hold a value here, because Value on an empty nullable
                    // throws.
                    var monsterInfo = new BattleUserInfo(new MonsterInfomation()
                    {
                        health = searchResult.monsterHealth,
                        sigendHealth = searchResult.monsterSignedHealth,
                        maxHealth = searchResult.monsterMaxHealth,
                        monsterClass = searchResult.monsterClass.Value,
                        dropItemInfo = new DropItemInfo(searchResult.monsterDropItems, searchResult.monsterRandomDropCount),
                    });
                    SingletonMonoBehaviour<BattleManager>.Instance.Encounter(searchResult.fightInfoList, searchResult.myFightResult, searchResult.enemyFightResult, searchResult.items, monsterInfo);
                }
                break;
            case BattleSearchResultType.FIND_DEAD_ENEMY:
                {
                    AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.SEARCH_BODY);
                    // The killer is named by monster class when that class is present and
                    // non-zero, and by the killer's nickname otherwise.
                    if (searchResult.killerMonsterClass.HasValue && searchResult.killerMonsterClass != 0)
                        Ingame_Panel<Ingame_Corpse>.inst.SetupCorpseName(searchResult.enemyNickname, searchResult.killerMonsterClass.Value);
                    else
                        Ingame_Panel<Ingame_Corpse>.inst.SetupCorpseName(searchResult.enemyNickname, searchResult.killerNickname);
                    Ingame_Panel<Ingame_Corpse>.inst.SetupCorpsePlayer(searchResult.enemySkinType);
                    Ingame_Panel<Ingame_Corpse>.inst.SetupCorpseItems(searchResult.items);
                    Ingame_Panel<Ingame_Corpse>.inst.openPopup();
                }
                break;
            case BattleSearchResultType.FIND_DEAD_MONSTER:
                {
                    AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.SEARCH_BODY);
                    // The name and monster portrait are set only for a non-zero class, but the
                    // items and the popup are always shown.
                    if (searchResult.monsterClass.HasValue && searchResult.monsterClass != 0)
                    {
                        Ingame_Panel<Ingame_Corpse>.inst.SetupCorpseName(searchResult.monsterClass.Value, searchResult.killerNickname);
                        Ingame_Panel<Ingame_Corpse>.inst.SetupCorpseMonster(searchResult.monsterClass.Value);
                    }
                    Ingame_Panel<Ingame_Corpse>.inst.SetupCorpseItems(searchResult.items);
                    Ingame_Panel<Ingame_Corpse>.inst.openPopup();
                }
                break;

            case BattleSearchResultType.FIND_FIELD_ITEM:
                {
                    // The whole branch is skipped when the item popup panel does not exist.
                    if (Ingame_Panel<Ingame_ItemPopup>.inst != null)
                    {
                        if (searchResult.itemList != null)
                        {
                            var count = searchResult.itemList.Count;
                            // Two or more items use the multiple-item popup type; one item, or an
                            // empty list, uses the single-item type.
                            if (count > 1)
                                Ingame_Panel<Ingame_ItemPopup>.inst.SetItemBtnStatus(Ingame_ItemPopup.PopupType.FindMultipleItem, null);
                            else
                                Ingame_Panel<Ingame_ItemPopup>.inst.SetItemBtnStatus(Ingame_ItemPopup.PopupType.FindItem, null);

                            Ingame_Panel<Ingame_ItemPopup>.inst.SetItems(searchResult.itemList, false);
                            Ingame_Panel<Ingame_ItemPopup>.inst.openPopup();

                            // The grade effect plays only for exactly one item, so an empty list
                            // opens the popup with no effect.
                            if (searchResult.itemList.Count == 1) Ingame_Panel<EffectManager>.inst.OnStartFindItem(searchResult.itemList[0].ItemData.itemGrade);
                        }
                        else
                            AcLogger.LogError("[SearchResult] item is null ");
                    }
                }
                break;
            case BattleSearchResultType.EXP_ACQUISITION:
                {
                    var logMessage = string.Format(LocalizationDB.Dynamic("[C9C9C9][FFFFFF]경험치[-]를 획득했습니다"));
                    Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, logMessage);
                    Ingame_Panel<EffectManager>.inst.OnStartGetExpEffect();
                    Ingame_Panel<EffectManager>.inst.mono.ShowMonoLogueByType(UserEventType.Search_Exp);
                }
                break;
            case BattleSearchResultType.FIND_CLUE:
                {
                    Ingame_Panel<Ingame_Choices>.inst.open();
                    // The first option depends on whether item 53004 is in the inventory: with it,
                    // the option carries ClueType.PASSCODE; without it, the option carries
                    // ClueType.NONE.
                    if (Ingame.inst.player.inventory.HaveItem(53004))
                        Ingame_Panel<Ingame_Choices>.inst.SetupClueQuestion(0, LocalizationDB.Dynamic("시스템 해제 코드 사용"), ClueType.PASSCODE);
                    else
                        Ingame_Panel<Ingame_Choices>.inst.SetupClueQuestion(0, LocalizationDB.Dynamic("여기서 시스템을 제어할 수 있을 것 같은데.. (시스템암호코드 필요)"), ClueType.NONE);

                    Ingame_Panel<Ingame_Choices>.inst.SetupClueQuestion(1, LocalizationDB.Dynamic("아무것도 하지 않는다"), ClueType.NONE);
                    // The third option is set with an empty label and ClueType.NONE.
                    Ingame_Panel<Ingame_Choices>.inst.SetupClueQuestion(2, "", ClueType.NONE);
                }
                break;
            case BattleSearchResultType.TRAP:
                {
                    // The damage is cast to int for both the effect and the log line. The callback
                    // passed in turns the background map blur off.
                    Ingame_Panel<EffectManager>.inst.OnStartTrapEffect((int)searchResult.damage, () => { MonoBehaviourInstance<BackGroundMapEffect>.instance.SetBlurEffect(false); });
                    Ingame_Panel<EffectManager>.inst.mono.ShowMonoLogueByType(UserEventType.Search_Trap);
                    Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, LocalizationDB.StringFormat("트랩밟음", string.Format("[{0}]{1}[-]", searchResult.trap.ItemData.GetGradeColor(), searchResult.trap.ItemData.GetItemName()), (int)searchResult.damage));
                }
                break;
            case BattleSearchResultType.NONE:
                {
                    // A search that finds nothing shows the map-move monologue and plays the
                    // "E_failed" animation.
                    Ingame_Panel<EffectManager>.inst.mono.ShowMonologue_MoveMap(0, 0.3f);
                    Ingame.inst.eventManager.AnimationUpdate("E_failed");
                }
                break;
        }

        // Runs after every branch, including result types that no case matches.
        MonoBehaviourInstance<SearchManager>.inst.Ready();

        if (Ingame_Socket.Instance != null)
            Ingame_Socket.Instance.ProcessActionResult(searchResult);

        // In a surprise-attack battle, the method returns here, so queued notifications are not
        // executed on this call.
        if (Ingame.inst.game.gameStatus == GameContext.IngameStatus.Battle && SingletonMonoBehaviour<BattleManager>.Instance.GetBattleMode() == BattleMode.SurpriseAttack)
        {
            AcLogger.Log("[Noti_Que] don't execute Noti :: searchResult is surpriseAttack ");
            return;
        }

        SingletonMonoBehaviour<NotificationsQueueMananger>.Instance.ExecuteNotification();
    }
}
