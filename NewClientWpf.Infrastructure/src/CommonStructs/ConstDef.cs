using System;

namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// 常量定义类（业务逻辑有关）
    /// 当前文件中剔除了范围定义，剩下的定义是从旧客户端中搬迁过来的。
    /// 常量定义应靠近用到的模块实现。
    /// </summary>
    public class ConstDef
    {
        #region 定义A
        /// <summary>
        /// 位置的无效值
        /// </summary>
        public const int INVALID_POS = int.MaxValue;
        /// <summary>
        /// 无效的海拔
        /// </summary>
        public const int INVALID_ALTITUDE = short.MaxValue;
        /// <summary>
        /// 经纬度精度
        /// </summary>
        public const double POS_PRECISION = 0.00001;
        /// <summary>
        /// 无效的单字节
        /// </summary>
        public const int INVALID_BYTE1 = 0xFE;
        /// <summary>
        /// 无效的单字节
        /// </summary>
        public const long INVALID_BYTE = 0xFF;
        /// <summary>
        /// 无效的双字节（无符号）
        /// </summary>
        public const long INVALID_SHORT = ushort.MaxValue;
        /// <summary>
        /// 无效的4字节（无符号）
        /// </summary>
        public const long INVALID_INT = uint.MaxValue;
        #endregion
        #region 定义B
        /// <summary>
        /// 使用内置地图，不联外网
        /// </summary>
        public const int MAP_LOAD_POS_LOCAL = 0;
        /// <summary>
        /// 地图加载位置-配置文件中
        /// </summary>
        public const int MAP_LOAD_POS_SERVER = 1;
        /// <summary>
        /// https的地图加载位置
        /// </summary>
        public const int MAP_LOAD_POS_SERVER_HTTPS = 2;
        #endregion
        #region 定义D
        /// <summary>
        /// 每次查询限制数量
        /// </summary>
        public const int MAX_LINE_COUNT = 1000;
        /// <summary>
        /// gps平均速度导出查询小时数
        /// </summary>
        public const int MAX_SPEED_AVG = 500;
        #endregion
        #region 定义G
        /// <summary>
        /// 基本因子
        /// </summary>
        public const double UNIT_COUNT = 1000000;
        /// <summary>
        /// 千克转吨
        /// </summary>
        public const double KG_TO_TON = 1000;
        /// <summary>
        /// 速度因子
        /// </summary>
        public const double SPEED_COUNT = 10;
        /// <summary>
        /// 湿度因子
        /// </summary>
        public const double HUMID_COUNT = 100;
        /// <summary>
        /// 温度因子
        /// </summary>
        public const double TEMPERATURE_COUNT = 100;
        /// <summary>
        /// 油量因子
        /// </summary>
        public const double YOULIANG_COUNT = 100;
        /// <summary>
        /// 总计里程因子
        /// </summary>
        public const double LICHENG_COUNT = 1000;
        /// <summary>
        /// Gps查询公式
        /// </summary>
        public const double PI = 3.1415927f;
        /// <summary>
        /// 每页显示的记录数目
        /// </summary>
        public const int MAX_PAGE_COUNT = 500;
        /// <summary>
        /// 经纬度范围容差
        /// </summary>
        public const double DEFAULT_LAT_LNG_TOLERANCE = 0.001;
        /// <summary>
        /// 附件为空
        /// </summary>
        public const string NO_ATTACHMENT = "no attachment";
        /// <summary>
        /// 半径(单位：米)
        /// </summary>
        public const double EARTH_RADIUS = 6378137;
        /// <summary>
        /// 英里：1 = 1.609344027868千米
        /// </summary>
        public const double UNIT_MPH_TO_KM = 1.609344027868d;
        /// <summary>
        /// 千米转英里:1/千米转英里（UINT_KM_TO_MPH）
        /// </summary>
        public const double UINT_KM_TO_MPH = 6.2137119223733e-1;
        /// <summary>
        /// 海里：1 = 1.852千米
        /// </summary>
        public const double UNIT_KN_TO_KM = 1.852d;
        /// <summary>
        /// 千米转海里:1/千米转海里（UINT_KM_TO_KN）
        /// </summary>
        public const double UINT_KM_TO_KN = 5.399568034557e-1;
        #endregion
        #region 定义H
        /// <summary>
        /// 快拍-单个通道
        /// </summary>
        public const int DEFAULT_SNAPSHOT_CHANNEL = 1;
        /// <summary>
        /// 快拍-快拍数1
        /// </summary>
        public const int DEFAULT_SNAPSHOT_NUM = 1;
        /// <summary>
        /// 快拍-默认分辨率
        /// </summary>
        public const int DEFAULT_RESOLUTION = 2;
        /// <summary>
        /// 快拍-默认压缩比例
        /// </summary>
        public const int DEFAULT_COMPRESS = 5;

        /// <summary>
        /// 快拍-亮度
        /// </summary>
        public const int DEFAULT_BRIGHTNESS = 128;
        /// <summary>
        /// 快拍-对比度
        /// </summary>
        public const int DEFAULT_CONTRAST = 127;
        /// <summary>
        /// 快拍-饱和度
        /// </summary>
        public const int DEFAULT_SATURATION = 127;
        /// <summary>
        /// 快拍-色度
        /// </summary>
        public const int DEFAULT_CHROMA = 128;
        #endregion
        #region 定义I-M
        /// <summary>
        /// Row cap for a single query, the same 1000 as MAX_LINE_COUNT. Changing one of the two
        /// does not change the other.
        /// </summary>
        public const int DefaultOnceQueryCount = 1000;
        /// <summary>
        /// Number of query threads run side by side by default. A const int is compiled into every
        /// assembly that uses it, so a new value only takes effect after those assemblies are
        /// rebuilt.
        /// </summary>
        public const int DefaultQueryThreadNum = 10;
        /// <summary>
        /// Default timeout for one query. No unit is declared here; DefaultRequestSvrTimeOut below
        /// is in milliseconds, so the two are written in the same scale.
        /// </summary>
        public const int DefaultQueryTimeOut = 1000;
        /// <summary>
        /// How long a cached address stays valid by default, in days. 180 days is about six months.
        /// </summary>
        public const int DefaultAddrValidityDay = 180;
        /// <summary>
        /// 3000 ms, so a server request waits 3 seconds before it counts as timed out.
        /// </summary>
        public const int DefaultRequestSvrTimeOut = 3000; //单位ms

        #endregion
        #region 定义P-Q

        /// <summary>
        /// 默认车辆掉线延迟时间
        /// </summary>
        public const string DEFAULT_DEV_LOST_TIME = "72";
        /// <summary>
        /// 默认最后一次GPS上报时间间隔
        /// </summary>
        public const int DEFAULT_GPS_UPDATE_TIME = 5000;
        /// <summary>
        /// 默认停车时间
        /// </summary>
        public const int DEFAULT_PARKING_TIME = 180000;
        /// <summary>
        /// 地图加载超时时间间隔
        /// </summary>
        public const int DEFAULT_MAP_LOAD_TIMEOUT_INTERVAL = 15000;// 单位毫秒
        /// <summary>
        /// https的端口号
        /// </summary>
        public const int DEFAULT_HTTPS_PORT = 443;
        /// <summary>
        /// 默认的websocket端口
        /// </summary>
        public const int DEFAULT_WEBSOCKET_PORT = 6617;// 默认端口
        #endregion
        #region 定义S
        /// <summary>
        /// 查询轨迹超时时间间隔
        /// </summary>
        public const int DEFAULT_SEARCH_TRACK_TIME_OUT = 60 * 1000; // 60秒        
        /// <summary>
        /// 轨迹查询结果轨迹颜色：绿色
        /// </summary>
        public const string DEFAULT_TRACK_COLOR = "00FF00";
        /// <summary>
        /// 轨迹查询结果，报警点颜色：红色
        /// </summary>
        public const string DEFAULT_TRACK_ALARM_COLOR = "FF0000";
        /// <summary>
        /// 轨迹查询结果，延迟上报点颜色：白色
        /// </summary>
        public const string DEFAULT_TRACK_DELAY_UPLOAD_COLOR = "8C8C8C";
        /// <summary>
        /// 轨迹查询结果，无效GPS点颜色：粉红色
        /// </summary>
        public const string DEFAULT_TRACK_GPS_INVALID_COLOR = "ED23EB";
        /// <summary>
        /// 历史轨迹的线宽
        /// </summary>
        public const int DEFAULT_TRACK_WEIGHT = 3;
        /// <summary>
        /// 历史轨迹的不透明度
        /// </summary>
        public const int DEFAULT_TRACK_OPACITY = 200;
        #endregion
        #region 定义功能选项定义
        /// <summary>
        /// 启用
        /// </summary>
        public const string ENABLE = "1";
        /// <summary>
        /// 禁用
        /// </summary>
        public const string DISABLE = "0";
        /// <summary>
        /// 正常
        /// </summary>
        public const int NORMAL = 0;
        /// <summary>
        /// 异常
        /// </summary>
        public const int ABNORMAL = 1;
        /// <summary>
        /// 低
        /// </summary>
        public const int LOW = 1;
        /// <summary>
        /// 掉电
        /// </summary>
        public const int POWER_DOWN = 2;
        /// <summary>
        /// 无效
        /// </summary>
        public const int INVALID = 2;
        #endregion
        #region 状态信息定义
        /// <summary>
        /// 云台未连接
        /// </summary>
        public const int PTZ_NOT_Connected = 0;
        /// <summary>
        /// 云台连接
        /// </summary>
        public const int PTZ_Connected = 1;
        #region 下发状态定义
        /// <summary>
        /// GPS下发到设备成功
        /// </summary>
        public const int GPS_DEV_DOWN_DEV = 0;
        /// <summary>
        /// GPS下发到设备成功
        /// </summary>
        public const int GPS_DEV_DOWN_GROUP = 1;
        /// <summary>
        /// GPS下发到设备失败
        /// </summary>
        public const int GPS_DEV_DOWN_FAILED = 2;
        /// <summary>
        /// GPS下发到设备成功
        /// </summary>
        public const int GPS_DEV_DOWN_SUC = 3;
        /// <summary>
        /// GPS下发到关系表
        /// </summary>
        public const int GPS_DEV_DOWN_RELATION = 4;
        /// <summary>
        /// 配置下发到JSON
        /// </summary>
        public const int GPS_DEV_DOWN_DEV_JSON = 5;

        /// <summary>
        /// 服务器下发配置文件请求成功
        /// </summary>
        public const int GPS_DOWN_CONFIG_DATA = 1;
        /// <summary>
        /// 服务器下发配置文件失败
        /// </summary>
        public const int GPS_DOWN_CONFIG_FAILED = 2;
        /// <summary>
        /// 服务器下发配置文件成功
        /// </summary>
        public const int GPS_DOWN_CONFIG_SUC = 3;
        /// <summary>
        /// 服务器下发地图标注
        /// </summary>
        public const int GPS_DOWN_MAP_MARKER = 4;
        /// <summary>
        /// 服务器下发地图线路
        /// </summary>
        public const int GPS_DOWN_MAP_LINE = 5;
        /// <summary>
        /// 服务器下发地图标注文件二级页签
        /// </summary>
        public const int GPS_DOWM_MAP_TAB_INFO = 6;
        #endregion
        #endregion
        #region 服务器版本号
        /// <summary>
        /// CMS3服务器版本（6.14.x.x）
        /// </summary>
        public const int GPS_VERSION_6_14_X_X = 0;
        /// <summary>
        /// CMS3版本（6.15.x.x）
        /// </summary>
        public const int GPS_VERSION_6_15_X_X = 1;
        /// <summary>
        /// CMS3当前版本：0表示旧的csv存储方式，1表示新的mysql存储；Ckv后续都转化为新的存储方式进行里程统计
        /// </summary>
        public const int GPS_VERSION_CUR = GPS_VERSION_6_15_X_X;

        /// <summary>
        /// GPS交换服务器版本（6.17.x.x）
        /// </summary>
        public const int GPS_VERSION_EX_X_X = 0;
        /// <summary>
        /// GPS超长扩展(6.18.0.2)
        /// </summary>
        public const int GPS_VERSION_EX_6_18_0_2 = 1;
        /// <summary>
        /// GPS扩展版本
        /// </summary>
        public const int GPS_VERSION_EX_7_0_0_12 = 2;
        /// <summary>
        /// 当前GPS版本(7.0.0.12)
        /// 这个是GPS上报包的版本
        /// 如果GPS上报包结构有变化（需要增加参数同步修改IVM ，请修改此值）
        /// </summary>
        public const int GPS_VERSION_EX_CUR = GPS_VERSION_EX_7_0_0_12;

        /// <summary>
        /// 服务器版本default:6.15.x.x
        /// </summary>
        public const int GPS_SVR_VERSION_DEFUALT = 0;
        /// <summary>
        /// 服务器版本：DJWL
        /// </summary>
        public const int GPS_SVR_VERSION_DJWL = 1;
        /// <summary>
        /// 服务器版本：JT808定制（持续新增）
        /// </summary>
        public const int GPS_SVR_VERSION_JT808 = 2;
        #endregion
        #region 网络类型
        /// <summary>
        /// 局域网
        /// </summary>
        public const int GPS_NET_TYPE_LAN = 0;
        /// <summary>
        /// 广域网
        /// </summary>
        public const int GPS_NET_TYPE_WAN = 1;
        #endregion
        #region 类型定义
        /// <summary>
        /// Gps下载文件类型:配置文件
        /// </summary>
        public const int GPS_DOWN_CONFIG_SVR_CONFIG = 0;
        /// <summary>
        /// Gps下载文件类型:权限文件
        /// </summary>
        public const int GPS_DOWN_CONFIG_PRIVILEG = 1;
        /// <summary>
        /// Gps下载文件类型:客户端默认
        /// </summary>
        public const int GPS_DOWN_CONFIG_MAP_CONFIG = 2;
        /// <summary>
        /// Gps下载文件类型:用户信息
        /// </summary>
        public const int GPS_DOWN_CONFIG_USER_INFO = 3;
        /// <summary>
        /// Gps下载文件的配置类型：用户类型
        /// </summary>
        public const int GPS_DWON_CONFIG_USER_TYPE = 4;
        /// <summary>
        /// 配置文件类型：功能权限
        /// </summary>
        public const int GPS_DWON_CONFIG_CLIENT_FUNCTION = 5;
        #region 后台主动推送服务器配置文件失败
        /// <summary>
        /// 服务器更新客户端配置文件信息：修改下发权限失败
        /// </summary>
        public const int GPS_DOWNLOAD_MSG_FAILED = 1;
        /// <summary>
        /// 服务器更新客户端配置文件信息：通知服务器下发权限开始
        /// </summary>
        public const int GPS_DOWNLOAD_MSG_BEGIN = 2;
        /// <summary>
        /// 服务器更新客户端配置文件信息：通知服务器下发权限完成
        /// </summary>
        public const int GPS_DOWNLOAD_MSG_FINISHED = 3;
        /// <summary>
        /// 服务器更新客户端配置文件信息：通知服务器下发权限成功
        /// </summary>
        public const int GPS_DOWNLOAD_MSG_PROCESS = 4;
        #endregion
        #endregion
        #region GPS校时和点名
        /// <summary>
        /// GPS点名失败
        /// </summary>
        public const int GPS_UPLOAD_MSG_FAILED = 1;
        /// <summary>
        /// GPS点名完成
        /// </summary>
        public const int GPS_UPLOAD_MSG_FINISHED = 2;
        /// <summary>
        /// 服务器更新客户端配置文件信息：通知服务器下发权限成功
        /// </summary>
        public const int GPS_UPLOAD_MSG_PROCESS = 3;
        #endregion
        #region GPS下发指令模块定义
        /// <summary>
        /// 视频录像传输
        /// MDVR和MDM的设备视频录像回看
        /// </summary>
        public const int GPS_DEV_MOUDLE_VIDEO = 0;
        /// <summary>
        /// 远程控制
        /// MDVR和MDM的设备的远程控制油路和电路
        /// </summary>
        public const int GPS_DEV_MODULE_OIL_CONTROL = 1;
        /// <summary>
        /// 远程电源控制
        /// MDM定制模块
        /// </summary>
        public const int GPS_DEV_MODULE_POWER_CONTROL = 2;
        /// <summary>
        /// 设备语音播报
        /// MDM定制模块
        /// </summary>
        public const int GPS_DEV_MODULE_TTS = 3;
        /// <summary>
        /// 双向对讲
        /// MDM定制模块
        /// </summary>
        public const int GPS_DEV_MODULE_BK_TALK = 4;
        /// <summary>
        /// 快拍
        /// MDVR和MDM的设备快拍拍照
        /// </summary>
        public const int GPS_DEV_MOUDLE_SNAPSHOT = 5;
        /// <summary>
        /// 设备监听
        /// MDVR和MDM的设备的现场声音监控
        /// </summary>
        public const int GPS_DEV_MOUDLE_MONITOR = 6;
        /// <summary>
        /// 油箱传感器标定
        /// MDVR和MDM的设备
        /// </summary>
        public const int GPS_DEV_MOUDLE_OIL_SEN = 7;
        #endregion
        #region 定义浏览器类型
        /// <summary>
        /// 浏览器类型IE
        /// </summary>
        public const int GPS_BROWSER_TYPE_IE = 0;
        /// <summary>
        /// 浏览器类型WEBKIT
        /// </summary>
        public const int GPS_BROWSER_TYPE_WEBKIT = 1;
        #endregion
        #region 定义远程控制指令类型

        /// <summary>
        /// 远程油电控制停止
        /// </summary>
        public const int GPS_CTRL_TYPE_OIL_STOP = 1;
        /// <summary>
        /// 远程油电恢复
        /// </summary>
        public const int GPS_CTRL_TYPE_OIL_RESTORE = 2;
        /// <summary>
        /// 远程电停止
        /// </summary>
        public const int GPS_CTRL_TYPE_ELEC_STOP = 3;
        /// <summary>
        /// 远程电恢复
        /// </summary>
        public const int GPS_CTRL_TYPE_ELEC_RESTORE = 4;
        /// <summary>
        /// 设备远程重启
        /// </summary>
        public const int GPS_CTRL_TYPE_REBOOT = 5;
        /// <summary>
        /// 远程恢复出厂设置
        /// </summary>
        public const int GPS_CTRL_TYPE_RESET = 6;
        /// <summary>
        /// 远程修改设备标识号
        /// </summary>
        public const int GPS_CTRL_TYPE_MOD_DEV_NUM_OR_GET_STATUS = 7;
        /// <summary>
        /// 远程重启设备的3G连接
        /// </summary>
        public const int GPS_CTRL_TYPE_3G_REBOOT_IP = 8;
        /// <summary>
        /// 休眠
        /// </summary>
        public const int GPS_CTRL_TYPE_SLEEP = 7;
        /// <summary>
        /// 设备唤醒
        /// </summary>
        public const int GPS_CTRL_TYPE_WAKE = 8;
        /// <summary>
        /// 录像开始
        /// </summary>
        public const int GPS_CTRL_TYPE_START_RECORD = 9;
        /// <summary>
        /// 录像停止
        /// </summary>
        public const int GPS_CTRL_TYPE_STOP_RECORD = 10;
        /// <summary>
        /// 设备巡航开启
        /// </summary>
        public const int GPS_CTRL_TYPE_START_CRUISE = 11;
        /// <summary>
        /// 设备巡航结束
        /// </summary>
        public const int GPS_CTRL_TYPE_STOP_CRUISE = 12;
        /// <summary>
        /// 写本地日志
        /// </summary>
        public const int GPS_CTRL_TYPE_WRITE_LOG = 13;
        /// <summary>
        /// 格式化硬盘和卡
        /// </summary>
        public const int GPS_CTRL_TYPE_FORMAT_HDD = 14;
        /// <summary>
        /// 总计里程清零
        /// </summary>
        public const int GPS_CTRL_TYPE_MILEAGE_CLEARED = 15;
        /// <summary>
        /// 通道图像水平翻转
        /// </summary>
        public const int GPS_CTRL_TYPE_FLIP_HORIZONTAL = 16;
        /// <summary>
        /// 通道图像垂直翻转
        /// </summary>
        public const int GPS_CTRL_TYPE_FLIP_VERTICAL = 17;
        /// <summary>
        /// 远程报警消除指令
        /// </summary>
        public const int GPS_CTRL_TYPE_CLEAR_ALARM = 18;
        #endregion
        #region 定义Gps管理指令类型
        /// <summary>
        /// Gps下发短信命令
        /// </summary>
        public const int GPS_MNGCMD_SEND_SMS = 1;
        /// <summary>
        /// Gps下发文本命令
        /// </summary>
        public const int GPS_MNGCMD_SEND_TEXT = 2;
        /// <summary>
        /// Gps下发PTZ查询命令
        /// </summary>
        public const int GPS_MNGCMD_SEND_PTZ = 3;
        /// <summary>
        /// Gps下发控制命令
        /// </summary>
        public const int GPS_MNGCMD_SEND_CTRL = 4;
        /// <summary>
        /// Gps下发读取设备运行状态
        /// </summary>
        public const int GPS_MNGCMD_READ_STATUS = 5;
        /// <summary>
        /// Gps下发修改通道设备用户名和密码命令
        /// </summary>
        public const int GPS_MNGCMD_CHANGE_USR_PWD = 6;
        /// <summary>
        /// Gps下发修改GPS采集上报时间间隔命令
        /// </summary>
        public const int GPS_MNGCMD_SET_GPS_INTERVAL = 7;
        /// <summary>
        /// Gps下发查询终端可控制账号
        /// </summary>
        public const int GPS_MNGCMD_CHECK_CTRL_USR = 8;
        /// <summary>
        /// 读取运动相关报警参数设置
        /// </summary>
        public const int GPS_MNGCMD_READ_MOTION_PARAM = 9;
        /// <summary>
        /// 设置运动相关报警参数设置
        /// </summary>
        public const int GPS_MNGCMD_SET_MOTION_PARAM = 10;
        /// <summary>
        /// 查询上传流量统计
        /// </summary>
        public const int GPS_MNGCMD_READ_NETFLOW_STATISTICS = 11;
        /// <summary>
        /// 设置流量统计相关参数信息
        /// </summary>
        public const int GPS_MNGCMD_SET_NETFLOW_PARAM = 12;
        /// <summary>
        /// 清除网络流量统计
        /// </summary>
        public const int GPS_MNGCMD_CLEAR_NETFLOW_STATISTICS = 13;
        /// <summary>
        /// 流量主动校正
        /// </summary>
        public const int GPS_MNGCMD_ADJUST_NETFLOW_STATISTICS = 14;
        /// <summary>
        /// 设置用户报警屏蔽
        /// </summary>
        public const int GPS_MNGCMD_SET_USR_ALARMSHIELD = 15;
        /// <summary>
        /// 添加结点
        /// </summary>
        public const int GPS_MNGCMD_ADD_MAP_MARKER = 16;
        /// <summary>
        /// 删除结点
        /// </summary>
        public const int GPS_MNGCMD_DEL_MAP_MARKER = 17;
        /// <summary>
        /// 调度命令
        /// </summary>
        public const int GPS_MNGCMD_SEND_DISPATCH_COMMAND = 18;
        /// <summary>
        /// 添加结点详细信息
        /// </summary>
        public const int GPS_MNGCMD_ADD_MAP_MARKERINFO = 19;
        /// <summary>
        /// 设置用户详细地图配置
        /// </summary>
        public const int GPS_MNGCMD_SET_USER_MAP_CONFIG = 20;
        /// <summary>
        /// 设置配置文件信息
        /// </summary>
        public const int GPS_MNGCMD_SET_CONFIG = 21;
        /// <summary>
        /// 获取配置文件信息
        /// </summary>
        public const int GPS_MNGCMD_GET_CONFIG = 22;
        /// <summary>
        /// 设置参数（用户名、密码管理）
        /// </summary>
        public const int GPS_MNGCMD_SET_PARAM = 23;
        /// <summary>
        /// 查询参数（用户名、密码管理）
        /// </summary>
        public const int GPS_MNGCMD_GET_PARAM = 24;
        /// <summary>
        /// 透传命令
        /// </summary>
        public const int GPS_MNGCMD_TRANSPARENT_DATA = 24;
        /// <summary>
        /// GPS命令透传
        /// </summary>
        public const int GPS_MNGCMD_TRANSPARENT_CONFIG = 25;
        /// <summary>
        /// 获取通用模型预置参数
        /// </summary>
        public const int GPS_MNGCMD_FREE_PRESET_GET = 26;

        /// <summary>
        /// 设置通道视频颜色
        /// </summary>
        public const int GPS_MNGCMD_SET_VIDEO_COLOR = 27;

        /// <summary>
        /// 获取通道的视频颜色
        /// </summary>
        public const int GPS_MNGCMD_GET_VIDEO_COLOR = 28;

        /// <summary>
        /// Management command 29. It lies in the run from 27 to 31, so changing it could make it
        /// equal a neighbouring command code.
        /// </summary>
        public const int GPS_MNGCMD_SET_DEV_FIX_GPS = 29;
        /// <summary>
        /// 更改油阻配置
        /// </summary>
        public const int GPS_MNGCMD_SET_DEV_OIL_RESISTANCE = 30;

        /// <summary>
        /// 手动报警处理
        /// </summary>
        public const int GPS_MNGCMD_SET_DEV_HANDLE_ALARM = 31;
        #endregion
        #region
        /// <summary>
        /// 注册/注销809连接
        /// </summary>
        public const int GPS_MNGCMD_ACK_809_PLATFORM = 32;
        #endregion
        #region 定义地图标注类型
        /// <summary>
        /// 点类型
        /// </summary>
        public const int GPS_MAPMARKER_TYPE_POINT = 1;
        /// <summary>
        /// 矩形类型
        /// </summary>
        public const int GPS_MAPMARKER_TYPE_RECTANGLE = 2;
        /// <summary>
        /// 多边形类型
        /// </summary>
        public const int GPS_MAPMARKER_TYPE_POLYGON = 3;
        /// <summary>
        /// 线路类型
        /// </summary>
        public const int GPS_MAPMARKER_TYPE_LINE = 4;
        /// <summary>
        /// 圆形
        /// </summary>
        public const int GPS_MAPMARKER_TYPE_CIRCLE = 10;
        #endregion
        #region 存储目录
        /// <summary>
        /// Folder names without separators. Join them with Path.Combine so they work under any base
        /// directory.
        /// </summary>
        public const string GPS_STORAGE_PATH = "gStorage";
        /// <summary>
        /// Subfolder name for recorded video files. It has no separators and is meant to be
        /// combined with a parent path.
        /// </summary>
        public const string GPS_RECORD_PATH = "RECORD_FILE";
        /// <summary>
        /// Subfolder name for JPEG files. Same rule as the record folder: no separators, combine
        /// with a parent path.
        /// </summary>
        public const string GPS_JPEG_PATH = "JPEG_FILE";
        #endregion
        #region 定义Gps交换服务器配置文件类型
        /// <summary>
        /// 地理围栏配置文件
        /// </summary>
        public const int GPS_SVR_CONFIG_FENCE = 0;
        /// <summary>
        /// 短信配置文件
        /// </summary>
        public const int GPS_SVR_CONFIG_SMS = 1;

        /// <summary>
        /// 自动下载管理配置文件
        /// </summary>
        public const int GPS_SVR_CONFIG_AUTO_DONW = 2;
        /// <summary>
        /// 流量管理配置文件
        /// </summary>
        public const int GPS_SVR_CONFIG_FLOW = 3;
        /// <summary>
        /// 业务电话
        /// </summary>
        public const int GPS_SVR_CONFIG_PHONE = 4;
        /// <summary>
        /// 回放下载
        /// </summary>
        public const int GPS_SVR_CONFIG_PLAYBACK = 5;
        /// <summary>
        /// 中心存储管理
        /// </summary>
        public const int GPS_SVR_CONFIG_CENTER_STORAGE = 6;
        /// <summary>
        /// 标准配置文件
        /// </summary>
        public const int GPS_SVR_CONFIG_TRACKER = 7;
        #endregion
        #region 定义Gps用户类型

        /// <summary>
        /// 普通用户类型
        /// </summary>
        public const int GPS_USER_TYPE_COMMON = 0;
        /// <summary>
        /// 管理员用户类型
        /// </summary>
        public const int GPS_USER_TYPE_ADMIN = 1;
        /// <summary>
        /// 测试用户类型
        /// </summary>
        public const int GPS_USER_TYPE_TEST = 2;
        #endregion
        #region 定义下载任务状态
        /// <summary>
        /// Download task states start at 1. An int field left at its default of 0 therefore matches
        /// no state and can be told apart from a real one.
        /// </summary>
        public const int GPS_DOWNTASK_STATUS_INIT = 1;
        /// <summary>
        /// Second state of a download task, between INIT and FAILED. The values run 1 to 4 with no
        /// gaps.
        /// </summary>
        public const int GPS_DOWNTASK_STATUS_ALLOC = 2;
        /// <summary>
        /// Failure state of a download task, value 3. It is separate from SUC so that callers can
        /// tell the two end states apart.
        /// </summary>
        public const int GPS_DOWNTASK_STATUS_FAILED = 3;
        /// <summary>
        /// Success state of a download task, value 4, the highest in this set.
        /// </summary>
        public const int GPS_DOWNTASK_STATUS_SUC = 4;
        #endregion
        #region GPS离线配置任务类型
        /// <summary>
        /// 图像参数设置
        /// </summary>
        public const int GPS_OLF_TYPE_PICTURE = 1;
        /// <summary>
        /// GPS系统升级
        /// </summary>
        public const int GPS_OLF_TYPE_UPGRADE = 2;
        /// <summary>
        /// GPS设备配置信息
        /// </summary>
        public const int GPS_OLF_TYPE_DEV_CONF = 3;
        /// <summary>
        /// MDM设备单片机升级
        /// </summary>
        public const int GPS_OLF_TYPE_UPGRADE_SCM = 4;
        /// <summary>
        /// MDM 平板 APK文件升级下发 //IVM平板主系统（开发版，升级profile，公版）
        /// </summary>
        public const int GPS_OLF_TYPE_UPGRADE_APK = 7;
        /// <summary>
        /// MDM 平板 android系统文件升级下发//IVM平板系统（升级profile）
        /// </summary>
        public const int GPS_OLF_TYPE_UPGRADE_ANDROID_SYSTEM = 8;
        /// <summary>
        /// 地图文件升级下发 //IVM
        /// </summary>
        public const int GPS_OLF_TYPE_UPGRADE_MAPFILE = 10;
        /// <summary>
        /// AI 模组升级下发 //IVM
        /// </summary>
        public const int GPS_OLF_TYPE_UPGRADE_AIMODULE = 200;
        /// <summary>
        /// 升级外围设备类型//IVM
        /// </summary>
        public const int GPS_OLF_TYPE_UPGRADE_PERIPHERAL_SENEOR = 0x70;
        /// <summary>
        /// 配置AI文件
        /// </summary>
        public const int GPS_OLF_TYPE_AI_PARAM_FILE = 11;
        /// <summary>
        /// AI-BSD盲区矫正 文件
        /// </summary>
        public const int GPS_OLF_TYPE_AI_BSD_CLIBRATION = 12;
        /// <summary>
        /// AI-ADAS 标定主界面
        /// </summary>
        public const int GPS_OLF_TYPE_AI_ADAS_CLIBRATION = 13;
        /// <summary>
        /// AI-DSM 标定主界面
        /// </summary>
        public const int GPS_OLF_TYPE_AI_DSM_CLIBRATION = 14;
        /// <summary>
        /// AI-超界  左右矫正
        /// </summary>
        public const int GPS_OLF_TYPE_AI_OVERBARD_CLIBRATION = 16;
        /// <summary>
        /// AI-违规围栏 开始标定临时文件 AI=>GPS
        /// </summary>
        public const int GPS_OFL_TYPE_FENCE_JSON_CONF = 30;
        /// <summary>
        /// AI-违规围栏 已生成临时文件 文件修改 +文件 AI=>GPS
        /// </summary>
        public const int GPS_OFL_TYPE_FENCE_JSON_MODIFY_CONF = 31;
        /// <summary>
        /// AI-违规围栏 标定完成，最终文件 AI=>GPS
        /// </summary>
        public const int GPS_OFL_TYPE_FENCE_JSON = 104;
        /// <summary>
        /// AI-足部校正 主界面
        /// </summary>
        public const int GPS_OLF_TYPE_AI_FOOTPOSITION_CLIBRATION = 17;
        /// <summary>
        /// AI-腿部校正 主界面
        /// </summary>
        public const int GPS_OLF_TYPE_AI_LEGS_CLIBRATION = 19;
        /// <summary>
        /// 设置设备灯色-MDM 下发任务类型
        /// </summary>
        public const int GPS_OFL_TYPE_SET_DEV_COLOR = 120;
        /// <summary>
        /// 同步语音模板-文件类型
        /// </summary>
        public const int GPS_OFL_TYPE_TTS = 124;
        /// <summary>
        /// 修改上报间隔离线类型
        /// </summary>
        public const int GPS_OFL_TYPE_GPS_INTERVAL = 125;
        /// <summary>
        /// 下发wifi定位热点
        /// </summary>
        public const int GPS_OLF_TYPE_WIFI_LOCATION = 5;
        #endregion
        #region 定义查询文件任务状态
        /// <summary>
        /// 创建
        /// </summary>
        public const int GPS_DEV_FILE_TASK_STATUS_CREATE = 0;
        /// <summary>
        /// 处理中
        /// </summary>
        public const int GPS_DEV_FILE_TASK_STATUS_ING = 1;
        /// <summary>
        /// 成功
        /// </summary>
        public const int GPS_DEV_FILE_TASK_STATUS_SUCCESS = 2;
        /// <summary>
        /// 失败
        /// </summary>
        public const int GPS_DEV_FILE_TASK_STATUS_FAIL = 3;
        #endregion
        #region 快拍
        /// <summary>
        /// Written in hex but the value is 2. The hex form does not change how it compares with
        /// decimal counts.
        /// </summary>
        public const int GPS_SNAPSHOT_PLAN_TIME_COUNT = 0x02;
        /// <summary>
        /// Written in hex but the value is 7.
        /// </summary>
        public const int GPS_SNAPSHOT_PLAN_DAY_COUNT = 0x07;
        /// <summary>
        /// 循环开拍
        /// </summary>
        public const int GPS_SNAPSHOT_MODE_LOOP = 1;
        /// <summary>
        /// 定时开拍
        /// </summary>
        public const int GPS_SNAPSHOT_MODE_ALL = 2;
        #endregion
        #region 资源类型
        /// <summary>
        /// 所有数据：视频/图片，报警/告警
        /// </summary>
        public const int AUTODOWN_DOWN_TYPE_ALL = 1;
        /// <summary>
        /// 视频，视频/图片均可
        /// </summary>
        public const int AUTODOWN_DOWN_TYPE_RECORD = 2;
        /// <summary>
        /// 图片
        /// </summary>
        public const int AUTODOWN_DOWN_TYPE_JPEG = 3;
        /// <summary>
        /// 告警+视频，视频/图片均可
        /// </summary>
        public const int AUTODOWN_DOWN_TYPE_RECORD_ALARM = 4;
        /// <summary>
        /// 告警+图片
        /// </summary>
        public const int AUTODOWN_DOWN_TYPE_JPEG_ALARM = 5;
        #endregion
        #region 定义轨迹回放的默认查询开始时间偏移
        /// <summary>
        /// 历史轨迹查询默认
        /// </summary>
        public const int TrackRecSearchDefOffset = 60;
        #endregion
        #region 定义轨迹回放查询的默认时长
        /// <summary>
        /// 默认轨迹查询时长：120分钟
        /// </summary>
        public const int TrackRecSearchDefDuration = 120;
        #endregion
        // 定义查询条件中，根据报警处理状态查询的条件
        public const int TASK_STATUS_ALL = -1; // 全部的
        /// <summary>
        /// ALL is -1, below the real statuses 0 to 2. As a query condition it can never be mistaken
        /// for one stored state.
        /// </summary>
        public const int TASK_STATUS_NO_FINISH = 0; // 未处理完成的
        /// <summary>
        /// Value 1 selects the records handled successfully. It must stay different from 0 and 2 so
        /// the three filters do not overlap.
        /// </summary>
        public const int TASK_STATUS_SUCCESS = 1;// 处理成功的
        /// <summary>
        /// Value 2 selects the records whose handling failed.
        /// </summary>
        public const int TASK_STATUS_FAIL = 2;// 处理失败的
        #region 报警规则类型定义 Alarm_Rule.Rule_Type
        /// <summary>
        /// 0 is the default of an int. A rule whose type was never set reads as undefined, not as a
        /// real rule.
        /// </summary>
        public const int RULE_TYPE_UNDEFINE = 0; /* 未定义 */
        /// <summary>
        /// Rule types run 1 to 10 in a row, in the order declared here. These are int constants of
        /// the Rule_Type field named in the region header.
        /// </summary>
        public const int RULE_TYPE_FATIGUE = 1;/* 疲劳驾驶 */
        /// <summary>
        /// Entering an area is 2 and leaving an area (AREAOUT) is 3. Swapping them would reverse
        /// the meaning of area alarms.
        /// </summary>
        public const int RULE_TYPE_AREAIN = 2;/* 区域进入 */
        /// <summary>
        /// Alarm rule for being outside an area, value 3. It pairs with AREAIN, which is 2.
        /// </summary>
        public const int RULE_TYPE_AREAOUT = 3;/* 区域外 */
        /// <summary>
        /// Speeding inside an area, value 4. It is a different type from TIMESPEED, which is 5.
        /// </summary>
        public const int RULE_TYPE_AREASPEED = 4;/* 区域超速 */
        /// <summary>
        /// Speeding that lasts over time, value 5. It is a different type from AREASPEED, which is
        /// 4.
        /// </summary>
        public const int RULE_TYPE_TIMESPEED = 5;/* 持续超速 */
        /// <summary>
        /// Parking in a danger zone, value 6.
        /// </summary>
        public const int RULE_TYPE_PARK = 6;/* 危险区停车 */
        /// <summary>
        /// Leaving the set route, value 7.
        /// </summary>
        public const int RULE_TYPE_LINE = 7;/* 偏离线路 */
        /// <summary>
        /// Snapshot rule, value 8.
        /// </summary>
        public const int RULE_TYPE_SNAP = 8;/* 快拍 */

        /// <summary>
        /// Record viewing, value 9. It follows the snapshot rule directly with no gap.
        /// </summary>
        public const int RULE_TYPE_RECORD = 9; /* 录像查看 */
        /// <summary>
        /// WiFi download, value 10, the highest rule type defined here.
        /// </summary>
        public const int RULE_TYPE_WIFIDLOAD = 10;    /* WIFI下载 */
        #endregion
        /// <summary>
        /// 正常状态标志
        /// </summary>
        public const int CONSTS_STATUS_NORMAL = 0x01;
        /// <summary>
        /// 传感器告警标志
        /// </summary>
        public const int CONSTS_STATUS_WARN = 0x10;
        /// <summary>
        /// 电源欠费告警标志
        /// </summary>
        public const int CONSTS_STATUS_ARREARS = 0x100;
        #region 行车记录仪定义
        /// <summary>
        /// 行车记录仪版本2003协议
        /// </summary>
        public const int DRIVING_RECORDER_VERSION_2003 = 2003;
        /// <summary>
        /// 行车记录仪版本2012协议
        /// </summary>
        public const int DRIVING_RECORDER_VERSION_2012 = 2012;
        /// <summary>
        /// 行车记录仪版本2021协议
        /// </summary>
        public const int DRIVING_RECORDER_VERSION_2021 = 2021;
        #endregion

        #region
        /// <summary>
        /// Powers of two are stored exactly as float, so converting to double loses nothing.
        /// Example: 5242880 bytes divided by MB gives exactly 5.0.
        /// </summary>
        public const double KB = 1024.0f;
        /// <summary>
        /// 1048576 is 1024 × 1024. Example: 1572864 bytes divided by MB gives 1.5.
        /// </summary>
        public const double MB = 1048576.0f;
        /// <summary>
        /// 1073741824 is 1024 × MB. Example: 2147483648 bytes divided by GB gives 2.0.
        /// </summary>
        public const double GB = 1073741824.0f;
        #endregion

        #region 业务错误码定义与V3通讯协议中的一致
        /// <summary>
        /// Business error codes. The region header ties them to the V3 protocol, so values received
        /// from the server are compared against these numbers.
        /// </summary>
        public const int AREA_ID_ALREADY_EXISTS = 204;/* 区域ID已经存在 */
        /// <summary>
        /// Error code 205, name already taken. It sits next to 204 for an existing ID, so the two
        /// cases can be reported differently.
        /// </summary>
        public const int AREA_NAME_ALREADY_EXISTS = 205;/* 区域名已经存在 */
        #endregion

        /// <summary>
        /// DateTime(1970, 1, 1) is created with Kind Unspecified. Comparing it with a DateTime
        /// whose Kind is Utc or Local compares only the ticks, with no time zone conversion.
        /// </summary>
        public static readonly DateTime INVALID_GPS_TIME = new DateTime(1970, 1, 1);
        /// <summary>
        /// new DateTime() equals DateTime.MinValue. This is a second invalid marker, so a check for
        /// an invalid time has to test both this field and INVALID_GPS_TIME.
        /// </summary>
        public static readonly DateTime INVALID_GPS_TIME1 = new DateTime();
        /// <summary>
        /// This field is not readonly, unlike the two above, so any code can assign to it. A
        /// comparison uses whatever value the field holds at that moment.
        /// </summary>
        public static DateTime INVALID_TIME = new DateTime(1970, 1, 1);

    }
}
