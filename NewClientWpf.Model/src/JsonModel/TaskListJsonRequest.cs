using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// 任务请求参数
    /// </summary>
    public class TaskListJsonRequest
    {
        /// <summary>
        /// 文件ID
        /// </summary>
        [JsonProperty("fileID")]
        public int FileId { get; set; }
    }
}
