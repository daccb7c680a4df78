namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// 报警督办报警类型
    /// </summary>
    public static class AlarmSupervisorAlarmType
    {
        /// <summary>
        /// 超速报警
        /// </summary>
        public const int OVER_SPEED = 1;
        /// <summary>
        /// 疲劳驾驶报警
        /// </summary>
        public const int FATIGUE_DRIVING = 2;
        /// <summary>
        /// 紧急报警
        /// </summary>
        public const int EMERGENCY = 3;
        /// <summary>
        /// 禁入
        /// </summary>
        public const int ENTER_SPECIAL_AREA = 4;
        /// <summary>
        /// 禁出
        /// </summary>
        public const int LEAVE_SPECIAL_AREA = 5;
        /// <summary>
        /// GPS_ALARM_TYPE_CROSSED
        /// </summary>
        public const int ROAD_JAM = 6;
        /// <summary>
        /// GPS_ALARM_TYPE_CROSSED
        /// </summary>
        public const int ROAD_DANGEROUS = 7;
        /// <summary>
        /// GPS_ALARM_TYPE_CROSSED
        /// </summary>
        public const int CROSSED = 8;
        /// <summary>
        /// GPS_ALARMUTE_EV_MASK
        /// </summary>
        public const int STOLEN = 9;
        /// <summary>
        /// GPS_ALARMUTE_EV_MASK
        /// </summary>
        public const int ROBBERY = 10;
        /// <summary>
        /// GPS_ALARM_TYPE_LOST
        /// </summary>
        public const int LINE_DERIVATE = 11;
        /// <summary>
        /// GPS_ALARM_TYPE_DROP
        /// </summary>
        public const int VEHICLE_MOVE = 12;
        /// <summary>
        /// GPS_ALARM_TYPE_TIMEOUT
        /// </summary>
        public const int DRIVING_TOO_LONG = 13;
        /// <summary>
        /// GPS_ALARM_TYPE_DOOR
        /// </summary>
        public const int FORBID_DRIVING = 16;
        /// <summary>
        /// GPS_ALARM_TYPE_VIEW
        /// </summary>
        public const int FORWARD_COLLISION = 17;
        /// <summary>
        /// GPS_ALARM_TYPE_BADSIGHT
        /// </summary>
        public const int VEHICLE_DEVIATE = 18;
        /// <summary>
        /// GPS_ALARM_TYPE_WIND
        /// </summary>
        public const int TIRE_PRESSURE_ABNORMAL = 19;
        /// <summary>
        /// GPS_ALARM_TYPE_DETECT_DYNAMIC
        /// </summary>
        public const int DYNAMIC_INFO_ABNORMAL = 20;
        /// <summary>
        /// 对应MS_ALARM_MSG_TYPE_OTHER
        /// </summary>
        public const int OTHER_ALAR = 255;
    }

    /// <summary>
    /// Sources 1 to 3 are consecutive and Other jumps to 9. Values 4 to 8 have no name.
    /// </summary>
    public static class AlarmSupervisorSourceType
    {
        public const int Vehicle = 1;
        public const int EnterprisePlatform = 2;
        public const int GovermentMonitorPlatform = 3;
        public const int Other = 9;
    }

    /// <summary>
    /// Written in hex: 0x1403 is 5123 in decimal. Location and BatchLocation are adjacent codes,
    /// 0x1202 and 0x1203, and differ only in the last digit.
    /// </summary>
    public static class AlarmSupervisorSrcDataType
    {
        public const int Alarm = 0x1403;
        public const int Location = 0x1202;
        public const int BatchLocation = 0x1203;
    }

    /// <summary>
    /// Adas Dsm Io
    /// </summary>
    public static class AnalyseXmlCode
    {
        /// <summary>
        /// Adas
        /// </summary>
        public const string Adas = "adas";
        /// <summary>
        /// Dsm
        /// </summary>
        public const string Dsm = "dsm";
        /// <summary>
        /// Io
        /// </summary>
        public const string Io = "io";
        /// <summary>
        /// 人脸识别
        /// </summary>
        public const string Face = "face";
    }
    /// <summary>
    /// 公告状态
    /// </summary>
    public static class AnnouncementStatus
    {
        /// <summary>
        /// 所有的
        /// </summary>
        public const int All = -1;
        /// <summary>
        /// 未读
        /// </summary>
        public const int Unread = 0;
        /// <summary>
        /// 已读
        /// </summary>
        public const int Read = 1;
    }
    /// <summary>
    /// 消息类型
    /// </summary>
    public static class AnnouncementType
    {
        /// <summary>
        /// 未知类型，占位
        /// </summary>
        public const int All = -1;
        /// <summary>
        /// 系统消息 
        /// </summary>
        public const int SystemMessage = 1;
        /// <summary>
        /// 通知消息
        /// </summary>
        public const int DynamicMessage = 2;
    }
    /// <summary>
    /// 消息有效类型
    /// </summary>
    public static class AnnouncementValidType
    {
        /// <summary>
        /// 不限
        /// </summary>
        public const int All = -1;
        /// <summary>
        /// 有效
        /// </summary>
        public const int Valid = 1;
        /// <summary>
        /// 过期
        /// </summary>
        public const int Invalid = 2;

    }
    /// <summary>
    /// 日志级别
    /// </summary>
    public static class AppLogLevel
    {
        /// <summary>
        /// 错误
        /// </summary>
        public const int LOG_ERROR = 1;
        /// <summary>
        /// 警告
        /// </summary>
        public const int LOG_WARN = 2;
        /// <summary>
        /// 信息
        /// </summary>
        public const int LOG_INFO = 3;
        /// <summary>
        /// 调试
        /// </summary>
        public const int LOG_DEBUG = 4;
    }
    /// <summary>
    /// 应用程序设置块类型
    /// </summary>
    public static class AppSettingBlockType
    {
        /// <summary>
        /// Block types start at 1, so 0 is not a block type.
        /// </summary>
        public const int AlarmLink = 1;
        public const int AlarmShield = 2;
        public const int SysSetting = 3;
        public const int RecordSetting = 4;
        public const int WebQuery = 5;
    }
    /// <summary>
    /// 区域操作类型
    /// </summary>
    public static class AreaOperType
    {
        /// <summary>
        /// 删除全部
        /// </summary>
        public const int DelAll = 0;
        /// <summary>
        /// 上传
        /// </summary>
        public const int Update = 1;
        /// <summary>
        /// 新增
        /// </summary>
        public const int Append = 2;
        /// <summary>
        /// 修改
        /// </summary>
        public const int Modify = 3;
        /// <summary>
        /// 删除
        /// </summary>
        public const int Del = 4;
    }
    /// <summary>
    /// 区域类型
    /// </summary>
    public static class AreaType
    {
        /// <summary>
        /// 圆形
        /// </summary>
        public const int Circle = 0;
        /// <summary>
        /// 矩形
        /// </summary>
        public const int Rectangle = 1;
        /// <summary>
        /// 多边形
        /// </summary>
        public const int Polygon = 2;
        /// <summary>
        /// 线路
        /// </summary>
        public const int Line = 5;
    }
    /// <summary>
    /// 端口状态
    /// </summary>
    public static class AvPlayState
    {
        /// <summary>
        /// 停止
        /// </summary>
        public const int Stop = 0;
       /// <summary>
       /// 播放
       /// </summary>
        public const int Playing = 1;
        /// <summary>
        /// 快放
        /// </summary>
        public const int PlayFast = 2;
        /// <summary>
        /// 慢放
        /// </summary>
        public const int PlaySlow = 3;
        /// <summary>
        /// 播放结束
        /// </summary>
        public const int PlayEnd = 4;
        /// <summary>
        /// 暂停
        /// </summary>
        public const int Pause = 5;
    }
    /// <summary>
    /// 百度地图Api版本
    /// </summary>
    public static class BaiduMapApiVersion
    {
        /// <summary>
        /// V2
        /// </summary>
        public const int V2 = 2;
        /// <summary>
        /// V3
        /// </summary>
        public const int V3 = 3;
    }
    /// <summary>
    /// 北京外设报警ID定义
    /// </summary>
    public static class BeijingPeripheralAlarmId
    {
        /// <summary>
        /// 疲劳驾驶预警
        /// </summary>
        public const int FatigueDrivingAlarm = 0x1001;
        /// <summary>
        /// 分心驾驶预警
        /// </summary>
        public const int AbsentMindAlarm = 0x1002;
        /// <summary>
        /// 抽烟报警
        /// </summary>
        public const int SmokingAlarm = 0x1003;
        /// <summary>
        /// 接打电话报警
        /// </summary>
        public const int AnswerPhoneAlarm = 0x1004;
        /// <summary>
        /// 驾驶员注视报警
        /// </summary>
        public const int DriverAttentionAlarm = 0x1005;
        /// <summary>
        /// 未系安全带报警
        /// </summary>
        public const int SeatBeltAlarm = 0x1006;
        /// <summary>
        /// 驾驶员缺失报警
        /// </summary>
        public const int DriverSeatOccupancyAlarm = 0x1007;
        /// <summary>
        /// 前陪碰撞报警
        /// </summary>
        public const int FrontCollisionAlarm = 0x2001;
        /// <summary>
        /// 前撞预警
        /// </summary>
        public const int ForwardCollisionWarning = 0x2002;
        /// <summary>
        /// 偏离车道预警
        /// </summary>
        public const int LaneDepartureAlarm = 0x2003;
        /// <summary>
        /// 行人碰撞预警
        /// </summary>
        public const int PedestrianCollisionAlarm = 0x2004;
        /// <summary>
        /// 盲区监测
        /// </summary>
        public const int BlindSpotWarning = 0x3001;
        /// <summary>
        /// 遮挡报警
        /// </summary>
        public const int CameraBlockedAlarm = 0x3002;
        /// <summary>
        /// 遮挡报警
        /// </summary>
        public const int InfraredBlockingAlarm = 0x3002;
        /// <summary>
        /// 驾驶人监测异常
        /// </summary>
        public const int DriverMonitoringAlarm = 0x3003;
        /// <summary>
        /// 车辆操作检测
        /// </summary>
        public const int VehicleOperationDetection = 0x3004;
    }
    /// <summary>
    /// Bit positions 0 to 38, counted from the least significant bit. Each constant is a shift
    /// count, not a mask: the mask for Bit5 is 1 &lt;&lt; 5 = 32.
    /// </summary>
    public static class BitIndex
    {
        public const int Bit0 = 0;
        public const int Bit1 = 1;
        public const int Bit2 = 2;
        public const int Bit3 = 3;
        public const int Bit4 = 4;
        public const int Bit5 = 5;
        public const int Bit6 = 6;
        public const int Bit7 = 7;
        public const int Bit8 = 8;
        public const int Bit9 = 9;
        public const int Bit10 = 10;
        public const int Bit11 = 11;
        public const int Bit12 = 12;
        public const int Bit13 = 13;
        public const int Bit14 = 14;
        public const int Bit15 = 15;
        public const int Bit16 = 16;
        public const int Bit17 = 17;
        public const int Bit18 = 18;
        public const int Bit19 = 19;
        public const int Bit20 = 20;
        public const int Bit21 = 21;
        public const int Bit22 = 22;
        public const int Bit23 = 23;
        public const int Bit24 = 24;
        public const int Bit25 = 25;
        public const int Bit26 = 26;
        public const int Bit27 = 27;
        public const int Bit28 = 28;
        public const int Bit29 = 29;
        public const int Bit30 = 30;
        public const int Bit31 = 31;
        /// <summary>
        /// Bit32 to Bit38 are beyond the width of an int. In C# an int shift uses only the low five
        /// bits of the count, so 1 &lt;&lt; Bit32 gives 1 and 1 &lt;&lt; Bit33 gives 2. These need
        /// a long operand such as 1L &lt;&lt; Bit32, where the count is masked to six bits and
        /// positions up to 63 are reached.
        /// </summary>
        public const int Bit32 = 32;
        public const int Bit33 = 33;
        public const int Bit34 = 34;
        public const int Bit35 = 35;
        public const int Bit36 = 36;
        public const int Bit37 = 37;
        public const int Bit38 = 38;
    }
    public static class CarryType
    {
        /// <summary>
        /// -1 selects every load state. The real states are 1 to 4, and there is no 0.
        /// </summary>
        public const int All = -1;
        /// <summary>
        /// 空载
        /// </summary>
        public const int Empty = 1;
        /// <summary>
        /// 满载
        /// </summary>
        public const int Full = 2;
        /// <summary>
        /// 超载
        /// </summary>
        public const int OverLoad = 3;
        /// <summary>
        /// 严重超载
        /// </summary>
        public const int SeriousOverLoad = 4;
    }
    public static class ChannelEnum
    {
        /// <summary>
        /// -1 stands for every channel and is not itself a channel number. Real channels start at
        /// 1, so a zero-based index i corresponds to Ch1 + i: index 0 is Ch1 and index 15 is Ch16.
        /// Nothing above 16 is named.
        /// </summary>
        public const int All = -1;
        public const int Ch1 = 1;
        public const int Ch2 = 2;
        public const int Ch3 = 3;
        public const int Ch4 = 4;
        public const int Ch5 = 5;
        public const int Ch6 = 6;
        public const int Ch7 = 7;
        public const int Ch8 = 8;
        public const int Ch9 = 9;
        public const int Ch10 = 10;
        public const int Ch11 = 11;
        public const int Ch12 = 12;
        public const int Ch13 = 13;
        public const int Ch14 = 14;
        public const int Ch15 = 15;
        public const int Ch16 = 16;
    }
    /// <summary>
    /// 通道监控区域类型
    /// </summary>
    public static class ChannelMonitorAreaType
    {
        /// <summary>
        /// These codes are strings, not ints, so they must be compared as text. "10" does not equal
        /// the int 10, and in an ordinal string sort "10" comes before "2". Numbers 14 to 32 have
        /// no name.
        /// </summary>
        public const string DRIVER = "1";
        public const string VEHICLE_HEAD = "2";
        public const string FRONT_DOOR = "3";
        public const string FRONT_BODY = "4";
        public const string BACK_BODY = "5";
        public const string BACK_DOOR = "6";
        public const string LUGGAGE = "7";
        public const string LEFT = "8";
        public const string RIGHT = "9";
        public const string TAIL = "10";
        public const string MIDDLE_BODY = "11";
        public const string MIDDLE_DOOR = "12";
        public const string DRIVE_SEAT_DOOR = "13";
        /// <summary>
        /// Each audio code equals the area code it pairs with by name plus 32. DRIVER "1" pairs
        /// with "33", FRONT_BODY "4" with "36" and BACK_BODY "5" with "37".
        /// </summary>
        public const string AUDIO_DRIVER = "33";
        public const string AUDIO_FRONT_BODY = "36";
        public const string AUDIO_BACK_BODY = "37";
    }
    /// <summary>
    /// 客户端布局节点
    /// </summary>
    public static class ClientLayoutSectionKeyType
    {
        public const string Layout = "Layout";
        public const string MainMap = "MainMap";
        public const string ViewMode = "VIEWMODE";
    }
    /// <summary>
    /// 客户端LOG Log左右
    /// </summary>
    public static class ClientLogoPosition
    {
        /// <summary>
        /// Only 0 and 1 are named. Any other value has no position here.
        /// </summary>
        public const int LOGO_LEFT = 0;
        public const int LOGO_RIGHT = 1;
    }
    /// <summary>
    /// Each string is the key text under which a setting is stored. Renaming a constant is
    /// harmless, but changing its text means values saved under the old text are no longer found.
    /// Copy the text exactly as written, including its spelling and case.
    /// </summary>
    public static class ConfigSectionKeyType
    {
        /// <summary>
        /// Five numbered directory server slots, 0 to 4. Each key is the DirSvr text below followed
        /// by the slot digit, for example "DirSvr" + 3 gives "DirSvr3".
        /// </summary>
        public const string DirSvr0 = "DirSvr0";
        public const string DirSvr1 = "DirSvr1";
        public const string DirSvr2 = "DirSvr2";
        public const string DirSvr3 = "DirSvr3";
        public const string DirSvr4 = "DirSvr4";

        public const string DragMainStream = "DRAGMAINSTREAM";
        public const string DbClkMainStream = "DBCLKMAINSTREAM";
        public const string LastActiveMap = "LASTACTIVEMAP";
        public const string MapDbClkMainStream = "MAPDBCLKMAINSTREAM";
        public const string DownPath = "DOWNPATH";
        public const string ImgPath = "IMGPATH";
        public const string Lang = "LANG";
        public const string ViewSize = "VIEWSIZE";
        /// <summary>
        /// Same text, "VIEWMODE", as ClientLayoutSectionKeyType.ViewMode. The two are separate
        /// constants, so changing one does not change the other.
        /// </summary>
        public const string ViewMode = "VIEWMODE";
        public const string CntMode = "CNTMODE";
        public const string DelayMinSec = "DELAYMINSEC";
        public const string DelayMaxSec = "DELAYMAXSEC";
        public const string AlarmCount = "ALARMCOUNT";
        public const string PreVideoCoverTip = "PREVIDEOCOVERTIP";
        public const string PreVideoCover = "PREVIDEOCOVER";
        public const string DdRawRGB16 = "DDRAWRGB16";
        public const string CmsLoginName = "CMS_LONGINNAME";

        public const string IsShowViewTitle = "IS_SHOW_VIWE_TITLE";
        public const string VideoCloseUpdate = "VIDEO_CLOSE_UPDATE";
        public const string VideoClose = "VIDEO_CLOSE";
        public const string VideoAutoClose = "VIDEO_AUTO_CLOSE";
        /// <summary>
        /// Key text in this class mixes upper case with underscores and Pascal case, as in
        /// VIDEO_CLOSE next to AutoShowPictureDlg. Each must be used exactly as written rather than
        /// brought to one style.
        /// </summary>
        public const string AutoShowPictureDlg = "AutoShowPictureDlg";
        public const string IsInsertAlarm = "IsInsertAlarm";

        public const string ServerIp = "ServerIP";
        /// <summary>
        /// Plain key without a slot digit. It sits beside the numbered DirSvr0 to DirSvr4 and is a
        /// separate key from them.
        /// </summary>
        public const string DirSvr = "DirSvr";
        public const string WebPort = "WebPort";
        public const string DirPort = "DirPort";
        public const string MultiScreen = "MULI_SCREEN";
        public const string VoiceClose = "VOCIE_CLOSE";
        public const string IsShowMapinfoSpeed = "IsShowMapinfoSpeed";
        public const string IsShowMapinfoTime = "IsShowMapinfoTime";
        public const string Show3GNetworkMenu = "SHOW_3G_NETWORK_MENU";
        public const string DevLostTime = "DevLostTime";
        public const string TimeLogout = "TimeLogout";
        public const string ShowCity = "SHOW_CITY";
        public const string ExpandNode = "ExpandNode";
        public const string GpsUpdateTime = "GPS_UPDATE_TIME";
        public const string ParkingTime = "PARKING_TIME";
        public const string ClientLogoLayout = "CLIENTLOGOLAYOUT";
        public const string ClientLogoPath = "CLIENTLOGOPATH";
        public const string LoginLogoPath = "LOGINLOGOPATH";

        // 网页登陆配置
        public const string WebUrl = "WEBURL";
        public const string WebUser = "WEBUSER";
        public const string WebPwd = "WEBPWD";

        // 布局
        public const string MapLeftWidth = "MAPLEFTWIDTH";
        public const string MapDownHeight = "MAPDOWNHEIGHT";
        public const string VideoLeftWidth = "VIDEOLEFTWIDTH";
        public const string VideoDownHeight = "VIDEODOWNHEIGHT";
        public const string UseSSLForWebsocket = "USE_SSL_FOR_WEBSOCKET";

        // 日志配置
        public const string FORMATHDD = "FORMATHDD";
        public const string FormatBackupDisk = "FORMAT_BACKUP_DISK";
        public const string FormatBackupDiskPwd = "FORMAT_BACKUP_DISK_PWD";
        public const string EnableAutoCleanUpLogs = "ENABLE_AUTOMATICALLY_CLEAN_UP_LOGS";
        public const string LogRetentionDays = "LOG_RETENTION_DAYS";
        /// <summary>
        /// The stored key ends in INTERVAL while the constant name ends in Timeout. Search for the
        /// key text when tracing where the value is written.
        /// </summary>
        public const string SnapShotTimeout = "SNAPSHOT_TIMEOUT_INTERVAL";
        public const string NoStateAlarmTimeout = "NO_STATE_ALARM_TIMEOUT";
        public const string GeoDecodingDuration = "GEO_DECODING_DURATION";

        // 是否显示港口出租车
        public const string ShowHKTaxi = "ShowHKTaxi";

        //图片取证(对应config/sysConfig中的ChainOfEvidence)
        public const string ChainOfEvidence = "ChainOfEvidence";
        //是否开启疲劳告警音频提示
        public const string AuditoryReminder = "AUDITORY_REMINDER";
        //听觉提醒开启时的音量大小
        public const string AuditoryReminderVolume = "AUDITORY_REMINDER_VOLUME";
    }
    /// <summary>
    /// These codes are lower camel case, unlike the upper-case section keys. String comparison with
    /// == in C# is case-sensitive, so "SysConfig" would not match "sysConfig".
    /// </summary>
    public static class ConfigXmlCode
    {
        public const string AlarmLink = "alarmLink";
        public const string AlarmShield = "alarmShield";
        public const string RecordConfig = "recordConfig";
        public const string SysConfig = "sysConfig";
        public const string SysParam = "sysParam";
        public const string VideoParam = "videoParam";
        public const string MapParam = "mapParam";
        public const string LogoSet = "logoSet";
        public const string Remind = "remind";
    }
    /// <summary>
    /// GPS通用上报事件类型
    /// </summary>
    public enum CustomAlarmType
    {
        /// <summary>
        /// GPS_EVENT_TYPE_BAO_ZHAN
        /// </summary>
        GPS_EVENT_TYPE_BAO_ZHAN = 0X03,
        /// <summary>
        /// GPS_EVENT_TYPE_MAGNETIC_CARD_THAILAND
        /// </summary>
        GPS_EVENT_TYPE_MAGNETIC_CARD_THAILAND = 0X04,
        /// <summary>
        /// GPS_EVENT_TYPE_MAGNETIC_CARD_GENERAL
        /// </summary>
        GPS_EVENT_TYPE_MAGNETIC_CARD_GENERAL = 0X05,
        /// <summary>
        /// GPS_ALARM_TYPE_HK_AIRPORT_DRVIC
        /// </summary>
        GPS_ALARM_TYPE_HK_AIRPORT_DRVIC = 6,
        /// <summary>
        /// GPS_ALARM_TYPE_HK_AIRPORT_VEHVOL
        /// </summary>
        GPS_ALARM_TYPE_HK_AIRPORT_VEHVOL = 0X07,
        /// <summary>
        /// GPS_ALARM_TYPE_HK_DRIVER_UPDATE
        /// </summary>
        GPS_ALARM_TYPE_HK_DRIVER_UPDATE = 8,
        /// <summary>
        /// GPS_ALARM_TYPE_DSRC_ALARM_EVENT /* DSRC/ETC 上报公安卡口报警事件:通行记录 */
        /// </summary>
        GPS_ALARM_TYPE_DSRC_ALARM_EVENT = 9,
        /// <summary>
        /// GPS_ALARM_TYPE_VOICE_TTS_RESULT语音播报结果
        /// </summary>
        GPS_ALARM_TYPE_VOICE_TTS_RESULT = 10,
        /// <summary>
        /// GPS_EVENT_TYPE_STUDENT_ICCARD
        /// </summary>
        GPS_EVENT_TYPE_STUDENT_ICCARD = 11,
        /// <summary>
        /// GPS_EVENT_TYPE_VEHICLE_OBD
        /// </summary>
        GPS_EVENT_TYPE_VEHICLE_OBD = 12,
        /// <summary>
        /// GPS_EVENT_TYPE_AREA_ALARM
        /// </summary>
        GPS_EVENT_TYPE_AREA_ALARM = 13,
        /// <summary>
        /// GPS_EVENT_TYPE_NAVIGATOR_SRCEEN_PASSENGER_COUNTER
        /// </summary>
        GPS_EVENT_TYPE_NAVIGATOR_SRCEEN_PASSENGER_COUNTER = 14,
        /// <summary>
        /// GPS_EVENT_TYPE_DONE_BPS_PASSENGER_COUNTER
        /// </summary>
        GPS_EVENT_TYPE_DONE_BPS_PASSENGER_COUNTER = 15,
        /// <summary>
        /// GPS_EVENT_TYPE_IC_CARD_EVENT
        /// </summary>
        GPS_EVENT_TYPE_IC_CARD_EVENT = 16,
        /// <summary>
        /// GPS_ALARM_TYPE_HARSH_ACCELERATION_BEGIN /* 急加速开始 */
        /// </summary>
        GPS_ALARM_TYPE_HARSH_ACCELERATION_BEGIN = 17,
        /// <summary>
        /// GPS_ALARM_TYPE_HARSH_ACCELERATION_END /* 急加速结束 */
        /// </summary>
        GPS_ALARM_TYPE_HARSH_ACCELERATION_END = 18,
        /// <summary>
        /// GPS_ALARM_TYPE_HARSH_DECELERATION_BEGIN /* 急减速开始  */
        /// </summary>
        GPS_ALARM_TYPE_HARSH_DECELERATION_BEGIN = 19,
        /// <summary>
        /// GPS_ALARM_TYPE_HARSH_DECELERATION_END /* 急减速结束  */
        /// </summary>
        GPS_ALARM_TYPE_HARSH_DECELERATION_END = 20,
        /// <summary>
        /// GPS_ALARM_TYPE_HARSH_BRAKING_BEGIN /* 急刹车开始 */
        /// </summary>
        GPS_ALARM_TYPE_HARSH_BRAKING_BEGIN = 21,
        /// <summary>
        /// GPS_ALARM_TYPE_HARSH_BRAKING_END /* 急刹车结束 */
        /// </summary>
        GPS_ALARM_TYPE_HARSH_BRAKING_END = 22,
        /// <summary>
        /// GPS_ALARM_TYPE_SHARP_TURNING_BEGIN /* 急转弯开始 */
        /// </summary>
        GPS_ALARM_TYPE_SHARP_TURNING_BEGIN = 23,
        /// <summary>
        /// GPS_ALARM_TYPE_SHARP_TURNING_END /* 急转弯结束 */
        /// </summary>
        GPS_ALARM_TYPE_SHARP_TURNING_END = 24,
        /// <summary>
        /// GPS_ALARM_TYPE_IBUTTON /* iButton上报 */
        /// </summary>
        GPS_ALARM_TYPE_IBUTTON = 25,
        /// <summary>
        /// 一级预警
        /// </summary>
        GPS_ALARM_TYPE_FATIGUE_DRIVING_LOW_LEVEL = 26,
        /// <summary>
        /// 二级预警
        /// </summary>
        GPS_ALARM_TYPE_FATIGUE_DRIVING_HIGH_LEVEL = 27,
        /// <summary>
        /// GPS_ALARM_TYPE_FATIGUE_DRIVING_NO_DRIVER 未通过疲劳驾驶司机身份认证上报
        /// </summary>
        GPS_ALARM_TYPE_FATIGUE_DRIVING_NO_DRIVER = 28,
        /// <summary>
        /// GPS_ALARM_TYPE_JINKUN_LED_TRANSPARENT_DATA金坤led透传数据
        /// </summary>
        GPS_ALARM_TYPE_JINKUN_LED_TRANSPARENT_DATA = 29,
        /// <summary>
        /// GPS_ALARM_TYPE_DRIVER_IMPROPER_BEHAVIOR
        /// </summary>
        GPS_ALARM_TYPE_DRIVER_IMPROPER_BEHAVIOR = 31,
        /// <summary>
        /// GPS_ALARM_TYPE_DEVICE_ROAMING 终端漫游
        /// </summary>
        GPS_ALARM_TYPE_DEVICE_ROAMING = 32,
        /// <summary>
        /// GPS_ALARM_TYPE_NOT_ON_SPECIFIED_ROUTE 车辆不在指定路线上
        /// </summary>
        GPS_ALARM_TYPE_NOT_ON_SPECIFIED_ROUTE = 33,
        /// <summary>
        /// GPS_ALARM_TYPE_GUIZHOU_TAXI_METER_IN_LOAD_STAT 贵州省计价器重车状态进入
        /// </summary>
        GPS_ALARM_TYPE_GUIZHOU_TAXI_METER_IN_LOAD_STAT = 37,
        /// <summary>
        /// GPS_ALARM_TYPE_GUIZHOU_TAXI_METER_EXIT_LOAD_STAT 贵州省计价器重车状态退出
        /// </summary>
        GPS_ALARM_TYPE_GUIZHOU_TAXI_METER_EXIT_LOAD_STAT = 38,
        /// <summary>
        /// GPS_ALARM_TYPE_TAXI_PRICE_EVENT 计价器计价事件
        /// </summary>
        GPS_ALARM_TYPE_TAXI_PRICE_EVENT = 40,
        /// <summary>
        /// GPS_ALARM_TYPE_PLATE_CAPTURE_EVENT 抓拍上报
        /// </summary>
        GPS_ALARM_TYPE_PLATE_CAPTURE_EVENT = 44,
        /// <summary>
        /// GPS_ALARM_TYPE_LANZHOU_TAXI_OVER_TIME_RUN  兰州出租车超时运营
        /// </summary>
        GPS_ALARM_TYPE_LANZHOU_TAXI_OVER_TIME_RUN = 46,
        /// <summary>
        /// GPS_ALARM_TYPE_DISK_INFO 磁盘信息变更事件上报
        /// </summary>
        GPS_ALARM_TYPE_DISK_INFO = 50,
        /// <summary>
        /// GPS_ALARM_TYPE_ELECTRONIC_LOCK 电子锁变更事件上报
        /// </summary>
        GPS_ALARM_TYPE_ELECTRONIC_LOCK = 54,
        // The names the alarm formatting uses for the same sub-types.
        DeviceRoaming = GPS_ALARM_TYPE_DEVICE_ROAMING,
        StartFromAssignedStation = GPS_ALARM_TYPE_NOT_ON_SPECIFIED_ROUTE,
        FatigueHigh = GPS_ALARM_TYPE_FATIGUE_DRIVING_HIGH_LEVEL,
        NoDriverInVehicle = GPS_ALARM_TYPE_FATIGUE_DRIVING_NO_DRIVER,
        PassengerCount = GPS_EVENT_TYPE_DONE_BPS_PASSENGER_COUNTER,
        MagneticCardEvent = GPS_EVENT_TYPE_MAGNETIC_CARD_GENERAL,
        CardSwipEvent = GPS_EVENT_TYPE_IC_CARD_EVENT,
        LanZhouTaxiOvertimeEvent = GPS_ALARM_TYPE_LANZHOU_TAXI_OVER_TIME_RUN,
        StudentIcCardEvent = GPS_EVENT_TYPE_STUDENT_ICCARD,
        ElectonocLock = GPS_ALARM_TYPE_ELECTRONIC_LOCK,
        ExtDiskInfoChanged = GPS_ALARM_TYPE_DISK_INFO,
    }
    /// <summary>
    /// Keys for feature switches and limits. As with the other key classes, the string is the
    /// stored key, so it stays fixed even if the constant is renamed.
    /// </summary>
    public static class CustomSectionKeyType
    {
        public const string IsShowObd = "IS_SHOW_OBD";
        public const string IsShowBasicInfo = "IS_SHOW_BASICINFO";
        public const string IsShowDiskNotExist = "IS_SHOW_DISK_NOT_EXIST";
        public const string IsShowOpenDoor = "IS_SHOW_OPEN_DOOR";
        public const string IsShowFenceWifiProperties = "IS_SHOW_FENCE_WIFI_PROPERTIES";
        public const string IsShowNotLostVideoChannel = "IS_SHOW_NOTLOST_VIDEO_CHANNEL";
        public const string IsShowWifiAreaConf = "IS_SHOW_WIFI_AREA_CONF";
        public const string MapLoadPos = "MAP_LOAD_POS";
        public const string IsTrackbackMoreThanThreeDays = "IS_TRACKBACK_MORETHAN_THRREEDAYS";
        public const string IsShowVehicleAlarm = "IS_SHOW_VEHICLE_ALARM";
        public const string IsPopCaptureImg = "IS_POP_CAPTURE_IMG";
        public const string IsShowAdasAlarm = "IS_SHOW_ADAS_ALARM";
        public const string IsShowSearchDriverInfo = "IS_SHOW_SEARCH_DRIVER_INFO";
        public const string IsShowWifiIcon = "IS_SHOW_WIFI_ICON";
        public const string IsShowTrackStep = "IS_SHOW_TRACK_STEP";
        public const string IsShowSysCloseVideoOne = "IS_SHOW_SYS_CLOSE_VIDEO_ONE";
        public const string IsShowDevChnMove = "IS_SHOW_DEV_CHN_MOVE";
        public const string IsShowPassenger = "IS_SHOW_PASSENGER";
        public const string IsShowWidthSet = "IS_SHOW_WIDTH_SET";
        public const string IsShowSchoolBus = "IS_SHOW_SCHOOL_BUS";
        public const string IsShowAutoVoice = "IS_SHOW_AUTO_VOICE";
        public const string IsShowSavePasswordLogin = "IS_SHOW_SAVE_PASSWORD_LOGIN";
        public const string IsShowLoginFullScreen = "IS_SHOW_LOGIN_FULL_SCREEN";
        public const string IsShowModifyPassword = "IS_SHOW_MODIFY_PASSWORD";
        public const string IsShowAlarmDeal = "IS_SHOW_ALARM_DEAL";
        public const string IsShowLoginCustomControl = "IS_SHOW_LOGIN_CUSTOM_CONTROL";
        public const string IsShowLoginCustomServerIp = "IS_SHOW_LOGIN_CUSTOM_SERVERIP";
        public const string IsShowLoginStaticBold = "IS_SHOW_LOGIN_STATIC_BOLD";
        public const string IsShowModifyTipText = "IS_SHOW_MODIFY_TIP_TEXT";
        public const string MapLoadConverge = "MAP_LOAD_CONVERGE";
        public const string IsShowAccStatus = "IS_SHOW_ACC_STATUS";
        public const string CanEditDevId = "CAN_EDIT_DEVICE_ID";
        public const string UseDigitalDevId = "USE_DIGITAL_DEV_ID";
        public const string SearchTrackTimeOut = "SEARCH_TRACK_TIME_OUT";
        public const string IsShowOwlCustom = "IS_SHOW_OWL_CUSTOM";
        public const string IsShowObnetraFence = "IS_SHOW_OBNETRA_FENCE";
        public const string EncryptType = "ENCRYPT_TYPE";
        /// <summary>
        /// The constant name and the stored key differ: ClientInformation reads "CLIENT_VER_INFO".
        /// Search for the key text when tracing this value.
        /// </summary>
        public const string ClientInformation = "CLIENT_VER_INFO";
        public const string MotionDetectionSupportPolygon = "MOTION_DETECTIOND_SUPPORT_POLYGON";
        public const string SupportUserPreference = "SUPPORT_USER_PREFERENCE";
        public const string SupportDownloadMp4File = "SUPPORT_DOWNLOAD_MP4_FILE";
        public const string MaxValidSpeed = "MAX_VALID_SPEED";
        public const string SupportSetCoveredArea = "ENABLE_SET_COVERED_AREA";
        public const string ShowObdHistoryDataInTrack = "SHOW_OBD_HISTORY_DATA_IN_TRACK";
        public const string EnableStatisticOfflineNoRecording = "ENABLE_STATISTIC_OFFLINE_NO_RECORDING";
        public const string ShowObdList = "SHOW_OBD_LIST";
        public const string ShowIO3EmergencyTalkBack = "SHOW_IO3_EMERGENCY_TALKBACK";
        public const string EnableSearchGpsFile = "ENABLE_SEARCH_GPS_FILE";
    }
    /// <summary>
    /// 设备配置文件类型（文件类型为DEV_CONF_FILE_TYPE_ICV_BASE ~ DEV_CONF_FILE_TYPE_ICV_BASE + 20）
    /// </summary>
    public static class DEV_CONFIG_FILE_TYPE
    {
        /// <summary>
        /// The receive file types run from 2 to 11 but leave 1, 6 and 9 unnamed, so those numbers
        /// match no constant here.
        /// </summary>
        public const int DEV_RCV_FILETYPE_UPGRADE = 2; //设备终端升级
        public const int DEV_RCV_FILETYPE_CONFIG = 3;  //设备配置文件
        public const int DEV_RCV_MCU_UPGRADE_FILE = 4;  //设备MCU
        public const int DEV_RCV_GEO_FENCE_TYPE = 5;  // 设备电子围栏
        public const int DEV_RCV_ANDROID_APK_FILE = 7;  //设备Android系统更新程序
        public const int DEV_RCV_ANDROID_SYS_FILE = 8;  //设备Android系统更新包
        public const int DEV_RCV_MAP_DATABASE_FILE = 10;  // 下发地图数据库文件
        public const int DEV_RCV_AI_PARAM_FILE = 11;  // 下发AI标定参数文件（之前下发是用Self格式）

        /// <summary>
        /// Base that the file types after it are counted from. By the class summary the range is
        /// 100 to 120. DRIVERS is 100 + 1, AREA is 100 + 2 and BSM is 100 + 3, so subtracting the
        /// base gives 1, 2 and 3. The receive file types above it lie below the base and form a
        /// separate set.
        /// </summary>
        public const int DEV_CONF_FILE_TYPE_ICV_BASE = 100; //用于转换，不做文件类型

        public const int DEV_CONF_FILE_TYPE_DRIVERS = 101;  // 司机信息文件
        public const int DEV_CONF_FILE_TYPE_AREA = 102;  //词条信息文件
        public const int DEV_CONF_FILE_TYPE_BSM = 103;  //盲区配置文件
    }
    /// <summary>
    /// Only DataType2 and DataType3 have a stated meaning in the comments. The names carry just the
    /// number, 1 to 8.
    /// </summary>
    public static class DataStatusType
    {
        /// <summary>
        /// 未知
        /// </summary>
        public const int DataType1 = 1;
        /// <summary>
        /// GPS数据
        /// </summary>
        public const int DataType2 = 2;
        /// <summary>
        /// 飞行记录本数据（速度数据）
        /// </summary>
        public const int DataType3 = 3;
        /// <summary>
        /// 未知
        /// </summary>
        public const int DataType4 = 4;
        /// <summary>
        /// 未知
        /// </summary>
        public const int DataType5 = 5;
        /// <summary>
        /// 未知
        /// </summary>
        public const int DataType6 = 6;
        /// <summary>
        /// 未知
        /// </summary>
        public const int DataType7 = 7;
        /// <summary>
        /// 未知
        /// </summary>
        public const int DataType8 = 8;
    }
    /// <summary>
    /// 设备信息上报类型
    /// </summary>
    public static class DevInfoReportType
    {
        /// <summary>
        /// OBU
        /// </summary>
        public const int OBU = 1;
        /// <summary>
        /// ETC
        /// </summary>
        public const int ETC = 2;
    }
    /// <summary>
    /// 设备状态
    /// </summary>
    public static class DevStateEnum
    {
        /// <summary>
        /// 报警状态
        /// </summary>
        public const int STATE_ALARM_IMG = 0;
        /// <summary>
        /// 离线状态
        /// </summary>
        public const int STATE_OFFLINE_IMG = 1;
        /// <summary>
        /// 在线状态
        /// </summary>
        public const int STATE_ONLINE_IMG = 2;
        /// <summary>
        /// 点火
        /// </summary>
        public const int STATE_PARKACCON_IMG = 3;
        /// <summary>
        /// 熄火
        /// </summary>
        public const int STATE_STOPACCOFF_IMG = 4;
        public const int STATE_STOPACCON_IMG = 5;
        /// <summary>
        /// IO状态
        /// </summary>
        public const int STATE_IO_STATUS = 6;
    }
    /// <summary>
    /// 0不存在，1存在，2无Sensor
    /// </summary>
    public static class DevVtStatusType
    {
        public const int HasNotVt = 0;
        public const int HasVt = 1;
        public const int HasNoSensor = 2;
    }
    /// <summary>
    /// SD卡，机械硬盘，固态硬盘
    /// </summary>
    public static class DeviceDiskType
    {
        /// <summary>
        /// 错误
        /// </summary>
        public const int GPS_DISK_TYPE_UNKOWN = 0;
        /// <summary>
        /// SD卡
        /// </summary>
        public const int GPS_DISK_TYPE_SD = 1;
        /// <summary>
        /// 机械硬盘
        /// </summary>
        public const int GPS_DISK_TYPE_HDD = 2;
        /// <summary>
        /// 固态硬盘
        /// </summary>
        public const int GPS_DISK_TYPE_SSD = 3;
        /// <summary>
        /// SD卡+固态硬盘
        /// </summary>
        public const int GPS_DISK_TYPE_SD_HDD = 4;
        /// <summary>
        /// 主从镜像，替换跌倒架构
        /// </summary>
        public const int GPS_DISK_TYPE_MIRR = 5;
        /// <summary>
        /// 1078音视频
        /// </summary>
        public const int GPS_DISK_TYPE_JT1078 = 10;
    }
    /// <summary>
    /// DiskName "DISK" is a prefix of DiskNameType "DISKTYPE", so a prefix search for "DISK"
    /// matches both keys.
    /// </summary>
    public static class DiskConfigSectionKeyType
    {
        public const string LeftSize = "LEFTSIZE";
        public const string AutoDel = "AUTODEL";
        public const string DiskName = "DISK";
        public const string DiskNameType = "DISKTYPE";
    }
    /// <summary>
    /// 磁盘文件系统类型
    /// </summary>
    public static class DiskFileSysType
    {
        /// <summary>
        /// 无
        /// </summary>
        public const int Empty = 0;
        /// <summary>
        /// 预分配
        /// </summary>
        public const int PreAlloc = 1;
        /// <summary>
        /// Fat32
        /// </summary>
        public const int Fat32 = 2;
        /// <summary>
        /// Ext3
        /// </summary>
        public const int Ext3 = 3;
        /// <summary>
        /// Unknown is 4 and comes after Ext3. Empty = 0 means no file system, which is different
        /// from an unknown one.
        /// </summary>
        public const int Unknown = 4;
    }
    /// <summary>
    /// 硬盘状态
    /// </summary>
    public static class DiskStatusType
    {
        /// <summary>
        /// 未定义
        /// </summary>
        public const int WaitForLoading = 0;
        /// <summary>
        /// 空闲硬盘
        /// </summary>
        public const int NotPartition = 1;
        /// <summary>
        /// 已经分区已被格式化
        /// </summary>
        public const int FileSysNotExt3 = 2;
        /// <summary>
        /// 使用中的硬盘
        /// </summary>
        public const int MountDiskSuc = 3;
        /// <summary>
        /// 没有硬盘可挂载
        /// </summary>
        public const int NoDisk = 4;
        /// <summary>
        /// 需要格式化
        /// </summary>
        public const int NeedToFormat = 5;
    }
    /// <summary>
    /// 硬盘类型定义扩展
    /// </summary>
    public static class DiskTypeExt
    {
        /// <summary>
        /// All
        /// </summary>
        public const int All = 0;
        /// <summary>
        /// Main
        /// </summary>
        public const int Main = 1;
        /// <summary>
        /// Backup
        /// </summary>
        public const int Backup = 2;
        /// <summary>
        /// DisasterBackup
        /// </summary>
        public const int DisasterBackup = 3;
    }
    /// <summary>
    /// BasicInfo is declared second but has the lower value, 0. DriverFaceMatch is 1.
    /// </summary>
    public static class DriverMatchResultType
    {
        /// <summary>
        /// 值非 0 表示人脸比对成功
        /// </summary>
        public const int DriverFaceMatch = 1;
        /// <summary>
        /// 基本信息
        /// </summary>
        public const int BasicInfo = 0;
    }
    /// <summary>
    /// 行车记录仪附件上传消息类型
    /// </summary>
    public static class DrivingRecorderFileUploadMsgType
    {
        /// <summary>
        /// 等待上传
        /// </summary>
        public const int WaitForUpload = 0;
        /// <summary>
        /// 开始上传
        /// </summary>
        public const int StartUpload = 1;
        /// <summary>
        /// 上传中
        /// </summary>
        public const int Uploading = 2;
        /// <summary>
        /// 上传完成
        /// </summary>
        public const int Completed = 3;
        /// <summary>
        /// 上传失败
        /// </summary>
        public const int Failed = 4;
    }
    /// <summary>
    /// 加密类型
    /// </summary>
    public static class EncryptType
    {
        /// <summary>
        /// MD5
        /// </summary>
        public const int MD5 = 0;
        /// <summary>
        /// AES_MD5
        /// </summary>
        public const int AES_MD5 = 1;
        /// <summary>
        /// AES_RAW
        /// </summary>
        public const int AES_RAW = 2;
    }
    /// <summary>
    /// 发动机状态
    /// </summary>
    public static class EngineStatusType
    {
        /// <summary>
        /// 点火
        /// </summary>
        public const int PowerOn = 0x01;
        /// <summary>
        /// 熄火
        /// </summary>
        public const int PowerOff = 0x02;
        /// <summary>
        /// Abnormal and Invalid take the two highest byte values, 254 and 255, well apart from the
        /// states 1 and 2. Zero has no name.
        /// </summary>
        public const int Abnormal = 254;
        /// <summary>
        /// 未知
        /// </summary>
        public const int Invalid = 255;
    }
    /// <summary>
    /// The trailing note marks this field as one BCD byte, where each half of the byte holds one
    /// decimal digit. Mode 3 arrives as 0x03 and Normal = 9 as 0x09. A byte of 0x12 reads as 12,
    /// not 18.
    /// </summary>
    public static class EngineTorqueMode/*DEF	14 BCD[1]	扭矩控制模式*/
    {
        /// <summary>
        /// 超速度调节无效
        /// </summary>
        public const int OverspeedInvalid = 0;
        /// <summary>
        /// 转速控制
        /// </summary>
        public const int RotationalSpeedControl = 1;
        /// <summary>
        /// 扭矩控制
        /// </summary>
        public const int TorqueControl = 2;
        /// <summary>
        /// 转速+扭矩
        /// </summary>
        public const int RspeedTorqueControl = 3;
        /// <summary>
        /// Normal = 9 lies outside the control modes 0 to 3, so a check that accepts only 0 to 3
        /// rejects it.
        /// </summary>
        public const int Normal = 9;
    }
    /// <summary>
    /// Codes come in three groups: 0 to 5, 21 to 25 and 51 to 55. Numbers 6 to 20 and 26 to 50 have
    /// no name.
    /// </summary>
    public static class EtcCardType
    {
        public const int Type0 = 0; //通用
        public const int Type1 = 1; //长城汇通
        public const int Type2 = 2; //工行龙卡 - 境外银联
        public const int Type3 = 3; //大陆银联
        public const int Type4 = 4; //农行金穗信用卡
        public const int Type5 = 5; //建行龙卡准贷记卡
        public const int Type21 = 21; //工行龙卡使用车载终端单位
        public const int Type22 = 22; //工行龙卡使用车辆行驶证车主单位
        public const int Type23 = 23; //工行龙卡使用行驶证车辆使用性质一位数号 （一位数每 1 表示 1 位）
        public const int Type24 = 24; //工行龙卡使用路政批复一位数编号（一位数每 1 表示 1 位）
        public const int Type25 = 25; //工行龙卡使用路政批复文号
        public const int Type51 = 51; //ETC 记账&储值卡
        public const int Type52 = 52; //ETC 记账卡
        public const int Type53 = 53; //ETC 储值卡
        public const int Type54 = 54; //ETC 贷记卡
        public const int Type55 = 55; //ETC 准贷记卡
    }
    /// <summary>
    /// Written in hex but all below 10, so they equal decimal 2, 6 and 9. The values in between,
    /// including 1, have no name.
    /// </summary>
    public static class EtcDealType
    {
        public const int Charge = 0x02; //储值
        public const int Consume = 0x06; //ETC 记账卡正常消费
        public const int CompoundConsumption = 0x09; //ETC 复合卡正常消费
    }
    /// <summary>
    /// ETC上报结果类型
    /// </summary>
    public static class EtcReportResultType
    {
        /// <summary>
        /// 记账
        /// </summary>
        public const int AccountingCard = 1;
        /// <summary>
        /// 读卡错误
        /// </summary>
        public const int ReadCardError = 2;
        /// <summary>
        /// 余额
        /// </summary>
        public const int CardBalance = 3;
        /// <summary>
        /// 标签过期
        /// </summary>
        public const int LabelHasExpired = 4;
    }
    /// <summary>
    /// Results start at 0x01, so 0 is not a named result.
    /// </summary>
    public static class EtcResultType
    {
        public const int SUC = 0x01;
        public const int FAILED = 0x02;
        public const int CONTACT_ISP = 0x03;
        public const int NO_CARD = 0x04;
    }
    /// <summary>
    /// ETC协议子类型
    /// </summary>
    public static class EtcSubType
    {
        /// <summary>
        /// DEAL
        /// </summary>
        public const int DEAL = 0x01;
        /// <summary>
        /// WHEEL_INFO
        /// </summary>
        public const int WHEEL_INFO = 0x02;
    }
    /// <summary>
    /// ETC用户类型
    /// </summary>
    public static class EtcUserType
    {
        /// <summary>
        /// General
        /// </summary>
        public const int General = 0;
        /// <summary>
        /// Offical
        /// </summary>
        public const int Offical = 6;
        /// <summary>
        /// MilitaryPolice
        /// </summary>
        public const int MilitaryPolice = 8;
        /// <summary>
        /// Emergency
        /// </summary>
        public const int Emergency = 10;
        /// <summary>
        /// Free
        /// </summary>
        public const int Free = 12;
        /// <summary>
        /// 车队
        /// </summary>
        public const int Fleet = 14;
    }
    /// <summary>
    /// 车辆类型说明
    ///0 请求订单无卡车辆类型
    ///1 一型客车 / 一型货车
    ///2 二型客车 / 二型货车
    ///3 三型客车 / 三型货车
    ///4 四型客车 / 四型货车
    ///5 五型客车 / 五型货车
    ///6 六型客车 / 六型货车
    ///11 紧急车辆
    ///12 免费车辆
    ///13 军警车辆
    ///14 隧道车辆
    ///15 星享卡发行方 / 星享卡车辆 / 脱密车辆（注：ETC/PC 卡中记录的车辆类型为 15 时，写 ETC 取得车辆类型，否则写 VLPC 取得的车辆类型）
    ///16 特殊车辆激活工具（ETC 卡操作插件设置）
    /// </summary>
    public static class EtcVehicleType
    {
        /// <summary>
        /// The summary lists 0 for an order without a card, but no constant has that value, and 7
        /// to 10 are also absent. A received 0 therefore matches none of these fields. Each of 1 to
        /// 6 covers both the passenger and the goods vehicle of that class.
        /// </summary>
        public const int Type1 = 1;
        public const int Type2 = 2;
        public const int Type3 = 3;
        public const int Type4 = 4;
        public const int Type5 = 5;
        public const int Type6 = 6;
        public const int Type11 = 11;
        public const int Type12 = 12;
        public const int Type13 = 13;
        public const int Type14 = 14;
        public const int Type15 = 15;
        public const int Type16 = 16;
    }
    public static class ExerciseDataQueryType
    {
        /// <summary>
        /// The suffix in each name is the hex value without the 0X, not a decimal number.
        /// DataType10 is 0x10, which is 16, and DataType25 is 0x25, which is 37. Values 0x0A to
        /// 0x0F and 0x16 to 0x20 have no name, so a received decimal 10 (0x0A) matches none of
        /// these.
        /// </summary>
        public const int DataType00 = 0X00;
        public const int DataType01 = 0X01;
        public const int DataType02 = 0X02;
        public const int DataType03 = 0X03;
        public const int DataType04 = 0X04;
        public const int DataType05 = 0X05;
        public const int DataType06 = 0X06;
        public const int DataType07 = 0X07;
        public const int DataType08 = 0X08;
        public const int DataType09 = 0X09;
        public const int DataType10 = 0X10;
        public const int DataType11 = 0X11;
        public const int DataType12 = 0X12;
        public const int DataType13 = 0X13;
        public const int DataType14 = 0X14;
        public const int DataType15 = 0X15;
        public const int DataType21 = 0X21;
        public const int DataType22 = 0X22;
        public const int DataType23 = 0X23;
        public const int DataType24 = 0X24;
        public const int DataType25 = 0X25;
    }
    public static class ExtendEngineType
    {
        public const int GuoWu = 0x01;  /*国五*/
        public const int GuoLiu = 0x02;  /*国六*/
    }
    /// <summary>
    /// 其它扩展类型表
    /// </summary>
    public static class ExtendVehiModelType
    {
        public const int X3000 = 0x01;  /*X3000/2000/1000*/
        public const int X5000_X6000 = 0x02;  /*X5000/6000*/
    }
    public static class ExtendVehiType
    {
        public const int ShanZhongQi = 0x01;
        public const int ShangYong = 0x02;
    }
    /// <summary>
    /// List types start at 1, so 0 is not a list.
    /// </summary>
    public static class FaceRecognitionListType
    {
        /// <summary>
        /// 黑名单
        /// </summary>
        public const int Black = 1;
        /// <summary>
        /// 白名单
        /// </summary>
        public const int White = 2;
        /// <summary>
        /// 红名单
        /// </summary>
        public const int Red = 3;
    }
    /*专车疲劳驾驶报警类型定义*/
    public static class FatigueAlarmType
    {
        /// <summary>
        /// The part after FATIGUE_TYPE_ is the value written in hex. TYPE_A is 10 and TYPE_B is 11.
        /// Further down, TYPE_50 is 0x50 = 80, TYPE_AA is 0xAA = 170 and TYPE_B0 is 0xB0 = 176. A
        /// new entry that keeps this pattern stays searchable by its hex code.
        /// </summary>
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_0 = 0;  /*开始报警*/
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_1 = 1;  /*结束报警*/
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_2 = 2;  /*闭眼报警*/
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_3 = 3;  /*打哈欠报警*/
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_4 = 4;  /*抽烟报警*/
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_5 = 5;  /*打电话报警*/
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_6 = 6;  /*频繁左看报警*/
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_7 = 7;  /*频繁右看报警*/
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_8 = 8;  /*长时间看左边报警*/
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_9 = 9;  /*长时间看右边报警*/
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_A = 10;  /*长时间看下边报警*/
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_B = 11;  /*接近报警*/

        /* D系列报警对应的报警类型 */
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_50 = 80;  /*开始报警*/
        /// <summary>
        /// The D series starts at 0x50 = 80. For start, end, eyes closed, yawning, smoking and
        /// phone it repeats the first block shifted by 80, so 0 becomes 80 and 5 becomes 85. From
        /// 86 on the meanings no longer follow the first block: 86 is no face detected, while 6 is
        /// frequent looking left. Adding 80 is therefore only valid for codes 0 to 5.
        /// </summary>
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_51 = 81;  /*结束报警*/
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_52 = 82;  /*闭眼报警*/
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_53 = 83;  /*打哈欠报警*/
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_54 = 84;  /*抽烟报警*/
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_55 = 85;  /*打电话报警*/
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_56 = 86;  /*未监测到人脸报警*/
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_57 = 87;  /*比对失败报警*/
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_58 = 88;  /*超时未输入报警*/
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_59 = 89;  /*长时间闭眼报警*/

        /*光学疲劳驾驶*/
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_AA = 170;/*开始报警*/
        /* 小八报警 */
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_B0 = 176;

        /* 小八驾驶行为报警 */
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_B1 = 177;
        /// <summary>
        /// B1 to B5 are 0xB1 to 0xB5, that is 177 to 181. They follow B0 = 176 with no gap.
        /// </summary>
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_B2 = 178;
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_B3 = 179;
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_B4 = 180;
        public const int GPS_ALARM_TYPE_FATIGUE_TYPE_B5 = 181;
    }
    /// <summary>
    /// 前端xml通用节点编码
    /// </summary>
    public static class FrontXmlCode
    {
        /// <summary>
        /// 热力图
        /// </summary>
        public const string HeatMap = "heatMap";
    }
    /// <summary>
    /// The values cover 0 to 8 with no gaps but are not declared in order: Analyse is 5 yet comes
    /// after HKTaxi = 7. When using these as indexes, go by the number, not the declaration order.
    /// </summary>
    public static class FuncModuleIndex
    {
        /// <summary>
        /// 首页业不指向任何模块
        /// </summary>
        public const int Front = 0;
        /// <summary>
        /// 地图模块
        /// </summary>
        public const int Map = 1;
        /// <summary>
        /// 视屏模块
        /// </summary>
        public const int Video = 2;
        /// <summary>
        /// 轨迹
        /// </summary>
        public const int Track = 3;
        /// <summary>
        /// 录像模块
        /// </summary>
        public const int Record = 4;
        /// <summary>
        /// 数据分析
        /// </summary>
        public const int Manage = 6;
        /// <summary>
        /// 港口模块
        /// </summary>
        public const int HKTaxi = 7;
        /// <summary>
        /// 分析作业
        /// </summary>
        public const int Analyse = 5;
        /// <summary>
        /// 系统设置
        /// </summary>
        public const int Setting = 8;

    }
    /// <summary>
    /// This is an enum, unlike the int constant classes around it. Comparing it with an int needs
    /// an explicit cast, as in (int)GPS_ALARM_REC_TYPE_E.REC_GSENSOR, which is 3. Values run from 0
    /// to 6 with no gaps.
    /// </summary>
    public enum GPS_ALARM_REC_TYPE_E
    {
        REC_IOALARM = 0,        //IO触发事件录像
        REC_SPEED_H = 1,        //超速触发高清事件录像
        REC_SPEED_L = 2,        //超速触发标清事件录像
        REC_GSENSOR = 3,        //撞击触发事件录像
        REC_TEMP = 4,           //温度告警，用于冷链车
        REC_MD = 5,				//移动侦测
        REC_UPSACT = 6,			//UPS供电紧急转标清触发事件录像
    }
    /// <summary>
    /// 人员性别
    /// </summary>
    public static class GenderType
    {
        /// <summary>
        /// 未知
        /// </summary>
        public const int None = 0;
        /// <summary>
        /// 男
        /// </summary>
        public const int Male = 1;
        /// <summary>
        /// 女
        /// </summary>
        public const int Female = 2;
    }

    /// <summary>
    /// 地图热力图车辆类型
    /// </summary>
    public static class GeoHeatMapVehicleType
    {
        /// <summary>
        /// All
        /// </summary>
        public const int All = -1;
        /// <summary>
        /// 离线
        /// </summary>
        public const int Offline = 0;
        /// <summary>
        /// 在线
        /// </summary>
        public const int Online = 1;
    }
}
