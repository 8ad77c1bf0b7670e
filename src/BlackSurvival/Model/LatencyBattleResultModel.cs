/*
 * Carries one user's battle-socket latency figures (max, min, average and sample count), the
 * matching ping figures and a disconnect count. The constructor copies each argument into the
 * field of the same name without checking it.
 */
namespace BlackSurvival.Model
{
    // 게임 결과와 함께 보내는 전투 소켓 지연 시간과 핑 기록
    public class LatencyBattleResultModel
    {
        public long userNum;
        public float latencyMax;
        public float latencyMin;
        public float latencyAvg;
        public int latencyCount;
        public long pingMax;
        public long pingMin;
        public long pingAvg;
        public int pingCount;
        public int disconnectCount;

        /// <summary>
        /// Arguments follow field order, with latency as float and ping as long; two arguments of
        /// the same type that are swapped still compile.
        /// </summary>
        public LatencyBattleResultModel(long userNum, float latencyMax, float latencyMin, float latencyAvg, int latencyCount,
            long pingMax, long pingMin, long pingAvg, int pingCount, int disconnectCount)
        {
            this.userNum = userNum;
            this.latencyMax = latencyMax;
            this.latencyMin = latencyMin;
            this.latencyAvg = latencyAvg;
            this.latencyCount = latencyCount;
            this.pingMax = pingMax;
            this.pingMin = pingMin;
            this.pingAvg = pingAvg;
            this.pingCount = pingCount;
            this.disconnectCount = disconnectCount;
        }
    }
}
