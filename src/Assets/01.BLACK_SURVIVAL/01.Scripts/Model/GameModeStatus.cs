/*
 * Stores a game mode's status and its active window, read from JSON with microsecond epoch
 * timestamps.
 */
using System;
using Newtonsoft.Json;

namespace BlackSurvival.Model
{
    public class GameModeStatus
    {
        [JsonProperty("bmd")]
        public int mode;
        [JsonProperty("gst")]
        public GameStatus status;
        [JsonProperty("bdtm")]
        [JsonConverter(typeof(MicrosecondEpochConverter))]
        public DateTime beginDtm;
        [JsonProperty("edtm")]
        [JsonConverter(typeof(MicrosecondEpochConverter))]
        public DateTime endDtm;

        /// <summary>
        /// Returns false only while local DateTime.Now lies in [beginDtm, endDtm); the end instant
        /// itself counts as expired.
        /// </summary>
        public bool IsExpired()
        {
            if (beginDtm <= DateTime.Now &&
                DateTime.Now < endDtm)
            {
                return false;
            }
            return true;
        }

    }
}
