/*
 * Holds a league's tournament state: its border, participant count and total reward.
 */
namespace BlackSurvival.Model
{
    // 토너먼트 리그 현황
    public class TournamentState
    {
        public LeagueBorder LeagueBorder;
        public int participantCount;
        public long totalReward;
    }
}
