/*
 * Maps an IVMS status block: four status words, six extended status words and one platform alarm
 * object, plus a separate four-sensor record. The doc comments tie each property to an array slot,
 * so Status0 to Status3 are status[0] to status[3], and EnableStatus through ExtIoStatus are
 * extStatus[0] to extStatus[5].
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// Missing keys leave the uint properties at 0, which looks the same as a device reporting all
    /// bits clear.
    /// </summary>
    public class IvmsStatusModel
    {
        /// <summary>
        /// status[0]
        /// </summary>
        [JsonProperty("status0")]
        public uint Status0 { get; set; }
        /// <summary>
        /// status[1]
        /// </summary>
        [JsonProperty("status1")]
        public uint Status1 { get; set; }
        /// <summary>
        /// status[2]
        /// </summary>
        [JsonProperty("status2")]
        public uint Status2 { get; set; }
        /// <summary>
        /// status[3]
        /// </summary>
        [JsonProperty("status3")]
        public uint Status3 { get; set; }
        /// <summary>
        /// extStatus[0]
        /// </summary>
        [JsonProperty("enableStatus")]
        public uint EnableStatus { get; set; }
        /// <summary>
        /// extStatus[1]
        /// </summary>
        [JsonProperty("extStatus0")]
        public uint ExtStatus0 { get; set; }
        /// <summary>
        /// extStatus[2]
        /// </summary>
        [JsonProperty("extStatus1")]
        public uint ExtStatus1 { get; set; }
        /// <summary>
        /// extStatus[3]
        /// </summary>
        [JsonProperty("extDiskStatus")]
        public uint ExtDiskStatus { get; set; }
        /// <summary>
        /// extStatus[4]
        /// </summary>
        [JsonProperty("extDiskType")]
        public uint ExtDiskType { get; set; }
        /// <summary>
        /// extStatus[5]
        /// </summary>
        [JsonProperty("ioStatus")]
        public uint ExtIoStatus { get; set; }
        /// <summary>
        /// 报警
        /// </summary>
        [JsonProperty("platAlarms")]
        public PlatformAlarmModel IvmsAlarm { get; set; }
    }

    /// <summary>
    /// Four signed 16-bit readings, so values from -32768 to 32767 fit, including negative ones.
    /// </summary>
    public class IvmsTempSensors
    {
        [JsonProperty("sensor0")]
        public short Sensor0 { get; set; }
        [JsonProperty("sensor1")]
        public short Sensor1 { get; set; }
        [JsonProperty("sensor2")]
        public short Sensor2 { get; set; }
        [JsonProperty("sensor3")]
        public short Sensor3 { get; set; }
    }
}
