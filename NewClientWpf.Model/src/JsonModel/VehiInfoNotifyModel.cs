/*
 * Maps a JSON vehicle-information notification onto a tree of objects through Newtonsoft.Json
 * property names. A top-level message carries the device ID, event and plate fields and wraps
 * data, whose JsonExt holds terminal, SAAS, AI, disk and OBD details. Constructors pre-create most
 * nested objects, so when a key is absent from the JSON, code walking Data.JsonExt.TerminalInfo,
 * SaasExtInfo or AIInfo.AiModule finds empty objects rather than null. ObdStatusInfo is the
 * exception: nothing here creates it, so it stays null unless the payload brings OBDStatus.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class VehiInfoNotifyModel
    {
        /// <summary>
        /// Pre-filled by the constructor, so Data.JsonExt is reachable even for a payload without a
        /// data key.
        /// </summary>
        [JsonProperty("data")]
        public VehiInfoData Data { get; set; }

        [JsonProperty("devIdno")]
        public string DevIdno { get; set; }

        /// <summary>
        /// Raw event name as sent; the model does not check it against any set of values.
        /// </summary>
        [JsonProperty("event")]
        public string Event { get; set; }

        /// <summary>
        /// 以下两个属性用于客户端统计车辆UDP数据量
        /// </summary>
        [JsonProperty("plateColor")]
        public int PlateColor { get; set; }

        [JsonProperty("plateIdNo")]
        public string PlateIdNo { get; set; }

        /// <summary>
        /// Builds the whole default chain Data → JsonExt → TerminalInfo, SaasExtInfo and AIInfo →
        /// AiModule, since each nested constructor creates its own children.
        /// </summary>
        public VehiInfoNotifyModel()
        {
            Data = new VehiInfoData();
        }
    }

    public class VehiInfoData
    {
        [JsonProperty("JsonExt")]
        public VehiInfo JsonExt { get; set; }

        public VehiInfoData()
        {
            JsonExt = new VehiInfo();
        }
    }

    public class VehiInfo
    {
        /// <summary>
        /// AI信息
        /// </summary>
        [JsonProperty("AiInfo")]
        public AiInfoItem AIInfo { get; set; }

        /// <summary>
        /// 外部存储容量
        /// </summary>
        [JsonProperty("DiskExtInfo")]
        public string DiskExtInfo { get; set; }

        /// <summary>
        /// 终端信息
        /// </summary>
        [JsonProperty("TerminalInfo")]
        public TerminalInfoObj TerminalInfo { get; set; }

        /// <summary>
        /// SAAS
        /// </summary>
        [JsonProperty("SAASExt")]
        public SAASExtInfo SaasExtInfo { get; set; }

        /// <summary>
        /// OBD信息
        /// </summary>
        [JsonProperty("OBDStatus")]
        public ObdStatusObj ObdStatusInfo { get; set; }

        /// <summary>
        /// Leaves DiskExtInfo and ObdStatusInfo null; only TerminalInfo, SaasExtInfo and AIInfo get
        /// defaults.
        /// </summary>
        public VehiInfo()
        {
            TerminalInfo = new TerminalInfoObj();
            SaasExtInfo = new SAASExtInfo();
            // Its constructor in turn creates AiModule, so AIInfo.AiModule is non-null right after
            // construction.
            AIInfo = new AiInfoItem();
        }
    }

    /// <summary>
    /// All fields are strings, left null when the payload omits them.
    /// </summary>
    public class SAASExtInfo
    {
        [JsonProperty("BMSVer")]
        public string BMSVer { get; set; }

        [JsonProperty("HMIVer")]
        public string HMIVer { get; set; }

        [JsonProperty("MCUVer")]
        public string MCUVer { get; set; }

        [JsonProperty("VIN")]
        public string VIN { get; set; }

        [JsonProperty("VehSerialNum")]
        public string VehSerialNum { get; set; }
    }

    /// <summary>
    /// Int fields read 0 when a key is missing, so an absent authorization and a value of 0 look
    /// the same.
    /// </summary>
    public class AiInfoItem
    {
        [JsonProperty("AdasAuth")]
        public int AdasAuth { get; set; }

        /// <summary>
        /// 安全带报警授权
        /// </summary>
        [JsonProperty("BeltAuthStat")]
        public int BeltAuthStat { get; set; }

        [JsonProperty("Bsd1Auth")]
        public int Bsd1Auth { get; set; }

        [JsonProperty("Bsd2Auth")]
        public int Bsd2Auth { get; set; }

        [JsonProperty("Bsd3Auth")]
        public int Bsd3Auth { get; set; }

        [JsonProperty("Bsd4Auth")]
        public int Bsd4Auth { get; set; }

        /// <summary>
        /// 盲区监测预警授权
        /// </summary>
        [JsonProperty("BsdAuth")]
        public int BsdAuth { get; set; }

        [JsonProperty("BsdFishLAuth")]
        public int BsdFishLAuth { get; set; }

        [JsonProperty("BsdFishRAuth")]
        public int BsdFishRAuth { get; set; }

        [JsonProperty("BsdRFAuth")]
        public int BsdRFAuth { get; set; }

        [JsonProperty("BsdRFPosition")]
        public int BsdRFPosition { get; set; }

        [JsonProperty("BsdRrPosition")]
        public int BsdRrPosition { get; set; }

        /// <summary>
        /// 驾驶员监测授权
        /// </summary>
        [JsonProperty("DsmAuth")]
        public int DsmAuth { get; set; }

        /// <summary>
        /// AI模块信息
        /// </summary>
        [JsonProperty("AiModule")]
        public AiModuleObj AiModule { get; set; }

        public AiInfoItem()
        {
            AiModule = new AiModuleObj();
        }
    }

    /// <summary>
    /// GPSInterval reads 0 when absent; Sim is keyed by lower-case "sim" unlike its capitalised
    /// siblings.
    /// </summary>
    public class TerminalInfoObj
    {
        [JsonProperty("AlarmVoliceVer")]
        public string AlarmVoliceVer { get; set; }

        /// <summary>
        /// GPS采样间隔
        /// </summary>
        [JsonProperty("GPSInterval")]
        public int GPSInterval { get; set; }

        [JsonProperty("sim")]
        public string Sim { get; set; }
    }

    public class AiModuleObj
    {
        [JsonProperty("MatchState")]
        public int MatchState { get; set; }

        [JsonProperty("MatchVer")]
        public string MatchVer { get; set; }

        [JsonProperty("SignedChipId")]
        public string SignedChipId { get; set; }

        [JsonProperty("Ver")]
        public string Ver { get; set; }
    }

    /// <summary>
    /// Mixes lower-case keys (provider, status, message) with capitalised ones (HardwareVer,
    /// FirmwareVer), exactly as given in the attributes.
    /// </summary>
    public class ObdStatusObj
    {
        [JsonProperty("provider")]
        public string Provider { get; set; }

        /// <summary>
        /// 硬件版本
        /// </summary>
        [JsonProperty("HardwareVer")]
        public string HardwareVer { get; set; }

        /// <summary>
        /// 固件版本
        /// </summary>
        [JsonProperty("FirmwareVer")]
        public string FirmwareVer { get; set; }

        /// <summary>
        /// 连接状态
        /// </summary>
        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
