/*
 * Sorts the child icons by sortingGroup and then iconIndex, writes that order into their sibling
 * indices, and lets the base grid lay them out.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 상태 아이콘 그리드. 정렬 그룹, 생긴 순서대로 아이콘을 늘어놓는다.
/// </summary>
public class StatusIconGrid : UIGrid
{
    public override void Reposition()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
            list.Add(transform.GetChild(i));
        Sort(list);
        for (int i = 0; i < list.Count; i++)
            list[i].SetSiblingIndex(i);
        base.Reposition();
    }

    protected virtual void Sort(List<Transform> list)
    {
        list.Sort((trA, trB) =>
        {
            StatusIcon iconA = trA.GetComponent<StatusIcon>();
            StatusIcon iconB = trB.GetComponent<StatusIcon>();
            // Each child is expected to carry a StatusIcon, because the comparer reads one from
            // both sides.
            if (iconA.sortingGroup == iconB.sortingGroup)
                return iconA.iconIndex - iconB.iconIndex;
            return iconA.sortingGroup - iconB.sortingGroup;
        });
    }

    /// <summary>
    /// 마지막 줄 위쪽 끝의 y 위치(툴팁을 그 위에 둔다).
    /// </summary>
    public float GetTopPosition()
    {
        int count = GetChildList().Count;
        // This is ceiling division: 7 icons at 5 per line give 2 lines. A maxPerLine of 0 or less
        // counts as one line.
        int lines = maxPerLine > 0 ? (count + maxPerLine - 1) / maxPerLine : 1;
        return transform.localPosition.y + cellHeight * lines;
    }
}
