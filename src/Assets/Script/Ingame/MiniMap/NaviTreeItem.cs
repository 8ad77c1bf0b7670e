using System;
using System.Collections.Generic;
using System.Linq;
using BlackSurvival.Model;

/// <summary>
/// 길찾기 창에 보이는 재료 한 칸 (treeGrade 0 이 목표 아이템)
/// </summary>
public class NaviTreeItem : IComparable<NaviTreeItem>
{
    public int highTreeItemCode;
    public int highTreeTreegrade;
    public ItemData item;
    public Dictionary<int, FieldStatus> fields;
    public bool isHaveItem;
    public int treeGrade;

    public bool IsTargetItem()
    {
        return treeGrade == 0;
    }

    // 이 재료가 놓인 구역 이름들
    public string GetFieldDesc()
    {
        if (fields == null || fields.Count == 0)
            return string.Empty;
        return string.Join(", ", fields.Keys.Select(field => GameDB.fieldType.Find(field).Name));
    }

    // 트리 깊이, 윗 아이템, 아이템 순서
    public int CompareTo(NaviTreeItem other)
    {
        int compare = treeGrade.CompareTo(other.treeGrade);
        if (compare == 0)
            compare = highTreeItemCode.CompareTo(other.highTreeItemCode);
        if (compare == 0)
            compare = item.code.CompareTo(other.item.code);
        return compare;
    }
}
