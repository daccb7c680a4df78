namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// 日志来源
    /// </summary>
    public static class UserLogDef
    {
        /// <summary>
        /// 服务器
        /// </summary>
        public const int USRLOG_SOURCE_TYPE_SERVER = 0;

        /// <summary>
        /// 上位机
        /// </summary>
        public const int USRLOG_SOURCE_TYPE_CLIENT = 1;

        /// <summary>
        /// 网站
        /// </summary>
        public const int USRLOG_SOURCE_TYPE_WEB = 2;

        /// <summary>
        /// 手机
        /// </summary>
        public const int USRLOG_SOURCE_TYPE_APP = 3;
        
        /// <summary>
        /// 用户操作1登录
        /// </summary>
        public const int USRLOG_MAIN_TYPE_LOGIN = 1;

        /// <summary>
        /// 用户操作2设备控制
        /// </summary>
        public const int USRLOG_MAIN_TYPE_DEVICE_CTRL = 2;

        /// <summary>
        /// 用户操作3媒体
        /// </summary>
        public const int USRLOG_MAIN_TYPE_MEDIA = 3;
        #region 操作1子类型
        /// <summary>
        /// 登录
        /// </summary>
        public const int USRLOG_LOGIN_SUB_TYPE_LOGIN = 1;

        /// <summary>
        /// 登出
        /// </summary>
        public const int USRLOG_LOGIN_SUB_TYPE_LOGOUT = 2;

        /// <summary>
        /// 中断
        /// </summary>
        public const int USRLOG_LOGIN_SUB_TYPE_INTERUPT = 3;

        /// <summary>
        /// 转移
        /// </summary>
        public const int USRLOG_LOGIN_SUB_TYPE_TRANSFER = 4;

        /// <summary>
        /// 未知用户
        /// </summary>
        public const int USRLOG_LOGIN_SUB_TYPE_UNKOWN_USR = 5;

        /// <summary>
        /// 获取服务器失败
        /// </summary>
        public const int USRLOG_LOGIN_SUB_TYPE_GET_SVR_FAILED = 6;

        /// <summary>
        /// 客户端添加地图标记操作日志
        /// </summary>
        public const int USRLOG_LOGIN_SUB_TYPE_ADD_MAP_MARKER = 7;

        /// <summary>
        /// 客户端添加地图直线操作日志
        /// </summary>
        public const int USRLOG_LOGIN_SUB_TYPE_ADD_MAP_LINE = 8;

        /// <summary>
        /// 客户端删除地图标记操作日志
        /// </summary>
        public const int USRLOG_LOGIN_SUB_TYPE_DEL_MAP_MARKER = 9;

        /// <summary>
        /// 客户端查询设备轨迹操作日志
        /// </summary>
        public const int USRLOG_LOGIN_SUB_TYPE_DEV_TRACK_QUERY = 10;

        /// <summary>
        /// 配置下发任务
        /// </summary>
        public const int USRLOG_LOGIN_SUB_TYPE_CONFIG_DEV_TASK = 11;

        /// <summary>
        /// 修改用户密码
        /// </summary>
        public const int USRLOG_LOGIN_SUB_TYPE_MODIFY_PASSWORD = 12;

        /// <summary>
        /// 账户管理
        /// </summary>
        public const int USRLOG_LOGIN_SUB_TYPE_ACCOUNT = 13;//账号管理
        #endregion

        #region 操作2子类型
        /// <summary>
        /// 服务调度发送设备文本通知
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_SEND_TEXT = 1;

        /// <summary>
        /// 服务调度发送设备SMS消息
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_SEND_SMS = 2;

        /// <summary>
        /// 服务调度发送设备控制指令
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_SEND_CTRL = 3;

        /// <summary>
        /// 服务调度发送设备PTZ控制指令
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_SEND_PTZ = 4;

        /// <summary>
        /// 服务调度发送设备读取状态指令
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_READ_STATUS = 5;

        /// <summary>
        /// 服务调度发送设备设置GPS上传间隔指令
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYP_SET_GPSINTERVAL = 6;

        /// <summary>
        /// 服务调度发送设备读取G-SENSOR设置参数指令
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_READ_MOTION = 7;

        /// <summary>
        /// 服务调度发送设备写入G-SENSOR设置参数指令
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_SET_MOTION = 8;


        /// <summary>
        /// 服务调度发送设备读取流量统计指令
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_READ_NETFLOW_STATISTICS = 9;

        /// <summary>
        /// 上位机下发设备流量统计参数指令
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_SET_NETFLOW_PARAM = 10;

        /// <summary>
        /// 上位机下发设备流量统计清零指令
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_CLEAR_NETFLOW_STATISTICS = 11;

        /// <summary>
        /// 上位机下发设备流量统计数据校准指令
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_ADJUST_NETFLOW_STATISTICS = 12;
        
        /// <summary>
        /// 服务调度发送设备수배지령指令
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_SEND_DISPATCH_COMMAND = 13;
        
        /// <summary>
        /// 设置视屏参数
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_SEND_CFG_VIDEO_COMMAND = 14;
        
        /// <summary>
        /// 获取视屏参数
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_GET_CFG_VIDEO_COMMAND = 15;

        /// <summary>
        /// 设置音频参数
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_SEND_CFG_AUDIO_COMMAND = 16;

        /// <summary>
        /// 获取音频参数
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_GET_CFG_AUDIO_COMMAND = 17;

        /// <summary>
        /// 设置音视频输入
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_SEND_CFG_AUDIO_INPUT_COMMAND = 18;

        /// <summary>
        /// 获取音视频输入
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_GET_CFG_AUDIO_INPUT_COMMAND = 19;

        /// <summary>
        /// 设置PTZ参数
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_SEND_CFG_PTZ_COMMAND = 20;

        /// <summary>
        /// 获取PTZ参数
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_GET_CFG_PTZ_COMMAND = 21;

        /// <summary>
        /// 获取设备参数
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_GET_PARAM = 22;

        /// <summary>
        /// 设置设备参数
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_SET_PARAM = 23;

        /// <summary>
        /// 下发透明配置
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_TRANSPARENT_CONFIG = 24;

        /// <summary>
        /// 云台获取自由预置位
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_FREE_PRESET_GET = 25;

        /// <summary>
        /// 获取视频颜色参数
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_GET_VIDEO_COLOR = 26;

        /// <summary>
        /// 设置视频颜色参数
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_SET_VIDEO_COLOR = 27;

        /// <summary>
        /// 透明数据传输
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_TRANSPARENT_DATA = 28;

        /// <summary>
        /// JSON请求
        /// </summary>
        public const int USRLOG_DEV_CTRL_SUB_TYPE_JSON_REQ = 29;
        #endregion

        #region 操作3子类型
        /// <summary>
        /// 视频实时监控
        /// </summary>
        public const int USRLOG_MEDIA_SUB_TYPE_VIDEO = 1;

        /// <summary>
        /// 音频实时监控
        /// </summary>
        public const int USRLOG_MEDIA_SUB_TYPE_AUDIO = 2;

        /// <summary>
        /// 语音对讲
        /// </summary>
        public const int USRLOG_MEDIA_SUB_TYPE_TACKBACK = 3;

        /// <summary>
        /// 视频流抓拍
        /// </summary>
        public const int USRLOG_MEDIA_SUB_TYPE_SNAPSHOT = 4;

        /// <summary>
        /// 录像搜索
        /// </summary>
        public const int USRLOG_MEDIA_SUB_TYPE_REC_SEARCH = 5;

        /// <summary>
        /// 录像下载
        /// </summary>
        public const int USRLOG_MEDIA_SUB_TYPE_REC_DOWN = 6;

        /// <summary>
        /// 下载设备参数文件
        /// </summary>
        public const int USRLOG_MEDIA_SUB_TYPE_DLOWN_DEV_PARAM = 7;

        /// <summary>
        /// 上传设备参数文件
        /// </summary>
        public const int USRLOG_MEDIA_SUB_TYPE_UPLOAD_DEV_PARAM_FILE = 8;

        /// <summary>
        /// 上传设备参数文件
        /// </summary>
        public const int USRLOG_MEDIA_SUB_TYPE_UPLOAD_DEVICE_PARAM = 9;

        /// <summary>
        /// 子类型上传设备升级文件
        /// </summary>
        public const int USRLOG_MEDIA_SUB_TYPE_UPLOAD_DEV_UP_FILE = 10;

        /// <summary>
        /// 上传设备升级文件
        /// </summary>
        public const int USRLOG_MEDIA_SUB_TYPE_UPLOAD_UPGRADE_DEVICE = 11;

        /// <summary>
        /// 视频回放
        /// </summary>
        public const int USRLOG_MEDIA_SUB_TYPE_PLAYBACK = 12;

        /// <summary>
        /// 文件广播
        /// </summary>
        public const int USRLOG_MEDIA_SUB_TYPE_BROADCAST = 13;

        /// <summary>
        /// 下载上传文件到设备
        /// </summary>
        public const int USRLOG_MEDIA_SUB_TYPE_UPLOAD_FILE_UPLOAD = 14;

        /// <summary>
        /// 下载上传文件到服务器
        /// </summary>
        public const int USRLOG_MEDIA_SUB_TYPE_UPLOAD_FILE_2_SVR = 15;

        /// <summary>
        /// 下载上传文件到服务器扩展
        /// </summary>
        public const int USRLOG_MEDIA_SUB_TYPE_UPLOAD_FILE_2_SVR_EX = 16;

        /// <summary>
        /// 透明数据查询
        /// </summary>
        public const int USRLOG_MEDIA_SUB_TYPE_TRANSPRENT_QUERY = 17;

        /// <summary>
        /// 录像日期搜索
        /// </summary>
        public const int USRLOG_MEDIA_SUB_TYPE_REC_DATE_SEARCH = 18;
        #endregion
    }
}
