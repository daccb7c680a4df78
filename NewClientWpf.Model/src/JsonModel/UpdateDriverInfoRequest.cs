/*
 * Holds the messages around a device upgrade. DevF3UpgradeModel sends a module, a file and its
 * MD5, DevUpgradeResultModel reads the immediate reply, two notify models read packet progress
 * events, and DevEndUpgradeModel names devices and a module. The first request writes its device
 * id under devIdno while DevEndUpgradeModel uses devIdnos, so renaming either key changes what is
 * sent.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class DevF3UpgradeModel : RequestBaseModel
    {
        [JsonProperty("devIdno")]
        public string DevIdnos { get; set; }

        [JsonProperty("module")]
        public int Module { get; set; }

        /// <summary>
        /// File and FileMd5 are sent as plain strings; nothing here computes or checks the hash.
        /// </summary>
        [JsonProperty("file")]
        public string File { get; set; }

        [JsonProperty("fileMd5")]
        public string FileMd5 { get; set; }
    }

    public class DevUpgradeResultModel
    {
        /// <summary>
        /// 指令回复状态(0:表准备就绪,软件升级中，1：未返回状态，-1：失败)
        /// </summary>
        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }

    /// <summary>
    /// Unlike the other notify models, it derives from RequestBaseModel, so it also carries the
    /// base request members when serialized.
    /// </summary>
    public class DevUpgradeProgressNotifyModel : RequestBaseModel
    {
        /// <summary>
        /// 当前包的编号
        /// </summary>
        [JsonProperty("sendedTotal")]
        public int SendedTotal { get; set; }

        /// <summary>
        /// 终端唯一标识
        /// </summary>
        [JsonProperty("devIdno")]
        public string DevIdno { get; set; }

        [JsonProperty("total")]
        public int Total { get; set; }
    }

    public class DevEndUpgradeModel : RequestBaseModel
    {
        [JsonProperty("devIdnos")]
        public string DevIdnos { get; set; }

        [JsonProperty("module")]
        public int Module { get; set; }
    }


    public class UpgradeSendDataProgressNotifyModel
    {
        [JsonProperty("event")]
        public string Event { get; set; }

        [JsonProperty("devIdno")]
        public string DevIdno { get; set; }

        /// <summary>
        /// Crc32 is uint, so any 32-bit checksum up to 4294967295 fits; an int could not hold
        /// values above int.MaxValue.
        /// </summary>
        [JsonProperty("crc32")]
        public uint Crc32 { get; set; }

        /// <summary>
        /// 当前第几个包
        /// </summary>
        [JsonProperty("curPacketIndex")]
        public int CurPacketIndex { get; set; }

        [JsonProperty("total")]
        public int Total { get; set; }

        [JsonProperty("result")]
        public int Result { get; set; }

        /// <summary>
        /// Message is typed int, like Result and Status, so the JSON must send it as a number.
        /// </summary>
        [JsonProperty("message")]
        public int Message { get; set; }

        [JsonProperty("status")]
        public int Status { get; set; }
    }

    /// <summary>
    /// Reports progress as sendedTotal out of total, whereas UpgradeSendDataProgressNotifyModel
    /// reports curPacketIndex; this one also carries the module.
    /// </summary>
    public class UpgradeProgressNotifyModel
    {
        [JsonProperty("event")]
        public string Event { get; set; }

        [JsonProperty("devIdno")]
        public string DevIdno { get; set; }

        [JsonProperty("module")]
        public int Module { get; set; }

        [JsonProperty("crc32")]
        public uint Crc32 { get; set; }

        /// <summary>
        /// 当前已发送包的数量
        /// </summary>
        [JsonProperty("sendedTotal")]
        public int SendedTotal { get; set; }

        /// <summary>
        /// 总包数
        /// </summary>
        [JsonProperty("total")]
        public int Total { get; set; }

        [JsonProperty("result")]
        public int Result { get; set; }

        [JsonProperty("message")]
        public int Message { get; set; }

        [JsonProperty("status")]
        public int Status { get; set; }
    }
}
