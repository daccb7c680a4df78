/*
 * Query request for the server's driver library. It filters by faceId, name or certificate and
 * pages with page and count, on top of the RequestBaseModel members.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// 从服务端查询司机身份信息库请求模型
    /// </summary>
    public class QueryDriverInfoLibraryModel : RequestBaseModel
    {
        [JsonProperty("faceId")]
        public string FaceId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("certificate")]
        public string Certificate { get; set; }

        /// <summary>
        /// Page and Count default to 0 when the caller does not set them.
        /// </summary>
        [JsonProperty("page")]
        public int Page { get; set; }

        /// <summary>
        /// 通报每页多少条记录
        /// </summary>
        [JsonProperty("count")]
        public int Count { get; set; }

        /// <summary>
        /// 1：某张图片，2：底图，3：身份证正面图，4：身份证反面图
        /// </summary>
        [JsonProperty("pictureAttr")]
        public int pictureAttr { get; set; }
    }
}
