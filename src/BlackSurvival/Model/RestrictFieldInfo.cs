/*
 * Holds a restricted-area update: current and upcoming restricted area codes, remaining counts
 * keyed by area, the step, the seconds left and the night flag. It also carries the character's
 * ability, its stat update, offence, defence, weapon type and weapon value at that moment.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 금지구역 갱신 (해킹 포함) 과 그때의 내 능력치
    public class RestrictFieldInfo
    {
        public List<int> restrictedFieldTypes;
        public List<int> willRestrictFieldTypes;
        public Dictionary<int, int> remainRestrictionCounts;
        public int restrictionFieldStep;
        public int fieldRestrictRemainSec;
        public bool isNight;
        public CharacterAbility characterAbility;
        public CharacterAbility characterStatUpdate;
        public float characterOffence;
        public float characterDefence;
        public AcE_WEAPON_TYPE weaponType;
        public float weaponValue;
    }
}
