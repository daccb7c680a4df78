using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// One keyword of AddDevKeyWordsRequest.
    /// </summary>
    public class KeyWordItem
    {
        [JsonProperty("id")]
        public uint Id { get; set; }

        [JsonProperty("alarmType")]
        public int AlarmType { get; set; }

        [JsonProperty("alarmLevel")]
        public int AlarmLevel { get; set; }

        [JsonProperty("keyword")]
        public string Keyword { get; set; }

        [JsonProperty("ttsText")]
        public string TtsText { get; set; }
    }
}
