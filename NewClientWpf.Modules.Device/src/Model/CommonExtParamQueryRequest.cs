using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// commonExtQueryJT808Properties request: ParamIds names the extended parameter groups to read
    /// (1 hardware, 2 epidemic, 3 voice keyword); the reply holds them under data.parameters.
    /// </summary>
    public class CommonExtParamQueryRequest : RequestBaseModel
    {
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }

        [JsonProperty("paramIds")]
        public string ParamIds { get; set; }
    }
}
