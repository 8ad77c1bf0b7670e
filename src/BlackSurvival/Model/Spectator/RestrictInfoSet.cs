/*
 * Holds a restricted-area snapshot for spectators: warned and banned field lists, remaining counts
 * per field, and a remaining-seconds value.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model.Spectator
{
    // 관전 중 금지구역 정보
    public class RestrictInfoSet
    {
        public List<int> warnFieldList;
        public List<int> banFieldList;
        public Dictionary<int, int> remainRestrictionCounts;
        public long fieldRestrictRemainSec;
    }
}
