/*
 * JSON body that lists devices whose SIM numbers are to be changed, one SimItem per device under
 * "DevList".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class SimItem
    {
        [JsonProperty("DevIDNO")]
        public string DevIDNO { get; set; }

        [JsonProperty("DevSimNum")]
        public string DevSimNum { get; set; }
    }

    public class ModifySimModel
    {
        [JsonProperty("DevList")]
        public List<SimItem> SimItems { get; set; }
        /// <summary>
        /// The list starts empty, so items can be added at once.
        /// </summary>
        public ModifySimModel()
        {
            SimItems = new List<SimItem>();
        }
    }
}
