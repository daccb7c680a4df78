using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// commonExtGetTerminalInfo / commonExtGetTerminalState request: the terminal reports its
    /// information or working state under data.
    /// </summary>
    public class CommonExtGetTerminalInfoRequest : RequestBaseModel
    {
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }
    }
}
