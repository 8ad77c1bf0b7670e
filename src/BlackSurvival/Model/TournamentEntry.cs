namespace BlackSurvival.Model
{
    // 토너먼트 참가 기록 한 단계
    public class TournamentEntry
    {
        public int stage;
        public int ranking;
        public LeagueBorder leagueBorder;
        public int tournamentMode;
    }
}
