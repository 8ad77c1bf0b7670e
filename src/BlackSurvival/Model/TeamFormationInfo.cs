using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 팀 나누기 (레드/블루 유저 번호)
    public class TeamFormationInfo
    {
        public List<long> redUserNum;
        public List<long> blueUserNum;
    }
}
