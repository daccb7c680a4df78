using System.Collections.Generic;
using NewClientWpf.Infrastructure;

using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    //所有轨迹类的共同返回对象
    public class GetTraceResponseModel : ResponseBaseModel
    {
        /// <summary>
        /// 轨迹总数
        /// </summary>
        [JsonProperty("totalRecord")]
        public int TotalRecord { get; set; }

        /// <summary>
        /// 是否压缩过
        /// </summary>
        [JsonProperty("isCompress")]
        public int IsCompress { get; set; }

        /// <summary>
        /// 轨迹数据JSON的集合，其他JSON数据，暂时用不到，不定义
        /// </summary>
        [JsonProperty("data")]
        public List<TraceModel> TraceModels { get; set; }
    }
}
