/*
 * Defines plain data-transfer classes that carry terminal, server, alarm, vehicle, link-server,
 * media-search, upgrade and fatigue-monitoring settings to and from JSON through Newtonsoft.Json.
 * Each property's JsonProperty attribute fixes the exact key used on serialization, so a C#
 * property can be renamed freely while a change to the attribute string changes the wire format.
 * The Jt2019 and regional variants mostly extend a base model by inheritance, so one serialized
 * object holds the base keys plus the added ones; Jt2019ServerParamModel instead stands alone and
 * repeats the APN and address fields without the TCP and UDP ports. No class checks ranges,
 * formats or the comma-separated device lists, so values pass through exactly as set, and
 * value-type properties whose key is absent on deserialization keep their C# default of 0.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// 一般协议的终端下发参数
    /// 包括：终端参数、服务器通讯参数、报警附加信息参数、终端功能参数、链路服务器连接参数
    /// </summary>
    public class DevInfoParamModel
    {
        /// <summary>
        /// Serialized under the key "provinceId" as a plain integer; when the key is absent from
        /// incoming JSON the value stays 0, which cannot be told apart from an explicit 0.
        /// </summary>
        [JsonProperty(PropertyName = "provinceId")]
        public int ProvinceId { get; set; }

        /// <summary>
        /// Serialized under "cityId"; like ProvinceId it is a non-nullable int, so a missing key
        /// and a sent 0 both deserialize to 0. Every Jt2019DevInfoParamModel carries this key too,
        /// through inheritance.
        /// </summary>
        [JsonProperty(PropertyName = "cityId")]
        public int CityId { get; set; }

        /// <summary>
        /// 制造商
        /// </summary>
        [JsonProperty(PropertyName = "mac")]
        public string Mac { get; set; }

        /// <summary>
        /// 车牌号码
        /// </summary>
        [JsonProperty(PropertyName = "plateNumber")]
        public string PlateNumber { get; set; }

        /// <summary>
        /// 车牌颜色
        /// </summary>
        [JsonProperty(PropertyName = "plateColor")]
        public int PlateColor { get; set; }

        /// <summary>
        /// TCP超时时间
        /// </summary>
        [JsonProperty(PropertyName = "tcpAnswerTimeout")]
        public int TcpAnswerTimeout { get; set; }

        /// <summary>
        /// TCP重传次数
        /// </summary>
        [JsonProperty(PropertyName = "tcpRepeatCount")]
        public int TcpRepeatCount { get; set; }

        /// <summary>
        /// UDP超时时间
        /// </summary>
        [JsonProperty(PropertyName = "udpAnswerTimeout")]
        public int UdpAnswerTimeout { get; set; }

        /// <summary>
        /// UDP重传次数
        /// </summary>
        [JsonProperty(PropertyName = "udpRepeatCount")]
        public int UdpRepeatCount { get; set; }

        /// <summary>
        /// 终端短信应答超时时间
        /// </summary>
        [JsonProperty(PropertyName = "smsAnswerTimeout")]
        public int SmsAnswerTimeout { get; set; }

        /// <summary>
        /// 短信重传次数
        /// </summary>
        [JsonProperty(PropertyName = "smsRepeatCount")]
        public int SmsRepeatCount { get; set; }

        /// <summary>
        /// 心跳包时间间隔
        /// </summary>
        [JsonProperty(PropertyName = "heartBeat")]
        public uint HeartBeat { get; set; }
    }

    /// <summary>
    /// 2019一般协议的终端下发参数
    /// 包括：终端参数、服务器通讯参数、报警附加信息参数、终端功能参数、链路服务器连接参数
    /// </summary>
    public class Jt2019DevInfoParamModel : DevInfoParamModel
    {
        /// <summary>
        /// 终端定位设置
        /// </summary>
        [JsonProperty(PropertyName = "gnssLocationMode")]
        public int GnssLocationMode { get; set; }

        /// <summary>
        /// GNSS模块详细定位数据波特率
        /// </summary>
        [JsonProperty(PropertyName = "gnssBaudRate")]
        public uint GnssBaudRate { get; set; }

        /// <summary>
        /// GNSS模块详细定位数据输出频率
        /// </summary>
        [JsonProperty(PropertyName = "gnssOutputFrequency")]
        public uint GnssOutputFrequency { get; set; }

        /// <summary>
        /// GNSS模块详细定位数据采集频率
        /// </summary>
        [JsonProperty(PropertyName = "gnssCollectionFrequency")]
        public uint GnssCollectionFrequency { get; set; }

        /// <summary>
        /// GNSS模块详细定位数据上传方式
        /// </summary>
        [JsonProperty(PropertyName = "gnssLocationDataUploadWay")]
        public uint GnssLocationDataUploadWay { get; set; }

        /// <summary>
        /// GNSS模块详细定位数据上传设置
        /// </summary>
        [JsonProperty(PropertyName = "gnssLocationDataUploadSet")]
        public uint GnssLocationDataUploadSet { get; set; }

        /// <summary>
        /// CAN总线通道1采集时间间隔
        /// </summary>
        [JsonProperty(PropertyName = "canChn1CollectionTimeSpan")]
        public uint CanChn1CollectionTimeSpan { get; set; }

        /// <summary>
        /// CAN总线通道1上传时间间隔
        /// </summary>
        [JsonProperty(PropertyName = "canChn1UploadTimeSpan")]
        public uint CanChn1UploadTimeSpan { get; set; }

        /// <summary>
        /// CAN总线通道2采集时间间隔
        /// </summary>
        [JsonProperty(PropertyName = "canChn2CollectionTimeSpan")]
        public uint CanChn2CollectionTimeSpan { get; set; }

        /// <summary>
        /// CAN总线通道2上传时间间隔
        /// </summary>
        [JsonProperty(PropertyName = "canChn2UploadTimeSpan")]
        public uint CanChn2UploadTimeSpan { get; set; }

        /// <summary>
        /// CAN总线ID单独采集设置
        /// </summary>
        [JsonProperty(PropertyName = "canSingleCollectionSet")]
        public ulong CanSingleCollectionSet { get; set; }
    }

    /// <summary>
    /// 一般协议的服务器参数
    /// </summary>
    public class ServerParamModel
    {
        /// <summary>
        /// APN1
        /// </summary>
        [JsonProperty(PropertyName = "apn")]
        public string Apn { get; set; }

        /// <summary>
        /// APN1密码
        /// </summary>
        [JsonProperty(PropertyName = "apnPassword")]
        public string ApnPassword { get; set; }

        /// <summary>
        /// APN1用户名
        /// </summary>
        [JsonProperty(PropertyName = "apnUser")]
        public string ApnUser { get; set; }

        /// <summary>
        /// 备份APN1
        /// </summary>
        [JsonProperty(PropertyName = "backupApn")]
        public string BackupApn { get; set; }

        /// <summary>
        /// 备份APN1密码
        /// </summary>
        [JsonProperty(PropertyName = "backupApnPassword")]
        public string BackupApnPassword { get; set; }

        /// <summary>
        /// 备份APN1用户名
        /// </summary>
        [JsonProperty(PropertyName = "backupApnUser")]
        public string BackupApnUser { get; set; }
                
        /// <summary>
        /// 备用服务器地址
        /// </summary>
        [JsonProperty(PropertyName = "backupServerAddress")]
        public string BackupServerAddress { get; set; }

        /// <summary>
        /// 主服务器地址
        /// </summary>
        [JsonProperty(PropertyName = "serverAddress")]
        public string ServerAddress { get; set; }

        /// <summary>
        /// 媒体服务器地址
        /// </summary>
        [JsonProperty(PropertyName = "fileServerAddress")]
        public string FileServerAddress { get; set; }

        /// <summary>
        /// 备用媒体服务器地址
        /// </summary>
        [JsonProperty(PropertyName = "backupFileServerAddress")]
        public string BackupFileServerAddress { get; set; }

        /// <summary>
        /// TCP端口
        /// </summary>
        [JsonProperty(PropertyName = "tcpPort")]
        public int TcpPort { get; set; }

        /// <summary>
        /// UDP端口
        /// </summary>
        [JsonProperty(PropertyName = "udpPort")]
        public int UdpPort { get; set; }
    }

    /// <summary>
    /// 2019一般协议的服务器参数
    /// </summary>
    public class Jt2019ServerParamModel
    {
        /// <summary>
        /// APN1
        /// </summary>
        [JsonProperty(PropertyName = "apn")]
        public string Apn { get; set; }

        /// <summary>
        /// APN1密码
        /// </summary>
        [JsonProperty(PropertyName = "apnPassword")]
        public string ApnPassword { get; set; }

        /// <summary>
        /// APN1用户名
        /// </summary>
        [JsonProperty(PropertyName = "apnUser")]
        public string ApnUser { get; set; }

        /// <summary>
        /// 备份APN1
        /// </summary>
        [JsonProperty(PropertyName = "backupApn")]
        public string BackupApn { get; set; }

        /// <summary>
        /// 备份APN1密码
        /// </summary>
        [JsonProperty(PropertyName = "backupApnPassword")]
        public string BackupApnPassword { get; set; }

        /// <summary>
        /// 备份APN1用户名
        /// </summary>
        [JsonProperty(PropertyName = "backupApnUser")]
        public string BackupApnUser { get; set; }

        /// <summary>
        /// 备用服务器地址
        /// </summary>
        [JsonProperty(PropertyName = "backupServerAddress")]
        public string BackupServerAddress { get; set; }

        /// <summary>
        /// 主服务器地址
        /// </summary>
        [JsonProperty(PropertyName = "serverAddress")]
        public string ServerAddress { get; set; }

        /// <summary>
        /// 媒体服务器地址
        /// </summary>
        [JsonProperty(PropertyName = "fileServerAddress")]
        public string FileServerAddress { get; set; }

        /// <summary>
        /// 备用媒体服务器地址
        /// </summary>
        [JsonProperty(PropertyName = "backupFileServerAddress")]
        public string BackupFileServerAddress { get; set; }

        /// <summary>
        /// APN2
        /// </summary>
        [JsonProperty(PropertyName = "slaveApn")]
        public string SlaveApn { get; set; }

        /// <summary>
        /// APN2用户名
        /// </summary>
        [JsonProperty(PropertyName = "slaveApnUser")]
        public string SlaveApnUser { get; set; }

        /// <summary>
        /// APN2密码
        /// </summary>
        [JsonProperty(PropertyName = "slaveApnPassword")]
        public string SlaveApnPassword { get; set; }

        /// <summary>
        /// 远程升级服务器地址
        /// </summary>
        [JsonProperty(PropertyName = "slaveServerAddress")]
        public string SlaveServerAddress { get; set; }

        /// <summary>
        /// 道路运输证IC卡认证主服务器IP地址或域名
        /// </summary>
        [JsonProperty(PropertyName = "rtcICServerAddress")]
        public string TransportIcCardMainServerAddr { get; set; }

        /// <summary>
        /// 道路运输证IC卡认证主服务器TCP端口
        /// </summary>
        [JsonProperty(PropertyName = "rtcICServerTcpPort")]
        public int TransportIcCardMainServerTcpPort { get; set; }

        /// <summary>
        /// 道路运输证IC卡认证主服务器UDP端口
        /// </summary>
        [JsonProperty(PropertyName = "rtcICServerUdpPort")]
        public int TransportIcCardMainServerUdpPort { get; set; }

        /// <summary>
        /// 道路运输证IC卡认证备份服务器IP地址或域名
        /// </summary>
        [JsonProperty(PropertyName = "rtcICBackupServerAddr")]
        public string TransportIcCardBackupServerAddr { get; set; }
    }

    /// <summary>
    /// 一般协议的报警附加信息服务参数
    /// </summary>
    public class AlarmParamModel
    {
        /// <summary>
        /// 报警屏蔽字
        /// </summary>
        [JsonProperty(PropertyName = "alarmMask")]
        public uint AlarmMask { get; set; }

        /// <summary>
        /// 报警发送文本SMS开关
        /// </summary>
        [JsonProperty(PropertyName = "alarmSmsMask")]
        public uint AlarmSmsMask { get; set; }

        /// <summary>
        /// 报警拍照开关
        /// </summary>
        [JsonProperty(PropertyName = "alarmSnapshotMask")]
        public uint AlarmSnapshotMask { get; set; }

        /// <summary>
        /// 报警拍摄存储标志
        /// </summary>
        [JsonProperty(PropertyName = "alarmSnapshotStorageMask")]
        public uint AlarmSnapshotStorageMask { get; set; }

        /// <summary>
        /// 关键标志
        /// </summary>
        [JsonProperty(PropertyName = "keyMask")]
        public uint KeyMask { get; set; }

        /// <summary>
        /// 围栏半径
        /// </summary>
        [JsonProperty(PropertyName = "fenceRadius")]
        public uint FenceRadius { get; set; }
    }

    /// <summary>
    ///  2019一般协议的报警附加信息服务参数
    /// </summary>
    public class Jt2019AlarmParamModel : AlarmParamModel
    {
        /// <summary>
        /// 违规驾驶
        /// </summary>
        [JsonProperty(PropertyName = "illegalDriving")]
        public string IllegalDriving { get; set; }
    }

    /// <summary>
    /// 一般协议的报警附加信息服务参数-含禁止驾驶信息
    /// </summary>
    public class AlarmParamModelWithDrivingForbid : AlarmParamModel
    {
        /// <summary>
        /// 禁止驾驶信息
        /// </summary>
        [JsonProperty(PropertyName = "drivingForbid")]
        public DrivingForbidModel DrivingForbid { get; set; }
    }

    /// <summary>
    /// 2019一般协议的报警附加信息服务参数-含禁止驾驶信息
    /// </summary>
    public class Jt2019AlarmParamModelWithDrivingForbid : Jt2019AlarmParamModel
    {
        /// <summary>
        /// 禁止驾驶信息
        /// </summary>
        [JsonProperty(PropertyName = "drivingForbid")]
        public DrivingForbidModel DrivingForbid { get; set; }
    }
    /// <summary>
    /// 一般协议的终端功能服务参数
    /// </summary>
    public class VehicleParamModel
    {
        /// <summary>
        /// 汇报基准
        /// </summary>
        [JsonProperty(PropertyName = "locationReportingBasis")]
        public uint LocationReportingBasis { get; set; }

        /// <summary>
        /// 定位汇报策略
        /// </summary>
        [JsonProperty(PropertyName = "locationReportingStrategy")]
        public int LocationReportingStrategy { get; set; }

        /// <summary>
        /// 最大连续驾驶时间
        /// </summary>
        [JsonProperty(PropertyName = "maxContinousDrivingTime")]
        public uint MaxContinousDrivingTime { get; set; }

        /// <summary>
        /// 最大累计驾驶时间
        /// </summary>
        [JsonProperty(PropertyName = "maxDrivingTime")]
        public uint MaxDrivingTime { get; set; }

        /// <summary>
        /// 最长停车时间
        /// </summary>
        [JsonProperty(PropertyName = "maxParkingTime")]
        public uint MaxParkingTime { get; set; }

        /// <summary>
        /// 最高速度
        /// </summary>
        [JsonProperty(PropertyName = "maxSpeed")]
        public uint MaxSpeed { get; set; }

        /// <summary>
        /// 最小休息时间
        /// </summary>
        [JsonProperty(PropertyName = "minRestTime")]
        public uint MinRestTime { get; set; }

        /// <summary>
        /// 默认汇报时间间隔
        /// </summary>
        [JsonProperty(PropertyName = "intervalDefault")]
        public uint IntervalDefault { get; set; }

        /// <summary>
        /// 紧急情况汇报时间间隔
        /// </summary>
        [JsonProperty(PropertyName = "intervalWhenEmergence")]
        public uint IntervalWhenEmergence { get; set; }

        /// <summary>
        /// 未登录情况汇报时间间隔
        /// </summary>
        [JsonProperty(PropertyName = "intervalWhenNotLoggedIn")]
        public uint IntervalWhenNotLoggedIn { get; set; }

        /// <summary>
        /// 休眠情况汇报时间间隔
        /// </summary>
        [JsonProperty(PropertyName = "intervalWhenSleep")]
        public uint IntervalWhenSleep { get; set; }

        /// <summary>
        /// 拐点补传角度
        /// </summary>
        [JsonProperty(PropertyName = "inflectionPointAnglur")]
        public uint InflectionPointAnglur { get; set; }

        /// <summary>
        /// 默认汇报距离间隔
        /// </summary>
        [JsonProperty(PropertyName = "distanceDefault")]
        public uint DistanceDefault { get; set; }

        /// <summary>
        /// 紧急情况汇报距离间隔
        /// </summary>
        [JsonProperty(PropertyName = "distanceWhenEmergence")]
        public uint DistanceWhenEmergence { get; set; }

        /// <summary>
        /// 未登录情况汇报距离间隔
        /// </summary>
        [JsonProperty(PropertyName = "distanceWhenNotLoggedIn")]
        public uint DistanceWhenNotLoggedIn { get; set; }

        /// <summary>
        /// 休眠情况汇报距离间隔
        /// </summary>
        [JsonProperty(PropertyName = "distanceWhenSleep")]
        public uint DistanceWhenSleep { get; set; }

        /// <summary>
        /// 里程读数
        /// </summary>
        [JsonProperty(PropertyName = "odometerReadings")]
        public uint OdometerReadings { get; set; }
        
        /// <summary>
        /// 超速报警持续时间阈值
        /// </summary>
        [JsonProperty(PropertyName = "overSpeedDuration")]
        public uint OverSpeedDuration { get; set; }

        /// <summary>
        /// 超速报警预警偏差
        /// </summary>
        [JsonProperty(PropertyName = "overSpeedWarnningDeviations")]
        public uint OverSpeedWarnningDeviations { get; set; }

        /// <summary>
        /// 疲劳驾驶预警偏差
        /// </summary>
        [JsonProperty(PropertyName = "fatigueDrivingWarnningDeviations")]
        public uint FatigueDrivingWarnningDeviations { get; set; }

        /// <summary>
        /// 超重报警车辆-满载
        /// </summary>
        [JsonProperty(PropertyName = "fullload")]
        public uint FullLoad { get; set; }

        /// <summary>
        /// 超重报警车辆-超载
        /// </summary>
        [JsonProperty(PropertyName = "overLoad")]
        public uint OverLoad { get; set; }

        /// <summary>
        /// 超重报警车辆-严重超载
        /// </summary>
        [JsonProperty(PropertyName = "seriousLoad")]
        public uint SeriousLoad { get; set; }
    }

    /// <summary>
    /// 2019一般协议的终端功能服务参数
    /// </summary>
    public class Jt2019VehicleParamModel : VehicleParamModel
    {
        /// <summary>
        /// 超速报警预警偏差
        /// </summary>
        [JsonProperty(PropertyName = "overSpeedWarnningDeviations")]
        public uint OverSpeedWarnningDeviations { get; set; }
        /// <summary>
        /// 疲劳驾驶预警偏差
        /// </summary>
        [JsonProperty(PropertyName = "fatigueDrivingWarnningDeviations")]
        public uint FatigueDrivingWarnningDeviations { get; set; }
        /// <summary>
        /// 碰撞报警参数设置
        /// </summary>
        [JsonProperty(PropertyName = "collisionAlarmParamSet")]
        public uint CollisionAlarmParamSet { get; set; }
        /// <summary>
        /// 侧翻报警参数设置
        /// </summary>
        [JsonProperty(PropertyName = "rollAlarmParamSet")]
        public uint RollAlarmParamSet { get; set; }
        /// <summary>
        /// 定时拍照控制
        /// </summary>
        [JsonProperty(PropertyName = "controlForTakePhotoOnTime")]
        public uint ControlForTakePhotoOnTime { get; set; }
        /// <summary>
        /// 定距拍照控制
        /// </summary>
        [JsonProperty(PropertyName = "controlForTakePhotoOnDistance")]
        public uint ControlForTakePhotoOnDistance { get; set; }
    }

    /// <summary>
    /// 链路服务器连接参数1 (code=0x8900)
    /// </summary>
    public class LinkServerModel1
    {
        /// <summary>
        /// 连接控制
        /// </summary>
        [JsonProperty(PropertyName = "connectControl")]
        public int ConnectControl { get; set; }
    }

    /// <summary>
    /// 链路服务器连接参数2 (code=0x8205)
    /// </summary>
    public class LinkServerModel2
    {
        /// <summary>
        /// 连接控制
        /// </summary>
        [JsonProperty(PropertyName = "connectControl")]
        public int ConnectControl { get; set; }

        /// <summary>
        /// APN
        /// </summary>
        [JsonProperty(PropertyName = "apn")]
        public string Apn { get; set; }

        /// <summary>
        /// APN用户名
        /// </summary>
        [JsonProperty(PropertyName = "apnUser")]
        public string ApnUser { get; set; }

        /// <summary>
        /// APN密码
        /// </summary>
        [JsonProperty(PropertyName = "apnPassword")]
        public string ApnPassword { get; set; }

        /// <summary>
        /// 服务器地址
        /// </summary>
        [JsonProperty(PropertyName = "serverAddress")]
        public string ServerAddress { get; set; }

        /// <summary>
        /// TCP端口
        /// </summary>
        [JsonProperty(PropertyName = "tcpPort")]
        public int TcpPort { get; set; }

        /// <summary>
        /// UDP端口
        /// </summary>
        [JsonProperty(PropertyName = "udpPort")]
        public int UdpPort { get; set; }

        /// <summary>
        /// 连接到指定服务器的时限
        /// </summary>
        [JsonProperty(PropertyName = "returnMinute")]
        public string ReturnMinute { get; set; }
    }
    #region 一般协议通用

    /// <summary>
    /// 多媒体检索
    /// </summary>
    public class MediaSearchModel : RequestBaseModel
    {
        /// <summary>
        /// 设备ID集合，
        /// 以逗号分隔
        /// </summary>
        [JsonProperty(PropertyName = "devIdnos")]
        public string DevIdnos { get; set; }

        /// <summary>
        /// 多媒体类型
        ///（0：图像；1：音频；2：视频）
        /// </summary>
        [JsonProperty(PropertyName = "mediaType")]
        public int MediaType { get; set; }

        /// <summary>
        /// 通道ID
        /// </summary>
        [JsonProperty(PropertyName = "channel")]
        public int Channel { get; set; }

        /// <summary>
        /// 事件项编码
        /// </summary>
        [JsonProperty(PropertyName = "eventType")]
        public int EventType { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        [JsonProperty(PropertyName = "startTime")]
        public string StartTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        [JsonProperty(PropertyName = "endTime")]
        public string EndTime { get; set; }
    }
    #endregion

    /// <summary>
    /// 下发升级包
    /// </summary>
    public class SendUpgradePackgeModel : RequestBaseModel
    {
        /// <summary>
        /// 设备ID集合， 以逗号分隔
        /// </summary>
        [JsonProperty(PropertyName = "devIdnos")]
        public string DevIdnos { get; set; }

        /// <summary>
        /// 升级类型
        /// </summary>
        [JsonProperty(PropertyName = "upgradeType")]
        public int UpgradeType { get; set; }

        /// <summary>
        /// 制造商ID
        /// </summary>
        [JsonProperty(PropertyName = "manufacturerId")]
        public string ManufacturerId { get; set; }

        /// <summary>
        /// 设备型号
        /// </summary>
        [JsonProperty(PropertyName = "vesion")]
        public string Vesion { get; set; }

        /// <summary>
        /// 升级包数据
        /// </summary>
        [JsonProperty(PropertyName = "upgradeData")]
        public string UpgradeData { get; set; }
    }

    #region 设置疲劳疑似程度
    /// <summary>
    /// 下发疲劳疑似程度请求参数
    /// </summary>
    public class SetDsmRequestModel : RequestBaseModel
    {
        /// <summary>
        /// 设备ID集合
        /// </summary>
        [JsonProperty(PropertyName = "devIdnos")]
        public string DevIds { get; set; }
        /// <summary>
        /// 参数信息
        /// </summary>
        [JsonProperty(PropertyName = "parameters")]
        public DsmParamsModel DsmParams { get; set; }
    }
    /// <summary>
    /// 设置精驾疲劳分析柔性串口透传类
    /// </summary>
    public class SetJingDsmParamsModel
    {
        /// <summary>
        /// Creates the nested parameter object up front, so a new instance can have its inner
        /// fields set straight away without a null check. Serializing an untouched instance
        /// therefore writes an object under "jingDSMParams" instead of null.
        /// </summary>
        public SetJingDsmParamsModel()
        {
            // Runs before any object initializer, so an initializer or later assignment that sets
            // DsmParams replaces this default instance. During Newtonsoft deserialization an
            // explicit JSON null for "jingDSMParams" sets the property back to null, so readers of
            // a deserialized object cannot rely on it being non-null.
            DsmParams = new JingDsmParamsModel();
        }
        /// <summary>
        /// The key keeps "DSM" in capitals, unlike the camelCase pattern of the other keys, and
        /// serialization writes it exactly as given here. The property name DsmParams has no effect
        /// on the output, and this key is unrelated to the "parameters" key that SetDsmRequestModel
        /// uses for its own DsmParams.
        /// </summary>
        [JsonProperty(PropertyName = "jingDSMParams")]
        public JingDsmParamsModel DsmParams { get; set; }
    }
    #endregion 设置疲劳疑似程度

    /// <summary>
    /// 设置疲劳疑似程度
    /// </summary>
    public class DsmParamsModel
    {
        /// <summary>
        /// 告警判定阈值车速
        /// </summary>
        [JsonProperty(PropertyName = "alarmJudgeThresholdSpeed")]
        public int AlarmJudgeThresholdSpeed { get; set; }
        /// <summary>
        /// 告警提示音量大小
        /// </summary>
        [JsonProperty(PropertyName = "alarmPromptVolume")]
        public int AlarmPromptVolume { get; set; }
        /// <summary>
        /// 主动拍照策略
        /// </summary>
        [JsonProperty(PropertyName = "activeTakePhotoStrategy")]
        public int ActiveTakePhotoStrategy { get; set; }
        /// <summary>
        /// 定时拍照时间间隔
        /// </summary>
        [JsonProperty(PropertyName = "activeTakePhotoTimeInterval")]
        public int ActiveTakePhotoTimeInterval { get; set; }
        /// <summary>
        /// 定距拍照距离
        /// </summary>
        [JsonProperty(PropertyName = "activeTakePhotoDistance")]
        public int ActiveTakePhotoDistance { get; set; }
        /// <summary>
        /// 单次拍照张数
        /// </summary>
        [JsonProperty(PropertyName = "activeTakePhotoCountPerTimes")]
        public int ActiveTakePhotoCountPerTimes { get; set; }
        /// <summary>
        /// 单次拍照时间间隔
        /// </summary>
        [JsonProperty(PropertyName = "activeTakePhotoPerTimeInterval")]
        public int ActiveTakePhotoPerTimeInterval { get; set; }
        /// <summary>
        /// 拍照分辨率
        /// </summary>
        [JsonProperty(PropertyName = "takePhotoResolution")]
        public int TakePhotoResolution { get; set; }
        /// <summary>
        /// 视频录制分辨率
        /// </summary>
        [JsonProperty(PropertyName = "videoRecordResolution")]
        public int VideoRecordResolution { get; set; }
        /// <summary>
        /// 报警使能开关标识
        /// </summary>
        [JsonProperty(PropertyName = "alarmEnabled")]
        public int AlarmEnabled { get; set; }
        /// <summary>
        /// 事件使能开关标识
        /// </summary>
        [JsonProperty(PropertyName = "eventEnabled")]
        public int EventEnabled { get; set; }
        /// <summary>
        /// 吸烟报警时间阈值
        /// </summary>
        [JsonProperty(PropertyName = "smokingAlarmTimeInterval")]
        public int SmokingAlarmTimeInterval { get; set; }
        /// <summary>
        /// 打电话报警判定时间阈值
        /// </summary>
        [JsonProperty(PropertyName = "phoneAlarmJudgeTimeInterval")]
        public int PhoneAlarmJudgeTimeInterval { get; set; }
        /// <summary>
        /// 疲劳驾驶报警阈值速度
        /// </summary>
        [JsonProperty(PropertyName = "pDriveAlarmThresholdLevelSpeed")]
        public int PDriveAlarmThresholdLevelSpeed { get; set; }
        /// <summary>
        /// 疲劳驾驶报警录像时间
        /// </summary>
        [JsonProperty(PropertyName = "pDriveAlarmRecordTimeAfterBefore")]
        public int PDriveAlarmRecordTimeAfterBefore { get; set; }
        /// <summary>
        /// 疲劳驾驶报警抓拍数量
        /// </summary>
        [JsonProperty(PropertyName = "pDriveAlarmTakePhotoCount")]
        public int PDriveAlarmTakePhotoCount { get; set; }
        /// <summary>
        /// 疲劳驾驶报警抓拍时间间隔
        /// </summary>
        [JsonProperty(PropertyName = "pDriveAlarmTakePhotoTimeInterval")]
        public int PDriveAlarmTakePhotoTimeInterval { get; set; }
        /// <summary>
        /// 接打电话报警阈值速度
        /// </summary>
        [JsonProperty(PropertyName = "phoneAlarmThresholdLevelSpeed")]
        public int PhoneAlarmThresholdLevelSpeed { get; set; }
        /// <summary>
        /// 接打电话报警录像时间
        /// </summary>
        [JsonProperty(PropertyName = "phoneAlarmRecordTimeAfterBefore")]
        public int PhoneAlarmRecordTimeAfterBefore { get; set; }
        /// <summary>
        /// 接打电话报警驾驶员面部抓拍数量
        /// </summary>
        [JsonProperty(PropertyName = "phoneAlarmTakePhotoCountForDriverFace")]
        public int PhoneAlarmTakePhotoCountForDriverFace { get; set; }
        /// <summary>
        /// 接打电话报警驾驶员面部抓拍时间间隔
        /// </summary>
        [JsonProperty(PropertyName = "phoneAlarmTakePhotoTimeIntervalForDriverFace")]
        public int PhoneAlarmTakePhotoTimeIntervalForDriverFace { get; set; }
        /// <summary>
        /// 吸烟报警阈值速度
        /// </summary>
        [JsonProperty(PropertyName = "smokingAlarmThresholdLevelSpeed")]
        public int SmokingAlarmThresholdLevelSpeed { get; set; }
        /// <summary>
        /// 吸烟报警录像时间
        /// </summary>
        [JsonProperty(PropertyName = "smokingAlarmRecordTimeAfterBefore")]
        public int SmokingAlarmRecordTimeAfterBefore { get; set; }
        /// <summary>
        /// 吸烟报警驾驶员面部抓拍数量
        /// </summary>
        [JsonProperty(PropertyName = "smokingAlarmTakePhotoCountForDriverFace")]
        public int SmokingAlarmTakePhotoCountForDriverFace { get; set; }
        /// <summary>
        /// 吸烟报警驾驶员面部抓拍时间间隔
        /// </summary>
        [JsonProperty(PropertyName = "smokingAlarmTakePhotoTimeIntervalForDriverFace")]
        public int SmokingAlarmTakePhotoTimeIntervalForDriverFace { get; set; }
        /// <summary>
        /// 分神驾驶报警阈值速度
        /// </summary>
        [JsonProperty(PropertyName = "absentMindeAlarmThresholdLevelSpeed")]
        public int AbsentMindeAlarmThresholdLevelSpeed { get; set; }
        /// <summary>
        /// 分神驾驶报警录像时间
        /// </summary>
        [JsonProperty(PropertyName = "absentMindeAlarmRecordTimeAfterBefore")]
        public int AbsentMindeAlarmRecordTimeAfterBefore { get; set; }
        /// <summary>
        /// 分神驾驶报警抓拍数量
        /// </summary>
        [JsonProperty(PropertyName = "absentMindeAlarmTakePhotoCount")]
        public int AbsentMindeAlarmTakePhotoCount { get; set; }
        /// <summary>
        /// 分神驾驶报警抓拍时间间隔
        /// </summary>
        [JsonProperty(PropertyName = "absentMindeAlarmTakePhotoTimeInterval")]
        public int AbsentMindeAlarmTakePhotoTimeInterval { get; set; }
        /// <summary>
        /// 异常驾驶阈值速度
        /// </summary>
        [JsonProperty(PropertyName = "abnormalDriveThresholdLevelSpeed")]
        public int AbnormalDriveThresholdLevelSpeed { get; set; }
        /// <summary>
        /// 异常驾驶报警录像时间
        /// </summary>
        [JsonProperty(PropertyName = "abnormalDriveRecordTime")]
        public int AbnormalDriveRecordTime { get; set; }
        /// <summary>
        /// 异常驾驶报警抓拍数量
        /// </summary>
        [JsonProperty(PropertyName = "abnormalDriveTakePhotoCount")]
        public int AbnormalDriveTakePhotoCount { get; set; }
        /// <summary>
        /// 异常驾驶报警抓拍时间间隔
        /// </summary>
        [JsonProperty(PropertyName = "abnormalDriveTakePhotoTimeInterval")]
        public int AbnormalDriveTakePhotoTimeInterval { get; set; }
        /// <summary>
        /// 异常驾驶报警时，是否开功能识别
        /// </summary>
        [JsonProperty(PropertyName = "abnormalDriveIdentityRecognition")]
        public int AbnormalDriveIdentityRecognition { get; set; }
    }
    /// <summary>
    /// 设置四川疲劳疑似程度
    /// </summary>
    public class SiChuanDsmParamsModel : DsmParamsModel
    {
        /// <summary>
        /// 禁行时间段开始时间
        /// 格式：yyMMddHHmmss
        /// </summary>
        [JsonProperty(PropertyName = "noDrivingStartTime")]
        public string NoDrivingStartTime { get; set; }
        /// <summary>
        /// 禁行时间段结束时间
        /// 格式：yyMMddHHmmss
        /// </summary>
        [JsonProperty(PropertyName = "noDrivingEndTime")]
        public string NoDrivingEndTime { get; set; }
        /// <summary>
        /// 疲劳驾驶报警录像时间（四川）   
        /// </summary>
        [JsonProperty(PropertyName = "noDrivingAlarmRecordTimeAfterBefore")]
        public int NoDrivingAlarmRecordTimeAfterBefore { get; set; }
        /// <summary>
        /// 疲劳驾驶报警抓拍数量（四川）   
        /// </summary>
        [JsonProperty(PropertyName = "noDrivingAlarmTakePhotoCount")]
        public int NoDrivingAlarmTakePhotoCount { get; set; }
        /// <summary>
        /// 疲劳驾驶报警抓拍时间间隔（四川）   
        /// </summary>
        [JsonProperty(PropertyName = "noDrivingAlarmTakePhotoTimeInterval")]
        public int NoDrivingAlarmTakePhotoTimeInterval { get; set; }
        /// <summary>
        /// 疲劳驾驶报警判定时间（四川）
        /// </summary>
        [JsonProperty(PropertyName = "noDrivingAlarmJudgeTimeInterval")]
        public int NoDrivingAlarmJudgeTimeInterval { get; set; }
        /// <summary>
        /// 员超时驾驶录像时间
        /// </summary>
        [JsonProperty(PropertyName = "overTimeDrivingAlarmRecordTimeAfterBefore")]
        public int OverTimeDrivingAlarmRecordTimeAfterBefore { get; set; }
        /// <summary>
        /// 员超时驾驶抓拍数量
        /// </summary>
        [JsonProperty(PropertyName = "overTimeDrivingAlarmTakePhotoCount")]
        public int OverTimeDrivingAlarmTakePhotoCount { get; set; }
        /// <summary>
        /// 员超时驾驶抓拍时间间隔
        /// </summary>
        [JsonProperty(PropertyName = "overTimeDrivingAlarmTakePhotoTimeInterval")]
        public int OverTimeDrivingAlarmJudgeTimeInterval { get; set; }
    }
    /// <summary>
    /// 设置吉林疲劳疑似程度
    /// </summary>
    public class JaltaRioDsmParamsModel : DsmParamsModel
    {
        /// <summary>
        /// 双手脱离方向盘告警判定阈值车速
        /// </summary>
        [JsonProperty(PropertyName = "noWSBThresholdLevelSpeed")]
        public int noWSBThresholdLevelSpeed { get; set; }
        /// <summary>
        /// 双手脱离方向盘录像时间
        /// </summary>
        [JsonProperty(PropertyName = "noWSBRecordTime")]
        public int noWSBRecordTime { get; set; }
        /// <summary>
        /// 双手脱离方向盘抓拍数量
        /// </summary>
        [JsonProperty(PropertyName = "noWSBTakePhotoCount")]
        public int noWSBTakePhotoCount { get; set; }
        /// <summary>
        /// 双手脱离方向盘抓拍时间间隔
        /// </summary>
        [JsonProperty(PropertyName = "noWSBTakePhotoTimeInterval")]
        public int noWSBTakePhotoTimeInterval { get; set; }
        /// <summary>
        /// 未系安全带告警判定阈值车速
        /// </summary>
        [JsonProperty(PropertyName = "unTSWThresholdLevelSpeed")]
        public int unTSWThresholdLevelSpeed { get; set; }
        /// <summary>
        /// 未系安全带录像时间
        /// </summary>
        [JsonProperty(PropertyName = "unTSWRecordTime")]
        public int unTSWRecordTime { get; set; }
        /// <summary>
        /// 未系安全带抓拍数量
        /// </summary>
        [JsonProperty(PropertyName = "unTSWTakePhotoCount")]
        public int unTSWTakePhotoCount { get; set; }
        /// <summary>
        /// 未系安全带抓拍时间间隔
        /// </summary>
        [JsonProperty(PropertyName = "unTSWTakePhotoTimeInterval")]
        public int unTSWTakePhotoTimeInterval { get; set; }

        /// <summary>
        /// 疲劳驾驶报警主码流上传
        /// </summary>
        [JsonProperty(PropertyName = "fDAAUMainStream")]
        public int fDAAUMainStream { get; set; }
        /// <summary>
        /// 疲劳驾驶报警子码流上传
        /// </summary>
        [JsonProperty(PropertyName = "fDAAUSubStream")]
        public int fDAAUSubStream { get; set; }
        /// <summary>
        /// 疲劳驾驶报警TAU抓拍摄像头
        /// </summary>
        [JsonProperty(PropertyName = "fDAAUCaptureChn")]
        public int fDAAUCaptureChn { get; set; }
        /// <summary>
        /// 接打电话报警上传主码流
        /// </summary>
        [JsonProperty(PropertyName = "tOATelAAUMainStream")]
        public int tOATelAAUMainStream { get; set; }
        /// <summary>
        /// 接打电话报警上传子码流
        /// </summary>
        [JsonProperty(PropertyName = "tOATelAAUSubStream")]
        public int tOATelAAUSubStream { get; set; }
        /// <summary>
        /// 接打电话报警摄像头抓拍
        /// </summary>
        [JsonProperty(PropertyName = "tOATelAAUCaptureChn")]
        public int tOATelAAUCaptureChn { get; set; }

        /// <summary>
        /// 抽烟报警主码流上拍
        /// </summary>
        [JsonProperty(PropertyName = "smokingAAUMainStream")]
        public int smokingAAUMainStream { get; set; }
        /// <summary>
        /// 抽烟报警子码流上拍
        /// </summary>
        [JsonProperty(PropertyName = "smokingAAUSubStream")]
        public int smokingAAUSubStream { get; set; }
        /// <summary>
        /// 抽烟报警摄像头抓拍
        /// </summary>
        [JsonProperty(PropertyName = "smokingAAUCaptureChn")]
        public int smokingAAUCaptureChn { get; set; }

        /// <summary>
        /// 分心报警主码流上传
        /// </summary>
        [JsonProperty(PropertyName = "aMAAUMainStream")]
        public int aMAAUMainStream { get; set; }
        /// <summary>
        /// 分心报警子码流上传
        /// </summary>
        [JsonProperty(PropertyName = "aMAAUSubStream")]
        public int aMAAUSubStream { get; set; }
        /// <summary>
        /// 分心报警拍摄头抓拍
        /// </summary>
        [JsonProperty(PropertyName = "aMAAUCaptureChn")]
        public int aMAAUCaptureChn { get; set; }

        /// <summary>
        /// 异常报警主码流上传
        /// </summary>
        [JsonProperty(PropertyName = "aDAAUMainStream")]
        public int aDAAUMainStream { get; set; }
        /// <summary>
        /// 异常报警子码流上传
        /// </summary>
        [JsonProperty(PropertyName = "aDAAUSubStream")]
        public int aDAAUSubStream { get; set; }
        /// <summary>
        /// 异常报警拍摄头抓拍
        /// </summary>
        [JsonProperty(PropertyName = "aDAAUCaptureChn")]
        public int aDAAUCaptureChn { get; set; }

        /// <summary>
        /// 双手脱离报警主码流上拍
        /// </summary>
        [JsonProperty(PropertyName = "noWSBAAUMainStream")]
        public int noWSBAAUMainStream { get; set; }
        /// <summary>
        /// 双手脱离报警子码流上拍
        /// </summary>
        [JsonProperty(PropertyName = "noWSBAAUSubStream")]
        public int noWSBAAUSubStream { get; set; }
        /// <summary>
        /// 双手脱离报警拍摄头抓拍
        /// </summary>
        [JsonProperty(PropertyName = "noWSBAAUCaptureChn")]
        public int noWSBAAUCaptureChn { get; set; }

        /// <summary>
        /// 未系安全带主码流上拍
        /// </summary>
        [JsonProperty(PropertyName = "unTSWAAUMainStream")]
        public int unTSWAAUMainStream { get; set; }
        /// <summary>
        /// 未系安全带子码流上拍
        /// </summary>
        [JsonProperty(PropertyName = "unTSWAAUSubStream")]
        public int unTSWAAUSubStream { get; set; }
        /// <summary>
        /// 未系安全带摄像头抓拍
        /// </summary>
        [JsonProperty(PropertyName = "unTSWAAUCaptureChn")]
        public int unTSWAAUCaptureChn { get; set; }
    }
}
