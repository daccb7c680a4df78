/*
 * Envelope for every socket message: Token selects the session's socket and callback, and MsgType
 * holds a CommandType code. Data and Result carry nested JSON strings, such as a serialized
 * HostModel or ErrorMsg.
 */
using Newtonsoft.Json;

namespace NetworkCommonLib
{
    public class NetMessage
    {
        [JsonProperty("Token")]
        public int Token { get; set; }

        [JsonProperty("MsgType")]
        public int MsgType { get; set; }

        [JsonProperty("Data")]
        public string Data { get; set; }

        [JsonProperty("Result")]
        public string Result { get; set; }
    }

    public class ErrorMsg
    {
        [JsonProperty("Result")]
        public bool Result { get; set; }

        [JsonProperty("ErrorCode")]
        public int ErrorCode { get; set; }

        [JsonProperty("Msg")]
        public string Msg { get; set; }
    }
}
