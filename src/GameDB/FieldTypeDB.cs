using System.Collections.Generic;
using BlackSurvival.Model;

/// <summary>
/// GameDB.fieldType: 지역, 아이템 배치, 금지 구역 일정.
/// </summary>
public class FieldTypeDB
{
    private readonly List<FieldTypeData> _fields;
    private readonly List<FieldRestrictionData> _restrictions;

    public FieldTypeDB(List<FieldTypeData> fields, List<FieldRestrictionData> restrictions)
    {
        _fields = fields;
        _restrictions = restrictions;
    }

    public FieldTypeData Find(int code)
    {
        return _fields.Find(x => x.code == code);
    }

    /// <summary>미니맵에 없는 관문 (Ingame_MiniMap 의 MAP_GATE).</summary>
    public const int GATE = 23;

    /// <summary>맵의 지역들. exceptGate 이면 관문은 빼고 (미니맵에 그리는 지역), 아니면 전부 (지역 상태).</summary>
    public List<FieldTypeData> FindAll(MapType mapType, bool exceptGate = true)
    {
        return _fields.FindAll(x => x.mapType == mapType && !(exceptGate && x.code == GATE));
    }

    public string GetFieldName(int code)
    {
        return LocalizationDB.FieldName(code);
    }

    public PlacedItemData FindPlacedItemData(MapType mapType, int itemCode)
    {
        PlacedItemData placed = new PlacedItemData();
        foreach (FieldTypeData field in FindAll(mapType, false))
        {
            int count;
            if (field.fixedItems.TryGetValue(itemCode, out count))
                placed.entries.Add(new PlacedItemData.Entry { fieldTypeCode = field.code, count = count });
        }
        return placed;
    }

    /// <summary>금지 구역 단계(step)의 길이(초).</summary>
    public int GetRestrcitFieldDuration(PlayMode playMode, int step)
    {
        FieldRestrictionData data = _restrictions.Find(x => x.playMode == playMode) ?? _restrictions.Find(x => x.playMode == PlayMode.NORMAL);
        if (data == null || data.durations.Count == 0)
            return 0;
        return data.durations[System.Math.Min(step, data.durations.Count - 1)];
    }

    /// <summary>다음 단계가 시작할 때까지 남은 시간(초): 다음 단계의 길이.</summary>
    public int GetNextReducedTime(PlayMode playMode, int step)
    {
        return GetRestrcitFieldDuration(playMode, step + 1);
    }
}
