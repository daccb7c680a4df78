/*
 * Adds to RequestBaseModel a devIdnos JSON field holding device IDs joined by commas.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class VechileReportModel : RequestBaseModel
    {
        /// <summary>
        /// 设备Id，多个以“,”隔开
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIdnos { get; set; }
    }
}
