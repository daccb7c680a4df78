/*
 * Reads a login response: the "data" array lists devices, each with its ID, an online code and a
 * peripheral protocol number, on top of the ResponseBaseModel fields.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model.JsonModel
{
    public class LoginResponseModel : ResponseBaseModel
    {
        /// <summary>
        /// Nothing creates this list up front, so it is null when the response has no "data"
        /// member.
        /// </summary>
        [JsonProperty("data")]
        public List<DevOnOrOfflineModel> DevOnOrOfflineModels { get; set; }
    }

    public class DevOnOrOfflineModel
    {
        /// <summary>
        ///   设备编号
        /// </summary>
        [JsonProperty("devIdNo")]
        public string DevIdNo { get; set; }

        /// <summary>
        ///   在线返回：0、1、2 ; 离线：5；非法用户：-2
        /// </summary>
        [JsonProperty("online")]
        public int Online { get; set; }

        [JsonProperty("peripheralProtocol")]
        public int PeripheralProtocol { get; set; }
    }
}
