using System;

namespace NewClientWpf.Modules.TrackSideBar.Model
{
    /// <summary>
    /// One track point as kept in the GpsDataCache file: the plain values of a TrackModel, copied
    /// by name both ways (DiffMemberClone). The background colour is rebuilt from VehicleStatus and
    /// IsbBatch when the file is played again.
    /// </summary>
    public class TrackCacheModel
    {
        public int Id { get; set; }
        public int RowIndex { get; set; }
        public string DevId { get; set; }
        public string VehicleNo { get; set; }
        public DateTime GpsTime { get; set; }
        public bool IsGpsValid { get; set; }
        public bool IsDriftGps { get; set; }
        public bool IsDuplicatePoint { get; set; }
        public string Longitude { get; set; }
        public string Latitude { get; set; }
        public double LongitudeOrigin { get; set; }
        public double LatitudeOrigin { get; set; }
        public int Angle { get; set; }
        public int VehiDirection { get; set; }
        public double Speed { get; set; }
        public string Spd { get; set; }
        public double MileageOrigin { get; set; }
        public double MileageSum { get; set; }
        public string Mileage { get; set; }
        public double Fuel { get; set; }
        public uint GpsStatus { get; set; }
        public bool IsParking { get; set; }
        public int ParkingTime { get; set; }
        public string ParkingTimeStatus { get; set; }
        public string AlarmInfo { get; set; }
        public string Status { get; set; }
        public string MonitorStatus { get; set; }
        public string ObdStatus { get; set; }
        public bool HasHdop { get; set; }
        public double GnssHdop { get; set; }
        public string HdopInfo { get; set; }
        public int GnssSatelliteCount { get; set; }
        public string Iccid { get; set; }
        public string SerialNum { get; set; }
        public short[] TempSensors { get; set; }
        public string LockStatus { get; set; }
        public string LockStatusDesc { get; set; }
        public int VehicleStatus { get; set; }
        public int VehicleIconIndex { get; set; }
        public string VehicleDesc { get; set; }
        public string Desc { get; set; }
        public bool IsbBatch { get; set; }
        public int SegmentId { get; set; }
        public long AddrRequestId { get; set; }
        public string Location { get; set; }
        public bool HasGetDetailAddr { get; set; }
    }
}
