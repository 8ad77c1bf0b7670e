using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 팀 대기실 인원 변경
    public class ChangeTeamUserNoti
    {
        public List<Character> characters;
    }
}
