/*
 * UserRecord is a plain record that Newtonsoft fills from abbreviated JSON keys. It has no
 * methods, and fieldShift is the only long; every other count is an int.
 */
using Newtonsoft.Json;

namespace BlackSurvival.Model
{
    public class UserRecord
    {
        [JsonProperty("unm")]
        public int userNum;
        [JsonProperty("btl")]
        public int battle;
        [JsonProperty("hrr")]
        public int highRankRate;
        [JsonProperty("avg")]
        public int averageRank;
        [JsonProperty("win")]
        public int win;
        [JsonProperty("hss")]
        public int hackingSuccess;
        [JsonProperty("ckl")]
        public int characterKill;
        [JsonProperty("dea")]
        public int death;
        [JsonProperty("fst")]
        public long fieldShift;
        [JsonProperty("cps")]
        public int characterPurchase;
    }
}
