/*
 * Holds the lobby's quest state: clear flags per category, a main quest list, and a separate list
 * of gem and vote-spend event quests. Server responses from RequestQuest, Refresh, Clear,
 * Clear_GemEvent and AllClear replace or patch these lists, then raise OnUpdateQuest or
 * OnUpdateGemEvent so listeners can redraw. Rewards are announced through OnGetRewards. Aglaia
 * pass rewards also add points to the quest UI's pass progress, capped at 6000, and to the active
 * pass manager. The counting methods read only the main list and treat DAILY as also covering
 * daily-event and weekly quests.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using System.Linq;
using System.Linq.Expressions;
using BlackSurvival.Model;

public class AcLobbyQuestManager: AcSingleton<AcLobbyQuestManager> {
    
    /// <summary>
    /// These flags are written in bulk by UpdateQuest(bool, ...) or one at a time through the p_
    /// properties; neither path raises an event.
    /// </summary>
    private bool _dailyQuestClear = false;
    private bool _weeklyQuestClear = false;
    private bool _tutorialQuestClear = false;
    private bool _dailyEventQuestClear = false;
    private bool _aPassQuestClear = false;

    /// <summary>
    /// Main quest list, without NONE, GEM_EVENT and VOTE_SPEND_EVENT entries. It is null until
    /// RequestQuest or Refresh fills it, and ResetQuestList sets it back to null.
    /// </summary>
    private List<QuestProgress> _questList;
    /// <summary>
    /// Only Refresh assigns this list, so Clear_GemEvent and IsExistGemEvent see null until Refresh
    /// has run.
    /// </summary>
    private List<QuestProgress> gemEventList;

    public delegate void UpdateQuestHandler();
    public event UpdateQuestHandler OnUpdateQuest;

    public void UpdateQuest()
    {
        if(OnUpdateQuest != null)
            OnUpdateQuest();
    }

    public event UpdateQuestHandler OnUpdateGemEvent;

    public void UpdateGemEvent()
    {
        if(OnUpdateGemEvent != null)
            OnUpdateGemEvent();
    }

    /// <summary>
    /// RequestQuest invokes this with (true, null) when the server reports expired rewards, Clear
    /// and Clear_GemEvent with (false, reward), and AllClear with (false, null).
    /// </summary>
    public delegate void GetRewardsHandler(bool expiredReward, Goods rewards);
    public event GetRewardsHandler OnGetRewards;

    #region public get/set
    public List<QuestProgress> questProgresses
    {
        get { return _questList; }
    }

    #endregion

    /// <summary>
    /// The pass flag is forced to false when there is no active Aglaia pass, whatever the server
    /// sent. The expired-reward flag is stored on the player info rather than here.
    /// </summary>
    public void UpdateQuest(bool dailyQuestClear, bool weeklyQuestClear, bool tutorialQuestClear, bool dailyEventQuestClear, bool aPassQuestClear, bool isExistExpiredReward)
    {
        _dailyQuestClear = dailyQuestClear;
        _weeklyQuestClear = weeklyQuestClear;
        _tutorialQuestClear = tutorialQuestClear;
        _dailyEventQuestClear = dailyEventQuestClear;

        _aPassQuestClear = AcSingleton<AcAglaiaPassManager>.Instance.p_activeAglaiaPass == null ? false : aPassQuestClear;

        AcSingleton<AcPlayerInfo>.Instance.p_isExistExpiredReward = isExistExpiredReward;
    }

    public bool p_DailyQuestClear
    {
        get
        {
            return _dailyQuestClear;
        }
        // The value is only written when it changes, and no update event is raised either way.
        set
        {
            if(_dailyQuestClear != value)
            {
                _dailyQuestClear = value;
            }
        }
    }

    public bool p_WeeklyQuestClear
    {
        get
        {
            return _weeklyQuestClear;
        }
        set
        {
            if(_weeklyQuestClear != value)
            {
                _weeklyQuestClear = value;
            }
        }
    }

    public bool p_TutorialQuestClear
    {
        get
        {
            return _tutorialQuestClear;
        }
        set
        {
            if(_tutorialQuestClear != value)
            {
                _tutorialQuestClear = value;
            }
        }
    }

    public bool p_DailyEventQuestClear
    {
        get
        {
            return _dailyEventQuestClear;
        }
        set
        {
            if(_dailyEventQuestClear != value)
            {
                _dailyEventQuestClear = value;
            }
        }
    }

    public bool p_APassQuestClear
    {
        get
        {
            return _aPassQuestClear;
        }
        set
        {
            if(_aPassQuestClear != value)
            {
                _aPassQuestClear = value;
            }
        }
    }

    public void ResetQuestList()
    {
        _questList = null;
    }

    /// <summary>
    /// A refresh is needed when the list is missing or empty, or when any quest expires within 60
    /// seconds. For example, a quest expiring in 30 s gives 30 &lt; 60, which is true; an already
    /// expired quest gives a negative value and also counts.
    /// </summary>
    public bool isRefershRequired()
    {
        if(questProgresses == null || questProgresses.Count == 0)
            return true;

        return questProgresses.Exists( q => (q.getExpireDtmInUTC() - DateTime.UtcNow).TotalSeconds < 60);
    }

    /// <summary>
    /// With a null list both counts are 0, so this returns true.
    /// </summary>
    public bool questComplete(QuestRenewalType renewalType)
    {
        return completeQuestCount(renewalType) >= totalQuestCount(renewalType);
    }

    public int totalQuestCount(QuestRenewalType renewalType)
    {
        if (_questList == null) return 0;

        List<QuestProgress> result = _questList.FindAll(x => x.renewalType == renewalType);

        // DAILY also counts daily-event and weekly quests: 3 daily, 1 daily-event and 2 weekly
        // give 6.
        if(renewalType == QuestRenewalType.DAILY)
        {
            result.AddRange(_questList.FindAll(x => x.renewalType == QuestRenewalType.DAILY_EVENT));
            result.AddRange(_questList.FindAll(x => x.renewalType == QuestRenewalType.WEEKLY));
        }

        if (result == null) return 0;

        return result.Count;
    }

    public int completeQuestCount(QuestRenewalType renewalType)
    {
        if (_questList == null) return 0;

        List<QuestProgress> result = _questList.FindAll(x => x.renewalType == renewalType && x.IsComplete);

        // Mirrors totalQuestCount's grouping, so DAILY completion includes finished daily-event
        // and weekly quests.
        if(renewalType == QuestRenewalType.DAILY)
        {
            result.AddRange(_questList.FindAll(x => x.renewalType == QuestRenewalType.DAILY_EVENT && x.IsComplete));
            result.AddRange(_questList.FindAll(x => x.renewalType == QuestRenewalType.WEEKLY && x.IsComplete));
        }

        if (result == null) return 0;

        return result.Count;
    }

    public void RequestQuest(Action<bool> callback)
    {
        QuestApi.RequestListAll(res =>
        {
            AcLogger.DebugRed("QuestList Recv: {0}", res.progressList.Count);

            if(res.isExistExpiredReward)
            {
                if(OnGetRewards != null)
                    OnGetRewards.Invoke(true, null);
            }

            // This replaces only the main list; gemEventList keeps its old contents because only
            // Refresh splits the event quests out.
            _questList = res.progressList.FindAll(x => x.renewalType != QuestRenewalType.NONE && x.renewalType != QuestRenewalType.GEM_EVENT && x.renewalType != QuestRenewalType.VOTE_SPEND_EVENT);
            UpdateQuest();
        }, callback);
    }

    public void Refresh(List<QuestProgress> questList)
    {
        if (questList == null)
        {
            AcLogger.LogError("[LobbyQuestManager.Refresh] questList is NULL");
            return;
        }

        // The same server list is split into two disjoint lists: event quests go to gemEventList,
        // and everything else except NONE goes to the main list.
        _questList = questList.FindAll(x => x.renewalType != QuestRenewalType.NONE && x.renewalType != QuestRenewalType.GEM_EVENT && x.renewalType != QuestRenewalType.VOTE_SPEND_EVENT);
        gemEventList = questList.FindAll(x => x.renewalType == QuestRenewalType.GEM_EVENT || x.renewalType == QuestRenewalType.VOTE_SPEND_EVENT);

        UpdateQuest();
        UpdateGemEvent();
    }

    public void Clear(QuestProgress questProgress, Action<Goods> callback)
    {
        QuestApi.RequestClear(questProgress, res =>
        {
            if (_questList == null)
            {
                AcLogger.LogError("[LobbyQuestManager] questList is null");
                return;
            }

            // The quest is replaced by questId; the new entry is appended, so its position in the
            // list moves to the end.
            _questList.RemoveAll(x => x.questId == res.progress.questId);
            _questList.Add(res.progress);

            if(res.reward != null && res.reward.goodsType == BlackSurvival.Model.GoodsType.AGLAIA_PASS)
            {
                // The UI point is capped: 5800 + 300 gives min(6000, 6100) = 6000, while the pass
                // manager still receives the full 300.
                AcSingleton<AcUIManager>.Instance.p_quest.p_partAglaia.p_aPassProgress.point = Math.Min(6000, AcSingleton<AcUIManager>.Instance.p_quest.p_partAglaia.p_aPassProgress.point + res.reward.amount);

                AcSingleton<AcAglaiaPassManager>.Instance.AddActiveAglaiaPassPoint(res.reward.amount);
            }

            
            UpdateQuest();

            // A caller's callback takes precedence; OnGetRewards fires only when no callback was
            // given and a reward exists.
            if (callback != null)
                callback.Invoke(res.reward);
            else if(res.reward != null)
            {
                if(OnGetRewards != null)
                    OnGetRewards.Invoke(false, res.reward);
            }
            
        }, err => 
        {
            // If the server says the reward was already taken, the quest is dropped locally so the
            // UI stops offering it.
            if(err.errorType == ErrorType.QUEST_ALREADY_REWARDED)
            {
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("이미 보상을 받았습니다.", AcE_MESSAGE_BOX_TYPE.OK, null);
                _questList.RemoveAll(x => x.questId == questProgress.questId);
                UpdateQuest();
            }
        });
    }

    public void Clear_GemEvent(QuestProgress questProgress)
    {
        // The loading indicator stays up until the response arrives, where it is hidden before any
        // result handling.
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10.0f);

        RequestDelegate.request<QuestApi.ClearResult>(QuestApi.Clear(questProgress), (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10.0f);

            if(err != null)
            {
                AcLogger.LogError(err.message);

                if(err.errorType == ErrorType.QUEST_ALREADY_REWARDED)
                {
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("이미 보상을 받았습니다.", AcE_MESSAGE_BOX_TYPE.OK, null);
                    gemEventList.RemoveAll(x => x.questId == questProgress.questId);
                    UpdateGemEvent();
                }
            }
            else
            {
                // The null check runs only on success; the error path uses gemEventList directly.
                if (gemEventList == null)
                {
                    AcLogger.LogError("[LobbyQuestManager] gemEventList is null");
                    return;
                }

                if(res.reward != null)
                {
                    if(OnGetRewards != null)
                        OnGetRewards.Invoke(false, res.reward);
                }

                gemEventList.RemoveAll(x => x.questId == res.progress.questId);
                gemEventList.Add(res.progress);
                UpdateGemEvent();
            }
        });
    }

    /// <summary>
    /// True only if at least one event quest has not yet expired.
    /// </summary>
    public bool IsExistGemEvent()
    {
        if(gemEventList == null || gemEventList.Count <= 0) return false;

        return gemEventList.Exists(x => !x.isExpired());
    }

    public void AllClear(QuestRenewalType renewalType)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10.0f);
        
        RequestDelegate.request<QuestApi.ClearAllResult>(QuestApi.ClearAll(renewalType), (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10.0f);

            if(err != null)
            {
                AcLogger.LogError(err.message);
            }
            else
            {
                // Each returned progress replaces the entry with the same questId in the main
                // list.
                foreach (var progress in res.progressList)
                {
                    _questList.RemoveAll(x => x.questId == progress.questId);
                    _questList.Add(progress);
                }

                if(renewalType == QuestRenewalType.AGLAIA_PASS)
                {
                    int amount = 0;

                    // Pass points are summed from the quest table's reward amount for every
                    // returned progress; two quests worth 100 and 200 add 300.
                    foreach (var item in res.progressList)
                    {
                        amount += GameDB.quest.Find(item.questId).rewardGoods.amount;
                    }

                    AcSingleton<AcUIManager>.Instance.p_quest.p_partAglaia.p_aPassProgress.point = Math.Min(6000, AcSingleton<AcUIManager>.Instance.p_quest.p_partAglaia.p_aPassProgress.point + amount);

                    AcSingleton<AcAglaiaPassManager>.Instance.AddActiveAglaiaPassPoint(amount);
                }

                UpdateQuest();

                // The reward event is raised without goods, only to signal that the server
                // reported expired rewards.
                if (res.isExistExpiredReward)
                {
                    if(OnGetRewards != null)
                        OnGetRewards.Invoke(false, null);
                }
            }
        });
    }
}
