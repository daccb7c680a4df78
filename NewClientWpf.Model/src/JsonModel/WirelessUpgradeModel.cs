/*
 * Carries wireless-upgrade settings as JSON fields: download URL, APN credentials, server address
 * with TCP and UDP ports, manufacturer code, and hardware and firmware versions.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class WirelessUpgradeModel
    {
        /// <summary>
        /// 下载URL地址
        /// </summary>
        [JsonProperty("url")]
        public string Url { get; set; }

        /// <summary>
        /// APN参数
        /// </summary>
        [JsonProperty("apn")]
        public string Apn { get; set; }

        /// <summary>
        /// APN参数
        /// </summary>
        [JsonProperty("apnUser")]
        public string ApnUser { get; set; }

        [JsonProperty("apnPassword")]
        public string ApnPassword { get; set; }

        [JsonProperty("serverAddress")]
        public string ServerAddress { get; set; }

        /// <summary>
        /// Ports are plain ints; nothing here checks their range, so values beyond 0–65535 pass
        /// through.
        /// </summary>
        [JsonProperty("tcpPort")]
        public int TcpPort { get; set; }

        [JsonProperty("udpPort")]
        public int UdpPort { get; set; }

        [JsonProperty("manufacturerCode")]
        public string ManufacturerCode { get; set; }

        [JsonProperty("hardwareVersion")]
        public string HardwareVersion { get; set; }

        [JsonProperty("firmwareVersion")]
        public string FirmwareVersion { get; set; }

        /// <summary>
        /// Held as a string, not a number, unlike the ports.
        /// </summary>
        [JsonProperty("returnMinute")]
        public string ReturnMinute { get; set; }
    }
}
