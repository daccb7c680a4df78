/*
 * Management command codes, each described in the comment beside it. The values run 1 through 20
 * and then 24 through 33.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class GpsMNGCmdType
    {
        public const int GPS_MNGCMD_SEND_SMS = 1;/* 发送短信 */
        public const int GPS_MNGCMD_SEND_TEXT = 2;/*发送调度*/
        public const int GPS_MNGCMD_SEND_PTZ = 3;/* 云台控制 */
        public const int GPS_MNGCMD_SEND_CTRL = 4;/*向GPS发送控制指令*/
        public const int GPS_MNGCMD_READ_STATUS = 5;/*读取GPS状态*/
        public const int GPS_MNGCMD_CHANGE_USR_PWD = 6;/* 修改用户口令 */
        public const int GPS_MNGCMD_SET_GPS_INTERVAL = 7;/*设置GPS间隔采集参数*/
        public const int GPS_MNGCMD_CHECK_CTRL_USR = 8;/*车机向服务器请求验证控制用户*/
        public const int GPS_MNGCMD_READ_MOTION_PARAM = 9;/*读取汽车运动相关的参数（加速度、拐弯速度限制）*/
        /// <summary>
        /// SET_MOTION_PARAM pairs with READ_MOTION_PARAM at 9, in the same way that
        /// SET_NETFLOW_PARAM at 12 follows READ_NETFLOW_STATISTICS at 11.
        /// </summary>
        public const int GPS_MNGCMD_SET_MOTION_PARAM = 10;
        public const int GPS_MNGCMD_READ_NETFLOW_STATISTICS = 11; /*读取流量统计信息*/
        public const int GPS_MNGCMD_SET_NETFLOW_PARAM = 12; /*设置流量统计参数*/
        public const int GPS_MNGCMD_CLEAR_NETFLOW_STATISTICS = 13; /*清除流量统计数据*/
        public const int GPS_MNGCMD_ADJUST_NETFLOW_STATISTICS = 14; /*调校流量统计数据*/
        public const int GPS_MNGCMD_SET_USR_ALARMSHIELD = 15; /*设置车辆用户报警屏蔽*/
        public const int GPS_MNGCMD_ADD_MAP_MARKER = 16; /*添加地图Marker*/
        public const int GPS_MNGCMD_DEL_MAP_MARKER = 17; /*删除地图Marker*/
        public const int GPS_MNGCMD_SEND_DISPATCH_COMMAND = 18; /*发送调度命令*/
        public const int GPS_MNGCMD_ADD_MAP_MARKERINFO = 19; /*添加地图Marker信息*/
        public const int GPS_MNGCMD_SET_USER_MAP_CONFIG = 20; /*设置用户地图配置*/
        /// <summary>
        /// The numbering jumps from 20 to 24 here, and 21 to 23 have no constant.
        /// </summary>
        public const int GPS_MNGCMD_TRANSPARENT_DATA = 24; /*透明数据*/
        public const int GPS_MNGCMD_TRANSPARENT_CONFIG = 25; /*透明参数*/
        public const int GPS_MNGCMD_FREE_PRESET_GET = 26;  /*获取自定义预置位信息*/
        /// <summary>
        /// The set and get video colour commands take 27 and 28 and have no description beside
        /// them.
        /// </summary>
        public const int GPS_MNGCMD_SET_VIDEO_COLOR = 27;
        public const int GPS_MNGCMD_GET_VIDEO_COLOR = 28;
        public const int GPS_MNGCMD_SET_DEV_FIX_GPS = 29; /*设置北斗GPS设备的当前位置移动速度高度等GPS信息(808独有的，数据管理平台命令)*/
        public const int GPS_MNGCMD_SET_DEV_OIL_RESISTANCE = 30; /*设置终端当前的油量值*/
        public const int GPS_MNGCMD_SET_DEV_HANDLE_ALARM = 31; /*设置终端通用报警处理*/
        public const int GPS_MNGCMD_ACK_809_PLATFORM = 32; /*809上级平台对实时报警的确认应答*/
        public const int GPS_MNGCMD_JT809_BUSINESS_PLATFORM = 33; /*809业务平台命令*/
    }
}
