/*
 * Entry window for a battle, read from JSON. Start and expire times are stored as microsecond
 * epoch values, and a flag says whether entry is open. IsEnterableTime checks both the flag and
 * the time range and returns a localized reason when entry is refused.
 */
using Newtonsoft.Json;
using System;

namespace BlackSurvival.Model
{
    public class BattleTime
    {
        [JsonProperty("stm")]
        [JsonConverter(typeof(MicrosecondEpochConverter))]
        public readonly DateTime startTime;

        [JsonProperty("etm")]
        [JsonConverter(typeof(MicrosecondEpochConverter))]
        public readonly DateTime expireTime;

        [JsonProperty("csm")]
        public readonly bool isEnterable;

        public bool IsEnterableTime(out string desc)
        {
            bool result = true;
            desc = string.Empty;

            if (!isEnterable)
            {
                result = false;
                desc = LocalizationDB.Dynamic("입장이 불가능합니다.");
                AcLogger.DebugHighlight("[BattleTime] Status is not enterable");
            }

            // Both bounds are inclusive. This check runs even after the flag check fails, so when
            // both fail desc holds the time message.
            if (DateTime.Now < startTime || DateTime.Now > expireTime)
            {
                result = false;
                desc = LocalizationDB.StringFormat("입장 가능한 시간이 아니에요.");
                AcLogger.DebugHighlight(DateTime.Now.ToString());
                AcLogger.DebugHighlight("[BattleTime] Time is not enterable in range {0} ~ {1}", startTime, expireTime);
            }

            return result;
        }
    }
}
