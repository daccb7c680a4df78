using Newtonsoft.Json;

namespace MIVOMEX.Service.Model
{
    /// <summary>
    /// One operator log entry as sent to the server; the JsonProperty names are the wire keys, so
    /// renaming a C# property does not change the JSON, but changing an attribute string does.
    /// DevId goes out as "DevIDNO".
    /// </summary>
    public class UserLogJsonModel
    {
        /// <summary>
        /// 操作主类型
        /// </summary>
        [JsonProperty("MainType")]
        public int MainType { get; set; }

        /// <summary>
        /// 操作小类型
        /// </summary>
        [JsonProperty("SubType")]
        public int SubType { get; set; }

        /// <summary>
        /// 设备ID
        /// </summary>
        [JsonProperty("DevIDNO")]
        public string DevId { get; set; }

        /// <summary>
        /// 参数1
        /// </summary>
        [JsonProperty("Param1")]
        public string Param1 { get; set; }

        /// <summary>
        /// 参数2
        /// </summary>
        [JsonProperty("Param2")]
        public string Param2 { get; set; }

        /// <summary>
        /// 参数3
        /// </summary>
        [JsonProperty("Param3")]
        public string Param3 { get; set; }

        /// <summary>
        /// 参数4
        /// </summary>
        [JsonProperty("Param4")]
        public string Param4 { get; set; }

        /// <summary>
        /// 来源类型
        /// </summary>
        [JsonProperty("SourceType")]
        public int SourceType { get; set; }

        /// <summary>
        /// 其他信息
        /// </summary>
        [JsonProperty("Remark")]
        public string Remark { get; set; }
    }
}
