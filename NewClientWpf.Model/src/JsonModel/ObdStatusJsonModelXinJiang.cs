/*
 * Maps an OBD status report in which every field is nullable, so a key absent from the message
 * stays null and can be told apart from a reported zero. The coolant and oil temperatures are
 * signed, and the other readings are unsigned.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class ObdStatusJsonModelXinJiang
    {
        [JsonProperty("engineCoolantTemp")]
        public int? EngineCoolantTemp { get; set; }
        [JsonProperty("engineRPM")]
        public uint? EngineRPM { get; set; }
        [JsonProperty("vehicleSpeed")]
        public uint? VehicleSpeed { get; set; }
        [JsonProperty("throttlePosition")]
        public uint? ThrottlePosition { get; set; }
        [JsonProperty("fuelTankLevel")]
        public uint? FuelTankLevel { get; set; }
        [JsonProperty("relAccelPedalPos")]
        public uint? RelAccelPedalPos { get; set; }
        [JsonProperty("engineOilTemp")]
        public int? EngineOilTemp { get; set; }
        [JsonProperty("engineFuelRate")]
        public uint? EngineFuelRate { get; set; }
        [JsonProperty("fuelSystemPercentageUse")]
        public uint? FuelSystemPercentageUse { get; set; }
        [JsonProperty("odometer")]
        public uint? Odometer { get; set; }
    }
}
