/*
 * Request body for one device's area trace report, adding the device ID as "devIdno" and a single
 * day as "date" to the base request fields.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class AreaTraceReportSingleVehicleRequestModel : RequestBaseModel
    {
        /// <summary>
        /// 车辆设备ID编号
        /// </summary>
        [JsonProperty("devIdno")]
        public string DevId { get; set; }

        /// <summary>
        /// 查询的日期时间（例：18年1月25日，则输入"2018-01-25"）
        /// </summary>
        [JsonProperty("date")]
        public string Date { get; set; }
    }
}
