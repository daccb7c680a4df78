/*
 * Maps track status JSON with the first seven flags and the alarm, platform-alarm and extra-info
 * fields of TaxiStatusModel, without the taxi-only lock, limit, load, order and "vehicleE2H"
 * fields. Alarms and ExtraInfos stay unparsed strings, and PlatformAlarms is null when
 * "platAlarms" is absent.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace NewClientWpf.Model.JsonModel
{
    public class TrackStatusModel
    {
        [JsonProperty("accOn")]
        public bool AccOn { get; set; }
        [JsonProperty("gnssValid")]
        public bool GnssValid { get; set; }
        [JsonProperty("inService")]
        public bool InService { get; set; }
        [JsonProperty("latLngEncrypted")]
        public bool LatLngEncrypted { get; set; }
        [JsonProperty("fuelNormal")]
        public bool FuelNormal { get; set; }
        [JsonProperty("electricNormal")]
        public bool ElectricNormal { get; set; }
        [JsonProperty("doorLocked")]
        public bool DoorLocked { get; set; }
        [JsonProperty("alarms")]
        public string Alarms { get; set; }
        [JsonProperty("platAlarms")]
        public List<PlatformAlarmModel> PlatformAlarms { get; set; }
        [JsonProperty("extraInfos")]
        public string ExtraInfos { get; set; }
        
    }
}
