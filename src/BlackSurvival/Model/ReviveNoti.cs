/*
 * Holds the revived character, the revive time, its area and the night flag, along with the map's
 * restriction lists, counts, step and seconds left, and the active status effects.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 내가 부활함: 내 상태와 맵 상황
    public class ReviveNoti
    {
        public FieldCharacter me;
        public float reviveTime;
        public int fieldType;
        public bool isNight;
        public int fieldRestrictRemainSec;
        public List<int> restrictedFieldTypes;
        public List<int> willRestrictFieldTypes;
        public Dictionary<int, int> remainRestrictionCounts;
        public int restrictionFieldStep;
        public List<StatusEffect> skillEffects;
    }
}
