using System;

namespace NewClientWpf.Model
{
    /// <summary>
    /// The latest state of a device as read from the server (GPSVehicleState_S or the JSON status):
    /// position in millionths of a degree, speed, mileage, fuel, the status words and the extended
    /// readings.
    /// </summary>
    public class VehicleStateModel
    {
        public string DevId { get; set; }
        public DateTime GpsTime { get; set; }
        public DateTime LastValidGpsTime { get; set; }
        /// <summary>Millionths of a degree.</summary>
        public int Longitude { get; set; }
        /// <summary>Millionths of a degree.</summary>
        public int Latitude { get; set; }
        public int LastValidLongitude { get; set; }
        public int LastValidLatitude { get; set; }
        public int MapLongitude { get; set; }
        public int MapLatitude { get; set; }
        public uint MapType { get; set; }
        public long Altitude { get; set; }
        public uint Direction { get; set; }
        /// <summary>Tenths of km/h.</summary>
        public uint Speed { get; set; }
        /// <summary>Mileage in metres.</summary>
        public uint LiCheng { get; set; }
        /// <summary>Fuel in tenths of a litre.</summary>
        public uint YouLiang { get; set; }
        /// <summary>Seconds parked.</summary>
        public long nParkTime { get; set; }
        public uint GpsStatus { get; set; }
        public uint AccSattus { get; set; }
        public uint OilStatus { get; set; }
        public uint ElectricStatus { get; set; }
        public uint DoorLockStatus { get; set; }
        public uint SleepState { get; set; }
        public uint OperationState { get; set; }
        public uint NetworkType { get; set; }
        public uint UcCarry { get; set; }
        public uint ObdSpeed { get; set; }
        public uint ObdRpm { get; set; }
        /// <summary>The raw status words.</summary>
        public uint[] uiStatus { get; set; }
        public short[] temperatureSensors { get; set; }
        public double[] ExTemps { get; set; }
        public bool HasHumidity { get; set; }
        public double[] Humidity { get; set; }
        public string AlarmInfo { get; set; }
        public string Location { get; set; }
        public uint? MirrorRecordStatus { get; set; }
        public string MirrorRecordStatusDesc { get; set; }
        public uint? SubRecordStatus { get; set; }
        public string SubRecordStatusDesc { get; set; }
        public bool HasHodp { get; set; }
        public double GnssHdop { get; set; }
        public int GnssSatelliteCount { get; set; }
        public int GnssAntennaStatus { get; set; }
        public int SatePosStatus { get; set; }
        public int HwStatus { get; set; }
        public int HwStatusMask { get; set; }
        public string Iccid { get; set; }
        public GSensorModel GSensor { get; set; }
    }
}
