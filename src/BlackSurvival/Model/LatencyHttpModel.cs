/*
 * Carries one user's HTTP timing figures and ping figures as max, min, average and count. The
 * constructor copies each argument into its field unchanged.
 */
namespace BlackSurvival.Model
{
    // 서버로 보내는 HTTP 지연 시간과 핑 기록
    public class LatencyHttpModel
    {
        public long userNum;
        public int httpMax;
        public int httpMin;
        public int httpAvg;
        public int httpCount;
        public long pingMax;
        public long pingMin;
        public long pingAvg;
        public int pingCount;

        /// <summary>
        /// HTTP values are ints and ping values are longs; arguments must follow field order.
        /// </summary>
        public LatencyHttpModel(long userNum, int httpMax, int httpMin, int httpAvg, int httpCount, long pingMax, long pingMin, long pingAvg, int pingCount)
        {
            this.userNum = userNum;
            this.httpMax = httpMax;
            this.httpMin = httpMin;
            this.httpAvg = httpAvg;
            this.httpCount = httpCount;
            this.pingMax = pingMax;
            this.pingMin = pingMin;
            this.pingAvg = pingAvg;
            this.pingCount = pingCount;
        }
    }
}
