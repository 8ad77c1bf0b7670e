/*
 * A Json.NET converter that applies only to DateTime and turns server times, given as microseconds
 * since the Unix epoch in UTC, into local time and back.
 */
using System;
using Newtonsoft.Json;

namespace BlackSurvival.Model
{
    // 서버의 시각(1970-01-01 UTC 부터의 마이크로초) <-> 로컬 DateTime
    public class MicrosecondEpochConverter : JsonConverter
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(DateTime);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.Value == null)
                return default(DateTime);
            if (reader.Value is DateTime)
                return ((DateTime)reader.Value).ToLocalTime();
            long microseconds = Convert.ToInt64(reader.Value);
            // One tick is 100 ns, so microseconds times 10 gives ticks; for example, 1,500,000
            // gives 1.5 seconds after the epoch.
            return Epoch.AddTicks(microseconds * 10).ToLocalTime();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Converts to UTC before subtracting, and dividing ticks by 10 drops any precision
            // finer than a microsecond.
            writer.WriteValue((((DateTime)value).ToUniversalTime() - Epoch).Ticks / 10);
        }
    }
}
