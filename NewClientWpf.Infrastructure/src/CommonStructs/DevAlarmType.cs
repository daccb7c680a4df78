/*
 * Defines the integer codes that identify alarm and event types, as one flat set of compile-time
 * constants grouped into numeric ranges. Most alarms come as a start code and a matching end code
 * declared in a later block, usually at a fixed offset from the start, such as +50 in the low
 * ranges, +1 around 151 to 182, and +100 in the 1000 series. The client groups near the end of the
 * class are built as a group base plus a subtype, so each group sits in its own block far above
 * the plain numbered codes. Every value is a literal or a constant expression resolved at compile
 * time, and there is no logic.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// The class holds only const fields and no instance state, so members are read as
    /// DevAlarmType.NAME and an instance adds nothing. Because they are const, each value is copied
    /// into every assembly that uses it when that assembly is compiled. A number changed here does
    /// not reach other assemblies until they are rebuilt. Two constants given the same value would
    /// also make a switch that lists both fail to compile with a duplicate case label.
    /// </summary>
    public class DevAlarmType
    {
        /// <summary>
        /// ALL takes 0, below every alarm code. The start alarms of this first group run from 1 to
        /// 49, 50 is left unassigned, and their end codes begin at 51.
        /// </summary>
        public const int GPS_ALARM_TYPE_ALL = 0;
        /// <summary>
        /// USEDEFINE is 1 and GPS_ALARM_TYPE_END_USEDEFINE is 51. In this first block the end code
        /// of a start code n from 1 to 15 is n + 50, so shake 3 ends at 53 and motion 15 ends at
        /// 65.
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
        /// <summary>
        /// The same +50 step pairs two states that are not named with END_: ACC_ON 16 goes with
        /// ACC_OFF 66, and DEV_ONLINE 17 goes with DEV_DISONLINE 67. A search for the END_ prefix
        /// alone misses these two pairs.
        /// </summary>
        public const int GPS_ALARM_TYPE_DISK_ERROR = 10;
        public const int GPS_ALARM_TYPE_OVERSPEED = 11;
        public const int GPS_ALARM_TYPE_BEYOND_BOUNDS = 12;
        /// <summary>
        /// Inputs 1 to 8 take 19 to 26 and end at 69 to 76. Inputs 9 to 12 are declared further on
        /// at 41 to 44, so the IO codes are not one contiguous run.
        /// </summary>
        public const int GPS_ALARM_TYPE_DOOR_ABNORMAL = 13;
        public const int GPS_ALARM_TYPE_PARK_TOO_LONG = 14;
        public const int GPS_ALARM_TYPE_MOTION = 15;
        public const int GPS_ALARM_TYPE_ACC_ON = 16;
        public const int GPS_ALARM_TYPE_DEV_ONLINE = 17;
        public const int GPS_ALARM_TYPE_GPS_SIGNAL_LOSS = 18;
        public const int GPS_ALARM_TYPE_IO_1 = 19;
        public const int GPS_ALARM_TYPE_IO_2 = 20;
        /// <summary>
        /// Fence codes come in in/out pairs for each condition: 27/28 crossing, 29/30 over speed,
        /// 31/32 low speed and 33/34 stop. Their ends are 77 to 84, again 50 higher, so the in/out
        /// order is kept in the end block.
        /// </summary>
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
        /// IO_9 to IO_12 (41 to 44) end at 91 to 94, still +50. Any test that treats inputs as a
        /// range has to cover both 19 to 26 and 41 to 44, and both 69 to 76 and 91 to 94 for their
        /// ends.
        /// </summary>
        public const int GPS_ALARM_TYPE_FIRE = 35;
        public const int GPS_ALARM_TYPE_PANIC = 36;
        public const int GPS_ALARM_TYPE_TASK_FINISHED = 37;
        public const int GPS_ALARM_TYPE_IMAGE_UPLOAD = 38;
        /// <summary>
        /// The step changes here. GPS_UNENABLE 45, REFUEL 46 and STILL_FUEL 47 end at 85, 86 and
        /// 87, which is +40 and not +50. Adding 50 to these would give 95, 96 and 97, and none of
        /// those is declared in this class.
        /// </summary>
        public const int GPS_ALARM_TYPE_DISK1_NO_EXIST = 39;
        public const int GPS_ALARM_TYPE_DISK2_NO_EXIST = 40;
        public const int GPS_ALARM_TYPE_IO_9 = 41;
        public const int GPS_ALARM_TYPE_IO_10 = 42;
        /// <summary>
        /// Fatigue 49 ends at 99, the +50 step again. 99 is the highest value below the event block
        /// that starts at 101, and 88 to 90 and 95 to 98 are left unassigned.
        /// </summary>
        public const int GPS_ALARM_TYPE_IO_11 = 43;
        public const int GPS_ALARM_TYPE_IO_12 = 44;
        public const int GPS_ALARM_TYPE_GPS_UNENABLE = 45;
        public const int GPS_ALARM_TYPE_REFUEL = 46;
        public const int GPS_ALARM_TYPE_STILL_FUEL = 47;
        public const int GPS_ALARM_TYPE_URGENCY_BUTTON_5 = 48;
        public const int GPS_ALARM_TYPE_FATIGUE = 49;
        /// <summary>
        /// End codes are declared in the same order as their start codes above. When a pair is
        /// added, both halves need a value, and the matching offset has to be checked by hand,
        /// since nothing in the class enforces it.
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
        public const int GPS_ALARM_TYPE_END_GPS_UNENABLE = 85;
        public const int GPS_ALARM_TYPE_END_REFUEL = 86;
        public const int GPS_ALARM_TYPE_END_STILL_FUEL = 87;
        public const int GPS_ALARM_TYPE_END_IO_9 = 91;
        public const int GPS_ALARM_TYPE_END_IO_10 = 92;
        public const int GPS_ALARM_TYPE_END_IO_11 = 93;
        public const int GPS_ALARM_TYPE_END_IO_12 = 94;
        public const int GPS_ALARM_TYPE_END_FATIGUE = 99;
        /// <summary>
        /// Codes from 101 to 122 have no END_ counterparts in this class; each stands alone.
        /// Alarm-prefixed names also sit in this run, such as CUSTOM at 113 and MOBILE_USEDEFINE at
        /// 123, so the GPS_EVENT_ or GPS_ALARM_ prefix does not tell which numeric range a value is
        /// in.
        /// </summary>
        public const int GPS_EVENT_TYPE_PARK = 101;
        public const int GPS_EVENT_TYPE_PARK_ACCON = 102;
        public const int GPS_EVENT_TYPE_NET_FLOW = 103;
        public const int GPS_EVENT_TYPE_REFUEL = 104;
        public const int GPS_EVENT_TYPE_STILL_FUEL = 105;
        public const int GPS_EVENT_TYPE_OVERSPEED = 106;
        public const int GPS_EVENT_TYPE_FENCE_ACCESS = 107;
        public const int GPS_EVENT_TYPE_FENCE_PARK = 108;
        public const int GPS_EVENT_TYPE_FILE_UPLOAD = 109;
        public const int GPS_EVENT_TYPE_STATION_INFO = 110;
        public const int GPS_EVENT_TYPE_SEA_STATUS = 111;
        /// <summary>
        /// 112 and 117 to 120 are unassigned on either side of this block, so the run from 101 to
        /// 123 has gaps.
        /// </summary>
        public const int GPS_ALARM_TYPE_CUSTOM = 113;
        public const int GPS_EVENT_TYPE_OVERSPEED_WARNING = 114;
        public const int GPS_EVENT_TYPE_LOWSPEED_WARNING = 115;
        public const int GPS_EVENT_TYPE_DRIVER = 116;
        public const int GPS_EVENT_TYPE_TASK_READ = 121;
        public const int GPS_EVENT_TYPE_TASK_REPLY = 122;
        public const int GPS_ALARM_TYPE_MOBILE_USEDEFINE = 123;
        //回放特有对讲请求报警类型
        public const int GPS_ALARM_TYPE_TALK_BACK_REQ = 127;
        /// <summary>
        /// 128 to 132 follow directly after TALK_BACK_REQ at 127 and carry no end codes. 124 to 126
        /// are unassigned.
        /// </summary>
        public const int GPS_ALARM_TYPE_DEVICE_INFO_CHANGE = 128;
        public const int GPS_ALARM_TYPE_SNAPSHOT_FINISH = 129;
        public const int GPS_ALARM_TYPE_DOWN_FINISH = 130;
        public const int GPS_ALARM_TYPE_DEVICE_INFO_CHANGE_EX = 131;
        public const int GPS_ALARM_TYPE_TRANS_PORT = 132;

        /// <summary>
        /// From 151 the pairing changes from a fixed +50 gap to adjacent numbers: each end is its
        /// start + 1, as in night driving 151/152, gathering 153/154 and HDD over-temperature
        /// 157/158.
        /// </summary>
        public const int GPS_ALARM_TYPE_NIGHT_DRIVING = 151;	    //!< 084-夜间行车（本条为报警开始）
        public const int GPS_ALARM_TYPE_END_NIGHT_DRIVING = 152; //!< 085-夜间行车（本条为报警结束）
        public const int GPS_ALARM_TYPE_GATHERING = 153;	    //!< 086 聚集
        public const int GPS_ALARM_TYPE_END_GATHERING = 154; //!< 087-聚集
        public const int GPS_ALARM_TYPE_USP_CUT = 155;	    //!< 088-对讲线路断开
        public const int GPS_ALARM_TYPE_END_USP_CUT = 156;	//!< 089-对讲线路恢复
        //特殊监控报警
        public const int GPS_ALARM_TYPE_HDD_HIGH_TEMPERATURE = 157;	    //!< 090-硬盘超温
        public const int GPS_ALARM_TYPE_END_HDD_HIGH_TEMPERATURE = 158;	//!< 091-硬盘超温恢复
        public const int GPS_ALARM_TYPE_BEFORE_BOARD_OPENED = 159;		//!< 092-前舱开启上报
        public const int GPS_ALARM_TYPE_END_BEFORE_BOARD_OPENED = 160;	//!< 093-前舱开启恢复上报
        /// <summary>
        /// TURN_OFF at 161 has no end code. The pairs after it start on even numbers (disk space
        /// 162/163, SIM 166/167, humidity 172/173), while those before it start on odd numbers, so
        /// whether a value is odd or even does not show whether it is a start or an end.
        /// </summary>
        public const int GPS_ALARM_TYPE_TURN_OFF = 161;					//!< 094-电源切断报警
        public const int GPS_ALARM_TYPE_DISK_SPACE_WARNING = 162;		//!< 095-磁盘空间不足
        public const int GPS_ALARM_TYPE_END_DISK_SPACE_WARNING = 163;	//!< 096-磁盘空间不足恢复
        public const int GPS_ALARM_TYPE_GSENSOR = 164;					//!< 097-Gsensor
        public const int GPS_ALARM_TYPE_END_GSENSOR = 165;				//!< 098-Gsensor
        //特殊监控报警类型
        public const int GPS_ALARM_TYPE_SIM_LOST = 166;					//!< 100-SIM卡松脱报警
        public const int GPS_ALARM_TYPE_END_SIM_LOST = 167;				//!< 101-SIM卡松脱报警恢复
        public const int GPS_ALARM_TYPE_UPS_LOST = 168;					//!< 102-UPS电池松脱报警
        public const int GPS_ALARM_TYPE_END_UPS_LOST = 169;				//!< 103-UPS电池松脱报警恢复
        public const int GPS_ALARM_TYPE_NOT_RECORDING = 170;			//!< 104-不能录像报警
        public const int GPS_ALARM_TYPE_END_NOT_RECORDING = 171;		//!< 105-不能录像报警恢复
        public const int GPS_ALARM_TYPE_HUMIDITY = 172;					//!< 106-湿度报警
        public const int GPS_ALARM_TYPE_END_HUMIDITY = 173;				//!< 107-湿度报警恢复
        /// <summary>
        /// Trip start 179 and trip end 180 keep the +1 pairing, but the end is named OBD_TRIP_END
        /// rather than with an END_ prefix. 174 to 178 are unassigned.
        /// </summary>
        public const int GPS_ALARM_TYPE_OBD_TRIP_START = 179;            //!< 123-OBD行程开始
        public const int GPS_ALARM_TYPE_OBD_TRIP_END = 180;              //!< 124-OBD行程结束

        //图像不能录像报警
        public const int NET_ALARM_TYPE_IMAGE_NOT_RECORDING = 181;		//!< 图像不能录像报警
        /// <summary>
        /// This pair uses a NET_ prefix rather than GPS_, but 181/182 keep the same +1 pairing and
        /// share one number space with the GPS codes around them.
        /// </summary>
        public const int NET_ALARM_TYPE_END_IMAGE_NOT_RECORDING = 182;	//!< 图像不能录像报警恢复

        /** 行标报警类型 **/
        public const int GPS_ALARM_TYPE_AREA_OVERSPEED = 200;			//!< 区域超速报警
        /// <summary>
        /// In the block from 200, starts 200 to 219 end at 250 to 269, which is +50 again; for
        /// example, collision 219 ends at 269 and emergency braking 201 ends at 251.
        /// </summary>
        public const int GPS_ALARM_TYPE_WARNING = 201;					//!< 報警, 紧急刹车
        public const int GPS_ALARM_TYPE_GNSS_MOD_ERR = 202;				//!< 卫星模块出现异常报警
        public const int GPS_ALARM_TYPE_GNSS_WIRE_MISS = 203;			//!< 卫星天线开路报警
        public const int GPS_ALARM_TYPE_GNSS_WIRE_SHORTAGE = 204;		//!< 卫星天线短路报警
        public const int GPS_ALARM_TYPE_VOLTAGE_LOW = 205;				//!< 电源电压低报警
        public const int GPS_ALARM_TYPE_POWER_OFF = 206;				//!< 报警, 主电源掉电报警
        public const int GPS_ALARM_TYPE_LCD_ERR = 207;					//!< 显示终端故障
        public const int GPS_ALARM_TYPE_TTS_MOD_ERR = 208;				//!< 语音播报模块故障
        public const int GPS_ALARM_TYPE_CAMERA_MOD_ERR = 209;			//!< 摄像头模块故障
        public const int GPS_ALARM_TYPE_DRIVE_TIMEOUT = 210;			//!< 报警, 超时驾驶
        public const int GPS_ALARM_TYPE_AREA_INOUT = 211;				//!< 进出区域报警
        public const int GPS_ALARM_TYPE_LINE_INOUT = 212;				//!< 进出路线报警
        public const int GPS_ALARM_TYPE_LINE_DRIVE_TIME = 213;			//!< 路段行驶时间不足/过长
        public const int GPS_ALARM_TYPE_LINE_DEVIATE = 214;				//!< 偏离路线
        public const int GPS_ALARM_TYPE_VSS_ERR = 215;					//!< VSS故障
        public const int GPS_ALARM_TYPE_OIL_ABNORMAL = 216;				//!< 油量异常
        public const int GPS_ALARM_TYPE_STOLEN = 217;					//!< 车辆被盗
        public const int GPS_ALARM_TYPE_MOVE_LAWLESS = 218;				//!< 非法点火
        public const int GPS_ALARM_TYPE_COLLISION = 219;				//!< 车辆碰撞
        /// <summary>
        /// 220 to 222 have no end code in this class. The next pair resumes with overload 228 and
        /// 278, and 223 to 227 are unassigned.
        /// </summary>
        public const int GPS_ALARM_TYPE_ABNORMAL_DRIVING_TIME = 220;    //!< 路段行驶时间异常
        public const int GPS_ALARM_TYPE_TIRE_PRESSURE_WARNING = 221;    //! 胎压预警
        public const int GPS_ALARM_TYPE_RIGHT_TURN_BLIND_AREA_ABNORMAL_WARNING = 222;    //获取七路盲区服务器回复异常预警
        public const int GPS_ALARM_TYPE_OVERLOAD = 228;    //超载

        //江西监管平台
        public const int GPS_ALARM_TYPE_JT_SPECIAL_VIDEO_RECORD_STORAGE_LIMIT = 229;    //特殊报警录像达到存储阈值
        /// <summary>
        /// Of this group, only the video device fault pairs up, 230 with 280. 229 and 231 have no
        /// end, and 232 is an event code.
        /// </summary>
        public const int GPS_ALARM_TYPE_JT_OTHER_VIDEO_DEVICE_FAULT = 230;    //其他视频设备故障
        public const int GPS_ALARM_TYPE_STORAGE_SERVER_SPACE_WARNING = 231;    //储存服务器空间不足警报
        public const int GPS_EVENT_TYPE_JT_PASSENGER_FLOW_UPLOAD = 232;   //客流上报

        /// <summary>
        /// Tire and ACC starts 233 to 239 end at 283 to 289, which is +50. These names use _START
        /// and _END suffixes instead of an END_ prefix, so both naming styles appear within the 200
        /// series.
        /// </summary>
        public const int GPS_ALARM_TYPE_TIRE_ESCAPES_START = 233;   // 胎压-爆胎-开始
        public const int GPS_ALARM_TYPE_TIRE_LOWPOWER_START = 234;   // 胎压-低电量-开始
        public const int GPS_ALARM_TYPE_TIRE_LOWPRESSURE_START = 235;   // 胎压-低气压-开始
        public const int GPS_ALARM_TYPE_TIRE_HIGHPRESSURE_START = 236;   // 胎压-高气压-开始
        public const int GPS_ALARM_TYPE_TIRE_HIGHTEMPERATURE_START = 237;   // 胎压-高温-开始
        public const int GPS_ALARM_TYPE_ACC_SIGNALEXCEPTION_START = 238;   // ACC信号异常-开始
        public const int GPS_ALARM_TYPE_ACC_POSITIONEXCEPTION_START = 239;   // ACC定位功能异常-开始
        /// <summary>
        /// DRIVERMATCH at 241 has no end code; 240 and 242 to 245 are unassigned.
        /// </summary>
        public const int GPS_ALARM_TYPE_DRIVERMATCH = 241;   // 司机匹配

        /// <summary>
        /// Signal interference 246, wreck 247 and disassembly 248 end at 296, 297 and 298, which is
        /// +50.
        /// </summary>
        public const int GPS_ALARM_TYPE_SIGNAL_INTERFERENCE = 246; //信号干扰
        public const int GPS_ALARM_TYPE_WRECK = 247; //车辆遭遇拖吊拉等
        public const int GPS_ALARM_TYPE_PREVENTING_DISASSEMBLY = 248; //设备拆解报警

        public const int GPS_ALARM_TYPE_END_AREA_OVERSPEED = 250;			//!< 区域超速报警
        public const int GPS_ALARM_TYPE_END_WARNING = 251;					//!< 報警, 紧急刹车
        public const int GPS_ALARM_TYPE_END_GNSS_MOD_ERR = 252;				//!< 卫星模块出现异常报警
        public const int GPS_ALARM_TYPE_END_GNSS_WIRE_MISS = 253;			//!< 卫星天线开路报警
        public const int GPS_ALARM_TYPE_END_GNSS_WIRE_SHORTAGE = 254;		//!< 卫星天线短路报警
        public const int GPS_ALARM_TYPE_END_VOLTAGE_LOW = 255;				//!< 电源电压低报警
        public const int GPS_ALARM_TYPE_END_POWER_OFF = 256;				//!< 报警, 主电源掉电报警
        public const int GPS_ALARM_TYPE_END_LCD_ERR = 257;					//!< 显示终端故障
        public const int GPS_ALARM_TYPE_END_TTS_MOD_ERR = 258;				//!< 语音播报模块故障
        public const int GPS_ALARM_TYPE_END_CAMERA_MOD_ERR = 259;			//!< 摄像头模块故障
        /// <summary>
        /// The end of DRIVE_TIMEOUT 210 is END_DIRVE_TIMEOUT 260, spelled as it stands here, so a
        /// search for the end by the start's name does not find it.
        /// </summary>
        public const int GPS_ALARM_TYPE_END_DIRVE_TIMEOUT = 260;			//!< 报警, 超时驾驶
        public const int GPS_ALARM_TYPE_END_AREA_INOUT = 261;				//!< 进出区域报警
        public const int GPS_ALARM_TYPE_END_LINE_INOUT = 262;				//!< 进出路线报警
        public const int GPS_ALARM_TYPE_END_LINE_DRIVE_TIME = 263;			//!< 路段行驶时间不足/过长
        public const int GPS_ALARM_TYPE_END_LINE_DEVIATE = 264;				//!< 偏离路线
        public const int GPS_ALARM_TYPE_END_VSS_ERR = 265;					//!< VSS故障
        public const int GPS_ALARM_TYPE_END_OIL_ABNORMAL = 266;				//!< 油量异常
        public const int GPS_ALARM_TYPE_END_STOLEN = 267;					//!< 车辆被盗
        public const int GPS_ALARM_TYPE_END_MOVE_LAWLESS = 268;				//!< 非法点火
        public const int GPS_ALARM_TYPE_END_COLLISION = 269;				//!< 车辆碰撞

        public const int GPS_ALARM_TYPE_END_OVERLOAD = 278;    //超载
        public const int GPS_ALARM_TYPE_END_JT_OTHER_VIDEO_DEVICE_FAULT = 280;    //其他视频设备故障

        public const int GPS_ALARM_TYPE_TIRE_ESCAPES_END = 283;   // 胎压-爆胎-结束
        public const int GPS_ALARM_TYPE_TIRE_LOWPOWER_END = 284;   // 胎压-低电量-结束
        public const int GPS_ALARM_TYPE_TIRE_LOWPRESSURE_END = 285;   // 胎压-低气压-结束
        public const int GPS_ALARM_TYPE_TIRE_HIGHPRESSURE_END = 286;   // 胎压-高气压-结束
        public const int GPS_ALARM_TYPE_TIRE_HIGHTEMPERATURE_END = 287;   // 胎压-高温-结束
        public const int GPS_ALARM_TYPE_ACC_SIGNALEXCEPTION_END = 288;   // ACC信号异常-结束
        public const int GPS_ALARM_TYPE_ACC_POSITIONEXCEPTION_END = 289;   // ACC定位功能异常-结束
        /// <summary>
        /// DRIVERINFONOTMATCH_START is 291 and its end is 341, +50. 291 lies among the end codes
        /// 283 to 298, so treating 250 to 299 as end codes would count this start as an end. 341
        /// lies just below the CMS end block at 350.
        /// </summary>
        public const int GPS_ALARM_TYPE_DRIVERINFONOTMATCH_START = 291;   // 多个驾驶员身份不一致-开始

        public const int GPS_ALARM_TYPE_DRIVERINFONOTMATCH_END = 341;   // 多个驾驶员身份不一致-结束

        public const int GPS_ALARM_TYPE_END_SIGNAL_INTERFERENCE = 296; //信号干扰
        public const int GPS_ALARM_TYPE_END_WRECK = 297; //车辆遭遇拖吊拉等
        public const int GPS_ALARM_TYPE_END_PREVENTING_DISASSEMBLY = 298; //设备拆解报警


        //CMS报警
        public const int GPS_ALARM_TYPE_CMS_AREA_OVERSPEED = 300;	//CMS-区域超速报警
        /// <summary>
        /// CMS starts 300 to 310 end at 350 to 360, which is +50. For example, CMS fatigue 306 ends
        /// at 356.
        /// </summary>
        public const int GPS_ALARM_TYPE_CMS_AREA_LOWSPEED = 301;	//CMS-区域低速报警
        public const int GPS_ALARM_TYPE_CMS_AREA_INOUT = 302;		//CMS-进出区域报警
        public const int GPS_ALARM_TYPE_CMS_LINE_INOUT = 303;		//CMS-进出路线报警
        public const int GPS_ALARM_TYPE_CMS_OVERSPEED = 304;		//CMS-超速报警
        public const int GPS_ALARM_TYPE_CMS_LOWSPEED = 305;			//CMS-低速报警
        public const int GPS_ALARM_TYPE_CMS_FATIGUE = 306;			//CMS-疲劳驾驶报警
        public const int GPS_ALARM_TYPE_CMS_PARK_TOO_LONG = 307;	//CMS-停车时间过长
        public const int GPS_ALARM_TYPE_CMS_AREA_POINT = 308;		//CMS-区域点名点
        public const int GPS_ALARM_TYPE_CMS_LINE_OVERSPEED = 309;	//CMS-长时间路线超速
        public const int GPS_ALARM_TYPE_CMS_LINE_LOWSPEED = 310;	//CMS-长时间路线低速
        //SAAS报警
        public const int GPS_ALARM_TYPE_SAAS_TBOX_FAILURE = 311;	//T-BOX/行车记录仪故障
        /// <summary>
        /// SAAS starts 311 to 314 end at 361 to 364, which keeps the same +50 step as the CMS codes
        /// just above.
        /// </summary>
        public const int GPS_ALARM_TYPE_SAAS_CHARGING = 312;		//充电
        public const int GPS_ALARM_TYPE_SAAS_TRIP = 313;            //长途驾驶
        public const int GPS_ALARM_TYPE_SAAS_ROLLOVER = 314;        //侧翻
        //安运
        public const int GPS_ALARM_TYPE_ILLEGAL_DISPLACE = 315;     //异动报警
        /// <summary>
        /// Illegal displacement 315 ends at 365 and electronic lock 318 ends at 368. 316 and 317
        /// are unassigned, as are 366 and 367.
        /// </summary>
        public const int GPS_ALARM_TYPE_ELECTRONIC_LOCK = 318;      //电子锁

        //CMS报警(拆除)
        public const int GPS_ALARM_TYPE_END_CMS_AREA_OVERSPEED = 350;	//CMS-区域超速报警(拆除)
        /// <summary>
        /// The CMS end names repeat the start names with END_ inserted after GPS_ALARM_TYPE_, which
        /// makes each pair easy to find by name as well as by the +50 offset.
        /// </summary>
        public const int GPS_ALARM_TYPE_END_CMS_AREA_LOWSPEED = 351;	//CMS-区域低速报警(拆除)
        public const int GPS_ALARM_TYPE_END_CMS_AREA_INOUT = 352;		//CMS-进出区域报警(拆除)
        public const int GPS_ALARM_TYPE_END_CMS_LINE_INOUT = 353;		//CMS-进出路线报警(拆除)
        public const int GPS_ALARM_TYPE_END_CMS_OVERSPEED = 354;		//CMS-超速报警(拆除)
        public const int GPS_ALARM_TYPE_END_CMS_LOWSPEED = 355;			//CMS-低速报警(拆除)
        public const int GPS_ALARM_TYPE_END_CMS_FATIGUE = 356;			//CMS-疲劳驾驶报警(拆除)
        public const int GPS_ALARM_TYPE_END_CMS_PARK_TOO_LONG = 357;	//CMS-停车时间过长(拆除)
        public const int GPS_ALARM_TYPE_END_CMS_AREA_POINT = 358;		//CMS-区域点名点(拆除)
        public const int GPS_ALARM_TYPE_END_CMS_LINE_OVERSPEED = 359;	//CMS-长时间路线超速(拆除)
        public const int GPS_ALARM_TYPE_END_CMS_LINE_LOWSPEED = 360;	//CMS-长时间路线低速(拆除)
        //SAAS报警(拆除)
        public const int GPS_ALARM_TYPE_END_SAAS_TBOX_FAILURE = 361;	//T-BOX/行车记录仪故障(拆除)
        /// <summary>
        /// The four SAAS ends 361 to 364 line up with the starts 311 to 314 in the same order.
        /// </summary>
        public const int GPS_ALARM_TYPE_END_SAAS_CHARGING = 362;		//充电(拆除)
        public const int GPS_ALARM_TYPE_END_SAAS_TRIP = 363;            //长途驾驶(拆除)
        public const int GPS_ALARM_TYPE_END_SAAS_ROLLOVER = 364;        //侧翻(拆除)
        //安运
        public const int GPS_ALARM_TYPE_END_ILLEGAL_DISPLACE = 365;     //异动报警(拆除)
        public const int GPS_ALARM_TYPE_END_ELECTRONIC_LOCK = 368;      //电子锁(拆除)


        /// <summary>
        /// 801 to 822 run without gaps, and none of them has an END_ counterpart. Cancelling and
        /// relieving conditions such as 812 and 822 are ordinary codes in the same run rather than
        /// offsets of a start code.
        /// </summary>
        public const int GPS_ALARM_TYPE_PERSONNEL_OVERBOARD = 801; //人员落水报警
        public const int GPS_ALARM_TYPE_SHIP_COLLISION = 802; //船只碰撞
        public const int GPS_ALARM_TYPE_SHIP_BREAKDOWN = 803; //船只故障
        public const int GPS_ALARM_TYPE_TERRORIST_ATTACK = 804; //恐怖袭击
        public const int GPS_ALARM_TYPE_PERSONNEL_ARREST = 805; //人员被押
        public const int GPS_ALARM_TYPE_CATCH_UP = 806; //追赶拦截
        public const int GPS_ALARM_TYPE_SHIP_RAN_AGROUND = 807; //船只触礁
        public const int GPS_ALARM_TYPE_SHIP_WIND_DISASTER = 808; //台风/暴风
        public const int GPS_ALARM_TYPE_PERSONNEL_INJURY = 809; //人员受伤
        public const int GPS_ALARM_TYPE_SHIP_FLOODING = 810; //船体进水
        public const int GPS_ALARM_TYPE_CONFIRM_RECEIPT_ASSISTANCE = 811; //确认收到救助平台回复
        public const int GPS_ALARM_TYPE_USER_CANCELS_BY_HIMSELF = 812; //用户自己取消报警
        public const int GPS_ALARM_TYPE_REGIONAL_ALARM_RETURN_POS = 813; //海警服务器发送，报警船舶退警后启单定位数据（退警后按应急紧急方案 回传8分钟）
        /// <summary>
        /// Leave and enter the harbour, 814 and 815, are two separate codes, not a start/end pair.
        /// </summary>
        public const int GPS_ALARM_TYPE_LEAVE_THE_HARBOR = 814; //离港报警
        public const int GPS_ALARM_TYPE_ENTER_THE_HARBOR = 815; //进港报警
        public const int GPS_ALARM_TYPE_DISPLAY_CONTROL_STARTUP = 816; //显控系统启动
        public const int GPS_ALARM_TYPE_DISPLAY_CONTROL_SHUTDOWN = 817; //显控系统关闭
        public const int GPS_ALARM_TYPE_POWER_ON_REPORT = 818; //开机上报
        public const int GPS_ALARM_TYPE_POWER_FAILURE_REPORT = 819; //掉电上报
        public const int GPS_ALARM_TYPE_ALARM_RESPONSE = 820; //报警响应
        public const int GPS_ALARM_TYPE_OTHER_TYPES_REPORT = 821; //其他类型上报
        public const int GPS_ALARM_TYPE_RELIEVE_ALARM = 822; //解除报警

        /********************定制化报警*********************/
        public const int START_URGENCY_BUTTON_905 = 1000;   //一键报警开始
        /// <summary>
        /// The starts in this block, 1000 to 1029 and 1033, end at 1100 to 1129 and 1133, which is
        /// a +100 step. For example, overspeed 1016 ends at 1116.
        /// </summary>
        public const int START_WARNING_905 = 1001;   //报警，紧急刹车开始
        public const int START_GNSS_MOD_ERR_905 = 1002;   //卫星模块出现异常报警开始
        public const int START_GNSS_WIRE_MISS_905 = 1003;   //卫星天线开路报警开始
        public const int START_GNSS_WIRE_SHORTAGE_905 = 1004;   //卫星天线短路报警开始
        public const int START_VOLTAGE_LOW_905 = 1005;   //电源电压低报警开始
        public const int START_POWER_OFF_905 = 1006;   //报警，主电源掉电报警开始
        public const int START_LCD_OR_DISPLAY_SCREEN_ERR_905 = 1007;   //显示终端故障开始
        public const int START_TTS_MOD_ERR_905 = 1008;   //语音播报模块故障开始
        public const int START_CAMERA_MOD_ERR_905 = 1009;   //摄像头模块故障开始
        public const int START_TAXI_METER_ERR_905 = 1010;   //出租车计价器模块故障开始
        public const int START_SERVICE_EVALUATOR_ERR_905 = 1011;   //服务评价器模块故障开始
        public const int START_LED_ADVERTISING_SCREEN_ERR_905 = 1012;   //LED广告屏模块故障开始
        public const int START_LCD_DISPLAY_SCREEN_ERR_905 = 1013;   //液晶屏显示终端故障开始
        public const int START_SECURITY_ACCESS_MODULE_ERR_905 = 1014;   //保安授时模块故障开始
        public const int START_LED_DOME_LIGHT_ERR_905 = 1015;   //LED顶灯模块工作异常开始
        public const int START_OVER_SPEED_905 = 1016;   //报警，超速开始
        public const int START_CONTINUOUS_DRIVING_TIMEOUT_905 = 1017;   //报警，连续驾驶超时开始
        public const int START_CUMULATIVE_DIRVING_TIMEOUT_905 = 1018;   //报警，每日累计驾驶超时开始
        public const int START_PARK_TOO_LONG_905 = 1019;   //报警，停车时间过长开始
        public const int START_AREA_LINE_INOUT_905 = 1020;   //进出区域/路线报警开始
        public const int START_LANE_DRIVE_TIME_TOO_LONG_OR_SHORT_905 = 1021;   //路段行驶时间不足/过长开始
        public const int START_FORBIDDEN_LANE_DRIVING_905 = 1022;   //禁行路段行驶报警开始
        public const int START_SPEED_SENSOR_FALT_905 = 1023;   //车速传感器故障报警开始
        public const int START_UNLAWFUL_IGNITION_905 = 1024;   //非法点火开始
        public const int START_ILLEGAL_DISPLACEMENT_905 = 1025;   //非法位移报警开始
        public const int START_ISU_STORAGE_ABNORMAL_905 = 1026;   //ISU存储器异常开始
        public const int START_RECORDING_DEVICE_FAILURE_905 = 1027;   //停运状态监控设备故障开始
        public const int START_METER_CLOCK_EXCEEDS_SPECIFIED_ERROR_RANGE_905 = 1028;   //计价器计时超过规定误差范围开始
        /// <summary>
        /// NOT_CHARGE_BY_METER lacks the _905 suffix but pairs the same way, 1029 with 1129. 1030
        /// to 1032 are unassigned in both the start and the end block.
        /// </summary>
        public const int START_NOT_CHARGE_BY_METER = 1029;   //未开表报警开始
        /// <summary>
        /// FACE_RECOGNITION_905_EXTEND 1033 ends at 1133, still +100.
        /// </summary>
        public const int START_FACE_RECOGNITION_905_EXTEND = 1033;   //人脸识别开始

        /// <summary>
        /// End URGENCY_BUTTON_905 at 1100 is its start 1000 plus 100. Each end below matches the
        /// start declared at the same position above.
        /// </summary>
        public const int END_URGENCY_BUTTON_905 = 1100;   //一键报警结束
        public const int END_WARNING_905 = 1101;   //报警，紧急刹车结束
        public const int END_GNSS_MOD_ERR_905 = 1102;   //卫星模块出现异常报警结束
        public const int END_GNSS_WIRE_MISS_905 = 1103;   //卫星天线开路报警结束
        public const int END_GNSS_WIRE_SHORTAGE_905 = 1104;   //卫星天线短路报警结束
        public const int END_VOLTAGE_LOW_905 = 1105;   //电源电压低报警结束
        public const int END_POWER_OFF_905 = 1106;   //报警，主电源掉电报警结束
        public const int END_LCD_OR_DISPLAY_SCREEN_ERR_905 = 1107;   //显示终端故障结束
        public const int END_TTS_MOD_ERR_905 = 1108;   //语音播报模块故障结束
        public const int END_CAMERA_MOD_ERR_905 = 1109;   //摄像头模块故障结束
        public const int END_TAXI_METER_ERR_905 = 1110;   //出租车计价器模块故障结束
        public const int END_SERVICE_EVALUATOR_ERR_905 = 1111;   //服务评价器模块故障结束
        public const int END_LED_ADVERTISING_SCREEN_ERR_905 = 1112;   //LED广告屏模块故障结束
        public const int END_LCD_DISPLAY_SCREEN_ERR_905 = 1113;   //液晶屏显示终端故障结束
        public const int END_SECURITY_ACCESS_MODULE_ERR_905 = 1114;   //保安授时模块故障结束
        public const int END_LED_DOME_LIGHT_ERR_905 = 1115;   //LED顶灯模块工作异常结束
        public const int END_OVER_SPEED_905 = 1116;   //报警，超速结束
        public const int END_CONTINUOUS_DRIVING_TIMEOUT_905 = 1117;   //报警，连续驾驶超时结束
        public const int END_CUMULATIVE_DIRVING_TIMEOUT_905 = 1118;   //报警，每日累计驾驶超时结束
        public const int END_PARK_TOO_LONG_905 = 1119;   //报警，停车时间过长结束
        public const int END_AREA_LINE_INOUT_905 = 1120;   //进出区域/路线报警结束
        public const int END_LANE_DRIVE_TIME_TOO_LONG_OR_SHORT_905 = 1121;   //路段行驶时间不足/过长结束
        public const int END_FORBIDDEN_LANE_DRIVING_905 = 1122;   //禁行路段行驶报警结束
        public const int END_SPEED_SENSOR_FALT_905 = 1123;   //车速传感器故障报警结束
        public const int END_UNLAWFUL_IGNITION_905 = 1124;   //非法点火结束
        public const int END_ILLEGAL_DISPLACEMENT_905 = 1125;   //非法位移报警结束
        public const int END_ISU_STORAGE_ABNORMAL_905 = 1126;   //ISU存储器异常结束
        public const int END_RECORDING_DEVICE_FAILURE_905 = 1127;   //停运状态监控设备故障结束
        public const int END_METER_CLOCK_EXCEEDS_SPECIFIED_ERROR_RANGE_905 = 1128;   //计价器计时超过规定误差范围结束
        public const int END_NOT_CHARGE_BY_METER = 1129;   //未开表报警结束
        public const int END_FACE_RECOGNITION_905_EXTEND = 1133;   //人脸识别结束

        /********************渣土车新增报警*********************/
        public const int START_MUCK_CARRIAGE_ABNORMAL_OPEN = 1050;   //车厢异常开启开始
        /// <summary>
        /// The muck starts 1050 to 1062 sit between the 905 starts, which stop at 1033, and the 905
        /// ends, which begin at 1100. Their ends 1150 to 1162 are also +100 and lie above the 905
        /// ends, which stop at 1133, so the two groups share one +100 rule without colliding.
        /// </summary>
        public const int START_MUCK_ABNORMAL_LIFT = 1051;   //异常起升开始
        public const int START_MUCK_OVERLOAD = 1052;   //车辆超载开始
        public const int START_MUCK_OVERSPEED = 1053;   //车辆超速开始
        public const int START_MUCK_LINE_VIOLATION = 1054;   //车辆越线行驶开始
        public const int START_MUCK_ABNORMAL_LIFT_SHANXI = 1055;   //陕西车站-异常起升开始
        public const int START_MUCK_DRIVER_NOT_MATCH = 1056;   //运输责任车辆与司机信息不符开始
        public const int START_MUCK_CERTIFICATION_OUT_OF_DATE = 1057;   //资质证书过期开始
        public const int START_MUCK_AREA_FORBID = 1058;   //车辆进入限制区开始
        public const int START_MUCK_EMBARGO = 1059;   //匹禁令警示
        public const int START_MUCK_CARRIAGE_SENSOR_ABNORMAL = 1060;   //车厢传感器异常开始
        public const int START_MUCK_LIFT_SENSOR_ABNORMAL = 1061;   //液压传感器异常开始
        public const int START_MUCK_LOAD_SENSOR_ABNORMAL = 1062;   //载重传感器异常开始

        /// <summary>
        /// The three sensor ends are declared before the others, but declaration order has no
        /// effect on a const value; 1160 to 1162 still match the starts 1060 to 1062.
        /// </summary>
        public const int END_MUCK_CARRIAGE_SENSOR_ABNORMAL = 1160;   //车厢传感器异常结束
        public const int END_MUCK_LIFT_SENSOR_ABNORMAL = 1161;   //液压传感器异常结束
        public const int END_MUCK_LOAD_SENSOR_ABNORMAL = 1162;   //载重传感器异常结束
        public const int END_MUCK_CARRIAGE_ABNORMAL_OPEN = 1150;   //车厢异常开启结束
        public const int END_MUCK_ABNORMAL_LIFT = 1151;   //异常起升结束
        public const int END_MUCK_OVERLOAD = 1152;   //车辆超载结束
        public const int END_MUCK_OVERSPEED = 1153;   //车辆超速结束
        public const int END_MUCK_LINE_VIOLATION = 1154;   //车辆越线行驶结束
        public const int END_MUCK_ABNORMAL_LIFT_SHANXI = 1155;   //陕西车站-异常起升结束
        public const int END_MUCK_DRIVER_NOT_MATCH = 1156;   //运输责任车辆与司机信息不符结束
        public const int END_MUCK_CERTIFICATION_OUT_OF_DATE = 1157;   //资质证书过期结束
        public const int END_MUCK_AREA_FORBID = 1158;   //车辆进入限制区结束
        /// <summary>
        /// EMBARGO keeps the same +100 pairing, 1059 with 1159, even though both have the same
        /// trailing comment.
        /// </summary>
        public const int END_MUCK_EMBARGO = 1159;   //匹禁令警示



        /** 信令锁相关 **/
        // 开关报警
        public const int LOGISTICSLOCK_ALARM_TYPE_START_REMOVALSHELL = 1601;     // 移除开关盒盖板报警开始
        /// <summary>
        /// Lock starts take 1601 to 1605. Only 1605 has an end code, 1655, at +50.
        /// </summary>
        public const int LOGISTICSLOCK_ALARM_TYPE_START_LOCKBOLTSTUCK = 1602;   // 锁栓被拨出报警开始
        public const int LOGISTICSLOCK_ALARM_TYPE_START_LOCKBARCUT = 1603;   // ‘一’字锁锁舌被剪断报警开始
        public const int LOGISTICSLOCK_ALARM_TYPE_START_LOCKLOWPOWER = 1604;   // 锁电池电量低报警开始
        public const int LOGISTICSLOCK_ALARM_TYPE_START_TOOFARFROMVEHICLE = 1605;   // 离车报警开始
        public const int LOGISTICSLOCK_ALARM_TYPE_END_TOOFARFROMVEHICLE = 1655;   // 离车报警结束

        /// <summary>
        /// OBU abnormal 1801 ends at 1851, +50. DEV_SNAPSHOT_FINISH at 1854 stands alone and is the
        /// highest plain-numbered code in the class.
        /// </summary>
        public const int GPS_ALARM_TYPE_OBU_ABNORMAL = 1801; //OBU模块异常
        public const int GPS_ALARM_TYPE_END_OBU_ABNORMAL = 1851; //OBU模块异常结束
        public const int GPS_ALARM_TYPE_DEV_SNAPSHOT_FINISH = 1854;  //设备完成抓拍上传


        //客户端特殊报警
        public const int CLIENT_ALARM_TYPE_ADAS_SUBTYPE1 = 0x01 + 0x6400;
        public const int CLIENT_ALARM_TYPE_ADAS_SUBTYPE2 = 0x02 + 0x6400;
        public const int CLIENT_ALARM_TYPE_ADAS_SUBTYPE3 = 0x03 + 0x6400;
        public const int CLIENT_ALARM_TYPE_ADAS_SUBTYPE4 = 0x04 + 0x6400;
        public const int CLIENT_ALARM_TYPE_ADAS_SUBTYPE5 = 0x05 + 0x6400;
        public const int CLIENT_ALARM_TYPE_ADAS_SUBTYPE6 = 0x06 + 0x6400;
        public const int CLIENT_ALARM_TYPE_ADAS_SUBTYPE7 = 0x07 + 0x6400;
        public const int CLIENT_ALARM_TYPE_ADAS_SUBTYPE8 = 0x08 + 0x6400;
        public const int CLIENT_ALARM_TYPE_ADAS_SUBTYPE9 = 0x09 + 0x6400;
        /// <summary>
        /// The ADAS suffix is the hex subtype as written, so SUBTYPE10 is 0x10 = 16, giving 25616,
        /// and SUBTYPE1F is 0x1F = 31, giving 25631. The highest value, 0x23 = 35, gives 25635, and
        /// subtypes 0x0A to 0x0F and 0x1A to 0x1E are unassigned.
        /// </summary>
        public const int CLIENT_ALARM_TYPE_ADAS_SUBTYPE10 = 0x10 + 0x6400;
        public const int CLIENT_ALARM_TYPE_ADAS_SUBTYPE11 = 0x11 + 0x6400;
        public const int CLIENT_ALARM_TYPE_ADAS_SUBTYPE12 = 0x12 + 0x6400;
        public const int CLIENT_ALARM_TYPE_ADAS_SUBTYPE13 = 0x13 + 0x6400;
        public const int CLIENT_ALARM_TYPE_ADAS_SUBTYPE14 = 0x14 + 0x6400;
        public const int CLIENT_ALARM_TYPE_ADAS_SUBTYPE15 = 0x15 + 0x6400;
        public const int CLIENT_ALARM_TYPE_ADAS_SUBTYPE16 = 0x16 + 0x6400;
        public const int CLIENT_ALARM_TYPE_ADAS_SUBTYPE17 = 0x17 + 0x6400;
        public const int CLIENT_ALARM_TYPE_ADAS_SUBTYPE18 = 0x18 + 0x6400;
        public const int CLIENT_ALARM_TYPE_ADAS_SUBTYPE19 = 0x19 + 0x6400;
        public const int CLIENT_ALARM_TYPE_ADAS_SUBTYPE1F = 0x1F + 0x6400;
        public const int CLIENT_ALARM_TYPE_ADAS_SUBTYPE20 = 0x20 + 0x6400;
        public const int CLIENT_ALARM_TYPE_ADAS_SUBTYPE21 = 0x21 + 0x6400;
        public const int CLIENT_ALARM_TYPE_ADAS_SUBTYPE22 = 0x22 + 0x6400;
        public const int CLIENT_ALARM_TYPE_ADAS_SUBTYPE23 = 0x23 + 0x6400;

        /// <summary>
        /// The DSM base 0x6500 is 25856, so SUBTYPE1 is 25857. The highest DSM value, SUBTYPE81 at
        /// 0x81 + 0x6500 = 25985, stays below 0x6600, so each of the 0x6400, 0x6500, 0x6700 and
        /// 0x6800 groups keeps within its own 256-wide block.
        /// </summary>
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE1 = 0x01 + 0x6500;
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE2 = 0x02 + 0x6500;
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE3 = 0x03 + 0x6500;
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE4 = 0x04 + 0x6500;
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE5 = 0x05 + 0x6500;
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE6 = 0x06 + 0x6500;
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE7 = 0x07 + 0x6500;
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE10 = 0x10 + 0x6500;
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE11 = 0x11 + 0x6500;
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE12 = 0x12 + 0x6500;
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE13 = 0x13 + 0x6500;


        /// <summary>
        /// SUBTYPE_F is 0x0F + 0x6500 = 25871. It is declared apart from the others, but its value
        /// falls between SUBTYPE7 (25863) and SUBTYPE10 (25872).
        /// </summary>
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE_F = 0x0F + 0x6500;

        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE15 = 0x15 + 0x6500;
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE16 = 0x16 + 0x6500;
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE17 = 0x17 + 0x6500;
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE18 = 0x18 + 0x6500;
        /// <summary>
        /// As in ADAS, the suffix is hex, so SUBTYPE52 is 0x52 = 82, giving 25938, and SUBTYPE60 is
        /// 0x60 = 96, giving 25952.
        /// </summary>
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE52 = 0x52 + 0x6500;
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE53 = 0x53 + 0x6500;
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE54 = 0x54 + 0x6500;
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE55 = 0x55 + 0x6500;
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE56 = 0x56 + 0x6500;
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE57 = 0x57 + 0x6500;
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE58 = 0x58 + 0x6500;
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE59 = 0x59 + 0x6500;
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE60 = 0x60 + 0x6500;
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE61 = 0x61 + 0x6500;

        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE19 = 0x19 + 0x6500;
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE1A = 0x1A + 0x6500;
        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE1B = 0x1B + 0x6500;

        public const int CLIENT_ALARM_TYPE_DSM_SUBTYPE81 = 0x81 + 0x6500;  // 人脸识别（典型用法）
        /// <summary>
        /// BSD subtypes are written in decimal, unlike ADAS and DSM. SUBTYPE10 here is 10 + 0x6700
        /// = 26378, not 0x10, so the meaning of a name suffix depends on its group.
        /// </summary>
        public const int CLIENT_ALARM_TYPE_BSD_SUBTYPE1 = 1 + 0x6700;
        public const int CLIENT_ALARM_TYPE_BSD_SUBTYPE2 = 2 + 0x6700;
        public const int CLIENT_ALARM_TYPE_BSD_SUBTYPE3 = 3 + 0x6700;
        public const int CLIENT_ALARM_TYPE_BSD_SUBTYPE4 = 4 + 0x6700;
        public const int CLIENT_ALARM_TYPE_BSD_SUBTYPE5 = 5 + 0x6700;
        public const int CLIENT_ALARM_TYPE_BSD_SUBTYPE9 = 9 + 0x6700;
        public const int CLIENT_ALARM_TYPE_BSD_SUBTYPE10 = 10 + 0x6700;
        public const int CLIENT_ALARM_TYPE_BSD_SUBTYPE11 = 11 + 0x6700;

        /// <summary>
        /// The GNSS base 0x7100 is 28928, giving 28929 to 28932. It is declared before the 0x7000
        /// group, which has no effect on the values.
        /// </summary>
        public const int CLIENT_ALARM_TYPE_GNSS_SUBTYPE1 = 1 + 0x7100;
        public const int CLIENT_ALARM_TYPE_GNSS_SUBTYPE2 = 2 + 0x7100;
        public const int CLIENT_ALARM_TYPE_GNSS_SUBTYPE3 = 3 + 0x7100;
        public const int CLIENT_ALARM_TYPE_GNSS_SUBTYPE4 = 4 + 0x7100;

        /// <summary>
        /// The base 0x7000 is 28672, so subtypes 1 to 7 give 28673 to 28679.
        /// </summary>
        public const int CLIENT_ALARM_TYPE_FIERCELY_DRIVE_SUBTYPE1 = 1 + 0x7000;
        public const int CLIENT_ALARM_TYPE_FIERCELY_DRIVE_SUBTYPE2 = 2 + 0x7000;
        public const int CLIENT_ALARM_TYPE_FIERCELY_DRIVE_SUBTYPE3 = 3 + 0x7000;
        public const int CLIENT_ALARM_TYPE_FIERCELY_DRIVE_SUBTYPE4 = 4 + 0x7000;
        public const int CLIENT_ALARM_TYPE_FIERCELY_DRIVE_SUBTYPE5 = 5 + 0x7000;
        public const int CLIENT_ALARM_TYPE_FIERCELY_DRIVE_SUBTYPE6 = 6 + 0x7000;
        public const int CLIENT_ALARM_TYPE_FIERCELY_DRIVE_SUBTYPE7 = 7 + 0x7000;

        /// <summary>
        /// The weight base 0x7200 is 29184, giving 29185 and 29186. The height base 0x7300 below
        /// gives 29441.
        /// </summary>
        public const int CLIENT_ALARM_TYPE_WEIGHT_LIMIT_SUBTYPE1 = 1 + 0x7200;//重量信息上传
        public const int CLIENT_ALARM_TYPE_WEIGHT_LIMIT_SUBTYPE2 = 2 + 0x7200;//重量限值预警

        public const int CLIENT_ALARM_TYPE_HEIGHT_LIMIT_SUBTYPE1 = 1 + 0x7300;//高度超限报警

        /// <summary>
        /// The monitor base 0x6800 is 26624. SUBTYPE1 is 26625, and SUBTYPE80 uses hex 0x80 = 128,
        /// giving 26752.
        /// </summary>
        public const int CLIENT_ALARM_TYPE_MONITOR_SUBTYPE1 = 1 + 0x6800;
        public const int CLIENT_ALARM_TYPE_MONITOR_SUBTYPE80 = 0x80 + 0x6800;//监控目标报警

        /// <summary>
        /// BLACKLIST_MATCHING is the single value 0xEA00 = 59904, with no subtype added.
        /// </summary>
        public const int CLIENT_ALARM_TYPE_BLACKLIST_MATCHING = 0xEA00;	// 黑名单匹配

        /// <summary>
        /// The driver identity base 0x38000 is 229376, so subtypes 1 to 5 give 229377 to 229381.
        /// </summary>
        public const int CLIENT_ALARM_TYPE_DRIVER_IDENTITY_SUBTYPE1 = 1 + 0x38000;
        public const int CLIENT_ALARM_TYPE_DRIVER_IDENTITY_SUBTYPE2 = 2 + 0x38000;
        public const int CLIENT_ALARM_TYPE_DRIVER_IDENTITY_SUBTYPE3 = 3 + 0x38000;
        public const int CLIENT_ALARM_TYPE_DRIVER_IDENTITY_SUBTYPE4 = 4 + 0x38000;
        public const int CLIENT_ALARM_TYPE_DRIVER_IDENTITY_SUBTYPE5 = 5 + 0x38000;


        /// <summary>
        /// This group uses two encodings. SUBTYPE1 to 6 place the subtype in the second byte (n *
        /// 256), so SUBTYPE1 = 256 + 233472 = 233728 and SUBTYPE6 = 1536 + 233472 = 235008.
        /// SUBTYPE7 and 8 add 1 and 2 directly, giving 233473 and 233474. Subtracting the base
        /// leaves 256 to 1536 for the first six and 1 or 2 for the last two, so the two forms do
        /// not overlap.
        /// </summary>
        public const int CLIENT_ALARM_TYPE_VEHICLE_STATUS_SUBTYPE1 = 1 * 256 + 0x39000;
        public const int CLIENT_ALARM_TYPE_VEHICLE_STATUS_SUBTYPE2 = 2 * 256 + 0x39000;
        public const int CLIENT_ALARM_TYPE_VEHICLE_STATUS_SUBTYPE3 = 3 * 256 + 0x39000;
        public const int CLIENT_ALARM_TYPE_VEHICLE_STATUS_SUBTYPE4 = 4 * 256 + 0x39000;
        public const int CLIENT_ALARM_TYPE_VEHICLE_STATUS_SUBTYPE5 = 5 * 256 + 0x39000;
        public const int CLIENT_ALARM_TYPE_VEHICLE_STATUS_SUBTYPE6 = 6 * 256 + 0x39000;
        public const int CLIENT_ALARM_TYPE_VEHICLE_STATUS_SUBTYPE7 = 0x39000 + 1;
        public const int CLIENT_ALARM_TYPE_VEHICLE_STATUS_SUBTYPE8 = 0x39000 + 2;

        /// <summary>
        /// The same two forms apply from base 0x40000 = 262144. SUBTYPE1 is 262400, SUBTYPE5 is
        /// 1280 + 262144 = 263424, and SUBTYPE6 adds 1 directly, giving 262145.
        /// </summary>
        public const int CLIENT_ALARM_TYPE_DRIVING_STATUS_SUBTYPE1 = 1 * 256 + 0x40000;
        public const int CLIENT_ALARM_TYPE_DRIVING_STATUS_SUBTYPE2 = 2 * 256 + 0x40000;
        public const int CLIENT_ALARM_TYPE_DRIVING_STATUS_SUBTYPE3 = 3 * 256 + 0x40000;
        public const int CLIENT_ALARM_TYPE_DRIVING_STATUS_SUBTYPE4 = 4 * 256 + 0x40000;
        public const int CLIENT_ALARM_TYPE_DRIVING_STATUS_SUBTYPE5 = 5 * 256 + 0x40000;
        public const int CLIENT_ALARM_TYPE_DRIVING_STATUS_SUBTYPE6 = 0x40000 + 1;

        /// <summary>
        /// The vehicle failure base 0x41000 is 266240. Subtypes 1 to 9 step by 256, from 266496 to
        /// 268544, and all stay below 0x42000.
        /// </summary>
        public const int CLIENT_ALARM_TYPE_VEHICLE_FAILURE_SUBTYPE1 = 1 * 256 + 0x41000;
        public const int CLIENT_ALARM_TYPE_VEHICLE_FAILURE_SUBTYPE2 = 2 * 256 + 0x41000;
        public const int CLIENT_ALARM_TYPE_VEHICLE_FAILURE_SUBTYPE3 = 3 * 256 + 0x41000;
        public const int CLIENT_ALARM_TYPE_VEHICLE_FAILURE_SUBTYPE4 = 4 * 256 + 0x41000;
        public const int CLIENT_ALARM_TYPE_VEHICLE_FAILURE_SUBTYPE5 = 5 * 256 + 0x41000;
        public const int CLIENT_ALARM_TYPE_VEHICLE_FAILURE_SUBTYPE6 = 6 * 256 + 0x41000;
        public const int CLIENT_ALARM_TYPE_VEHICLE_FAILURE_SUBTYPE7 = 7 * 256 + 0x41000;
        public const int CLIENT_ALARM_TYPE_VEHICLE_FAILURE_SUBTYPE8 = 8 * 256 + 0x41000;
        public const int CLIENT_ALARM_TYPE_VEHICLE_FAILURE_SUBTYPE9 = 9 * 256 + 0x41000;

        /// <summary>
        /// The base 0xCB000 is 831488, giving 831489 to 831492, the largest values in the class and
        /// still well inside the int range.
        /// </summary>
        public const int CLIENT_ALARM_TYPE_EPIDEMIC_CONTROL_SUBTYPE1 = 0xCB000 + 1;
        public const int CLIENT_ALARM_TYPE_EPIDEMIC_CONTROL_SUBTYPE2 = 0xCB000 + 2;
        public const int CLIENT_ALARM_TYPE_EPIDEMIC_CONTROL_SUBTYPE3 = 0xCB000 + 3;
        public const int CLIENT_ALARM_TYPE_EPIDEMIC_CONTROL_SUBTYPE4 = 0xCB000 + 4;

        /// <summary>
        /// The IO base 0xC9000 is 823296, and its suffixes are hex: SUBTYPE78 is 0x78 = 120, giving
        /// 823416, SUBTYPE80 is 0x80 = 128, giving 823424, and SUBTYPE91 to 95 give 823441 to
        /// 823445.
        /// </summary>
        public const int CLIENT_ALARM_TYPE_IO_SUBTYPE78 = 0x78 + 0xC9000;//占用
        public const int CLIENT_ALARM_TYPE_IO_SUBTYPE79 = 0x79 + 0xC9000;//放空
        public const int CLIENT_ALARM_TYPE_IO_SUBTYPE80 = 0x80 + 0xC9000;//异常
        public const int CLIENT_ALARM_TYPE_IO_SUBTYPE91 = 0x91 + 0xC9000;//重车
        public const int CLIENT_ALARM_TYPE_IO_SUBTYPE92 = 0x92 + 0xC9000;//空车
        public const int CLIENT_ALARM_TYPE_IO_SUBTYPE93 = 0x93 + 0xC9000;//开锁
        public const int CLIENT_ALARM_TYPE_IO_SUBTYPE94 = 0x94 + 0xC9000;//锁定
        public const int CLIENT_ALARM_TYPE_IO_SUBTYPE95 = 0x95 + 0xC9000;//进站
    }
}
