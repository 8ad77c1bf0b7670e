/*
 * Runs the player's area search: it checks whether a search may start, swaps the input colliders,
 * starts the background search effect and asks the socket for a result. When the effect ends, End
 * either processes that result, drops back to idle or retries the search. The state is shared
 * through currentSequence and the game's gameStatus, and IsSearchable refuses a new search unless
 * both are idle. Status-effect events feed SlowSearchTime and ReturnSearchTime, which set the two
 * scales handed to the background effect at the next PrepareSearch. Ready, CancelSearch and the
 * retry coroutine each put the sequence back to None.
 */
using System;
using UnityEngine;
using System.Collections;
using BlackSurvival.Model;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class SearchManager : MonoBehaviourInstance<SearchManager>
{
    /// <summary>
    /// Multiplier passed to the background effect for the search animation. It starts from the play
    /// mode's value and is raised while a tracked slowing skill is active.
    /// </summary>
    private float searchTimeScale = 1.0f;

    /// <summary>
    /// Second multiplier passed with searchTimeScale. It stays 1 until a slowing skill sets it from
    /// the play mode's value.
    /// </summary>
    private float lanternTimeScale = 1.0f;

    /// <summary>
    /// Records which slowing skills are active. ReturnSearchTime restores the scales only once no
    /// entry is true, so ending one of two overlapping slows does not undo the other.
    /// </summary>
    private Dictionary<Skill, bool> slowSearchDic = new Dictionary<Skill, bool>();
    
    /// <summary>
    /// A new search can start only from None; End uses Searching versus Interrupt to decide whether
    /// to retry.
    /// </summary>
    public enum SequenceSearch
    {
        None,
        Searching,
        Interrupt,
        ReTry,
    }

    public SearchManager.SequenceSearch currentSequence;

    public SearchResultProcess searchResultProcess;

    public GameObject touchCollider;

    public GameObject preventiveCollider;

    /// <summary>
    /// The events are subscribed before existing effects are read. Effects 11503 and 11508 that are
    /// already running with a positive duration are passed through SlowSearchTime as if they had
    /// just activated.
    /// </summary>
    protected override void _Awake()
    {
        Ingame.inst.eventManager.OnStatusEffectActivated += SlowSearchTime;
        Ingame.inst.eventManager.OnStatusEffectUpdated += SlowSearchTime;
        Ingame.inst.eventManager.OnStatusEffectDeactivated += ReturnSearchTime;

        // The baseline comes from the play mode. The slow and its removal both recompute from this
        // same source, not from the current value, so repeated activations don't compound.
        searchTimeScale = Ingame.inst.game.PlayMode.GetSearchTimeScale();

        StatusEffectContext context = Ingame.inst.player.FindStatusEffect(11503); // player lantern

        if (context != null && context.duration > 0f)
        {
            SlowSearchTime(context);
        }

        StatusEffectContext partyContext = Ingame.inst.player.FindStatusEffect(11508); // party lantern

        if (partyContext != null && partyContext.duration > 0f)
        {
            SlowSearchTime(partyContext);
        }

        searchResultProcess = new SearchResultProcess(this);
        currentSequence = SequenceSearch.None;
    }

    protected override void _OnDestroy()
    {
        // Unsubscribing is skipped when Ingame.inst is already null.
        if (Ingame.inst != null)
        {
            Ingame.inst.eventManager.OnStatusEffectActivated -= SlowSearchTime;
            Ingame.inst.eventManager.OnStatusEffectUpdated -= SlowSearchTime;
            Ingame.inst.eventManager.OnStatusEffectDeactivated -= ReturnSearchTime;
        }
    }

    /// <summary>
    /// Only SLOWED_E and SLOWED2_E change anything; other skills are ignored. Both set the same
    /// scales: with a play-mode scale of 1.0, searchTimeScale becomes 1.15 and lanternTimeScale
    /// becomes 0.95. An update event for a skill that is already active just rewrites the same
    /// values and the same true entry.
    /// </summary>
    private void SlowSearchTime(StatusEffectContext context)
    {
        if (context == null || context.data == null)
        {
            return;
        }

        Skill skillId = context.data.skillId.ConvertInt<Skill>();

        switch (skillId)
        {
            case Skill.SLOWED_E:
            {
                searchTimeScale =
                    Ingame.inst.game.PlayMode.GetSearchTimeScale() * 1.15f;
                lanternTimeScale =
                    Ingame.inst.game.PlayMode.GetSearchTimeScale() * 0.95f;
                if (slowSearchDic.ContainsKey(skillId))
                {
                    slowSearchDic[skillId] = true;
                }
                else
                {
                    slowSearchDic.Add(skillId, true);
                }

                break;
            }

            case Skill.SLOWED2_E:
            {
                searchTimeScale =
                    Ingame.inst.game.PlayMode.GetSearchTimeScale() * 1.15f;
                lanternTimeScale =
                    Ingame.inst.game.PlayMode.GetSearchTimeScale() * 0.95f;
                if (slowSearchDic.ContainsKey(skillId))
                {
                    slowSearchDic[skillId] = true;
                }
                else
                {
                    slowSearchDic.Add(skillId, true);
                }

                break;
            }
        }
    }

    /// <summary>
    /// Marks the ended skill inactive and returns early if another tracked slow is still true.
    /// Example: SLOWED_E and SLOWED2_E are both active and SLOWED_E ends; SLOWED2_E is still true,
    /// so nothing is reset. Past that check, only effect types 11503 and 11508 reset both scales to
    /// the play-mode value, and other types leave them unchanged.
    /// </summary>
    private void ReturnSearchTime(int statusEffectType)
    {
        Skill skillId = statusEffectType.ConvertInt<Skill>();

        if (slowSearchDic.ContainsKey(skillId))
        {
            slowSearchDic[skillId] = false;

            if (slowSearchDic.ContainsValue(true))
            {
                AcLogger.Debug($"[SearchManager.ReturnSearchTime] Search Time Scaling Skip");
                return;
            }
        }

        switch (statusEffectType)
        {
            case 11503:
            case 11508: // lantern
            {
                searchTimeScale = Ingame.inst.game.PlayMode.GetSearchTimeScale();
                lanternTimeScale = Ingame.inst.game.PlayMode.GetSearchTimeScale();

                break;
            }
        }
    }

    public void SetTimeScale(float timeScale)
    {
    }

    public SearchManager.SequenceSearch GetSequence()
    {
        return currentSequence;
    }

    //either player dies, terminate searching and block search before finishing up processes.
    public void BlockSearch()
    {
        // The touch collider stops taking taps and the preventive collider catches them instead;
        // see OnClickPreventiveCollider.
        touchCollider.SetActive(false);
        preventiveCollider.SetActive(true);
    }

    /// <summary>
    /// Puts currentSequence into the state IsSearchable requires and reopens input. gameStatus is
    /// not touched here, so callers set Idle themselves.
    /// </summary>
    public void Ready()
    {
        currentSequence = SequenceSearch.None;

        touchCollider.SetActive(true);
        preventiveCollider.SetActive(false);
    }

    /// <summary>
    /// Shared start step for Search, SearchFieldItem and the retry. gameStatus becomes Searching
    /// only when a socket exists. The background effect receives the scales at this moment, so a
    /// slow that changes mid-search only affects the next start.
    /// </summary>
    private void PrepareSearch()
    {
        if (Ingame_Socket.Instance != null)
        {
            Ingame.inst.game.gameStatus = GameContext.IngameStatus.Searching;
        }

        PlaySound();

        currentSequence = SequenceSearch.Searching;

        touchCollider.SetActive(false);
        preventiveCollider.SetActive(true);

        AcLogger.DebugHighlight($"[SearchManager] this.searchTimeScale = {searchTimeScale}");
        MonoBehaviourInstance<BackGroundMapEffect>.Instance.Search(searchTimeScale, lanternTimeScale);
    }

    /// <summary>
    /// Local preparation runs before the socket request, so currentSequence is Searching even when
    /// there is no socket and no request is sent.
    /// </summary>
    public void Search()
    {
        if (!IsSearchable())
        {
            return;
        }

        AcLogger.Debug("[SearchManager] START : search");
        PrepareSearch();

        if (Ingame_Socket.Instance != null)
        {
            Ingame_Socket.Instance.StartSearch();
        }
    }

    /// <summary>
    /// Same gating and preparation as Search, but the socket is asked to search the given field
    /// item.
    /// </summary>
    public void SearchFieldItem(FieldItem fieldItem)
    {
        if (!IsSearchable())
        {
            return;
        }

        PrepareSearch();

        if (Ingame_Socket.Instance != null)
        {
            Ingame_Socket.Instance.StartItemSearch(fieldItem);
        }
    }

    /// <summary>
    /// Interrupt stops End from retrying when no result has arrived. The colliders stay in their
    /// blocking state until Ready is called. Only an enemy encounter stops effects and moves
    /// gameStatus to Battle.
    /// </summary>
    public void Interrupt(BattleSearchResultType resultType)
    {
        AcLogger.Debug("[Search] Interrupt");
        currentSequence = SequenceSearch.Interrupt;

        MonoBehaviourInstance<BackGroundMapEffect>.inst.Interrupt();

        if (resultType == BattleSearchResultType.ENCOUNTER_ENEMY)
        {
            Ingame_Panel<EffectManager>.inst.StopEffect();
            Ingame.inst.game.gameStatus = GameContext.IngameStatus.Battle;
        }
    }

    /// <summary>
    /// Stops the background effect and any pending retry coroutine. It clears both the local result
    /// and the socket-held result so a later End cannot process them, then reopens input through
    /// Ready.
    /// </summary>
    public void CancelSearch()
    {
        MonoBehaviourInstance<BackGroundMapEffect>.Instance.CancelSearch();
        StopAllCoroutines();
        Ingame.inst.game.gameStatus = GameContext.IngameStatus.Idle;
        searchResultProcess.searchResult = null;
        if (Ingame_Socket.Instance != null)
        {
            Ingame_Socket.Instance.RemoveSearchResult();
        }

        Ready();
    }

    /// <summary>
    /// Is called after end of background search effect. 
    /// </summary>
    public void End()
    {
        AcLogger.Debug($"[SearhMgr] End  : currentSequence ="+ currentSequence.ToString());

        // None means the search was already cancelled or reset, so a late call does nothing.
        if (currentSequence == SequenceSearch.None)
        {
            return;
        }

        // The socket's current result replaces whatever the processor held. Without a socket, the
        // processor keeps its existing value.
        if (Ingame_Socket.Instance != null)
        {
            searchResultProcess.searchResult = Ingame_Socket.Instance.GetSearchResult();
        }

        // Once the game has ended, the fetched result is left unprocessed and only gameStatus
        // returns to Idle.
        if (AcGameManager.Instance.p_modeStatus == AcE_GAME_MODE.PLAYEND)
        {
            Ingame.inst.game.gameStatus = GameContext.IngameStatus.Idle;
            return;
        }

        if (searchResultProcess.searchResult != null)
        {
            Ingame.inst.game.gameStatus = GameContext.IngameStatus.Idle;
            searchResultProcess.ProcessSearchResult();
            return;
        }

        // With no result yet, only a sequence that is still Searching retries; an interrupted
        // search with no result is left as it is.
        if (currentSequence == SequenceSearch.Searching)
        {
            ReTrySearch();
        }
    }

    /// <summary>
    /// The checks run in order, and the first failure logs its reason and returns false. Field type
    /// 23 also writes an action log for the player when the basic panel exists. The ban-field and
    /// reconnect checks run only when a socket exists.
    /// </summary>
    private bool IsSearchable()
    {
        if (AcGameManager.Instance.p_modeStatus == AcE_GAME_MODE.PLAYEND)
        {
            AcLogger.Debug($"[IsSearchable] don't search : AcGameManager.Instance.p_modeStatus = {AcGameManager.Instance.p_modeStatus} ");
            return false;
        }

        if (currentSequence != SequenceSearch.None)
        {
            AcLogger.Debug($"[IsSearchable] don't search : crrentSequnce = {currentSequence} ");
            return false;
        }

        if (Ingame.inst.game.gameStatus != GameContext.IngameStatus.Idle)
        {
            AcLogger.Debug($"[IsSearchable] don't search : game status = {Ingame.inst.game.gameStatus}");
            return false;
        }

        if (MonoBehaviourInstance<BackGroundMapEffect>.inst.GetSequence() !=
            BackGroundMapEffect.SequenceBackground.None)
        {
            AcLogger.Debug(
                $"[IsSearchable] don't search : background sequnce = {MonoBehaviourInstance<BackGroundMapEffect>.inst.GetSequence()}");
            return false;
        }

        if (Ingame_Panel<Ingame_ItemPopup>.inst != null && Ingame_Panel<Ingame_ItemPopup>.inst.IsOpened())
        {
            AcLogger.Debug("[IsSearchable] don't search : itemPopup is opened ");
            return false;
        }

        if (Ingame_Panel<EffectManager>.inst != null && Ingame_Panel<EffectManager>.inst.IsPlayingTrap())
        {
            AcLogger.Debug("[IsSearchable] don't search : trap animation is playing ");
            return false;
        }

        if (MonoBehaviourInstance<CastingUI>.inst != null && MonoBehaviourInstance<CastingUI>.inst.IsOpened())
        {
            AcLogger.Debug("[IsSearchable] don't search : catingUI is opened");
            return false;
        }

        if (Ingame.inst.player.currentFieldType == 23)
        {
            if (Ingame_Panel<Ingame_Basic>.inst != null)
            {
                Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, LocalizationDB.Dynamic("어서 이곳을 빠져나가자..."));
            }

            AcLogger.Debug($"[IsSearchable] don't search : staring map = {Ingame.inst.player.currentFieldType}");
            return false;
        }

        if (Ingame.inst != null && Ingame_Socket.Instance != null)
        {
            if (Ingame.inst.game.IsSameFieldStatus(Ingame.inst.player.currentFieldType, FieldStatus.Ban))
            {
                AcLogger.Debug($"[IsSearchable] don't search : ban Map = {Ingame.inst.player.currentFieldType}");
                return false;
            }
            
            if (Ingame_Socket.Instance.isReconnecting())
            {
                AcLogger.Debug("[IsSearchable] IngameSocket is trying to reconnect");
                return false;
            }
        }
        
        return true;
    }

    private void PlaySound()
    {
        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.SEARCH);
    }

    #region RESEARCH CONTROL

    private void ReTrySearch()
    {
        AcLogger.Debug($"[SearhMgr] ReTrySearch");
        StartCoroutine(WaitReTryStatus());
    }

    private void GiveUpReTry()
    {
        Ingame.inst.game.gameStatus = GameContext.IngameStatus.Idle;
        Ready();
    }

    /// <summary>
    /// Waits while the background effect is not None, for at most 3 seconds of accumulated
    /// deltaTime, resuming once per fixed update. If the sequence has left Searching in the
    /// meantime, through Ready or Interrupt, the retry is abandoned. Otherwise the sequence is set
    /// to None before PrepareSearch runs, because PrepareSearch sets it back to Searching.
    /// </summary>
    private IEnumerator WaitReTryStatus()
    {
        float waitLimitTime = 3f;

        while (MonoBehaviourInstance<BackGroundMapEffect>.inst.GetSequence() !=
               BackGroundMapEffect.SequenceBackground.None && waitLimitTime > 0)
        {
            waitLimitTime -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }

        if (currentSequence != SequenceSearch.Searching)
        {
            yield break;
        }

        AcLogger.DebugHighlight($"[SearhMgr.WaitReTryStatus] reSearch! this.currentSequence = {this.currentSequence}");
        currentSequence = SequenceSearch.None;
        // The background effect is reinitialised before the new start. No new socket request is
        // made here, so the next End reads whatever result the socket then holds.
        MonoBehaviourInstance<BackGroundMapEffect>.inst.Init();
        PrepareSearch();
    }

    #endregion

    #region for Alert

    /// <summary>
    /// Only logs a warning, with the search, battle and background sequences, when the blocking
    /// collider is tapped while no search is running.
    /// </summary>
    public void OnClickPreventiveCollider()
    {
        if (currentSequence == SequenceSearch.None)
        {
            AcLogger.LogWarning(
                $"[OnClick = PreventiveCollider] Search = {currentSequence}/ Battle = {BattleManager.Instance.GetSequence()} / BG = {MonoBehaviourInstance<BackGroundMapEffect>.inst.GetSequence()}");
        }
    }

    #endregion
}
