using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// Voice keyword alarm group of the extended parameters.
    /// </summary>
    public class VoiceKeywordManagerParams
    {
        [JsonProperty("recordTime")]
        public int RecordTime { get; set; }
    }
}
