/*
 * Holds a device reply. orginalCmd names the command being answered, status and message become
 * ErrorCode and ErrorMsg, and the payload under data is read into DsmParamsModel.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// 疲劳驾驶检测参数，底层返回
    /// </summary>
    public class DsmResultModel 
    {
        /// <summary>
        /// The key spelling orginalCmd must match the JSON exactly; changing it here would stop
        /// MsgType from being filled.
        /// </summary>
        [JsonProperty("orginalCmd")]
        public string MsgType { get; set; }

        [JsonProperty("status")]
        public int ErrorCode { get; set; }

        [JsonProperty("message")]
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 设备标识
        /// </summary>
        [JsonProperty("devIDNO")]
        public string DevId { get; set; }

        /// <summary>
        /// 设备编号
        /// </summary>
        [JsonProperty("device")]
        public string Device { get; set; }

        [JsonProperty("plateIdNo")]
        public string VehicleNo { get; set; }

        [JsonProperty("data")]
        public DsmParamsModel Dsm { get; set; }
    }
}
