/*
 * Holds a request to enter a tournament: its type, league border, stage and battle options.
 */
namespace BlackSurvival.Model
{
    // 토너먼트 입장 요청
    public class TournamentEnter
    {
        public int tournamentType;
        public LeagueBorder leagueBorder;
        public int stage;
        public BattleOptionParam BattleOptionParam;
    }
}
