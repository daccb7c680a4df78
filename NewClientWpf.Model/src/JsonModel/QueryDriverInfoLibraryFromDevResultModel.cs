/*
 * Reads a device's answer to a driver library query: status, message, the plate key, and a data
 * block with a count and a list of face ids. Both constructors create their nested objects, so
 * data and data.items exist after construction and stay empty when the JSON omits them. An
 * explicit null in the JSON still replaces them.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class QueryDriverInfoLibraryFromDevResultModel
    {
        public QueryDriverInfoLibraryFromDevResultModel()
        {
            data = new QueryDriverInfoLibraryFromDevData();
        }

        [JsonProperty("plateIdNo")]
        public string PlateIdNo { get; set; }

        /// <summary>
        /// 指令回复状态(0:成功;1:失败)
        /// </summary>
        [JsonProperty("status")]
        public string status { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        /// <summary>
        /// 数据结果
        /// </summary>
        [JsonProperty("data")]
        public QueryDriverInfoLibraryFromDevData data { get; set; }
    }

    /// <summary>
    /// data结构
    /// </summary>
    public class QueryDriverInfoLibraryFromDevData
    {
        public QueryDriverInfoLibraryFromDevData()
        {
            items = new List<FaceIdItems>();
        }
        /// <summary>
        /// 系统中现有的司机信息个数
        /// </summary>
        [JsonProperty("count")]
        public int Count { get; set; }

        /// <summary>
        /// 司机信息列表
        /// </summary>
        [JsonProperty("items")]
        public List<FaceIdItems> items { get; set; }
    }

    public class FaceIdItems
    {
        [JsonProperty("faceId")]
        public string FaceId { get; set; }
    }
}
