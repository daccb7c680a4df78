/*
 * Reads the reply to an area or line command: the same envelope keys as the parameter query reply,
 * with Data holding only an operType integer.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class SetAreaLineResultModel
    {
        [JsonProperty("orginalCmd")]
        public string MsgType { get; set; }
        [JsonProperty("status")]
        public int ErrorCode { get; set; }
        [JsonProperty("message")]
        public string ErrorMsg { get; set; }
        [JsonProperty("devIDNO")]
        public string DevId { get; set; }
        [JsonProperty("plateIdNo")]
        public string VehicleNo { get; set; }
        /// <summary>
        /// Unlike QueryJtParamResultModel, Data is not created in a constructor, so a reply without
        /// "data" leaves it null.
        /// </summary>
        [JsonProperty("data")]
        public OperTypeModel Data { get; set; }
    }

    public class OperTypeModel
    {
        [JsonProperty("operType")]
        public int OperType { get; set; }
    }
}
