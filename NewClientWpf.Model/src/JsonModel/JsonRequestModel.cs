/*
 * Small device request bodies. One carries a device id and request type. The other carries a
 * device id, a sub-message type and a nested "Data" object with an operation type.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class JsonRequestModel
    {
        [JsonProperty("DevIDNO")]
        public string DevId { get; set; }
        [JsonProperty("ReqType")]
        public int ReqType { get; set; }
    }

    public class JsonRequestExModel
    {
        [JsonProperty("DevIDNO")]
        public string DevId         { get; set; }
        [JsonProperty("SubMsgType")]
        public int SubMsgType       { get; set; }
        [JsonProperty("Data")]
        public JsonRequestData Data { get; set; }
        public JsonRequestExModel()
        {
            // Data is created up front, so a new request serializes with a "Data" object holding
            // OptType 0 instead of null.
            Data = new JsonRequestData();
        }
    }

    public class JsonRequestData
    {
        [JsonProperty("OptType")]
        public int OptType { get; set; }
        public JsonRequestData()
        {
        }
    }
}
