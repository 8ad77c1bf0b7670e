/*
 * Holds per-record values and completed type indices; createRecord must run before
 * RecordCompletions is read, and it turns the index list into a flag array sized by the
 * record-type enum.
 */
using System;
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 실험체 기록(일지): 기록 종류(AcE_RECORD_TYPE)별 누적 값과 달성 여부
    public class CharacterRecord
    {
        public List<long> values;
        public List<int> completedTypes;

        public bool[] RecordCompletions { get; private set; }

        public void createRecord()
        {
            RecordCompletions = new bool[Enum.GetValues(typeof(AcUIL_CharacterDetail_Story_Popup.AcE_RECORD_TYPE)).Length];
            if (completedTypes == null)
                return;
            foreach (int type in completedTypes)
            {
                // Indices outside the array, such as -1, are dropped silently.
                if (type >= 0 && type < RecordCompletions.Length)
                    RecordCompletions[type] = true;
            }
        }

        // format: {0} 현재 값, {1} 목표 값
        public string GetString(int index, int factor, string format)
        {
            // For values[2] = 7 and factor 5, Min caps the value at 5, so "{0}/{1}" gives "5/5";
            // an index past the list end gives 0.
            long value = values != null && index < values.Count ? values[index] : 0;
            return string.Format(format, Math.Min(value, factor), factor);
        }
    }
}
