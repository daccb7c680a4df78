namespace NewClientWpf.Model
{
    /// <summary>
    /// The state of a JT/T 808 device as pushed by the server, kept as display texts with the flags
    /// and position behind them.
    /// </summary>
    public class JtVehicleStateModel
    {
        public string DevId { get; set; }
        public string PlateNo { get; set; }
        public string PlateColor { get; set; }
        public string SimNum { get; set; }
        /// <summary>1 when the vehicle is in alarm.</summary>
        public int VehicleFlag { get; set; }
        public bool IsReporting { get; set; }
        public string GpsTime { get; set; }
        public string LastValidGpsTime { get; set; }
        public double Longitude { get; set; }
        public double Latitude { get; set; }
        public double LastValidLongitude { get; set; }
        public double LastValidLatitude { get; set; }
        public string Location { get; set; }
        public string Spd { get; set; }
        public string ObdSpd { get; set; }
        public string Mileage { get; set; }
        public string Fuel { get; set; }
        public string Altitude { get; set; }
        public string Angle { get; set; }
        public int Direction { get; set; }
        public int ParkingTime { get; set; }
        public uint NetworkType { get; set; }
        public string VehicleStatus { get; set; }
        public string DevAlarmInfo { get; set; }
        public string DevPlatformAlarmInfo { get; set; }
        public bool IsAccNormal { get; set; }
        public string AccStatus { get; set; }
        public bool IsGnssValid { get; set; }
        public string GnssValidStatus { get; set; }
        public bool IsRunning { get; set; }
        public string RunningStatus { get; set; }
        public bool IsInService { get; set; }
        public string InServiceStatus { get; set; }
        public bool IsLatLngEncrypted { get; set; }
        public string LatLngEncryptedStatus { get; set; }
        public bool IsFuelNormal { get; set; }
        public string FuelStatus { get; set; }
        public bool IsElectricNormal { get; set; }
        public string ElectricStatus { get; set; }
        public bool IsDoorLock { get; set; }
        public string DoorLockStatus { get; set; }
        public bool IsForwardCollisionWarning { get; set; }
        public string ForwardCollisionWarningStatus { get; set; }
        public bool IsOffsetRoadWarning { get; set; }
        public string OffsetRoadWarningStatus { get; set; }
        public string StatusWord { get; set; }
        public string DrivingInfo { get; set; }
        public string ObdStatus { get; set; }
        public string EngineTemperature { get; set; }
        public string EngineVelocity { get; set; }
        public string EtcStatus { get; set; }
        public string ObuStatus { get; set; }
        public string GSensorInfo { get; set; }
        public string LiftStatus { get; set; }
        public string LoadStatus { get; set; }
        public string MixterStatus { get; set; }
        public string RotateStatus { get; set; }
        public string RoadInfoStatus { get; set; }
        public string VehicleSpeedLimitStatus { get; set; }
        public string WheelInfo { get; set; }
        public string JtVehicleType { get; set; }
        public string Company { get; set; }
        public string CompanyInfo { get; set; }
        public string BusinessType { get; set; }
        public string ServiceScope { get; set; }
        public string Province { get; set; }
        public string City { get; set; }
        public string ElectronicWaybill { get; set; }
        public string DriverName { get; set; }
        public string DriverInfo { get; set; }
        public string Drivers { get; set; }
        public string IdNum { get; set; }
        public string Qualification { get; set; }
        public string QualificationOrg { get; set; }
    }
}
