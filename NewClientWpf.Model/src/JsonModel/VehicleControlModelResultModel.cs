/*
 * Reply to a vehicle-control request, read as a status string and a message string.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class VehicleControlModelResultModel
    {
        [JsonProperty("status")]
        public string status { get; set; }

        [JsonProperty("message")]
        public string message { get; set; }
    }
}
