using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 팀 매칭 준비: 방과 모인 유저들
    public class PrepareMatchingResult
    {
        public string roomKey;
        public List<MatchingUser> matchingUserList;
    }
}
