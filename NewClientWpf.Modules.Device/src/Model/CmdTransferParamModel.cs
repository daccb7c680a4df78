using Newtonsoft.Json;
using System.Collections.Generic;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// The device tree handed to the parameter and upgrade tools in a JSON file; they read it
    /// as their DataObjModel ("device", "group").
    /// </summary>
    public class CmdTransferParamModel
    {
        [JsonProperty("device")]
        public List<DeviceTransferModel> Devices { get; set; }

        [JsonProperty("group")]
        public List<GroupTransferModel> Groups { get; set; }
    }
}
