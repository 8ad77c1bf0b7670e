namespace BlackSurvival.Model
{
    // 매칭 완료: 들어갈 방
    public class MatchingResult
    {
        public string roomKey;
        public string host;
    }
}
