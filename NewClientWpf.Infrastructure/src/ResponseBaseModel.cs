using Newtonsoft.Json;

namespace NewClientWpf.Infrastructure
{
    /// <summary>
    /// Common fields of a server reply: the result code ("status", 0 is success), its text and the
    /// crc32 echoed from the request.
    /// </summary>
    public class ResponseBaseModel
    {
        [JsonProperty("status")]
        public int ErrorCode { get; set; }

        [JsonProperty("message")]
        public string ErrorMsg { get; set; }

        [JsonProperty("crc32")]
        public uint Crc32 { get; set; }
    }
}
