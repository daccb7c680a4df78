/*
 * Tyre-pressure data shapes with no logic, only JSON-mapped properties. TpmsStatusParams holds one
 * tyre's reading: pressure, temperature, battery, alarm state, id and name. SuBiaoTpmsStatusParams
 * holds an alarm report with vehicle speed, altitude, position, time and state. It also carries a
 * list of per-tyre alarm items, each a SuBiaoTireAlarmItemModel with calibration id, event,
 * pressure, temperature and battery level.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace NewClientWpf.Model.JsonModel
{
    public class TpmsStatusParams
    {
        [JsonProperty("calibrationID")]
        public int CalibrationId { get; set;}

        [JsonProperty("batteryPress")]
        public int BatteryPress { get; set;}

        [JsonProperty("pressureUnit")]
        public int PressureUnit { get; set;}

        [JsonProperty("curTirePress")]
        public int CurTirePress { get; set;}

        [JsonProperty("curTireTemperature")]
        public int CurTireTemperature { get; set;}

        [JsonProperty("alarmState")]
        public int  AlarmState { get; set;}

        [JsonProperty("tireID")]
        public int TireId { get; set;}

        [JsonProperty("tireName")]
        public string TireName { get; set;}
    }

    public class SuBiaoTpmsStatusParams
    {
        [JsonProperty("alarmId")]
        public uint AlarmId { get; set; }

        [JsonProperty("alarmState")]
        public int AlarmState { get; set; }

        [JsonProperty("vehicleSpeed")]
        public int VehicleSpeed { get; set; }

        [JsonProperty("vehicleAltitude")]
        public int VehicleAltitude { get; set; }

        /// <summary>
        /// Latitude is held as a raw unsigned integer; this class does no conversion to degrees.
        /// </summary>
        [JsonProperty("lat")]
        public uint Lat { get; set; }

        /// <summary>
        /// The JSON key is "lnt", not "lng", and the value is likewise a raw unsigned integer.
        /// </summary>
        [JsonProperty("lnt")]
        public uint Lnt { get; set; }

        [JsonProperty("dateTime")]
        public string AlarmTime { get; set; }

        [JsonProperty("state")]
        public int State { get; set; }

        /// <summary>
        /// Not initialized, so it stays null when the reply has no alarmItem key.
        /// </summary>
        [JsonProperty("alarmItem")]
        public List<SuBiaoTireAlarmItemModel> Alarms { get; set; }
    }

    public class SuBiaoTireAlarmItemModel
    {
        [JsonProperty("calibrationID")]
        public int CalibrationId { get; set; }

        [JsonProperty("alarmEvent")]
        public int AlarmEvent { get; set; }

        [JsonProperty("curTirePress")]
        public int CurTirePress { get; set; }

        [JsonProperty("curTireTemperature")]
        public int CurTireTemperature { get; set; }

        [JsonProperty("batteryQuantity")]
        public int BatteryQuantity { get; set; }
    }
}
