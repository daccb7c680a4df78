using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// commonExtSetJT808Properties request: the extended parameter groups in ExtParams go to every
    /// device listed in DevIds (comma separated).
    /// </summary>
    public class CommonExtParamSetRequest<T> : RequestBaseModel
    {
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }

        [JsonProperty("parameters")]
        public T ExtParams { get; set; }
    }
}
