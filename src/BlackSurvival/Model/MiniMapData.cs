/*
 * Holds the state of one minimap area, its counts and its icon flags, with checks for permanent
 * restriction and for having nothing to draw.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 미니맵 구역 하나의 상태와 표시할 아이콘
    public class MiniMapData
    {
        public FieldStatus status;
        public int remainRestrictionCount;
        public int userCount;
        public List<long> corpse = new List<long>();
        public List<long> slayers = new List<long>();
        public List<int> mob = new List<int>();
        public int mob_team;
        public bool seekPlace;
        public bool peaceZone;
        public bool noItemSearchZone;
        public bool burnZone;
        public bool octagon;
        public bool dolls;
        public bool torsoPlace;
        public TimeTrailStatus trailStatus;
        public List<FieldStatusSet> fieldStatusSets = new List<FieldStatusSet>();

        // 다시 열리지 않는 금지구역
        public bool IsForeverRestriction()
        {
            // A Ban status counts as permanent only when the remaining restriction count is 0; a
            // positive count means the area is not permanently banned.
            return status == FieldStatus.Ban && remainRestrictionCount == 0;
        }

        // 표시할 스킬 아이콘이 없음
        public bool IsEmpty()
        {
            // userCount and fieldStatusSets are not part of this check. Any new icon field must be
            // added here too, or areas that show only that icon are treated as empty.
            return corpse.Count == 0 && slayers.Count == 0 && mob.Count == 0 && mob_team == 0 && !seekPlace && !peaceZone && !noItemSearchZone
                && !burnZone && !octagon && !dolls && !torsoPlace && trailStatus == TimeTrailStatus.NONE;
        }

        public void InitFieldStatusSet(FieldStatusSet set)
        {
            // Keeps at most one set per skillId: any earlier set with the same skillId is removed,
            // and the new one goes to the end.
            fieldStatusSets.RemoveAll(x => x.skillId == set.skillId);
            fieldStatusSets.Add(set);
        }
    }
}
