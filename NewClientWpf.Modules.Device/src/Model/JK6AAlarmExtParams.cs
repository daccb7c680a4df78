using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// Extended parameters holding the voice keyword alarm group.
    /// </summary>
    public class JK6AAlarmExtParams
    {
        [JsonProperty("voiceKeywordManagerParams")]
        public VoiceKeywordManagerParams AlarmParams { get; set; } = new VoiceKeywordManagerParams();
    }
}
