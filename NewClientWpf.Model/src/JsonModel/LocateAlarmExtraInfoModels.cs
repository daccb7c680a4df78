/*
 * Small JSON shapes for alarm extras: a double-valued position under "lng" and "lat", an alarm
 * type, and an info record whose two fields are bytes limited to 0–255.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class Locate
    {
        [JsonProperty("lng")]
        public double Lng { get; set; }
        [JsonProperty("lat")]
        public double Lat { get; set; }
    }
    public class AlarmModel
    {
        [JsonProperty("type")]
        public int AlarmType { get; set; }
    }
    public class ExtraInfoModel
    {
        [JsonProperty("infoType")]
        public byte InfoType { get; set; }
        [JsonProperty("videoAlarms")]
        public byte VideoAlarms { get; set; }
    }
}
