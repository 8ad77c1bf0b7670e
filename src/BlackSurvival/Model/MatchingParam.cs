/*
 * Bundles one user's matching conditions for sending to the matching socket.
 */
namespace BlackSurvival.Model
{
    // 매칭 소켓에 보내는 매칭 조건
    public class MatchingParam
    {
        public long userNum;
        public int rankPoint;
        public PlayMode playMode;
        public int difficulty;
        public string battleSeatKey;
        public string locationCode;
        public bool isTeam;
        public bool isAssigningLeague;

        /// <summary>
        /// Copies its eight arguments into the fields of the same name without validating them;
        /// arguments must follow field order.
        /// </summary>
        public MatchingParam(long userNum, int rankPoint, PlayMode playMode, int difficulty, string battleSeatKey, string locationCode, bool isTeam, bool isAssigningLeague)
        {
            this.userNum = userNum;
            this.rankPoint = rankPoint;
            this.playMode = playMode;
            this.difficulty = difficulty;
            this.battleSeatKey = battleSeatKey;
            this.locationCode = locationCode;
            this.isTeam = isTeam;
            this.isAssigningLeague = isAssigningLeague;
        }
    }
}
