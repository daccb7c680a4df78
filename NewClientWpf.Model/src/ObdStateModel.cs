namespace NewClientWpf.Model
{
    /// <summary>
    /// OBD readings of a vehicle; a reading the device did not report stays null.
    /// </summary>
    public class ObdStateModel
    {
        public uint? Speed { get; set; }
        public uint? EngineRpm { get; set; }
        public uint? BatteryVol { get; set; }
        public uint? TotalMileage { get; set; }
        public uint? OdometerReading { get; set; }
        public uint? FaultMileage { get; set; }
        public uint? Fuel { get; set; }
        public uint? TotalFuel { get; set; }
        public uint? FuelSpd { get; set; }
        public int? CoolTemp { get; set; }
        public int? EngineTemp { get; set; }
        public uint? EngineLoad { get; set; }
        public uint? EngineRunTime { get; set; }
        public uint? ThrottlePos { get; set; }
        public uint? TpsPos { get; set; }
        public int? FuelPressure { get; set; }
        public uint? InputFlow { get; set; }
        public uint? InputPressure { get; set; }
        public int? InputTemp { get; set; }
        public uint? BrakeTimes { get; set; }
    }
}
