using Newtonsoft.Json;

namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// Common fields of every request sent to the talk-back (intercom) server: the command name and
    /// the user's session.
    /// </summary>
    public class TalkBackRequestBaseModel
    {
        [JsonProperty("cmd")]
        public string Cmd { get; set; }

        [JsonProperty("session")]
        public string Session { get; set; }
    }
}
