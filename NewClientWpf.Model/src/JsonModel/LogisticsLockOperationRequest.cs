/*
 * Request body for locking or unlocking logistics locks. It holds a semicolon-separated device ID
 * list under "devIdnos" and a nested "dataInfo" object with the operation type, serial number and
 * password.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class LogisticsLockOperationRequest : RequestBaseModel
    {
        /// <summary>
        /// 需要开关锁的ID号，以英文分号分隔（；）
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }

        /// <summary>
        /// 上锁或者解锁参数
        /// </summary>
        [JsonProperty("dataInfo")]
        public LogisticsOperationCondition DataInfo { get; set; }
    }
    /// <summary>
    /// Serialized as the nested "dataInfo" object. Nothing here checks OperType, so values other
    /// than 1 and 2 are sent as given.
    /// </summary>
    public class LogisticsOperationCondition
    {
        /// <summary>
        /// 锁/解锁操作类型，1：上锁，2：解锁, 其他都是未知类型
        /// </summary>
        [JsonProperty("type")]
        public int OperType { get; set; }

        /// <summary>
        /// 指示的数量不超过31个并不与其他相同
        /// </summary>
        [JsonProperty("serialNumber")]
        public string SerialNumber { get; set; }

        /// <summary>
        /// 解锁时密码
        /// </summary>
        [JsonProperty("password")]
        public string Password { get; set; }
    }
}
