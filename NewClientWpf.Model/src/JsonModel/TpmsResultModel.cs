/*
 * Reply to a tyre-pressure request. The "status" code lands in ErrorCode and "orginalCmd" in
 * MsgType, device identity fields follow, and the readings are read from "data" into a
 * TpmsParamsModel.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class TpmsResultModel
    {
        [JsonProperty("orginalCmd")]
        public string MsgType { get; set; }

        //返回状态码
        [JsonProperty("status")]
        public int ErrorCode { get; set; }

        [JsonProperty("message")]
        public string ErrorMsg { get; set; }

        //透传设备ID
        [JsonProperty("devIDNO")]
        public string DevId { get; set; }

        //透传设备的设备名称
        [JsonProperty("device")]
        public string Device { get; set; }

        //透传设备的车牌号
        [JsonProperty("plateIdNo")]
        public string VehicleNo { get; set; }

        // 胎压
        [JsonProperty("data")]
        public TpmsParamsModel Tpms {get;set;}
    }
}
