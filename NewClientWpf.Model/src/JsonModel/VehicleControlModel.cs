/*
 * Request body for a single vehicle control: the target devices in devIdnos and one numeric
 * control code.
 */
using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class VehicleControlModel : RequestBaseModel
    {
        [JsonProperty("devIdnos")]
        public string devIdnos { get; set; }

        /// <summary>
        /// 1：断油电,0：正常
        /// </summary>
        [JsonProperty("controlCode")]
        public int controlCode { get; set; }
    }
}
