using Newtonsoft.Json;

namespace NetworkCommonLib
{
    /// <summary>
    /// 内存映射文件数据
    /// </summary>
    public class MappedFileJsonModel
    {
        /// <summary>
        /// 内存映射文件大小
        /// </summary>
        [JsonProperty("DataLen")]
        public int DataLen { get; set; }

        /// <summary>
        /// 内存映射文件名称
        /// </summary>
        [JsonProperty("MappedFileName")]
        public string MappedFileName { get; set; }

        /// <summary>
        /// 互斥体名称
        /// </summary>
        [JsonProperty("MutexName")]
        public string MutexName { get; set; }
    }
}
