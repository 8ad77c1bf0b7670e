using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 팀 매칭 대기실 인원 다시 받기
    public class ReloadTeamResult
    {
        public List<Character> characters;
        public int myTeamNumber;
        public Dictionary<long, List<int>> userPerkListMap;
    }
}
