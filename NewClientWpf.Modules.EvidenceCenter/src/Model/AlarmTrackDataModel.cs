using System;

namespace NewClientWpf.Modules.EvidenceCenter.Model
{
    /// <summary>
    /// One record of an alarm's track file (AlarmTrackData_S) in host units, with the vehicle it
    /// belongs to and the texts shown for it on the map.
    /// </summary>
    public class AlarmTrackDataModel
    {
        public int DataBlockNum { get; set; }
        public int CurrentBlockIndex { get; set; }
        public int AlarmFlag { get; set; }
        public int StatusFlag { get; set; }
        /// <summary>
        /// Latitude and longitude in millionths of a degree, unsigned; StatusFlag bits 2 and 3
        /// mark south and west.
        /// </summary>
        public int Latitude { get; set; }
        public int Longitude { get; set; }
        /// <summary>
        /// GPS speed in tenths of km/h.
        /// </summary>
        public short GpsSpeed { get; set; }
        public short GpsDirection { get; set; }
        public DateTime GpsTime { get; set; }
        /// <summary>
        /// Names of the JT/T 808 alarms set in AlarmFlag, joined by commas; empty with no alarm.
        /// </summary>
        public string AlarmType { get; set; }
        public int Id { get; set; }
        public string DevId { get; set; }
        public string DevName { get; set; }
        public string Location { get; set; }
        public string SpdWithDirectionAndUnit { get; set; }
    }
}
