/*
 * Maps taxi status JSON with boolean flags for ACC, GNSS validity, service, coordinate encryption,
 * fuel, power, door and vehicle locks, operation limit, load and order. It also holds raw alarm
 * and extra-info strings, a list of platform alarms and an int "vehicleE2H" value.
 * GSensorJsonModel holds three double acceleration values.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace NewClientWpf.Model.JsonModel
{
    public class GSensorJsonModel
    {
        [JsonProperty("xAccValue")]
        public double xAccValue { get; set; }
        [JsonProperty("yAccValue")]
        public double yAccValue { get; set; }
        [JsonProperty("zAccValue")]
        public double zAccValue { get; set; }
    }
    public class TaxiStatusModel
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
        [JsonProperty("vehicleLocked")]
        public bool VehicleLocked { get; set; }
        [JsonProperty("operationLimit")]
        public bool IsOperationLimit { get; set; }
        /// <summary>
        /// The key "vehicleWeight" maps to IsCarry and "vehicleOrder" to IsVehicleOrdered, so these
        /// property names differ from their keys.
        /// </summary>
        [JsonProperty("vehicleWeight")]
        public bool IsCarry { get; set; }
        [JsonProperty("vehicleOrder")]
        public bool IsVehicleOrdered { get; set; }
        [JsonProperty("alarms")]
        public string Alarms { get; set; }
        /// <summary>
        /// Null, not an empty list, when "platAlarms" is missing.
        /// </summary>
        [JsonProperty("platAlarms")]
        public List<PlatformAlarmModel> PlatformAlarms { get; set; }
        [JsonProperty("extraInfos")]
        public string ExtraInfos { get; set; }
        [JsonProperty("vehicleE2H")]
        public int VehicleEmpty2Heavy { get; set; }
    }
}
