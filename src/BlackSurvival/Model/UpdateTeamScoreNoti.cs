/*
 * Holds the current red and blue team scores in one notice.
 */
namespace BlackSurvival.Model
{
    public class UpdateTeamScoreNoti
    {
        public int scoreRed;
        public int scoreBlue;
    }
}
