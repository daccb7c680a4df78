/*
 * Request for one specific parameter of a single device; ParamId goes out under the "paramId" key
 * as a string, not a number.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class QuerySpecificParamModel : RequestBaseModel
    {
        /// <summary>
        /// 设备ID
        /// </summary>
        [JsonProperty("devIdno")]
        public string DevIdno { get; set; }

        /// <summary>
        /// 指定查询参数Id 0超速报警相关查询  0x043  195
        /// </summary>
        [JsonProperty("paramId")]
        public string ParamId { get; set; }

    }
}
