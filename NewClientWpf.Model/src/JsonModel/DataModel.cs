/*
 * Describes the JSON bodies this client sends and receives: device records with their nested
 * hardware, vehicle, status and driver data, batches of live device status, and the request and
 * reply bodies for downlink commands, circle-area setup and area or route deletion. Classes marked
 * [DataContract] take their keys from DataMember names and serialize just the members that carry
 * that attribute. The unmarked classes serialize every public property under Newtonsoft.Json's
 * default rules, with JsonProperty setting the key. Apart from six constructors, which pre-create
 * nested objects, empty lists or -1 values so members stay usable when a key is missing, these
 * classes hold no logic. Many fields pack several values into one number as a bit mask, or into
 * one '|'-joined string, and these types leave the splitting and bit testing to their readers.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NewClientWpf.Model.JsonModel
{
    #region 设备信息
    /// <summary>
    /// Because Device is a data contract, a property added here without [DataMember] is neither
    /// written nor read. The constructor creates mdvr and hardwareInfo, but LastStatus, Info16Chns,
    /// Drivers and OilVt stay null unless the payload carries them, so readers must null-check
    /// those four.
    /// </summary>
    [DataContract]
    public class Device
    {
        /// <summary>
        /// 0x2B:BTW
        /// 0x2F:JT2019
        /// </summary>
        [DataMember(Name = "adas_protocol_type")]
        public int adas_protocol_type { get; set; }

        [DataMember(Name = "driving_recorder_standard")]
        public int driving_recorder_standard { get; set; }

        /// <summary>
        /// 音频编码
        /// </summary>
        [DataMember(Name = "audio_codec")]
        public int audio_codec { get; set; }

        /// <summary>
        /// 使用通道
        /// 第X位用来标识是否启用第X+1个通道, 1: 启用, 0: 禁用
        /// </summary>
        [DataMember(Name = "channel_enable", IsRequired = false)]
        public uint? channel_enable { get; set; }

        /// <summary>
        /// Like channel_enable above, this is a nullable uint, so a payload without the key leaves
        /// null instead of 0, which keeps "no mask sent" apart from "no bits set". For
        /// channel_enable, a value of 5 (binary 101) has bits 0 and 2 set, which enables channels 1
        /// and 3.
        /// </summary>
        [DataMember(Name = "privacy_channels", IsRequired = false)]
        public uint? privacy_channels { get; set; }

        /// <summary>
        /// 通道数量
        /// </summary>
        [DataMember(Name = "channel_count")]
        public int channel_count { get; set; }

        [DataMember(Name = "device_sub_type")]
        public int device_sub_type { get; set; }

        [DataMember(Name = "device_chn_type")]
        public int device_chn_type { get; set; }

        /// <summary>
        /// (1、盒子+摄像头，板卡设备 2、智能零售机型，3简易制卡机型 4标准制卡机型 5款箱机型 7数据流 8视频流
        /// </summary>
        [DataMember(Name = "device_type")]
        public int device_type { get; set; }

        /// <summary>
        /// 0：无硬盘 1：机械硬盘 2：固态硬盘 4:车载专用硬盘 8：eSD存储卡
        /// </summary>
        [DataMember(Name = "disk_type")]
        public int disk_type { get; set; }

        /// <summary>
        /// 0x00：其他
        /// 0x01：两轴客车
        /// 0x02：两轴货车
        /// 0x03：两轴牵引挂车
        /// 0x04：三轴客车
        /// 0x05：三轴货车
        /// 0x06：三轴牵引挂车
        /// 0x07：四轴客车
        /// 0x08：四轴货车
        /// 0x09：四轴牵引挂车
        /// 0x0A：五轴客车
        /// 0x0B：五轴货车
        /// 0x0C：五轴牵引挂车
        /// 0x0D：六轴客车
        /// 0x0E：六轴货车
        /// 0x0F：六轴牵引挂车
        /// </summary>
        [DataMember(Name = "jt808_vehicle_type")]
        public int jt808_vehicle_type { get; set; }

        /// <summary>
        /// 0:不支持, 2019:2U  2000:2U 2015:2U
        /// </summary>
        [DataMember(Name = "isIvmsSupported", IsRequired=false)]
        public int IsIvmsSupported { get; set; }

        /// <summary>
        /// This member leaves IsRequired at its default, and that default is also false. An absent
        /// key therefore leaves 0, just as for IsIvmsSupported; the explicit IsRequired=false on
        /// other members changes nothing on its own.
        /// </summary>
        [DataMember(Name = "supportDiskTypeSearch")]
        public int SupportDiskTypeSearch { get; set; }

        [DataMember(Name = "factory_device_type")]
        public int factory_device_type { get; set; }

        [DataMember(Name = "factory_type")]
        public int factory_type { get; set; }

        [DataMember(Name = "group_id")]
        public int group_id { get; set; }

        [DataMember(Name = "icon")]
        public int icon { get; set; }

        /// <summary>
        /// 设备ID
        /// </summary>
        [DataMember(Name = "id")]
        public int id { get; set; }

        /// <summary>
        /// 设备Id号
        /// </summary>
        [DataMember(Name = "idno")]
        public string idno { get; set; }

        [DataMember(Name = "logistics_lock_sn")]
        public string logistics_lock_sn { get; set; }

        /// <summary>
        /// The map coordinates are stored as whole ints exactly as sent, next to map_type and
        /// map_valid, and this class applies no scaling to them.
        /// </summary>
        [DataMember(Name = "map_lat")]
        public int map_lat { get; set; }

        [DataMember(Name = "map_lng")]
        public int map_lng { get; set; }

        [DataMember(Name = "map_type")]
        public int map_type { get; set; }

        [DataMember(Name = "map_valid")]
        public int map_valid { get; set; }

        /// <summary>
        /// 硬件信息
        /// </summary>
        [DataMember(Name = "hardwareinfoex")]
        public HardwareInfo hardwareInfo { get; set; }

        /// <summary>
        /// mdvr信息
        /// </summary>
        [DataMember(Name = "mdvr")]
        public Mdvr mdvr { get; set; }

        /// <summary>
        /// 模块化mdvr信息
        /// </summary>
        [DataMember(Name = "module")]
        public int module { get; set; }

        /// <summary>
        /// 设备名
        /// </summary>
        [DataMember(Name = "name")]
        public string name { get; set; }

        /// <summary>
        /// 在线状态
        /// </summary>
        [DataMember(Name = "online")]
        public int online { get; set; }

        /// <summary>
        /// The billing values are raw numbers. pay_begin is a uint while due_date and the other
        /// pay_ values are int, so a pay_begin above int.MaxValue fits here but would overflow if
        /// cast to int. PayInfo.Begin carries its begin value as a string instead.
        /// </summary>
        [DataMember(Name = "pay_begin")]
        public uint pay_begin { get; set; }

        [DataMember(Name = "due_date")]
        public int due_date { get; set; }

        [DataMember(Name = "pay_delay_day")]
        public int pay_delay_day { get; set; }

        [DataMember(Name = "pay_enable")]
        public int pay_enable { get; set; }

        [DataMember(Name = "pay_month")]
        public int pay_month { get; set; }

        [DataMember(Name = "pay_period")]
        public int pay_period { get; set; }

        /// <summary>
        /// 协议类型
        /// </summary>
        [DataMember(Name = "protocol")]
        public int protocol { get; set; }

        [DataMember(Name = "sim_card")]
        public string sim_card { get; set; }

        /// <summary>
        /// 设备状态 0停用 1待安装 2完工
        /// </summary>
        [DataMember(Name = "device_status")]
        public int device_status { get; set; }

        /// <summary>
        /// 关联视频IDNO
        /// </summary>
        [DataMember(Name = "related-device-idno")]
        public string relatedDeviceIdno { get; set; }

        [DataMember(Name = "remark")]
        public string remark { get; set; }

        [DataMember(Name = "calibration")]
        public string calibration { get; set; }

        /// <summary>
        /// 设备的最新状态
        /// </summary>
        [DataMember(Name = "last_dev_status")]
        public LastDevStatus LastStatus { get; set; }

        /// <summary>
        /// 16路状态信息
        /// </summary>
        [DataMember(Name = "info16Chs")]
        public ExtStatus Info16Chns { get; set; }

        /// <summary>
        /// The constructor does not create this list, so it is null when drivers is missing; check
        /// it before enumerating.
        /// </summary>
        [DataMember(Name = "drivers")]
        public List<DriverData> Drivers { get; set; }

        /// <summary>
        /// This is null unless the payload includes oil_calibration.
        /// </summary>
        [DataMember(Name = "oil_calibration")]
        public OilCalibration OilVt { get; set; }


        /// <summary>
        /// Pre-creating the nested objects lets code write device.mdvr.channel_names or
        /// device.hardwareInfo.Imei without building them first. Newtonsoft.Json runs this
        /// constructor and, under its default object-creation handling, fills the existing mdvr and
        /// hardwareInfo instances in place when those keys appear, so members missing from the
        /// payload keep these values. DataContractJsonSerializer creates data contract objects
        /// without running constructors, so these defaults do not apply there.
        /// </summary>
        public Device()
        {
            mdvr = new Mdvr();
            hardwareInfo = new HardwareInfo();
            // The three -1 values match the ones HardwareInfo's own constructor sets; -1 is the
            // default named in the position comments.
            hardwareInfo.Bsdrfposition = -1;
            hardwareInfo.Bsdrrposition = -1;
            hardwareInfo.BsdSetParamVer = -1;
        }
    }

    /// <summary>
    /// Scale and Capacity arrive as strings and are not parsed here, so numeric use needs a parse
    /// by the reader; Threshold reads as 0 when its key is absent.
    /// </summary>
    [DataContract]
    public class OilCalibration
    {
        [DataMember(Name = "scale")]
        public string Scale { get; set; }

        [DataMember(Name = "capacity")]
        public string Capacity { get; set; }

        [DataMember(Name = "threshold")]
        public int Threshold { get; set; }
    }

    /// <summary>
    /// This is one element of Device.Drivers. Every member is a string that stays null when its key
    /// is missing, and FullName is carried apart from LastName and FirstName with nothing here
    /// keeping them consistent.
    /// </summary>
    [DataContract]
    public class DriverData
    {
        [DataMember(Name = "full_name")]
        public string FullName { get; set; }

        [DataMember(Name = "last_name")]
        public string LastName { get; set; }

        [DataMember(Name = "first_name")]
        public string FirstName { get; set; }

        [DataMember(Name = "license_number")]
        public string LicenseNumber { get; set; }

        [DataMember(Name = "certificate_code")]
        public string CertificatteCode { get; set; }

        [DataMember(Name = "telephone")]
        public string Tel { get; set; }
    }

    [DataContract]
    public class Mdvr
    {
        [DataMember(Name = "channel_names")]
        public List<string> channel_names { get; set; }

        [DataMember(Name = "driver_name")]
        public string driver_name { get; set; }

        [DataMember(Name = "driver_telephone")]
        public string driver_telephone { get; set; }

        [DataMember(Name = "io_names")]
        public List<string> io_names { get; set; }

        [DataMember(Name = "plate_color")]
        public int plate_color { get; set; }

        [DataMember(Name = "temperature_sensor_names")]
        public List<string> temperature_sensor_names { get; set; }

        [DataMember(Name = "humidity_sensor_names")]
        public List<string> humidity_sensor_names { get; set; }

        [DataMember(Name = "vehicle_band")]
        public string vehicle_band { get; set; }

        [DataMember(Name = "vehicle_color")]
        public string vehicle_color { get; set; }

        [DataMember(Name = "vehicle_company")]
        public string vehicle_company { get; set; }

        [DataMember(Name = "vehicle_type")]
        public string vehicle_type { get; set; }

        [DataMember(Name = "vehicle_use")]
        public string vehicle_use { get; set; }

        /// <summary>
        /// Starting all four lists empty means a payload that omits a list key still leaves an
        /// enumerable list. A key sent with an explicit null replaces the list with null under
        /// Newtonsoft.Json's default settings, so the empty-list guarantee holds for missing keys
        /// alone.
        /// </summary>
        public Mdvr()
        {
            channel_names = new List<string>();
            io_names = new List<string>();
            temperature_sensor_names = new List<string>();
            humidity_sensor_names = new List<string>();
        }
    }

    /// <summary>
    /// MDVR的硬件信息，主要用在“配置-> 参数配置->基本参数配置”
    /// </summary>
    [DataContract]
    public class HardwareInfo
    {
        [DataMember(Name = "imei")]
        public string Imei { get; set; }

        /// <summary>
        /// BSD前镜头位置，默认-1
        /// 0x1E:转向左后视镜上
        /// 0x1D:转向左后视镜下
        /// 0x1C:盲区左后视镜上
        /// 0x1B:盲区左后视镜下
        /// 0x1A:左A柱上
        /// 0x19:左A柱下
        /// 0x18:前围左
        /// 0x17:保险杠左
        /// 0x06:后围左
        /// 0x05:左后轮上方
        /// 0x04:左后轮下方
        /// 0x03:右A柱下
        /// 0x02:右A柱上
        /// 0x01:盲区右后视镜上
        /// 0x00:盲区右后视镜下
        /// 0x0F:转向右后视镜上
        /// 0x0E:转向左后视镜下
        /// default:-1
        /// </summary>
        [DataMember(Name = "bsdrfposition")]
        public int Bsdrfposition { get; set; }

        /// <summary>
        /// 0x0D
        /// </summary>
        [DataMember(Name = "bsdsetparamver")]
        public int BsdSetParamVer { get; set; }

        /// <summary>
        /// BSD左后镜头位置，默认-1
        /// 0x1E:转向左后视镜上
        /// 0x1D:转向左后视镜下
        /// 0x1C:盲区左后视镜上
        /// 0x1B:盲区左后视镜下
        /// 0x1A:左A柱上
        /// 0x19:左A柱下
        /// 0x18:前围左
        /// 0x17:保险杠左
        /// 0x06:后围左
        /// 0x05:左后轮上方
        /// 0x04:左后轮下方
        /// 0x03:右A柱下
        /// 0x02:右A柱上
        /// 0x01:盲区右后视镜上
        /// 0x00:盲区右后视镜下
        /// 0x0F:转向右后视镜上
        /// 0x0E:转向左后视镜下
        /// 0x12:转向左后视镜上
        /// </summary>
        [DataMember(Name = "bsdrrposition")]
        public int Bsdrrposition { get; set; }

        /// <summary>
        /// Because the type is nullable, a payload without obdstatus leaves null rather than 0;
        /// test HasValue before reading.
        /// </summary>
        [DataMember(Name = "obdstatus", IsRequired=false)]
        public int? ObdStatus { get; set; }

        /// <summary>
        /// 协议支持的录像查询命令版本号
        /// </summary>
        [DataMember(Name = "recSearchCmdVer")]
        public int RecSearchCmdVer { get; set; }


        /// <summary>
        /// With these -1 defaults, an object built by Newtonsoft.Json from JSON that lacks
        /// bsdrfposition, bsdrrposition or bsdsetparamver reports -1 instead of 0, and 0 would
        /// clash with the listed position code 0x00. RecSearchCmdVer gets no default, so it reads
        /// as 0 when absent.
        /// </summary>
        public HardwareInfo()
        {
            BsdSetParamVer = -1;
            Bsdrfposition = -1;
            Bsdrrposition = -1;
        }
    }

    /// <summary>
    /// 最新状态
    /// </summary>
    [DataContract]
    public class LastDevStatus
    {

        /// <summary>
        /// 硬盘类型
        /// 用来确认外挂硬盘类型,1:表示TF卡, 2:表示usb扩展卡, 3:表示SATA机械硬盘, 4:表示SATA固态硬盘, 0x80上电查询没有u盘,但是存在, 0x80+上述类型表示硬盘经过过格式化,0表示没有硬盘
        /// 0：无硬盘 1：机械硬盘 2：固态硬盘 4:车载专用硬盘 8：eSD存储卡
        ///车载专用硬盘支持升级的IP15S  车载专用硬盘和正常的机械硬盘一样,在格式化 的时候带了车载专用格式化的flag
        /// </summary>
        [DataMember(Name = "disk_type")]
        public int DiskType { get; set; }

        /// <summary>
        /// 燃油
        /// </summary>
        [DataMember(Name = "fuel")]
        public uint Fuel { get; set; }

        /// <summary>
        /// 上一次有效位置
        /// </summary>
        [DataMember(Name = "gnss")]
        public LastValidPos LastPos { get; set; }

        /// <summary>
        /// 里程
        /// </summary>
        [DataMember(Name = "mileage")]
        public uint Mileage { get; set; }

        /// <summary>
        /// 网络类型
        /// </summary>
        [DataMember(Name = "network_type")]
        public uint NetworkType { get; set; }

        /// <summary>
        /// 停车时间
        /// </summary>
        [DataMember(Name = "parking_time")]
        public int ParkingTime { get; set; }

        /// <summary>
        /// 设备状态标识， bit1: ACC开关, 1打开, 0关闭
        /// </summary>
        [DataMember(Name = "status")]
        public List<uint> Status { get; set; }

        /// <summary>
        /// 温感数据
        /// </summary>
        [DataMember(Name = "temp_sensors")]
        public List<short> TempSensors { get; set; }

        /// <summary>
        /// This value stays the raw string from the payload and is not parsed into a date. The
        /// nested gnss object has its own GpsTime string. Status and TempSensors above are lists
        /// that stay null when their keys are missing, and TempSensors uses short so readings below
        /// zero fit.
        /// </summary>
        [DataMember(Name = "gps_time")]
        public string LastGpsTime { get; set; }
    }

    /// <summary>
    /// Lat and Lng are signed ints here but double in DevStatusLocObjModel, so the two position
    /// shapes differ in type even though their lat and lng keys match.
    /// </summary>
    [DataContract]
    public class LastValidPos
    {
        /// <summary>
        /// 高度
        /// </summary>
        [DataMember(Name = "alt")]
        public uint Altitude { get; set; }

        /// <summary>
        /// 角度
        /// </summary>
        [DataMember(Name = "angle")]
        public uint Angle { get; set; }

        /// <summary>
        /// GPS时间
        /// </summary>
        [DataMember(Name = "gnssTime")]
        public string GpsTime { get; set; }

        /// <summary>
        /// 纬度
        /// </summary>
        [DataMember(Name = "lat")]
        public int Lat { get; set; }

        /// <summary>
        /// 经度
        /// </summary>
        [DataMember(Name = "lng")]
        public int Lng { get; set; }

        /// <summary>
        /// 速度
        /// </summary>
        [DataMember(Name = "speed")]
        public uint Speed { get; set; }
    }

    /// <summary>
    /// This is a flat record: id and parent_id are plain ints with no object references, so any
    /// group tree has to be built by matching those values.
    /// </summary>
    [DataContract]
    public class Group
    {
        [DataMember(Name = "id")]
        public int id { get; set; }

        [DataMember(Name = "name")]
        public string name { get; set; }

        [DataMember(Name = "parent_id")]
        public int parent_id { get; set; }

        [DataMember(Name = "remark")]
        public string remark { get; set; }
    }

    /// <summary>
    /// 平台查显示16路用到的状态数据
    /// </summary>
    [DataContract]
    public class ExtStatus
    {
        /// <summary>
        /// These six uint words are passed through undecoded. The same type backs Device.Info16Chns
        /// and DevStatusStateObjModel.Info16Chs, both read from the info16Chs key, so a change here
        /// alters both payloads.
        /// </summary>
        [DataMember(Name = "extDiskType")]
        public uint ExtDiskType { get; set; }

        [DataMember(Name = "enableStatus")]
        public uint EnableStatus { get; set; }

        [DataMember(Name = "extStatus0")]
        public uint ExtStatus0 { get; set; }

        [DataMember(Name = "extStatus1")]
        public uint ExtStatus1 { get; set; }

        [DataMember(Name = "extDiskStatus")]
        public uint ExtDiskStatus { get; set; }

        [DataMember(Name = "ioStatus")]
        public uint IoStatus { get; set; }
    }
    #endregion


    /// <summary>
    /// 监控页面第三步，获取设备信息请求的数据体
    /// </summary>
    public class DevJsonModel
    {
        /// <summary>
        /// 终端号
        /// </summary>
        [JsonProperty(PropertyName = "devIdNo")]
        public string DevId { get; set; }

        /// <summary>
        /// 设备在线状态，1在线0离线
        /// </summary>
        [JsonProperty(PropertyName = "online")]
        public int Online { get; set; }

        /// <summary>
        /// 车牌号
        /// </summary>
        [JsonProperty(PropertyName = "plateIdNo")]
        public string PlateNo { get; set; }

        /// <summary>
        /// 1盒子（兼容1软解4摄像头、2摄像头（兼容2软解4）、4摄像头、4软解4、8摄像头、ip5（兼容ip5s）、专用3压缩4软解4盲区4主动安全1盒子、制卡
        /// </summary>
        [JsonProperty(PropertyName = "devType")]
        public int? DevType { get; set; } = 1;

        /// <summary>
        /// 隐私通道最大值为4294967295，0表示都不隐私
        /// </summary>
        [JsonProperty(PropertyName = "privacyChannels")]
        public uint? PrivacyChannels { get; set; }

        /// <summary>
        /// 分组ID
        /// </summary>
        [JsonProperty(PropertyName = "groupId")]
        public int GroupId { get; set; }

        /// <summary>
        /// 设备类型
        /// </summary>
        [JsonProperty(PropertyName = "icon")]
        public int DevIcon { get; set; }

        /// <summary>
        /// 设备ID，不同设备该值不同
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        /// <summary>
        /// DevJsonModel has no [DataContract], so Newtonsoft.Json writes every public property,
        /// with JsonProperty supplying the key. DevType starts at 1 from its initializer and keeps
        /// 1 when its key is missing, because the initializer runs before the properties are
        /// filled. DevType, this mask and the other nullable members become null when the payload
        /// sends an explicit null.
        /// </summary>
        [JsonProperty(PropertyName = "enableChannels")]
        public uint? EnableChannels { get; set; }

        /// <summary>
        /// MDVR扩展模块1B  (12 15 16 1f路)分别为0x0,0x1,0x2,0x4 的位或运算
        /// </summary>
        [JsonProperty(PropertyName = "module")]
        public uint? Module { get; set; }

        /// <summary>
        /// 通道数
        /// </summary>
        [JsonProperty(PropertyName = "channelNum")]
        public int ChNum { get; set; }

        /// <summary>
        /// 通道别名， 通道名之间使用"|"分隔，配置过大时，此数据不会被联网侧推送，需要平台WEB服务自行查询。
        /// </summary>
        [JsonProperty(PropertyName = "channelName")]
        public string ChannelNames { get; set; }

        /// <summary>
        /// 开关量数
        /// </summary>
        [JsonProperty(PropertyName = "ioNum")]
        public int IoNum { get; set; }

        /// <summary>
        /// 开关量别名， 别名之间用"|"分隔, 目前开关量使用规定如下：0车危报警灯（转向左），1车危报警灯（转向右），2锁车油路，3锁车电路，4门铃，5感应解防，6勿扰模式，
        /// </summary>
        [JsonProperty(PropertyName = "ioName")]
        public string IoNames { get; set; }

        /// <summary>
        /// 最近的定位信息， 配置过大时，此数据不会被联网侧推送，需要平台WEB服务自行查询。
        /// </summary>
        [JsonProperty(PropertyName = "lastPosition")]
        public LastPosion Pos { get; set; }

        /// <summary>
        /// SIM卡号
        /// </summary>
        [JsonProperty(PropertyName = "simCard")]
        public string SimCard { get; set; }

        /// <summary>
        /// 传输服务公司
        /// </summary>
        [JsonProperty(PropertyName = "company")]
        public string Company { get; set; }

        /// <summary>
        /// ChannelNames, IoNames, TempSensorNames and HumidityNames are each one '|'-joined string,
        /// unlike Mdvr's lists, so "A|B|C" splits into three names. According to their comments,
        /// large configurations may omit them, so expect null.
        /// </summary>
        [JsonProperty(PropertyName = "peripheralProtocol")]
        public int PeripheralProtocol { get; set; }

        /// <summary>
        /// This is null when the payload has no pay object.
        /// </summary>
        [JsonProperty(PropertyName = "pay")]
        public PayInfo Pay { get; set; }

        /// <summary>
        /// 温感数
        /// </summary>
        [JsonProperty(PropertyName = "tempSensorCount")]
        public uint? TempSensorNum { get; set; }

        /// <summary>
        /// 温感别名， 别名间用"|"分隔， 配置过大时，此数据不会被联网侧推送，需要平台WEB服务自行查询。
        /// </summary>
        [JsonProperty(PropertyName = "tempSensorNames")]
        public string TempSensorNames { get; set; }

        /// <summary>
        /// 温湿感数
        /// </summary>
        [JsonProperty(PropertyName = "humiditySensorCount")]
        public uint? HumiditySensorNum { get; set; }

        /// <summary>
        /// 温湿感别名， 别名间用"|"分隔， 配置过大时，此数据不会被联网侧推送，需要平台WEB服务自行查询。
        /// </summary>
        [JsonProperty(PropertyName = "humiditySensorNames")]
        public string HumidityNames { get; set; }
    }

    /// <summary>
    /// Begin holds a millisecond count as a string, unlike the uint Device.pay_begin, and it is not
    /// converted to a date here. Enable, PeriodInMonth, PaidPeriod and DelayDay read as 0 when
    /// their keys are absent.
    /// </summary>
    public class PayInfo
    {
        /// <summary>
        /// 是否启动流量值
        /// </summary>
        [JsonProperty(PropertyName = "enable")]
        public int Enable { get; set; }

        /// <summary>
        /// 流量值周期起始时间，此项用来计算指定时间段的流量值，为毫秒（ms）数，需要平台WEB服务自动转换为标准字符串（使用DateTimeTool）
        /// </summary>
        [JsonProperty(PropertyName = "begin")]
        public string Begin { get; set; }

        /// <summary>
        /// 使用流量值周期，以月为单位
        /// </summary>
        [JsonProperty(PropertyName = "period")]
        public int PeriodInMonth { get; set; }

        [JsonProperty(PropertyName = "paidPeriod")]
        public int PaidPeriod { get; set; }

        /// <summary>
        /// 流量值延迟计算时间，以天为单位
        /// </summary>
        [JsonProperty(PropertyName = "delayDay")]
        public int DelayDay { get; set; }
    }

    /// <summary>
    /// 最近的位置信息
    /// </summary>
    public class LastPosion
    {
        /// <summary>
        /// The key is "Loc" with a capital L, while DevStatusStateObjModel uses "loc". On reading,
        /// Newtonsoft.Json falls back to a case-insensitive match, but on writing it emits exactly
        /// the casing given here.
        /// </summary>
        [JsonProperty(PropertyName = "Loc")]
        public LocModel LocatePos { get; set; }


        /// <summary>
        /// 定位时间
        /// </summary>
        [JsonProperty(PropertyName = "dateTime")]
        public string GpsTime { get; set; }

        /// <summary>
        /// 状态数据DWord
        /// </summary>
        [JsonProperty(PropertyName = "statusDWord")]
        public uint Status { get; set; }

        /// <summary>
        /// 报警数据DWord
        /// </summary>
        [JsonProperty(PropertyName = "alarmDWord")]
        public uint Alarm { get; set; }
    }

    /// <summary>
    /// This wraps a status reply: result is an int code, and datas holds the entries, each tagged
    /// with its own DevId.
    /// </summary>
    [DataContract]
    public class DevStatusObjDataModel
    {
        [DataMember(Name = "data")]
        public List<DevStatusObjModel> datas { get; set; }
        [DataMember(Name = "result")]
        public int result { get; set; }

        /// <summary>
        /// Starting datas empty lets a reply with no data key be iterated without a null check.
        /// </summary>
        public DevStatusObjDataModel()
        {
            datas = new List<DevStatusObjModel>();
        }
    }

    [DataContract]
    public class DevStatusObjModel
    {
        /// <summary>
        /// 设备终端号
        /// </summary>
        [DataMember(Name = "devIDNO")]
        public string DevId { get; set; }

        /// <summary>
        /// 设备在线状态
        /// </summary>
        [DataMember(Name = "online")]
        public int Online { get; set; }
        /// <summary>
        /// State is null when an entry has no state object, so check it before reading position or
        /// record fields.
        /// </summary>
        [DataMember(Name = "state")]
        public DevStatusStateObjModel State { get; set; }
    }

    /// <summary>
    /// Speed, Fuel and Mileage are double here, while LastDevStatus holds fuel and mileage as uint,
    /// so the same quantity has different types in the two status shapes.
    /// </summary>
    [DataContract]
    public class DevStatusStateObjModel
    {
        [DataMember(Name = "dateTime")]
        public string GpsTime { get; set; }

        /// <summary>
        /// 经度海拔
        /// </summary>
        [DataMember(Name = "altitude")]
        public uint Altitude { get; set; }

        [DataMember(Name = "angle")]
        public uint Angle { get; set; }

        [DataMember(Name = "speed")]
        public double Speed { get; set; }

        [DataMember(Name = "fuel")]
        public double Fuel { get; set; }

        [DataMember(Name = "mileage")]
        public double Mileage { get; set; }

        [DataMember(Name = "networkType")]
        public uint NetworkType { get; set; }

        [DataMember(Name = "parkingTime")]
        public int ParkingTime { get; set; }

        // 以下几个属性为非标准属性
        [DataMember(Name = "devChnType")]
        public int DevChnType { get; set; }

        /// <summary>
        /// The three record-state fields are nullable, so an absent key yields null rather than 0,
        /// and callers can tell "not reported" from a zero state.
        /// </summary>
        [DataMember(Name = "recStatus", IsRequired=false)]
        public uint? RecordStatus { get; set; }               //该字段可能不存在

        [DataMember(Name = "ExtMirrorRecordState", IsRequired = false)]
        public uint? MirrorRecordState { get; set; }          //可能不存在字段

        [DataMember(Name = "ExtSubRecordState", IsRequired = false)]
        public uint? SubRecordState { get; set; }            //可能不存在字段

        /// <summary>
        /// This is null when the loc key is missing; read Lng and Lat after checking it.
        /// </summary>
        [DataMember(Name = "loc")]
        public DevStatusLocObjModel Locate { get; set; }

        /// <summary>
        /// 17路添加： 18扩展报警  20 扩展状态   19 扩展录像
        /// </summary>
        [DataMember(Name = "info16Chs")]
        public ExtStatus Info16Chs { get; set; }

        /// <summary>
        /// 需求32 状态扩展  2U
        /// </summary>
        [DataMember(Name = "ivmsStatus")]
        public DevIvmsStatusObjModel IvmsStatus { get; set; }

        /// <summary>
        /// 需求40 定制协议中的拓展温感数据和拓展温湿感数据  2U
        /// </summary>
        [DataMember(Name = "ivmsTempSensors")]
        public DevTempSensorsStatusObjModel IvmsTempSensorsStatus { get; set; }
    }

    [DataContract]
    public class DevStatusLocObjModel
    {
        /// <summary>
        /// 设备定位经度
        /// </summary>
        [DataMember(Name = "lng")]
        public double Lng { get; set; }

        /// <summary>
        /// 设备定位纬度
        /// </summary>
        [DataMember(Name = "lat")]
        public double Lat { get; set; }
    }

    /// <summary>
    /// The four uint status words are kept undecoded, and each reads as 0 when its key is absent.
    /// </summary>
    [DataContract]
    public class DevIvmsStatusObjModel
    {
        [DataMember(Name = "status0")]
        public uint Status0 { get; set; }

        [DataMember(Name = "status1")]
        public uint Status1 { get; set; }

        [DataMember(Name = "status2")]
        public uint Status2 { get; set; }

        [DataMember(Name = "status3")]
        public uint Status3 { get; set; }
    }

    /// <summary>
    /// Readings are short, so signed values from -32768 to 32767 fit. An absent key reads as 0,
    /// which looks the same as a real zero reading.
    /// </summary>
    [DataContract]
    public class DevTempSensorsStatusObjModel
    {
        [DataMember(Name = "sensor0")]
        public short Sensor0 { get; set; }

        [DataMember(Name = "sensor1")]
        public short Sensor1 { get; set; }

        [DataMember(Name = "sensor2")]
        public short Sensor2 { get; set; }

        [DataMember(Name = "sensor3")]
        public short Sensor3 { get; set; }
    }

    /// <summary>
    /// 下行请求检测的Post请求结构体
    /// </summary>
    public class DownlinkDetectionRequest : RequestBaseModel
    {
        /// <summary>
        /// 需要检查通道可用性的IDNO
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }
    }


    /// <summary>
    /// 服务指令下发POST请求结构体
    /// </summary>
    public class DownlinkModel : RequestBaseModel

    {
        /// <summary>
        /// 设备的IDNO 号字符串，用户做参的时候把所有IDNO 最终拼接成一个字符串
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIdnos { get; set; }

        /// <summary>
        /// 指令的类型，详见文档 5.5 下行类型字段说明
        /// </summary>
        [JsonProperty("dataType")]
        public int DataType { get; set; }

        /// <summary>
        /// 指令数据，详见文档 5.6 下行报文格式定义
        /// </summary>
        [JsonProperty("content")]
        public string Content { get; set; }
    }

    #region 设置区域
    /// <summary>
    /// The request serializes as operType plus an areas array of CircleAreaModel, together with any
    /// members inherited from SetAreaRequestModel.
    /// </summary>
    public class CircleSetRequestModel : SetAreaRequestModel
    {
        /// <summary>
        /// With CircleAreas starting empty, a request built without adding areas serializes
        /// "areas": [] instead of null.
        /// </summary>
        public CircleSetRequestModel()
        {
            CircleAreas = new List<CircleAreaModel>();
        }

        /// <summary>
        /// 设置类型：0更新，1追加
        /// </summary>
        [JsonProperty(PropertyName = "operType")]
        public int OperateType { get; set; }

        /// <summary>
        /// 设置的圆形区域的数组
        /// </summary>
        [JsonProperty(PropertyName = "areas")]
        public List<CircleAreaModel> CircleAreas { get; set; }
    }

    /// <summary>
    /// The JSON shape matches CircleSetRequestModel; the difference is the element type
    /// Jt2019CircleAreaModel, which derives from a different base class.
    /// </summary>
    public class Jt2019CircleSetRequestModel : SetAreaRequestModel
    {
        /// <summary>
        /// Starting the list empty gives the same "areas": [] result for a request with no circles
        /// added.
        /// </summary>
        public Jt2019CircleSetRequestModel()
        {
            CircleAreas = new List<Jt2019CircleAreaModel>();
        }

        /// <summary>
        /// 设置类型：0更新，1追加
        /// </summary>
        [JsonProperty(PropertyName = "operType")]
        public int OperateType { get; set; }

        /// <summary>
        /// 设置的圆形区域的数组
        /// </summary>
        [JsonProperty(PropertyName = "areas")]
        public List<Jt2019CircleAreaModel> CircleAreas { get; set; }
    }

    /// <summary>
    /// No validation happens here; the centre and radius are serialized exactly as set.
    /// </summary>
    public class CircleAreaModel : AreaBaseModel
    {
        /// <summary>
        /// 圆心位置纬度
        /// </summary>
        [JsonProperty(PropertyName = "centerLat")]
        public double CenterLat { get; set; }

        /// <summary>
        /// 圆心经度
        /// </summary>
        [JsonProperty(PropertyName = "centerLng")]
        public double CenterLng { get; set; }

        /// <summary>
        /// 半径
        /// </summary>
        [JsonProperty(PropertyName = "radius")]
        public double Radius { get; set; }
    }

    /// <summary>
    /// It has the same three fields as CircleAreaModel on a different base class, so neither type
    /// can go into the other's request list.
    /// </summary>
    public class Jt2019CircleAreaModel : Jt2019AreaBaseModel
    {
        /// <summary>
        /// 圆心位置纬度
        /// </summary>
        [JsonProperty(PropertyName = "centerLat")]
        public double CenterLat { get; set; }

        /// <summary>
        /// 圆心经度
        /// </summary>
        [JsonProperty(PropertyName = "centerLng")]
        public double CenterLng { get; set; }

        /// <summary>
        /// 半径
        /// </summary>
        [JsonProperty(PropertyName = "radius")]
        public double Radius { get; set; }
    }
    #endregion


    #region 删除 围栏和线路

    /// <summary>
    /// ErrorCode is filled from the status key and ErrorMsg from message. Keys such as orginalCmd
    /// must stay exactly as written, because Newtonsoft.Json matches keys by spelling.
    /// </summary>
    public class DeleteAreaAndLineResponseModel
    {
        /// <summary>
        /// 目标设备IDNO
        /// </summary>
        [JsonProperty("devIDNO")]
        public string DevId { get; set; }

        /// <summary>
        /// 设备的LPN车牌号码
        /// </summary>
        [JsonProperty("plateIdNo")]
        public string VehicleNo { get; set; }

        /// <summary>
        /// 当前消息的类型，字符串 “SetArea”
        /// </summary>
        [JsonProperty("orginalCmd")]
        public string MsgType { get; set; }

        /// <summary>
        /// 结果码，0成功，1失败，2超时
        /// </summary>
        [JsonProperty("status")]
        public int ErrorCode { get; set; }

        /// <summary>
        /// 结果信息字符串
        /// </summary>
        [JsonProperty("message")]
        public string ErrorMsg { get; set; }

        /// <summary>
        /// This is null when the reply carries no data object.
        /// </summary>
        [JsonProperty("data")]
        public OperTypeModel Data { get; set; }
    }


    /// <summary>
    /// 发送删除区域或者线路信息请求的数据体模型
    /// </summary>
    public class DeleteRequestModel : RequestBaseModel
    {
        /// <summary>
        /// 设置目标设备ID号字符串 idno1|idno2.
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }


        /// <summary>
        /// 0表示删除指定ID的线路
        /// 1表示删除所有线路
        /// </summary>
        [JsonProperty("operType")]
        public int OperateType { get; set; }
    }
    /// <summary>
    /// 发送删除区域信息请求的数据体模型
    /// </summary>
    public class DeleteAreaRequestModel : DeleteRequestModel
    {
        /// <summary>
        /// 0矩形 1多边形 2圆形，4路线，5轨迹线路
        /// </summary>
        [JsonProperty("areaType")]
        public int AreaType { get; set; }

        /// <summary>
        /// 指定的区域ID
        /// </summary>
        [JsonProperty("areaIds")]
        public string AreaIds { get; set; }
    }
    /// <summary>
    /// 发送删除线路信息请求的数据体模型
    /// </summary>
    public class DeleteLineRequestModel : DeleteRequestModel
    {
        /// <summary>
        /// 需要删除的路线的ID
        /// </summary>
        [JsonProperty("routeIds")]
        public string RouteIds { get; set; }

    }
    /// <summary>
    /// 发送删除轨迹线路信息请求的数据体模型
    /// </summary>
    public class DeleteTrackLineRequestModel : DeleteLineRequestModel
    {
        /// <summary>
        /// DeleteTrackLineRequestModel derives from DeleteLineRequestModel, so its JSON carries
        /// devIdnos, operType and routeIds as well as indexIds, plus whatever RequestBaseModel
        /// adds. devIdnos is one string, for example "idA|idB" for two devices, as its comment on
        /// DeleteRequestModel shows.
        /// </summary>
        [JsonProperty("indexIds")]
        public string IndexIds { get; set; }
    }
    #endregion

    /// <summary>
    /// 司机信息数据体模型
    /// </summary>
    public class DriverInfoDataModel
    {
        /// <summary>
        /// 控制字 0面部识别1 IC卡2指纹
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public int InfoType { get; set; }

        /// <summary>
        /// 司机姓名
        /// </summary>
        [JsonProperty(PropertyName = "drivingName")]
        public string DriverName { get; set; }

        /// <summary>
        /// 司机身份证号码
        /// </summary>
        [JsonProperty(PropertyName = "cardNO")]
        public string IdNum { get; set; }

        /// <summary>
        /// 兼容JT/T标准：司机从业资格证上的编码
        /// </summary>
        [JsonProperty(PropertyName = "licence")]
        public string Qualification { get; set; }

        /// <summary>
        /// 兼容JT/T标准：从业资格证颁发机构名称
        /// </summary>
        [JsonProperty(PropertyName = "orgName")]
        public string QualificationOrg { get; set; }

        /// <summary>
        /// 兼容JT/T标准：电子运单号
        /// </summary>
        [JsonProperty(PropertyName = "waybill")]
        public string ElectronicWaybill { get; set; }
    }

    /// <summary>
    /// 司机信息
    /// </summary>
    public class DriverInfo
    {
        /// <summary>
        /// 司机信息字符串
        /// </summary>
        public string DriverAllInfo { get; set; }

        /// <summary>
        /// DriverInfo has no JsonProperty attributes, so Newtonsoft.Json would use the property
        /// names as keys. Five of its properties share names with DriverInfoDataModel's, whose
        /// attributes map them to drivingName, cardNO, licence, orgName and waybill.
        /// </summary>
        public string DriverName { get; set; }

        public string IdNum { get; set; }

        public string Qualification { get; set; }

        public string QualificationOrg { get; set; }

        public string ElectronicWaybill { get; set; }
    }
}
