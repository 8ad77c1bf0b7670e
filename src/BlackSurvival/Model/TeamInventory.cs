using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 팀 공용 가방 (팀원마다 한 칸)
    public class TeamInventory
    {
        public List<TeamInvenBox> items;
    }
}
