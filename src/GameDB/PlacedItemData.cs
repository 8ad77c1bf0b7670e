/*
 * Lists the fields where one item is placed, with a count for each. The entries can be read by
 * position, either directly or after removing excluded field types.
 */
using System.Collections.Generic;

/// <summary>
/// 한 아이템이 놓인 지역들.
/// </summary>
public class PlacedItemData
{
    public class Entry
    {
        public int fieldTypeCode;
        public int count;

        public string GetFieldName()
        {
            return LocalizationDB.FieldName(fieldTypeCode);
        }
    }

    public readonly List<Entry> entries = new List<Entry>();

    public int Count
    {
        get { return entries.Count; }
    }

    public Entry AtIndex(int index)
    {
        // Out-of-range indexes at the top give null instead of throwing.
        return index < entries.Count ? entries[index] : null;
    }

    /// <summary>금지 구역을 뺀 지역들.</summary>
    public List<Entry> GetExclude(List<int> excludeFieldTypes)
    {
        return entries.FindAll(x => !excludeFieldTypes.Contains(x.fieldTypeCode));
    }

    public Entry AtIndexExclude(int index, List<int> excludeFieldTypes)
    {
        // A new filtered list is built on each call, so the index counts only the kept entries.
        List<Entry> list = GetExclude(excludeFieldTypes);
        // With fields 1, 2 and 3 and field 2 excluded, index 1 gives field 3.
        return index < list.Count ? list[index] : null;
    }
}
