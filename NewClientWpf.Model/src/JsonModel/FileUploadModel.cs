/*
 * Builds a file push request on RequestBaseModel and reads its reply. The property devIdnos is
 * written under the singular key devIdno, so the JSON key and the C# name differ.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class FileUploadModel : RequestBaseModel
    {
        [JsonProperty("devIdno")]
        public string devIdnos { get; set; }

        [JsonProperty("version")]
        public string version { get; set; }

        [JsonProperty("controlFlag")]
        public int controlFlag { get; set; }

        /// <summary>
        /// 下发文件协议类型
        /// </summary>
        [JsonProperty("downProtoca")]
        public int downProtoca { get; set; }

        [JsonProperty("downAddress")]
        public string downAddress { get; set; }

        /// <summary>
        /// filelen is an int, so a length above int.MaxValue cannot be carried in this request.
        /// </summary>
        [JsonProperty("filelen")]
        public int filelen { get; set; }
    }

    /// <summary>
    /// status comes back as a string, so callers compare text, not numbers.
    /// </summary>
    public class FileUploadResultModel
    {
        [JsonProperty("status")]
        public string status { get; set; }

        [JsonProperty("message")]
        public string message { get; set; }

    }
}
