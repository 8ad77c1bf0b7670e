namespace BlackSurvival.Model
{
    // 팀 매칭이 깨짐 (누가, 시작 후였는지)
    public class MatchingBreakResult
    {
        public string nickname;
        public bool matchingStart;
    }
}
