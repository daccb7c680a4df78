/*
 * Request body for a batch vehicle-control command: a device id string plus a list of type and
 * parameter pairs; the constructor starts the list empty so entries can be added at once.
 */
using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace NewClientWpf.Model.JsonModel
{
    public class Jt2019VehicleControlModel : RequestBaseModel
    {
        public Jt2019VehicleControlModel()
        {
            ControlParams = new List<VehicleControlParam>();
        }

        [JsonProperty("devIdnos")]
        public string devIdnos { get; set; }

        /// <summary>
        /// Set on its own; nothing here derives it from the number of entries in ControlParams.
        /// </summary>
        [JsonProperty("controlCount")]
        public int controlCount { get; set; }

        /// <summary>
        /// Serialized under "controlType", and each entry becomes an object with typeId and param.
        /// </summary>
        [JsonProperty("controlType")]
        public List<VehicleControlParam> ControlParams { get; set; }
    }

    public class VehicleControlParam
    {
        [JsonProperty("typeId")]
        public int TypeId { get; set; }

        [JsonProperty("param")]
        public int Param { get; set; }
    }
}
