/*
 * Holds a device model name read from the JSON key dvm.
 */
using Newtonsoft.Json;

namespace BlackSurvival.Model
{
    public class DisplayCutoutInfo
    {
        [JsonProperty("dvm")]
        public string deviceModel;
    }
}
