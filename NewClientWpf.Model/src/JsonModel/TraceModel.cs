/*
 * Holds one track point as Newtonsoft.Json parses it from a trace reply. It carries device and
 * plate identity, location, speed, mileage, fuel, terminal and peripheral state, and nested
 * objects for IVMS, track, taxi, G-sensor and OBD data. The four properties marked JsonIgnore are
 * never read from or written to JSON, so they keep their defaults until code outside this class
 * sets them. ObdStatusJsonModel holds the enhanced OBD block, and its nullable fields let a key
 * missing from the payload stay null instead of reading as zero.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// Each instance is one element of the "data" list in GetTraceResponseModel. JSON keys use
    /// mixed casing such as "devIDNO", "GpsHDOP" and "ICCID". The attribute string, not the C#
    /// name, sets the key that is read and written, so a property can be renamed without touching
    /// the wire format.
    /// </summary>
    public class TraceModel
    {
        /// <summary>
        /// 设备编号
        /// </summary>
        [JsonProperty("devIDNO")]
        public string DevIDNO { get; set; }

        /// <summary>
        /// 车牌号
        /// </summary>
        [JsonProperty("plateIdNo")]
        public string PlateIdNo { get; set; }

        /// <summary>
        /// 经纬度
        /// </summary>
        [JsonProperty("loc")]
        public Locate Loc { get; set; }

        /// <summary>
        /// 车牌颜色：0-蓝色，1-黄色，2-黑色，3-白色，0xff-未知
        /// </summary>
        [JsonProperty("plateColor")]
        public int PlateColor { get; set; }

        /// <summary>
        /// 海拔高度，单位为米（m）
        /// </summary>
        [JsonProperty("altitude")]
        public int Altitude { get; set; }

        /// <summary>
        /// 速度，单位：公里每小时(km/h)
        /// </summary>
        [JsonProperty("speed")]
        public double Speed { get; set; }

        /// <summary>
        /// 终端状态 0:离线 1:在线
        /// </summary>
        [JsonProperty("obuStatus")]
        public int ObuStatus { get; set; }

        /// <summary>
        /// 当前定位使用的卫星颗数
        /// </summary>
        [JsonProperty("nGPSSatelliteCount")]
        public int GnssSatelliteCount { get; set; }

        /// <summary>
        /// 水平精度
        /// </summary>
        [JsonProperty("GpsHDOP")]
        public double GnssHdop { get; set; }

        /// <summary>
        /// SIM卡编号
        /// </summary>
        [JsonProperty("ICCID")]
        public string Iccid { get; set; }

        /// <summary>
        /// 外设序列号
        /// </summary>
        [JsonProperty("serialNumber")]
        public string SerialNumber { get; set; }

        /// <summary>
        /// 外设电量短信报警标记接收到的外设电量,0 end00:99
        /// </summary>
        [JsonProperty("electricity")]
        public int Electricity { get; set; }

        /// <summary>
        /// 是否成功[1:成功;0:不成功]，此字段统用，具体生效，要结合type字段才有效
        /// </summary>
        [JsonProperty("result")]
        public int Result { get; set; }

        /// <summary>
        /// 操作类型[1:开始定位;2:开始检查;3:打开加热器;4:关闭加热器;5:打开串口;6:关闭串口;7:启动灰度;8:关闭灰度;9:启动灰度检测;10:关闭灰度检测;11:切换空中终端;12:切换有线终端;13:无动作;14:抓拍]
        /// </summary>
        [JsonProperty("type")]
        public int OperType { get; set; }

        /// <summary>
        /// 无线报警短信相应状态[0-无短信报警1-拆除/开启防拆报警2-卸载/加载外设报警3-光线传感器报警4-烟雾传感器报警5-电量不足6-劫持报警7-电量恢复]
        /// </summary>
        [JsonProperty("warnType")]
        public int WarnType { get; set; }

        /// <summary>
        /// 航向角度
        /// </summary>
        [JsonProperty("angle")]
        public int Angle { get; set; }

        /// <summary>
        /// 行驶里程，单位为公里（km）
        /// </summary>
        [JsonProperty("mileage")]
        public double Mileage { get; set; }

        /// <summary>
        /// 当前使用的通讯类型，位标识，0 2G 1 CDMA 2 3G 3 4G
        /// </summary>
        [JsonProperty("networkType")]
        public uint NetworkType { get; set; }

        /// <summary>
        /// 当前剩余油量，单位为升（L）
        /// </summary>
        [JsonProperty("fuel")]
        public double Fuel { get; set; }

        /// <summary>
        /// 搅拌车罐体状态(0-开启 1-关闭 2-正转 3-反转 4-停止)
        /// </summary>
        [JsonProperty("mixersState")]
        public string MixersState { get; set; }

        /// <summary>
        /// 定位时间
        /// </summary>
        [JsonProperty("datetime")]
        public string Datetime { get; set; }

        /// <summary>
        /// 扩充附加信息
        /// </summary>
        [JsonProperty("odometerReadings")]
        public double odometerReadings { get; set; }

        /// <summary>
        /// 发动机温度,内容从左到右：开始点温度;结束点温度;从上次定位开始，持续的秒数，各项用分号隔开
        /// </summary>
        [JsonProperty("engineTemperature")]
        public string EngineTemperature { get; set; }

        /// <summary>
        /// 发动机转速
        /// </summary>
        [JsonProperty("engineVelocity")]
        public string EngineVelocity { get; set; }

        /// <summary>
        /// OBD扩展，扩大10倍，例如:值125代表实际数据12.5。高4位表示完整数据项（1-完整，0-缺失），低4位表示数据有效性（1-有效，0-无效）
        /// </summary>
        [JsonProperty("obdRpm")]
        public uint ObdRpm { get; set; }

        /// <summary>
        /// 此报文的前一报文到此报文期间的累计停车时间，网络类型为4g时有值,单位为秒
        /// </summary>
        [JsonProperty("parkingTime")]
        public uint ParkingTime { get; set; }

        /// <summary>
        /// IVMS状态信息
        /// </summary>
        [JsonProperty("ivmsStatus")]
        public IvmsStatusModel IvmsStatus { get; set; }

        /// <summary>
        /// IVMS温度项
        /// </summary>
        [JsonProperty("ivmsTempSensors")]
        public IvmsTempSensors IvmsTemperatureSensors { get; set; }

        /// <summary>
        /// 轨迹状态
        /// </summary>
        [JsonProperty("status")]
        public TrackStatusModel TrackStatus { get; set; }

        /// <summary>
        /// 出租车状态
        /// </summary>
        [JsonProperty("taxiStatus")]
        public TaxiStatusModel TaxiStatus { get; set; }

        /// <summary>
        /// G-Sensor加速度传感器
        /// </summary>
        [JsonProperty("GSensor")]
        public GSensorJsonModel GSensorSataus { get; set; }

        /// <summary>
        /// 增强协议OBD数据
        /// </summary>
        [JsonProperty("OBDDataEx")]
        public ObdStatusJsonModel ObdStatus { get; set; }

        /// <summary>
        /// 是否批量上报
        /// </summary>
        [JsonProperty("bBatch")]
        public bool IsbBatch { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [JsonProperty("createtime")]
        public string Createtime { get; set; }

        /// <summary>
        /// 16-17标识2字节的状态位
        /// </summary>
        [JsonProperty("statusDWord")]
        public uint StatusWord { get; set; }

        /// <summary>
        /// 18-21标识4字节的报警位
        /// </summary>
        [JsonProperty("alarmsDWord")]
        public uint AlarmWord { get; set; }

        //以下字段无此json项，由程序计算赋值，非json协议实际存在这些字段
        //是否存在高精度
        [JsonIgnore]
        public bool HasHdop { get; set; }

        //是否有湿度
        [JsonIgnore]
        public bool HasHumidity { get; set; }

        //湿度值数组
        [JsonIgnore]
        public double[] Humidity { get; set; }

        //额外传感器温度池数组
        [JsonIgnore]
        public double[] ExTemps { get; set; }

        /// <summary>
        /// Read from "HwStatus"; as a plain int, a missing key leaves 0, which looks the same as a
        /// reported 0.
        /// </summary>
        [JsonProperty("HwStatus")]
        public int HwStatus { get; set; }

        /// <summary>
        /// Read from "HwStatusMask" next to HwStatus; the two are separate ints and nothing in this
        /// class combines them.
        /// </summary>
        [JsonProperty("HwStatusMask")]
        public int HwStatusMask { get; set; }

    }

    /// <summary>
    /// Read from the "OBDDataEx" object of a track point, using short letter-code keys. All twenty
    /// properties are nullable, so a null means the key was absent, not that it was zero. Four of
    /// them (CoolTemp, InputTemp, EngineTemp, FuelPressure) are signed; the rest are unsigned.
    /// </summary>
    public class ObdStatusJsonModel
    {
        [JsonProperty("Bcnt")]
        public uint? BrakeTimes { get; set; }

        [JsonProperty("Bvol")]
        public uint? BatteryVol { get; set; }

        [JsonProperty("Cful")]
        public uint? TotalFuel { get; set; }

        /// <summary>
        /// Separate from TraceModel.Mileage, which is a double read from "mileage".
        /// </summary>
        [JsonProperty("Cmil")]
        public uint? TotalMileage { get; set; }

        /// <summary>
        /// Signed, so negative readings can be held.
        /// </summary>
        [JsonProperty("Ctmp")]
        public int? CoolTemp { get; set; }

        /// <summary>
        /// Separate from TraceModel.ObdRpm and the string EngineVelocity; the three come from
        /// different keys.
        /// </summary>
        [JsonProperty("Erpm")]
        public uint? EngineRpm { get; set; }

        [JsonProperty("Fcsm")]
        public uint? FuelSpd { get; set; }

        /// <summary>
        /// Separate from TraceModel.Speed, a double read from "speed".
        /// </summary>
        [JsonProperty("Vspd")]
        public uint? Speed { get; set; }

        [JsonProperty("Iflw")]
        public uint? InputFlow { get; set; }

        [JsonProperty("Iprs")]
        public uint? InputPressure { get; set; }

        /// <summary>
        /// Signed like CoolTemp, unlike the unsigned InputFlow and InputPressure next to it.
        /// </summary>
        [JsonProperty("Itmp")]
        public int? InputTemp { get; set; }

        [JsonProperty("Load")]
        public uint? EngineLoad { get; set; }

        /// <summary>
        /// Key "TPos" fills ThrottlePos, while "Gpos" fills TpsPos below, so keep the two mappings
        /// apart when editing.
        /// </summary>
        [JsonProperty("TPos")]
        public uint? ThrottlePos { get; set; }

        /// <summary>
        /// Key "Ing" fills this Fuel, which is separate from TraceModel.Fuel, a double read from
        /// "fuel".
        /// </summary>
        [JsonProperty("Ing")]
        public uint? Fuel { get; set; }

        /// <summary>
        /// Signed; separate from TraceModel.EngineTemperature, which is a semicolon-separated
        /// string.
        /// </summary>
        [JsonProperty("Etmp")]
        public int? EngineTemp { get; set; }

        /// <summary>
        /// The only pressure field that is signed; InputPressure is unsigned.
        /// </summary>
        [JsonProperty("Fprs")]
        public int? FuelPressure { get; set; }

        [JsonProperty("Ertm")]
        public uint? EngineRunTime { get; set; }

        [JsonProperty("Fmil")]
        public uint? FaultMileage { get; set; }

        /// <summary>
        /// Separate from TraceModel.odometerReadings, a double read from "odometerReadings".
        /// </summary>
        [JsonProperty("Omil")]
        public uint? OdometerReading { get; set; }

        /// <summary>
        /// Mapped from "Gpos", not "TPos"; see ThrottlePos above.
        /// </summary>
        [JsonProperty("Gpos")]
        public uint? TpsPos { get; set; }
    }
}
