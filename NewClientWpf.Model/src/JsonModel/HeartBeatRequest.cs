/*
 * Keep-alive request whose constructor presets Cmd, so a new instance serializes as
 * {"cmd":"heartBeat"}.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class HeartBeatRequest
    {
        public HeartBeatRequest()
        {
            Cmd = "heartBeat";
        }
        [JsonProperty("cmd")]
        public string Cmd { get; set; }
    }
}
