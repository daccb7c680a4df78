using System;

namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// 常量定义类（业务逻辑有关）
    /// 当前文件中剔除了范围定义，剩下的定义是从旧客户端中搬迁过来的。
    /// 常量定义应靠近用到的模块实现。
    /// </summary>
    public class ConstDefExt
    {
        #region 录像查看相关的信息
        /// <summary>
        /// 报警录像链接地址拼装的时候跟着报警录像对应的文件
        /// </summary>
        public const string AlarmActionFileName = "cmsv6";
        /// <summary>
        /// Extended form of the action file name, paired with AlarmActionFile. The same _ex suffix
        /// appears on AlarmActionDefaultFileEx.
        /// </summary>
        public const string AlarmActionFileEx = "action_ex";
        /// <summary>
        /// 报警录像链接地址拼装的时候跟着报警录像对应的文件
        /// </summary>
        public const string AlarmActionFile = "action";
        /// <summary>
        /// 报警录像链接地址拼装的时候跟着报警录像对应的文件
        /// </summary>
        public const string AlarmActionDefaultFile = "default";
        /// <summary>
        /// 报警录像链接地址拼装的时候跟着报警录像对应的文件
        /// </summary>
        public const string AlarmActionDefaultFileEx = "default_ex";
        /// <summary>
        /// 全部类型
        /// </summary>
        public const short RECORD_TYPE_ALL = -1;
        /// <summary>
        /// 普通录像
        /// </summary>
        public const short RECORD_TYPE_GENERAL = 0;
        /// <summary>
        /// 报警录像
        /// </summary>
        public const short RECORD_TYPE_ALARM = 1;
        /// <summary>
        /// 普通录像
        /// </summary>
        public const short RECORD_SUB_TYPE_GENERAL = 2;
        /// <summary>
        /// 报警录像
        /// </summary>
        public const short RECORD_SUB_TYPE_ALARM = 3;
        /// <summary>
        /// 全部录像类型
        /// </summary>
        public const short RECORD_SUB_TYPE_ALL = 4;

        /// <summary>
        /// 录像位置-设备
        /// </summary>
        public const short RECORD_LOCATION_DEV = 0x01;
        /// <summary>
        /// 录像位置-服务器
        /// </summary>
        public const short RECORD_LOCATION_SEVER = 0x02;
        /// <summary>
        /// 录像位置-其他下载服务器
        /// </summary>
        public const short RECORD_LOCATION_DOWNSEVER = 0x04;
        /// <summary>
        /// 录像位置-本地文件
        /// </summary>
        public const short RECORD_LOCATION_LOCAl = 0x05;
        /// <summary>
        /// 录像文件类型-图片
        /// </summary>
        public const short RECORD_FILETYPE_IMG = 0x01;
        /// <summary>
        /// 录像文件类型-录像
        /// </summary>
        public const short RECORD_FILETYPE_RECORD = 0x02;
        /// <summary>
        /// 录像文件类型-日志
        /// </summary>
        public const short RECORD_FILETYPE_LOG = 0x04;
        /// <summary>
        /// 录像文件类型-GPS文件
        /// </summary>
        public const short RECORD_FILETYPE_GPS = 0x06;

        /// <summary>
        /// 调动事件类型-录像查看侧边栏
        /// </summary>
        public const short DATAOBJ_MODULE_RECORD_SIDERBAR = 0x01;
        /// <summary>
        /// 调动事件类型-录像查看监控界面
        /// </summary>
        public const short DATAOBJ_MODULE_RECORD_MONITOR = 0x02;
        /// <summary>
        /// 调动事件类型-录像查看监放界面
        /// </summary>
        public const short DATAOBJ_MODULE_RECORD_PLAY = 0x03;
        /// <summary>
        /// 调动事件类型代码-录像查看侧边栏-查找
        /// </summary>
        public const short DATAOBJ_CODE_RECORD_SEARCH = 0x01;
        /// <summary>
        /// 调动事件类型代码-录像查看侧边栏-选择要下载的文件
        /// </summary>
        public const short DATAOBJ_CODE_RECORD_SELECT_DOWNTIME = 0x02;
        /// <summary>
        /// 调动事件类型代码-录像查看侧边栏-确认下载
        /// </summary>
        public const short DATAOBJ_CODE_RECORD_SURE_DOWNTIME = 0x03;
        /// <summary>
        /// 调动事件类型代码-录像查看侧边栏-取消下载
        /// </summary>
        public const short DATAOBJ_CODE_RECORD_CANCLE_DOWNTIME = 0x04;
        /// <summary>
        /// 调动事件类型代码-录像查看监看页面-开始播放
        /// </summary>
        public const short DATAOBJ_CODE_RECORD_PLAY = 0x05;
        /// <summary>
        /// 调动事件类型代码-录像查看监看页面-恢复播放
        /// </summary>
        public const short DATAOBJ_CODE_RECORD_PLAY_RESUME = 0x06;
        /// <summary>
        /// 调动事件类型代码-录像查看监看页面-暂停播放
        /// </summary>
        public const short DATAOBJ_CODE_RECORD_PLAY_PAUSE = 0x07;
        /// <summary>
        /// 调动事件类型代码-录像查看监看页面-停止播放
        /// </summary>
        public const short DATAOBJ_CODE_RECORD_PLAY_STOP = 0x08;
        /// <summary>
        /// 调度录像播放代码-播放1帧
        /// </summary>
        public const short DATAOBJ_CODE_RECORD_PLAY_IFRAME = 0x0A;
        /// <summary>
        /// 调度录像播放代码-停止播放1帧
        /// </summary>
        public const short DATAOBJ_CODE_RECORD_PLAY_IFRAME_STOP = 0x0B;
        /// <summary>
        /// 调度录像播放代码-抓拍图像
        /// </summary>
        public const short DATAOBJ_CODE_RECORD_PLAY_PHOTO = 0x0C;
        /// <summary>
        /// 调度录像播放代码-打开声音
        /// </summary>
        public const short DATAOBJ_CODE_RECORD_PLAY_VOICE_OPEN = 0x0D;
        /// <summary>
        /// 调度录像播放代码-关闭声音
        /// </summary>
        public const short DATAOBJ_CODE_RECORD_PLAY_VOICE_CLOSE = 0x0E;
        /// <summary>
        /// 调动录像播放代码-音量调节
        /// </summary>
        public const short DATAOBJ_CODE_RECORD_PLAY_VOLUME = 0x0F;
        /// <summary>
        /// 调动录像播放的代码-查询录像播放进度
        /// </summary>
        public const short DATAOBJ_CODE_RECORD_PLAY_GET_PROGRESS = 0x10;
        /// <summary>
        /// 调动录像播放的代码-设置录像播放进度
        /// </summary>
        public const short DATAOBJ_CODE_RECORD_PLAY_SET_PROGRESS = 0x11;
        /// <summary>
        /// 调动录像播放的代码-查询文件下载进度
        /// </summary>
        public const short DATAOBJ_CODE_RECORD_DOWN_GET_PROGRESS = 0x12;
        /// <summary>
        /// 调动录像播放的代码-增加FTP任务
        /// </summary>
        public const short DATAOBJ_CODE_RECORD_ADD_FTP_TASK = 0x13;
        /// <summary>
        /// 调动录像播放的代码-同步回放
        /// </summary>
        public const short DATAOBJ_CODE_RECORD_SYNCPLAY = 0x14;


        /// <summary>
        /// Codes 100 and 101 lie well above the 0x01 to 0x14 run above. New codes in that run can
        /// be added without reaching them.
        /// </summary>
        public const short DATAOBJ_CODE_RECORD_Mosaic = 100;
        /// <summary>
        /// 调动事件类型代码-录像查看侧边栏-选择要下载的文件
        /// </summary>
        public const short DATAOBJ_CODE_RECORD_SURE_TIMEDOWNTIME = 101;
        #endregion

        #region BSD类型定义
        /// <summary>
        /// 鸿烁BSD类型定义（暂时确定）
        /// </summary>
        public const short BSD_FACTORY_HongRuan = 0x72;
        /// <summary>
        /// 易智言BSD后视雷达类型定义（暂时确定）
        /// </summary>
        public const short BSD_FACTORY_YIZHI_RB = 0x57;
        /// <summary>
        /// 易智言BSD前视雷达类型定义（暂时确定）
        /// </summary>
        public const short BSD_FACTORY_YIZHI_RF = 0x58;
        /// <summary>
        /// 易智言曲面屏统一型BSD前镜头F类型定义
        /// </summary>
        public const short BSD_FACTORY_YIZHI_Fish_F = 0x74;
        /// <summary>
        /// 易智言曲面屏统一型BSD镜头R类型定义
        /// </summary>
        public const short BSD_FACTORY_YIZHI_Fish_R = 0x75;
        /// <summary>
        /// 易智言曲面屏统一型BSD镜头B类型定义
        /// </summary>
        public const short BSD_FACTORY_YIZHI_Fish_B = 0x76;
        /// <summary>
        /// 易智言曲面屏统一型BSD镜头L类型定义
        /// </summary>
        public const short BSD_FACTORY_YIZHI_Fish_L = 0x78;
        #endregion
        #region WebSocket推送子类型
        /// <summary>
        /// 状态信息：上下线广播
        /// </summary>
        public const string SUB_JSON_TYPE_STATUS = "status";
        /// <summary>
        /// 告警信息：告警信息主动上送
        /// </summary>
        public const string SUB_JSON_TYPE_ALARM = "alarm";
        /// <summary>
        /// GPS信息定位广播
        /// </summary>
        public const string SUB_JSON_TYPE_GPS = "gps";
        /// <summary>
        /// GPS扩展信息定位广播
        /// </summary>
        public const string SUB_JSON_TYPE_GPS_EXTRA = "gps-extra";
        /// <summary>
        /// WebSocket报警确认推送
        /// </summary>
        public const string SUB_JSON_TYPE_ALARM_CONFIRM = "alarm-confirm";
        /// <summary>
        /// TBOX设备状态推送
        /// </summary>
        public const string SUB_JSON_TYPE_TBOX = "tbox";
        #endregion
        /// <summary>
        /// 支持WebSocket扩展信息定位的客户端版本
        /// </summary>
        public const int SupportWebsocketExtraInfoAppVersion = 6110001;

        #region 新功能版本依赖信息
        /// <summary>
        /// 版本号：
        /// </summary>
        public const int SupportSixteenChnAppVersion = 8190906;
        /// <summary>
        /// 新版视频标注：Gps_App.Version
        /// </summary>
        public const int SupportNewMarkerInterface = 8200825;
        /// <summary>
        /// 模糊搜索地点：AREA_QUERY.AppVersion
        /// </summary>
        public const int SupportNewAreaSearchInterface = 8210413;
        /// <summary>
        /// App_Base.AppVersion增加离线文件下发所依赖的配置文件信息版本号
        /// </summary>
        public const int SupportNewSetOfflineTaskInterface = 8210924;
        /// <summary>
        /// 增加WebSocket订阅消息的接口
        /// </summary>
        public const int SupportNewJsonSubscribeInterface = 8211021;
        /// <summary>
        /// 推送消息定义为PROTOBUF方式
        /// </summary>
        public const int SupportProtoBufJsonData = 8211103;
        /// <summary>
        /// 支持多色灯配置
        /// </summary>
        public const int SupportMultiColorSetting = 8211206;
        /// <summary>
        /// 支持录像回放GPS信息查询
        /// </summary>
        public const int SupportRecordingDate = 8220323;
        /// <summary>
        /// 支持录像查询升级记录
        /// </summary>
        public const int SupportQueryUpgradeRecords = 8220421;
        /// <summary>
        /// 标记客户端软件版本是否支持https相关接口(地图URL、录像URL)
        /// </summary>
        public const int SupportHttps = 8220425;
        /// <summary>
        /// 服务器端报警屏蔽
        /// </summary>
        public const int SupportServerAlarmShield = 8220507;
        /// <summary>
        /// 用户操作日志
        /// </summary>
        public const int SupportUserLog = 8220714;
        /// <summary>
        /// 下载16通道GPS记录
        /// </summary>
        public const int SupportDown16ChnGps = 8221129;
        /// <summary>
        /// 离线下发文件-离线任务下发文件-下发播报内容任务
        /// </summary>
        public const int SupportOfflineTtsTask = 8221205;
        /// <summary>
        /// 支持查询WiFi离线任务的下发通道（WIFI_DOWN_CHANNEL）-008190
        /// </summary>
        public const int SupportWifiTaskDownChannel = 8230308;
        /// <summary>
        /// 支持糖猫设备参数设置
        /// </summary>
        public const int SupportJtIvmsParamSet = 8230401;
        /// <summary>
        /// 支持用户首选项配置
        /// </summary>
        public const int SupportUserPreferenceConfig = 8230426;
        /// <summary>
        /// 多摄像头的状态信息推送
        /// </summary>
        public const int SupportMultiRecordStatus = 8230726;
        /// <summary>
        /// 服务器端报警联动
        /// </summary>
        public const int SUPPORT_ALARMLINK_IN_SERVER = 8230726;
        /// <summary>
        /// 支持批量上传时间间隔配置
        /// </summary>
        public const int SupportSetMultiGpsInterval = 8230815;

        /// <summary>
        /// Version numbers in this region increase in the order declared, apart from two equal
        /// entries. Feature checks can therefore compare them as plain integers. Being const, a
        /// changed value only takes effect in assemblies that are rebuilt.
        /// </summary>
        public const int SupportRecordDat = 8231205;
        /// <summary>
        /// 支持统计时设备异常离线
        /// </summary>
        public const int SupportStatisticAbnormalOffline = 8231215;
        /// <summary>
        /// 支持蓝标兼容管理 &amp;电子围栏服务器管理; 
        /// </summary>
        public const int SupportObnetraFenceManage = 8240108;
        /// <summary>
        /// 支持客户端遮挡处理
        /// </summary>
        public const int SupportSetCoveredArea = 8240115;
        /// <summary>
        /// 支持录像回看查找完整[GPS&amp;报警&amp;执行]数据
        /// </summary>
        public const int SupportRecordSearchGps = 8240424;
        /// <summary>
        /// 权限位支持4K抓拍权限
        /// </summary>
        public const int SupportPermissionData4K = 8240725;
        /// <summary>
        /// 支持报警查询时指定处理状态
        /// </summary>
        public const int SupportQueryAlarmByHandleStatus = 8250217;

        #endregion
        #region WebLple地图查询设备轨迹的方式
        /// <summary>
        /// Track query modes run 1 to 5 in a row, with GPS_FILTER below as 5.
        /// </summary>
        public const int GPS_QUERY_TRACK_TYPE_GPS = 1;
        /// <summary>
        /// Query mode 2, GPS and alarm points together. The name joins the modes 1 and 3 either
        /// side of it.
        /// </summary>
        public const int GPS_QUERY_TRACK_TYPE_GPSALARM = 2;
        /// <summary>
        /// Query mode 3, alarm points only.
        /// </summary>
        public const int GPS_QUERY_TRACK_TYPE_ALARM = 3;
        /// <summary>
        /// Query mode 4, the extended GPS mode. It comes before the filtered mode, which is 5.
        /// </summary>
        public const int GPS_QUERY_TRACK_TYPE_GPS_EX = 4;
        /// <summary>
        /// 轨迹回放优化
        /// </summary>
        public const int GPS_QUERY_TRACK_TYPE_GPS_FILTER = 5;
        #endregion

        #region 定义无效的温度
        /// <summary>
        /// 温度无效值
        /// </summary>
        public const double InvalidTemperature = 0xFFFF;
        #endregion
        #region 录像查看相关的信息
        /// <summary>
        /// 画质设置为QCIF;
        /// </summary>
        public const string QCIF = "3";
        /// <summary>
        /// 画质设置为CIF;
        /// </summary>
        public const string CIF = "2";

        /// <summary>
        /// 报警录像的编码后缀
        /// </summary>
        public const string AVI = ".avi";
        /// <summary>
        /// 报警录像的编码后缀
        /// </summary>
        public const string MP4 = ".mp4";
        /// <summary>
        /// 报警图片的编码后缀
        /// </summary>
        public const string JPG = ".jpg";
        /// <summary>
        /// 报警图片的编码后缀
        /// </summary>
        public const string JPEG = ".jpeg";
        /// <summary>
        /// 报警图片的编码后缀
        /// </summary>
        public const string PNG = ".png";
        /// <summary>
        /// 报警图片的编码后缀
        /// </summary>
        public const string BMP = ".bmp";

        /// <summary>
        /// 录影文中标注的声音信号格式
        /// </summary>
        public const string WAV = ".wav";
        /// <summary>
        /// 录制声音有问题的通道
        /// </summary>
        public const int YAXIS_SIGNAL7 = 0x0136;
        /// <summary>
        /// The YAXIS values go up in steps of 10: 0x0136 is 310, this one 0x0140 is 320, and so on
        /// up to 0x0190, which is 400.
        /// </summary>
        public const int YAXIS_SIGNAL8 = 0x0140;
        /// <summary>
        /// 0x014A is 330.
        /// </summary>
        public const int YAXIS_SIGNAL9 = 0x014A;
        /// <summary>
        /// 0x0154 is 340.
        /// </summary>
        public const int YAXIS_SIGNAL10 = 0x0154;
        /// <summary>
        /// 0x015E is 350.
        /// </summary>
        public const int YAXIS_SIGNAL11 = 0x015E;
        /// <summary>
        /// 0x0168 is 360.
        /// </summary>
        public const int YAXIS_SIGNAL12 = 0x0168;
        /// <summary>
        /// 0x0172 is 370.
        /// </summary>
        public const int YAXIS_SIGNAL13 = 0x0172;
        /// <summary>
        /// 0x017C is 380.
        /// </summary>
        public const int YAXIS_SIGNAL14 = 0x017C;
        /// <summary>
        /// 0x0186 is 390.
        /// </summary>
        public const int YAXIS_SIGNAL15 = 0x0186;
        /// <summary>
        /// 0x0190 is 400, the last value, 90 above SIGNAL7.
        /// </summary>
        public const int YAXIS_SIGNAL16 = 0x0190;
        #endregion
    }
}
