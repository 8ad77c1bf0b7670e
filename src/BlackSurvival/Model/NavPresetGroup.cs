/*
 * Holds one preset group's id, number and name together with its NavPreset list, which starts
 * empty.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 내비게이션 프리셋 묶음
    public class NavPresetGroup
    {
        public long groupId;
        public int groupNum;
        public string groupName;
        public List<NavPreset> presets = new List<NavPreset>();
    }
}
