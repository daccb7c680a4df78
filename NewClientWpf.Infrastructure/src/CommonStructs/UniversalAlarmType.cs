/*
 * Integer alarm and event type codes. Most alarms have a start code and an end code at a fixed
 * offset: plus 50 in the 1–49 and 200–239 blocks, plus 1 for the 151–173 pairs, and plus 0x32 for
 * the hex-valued 905 and OBU codes. Several codes have no end partner, and some pairs break the
 * offset, so find an end code by its named constant rather than by arithmetic. No two constants
 * share a value, so a value alone identifies one constant.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class UniversalAlarmType
    {
        /// <summary>
        /// Start codes 1 to 44 pair with end codes 50 higher further down, e.g. OVERSPEED 11 ends
        /// with END_OVERSPEED 61. The exceptions are the codes that have no end constant at all.
        /// </summary>
        public const int GPS_ALARM_TYPE_USEDEFINE = 1;
        public const int GPS_ALARM_TYPE_URGENCY_BUTTON = 2;
        public const int GPS_ALARM_TYPE_SHAKE = 3;
        public const int GPS_ALARM_TYPE_VIDEO_LOST = 4;
        public const int GPS_ALARM_TYPE_VIDEO_MASK = 5;
        public const int GPS_ALARM_TYPE_DOOR_OPEN_LAWLESS = 6;
        public const int GPS_ALARM_TYPE_WRONG_PWD = 7;
        public const int GPS_ALARM_TYPE_FIRE_LOWLESS = 8;
        public const int GPS_ALARM_TYPE_TEMPERATOR = 9;
        public const int GPS_ALARM_TYPE_DISK_ERROR = 10;
        public const int GPS_ALARM_TYPE_OVERSPEED = 11;
        public const int GPS_ALARM_TYPE_BEYOND_BOUNDS = 12;
        public const int GPS_ALARM_TYPE_DOOR_ABNORMAL = 13;
        public const int GPS_ALARM_TYPE_PARK_TOO_LONG = 14;
        public const int GPS_ALARM_TYPE_MOTION = 15;
        /// <summary>
        /// ACC_ON and DEV_ONLINE are closed by ACC_OFF 66 and DEV_DISONLINE 67, whose names lack
        /// END_. The plus-50 offset still holds.
        /// </summary>
        public const int GPS_ALARM_TYPE_ACC_ON = 16;
        public const int GPS_ALARM_TYPE_DEV_ONLINE = 17;
        public const int GPS_ALARM_TYPE_GPS_SIGNAL_LOSS = 18;
        public const int GPS_ALARM_TYPE_IO_1 = 19;
        public const int GPS_ALARM_TYPE_IO_2 = 20;
        public const int GPS_ALARM_TYPE_IO_3 = 21;
        public const int GPS_ALARM_TYPE_IO_4 = 22;
        public const int GPS_ALARM_TYPE_IO_5 = 23;
        public const int GPS_ALARM_TYPE_IO_6 = 24;
        public const int GPS_ALARM_TYPE_IO_7 = 25;
        public const int GPS_ALARM_TYPE_IO_8 = 26;
        public const int GPS_ALARM_TYPE_IN_FENCE = 27;
        public const int GPS_ALARM_TYPE_OUT_FENCE = 28;
        public const int GPS_ALARM_TYPE_IN_FENCE_OVER_SPEED = 29;
        public const int GPS_ALARM_TYPE_OUT_FENCE_OVER_SPEED = 30;
        public const int GPS_ALARM_TYPE_IN_FENCE_LOW_SPEED = 31;
        public const int GPS_ALARM_TYPE_OUT_FENCE_LOW_SPEED = 32;
        public const int GPS_ALARM_TYPE_IN_FENCE_STOP = 33;
        public const int GPS_ALARM_TYPE_OUT_FENCE_STOP = 34;
        /// <summary>
        /// Codes 35 to 40 have no end constant. Of 85 to 90, only 86 and 87 are defined, and those
        /// belong to the fuel pair.
        /// </summary>
        public const int GPS_ALARM_TYPE_FIRE = 35;
        public const int GPS_ALARM_TYPE_PANIC = 36;
        public const int GPS_ALARM_TYPE_TASK_FINISHED = 37;
        public const int GPS_ALARM_TYPE_IMAGE_UPLOAD = 38;
        public const int GPS_ALARM_TYPE_DISK1_NO_EXIST = 39;
        public const int GPS_ALARM_TYPE_DISK2_NO_EXIST = 40;
        /// <summary>
        /// IO numbering resumes at 41 after IO_8 at 26. So IO_n equals 18 + n only for n up to 8;
        /// IO_9 is 41, not 27.
        /// </summary>
        public const int GPS_ALARM_TYPE_IO_9 = 41;
        public const int GPS_ALARM_TYPE_IO_10 = 42;
        public const int GPS_ALARM_TYPE_IO_11 = 43;
        public const int GPS_ALARM_TYPE_IO_12 = 44;
        /// <summary>
        /// The fuel pair breaks the plus-50 rule: REFUEL 46 ends at 86 and STILL_FUEL 47 ends at
        /// 87, a gap of 40.
        /// </summary>
        public const int GPS_ALARM_TYPE_REFUEL = 46; //加油
        public const int GPS_ALARM_TYPE_STILL_FUEL = 47; //漏油

        /// <summary>
        /// 48 has no end constant, and 45 and 50 are unused in this block.
        /// </summary>
        public const int GPS_ALARM_TYPE_URGENCY_BUTTON_5 = 48;

        /// <summary>
        /// FATIGUE 49 ends at 99, back on the plus-50 offset.
        /// </summary>
        public const int GPS_ALARM_TYPE_FATIGUE = 49;
        /// <summary>
        /// End codes 51 to 99 mirror the start block, so subtracting 50 gives the start code. The
        /// exceptions are 86 and 87, which sit 40 above their starts.
        /// </summary>
        public const int GPS_ALARM_TYPE_END_USEDEFINE = 51;
        public const int GPS_ALARM_TYPE_END_URGENCY_BUTTON = 52;
        public const int GPS_ALARM_TYPE_END_SHAKE = 53;
        public const int GPS_ALARM_TYPE_END_VIDEO_LOST = 54;
        public const int GPS_ALARM_TYPE_END_VIDEO_MASK = 55;
        public const int GPS_ALARM_TYPE_END_DOOR_OPEN_LAWLESS = 56;
        public const int GPS_ALARM_TYPE_END_WRONG_PWD = 57;
        public const int GPS_ALARM_TYPE_END_FIRE_LOWLESS = 58;
        public const int GPS_ALARM_TYPE_END_TEMPERATOR = 59;
        public const int GPS_ALARM_TYPE_END_DISK_ERROR = 60;
        public const int GPS_ALARM_TYPE_END_OVERSPEED = 61;
        public const int GPS_ALARM_TYPE_END_BEYOND_BOUNDS = 62;
        public const int GPS_ALARM_TYPE_END_DOOR_ABNORMAL = 63;
        public const int GPS_ALARM_TYPE_END_PARK_TOO_LONG = 64;
        public const int GPS_ALARM_TYPE_END_MOTION = 65;
        public const int GPS_ALARM_TYPE_ACC_OFF = 66;
        public const int GPS_ALARM_TYPE_DEV_DISONLINE = 67;
        public const int GPS_ALARM_TYPE_END_GPS_SIGNAL_LOSS = 68;
        public const int GPS_ALARM_TYPE_END_IO_1 = 69;
        public const int GPS_ALARM_TYPE_END_IO_2 = 70;
        public const int GPS_ALARM_TYPE_END_IO_3 = 71;
        public const int GPS_ALARM_TYPE_END_IO_4 = 72;
        public const int GPS_ALARM_TYPE_END_IO_5 = 73;
        public const int GPS_ALARM_TYPE_END_IO_6 = 74;
        public const int GPS_ALARM_TYPE_END_IO_7 = 75;
        public const int GPS_ALARM_TYPE_END_IO_8 = 76;
        public const int GPS_ALARM_TYPE_END_IN_FENCE = 77;
        public const int GPS_ALARM_TYPE_END_OUT_FENCE = 78;
        public const int GPS_ALARM_TYPE_END_IN_FENCE_OVER_SPEED = 79;
        public const int GPS_ALARM_TYPE_END_OUT_FENCE_OVER_SPEED = 80;
        public const int GPS_ALARM_TYPE_END_IN_FENCE_LOW_SPEED = 81;
        public const int GPS_ALARM_TYPE_END_OUT_FENCE_LOW_SPEED = 82;
        public const int GPS_ALARM_TYPE_END_IN_FENCE_STOP = 83;
        public const int GPS_ALARM_TYPE_END_OUT_FENCE_STOP = 84;
        public const int GPS_ALARM_TYPE_END_REFUEL = 86; //加油
        public const int GPS_ALARM_TYPE_END_STILL_FUEL = 87; //偷油

        /// <summary>
        /// END_IO_9 to END_IO_12 (91–94) are 50 above IO_9 to IO_12 (41–44).
        /// </summary>
        public const int GPS_ALARM_TYPE_END_IO_9 = 91;
        public const int GPS_ALARM_TYPE_END_IO_10 = 92;
        public const int GPS_ALARM_TYPE_END_IO_11 = 93;
        public const int GPS_ALARM_TYPE_END_IO_12 = 94;
        /// <summary>
        /// 99 is the highest end code in the 1–99 range, and 95 to 98 are not defined.
        /// </summary>
        public const int GPS_ALARM_TYPE_END_FATIGUE = 99;

        /// <summary>
        /// 超速预警
        /// </summary>
        public const int GPS_EVENT_TYPE_OVERSPEED_WARNING = 114;

        /// <summary>
        /// 不到最低运营速度报警
        /// </summary>
        public const int GPS_EVENT_TYPE_LOWSPEED_WARNING = 115;

        /// <summary>
        /// From here to 173, each pair is a start code followed by an end code one higher, e.g.
        /// NIGHT_DRIVING 151 and END_NIGHT_DRIVING 152.
        /// </summary>
        public const int GPS_ALARM_TYPE_NIGHT_DRIVING = 151; //夜间行驶
        public const int GPS_ALARM_TYPE_END_NIGHT_DRIVING = 152; //夜间行驶

        public const int GPS_ALARM_TYPE_GATHERING = 153; //聚集
        public const int GPS_ALARM_TYPE_END_GATHERING = 154; //聚集
        public const int GPS_ALARM_TYPE_USP_CUT = 155; //UPS断电
        public const int GPS_ALARM_TYPE_END_USP_CUT = 156; //UPS断电

        public const int GPS_ALARM_TYPE_HDD_HIGH_TEMPERATURE = 157; //硬盘高温
        public const int GPS_ALARM_TYPE_END_HDD_HIGH_TEMPERATURE = 158; //硬盘高温

        public const int GPS_ALARM_TYPE_BEFORE_BOARD_OPENED = 159; // 前车门开门 （预）

        public const int GPS_ALARM_TYPE_END_BEFORE_BOARD_OPENED = 160; // 前车门开门 （预）

        /// <summary>
        /// TURN_OFF 161 has no end constant, and 162 to 165 are not defined, so the next pair
        /// starts at 166.
        /// </summary>
        public const int GPS_ALARM_TYPE_TURN_OFF = 161; // 伪装 （预）
        public const int GPS_ALARM_TYPE_SIM_LOST = 166; // 未插SIM报警（预）
        public const int GPS_ALARM_TYPE_END_SIM_LOST = 167; // 未插SIM报警（预）

        public const int GPS_ALARM_TYPE_UPS_LOST = 168; // UPS掉线报警（预）
        public const int GPS_ALARM_TYPE_END_UPS_LOST = 169; // UPS掉线报警（预）

        /// <summary>
        /// NOT_RECORDING and HUMIDITY keep the plus-one pairing up to 173. Codes 174 to 199 are not
        /// defined.
        /// </summary>
        public const int GPS_ALARM_TYPE_NOT_RECORDING = 170; // 不录像（预）
        public const int GPS_ALARM_TYPE_END_NOT_RECORDING = 171; // 不录像（预）

        public const int GPS_ALARM_TYPE_HUMIDITY = 172; // 湿度报警（预）
        public const int GPS_ALARM_TYPE_END_HUMIDITY = 173; // 湿度报警（预）

        /// <summary>
        /// 区域（路段）限速报警
        /// </summary>
        public const int GPS_ALARM_TYPE_AREA_OVERSPEED = 200;

        /// <summary>
        /// 预警开始
        /// </summary>
        public const int GPS_ALARM_TYPE_WARNING = 201;

        /// <summary>
        /// GNSS模块发生故障
        /// </summary>
        public const int GPS_ALARM_TYPE_GNSS_MOD_ERR = 202;

        /// <summary>
        /// GNSS天线未接或被剪断
        /// </summary>
        public const int GPS_ALARM_TYPE_GNSS_WIRE_MISS = 203;

        /// <summary>
        /// GNSS天线短路
        /// </summary>
        public const int GPS_ALARM_TYPE_GNSS_WIRE_SHORTAGE = 204;

        /// <summary>
        /// 终端主电源欠压 
        /// </summary>
        public const int GPS_ALARM_TYPE_VOLTAGE_LOW = 205;

        /// <summary>
        /// 终端主电源掉电 
        /// </summary>
        public const int GPS_ALARM_TYPE_POWER_OFF = 206;

        /// <summary>
        /// 终端显示器故障
        /// </summary>
        public const int GPS_ALARM_TYPE_LCD_ERR = 207;

        /// <summary>
        /// TTS模块故障
        /// </summary>
        public const int GPS_ALARM_TYPE_TTS_MOD_ERR = 208;

        /// <summary>
        /// 摄像头故障
        /// </summary>
        public const int GPS_ALARM_TYPE_CAMERA_MOD_ERR = 209;

        /// <summary>
        /// 当天累计驾驶超时
        /// </summary>
        public const int GPS_ALARM_TYPE_DRIVE_TIMEOUT = 210;

        /// <summary>
        /// 进出区域
        /// </summary>
        public const int GPS_ALARM_TYPE_AREA_INOUT = 211;

        /// <summary>
        /// 进出路段
        /// </summary>
        public const int GPS_ALARM_TYPE_LINE_INOUT = 212;

        /// <summary>
        /// 路段行驶时间不足/过长
        /// </summary>
        public const int GPS_ALARM_TYPE_LINE_DRIVE_TIME = 213;

        /// <summary>
        /// 路线偏离报警
        /// </summary>
        public const int GPS_ALARM_TYPE_LINE_DEVIATE = 214;

        /// <summary>
        /// 车辆VSS故障
        /// </summary>
        public const int GPS_ALARM_TYPE_VSS_ERR = 215;

        /// <summary>
        /// 车辆油量异常
        /// </summary>
        public const int GPS_ALARM_TYPE_OIL_ABNORMAL = 216;

        /// <summary>
        /// 车辆被盗(通过车辆防盗器)
        /// </summary>
        public const int GPS_ALARM_TYPE_STOLEN = 217;

        /// <summary>
        /// 车辆非法移位
        /// </summary>
        public const int GPS_ALARM_TYPE_MOVE_LAWLESS = 218;

        /// <summary>
        /// 碰撞侧翻报警
        /// </summary>
        public const int GPS_ALARM_TYPE_COLLISION = 219;

        /// <summary>
        /// ABNORMAL_DRIVING_TIME 220, TIRE_PRESSURE_WARNING 221 and
        /// RIGHT_TURN_BLIND_AREA_ABNORMAL_WARNING 222 have no end constants; 270 to 272 are not
        /// defined.
        /// </summary>
        public const int GPS_ALARM_TYPE_ABNORMAL_DRIVING_TIME = 220;

        /// <summary>
        /// 胎压预警[轮胎气压或温度或电池电压报警]
        /// </summary>
        public const int GPS_ALARM_TYPE_TIRE_PRESSURE_WARNING = 221;

        /// <summary>
        /// 右转盲区异常报警
        /// </summary>
        public const int GPS_ALARM_TYPE_RIGHT_TURN_BLIND_AREA_ABNORMAL_WARNING = 222;

        /// <summary>
        /// OVERLOAD 228 ends at 278, on the same plus-50 offset as 200–219. Codes 223 to 227 are
        /// not defined.
        /// </summary>
        public const int GPS_ALARM_TYPE_OVERLOAD = 228;

        /// <summary>
        /// JT_SPECIAL_VIDEO_RECORD_STORAGE_LIMIT
        /// </summary>
        public const int GPS_ALARM_TYPE_JT_SPECIAL_VIDEO_RECORD_STORAGE_LIMIT = 229;

        /// <summary>
        /// JT_OTHER_VIDEO_DEVICE_FAULT
        /// </summary>
        public const int GPS_ALARM_TYPE_JT_OTHER_VIDEO_DEVICE_FAULT = 230;

        /// <summary>
        /// Like 229, codes 231 and 232 have no end constant. 232 uses the GPS_EVENT_ prefix, as 114
        /// and 115 do, instead of GPS_ALARM_.
        /// </summary>
        public const int GPS_ALARM_TYPE_STORAGE_SERVER_SPACE_WARNING = 231; //MtpStorageServerSpaceWarning
        public const int GPS_EVENT_TYPE_JT_PASSENGER_FLOW_UPLOAD = 232; //MtpPassengerFlowUpload

        /// <summary>
        /// TIRE_ESCAPES_START = 233
        /// </summary>
        public const int GPS_ALARM_TYPE_TIRE_ESCAPES_START = 233;

        /// <summary>
        /// TIRE_LOWPOWER_START = 234
        /// </summary>
        public const int GPS_ALARM_TYPE_TIRE_LOWPOWER_START = 234;

        /// <summary>
        /// TIRE_LOWPRESSURE_START = 235
        /// </summary>
        public const int GPS_ALARM_TYPE_TIRE_LOWPRESSURE_START = 235;

        /// <summary>
        /// TIRE_HIGHPRESSURE_START = 236
        /// </summary>
        public const int GPS_ALARM_TYPE_TIRE_HIGHPRESSURE_START = 236;

        /// <summary>
        /// TIRE_HIGHTEMPERATURE_START = 237
        /// </summary>
        public const int GPS_ALARM_TYPE_TIRE_HIGHTEMPERATURE_START = 237;

        /// <summary>
        /// ACC_SIGNALEXCEPTION_START = 238
        /// </summary>
        public const int GPS_ALARM_TYPE_ACC_SIGNALEXCEPTION_START = 238;

        /// <summary>
        /// ACC_POSITIONEXCEPTION_START = 239
        /// </summary>
        public const int GPS_ALARM_TYPE_ACC_POSITIONEXCEPTION_START = 239;

        /// <summary>
        /// 291 is 50 above DRIVERMATCH 241, but its constant is named DRIVERINFONOTMATCH_START. The
        /// offset alone does not make 291 the end of 241.
        /// </summary>
        public const int GPS_ALARM_TYPE_DRIVERMATCH = 241; //MtpDriverMatch

        /// <summary>
        /// SIGNAL_INTERFERENCE 246, WRECK 247 and PREVENTING_DISASSEMBLY 248 have no end constants;
        /// 296 to 298 are not defined.
        /// </summary>
        public const int GPS_ALARM_TYPE_SIGNAL_INTERFERENCE = 246;

        #region oper 不规范用语

        public const int GPS_ALARM_TYPE_WRECK = 247;
        public const int GPS_ALARM_TYPE_PREVENTING_DISASSEMBLY = 248;

        #endregion

        /// <summary>
        /// 预警结束
        /// </summary>
        public const int GPS_ALARM_TYPE_END_AREA_OVERSPEED = 250;

        /// <summary>
        /// End codes 250 to 269 are each 50 above start codes 200 to 219, e.g. GNSS_MOD_ERR 202
        /// ends at 252.
        /// </summary>
        public const int GPS_ALARM_TYPE_END_WARNING = 251;

        public const int GPS_ALARM_TYPE_END_GNSS_MOD_ERR = 252;

        public const int GPS_ALARM_TYPE_END_GNSS_WIRE_MISS = 253;

        public const int GPS_ALARM_TYPE_END_GNSS_WIRE_SHORTAGE = 254;

        public const int GPS_ALARM_TYPE_END_VOLTAGE_LOW = 255;

        public const int GPS_ALARM_TYPE_END_POWER_OFF = 256;

        public const int GPS_ALARM_TYPE_END_LCD_ERR = 257;

        public const int GPS_ALARM_TYPE_END_TTS_MOD_ERR = 258;

        public const int GPS_ALARM_TYPE_END_CAMERA_MOD_ERR = 259;

        public const int GPS_ALARM_TYPE_END_DIRVE_TIMEOUT = 260;

        public const int GPS_ALARM_TYPE_END_AREA_INOUT = 261;

        public const int GPS_ALARM_TYPE_END_LINE_INOUT = 262;

        public const int GPS_ALARM_TYPE_END_LINE_DRIVE_TIME = 263;

        public const int GPS_ALARM_TYPE_END_LINE_DEVIATE = 264;

        public const int GPS_ALARM_TYPE_END_VSS_ERR = 265;

        public const int GPS_ALARM_TYPE_END_OIL_ABNORMAL = 266;

        public const int GPS_ALARM_TYPE_END_STOLEN = 267;

        public const int GPS_ALARM_TYPE_END_MOVE_LAWLESS = 268;

        /// <summary>
        /// COLLISION 219 ends here at 269. Codes 270 to 277 are not defined, so the next end code
        /// is END_OVERLOAD at 278.
        /// </summary>
        public const int GPS_ALARM_TYPE_END_COLLISION = 269;
        /// <summary>
        /// OVERLOAD_END
        /// </summary>
        public const int GPS_ALARM_TYPE_END_OVERLOAD = 278;

        /// <summary>
        /// JT_OTHER_VIDEO_DEVICE_DAULT_END
        /// </summary>
        public const int GPS_ALARM_TYPE_END_JT_OTHER_VIDEO_DEVICE_FAULT = 280;

        /// <summary>
        /// TIRE_ESCAPES_END
        /// </summary>
        public const int GPS_ALARM_TYPE_TIRE_ESCAPES_END = 283;

        /// <summary>
        /// TIRE_LOWPOWER_END
        /// </summary>
        public const int GPS_ALARM_TYPE_TIRE_LOWPOWER_END = 284;

        /// <summary>
        /// TIRE_LOWPRESSURE_END
        /// </summary>
        public const int GPS_ALARM_TYPE_TIRE_LOWPRESSURE_END = 285;

        /// <summary>
        /// TIRE_HIGHPRESSURE_END
        /// </summary>
        public const int GPS_ALARM_TYPE_TIRE_HIGHPRESSURE_END = 286;

        /// <summary>
        /// TIRE_HIGHTEMPERATURE_END
        /// </summary>
        public const int GPS_ALARM_TYPE_TIRE_HIGHTEMPERATURE_END = 287;

        /// <summary>
        /// ACC_SIGNALEXCEPTION_END
        /// </summary>
        public const int GPS_ALARM_TYPE_ACC_SIGNALEXCEPTION_END = 288;

        /// <summary>
        /// ACC_POSITIONEXCEPTION_END
        /// </summary>
        public const int GPS_ALARM_TYPE_ACC_POSITIONEXCEPTION_END = 289;

        /// <summary>
        /// DRIVERINFONOTMATCH_START = 291
        /// </summary>
        public const int GPS_ALARM_TYPE_DRIVERINFONOTMATCH_START = 291;

        /// <summary>
        /// In the hex-valued 905 set, each END_ is 0x32 (50) above its START_. For example,
        /// START_TAXI_METER_ERR_905 0x385 (901) ends at 0x3B7 (951).
        /// </summary>
        public const int START_TAXI_METER_ERR_905 = 0x385;

        public const int END_TAXI_METER_ERR_905 = 0x3B7;

        public const int START_SERVICE_EVALUATOR_ERR_905 = 0x386;

        public const int END_SERVICE_EVALUATOR_ERR_905 = 0x3B8;

        public const int START_LED_ADVERTISING_SCREEN_ERR_905 = 0x387;

        public const int END_LED_ADVERTISING_SCREEN_ERR_905 = 0x3B9;

        public const int START_SECURITY_ACCESS_MODULE_ERR_905 = 0x388;

        public const int END_SECURITY_ACCESS_MODULE_ERR_905 = 0x3BA;

        public const int START_LED_DOME_LIGHT_ERR_905 = 0x389;

        public const int END_LED_DOME_LIGHT_ERR_905 = 0x3BB;

        /// <summary>
        /// The 905 start codes skip 0x38A to 0x38C and 0x38F. So START_SPEED_SENSOR_FALT_905 is
        /// 0x38D (909), and its end is 0x3BF (959).
        /// </summary>
        public const int START_SPEED_SENSOR_FALT_905 = 0x38D;

        public const int END_SPEED_SENSOR_FALT_905 = 0x3BF;

        public const int START_ISU_STORAGE_ABNORMAL_905 = 0x38E;

        public const int END_ISU_STORAGE_ABNORMAL_905 = 0x3C0;

        public const int START_RECORDING_DEVICE_FAILURE_905 = 0x390;

        public const int END_RECORDING_DEVICE_FAILURE_905 = 0x3C2;

        /// <summary>
        /// 0x391 (913) is the highest 905 start code, and its end 0x3C3 (963) keeps the 0x32
        /// offset.
        /// </summary>
        public const int START_METER_CLOCK_EXCEEDS_SPECIFIED_ERROR_RANGE_905 = 0x391;

        public const int END_METER_CLOCK_EXCEEDS_SPECIFIED_ERROR_RANGE_905 = 0x3C3;
        /// <summary>
        /// The OBU pair also keeps the 0x32 offset, 0x709 (1801) to 0x73B (1851). Its end constant
        /// is spelled END_OBJ_LINK_ABNORMAL, so search by that name.
        /// </summary>
        public const int START_OBU_LINK_ABNORMAL = 0x709;

        public const int END_OBJ_LINK_ABNORMAL = 0x73B;
        /// <summary>
        /// The muck start codes run consecutively from 0x5DD (1501) to 0x5E3 (1507).
        /// </summary>
        public const int START_MUCK_CARRIAGE_ABNORMAL_OPEN = 0x5DD;
        public const int START_MUCK_ABNORMAL_LIFT = 0x5DE;
        public const int START_MUCK_OVERLOAD = 0x5DF;
        public const int START_MUCK_LINE_VIOLATION = 0x5E0;
        public const int START_MUCK_CERTIFICATION_OUT_OF_DATE = 0x5E1;
        public const int START_MUCK_AREA_FORBID = 0x5E2;
        public const int START_MUCK_EMBARGO = 0x5E3;
        /// <summary>
        /// Only the carriage-open pair keeps the 0x32 offset, 0x5DD to 0x60F (1501 to 1551).
        /// </summary>
        public const int END_MUCK_CARRIAGE_ABNORMAL_OPEN = 0x60F;
        /// <summary>
        /// The other muck end codes run from 0x47F to 0x487 (1151 to 1159), below their start
        /// codes, so they pair with their starts by name only. For example, END_MUCK_ABNORMAL_LIFT
        /// is 0x47F, while START_MUCK_ABNORMAL_LIFT is 0x5DE. END_MUCK_OVERSPEED,
        /// END_MUCK_ABNORMAL_LIFT_SHANXI and END_MUCK_DRIVER_NOT_MATCH have no START_ counterpart
        /// among these constants.
        /// </summary>
        public const int END_MUCK_ABNORMAL_LIFT = 0x47F;
        public const int END_MUCK_OVERLOAD = 0x480;
        public const int END_MUCK_OVERSPEED = 0x481;
        public const int END_MUCK_LINE_VIOLATION = 0x482;
        public const int END_MUCK_ABNORMAL_LIFT_SHANXI = 0x483;
        public const int END_MUCK_DRIVER_NOT_MATCH = 0x484;
        public const int END_MUCK_CERTIFICATION_OUT_OF_DATE = 0x485;
        public const int END_MUCK_AREA_FORBID = 0x486;
        /// <summary>
        /// 0x487 (1159) is the highest muck end code and still lies below every muck start code.
        /// </summary>
        public const int END_MUCK_EMBARGO = 0x487;
    }
}
