/*
 * Index numbers for JT808 alarm kinds, with each meaning given beside it. Standard alarms run 0
 * through 30, video-related ones 32 through 38, the muck-truck block 50 through 62, and the night
 * alarm sits at 65. The general driver-mismatch alarm is 0x123, which is 291. No two constants
 * share a value, so any of them can serve as a switch label or dictionary key without clashing.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class Jt808AlarmTypeIndex
    {
        public const int Jt808_URGENCY_BUTTON = 0; // 紧急报警
        public const int Jt808_OVER_SPEED = 1; // 超速预警
        public const int Jt808_FATIGUE = 2; // 疲劳驾驶预警
        public const int Jt808_WARNING = 3; // 危险预警
        public const int Jt808_GNSS_MOD_ERR = 4; // GNSS模块发生故障
        public const int Jt808_GNSS_WIRE_MISS = 5; // GNSS天线未接或被减断
        public const int Jt808_GNSS_WIRE_SHORTAGE = 6; // GNSS天线短路
        public const int Jt808_VOLTAGE_LOW = 7; // 终端主电源欠压
        public const int Jt808_POWER_OFF = 8; // 终端主电源掉电
        public const int Jt808_LCD_ERR = 9; // 终端LCD或旨示器故障
        public const int Jt808_TTS_MOD_ERR = 10; // TTS模块故障
        public const int Jt808_CAMERA_MOD_ERR = 11; // 摄像头故障
        public const int Jt808_TRANSPORT_IC_CARD_ERR = 12; // 道路运输证IC卡模块故障
        public const int Jt808_OVERSPEED_WARNING = 13; // 超速报警
        public const int Jt808_FATIGUE_WARNING = 14; // 疲劳驾驶报警
        public const int Jt808_ABNORMAL_DRIVING_TIME = 15; // 当天累计驾驶超时
        public const int Jt808_TIRE_PRESSURE_WARNING = 16; // 轮胎气压报警
        public const int Jt808_RIGHT_TURN_BLIND_AREA_ABNORMAL_WARNING = 17; // 右转盲区异常报警
        public const int Jt808_DIRVE_TIMEOUT = 18; // 驾驶行为超时报警
        public const int Jt808_PARK_TOO_LONG = 19; // 停车超时报警
        public const int Jt808_AREA_INOUT = 20; // 进出区域报警
        public const int Jt808_LINE_INOUT = 21; // 进出路线报警
        public const int Jt808_LINE_DRIVE_TIME = 22; // 路段行驶时间不足/过长报警
        public const int Jt808_LINE_DEVIATE = 23; // 路线偏离报警
        public const int Jt808_VSS_ERR = 24; // 车辆VSS故障
        public const int Jt808_OIL_ABNORMAL = 25; // 车辆油量异常
        public const int Jt808_STOLEN = 26; // 车辆被盗
        public const int Jt808_FIRE_LOWLESS = 27; // 车辆非法点火
        public const int Jt808_MOVE_LAWLESS = 28; // 车辆非法位移
        public const int Jt808_COLLISION = 29; // 碰撞侧翻报警
        public const int Jt808_ROLLOVER = 30; // 侧翻报警
        /// <summary>
        /// 31 has no constant, so the sequence jumps from Jt808_ROLLOVER (30) to 32 here.
        /// </summary>
        public const int Jt808_VIDEO_LOST = 32; // 视频丢失报警
        public const int Jt808_VIDEO_MASK = 33; // 视频遮挡报警
        public const int Jt808_STORAGE_ERR = 34; // 存储单元故障报警
        public const int Jt808_OTHER_VIDEO_DEVICE_FAULT = 35; // 其它视频设备故障报警
        public const int Jt808_OVERLOAD = 36; // 客车超载报警
        public const int Jt808_ABNORMAL_DRIVING = 37; // 异常驾驶行为报警
        public const int Jt808_SPECIAL_VIDEO_RECORD_STORAGE_LIMIT = 38; // 特殊报警录像达到存储阈值报警
        /// <summary>
        /// 65 lies above the muck-truck block, which ends at 62; 39 through 49 and 63 through 64
        /// are unassigned.
        /// </summary>
        public const int Jt808_NIGHT_ABNORMAL_MOVE = 65; // 夜间异动报警
        // 驾驶员身份不匹配报警
        public const int Jt808_DRIVERINFONOTMATCH = 0x123;

        // 渣土车报警
        public const int Jt808_MUCK_CARRIAGE_ABNORMAL_OPEN = 50; // 车厢异常打开报警
        /// <summary>
        /// Muck-truck alarms take 50 through 62 in one run. Jt808_MUCK_DRIVER_NOT_MATCH here is 56,
        /// a value separate from the general driver-mismatch index 291, even though both carry the
        /// same description.
        /// </summary>
        public const int Jt808_MUCK_ABNORMAL_LIFT = 51; // 异常后翻斗报警（陕西标准279）
        public const int Jt808_MUCK_OVERLOAD = 52; // 车辆超载报警
        public const int Jt808_MUCK_OVERSPEED = 53; // 车辆超速报警
        public const int Jt808_MUCK_LINE_VIOLATION = 54; // 车辆违规途经路线报警
        public const int Jt808_MUCK_ABNORMAL_LIFT_SHANXI = 55; // 异常后翻斗报警（陕西标准302）
        public const int Jt808_MUCK_DRIVER_NOT_MATCH = 56; // 驾驶员身份不匹配报警
        public const int Jt808_MUCK_CERTIFICATION_OUT_OF_DATE = 57; // 资格证书到期报警
        public const int Jt808_MUCK_AREA_FORBID = 58; // 进禁区报警
        public const int Jt808_MUCK_EMBARGO = 59; // 禁运报警
        public const int Jt808_MUCK_CARRIAGE_SENSOR_ABNORMAL = 60; // 车厢传感器异常报警
        public const int Jt808_MUCK_LIFT_SENSOR_ABNORMAL = 61; // 后翻斗传感器异常报警
        public const int Jt808_MUCK_LOAD_SENSOR_ABNORMAL = 62; // 载重传感器异常报警
    }
}
