/*
 * Keeps a map from field number to MiniMapData. An entry is created on the first set and updated
 * in place afterwards, and reads return null for fields never set.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 맵의 모든 구역 상태 (구역 번호 -> 상태)
    public class FieldInformation
    {
        public Dictionary<int, MiniMapData> fieldInfos = new Dictionary<int, MiniMapData>();
        /// <summary>
        /// Changed only through UseRader.
        /// </summary>
        public bool isRader;

        public void SetFieldInfo(int fieldType, FieldStatus status, int remainRestrictionCount)
        {
            MiniMapData data;
            // Reusing an existing entry keeps its other MiniMapData fields, and any reference held
            // elsewhere sees the update.
            if (!fieldInfos.TryGetValue(fieldType, out data))
            {
                data = new MiniMapData();
                fieldInfos[fieldType] = data;
            }
            data.status = status;
            data.remainRestrictionCount = remainRestrictionCount;
        }

        public MiniMapData GetFieldData(int fieldType)
        {
            MiniMapData data;
            return fieldInfos.TryGetValue(fieldType, out data) ? data : null;
        }

        public bool IsForeverRestriction(int fieldType)
        {
            MiniMapData data = GetFieldData(fieldType);
            // A field that was never set counts as not permanently restricted.
            return data != null && data.IsForeverRestriction();
        }

        public void UseRader(bool use)
        {
            isRader = use;
        }
    }
}
