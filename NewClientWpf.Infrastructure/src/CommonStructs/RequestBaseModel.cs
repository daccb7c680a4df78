using Newtonsoft.Json;

namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// Common fields of every request sent on the server websocket. Cmd names the command, Session
    /// is filled in by the net service before sending, and a nonzero Crc32 tags the request so its
    /// reply (which echoes "crc32") reaches the caller's callback.
    /// </summary>
    public class RequestBaseModel
    {
        [JsonProperty("cmd")]
        public string Cmd { get; set; }

        [JsonProperty("session")]
        public string Session { get; set; }

        [JsonProperty("crc32")]
        public uint Crc32 { get; set; }
    }
}
