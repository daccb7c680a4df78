using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// A web socket request about one device: Cmd names the query (fault codes, oil calibration).
    /// </summary>
    public class QueryDeviceRequest : RequestBaseModel
    {
        [JsonProperty("devIdno")]
        public string DevId { get; set; }
    }
}
