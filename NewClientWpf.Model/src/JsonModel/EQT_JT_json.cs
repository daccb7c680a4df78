/*
 * Newtonsoft.Json contracts for terminal traffic: a terminal-attribute reply and its request, an
 * alarm-handling operation request, and a recording-date result listing per-disk entries. The
 * JsonProperty strings, not the C# names, fix the wire keys, so a C# property can be renamed
 * freely but a key string cannot change unless the other side changes to match.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using System.Collections.Generic;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// The wire key here is "devIdno", singular, while QueryTerminalPropertyRequest sends
    /// "devIdnos"; keep the two apart when editing.
    /// </summary>
    public class QueryTerminalAttributeResponse : ResponseBaseModel
    {
        /// <summary>
        /// 设备通讯号
        /// </summary>
        [JsonProperty("devIdno")]
        public string DevId { get; set; } = null;

        /// <summary>
        /// 终端类型
        /// </summary>
        [JsonProperty("terminalType")]
        public int TerminalType { get; set; } = 0;

        /// <summary>
        /// 制造商ID
        /// </summary>
        [JsonProperty("manufacture")]
        public string Manufacture { get; set; } = null;

        /// <summary>
        /// 终端型号
        /// </summary>
        [JsonProperty("terminalModel")]
        public string TerminalModel { get; set; } = null;

        /// <summary>
        /// 终端ID
        /// </summary>
        [JsonProperty("terminalId")]
        public string TerminalId { get; set; } = null;

        /// <summary>
        /// ICCID
        /// </summary>
        [JsonProperty("iccid")]
        public string IccId { get; set; } = null;

        /// <summary>
        /// 终端硬件版本
        /// </summary>
        [JsonProperty("terminalHardVer")]
        public string TerminalHardVersion { get; set; } = null;

        /// <summary>
        /// 终端固件版本
        /// </summary>
        [JsonProperty("terminalFirmwareVer")]
        public string TerminalFirmwareVersion { get; set; } = null;

        /// <summary>
        /// gnss属性
        /// </summary>
        [JsonProperty("gnssAttribute")]
        public int GnssAttribute { get; set; } = 0;

        /// <summary>
        /// 通讯模块属性
        /// </summary>
        [JsonProperty("communicationAttribute")]
        public int CommunicationAttribute { get; set; } = 0;
    }


    /// <summary>
    /// 终端属性查询
    /// </summary>
    public class QueryTerminalPropertyRequest : RequestBaseModel
    {
        /// <summary>
        /// 设备通讯号
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; } = null;
    }


    /// <summary>
    /// ProcessType goes out under the key "operation"; the codes 0 to 7 listed below are not
    /// checked here, so any int is sent unchanged.
    /// </summary>
    public class RecordAlarmProcessRequest : RequestBaseModel
    {
        /// <summary>
        /// 本次请求的主键值
        /// </summary>
        [JsonProperty("processId")]
        public uint ProcessId { get; set; } = 0;

        /// <summary>
        /// 0 打开视频
        /// 1 关闭视频
        /// 2 开门
        /// 3 关门
        /// 4 上行对讲
        /// 5 关闭对讲
        /// 6 授权处理完成
        /// 7 授权处理未完成
        /// </summary>
        [JsonProperty("operation")]
        public int ProcessType { get; set; } = 0;
    }


    public class RecordDateModel
    {
        [JsonProperty("result")]
        public int Result { get; set; } = 0;

        /// <summary>
        /// Count arrives as its own field, and nothing in this class ties it to the length of
        /// lsRecDate.
        /// </summary>
        [JsonProperty("count")]
        public int Count { get; set; } = 0;

        [JsonProperty("recDate")]
        public List<recDateItem> lsRecDate { get; set; } = null;



        public RecordDateModel()
        {
            // Starting with an empty list means a reply without "recDate" yields an empty list,
            // not null; with default settings Json.NET fills this existing list rather than
            // replacing it.
            this.lsRecDate = new List<recDateItem>();
        }

    }


    public class recDateItem
    {
        [JsonProperty("diskType")]
        public int diskType { get; set; } = 0;

        [JsonProperty("diskNum")]
        public int diskNum { get; set; } = 0;

        /// <summary>
        /// mainRec is uint while subRec is int, so only subRec can take a negative JSON number; a
        /// negative mainRec fails to convert.
        /// </summary>
        [JsonProperty("mainRec")]
        public uint mainRec { get; set; } = 0;

        [JsonProperty("subRec")]
        public int subRec { get; set; } = 0;
    }

}
