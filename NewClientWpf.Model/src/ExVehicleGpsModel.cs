using System;

namespace NewClientWpf.Model
{
    /// <summary>
    /// Position and status decoded from the extended (T-Box) GPS report of a device;
    /// DeviceModel.ExtVehiGps holds the latest one.
    /// </summary>
    public class ExVehicleGpsModel
    {
        public string DevId { get; set; }
        public int DevType { get; set; }
        public string DevVersion { get; set; }
        public int CmdType { get; set; }
        public DateTime DevTime { get; set; }
        public bool GpsValid { get; set; }
        public double Lat { get; set; }
        public double Lng { get; set; }
        /// <summary>Last valid position, kept while the fix is invalid.</summary>
        public double LastValidLat { get; set; }
        public double LastValidLng { get; set; }
        public string Speed { get; set; }
        public uint Direction { get; set; }
        public string AlarmInfo { get; set; }
        public string DataInfo { get; set; }
        public string LocationData { get; set; }
        public string ExtendInfo { get; set; }
        public string ObdStatus { get; set; }
        public string ShangHaiLandMark { get; set; }
        public string VehicleData { get; set; }
        public string DriveMotorData { get; set; }
        public string FuelCellData { get; set; }
        public string EngineData { get; set; }
        public string ExtremeValueData { get; set; }
        public string ResdTemperatureData { get; set; }
        public string ResdVoltageData { get; set; }
    }
}
