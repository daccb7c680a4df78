/*
 * JSON shapes for terminal commands: a control envelope with command type, unique number,
 * protocol, device, time and command ID, plus parameter objects for upgrade, TXJ upgrade and
 * alarm. None of them holds logic, and Newtonsoft maps each member by its JsonProperty key.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class TerminalControlTboxModel
    {
        [JsonProperty("CmdType")]
        public int CmdType { get; set; }
        [JsonProperty("UniqueNO")]
        public string UniqueNO { get; set; }
        [JsonProperty("Protocol")]
        public int Protocol { get; set; }
        [JsonProperty("DevIDNO")]
        public string DevIDNO { get; set; }
        /// <summary>
        /// CtrlTime is text, so its format is whatever the caller writes; nothing here formats a
        /// date.
        /// </summary>
        [JsonProperty("CtrlTime")]
        public string CtrlTime { get; set; }
        [JsonProperty("CtrlCmdID")]
        public int CtrlCmdID { get; set; }
        /// <summary>
        /// CtrlCmdParam is typed object, so its JSON is the runtime shape of whatever is assigned.
        /// On deserialization it comes back as a Newtonsoft JObject or a primitive, not as a typed
        /// parameter class.
        /// </summary>
        [JsonProperty("CtrlCmdParam")]
        public object CtrlCmdParam { get; set; }
      
    }
  
    public class UpgradeParam
    {
        /// <summary>
        /// SvrPort is a public field, not a property; Newtonsoft still serializes it under its key,
        /// and an unset port is written as 0.
        /// </summary>
        [JsonProperty("SvrPort")]
        public int SvrPort;
        /// <summary>
        /// 拨号点名称
        /// </summary>
        [JsonProperty("DialName")]
        public string DialName { get; set; }
        /// <summary>
        /// 抬放用户名
        /// </summary>
        [JsonProperty("UserName")]
        public string UserName { get; set; }
        /// <summary>
        /// 抬服密码
        /// </summary>
        [JsonProperty("PassWord")]
        public string PassWord { get; set; }
        /// <summary>
        /// 服务器地址
        /// </summary>
        [JsonProperty("SvrAddr")]
        public string SvrAddr { get; set; }
        /// <summary>
        /// 制造商ID
        /// </summary>
        [JsonProperty("ManufacturerID")]
        public string ManufacturerID { get; set; }
        /// <summary>
        /// 硬件版本号
        /// </summary>
        [JsonProperty("HardwareVers")]
        public string HardwareVers { get; set; }
        /// <summary>
        /// 固件版本号
        /// </summary>
        [JsonProperty("FirmwareVers")]
        public string FirmwareVers { get; set; }
        /// <summary>
        /// URL地址
        /// </summary>
        [JsonProperty("URLAddr")]
        public string URLAddr { get; set; }
        
    }

    /// <summary>
    /// LaterAction is an int, so values other than those listed are accepted without any check.
    /// </summary>
    public class TXJUpgradeParam
    {
        /// <summary>
        /// 0-成功后不重启 1-重启
        /// </summary>
        [JsonProperty("LaterAction")]
        public int LaterAction { get; set; }
        /// <summary>
        /// FTP服务器地址
        /// </summary>
        [JsonProperty("FtpSvrAddr")]
        public string FtpSvrAddr { get; set; }
        /// <summary>
        /// FTP用户名
        /// </summary>
        [JsonProperty("FtpUserName")]
        public string FtpUserName { get; set; }
        /// <summary>
        /// FTP密码
        /// </summary>
        [JsonProperty("FtpPassWord")]
        public string FtpPassWord { get; set; }
        /// <summary>
        /// 升级文件名称
        /// </summary>
        [JsonProperty("UpFileName")]
        public string UpFileName { get; set; }

    }

    /// <summary>
    /// WarnLevel defaults to 0 when unset and is written out as 0 rather than omitted.
    /// </summary>
    public class AlarmParam
    {
        /// <summary>
        /// 报警等级
        /// </summary>
        [JsonProperty("WarnLevel")]
        public int WarnLevel { get; set; }
        /// <summary>
        /// 报警信息
        /// </summary>
        [JsonProperty("AlarmInfo")]
        public string AlarmInfo { get; set; }

    }

}
