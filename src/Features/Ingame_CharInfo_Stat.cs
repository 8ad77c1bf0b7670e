/*
 * Shows an item's base stats in a fixed pool of property rows inside an NGUI scroll view.
 * UpdateStat sorts the stats by ability value, fills one row per stat and disables the rest. With
 * more than one stat it turns on scrolling and gives the wrap content a callback that maps each
 * row's real index back onto the stat list, so the rows repeat. SetStat writes one stat's labels
 * into a row for both the first fill and that callback.
 */
using System.Collections.Generic;
using System.Linq;
using Cysharp.Text;
using UnityEngine;
using ItemOptionPair = System.ValueTuple<string, string>;

public class Ingame_CharInfo_Stat : MonoBehaviour
{
    public UIScrollView scrollView;
    public UIWrapContent wrapContent;
    public List<Item_PropertyItem> items;

    public void Reset()
    {
        foreach (var item in items)
        {
            item.UpdateLabel(string.Empty, string.Empty);
        }
    }

    private List<ItemBaseStat> baseStatsList = new List<ItemBaseStat>();

    public void UpdateStat(List<ItemBaseStat> stats)
    {
        if (stats == null || stats.Count == 0)
        {
            wrapContent.minIndex = -1;
            wrapContent.maxIndex = 0;

            foreach (var item in items)
            {
                item.Disable();
            }

            return;
        }

        // Sorts the caller's list in place, so the caller sees the new order too.
        stats.Sort((x, y) => ((int) x.baseAbility).CompareTo((int) y.baseAbility));

        // 아이템 최대 갯수보다 스텟이 적은 경우 모자르면 off
        // 스텟이 스크롤 가능한 갯수보다 많으면 스크롤 허용
        // 일단 적어도 아이템은 하나 이상 있는 경우만

        if (stats.Count > 0)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (i < stats.Count)
                {
                    items[i].gameObject.SetActive(true);
                    SetStat(i, stats[i]);
                }
                else
                    items[i].Disable();
            }
        }

        // 갯수가 스크롤 되는 아이템을 넘어서면 Scrollview 활성화
        if (stats.Count > 1)
        {
            scrollView.enabled = true;

            int itemSize = 28;

            wrapContent.itemSize = itemSize;
            // Real indices then run from -(Count-1) to 0; with 4 stats, -3 to 0.
            wrapContent.minIndex = -stats.Count + 1;
            wrapContent.maxIndex = 0;
            wrapContent.onInitializeItem = (go, wrapIndex, realIndex) =>
            {
                int n = 0;

                if (0 < realIndex)
                {
                    // Positive real indices count backwards through the list: with 3 stats,
                    // realIndex 1 gives n2 1, n3 3, n 2, and realIndex 3 gives 6 - 3 = 3, which
                    // the next step folds to 0.
                    int n2 = 1 + realIndex / stats.Count;
                    int n3 = n2 * stats.Count;
                    n = n3 - realIndex;
                    n = n == stats.Count ? 0 : n;
                }
                else
                {
                    // Zero and negative indices map to their distance from 0 modulo Count:
                    // realIndex -4 with 3 stats gives 1.
                    n = -realIndex % stats.Count;
                }

                SetStat(wrapIndex, stats[n]);
            };
            wrapContent.SortAlphabetically();

            scrollView.ResetPosition();
        }
        else // 아니면 비활성화
            scrollView.enabled = false;
    }

    private void SetStat(int i, ItemBaseStat stat)
    {
        if (items[i].GetComponent<Item_PropertyItem>() != null)
        {
            // A null optionData logs and returns, leaving the row's previous text; the
            // AP-growing-by-character-level ability is also skipped without touching the row.
            if (stat.optionData == null)
            {
                AcLogger.LogError("ItemOptionData is NULL!");
                return;
            }

            if (ItemBaseAbility.ITEM_AP_GROWING_BY_CHR_LV != stat.baseAbility)
            {
                ItemOptionPair optionPair = stat.GetItemOptionLable();
                items[i].UpdateLabel(optionPair.Item1, optionPair.Item2);
            }
        }
    }
}
