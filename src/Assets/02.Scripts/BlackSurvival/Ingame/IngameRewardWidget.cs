/*
 * Base for reward panels: it owns a pool of reward entries, lets subclasses claim clean entries by
 * group, and plays them back in order. Show runs every entry's first stage and ShowBoster the
 * booster stage, each after sorting by animation order. Skip stops both and snaps every entry to
 * its end state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class IngameRewardWidget : MonoBehaviour
{
    public List<IngameRewardEntry> rewards;

    public abstract void Init(bool isScenario, bool isWin, BlackSurvival.Model.BattleResult result);

    /// <summary>
    /// Sorts ascending by animation order. List.Sort is not stable, so entries with equal orders
    /// may play in either order.
    /// </summary>
    private void Sort()
    {
        rewards.Sort((a, b) => { return (a.GetAniOrder() > b.GetAniOrder() ? 1 : (a.GetAniOrder() < b.GetAniOrder() ? -1 : 0)); });
    }

    public IEnumerator Show()
    {
        Sort();

        foreach (var r in rewards)
        {
            AcLogger.DebugHighlight("[Show : get order id] " + r.GetAniOrder());

            yield return r.Show();
        }
    }

    /// <summary>
    /// A fixed-update pause follows every entry, boosted or not.
    /// </summary>
    public IEnumerator ShowBoster()
    {
        Sort();

        foreach (var r in rewards)
        {
            if (r.GetBoosterIconType() != BoosterIconType.NONE)
            {
                AcLogger.DebugHighlight("[ShowBoster : get order id] " + r.GetAniOrder());

                yield return r.ShowBoost(r.GetBoosterIconType());
            }

            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Returns the first clean entry of the group in list order, title entries included; Gage
    /// requests also need a progress bar. Logs and returns null when none is left.
    /// </summary>
    protected IngameRewardEntry GetEmptyRewardEntry(RewardEntryType rewardType, int groupNumber = 0)
    {
        foreach (var r in rewards)
        {
            if (!r.IsDirty() && r.GetGroupNumber() == groupNumber)
            {
                if (rewardType == RewardEntryType.Gage)
                {
                    if (!r.IsGageBar()) { continue; }

                    return r;
                }
                else
                {
                    return r;
                }
            }
        }

        AcLogger.LogError("[IngameRewardWidget.GetEmptyRewardEntry] entry is null");

        return null;
    }

    /// <summary>
    /// Collects the claimed rows of a group in list order, leaving out the title.
    /// </summary>
    protected List<IngameRewardEntry> GetActiveRewardEntry(int groupNumber = 0)
    {
        List<IngameRewardEntry> activatedEntry = new List<IngameRewardEntry>();
        
        foreach (var r in rewards)
        {
            if ((r.GetGroupNumber() == groupNumber) && r.IsGroubTitle() == false && r.IsDirty() == true )
            {
                activatedEntry.Add(r);
            }
        }

        return activatedEntry;
    }

    protected IngameRewardEntry GetGroupTitleEntry(RewardEntryType rewardType, int groupNumber)
    {
        foreach (var entry in rewards)
        {
            if (!entry.IsDirty() && entry.IsGroubTitle() && entry.GetGroupNumber() == groupNumber)
            {
                if (rewardType == RewardEntryType.Gage)
                {
                    if (!entry.IsGageBar()) { continue; }

                    return entry;
                }
                else
                {
                    return entry;
                }
            }
        }

        AcLogger.LogError("[IngameRewardWidget.GetGroupTitleEntry] entry is null");

        return null;
    }

    protected void Clear()
    {
        foreach(var r in rewards)
        {
            r.Clear();
        }
    }

    /// <summary>
    /// Stopping this widget's coroutines first halts Show or ShowBoster, so no later entry starts
    /// after a skip.
    /// </summary>
    public void Skip()
    {
        StopAllCoroutines();

        foreach (var r in rewards)
        {
            r.Skip();
        }
    }
}
