/*
 * Static formatters that turn one GPSVehicleAlarm_S record into two localized display strings, an
 * alarm type and an alarm detail, which are written through ref parameters. Most methods compare
 * Alarm.AlarmType with one specific start code to pick a start or end suffix. They then read
 * AlarmInfo, the Param array and the szDesc or szImgFile byte buffers; what these hold differs per
 * alarm kind and is often a scaled integer such as hundredths or tenths. Labels come from
 * ResourceHelper.FindKey, and any output a path does not assign keeps whatever the caller passed
 * in. Shared helpers decode channel bit masks, area kinds, second counts and semicolon-separated
 * fields, and FormatCustomAlarmStr sends custom sub-types to private formatters. The class keeps
 * no state of its own, but a few formatters write back onto the DeviceModel or publish a
 * passenger-flow event.
 */
using System;
using System.Collections.Generic;
using NewClientWpf.Model;
using NewClientWpf.Data;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Util.Extensions;
using Prism.Events;
using CommonServiceLocator;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.PubStubEvents;

namespace NewClientWpf.Util
{
    public class FormatAlarm
    {
        #region 报警

        #region 报警类型

        /// <summary>
        /// 获取信号丢失报警信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetSignalLossAlarm(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            // Only the exact signal-loss code counts as a start; every other code routed here is
            // shown as an end. alarmInfo is never written, so the caller's value stays.
            string strType = string.Empty;
            if ((int)JT808_AlarmType.ALARM_TYPE_GPS_SIGNAL_LOSS == pAlarm.Alarm.AlarmType)  //信号丢失开始
            {
                strType = ResourceHelper.FindKey("AlarmStart");//"开始";
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd");//"结束"
            }
            alarmType = ResourceHelper.FindKey("AlarmTypeGpsSignalLoss")  /*GPS信号丢失*/ + " " + strType;
        }

        /// <summary>
        /// 自定义报警
        /// </summary>
        /// <param name="pAlarm"></param>
        /// <param name="nLength"></param>
        /// <param name="alarmType"></param>
        /// <param name="alarmInfo"></param>
        public static void GetUserDefineAlarm(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = string.Empty;
            if ((int)JT808_AlarmType.ALARM_TYPE_USERDEFINE == pAlarm.Alarm.AlarmType)  //自定义报警开始
            {
                strType = ResourceHelper.FindKey("AlarmStart");
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd");
            }
            alarmType = ResourceHelper.FindKey("AlarmTypeUsedefine") + " " + strType;
        }

        /// <summary>
        /// 获取IO报警信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetIOAlarm(GPSVehicleAlarm_S pAlarm, DeviceModel device, int ioIndex, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = string.Empty;
            string strIOName = string.Empty;


            // The configured name is used only when ioIndex falls inside device.IoNames. An
            // out-of-range index or an empty name falls back to a 1-based label; for example,
            // ioIndex 2 with no name gives IO_3.
            if (ioIndex < device.IoNames.Length)
            {
                strIOName += CommonHelper.GetIoName(device.IoNames, ioIndex);
            }

            if (string.IsNullOrEmpty(strIOName))
            {
                strIOName = string.Format("IO_{0}", ioIndex + 1);
            }
            // Any of the twelve per-input start codes marks a start, whichever input ioIndex
            // names. Every other code, including the matching end codes, is treated as an end.
            if ((int)JT808_AlarmType.ALARM_TYPE_IO1_START == pAlarm.Alarm.AlarmType ||
                (int)JT808_AlarmType.ALARM_TYPE_IO2_START == pAlarm.Alarm.AlarmType ||
                (int)JT808_AlarmType.ALARM_TYPE_IO3_START == pAlarm.Alarm.AlarmType ||
                (int)JT808_AlarmType.ALARM_TYPE_IO4_START == pAlarm.Alarm.AlarmType ||
                (int)JT808_AlarmType.ALARM_TYPE_IO5_START == pAlarm.Alarm.AlarmType ||
                (int)JT808_AlarmType.ALARM_TYPE_IO6_START == pAlarm.Alarm.AlarmType ||
                (int)JT808_AlarmType.ALARM_TYPE_IO7_START == pAlarm.Alarm.AlarmType ||
                (int)JT808_AlarmType.ALARM_TYPE_IO8_START == pAlarm.Alarm.AlarmType ||
                (int)JT808_AlarmType.ALARM_TYPE_IO9_START == pAlarm.Alarm.AlarmType ||
                (int)JT808_AlarmType.ALARM_TYPE_IO10_START == pAlarm.Alarm.AlarmType ||
                (int)JT808_AlarmType.ALARM_TYPE_IO11_START == pAlarm.Alarm.AlarmType ||
                (int)JT808_AlarmType.ALARM_TYPE_IO12_START == pAlarm.Alarm.AlarmType) //IO报警开始
            {
                strType = ResourceHelper.FindKey("AlarmStart");//"开始";
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd");//"结束"
            }

            // The input name goes into both outputs, so either column still identifies which input
            // raised the alarm.
            alarmType = strIOName + " " + strType;
            alarmInfo = strIOName;
        }

        /// <summary>
        /// 获取紧急按钮报警信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetUrgencyButtonAlarm(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = string.Empty;
            string strTime = string.Empty;
            // Only the start code can carry a duration; an end event shows the label and the end
            // text with nothing in between.
            if ((int)JT808_AlarmType.ALARM_TYPE_BUTTON_START == pAlarm.Alarm.AlarmType)  //紧急按钮报警开始
            {
                // Param[0] adds a duration only for the values 1 and 5, appended straight after
                // the label with no space. For example, Param[0]=5 gives label + "5" + minute unit
                // + " " + start text. Any other value adds nothing.
                if (1 == pAlarm.Alarm.Param[0])
                {
                    strTime = "1" + ResourceHelper.FindKey("UpGpsUint");//分钟
                }
                else if (5 == pAlarm.Alarm.Param[0])
                {
                    strTime = "5" + ResourceHelper.FindKey("UpGpsUint");//分钟
                }

                strType = ResourceHelper.FindKey("AlarmStart");
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd");
            }
            alarmType = ResourceHelper.FindKey("AlarmTypeUrgencyButton") /*紧急按钮*/ + strTime + " " + strType;
        }

        /// <summary>
        /// 获取震动报警信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetShakeAlarm(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = string.Empty;
            // Only the shake start code counts as a start. The axis detail below is built for both
            // start and end events.
            if ((int)JT808_AlarmType.ALARM_TYPE_SHAKE_START == pAlarm.Alarm.AlarmType)  //震动报警开始
            {
                strType = ResourceHelper.FindKey("AlarmStart");
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd");
            }

            alarmType =ResourceHelper.FindKey("AlarmTypeShake") /*震动报警*/ + " " + strType;

            var direction = ResourceHelper.FindKey("Direction");
            // AlarmInfo is an axis bit mask: bit 0 is x, bit 1 is y, bit 2 is z. Each axis adds
            // its letter with a trailing comma except z, so the comma is trimmed only when z is
            // absent. For example, 0x03 gives the Direction text plus "x,y", 0x05 gives "x,z" and
            // 0x07 gives "x,y,z".
            if ((pAlarm.Alarm.AlarmInfo & 0x01) > 0)
            {
                direction += "x,";
            }
            if ((pAlarm.Alarm.AlarmInfo & 0x02) > 0)
            {
                direction += "y,";
            }
            if ((pAlarm.Alarm.AlarmInfo & 0x04) > 0)
            {
                direction += "z";
            }
            else if (!string.IsNullOrEmpty(direction) && direction.EndsWith(","))
            {
                direction = direction.Remove(direction.Length-1,1);
            }
            alarmInfo = direction;
        }

        /// <summary>
        /// 获取停车超时报警信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetparkTooLongAlarm(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = string.Empty;
            if ((int)JT808_AlarmType.ALARM_TYPE_PARK_START == pAlarm.Alarm.AlarmType)  //停车超时报警开始
            {
                strType = ResourceHelper.FindKey("AlarmStart");
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd");
            }

            string strParkTooLongTime;
            string strParkLimitTime = string.Empty;
            // The elapsed parking time comes from Param[1] when it is non-zero, otherwise from
            // AlarmInfo. Either one is a second count; for example, 3725 renders as (01:02:05).
            if (0 != pAlarm.Alarm.Param[1])
            {
                strParkTooLongTime = ResourceHelper.FindKey("ParkLastTime") /*超时时间*/ + "(" + FormatSecond2String(pAlarm.Alarm.Param[1]) + ")";
            }
            else
            {
                strParkTooLongTime = ResourceHelper.FindKey("ParkLastTime") /*超时时间*/ + "(" + FormatSecond2String((int)pAlarm.Alarm.AlarmInfo) + ")";
            }

            // Param[0]=1 marks that Param[2] holds the configured limit in seconds, which is then
            // shown after the elapsed time. Otherwise the limit part stays empty and the detail
            // ends with the joining space.
            if (1 == pAlarm.Alarm.Param[0])//如果是设置的值
            {
                strParkLimitTime = ResourceHelper.FindKey("ParkSetupTime") + "(" + FormatSecond2String(pAlarm.Alarm.Param[2]) + ")";
            }
            alarmInfo = strParkTooLongTime + ' ' + strParkLimitTime;
            alarmType = ResourceHelper.FindKey("AlarmTypeParkTooLong")/*超时停车*/ + " " + strType;
        }

        #region 北斗报警信息

        /// <summary>
        /// Renders a second count as a clock string, and prefixes the day count above one day
        /// (86400 s). For example, 90061 gives 1.01:01:01 and 3725 gives 01:02:05. The backslashes
        /// are needed because custom TimeSpan formats accept ':' and '.' only as escaped literals.
        /// </summary>
        public static string FormatSecond2String(int nSecond)
        {
            TimeSpan ts = TimeSpan.FromSeconds(nSecond);
            string strFormat = nSecond > 86400 ? "d\\.hh\\:mm\\:ss" : "hh\\:mm\\:ss";
            return ts.ToString(strFormat);
        }

        /// <summary>
        /// 获取视频丢失信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetVideoLostAlarm(GPSVehicleAlarm_S pAlarm, int nLength, DeviceModel device, AlarmDetailModel alarmDetail, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            // Only the video-loss code counts as a start; any other code routed here is treated as
            // an end.
            if ((int)JT808_AlarmType.ALARM_TYPE_VIDEO_LOST == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart") /*开始*/;
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd") /*结束*/;
            }

            // DevChnType 1 selects the extended channel mask in Param[1]. Any other type decodes
            // the mask from AlarmInfo, or from Param[0] when the device has more than 16 channels
            // (see GetChannelString below).
            if (device.DevChnType == 1)
            {
                alarmInfo = GetExtChannelString(device, pAlarm.Alarm.Param[1]);
            }
            else
            {
                alarmInfo = GetChannelString(device, (int)pAlarm.Alarm.AlarmInfo, pAlarm.Alarm.Param[0]);
            }

            alarmType = ResourceHelper.FindKey("AlarmTypeVideoLost")/*视频丢失*/ + " " + strType;
        }

        /// <summary>
        /// Turns a channel bit mask into a comma-separated list of channel names, keeping only the
        /// channels the device has enabled. Devices with more than 16 channels take the mask from
        /// channel1078 instead of nChnInfo. For example, with 4 channels all enabled, mask 0b0101
        /// yields the names of channels 0 and 2 joined by one comma; a zero mask yields an empty
        /// string.
        /// </summary>
        public static string GetChannelString(DeviceModel device, int nChnInfo, int channel1078)
        {
            string strChannelInfo = string.Empty;
            int temChannel = device.ChannelNum > 16 ? channel1078 : nChnInfo;

            for (int i = 0; i < device.ChannelNum; i++)
            {
                if (device.ChannelEnable.ChannelEnable(i) && ((temChannel >> i) & 0x0001) == 1)
                {
                    string channel = CommonHelper.GetChannelName(device.Channels, i);
                    // The comma goes before every name except the first, so the list never starts
                    // or ends with a separator.
                    if (!string.IsNullOrEmpty(strChannelInfo))
                    {
                        strChannelInfo += ",";
                    }
                    strChannelInfo += channel;
                }
            }
            return strChannelInfo;
        }

        /// <summary>
        /// Decodes an extended channel mask without the enable check, so it names every channel
        /// whose bit is set, up to the device's channel count.
        /// </summary>
        public static string GetExtChannelString(DeviceModel device, int nChnInfo)
        {
            string strChannelInfo = string.Empty;
            int temChannel = nChnInfo;

            for (int i = 0; i < device.ChannelNum; i++)
            {
                // Stops after bit 31 because an int has only 32 bits and C# masks shift counts to
                // five bits, so i=32 would wrap round to bit 0 and repeat channel 1.
                if (i > 31)
                    break;
                if (((temChannel >> i) & 0x0001) == 1)
                {
                    string channel = CommonHelper.GetChannelName(device.Channels, i);
                    if (!string.IsNullOrEmpty(strChannelInfo))
                    {
                        strChannelInfo += ",";
                    }
                    strChannelInfo += channel;
                }
            }
            return strChannelInfo;
        }

        /// <summary>
        /// Unsigned variant used by the motion formatter. It has the same enable check, but an
        /// empty stored name falls back to a 1-based CH label; for example, channel index 3 with no
        /// name becomes CH4.
        /// </summary>
        public static string GetChannelString(DeviceModel device, uint nChnInfo)
        {
            string strChannelInfo = string.Empty;
            uint temChannel = nChnInfo;

            for (int i = 0; i < device.ChannelNum; i++)
            {
                if (device.ChannelEnable.ChannelEnable(i) && ((temChannel >> i) & 0x0001) == 1)
                {
                    string channel = string.IsNullOrEmpty(device.Channels[i]) ? "CH" + (i + 1) : device.Channels[i];
                    if (!string.IsNullOrEmpty(strChannelInfo))
                    {
                        strChannelInfo += ",";
                    }
                    strChannelInfo += channel;
                }
            }
            return strChannelInfo;
        }

        /// <summary>
        /// 获取视频遮挡信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetVideoMaskAlarm(GPSVehicleAlarm_S pAlarm, DeviceModel device, AlarmDetailModel alarmDetail, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            if ((int)JT808_AlarmType.ALARM_TYPE_VIDEO_MASK == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart") /*开始*/;
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd") /*结束*/;
            }

            // The channel source is chosen the same way as for video loss, from DevChnType and the
            // device's channel count.
            if (device.DevChnType == 1)
            {
                alarmInfo = GetExtChannelString(device, pAlarm.Alarm.Param[1]);
            }
            else
            {
                alarmInfo = GetChannelString(device, (int)pAlarm.Alarm.AlarmInfo, pAlarm.Alarm.Param[0]);
            }

            alarmType = ResourceHelper.FindKey("AlarmTypeVideoMask")/*视频遮挡*/ + " " + strType;
        }

        /// <summary>
        /// 获取门打开违规信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetDoorOpenLawlessAlarm(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            // Only the door-open code counts as a start; there is no detail, so alarmInfo keeps
            // the caller's value.
            if ((int)JT808_AlarmType.ALARM_TYPE_DOOR_OPEN_LAWLESS == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart") /*开始*/;
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd") /*结束*/;
            }
            alarmType = ResourceHelper.FindKey("AlarmTypeDoorOpenLawless")/*车门未关闭违规*/ + " " + strType;
        }

        /// <summary>
        /// 输入口密码错误
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetWrongPwdAlarm(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            // Only the wrong-password code counts as a start; alarmInfo is not written.
            if ((int)JT808_AlarmType.ALARM_TYPE_WRONG_PWD == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart") /*开始*/;
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd") /*结束*/;
            }
            alarmType = ResourceHelper.FindKey("AlarmTypeWrongPwd")/*输入口密码错误*/ + " " + strType;
        }

        /// <summary>
        /// 35.灭火器失效
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetFireLowlessAlarm(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            // Only this code counts as a start; like the other detail-free formatters here, it
            // sets alarmType alone.
            if ((int)JT808_AlarmType.ALARM_TYPE_FIRE_LOWLESS == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart") /*开始*/;
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd") /*结束*/;
            }
            alarmType = ResourceHelper.FindKey("AlarmTypeFireLowless")/*灭火器失效*/ + " " + strType;
        }

        /// <summary>
        /// 温度范围预警
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetTemperatorAlarm(GPSVehicleAlarm_S pAlarm, int nLength, int g_TemperatureUnit, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            string strInfo = "";
            // Only the start event carries readings. An end event writes an empty alarmInfo and
            // gets the end suffix.
            if ((int)JT808_AlarmType.ALARM_TYPE_TEMPERATOR == pAlarm.Alarm.AlarmType)
            {
                // Param values are hundredths of a degree Celsius. Param[0] is the value shown
                // with the reason, and Param[1] and Param[2] are shown as the lowest and highest
                // limits. For example, 2550 becomes 25.50.
                double param0 = pAlarm.Alarm.Param[0] / 100.0;
                double param1 = pAlarm.Alarm.Param[1] / 100.0;
                double param2 = pAlarm.Alarm.Param[2] / 100.0;
                // Unit 1 converts to Fahrenheit with F = C * 1.8 + 32, so 25.50 becomes 77.90. A
                // raw zero is left at 0 instead of becoming 32, and the check uses the raw Param
                // value.
                if (g_TemperatureUnit == 1)
                {
                    if (pAlarm.Alarm.Param[0] != 0)
                    {
                        param0 = param0 * 1.8f + 32;
                    }
                    if (pAlarm.Alarm.Param[1] != 0)
                    {
                        param1 = param1 * 1.8f + 32;
                    }

                    if (pAlarm.Alarm.Param[2] != 0)
                    {
                        param2 = param2 * 1.8f + 32;
                    }
                }

                strType = ResourceHelper.FindKey("AlarmStart") /*开始*/;

                string deviceType = "";
                // AlarmInfo names the sensor location: 0, 1 and 2 each select a label, and any
                // other value leaves the label empty.
                if (pAlarm.Alarm.AlarmInfo == 0)
                {
                    deviceType = ResourceHelper.FindKey("TemperatorDevice");
                }
                else if (1 == pAlarm.Alarm.AlarmInfo)
                {
                    deviceType = ResourceHelper.FindKey("TemperatorCoach");
                }
                else if (2 == pAlarm.Alarm.AlarmInfo)
                {
                    deviceType = ResourceHelper.FindKey("TemperatorMoter");
                }

                // Unit 1 picks the Fahrenheit text and any other value picks Celsius, matching the
                // conversion above.
                string unitStr = g_TemperatureUnit == 1 ? ResourceHelper.FindKey("DlgMotionUnitDf") : ResourceHelper.FindKey("DlgMotionUnitDc");

                string reasonStr = "";
                // The reason compares the value with the lowest limit: below it reads as low and
                // otherwise as high. When the two are within 0.001 no reason is given. For
                // example, 18.00 against a limit of 20.00 gives the low text.
                if (Math.Abs(param0 - param1) > 0.001)
                {
                    reasonStr = param0 < param1 ? ResourceHelper.FindKey("AlarmTypeTemperatureLow") : ResourceHelper.FindKey("AlarmTypeTemperatureHigh");
                }

                // Each {n:f2} prints two decimals followed by the unit text, so a value of 25.5
                // appears as 25.50.
                strInfo = string.Format("{0} {1}:{2:f2}{3}, {4}:{5:f2}{6}, {7}:{8:f2}{9}",
                    deviceType,
                    reasonStr,
                    param0, unitStr,
                    ResourceHelper.FindKey("TemperatureLowest"),
                    param1, unitStr,
                    ResourceHelper.FindKey("TemperatureHighest"),
                    param2, unitStr
                    );



            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd") /*结束*/;
            }
            alarmInfo = strInfo;
            alarmType = ResourceHelper.FindKey("AlarmTypeTemperator") /*温度范围预警*/ + " " + strType;
        }

        /// <summary>
        /// 硬盘录像机故障
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetDiskErrAlarm(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            string temp = "";
            // Only the disk-error code counts as a start; the storage detail below is built for
            // both cases.
            if ((int)JT808_AlarmType.ALARM_TYPE_DISK_ERR == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart") /*开始*/;
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd") /*结束*/;
                // For end events, the storage type code is shifted right one bit before the switch
                // below reads it, so an end code of 4 is read as 2 (disk). A positive Param[0] is
                // then appended inside the parentheses after the storage type name.
                pAlarm.Alarm.AlarmInfo = (short)(pAlarm.Alarm.AlarmInfo >> 1);
                if (pAlarm.Alarm.Param != null && pAlarm.Alarm.Param[0] > 0)
                {
                    temp = pAlarm.Alarm.Param[0].ToString();
                }
            }

            string strDiskErr = "";
            // Case order does not matter in C#, so the default placed in the middle only catches
            // unlisted values such as 6 to 9, which leave the detail empty. Code 10 ignores the
            // appended number and decodes Param[0] as a disk error mask instead.
            switch (pAlarm.Alarm.AlarmInfo) //0、1标识SD卡，2标识磁盘，3标识SSD卡，4标识HDD+SD，5标识双存储，10标识JT1078存储
            {
                case 0:
                case 1:
                    strDiskErr = ResourceHelper.FindKey("AlarmHardType") + "(" + ResourceHelper.FindKey("AlarmSDCard") + temp + ")";

                    break;
                case 2:
                    strDiskErr = ResourceHelper.FindKey("AlarmHardType") + "(" + ResourceHelper.FindKey("AlarmDisk") + temp + ")";

                    break;
                case 3:
                    strDiskErr = ResourceHelper.FindKey("AlarmHardType") + "(" + ResourceHelper.FindKey("AlarmSSD") + temp + ")";

                    break;
                case 4:
                    strDiskErr = ResourceHelper.FindKey("AlarmHardType") + "(" + ResourceHelper.FindKey("GpsDiskTypeHDDSD") + temp + ")";

                    break;
                default:
                    break;
                case 10:
                    // The Param null check guards the mask read; if Param is null, code 10 leaves
                    // the detail empty.
                    if (pAlarm.Alarm.Param != null)
                    {
                        var currPosi = pAlarm.Alarm.Param[0];
                        strDiskErr = ResourceHelper.FindKey("AlarmHardType") + "(" + ResourceHelper.FindKey("AlarmJt1078Disk") + ")," + GetJt1078DiskError(currPosi);
                    }

                    break;
                case 5:
                    //双存储
                    strDiskErr = ResourceHelper.FindKey("AlarmHardType") + "(" + ResourceHelper.FindKey("GpsDiskTypeMirror") + temp + ")";
                    break;
            }


            alarmInfo = strDiskErr;
            alarmType = ResourceHelper.FindKey("AlarmTypeDiskErr")/*硬盘录像机故障*/ + " " + strType;
        }

        /// <summary>
        /// 获取JT1078磁盘错误列表
        /// </summary>
        /// <param name="errorMask"></param>
        /// <returns></returns>
        public static string GetJt1078DiskError(int errorMask)
        {
            // Bits 0 to 11 of errorMask flag main disks numbered 1 to 12, and bits 12 to 15 flag
            // disks of the DisasterDisk group numbered 1 to 4. Each group's label appears only
            // when one of its bits is set. For example, 0x1005 sets bits 0, 2 and 12, giving the
            // main label + "1,3" and then the second label + "1".
            string strDiskErr = string.Empty;
            string text = string.Empty;
            for (int i = 0; i < 12; i++)
            {
                if (((errorMask >> i) & 0x0001) == 1)
                {
                    if (string.IsNullOrEmpty(text))
                    {
                        strDiskErr = ResourceHelper.FindKey("AlarmJt1078MainDisk");
                        text += i + 1;
                    }
                    else
                    {
                        text += ("," + (i + 1));
                    }
                }
            }
            strDiskErr += text;
            // The number list is cleared so the second group starts its own comma rule; its label
            // is appended to whatever the first group produced.
            text = "";
            for (int i = 12; i < 16; i++)
            {
                if (((errorMask >> i) & 0x0001) == 1)
                {
                    if (string.IsNullOrEmpty(text))
                    {
                        strDiskErr += ResourceHelper.FindKey("AlarmJt1078DisasterDisk");
                        text += i - 11;
                    }
                    else
                    {
                        text += ("," + (i - 11));
                    }
                }
            }

            strDiskErr += text;

            return strDiskErr;
        }

        /// <summary>
        /// 速度报警
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetOverSpeedAlarm(GPSVehicleAlarm_S pAlarm, int nLength, int speedUnit, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            // AlarmInfo picks the sub-kind: 0 is over speed, 1 low speed, 3 fence marker, and 8
            // and 9 are the rainy-weather over and low speed. Any other value leaves alarmType
            // empty and alarmInfo as passed.
            string strAlarmPoint = ResourceHelper.FindKey("AlarmMarkerTypeDesc");
            if ((int)JT808_AlarmType.ALARM_TYPE_OVER_SPEED == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart") /*开始*/;

            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd"); /*结束*/
            }

            string temp = "";
            // Param[0] to Param[2] hold speeds in hundredths: current speed, lowest limit and
            // highest limit. For example, 8050 is passed on as 80.5. Over-speed cases print the
            // highest limit and low-speed cases print the lowest.
            string speedStr = CommonHelper.GetSpeedWithUnit(pAlarm.Alarm.Param[0] / 100.0);
            string lowestStr = CommonHelper.GetSpeedWithUnit(pAlarm.Alarm.Param[1] / 100.0);
            string maxStr = CommonHelper.GetSpeedWithUnit(pAlarm.Alarm.Param[2] / 100.0);
            var unitStr = CommonHelper.GetSpeedUnit(speedUnit);
            if (pAlarm.Alarm.AlarmInfo == 0)
            {
                temp = ResourceHelper.FindKey("EventTypeOverSpeed") + " " + strType;

                alarmInfo = ResourceHelper.FindKey("EventTypeOverSpeed") + "," +
                            ResourceHelper.FindKey("SpeedThreshold") /*阈值*/ + ":" + maxStr + "," +
                            ResourceHelper.FindKey("DescSpeedAlarm") /*报警值，当前速度*/+ ":" + speedStr;


            }
            else if (pAlarm.Alarm.AlarmInfo == 1)
            {
                temp = ResourceHelper.FindKey("EventTypeLowSpeed") + " " + strType;

                alarmInfo = ResourceHelper.FindKey("EventTypeLowSpeed") + "," +
                            ResourceHelper.FindKey("SpeedThreshold") /*阈值*/ + ":" + lowestStr + "," +
                            ResourceHelper.FindKey("DescSpeedAlarm") /*报警值，当前速度*/+ ":" + speedStr;
            }
            else if (pAlarm.Alarm.AlarmInfo == 3)
            {
                temp = ResourceHelper.FindKey("EventTypeOverSpeed") + " " + strType;
                alarmInfo = strAlarmPoint;

                if ((int)JT808_AlarmType.ALARM_TYPE_OVER_SPEED == pAlarm.Alarm.AlarmType)
                {
                    // In the fence case Param[0] is reused as the marker shape: 0 point, 1 circle,
                    // 2 rectangle, 3 polygon, 4 line. The shape text is added only for the start
                    // code.
                    var markType = pAlarm.Alarm.Param[0];
                    if (markType == 0)
                    {
                        alarmInfo += ResourceHelper.FindKey("AlarmPointMarker");
                    }
                    else if (markType == 1)
                    {
                        alarmInfo += ResourceHelper.FindKey("AlarmCircleMarker");
                    }
                    else if (markType == 2)
                    {
                        alarmInfo += ResourceHelper.FindKey("AlarmRectMarker");
                    }
                    else if (markType == 3)
                    {
                        alarmInfo += (ResourceHelper.FindKey("AlarmPolygonMarker"));
                    }
                    else if (markType == 4)
                    {
                        alarmInfo += (ResourceHelper.FindKey("AlarmLineMarker"));
                    }
                }

                // A positive shape code appends the fence name looked up by the id in Param[1]. If
                // the lookup returns null, the null-conditional and ?? operators turn it into an
                // empty name.
                if (pAlarm.Alarm.Param[0] > 0)
                {
                    alarmInfo += ",";
                    string fenceName = FenceHelper.Instance.GetFence((uint)pAlarm.Alarm.Param[1])?.MarkerName ?? "";
                    alarmInfo += ResourceHelper.FindKey("AlarmTypeFenceNameTip")+ fenceName;
                }
            }
            else if (pAlarm.Alarm.AlarmInfo == 8) //雨天超速
            {
                temp = ResourceHelper.FindKey("EventTypeRainyOverSpeed") + " " + strType;

                alarmInfo = ResourceHelper.FindKey("EventTypeRainyOverSpeed") + "," +
                            ResourceHelper.FindKey("SpeedThreshold") /*阈值*/ + ":" + maxStr + "," +
                            ResourceHelper.FindKey("DescSpeedAlarm") /*报警值，当前速度*/+ ":" + speedStr;

            }
            else if (pAlarm.Alarm.AlarmInfo == 9) //雨天低速
            {
                temp = ResourceHelper.FindKey("EventTypeRainyLowSpeed") + " " + strType;

                alarmInfo = ResourceHelper.FindKey("EventTypeRainyLowSpeed") + "," +
                            ResourceHelper.FindKey("SpeedThreshold") /*阈值*/ + ":" + lowestStr + "," +
                            ResourceHelper.FindKey("DescSpeedAlarm") /*报警值，当前速度*/+ ":" + speedStr;
            }

            alarmType = temp;
        }

        /// <summary>
        /// 获取夜间驾驶报警信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetNightDrivingAlarm(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            if ((int)JT808_AlarmType.ALARM_TYPE_NIGHT_DRIVING == pAlarm.Alarm.AlarmType)
            {

                strType = ResourceHelper.FindKey("AlarmStart"); //"开始";

            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd"); //"结束"
            }
            alarmType = ResourceHelper.FindKey("ArmSetupNightDriving") /*设置夜间驾驶*/ + " " + strType;
        }

        /// <summary>
        /// 获取聚集报警信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetGatheringAlarm(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            string temp = "";
            if ((int)JT808_AlarmType.ALARM_TYPE_GATHERING == pAlarm.Alarm.AlarmType)
            {

                strType = ResourceHelper.FindKey("AlarmStart") /*开始*/;
                // Details appear only when Param[0] is 1, and that same value is printed as the
                // period in minutes. The start text also adds the device count from Param[1], and
                // the end text omits it.
                if (pAlarm.Alarm.Param[0] == 1)
                {
                    temp = string.Format("{0}({1}{2}),{3}({4})", ResourceHelper.FindKey("DescSpeedTime") /*定时周期*/, pAlarm.Alarm.Param[0], ResourceHelper.FindKey("UpGpsUint") /*分钟*/,
                        ResourceHelper.FindKey("AlarmTypeDevNum") /*设备数*/, pAlarm.Alarm.Param[1]);
                }

            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd") /*结束*/;
                if (pAlarm.Alarm.Param[0] == 1)
                {
                    temp = string.Format("{0}({1}{2})", ResourceHelper.FindKey("DescSpeedTime") /*定时周期*/, pAlarm.Alarm.Param[0], ResourceHelper.FindKey("UpGpsUint") /*分钟*/);
                }

            }
            alarmInfo = temp;
            alarmType = ResourceHelper.FindKey("AlarmTypeGathering")/*聚集区域*/ + " " + strType;
        }

        /// <summary>
        /// 获取UPS断电信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetUSPCut(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            // Unlike the earlier formatters, only the two UPS-cut codes set a suffix. Any other
            // code leaves it empty, so alarmType ends with the label and a bare space.
            if ((int)JT808_AlarmType.ALARM_TYPE_UPS_CUT == pAlarm.Alarm.AlarmType)
            {

                strType = ResourceHelper.FindKey("AlarmStart"); //"开始";
            }
            else if ((int)JT808_AlarmType.ALARM_TYPE_UPS_CUT_END == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmEnd"); //"结束"
            }
            alarmType = ResourceHelper.FindKey("AlarmTypeUpsCut") /*UPS断电*/ + " " + strType;
        }

        /// <summary>
        /// 获取UPS断电信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetUSPLost(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            // As with the UPS-cut formatter, a code that is neither the lost nor the lost-end code
            // leaves the suffix empty.
            if ((int)JT808_AlarmType.ALARM_TYPE_UPS_LOST == pAlarm.Alarm.AlarmType)
            {

                strType = ResourceHelper.FindKey("AlarmStart"); //"开始";
            }
            else if ((int)JT808_AlarmType.ALARM_TYPE_UPS_LOST_END == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmEnd"); //"结束"
            }
            alarmType = ResourceHelper.FindKey("AlarmTypeUpsLost") + " " + strType;
        }

        /// <summary>
        /// 获取湿度报警信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetHumidity(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strAtStart = ResourceHelper.FindKey("AlarmStart"); //"开始";
            string strAtEnd = ResourceHelper.FindKey("AlarmEnd"); //"结束"

            string generalStr = ResourceHelper.FindKey("AlarmTypeHuimidity"); //"湿度报警"
            string generalDescStr = ResourceHelper.FindKey("AlarmTypeHuimidityDesc");
            string strType = "";
            string humidityStr = "";
            // Only the two humidity codes set the suffix; the detail is built for both.
            if ((int)JT808_AlarmType.ALARM_TYPE_HUIMIDITY_START == pAlarm.Alarm.AlarmType)
            {
                strType = strAtStart;
            }
            else if ((int)JT808_AlarmType.ALARM_TYPE_HUIMIDITY_END == pAlarm.Alarm.AlarmType)
            {
                strType = strAtEnd;
            }

            alarmType = generalStr + " " + strType;

            // Param[1] and Param[2] are hundredths. The localized template receives Param[2] as
            // {0} and Param[1] as {1}; for example, Param[2]=6550 fills {0} with 65.5.
            double param1 = pAlarm.Alarm.Param[1] / 100.0;
            double param2 = pAlarm.Alarm.Param[2] / 100.0;

            humidityStr = string.Format(generalDescStr, param2, param1);
            alarmInfo = humidityStr;
        }
        #endregion

        /// <summary>
        /// 获取硬盘过温信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetHddHighTemp(GPSVehicleAlarm_S pAlarm, int nLength, int temperatureUnit, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            if ((int)JT808_AlarmType.ALARM_TYPE_HARD_DISK_HIGH_TEMP == pAlarm.Alarm.AlarmType)
            {

                strType = ResourceHelper.FindKey("AlarmStart"); //"开始";
            }
            else if ((int)JT808_AlarmType.ALARM_TYPE_HARD_DISK_HIGH_TEMP_END == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmEnd"); //"结束"
            }

            string strHardType = ResourceHelper.FindKey("AlarmDisk")/*硬盘*/;
            string strDiskErr = "";
            // Param[0] names the storage type. Codes 0 to 3 get a leading comma, 4 and 5 do not,
            // and an unlisted code leaves the text empty.
            switch (pAlarm.Alarm.Param[0]) //0、1标识SD卡，2标识磁盘，3标识SSD卡，4标识HDD+SD，5标识双存储
            {
                case 0:
                case 1:
                    strDiskErr = "," + ResourceHelper.FindKey("AlarmHardType") + "(" + ResourceHelper.FindKey("AlarmSDCard") + ")";

                    break;
                case 2:
                    strDiskErr = "," + ResourceHelper.FindKey("AlarmHardType") + "(" + ResourceHelper.FindKey("AlarmDisk") + ")";

                    break;
                case 3:
                    strDiskErr = "," + ResourceHelper.FindKey("AlarmHardType") + "(" + ResourceHelper.FindKey("AlarmSSD") + ")";

                    break;
                case 4:
                    strDiskErr = ResourceHelper.FindKey("AlarmHardType") + "(" + ResourceHelper.FindKey("GpsDiskTypeHDDSD") + ")";

                    break;
                case 5:
                    strDiskErr = ResourceHelper.FindKey("AlarmHardType") + "(" + ResourceHelper.FindKey("GpsDiskTypeMirror") + ")";

                    break;
                default:
                    break;
            }
            // Param[1] is a whole-degree Celsius reading with no scaling. With unit 1 it becomes
            // Fahrenheit, so 50 gives 122.00, while zero stays 0.00.
            float temperature = pAlarm.Alarm.Param[1];
            string temperatureUnitStr = ResourceHelper.FindKey("DlgMotionUnitDc");
            if (temperatureUnit == 1)
            {// 当前单位是华氏度
                temperatureUnitStr = ResourceHelper.FindKey("DlgMotionUnitDf");
                if (pAlarm.Alarm.Param[1] != 0)
                {
                    temperature = temperature * 1.8f + 32;
                }
            }
            alarmInfo = strHardType + " " + strDiskErr + " " + ResourceHelper.FindKey("AlarmTemperature") + "(" + temperature.ToString("f2") + " " + temperatureUnitStr + ")";
            alarmType = ResourceHelper.FindKey("AlarmTypeHddHighTemperature")/*硬盘过温预警*/ + " " + strType;
        }

        /// <summary>
        /// 获取设防开前仓盖信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetBeBoOpened(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            // Only the two front-cover codes set the suffix; other codes leave it empty.
            if ((int)JT808_AlarmType.ALARM_TYPE_BE_BO_OPEN == pAlarm.Alarm.AlarmType)
            {

                strType = ResourceHelper.FindKey("AlarmStart"); //"开始";
            }
            else if ((int)JT808_AlarmType.ALARM_TYPE_BE_BO_OPEN_END == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmEnd"); //"结束"
            }
            alarmType = ResourceHelper.FindKey("AlarmTypeBeforeBoardOpened") /*设防开前仓盖*/ + " " + strType;
        }

        /// <summary>
        /// 获取设备关机
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetTurnOff(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            // Shutdown has no start or end form and no detail, so alarmInfo is left as passed.
            alarmType = ResourceHelper.FindKey("AlarmTypeTurnOff")/*设备关机*/;
        }


        /// <summary>
        /// 获取硬盘空间不足预警
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetDiskSpace(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            if ((int)JT808_AlarmType.ALARM_TYPE_DISK_SPACE == pAlarm.Alarm.AlarmType)
            {
                //AlarmInfo:类型0~7，0对应磁盘1，7对应磁盘8
                //Param[0]: 0、1标识SD卡，2标识磁盘，3标识SSD卡，4标识HDD+SD，5标识双存储
                //Param[1] :磁盘总容量MB
                //Param[2] :磁盘剩余容量MB
                strType = ResourceHelper.FindKey("AlarmStart"); //"开始";
            }
            else if ((int)JT808_AlarmType.ALARM_TYPE_DISK_SPACE_END == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmEnd"); //"结束"
            }
            alarmType = ResourceHelper.FindKey("AlarmDefectDisk") + " " + strType;
            // AlarmInfo is a zero-based disk index, so 0 is shown as disk 1 and 7 as disk 8.
            string strDisk = string.Format("{0}{1}", ResourceHelper.FindKey("CmsGpsDisk"), pAlarm.Alarm.AlarmInfo + 1);
            string strDiskType = "";
            // Param[0] codes 0 to 5 pick a storage type. Any other value leaves the type empty,
            // but the surrounding commas are still written.
            switch (pAlarm.Alarm.Param[0])
            {
                case 0:
                case 1:
                    strDiskType = string.Format("{0}({1})", ResourceHelper.FindKey("AlarmHardType"),
                        ResourceHelper.FindKey("CmsGpsSD"));
                    break;
                case 2:
                    strDiskType = string.Format("{0}({1})", ResourceHelper.FindKey("AlarmHardType"),
                        ResourceHelper.FindKey("CmsGpsDisk"));
                    break;
                case 3:
                    strDiskType = string.Format("{0}({1})", ResourceHelper.FindKey("AlarmHardType"),
                        ResourceHelper.FindKey("CmsGpsSSD"));
                    break;
                case 4:
                    strDiskType = string.Format("{0}({1})", ResourceHelper.FindKey("AlarmHardType"),
                        ResourceHelper.FindKey("GpsDiskTypeHDDSD"));
                    break;
                case 5:
                    strDiskType = string.Format("{0}({1})", ResourceHelper.FindKey("AlarmHardType"),
                        ResourceHelper.FindKey("GpsDiskTypeMirror"));
                    break;
            }
            // Param[1] (total) and Param[2] (remaining) are already in MB and are printed
            // unchanged.
            string strMaxCap = string.Format("{0}({1}MB)", ResourceHelper.FindKey("DevInfoStAllCapacity"), pAlarm.Alarm.Param[1]);
            string strSurplusCap = string.Format("{0}({1}MB)", ResourceHelper.FindKey("DevInfoStSurCapacity"), pAlarm.Alarm.Param[2]);
            alarmInfo = strDisk + "," + strDiskType + "," + strMaxCap + "," + strSurplusCap;
        }

        /// <summary>
        /// 获取Sim卡信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetSimLost(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            // Only the SIM-lost and SIM-lost-end codes set the suffix.
            if ((int)JT808_AlarmType.ALARM_TYPE_SIM_LOST == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart");
            }
            else if ((int)JT808_AlarmType.ALARM_TYPE_SIM_LOST_END == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmEnd");
            }
            alarmType = ResourceHelper.FindKey("AlarmSimLost") + " " + strType;
        }

        /// <summary>
        /// 获取无录像报警
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetNoRecord(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            if ((int)JT808_AlarmType.ALARM_TYPE_NO_RECORD == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart");
            }
            else if ((int)JT808_AlarmType.ALARM_TYPE_NO_RECORD_END == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmEnd");
            }
            alarmType = ResourceHelper.FindKey("AlarmTypeNoRecord") + " " + strType;
        }

        /// <summary>
        /// Mirror no-record alarm: only its own start and end codes set the suffix, and other codes
        /// leave it empty.
        /// </summary>
        public static void GetMirrorNoRecord(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            if ((int)JT808_AlarmType.ALARM_TYPE_MIRROR_NO_RECORD == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart");
            }
            else if ((int)JT808_AlarmType.ALARM_TYPE_MIRROR_NO_RECORD_END == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmEnd");
            }
            alarmType = ResourceHelper.FindKey("AlarmTypeMirrorNoRecord") + " " + strType;
        }

        /// <summary>
        /// 超出警戒范围报警
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetBeyondBoundsAlarm(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            string strInfo = "";
            if ((int)JT808_AlarmType.ALARM_TYPE_BEYOND_BOUNDS == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart");

                string temp;
                // AlarmInfo 0 selects the inbound description and any other value the outbound
                // one. Param[0] is printed as the bounds number, and end events write an empty
                // detail.
                if (pAlarm.Alarm.AlarmInfo == 0)
                {
                    temp = ResourceHelper.FindKey("DescBeyondBoundsInt");
                }
                else
                {
                    temp = ResourceHelper.FindKey("DescBeyondBoundsOut");
                }
                strInfo = string.Format("{0}, {1}: {2}", temp, ResourceHelper.FindKey("DescBeyondBoundsNo"), pAlarm.Alarm.Param[0]);
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd");
            }
            alarmInfo = strInfo;
            alarmType = ResourceHelper.FindKey("AlarmTypeBeyondBounds") + " " + strType;
        }

        /// <summary>
        /// 获取车门异常信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetDoorAbnormalAlarm(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            if ((int)JT808_AlarmType.ALARM_TYPE_DOOR_ABNORMAL == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart");
                string temp = string.Empty;
                // AlarmInfo 0, 1 and 2 each pick a description, and any other start value writes
                // an empty string. End events leave alarmInfo untouched.
                if (pAlarm.Alarm.AlarmInfo == 0)
                {
                    temp = ResourceHelper.FindKey("DescDoorAbnormal1");
                }
                else if (1 == pAlarm.Alarm.AlarmInfo)
                {
                    temp = ResourceHelper.FindKey("DescDoorAbnormal2");
                }
                else if (2 == pAlarm.Alarm.AlarmInfo)
                {
                    temp = ResourceHelper.FindKey("DescDoorAbnormal3");
                }
                alarmInfo = temp;
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd");
            }
            alarmType = ResourceHelper.FindKey("AlarmTypeDoorAbnormal") + " " + strType;
        }

        /// <summary>
        /// 获取设备上线下线信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetOnlineAlarm(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            // Online and offline use separate labels with no start/end suffix. Every code other
            // than the online one is shown as offline.
            if ((int)JT808_AlarmType.ALARM_TYPE_DEV_ONLINE == pAlarm.Alarm.AlarmType)
            {
                alarmType = ResourceHelper.FindKey("AlarmTypeDevOnline");
            }
            else
            {
                alarmType = ResourceHelper.FindKey("AlarmTypeDisonline");
            }
        }

        public static void GetMotionAlarm(GPSVehicleAlarm_S pAlarm, int nLength, DeviceModel device, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            string strChannel = "";

            // Both branches decode AlarmInfo as an unsigned channel mask, so the channel list
            // appears for start and end alike.
            if ((int)JT808_AlarmType.ALARM_TYPE_MOTION_DETECTION == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart");
                strChannel = GetChannelString(device, (uint)pAlarm.Alarm.AlarmInfo);
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd");
                strChannel = GetChannelString(device, (uint)pAlarm.Alarm.AlarmInfo);
            }
            alarmInfo = strChannel;
            alarmType = ResourceHelper.FindKey("AlarmTypeMotionDetect") + " " + strType;
        }

        /// <summary>
        /// 加油减油报警
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetOilAlarm(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            string alarmStart = "";
            string alarmReason = "";
            string strOilYouliang = "";
            // Adding oil and its abnormal variant share labels, as do the still and still-abnormal
            // codes; other codes leave both labels empty. strType stays empty here, so alarmType
            // is the reason text followed by a space.
            switch (pAlarm.Alarm.AlarmType)
            {
                case (int)JT808_AlarmType.ALARM_ADD_OIL:  //gps油量信息，加油不算异常，不计入报警
                    alarmReason = ResourceHelper.FindKey("ArmSetupAddOil");
                    alarmStart = ResourceHelper.FindKey("EventTypeRefuel");
                    break;
                case (int)JT808_AlarmType.ALARM_ADD_ABNORMAL_OIL:
                    alarmReason = ResourceHelper.FindKey("ArmSetupAddOil");
                    alarmStart = ResourceHelper.FindKey("EventTypeRefuel");
                    break;
                case (int)JT808_AlarmType.ALARM_STILL_OIL:
                    alarmReason = ResourceHelper.FindKey("ArmSetupDecOil");
                    alarmStart = ResourceHelper.FindKey("EventTypeStill");
                    break;
                case (int)JT808_AlarmType.ALARM_STILL_ABNORMAL_OIL:
                    alarmReason = ResourceHelper.FindKey("ArmSetupDecOil");
                    alarmStart = ResourceHelper.FindKey("EventTypeStill");
                    break;
            }

            //结束油量为 pAlarm.Alarm.AlarmInfo
            strOilYouliang = ResourceHelper.FindKey("EventTypeAlarmOilBegin") + ":" + FormatYouliang2String(pAlarm.Alarm.Param[0]) + ", " + alarmStart + ":" + FormatYouliang2String(pAlarm.Alarm.AlarmInfo);
            // The detail pairs the starting level from Param[0] with the ending level from
            // AlarmInfo, both in hundredths. For example, Param[0]=4520 and AlarmInfo=3010 read as
            // 45.20 and 30.10.
            alarmInfo = strOilYouliang;
            alarmType = alarmReason + " " + strType;
        }

        /// <summary>
        /// Divides by 100 and prints two decimals plus the volume unit text; for example, 1234
        /// becomes 12.34.
        /// </summary>
        private static string FormatYouliang2String(int uiYouLiang)
        {
            double fOilCount = uiYouLiang / 100.0;
            return fOilCount.ToString("f2") + " " + ResourceHelper.FindKey("DlgTrackDecalitre");
        }

        /// <summary>
        /// 获取疲劳驾驶信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetFatigueAlarm(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            string alarmReason = "";
            string strFatigueInfo = "";
            if ((int)JT808_AlarmType.ALARM_TYPE_FATIGUE_DRIVING == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart") /*开始*/;
                // Param[0]=1 marks the extended layout. There the detail code sits in Param[1] and
                // is shown only when AlarmInfo is 1. Otherwise AlarmInfo itself is the detail
                // code. Start and end events decode the same way.
                if (pAlarm.Alarm.Param[0] == 1)
                {
                    if (pAlarm.Alarm.AlarmInfo == 1)
                    {
                        strFatigueInfo = GetFatigueAlarmString(pAlarm.Alarm.Param[1]);
                    }
                }
                else
                {
                    strFatigueInfo = GetFatigueAlarmString(pAlarm.Alarm.AlarmInfo);
                }

            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd") /*结束*/;
                if (pAlarm.Alarm.Param[0] == 1)
                {
                    if (pAlarm.Alarm.AlarmInfo == 1)
                    {
                        strFatigueInfo = GetFatigueAlarmString(pAlarm.Alarm.Param[1]);
                    }
                }
                else
                {
                    strFatigueInfo = GetFatigueAlarmString(pAlarm.Alarm.AlarmInfo);
                }
            }
            alarmInfo = strFatigueInfo;
            // The category label depends only on AlarmInfo. The listed values pick the fatigue,
            // unusual-behaviour or Adas label, and any other value falls back to the fatigue
            // label.
            switch (pAlarm.Alarm.AlarmInfo)
            {
                case 0: //主动安全疲劳驾驶报警
                case 1:
                case 2:
                case 3:
                case 4:
                case 8:
                case 82:
                    alarmReason = ResourceHelper.FindKey("AlarmTypeFatigue");
                    break;
                case 5: //主动安全异常驾驶行为报警
                case 6:
                case 7:
                case 80:
                case 81:
                case 170:
                    alarmReason = ResourceHelper.FindKey("AlarmTypeFatigueUnusual");
                    break;
                case 83: //主动安全报警
                case 84:
                case 85:
                case 86:
                case 87:
                case 88:
                case 89:
                    alarmReason = ResourceHelper.FindKey("AlarmTypeFatigueAdas");
                    break;
                default:
                    alarmReason = ResourceHelper.FindKey("AlarmTypeFatigue");
                    break;
            }

            alarmType = alarmReason + " " + strType;
        }

        /// <summary>
        /// Maps a JT808_FatigueType detail code to its localized text. An unlisted code falls back
        /// to the first fatigue text instead of an empty string.
        /// </summary>
        private static string GetFatigueAlarmString(int alarmInfo)
        {
            string strFatigueInfo = string.Empty;
            switch (alarmInfo)//主动安全疲劳驾驶
            {
                case (int)JT808_FatigueType.FATIGUE_EVENT_ONEHOUR:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueType0");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_TWOHOUR:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueType1");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_THREEHOUR:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueType2");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_FOURHOUR:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueType3");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_FIVEHOUR:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueType4");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_POSSIBLE_SMOKE:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueType5");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_POSSIBLE_DRINK:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueType6");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_HOLD_PHONE:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueType7");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_NO_DRIVER:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueType8");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_FAKE_DRIVER:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueType9");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_FATIGUE_DRIVING:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueTypeA");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_SPEED_LIMIT_OVER:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueTypeB");
                    break;
                //主动安全异常驾驶行为
                case (int)JT808_FatigueType.FATIGUE_EVENT_SECOND_DRIVER:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueType50");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_OUT_OF_PARK_POSITION:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueType51");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_ABARA_SPEED:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueType52");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_UNSTABLE_SPEED_TOO_QUICK:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueType53");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_UNSTABLE_SPEED_TOO_SLOW:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueType54");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_PICK_UP_HANCH:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueType55");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_SPEED_RADICAL_TOO_LOW:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueType56");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_FAMINESS_DRIVING:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueType57");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_NEED_REFUEL:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueType58");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_20_SPEED_LIMIT_OVER:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueType59");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_SUPER_SPEED_ALARM:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueTypeAA");
                    break;
                //主动安全报警
                case (int)JT808_FatigueType.FATIGUE_EVENT_VANISHING:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueTypeB0");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_PASSING_COLLISION:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueTypeB1");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_FRONT_COLLISION:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueTypeB2");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_DWMS_FACEDETECT_FAILED:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueTypeB3");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_DOOR_ABNORMAL:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueTypeB4");
                    break;
                case (int)JT808_FatigueType.FATIGUE_EVENT_LANE_DEPARTURE:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueTypeB5");
                    break;

                default:
                    strFatigueInfo = ResourceHelper.FindKey("AlarmTypeFatigueType0");
                    break;
            }
            return strFatigueInfo;
        }

        /// <summary>
        /// 获取区域超速报警信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetAreaOverSpeed(GPSVehicleAlarm_S pAlarm, int nLength, uint uiSpeed, int speedUnit, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            // Only the area over-speed start code counts as a start; the detail is built for both.
            if ((int)JT808_AlarmType.ALARM_TYPE_AREA_SPEED_START == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart"); //"开始";
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd"); //"结束"
            }
            // GetAreaType fills the area description from Param[0] and Param[1]. Param[2] is the
            // threshold, printed raw with the unit text. The current speed comes from the uiSpeed
            // argument, not from the alarm record.
            string strAreaInfo = "";
            GetAreaType(pAlarm.Alarm, ref strAreaInfo);
            alarmInfo = string.Format("{0}, {1}({2}{3}), {4}({5})", strAreaInfo,
                ResourceHelper.FindKey("SpeedThreshold") /*阀值*/, pAlarm.Alarm.Param[2], CommonHelper.GetSpeedUnit(speedUnit),
                ResourceHelper.FindKey("CurrentSpeed") /*当前速度*/, CommonHelper.GetSpeedWithUnit(uiSpeed, speedUnit));
            alarmType = ResourceHelper.FindKey("AlarmCmsAreaOverSpeed") + " " + strType;
        }

        /// <summary>
        /// 获取区域低速报警信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetAreaLowSpeed(GPSVehicleAlarm_S pAlarm, int nLength, uint speed, int speedUnit, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            if ((int)JT808_AlarmType.ALARM_TYPE_AREA_LOW_SPEED_START == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart"); //"开始";
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd"); //"结束"
            }
            string strAreaInfo = "";
            // Same detail layout as area over speed: area text, threshold from Param[2] with unit,
            // and the current speed passed in by the caller.
            GetAreaType(pAlarm.Alarm, ref strAreaInfo);
            alarmInfo = string.Format("{0}, {1}({2}{3}), {4}({5})", strAreaInfo,
                ResourceHelper.FindKey("SpeedThreshold") /*阀值*/, pAlarm.Alarm.Param[2], CommonHelper.GetSpeedUnit(speedUnit),
                ResourceHelper.FindKey("CurrentSpeed") /*当前速度*/, CommonHelper.GetSpeedWithUnit(speed, speedUnit));
            alarmType = ResourceHelper.FindKey("AlarmCmsAreaLowSpeed")/*区域低速*/ + " " + strType;
        }


        /// <summary>
        /// Describes an area from Param[0] (area kind) and Param[1] (area or line id). The
        /// undefined-area kind prints only the kind with no id. An unlisted kind leaves strDesc as
        /// the caller passed it, and every caller here passes an empty string.
        /// </summary>
        private static void GetAreaType(GPSAlarmInfo_S pAlarm, ref string strDesc)
        {
            int nType = pAlarm.Param[0];
            switch (nType)
            {
                case (int)JT808_Area_Type.JT808_AREA:
                    strDesc = ResourceHelper.FindKey("PosType") + "(" + ResourceHelper.FindKey("UndefinePos") + ")";
                    break;
                case (int)JT808_Area_Type.JT808_CIRCLE_AREA:
                    strDesc = string.Format("{0}({1}),{2}({3})", ResourceHelper.FindKey("AreaID"), pAlarm.Param[1],
                        ResourceHelper.FindKey("PosType"), ResourceHelper.FindKey("CircleArea"));
                    break;
                case (int)JT808_Area_Type.JT808_RECT_AREA:
                    strDesc = string.Format("{0}({1}),{2}({3})", ResourceHelper.FindKey("AreaID"), pAlarm.Param[1],
                        ResourceHelper.FindKey("PosType"), ResourceHelper.FindKey("RectArea"));
                    break;
                case (int)JT808_Area_Type.JT808_POLYGON_AREA:
                    strDesc = string.Format("{0}({1}),{2}({3})", ResourceHelper.FindKey("AreaID"), pAlarm.Param[1],
                        ResourceHelper.FindKey("PosType"), ResourceHelper.FindKey("PoligonArea"));
                    break;
                case (int)JT808_Area_Type.JT808_POLYLINE:
                    strDesc = string.Format("{0}({1}),{2}({3})", ResourceHelper.FindKey("LineID"), pAlarm.Param[1],
                        ResourceHelper.FindKey("PosType"), ResourceHelper.FindKey("Line"));
                    break;
            }
        }

        /// <summary>
        /// 获取区域进出报警信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetAreaInOut(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            if ((int)JT808_AlarmType.ALARM_TYPE_AREA_INOUT_START == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart");//"开始";
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd");//"结束"
            }
            string strAreaInfo = "";
            GetAreaType(pAlarm.Alarm, ref strAreaInfo);
            // Param[2] gives the direction, 0 in and 1 out. Any other value leaves alarmInfo
            // untouched even though the area text was built.
            if (pAlarm.Alarm.Param[2] == 0)
            {
                alarmInfo = strAreaInfo + ", " + ResourceHelper.FindKey("Direction") + "(" + ResourceHelper.FindKey("DbIn") + ")";                  //方向 进
            }
            else if (pAlarm.Alarm.Param[2] == 1)
            {
                alarmInfo = strAreaInfo + ", " + ResourceHelper.FindKey("Direction") + "(" + ResourceHelper.FindKey("DbOut") + ")";    //方向 出
            }
            alarmType = ResourceHelper.FindKey("AlarmCmsAreaInOut")/*区域进出*/ + " " + strType;
        }

        /// <summary>
        /// 获取路线进出报警信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetLineInOut(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            if ((int)JT808_AlarmType.ALARM_TYPE_LINE_INOUT_START == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart");//"开始";
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd");//"结束"
            }
            string strAreaInfo = "";
            GetAreaType(pAlarm.Alarm, ref strAreaInfo);
            // Same direction rule as area in/out: only 0 and 1 write the detail.
            if (pAlarm.Alarm.Param[2] == 0)
            {
                alarmInfo = strAreaInfo + ", " + ResourceHelper.FindKey("Direction") + "(" + ResourceHelper.FindKey("DbIn") + ")";                  //方向 进
            }
            else if (pAlarm.Alarm.Param[2] == 1)
            {
                alarmInfo = strAreaInfo + ", " + ResourceHelper.FindKey("Direction") + "(" + ResourceHelper.FindKey("DbOut") + ")";    //方向 出
            }
            alarmType = ResourceHelper.FindKey("AlarmCmsLineInOut")/*路线进出*/ + " " + strType;
        }

        /// <summary>
        /// 获取行驶超时报警信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetTimeOverSpeed(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            // Only the time over-speed start code counts as a start; there is no detail.
            if ((int)JT808_AlarmType.ALARM_TYPE_TIME_OVER_SPEED_START == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart");//"开始";
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd");//"结束"
            }
            alarmType = ResourceHelper.FindKey("AlarmCmsTimeOverSpeed")/*驾驶超时*/ + " " + strType;
        }

        /// <summary>
        /// 获取行驶过慢报警信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetTimeLowSpeed(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            if ((int)JT808_AlarmType.ALARM_TYPE_TIME_LOW_SPEED_START == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart");//"开始";
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd");//"结束"
            }
            alarmType = ResourceHelper.FindKey("AlarmCmsTimeLowSpeed")/*驾驶过慢*/ + " " + strType;
        }

        /// <summary>
        /// 获取疲劳驾驶报警信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetCMSFatigueAlarm(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            if ((int)JT808_AlarmType.ALARM_TYPE_CMS_FATIGUE_START == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart");//"开始";
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd");//"结束"
            }
            alarmType = ResourceHelper.FindKey("AlarmCmsFatigue")/*疲劳驾驶*/ + " " + strType;
        }

        /// <summary>
        /// 获取超时停车报警信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetCMSParkTooLong(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            if ((int)JT808_AlarmType.ALARM_TYPE_CMS_PARK_START == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart");
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd");
            }
            alarmType = ResourceHelper.FindKey("AlarmCmsParkTooLong") /*超时停车*/ + " " + strType;
        }

        /// <summary>
        /// 获取关键点报警信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetCMSAreaPoint(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            if ((int)JT808_AlarmType.ALARM_TYPE_CMS_AREA_POINT_START == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart");//"开始";
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd");//"结束"
            }
            string strAreaInfo = "";
            GetAreaType(pAlarm.Alarm, ref strAreaInfo);
            // For key points, Param[2] 0 means not arrived and 1 means not left. Other values
            // leave alarmInfo untouched.
            if (pAlarm.Alarm.Param[2] == 0)
            {
                alarmInfo = strAreaInfo + ", " + ResourceHelper.FindKey("NoArrive");    //未到达
            }
            else if (pAlarm.Alarm.Param[2] == 1)
            {
                alarmInfo = strAreaInfo + ", " + ResourceHelper.FindKey("NoLeave");    //未离开
            }
            alarmType = ResourceHelper.FindKey("AlarmKeyPoint") /*关键点*/ + " " + strType;
        }

        /// <summary>
        /// 获取路线超速报警信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetCMSLineOverspeed(GPSVehicleAlarm_S pAlarm, int nLength, uint uiSpeed, int speedUnit, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            if ((int)JT808_AlarmType.ALARM_TYPE_CMS_LINE_OVER_SPEED_START == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart");//"开始";
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd");//"结束"
            }
            string strAreaInfo = "";
            // Same layout as the area speed formatters; the area kind and id come from Param[0]
            // and Param[1].
            GetAreaType(pAlarm.Alarm, ref strAreaInfo);
            alarmInfo = string.Format("{0}, {1}({2}{3}), {4}({5})", strAreaInfo,
                ResourceHelper.FindKey("SpeedThreshold") /*阀值*/, pAlarm.Alarm.Param[2], CommonHelper.GetSpeedUnit(speedUnit),
                ResourceHelper.FindKey("CurrentSpeed") /*当前速度*/, CommonHelper.GetSpeedWithUnit(uiSpeed, speedUnit));
            alarmType = ResourceHelper.FindKey("AlarmCmsLineOverSpeed") /*路线超速*/ + " " + strType;
        }

        /// <summary>
        /// 获取路线低速报警信息
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmType">报警类型</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetCmsLineLowspeed(GPSVehicleAlarm_S pAlarm, int nLength, uint uiSpeed, int speedUnit, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            if ((int)JT808_AlarmType.ALARM_TYPE_CMS_LINE_LOW_SPEED_START == pAlarm.Alarm.AlarmType)
            {
                strType = ResourceHelper.FindKey("AlarmStart");//"开始";
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd");//"结束"
            }
            string strAreaInfo = "";
            GetAreaType(pAlarm.Alarm, ref strAreaInfo);
            alarmInfo = string.Format("{0}, {1}({2}{3}), {4}({5})", strAreaInfo,
                ResourceHelper.FindKey("SpeedThreshold") /*阀值*/, pAlarm.Alarm.Param[2], CommonHelper.GetSpeedUnit(speedUnit),
                ResourceHelper.FindKey("CurrentSpeed") /*当前速度*/, CommonHelper.GetSpeedWithUnit(uiSpeed, speedUnit));
            alarmType = ResourceHelper.FindKey("AlarmCmsLineLowSpeed") /*路线低速*/ + " " + strType;
        }

        #region 上传事件文件

        /// <summary>
        /// 事件文件上传
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetEventFileUpload(GPSVehicleAlarm_S pAlarm, int nLength, DeviceModel device, ref string alarmType, ref string alarmInfo)
        {
            // AlarmInfo 2 marks a recording and 1 an image; other values keep the unknown label.
            // The detail reads Param[1] as the recording type, Param[0] as the size in bytes,
            // Param[3] as the channel index and szDesc as the file name.
            alarmType = ResourceHelper.FindKey("LogTypeUnknown");
            if (pAlarm.Alarm.AlarmInfo == 2) //录像
            {
                alarmType = ResourceHelper.FindKey("AlarmTypeRecordUpload");
            }
            else if (pAlarm.Alarm.AlarmInfo == 1) //图片
            {
                alarmType = ResourceHelper.FindKey("AlarmTypeImageUpload");
            }
            alarmInfo = ResourceHelper.FindKey("RecSearchStRecType") + ":" +
                        GetRecTypeStr(pAlarm.Alarm.Param[1]) + "," +
                        ResourceHelper.FindKey("RecSearchLstDownSize") + ":" +
                        GetFileSize(pAlarm.Alarm.Param[0]) + "," +
                        ResourceHelper.FindKey("ChannelDec") + ":" +
                        GetChannelName(device, pAlarm.Alarm.Param[3]) + "," +
                        ResourceHelper.FindKey("PathSetStFileName") + ":" +
                        CommonHelper.GetStringFromBytes(pAlarm.Alarm.szDesc);
        }

        /// <summary>
        /// An index at or beyond the channel count yields a 1-based CH label; for example, index 8
        /// on an 8-channel device gives CH9. In-range indexes return the stored name unchanged.
        /// </summary>
        private static string GetChannelName(DeviceModel device, int chIndex)
        {
            if (chIndex >= device.ChannelNum)
            {
                return string.Format("CH{0}", chIndex + 1);
            }
            return device.Channels[chIndex];
        }

        /// <summary>
        /// Converts bytes to megabytes with three decimals; for example, 5242880 gives 5.000MB.
        /// </summary>
        private static string GetFileSize(int nFileSize)
        {
            return (nFileSize * 1.0 / 1024 / 1024).ToString("f3") + "MB";
        }

        /// <summary>
        /// Recording type 1 is shown as an alarm recording. Every other value, including 0, is
        /// shown as normal.
        /// </summary>
        internal static string GetRecTypeStr(int nRecType)
        {
            var strRecType = ResourceHelper.FindKey("RecSearchRecTypeNormal");
            if (nRecType == 1)
            {
                strRecType = ResourceHelper.FindKey("RecSearchRecTypeAlarm");
            }
            return strRecType;
        }
        #endregion


        #region 驾驶员身份信息（18）Ivms-1000v2

        /// <summary>
        /// 驾驶员身份信息（18）Ivms-1000v2
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetDriverInfo(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            // szDesc holds semicolon-separated fields that DelSemicolon consumes in call order:
            // name, requirement source, driver id, requirement. The output reorders them, so
            // a;b;c;d gives Name(a);ID(c);Require(d);RequireGet(b) with the localized labels.
            alarmType = ResourceHelper.FindKey("StrDriverInfo");
            string strDriverName = ResourceHelper.FindKey("StrDriverName");
            string temp = pAlarm.Alarm.szDesc.GetStringFromBytes();
            DelSemicolon(ref strDriverName, ref temp);
            string strRequireGet = ResourceHelper.FindKey("StrDriverRequireGet");
            DelSemicolon(ref strRequireGet, ref temp);
            string strDriverId = ResourceHelper.FindKey("StrDriverID");
            DelSemicolon(ref strDriverId, ref temp);
            string strRequire = ResourceHelper.FindKey("StrDriverRequire");
            DelSemicolon(ref strRequire, ref temp);

            //驾驶姓名;驾驶员ID;驾驶要求;驾驶要求获取方式
            alarmInfo = strDriverName + ";" + strDriverId + ";" + strRequire + ";" + strRequireGet;
        }
        /// <summary>
        /// Appends the text before the first semicolon of strSrc to strDest in parentheses, then
        /// removes that text and the semicolon from strSrc. Without a semicolon it appends the
        /// whole remainder and leaves strSrc unchanged, so later calls repeat it: input "a" gives
        /// (a) for all four fields. The order of calls therefore decides which label each field
        /// gets.
        /// </summary>
        private static void DelSemicolon(ref string strDest, ref string strSrc)
        {
            int index = strSrc.IndexOf(";", StringComparison.Ordinal);
            if (index != -1)
            {
                strDest = strDest + "(" + strSrc.Substring(0, index) + ")";
                strSrc = strSrc.Substring(index + 1);
            }
            else
            {
                strDest = strDest + "(" + strSrc + ")";
            }
        }
        #endregion


        /// <summary>
        /// Same layout as the event upload text, but driven by srcAlarmType and with the fields
        /// shifted: Param[0] is the channel, Param[1] the size in bytes, Param[2] the recording
        /// type, and the file name comes from szImgFile.
        /// </summary>
        public static void GetAlarmFileUpload(GPSVehicleAlarm_S pAlarm, int nLength, DeviceModel device, ref string alarmType, ref string alarmInfo)
        {
            alarmType = ResourceHelper.FindKey("LogTypeUnknown");
            if (pAlarm.Alarm.srcAlarmType == 2)
            {
                alarmType = ResourceHelper.FindKey("AlarmTypeRecordUpload");
            }
            else if (pAlarm.Alarm.srcAlarmType == 1)
            {
                alarmType = ResourceHelper.FindKey("AlarmTypeImageUpload");
            }
            alarmInfo = ResourceHelper.FindKey("RecSearchStRecType") + ":" +
                        GetRecTypeStr(pAlarm.Alarm.Param[2]) + "," +
                        ResourceHelper.FindKey("RecSearchLstDownSize") + ":" +
                        GetFileSize(pAlarm.Alarm.Param[1]) + "," +
                        ResourceHelper.FindKey("DetailDevChName") + ":" +
                        GetChannelName(device, pAlarm.Alarm.Param[0]) + "," +
                        ResourceHelper.FindKey("PathSetStFileName") + ":" +
                        CommonHelper.GetStringFromBytes(pAlarm.Alarm.szImgFile);
        }

        #region 进出站及超速延误报告

        /// <summary>
        /// 进出站及超速延误报告
        /// </summary>
        /// <param name="pAlarm">报警类型结构体</param>
        /// <param name="nLength">结构体数据长度</param>
        /// <param name="alarmInfo">报警详情</param>
        public static void GetEventStationInfo(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            // Param[0] 1 to 6 selects the report kind. Any other value returns at once and leaves
            // both outputs as passed.
            switch (pAlarm.Alarm.Param[0])
            {
                case 1:
                    alarmType = ResourceHelper.FindKey("ReportInStation");
                    break;
                case 2:
                    alarmType = ResourceHelper.FindKey("ReportOutStation");
                    break;
                case 3:
                    alarmType = ResourceHelper.FindKey("ReportOverSpeedStart");
                    break;
                case 4:
                    alarmType = ResourceHelper.FindKey("ReportOverSpeedEnd");
                    break;
                case 5:
                    alarmType = ResourceHelper.FindKey("ReportDelayStart");
                    break;
                case 6:
                    alarmType = ResourceHelper.FindKey("ReportDelayEnd");
                    break;
                default:
                    return;
            }
            // Param[2] 0 means the outbound trip and other values the return trip. Param[3] 0
            // means automatic station reporting and other values manual. The station name comes
            // from szImgFile, the route name from szDesc, Param[1] is printed after BSM, and
            // AlarmInfo is the run number.
            var strType = pAlarm.Alarm.Param[2] == 0 ? ResourceHelper.FindKey("ReportGo") : ResourceHelper.FindKey("ReportReturn");
            var strManually = pAlarm.Alarm.Param[3] == 0 ? ResourceHelper.FindKey("ReportAuto") : ResourceHelper.FindKey("ReportManually");
            alarmInfo = string.Format("{0}({1}), {2}({3}), BSM({4}), {5}, {6}({7}), {8}({9})",
                ResourceHelper.FindKey("ReportStationName"),
                CommonHelper.GetStringFromBytes(pAlarm.Alarm.szImgFile),
                ResourceHelper.FindKey("ReportRouteName"),
                CommonHelper.GetStringFromBytes(pAlarm.Alarm.szDesc),
                pAlarm.Alarm.Param[1],
                strType,
                ResourceHelper.FindKey("ReportAutoStation"),
                strManually,
                ResourceHelper.FindKey("ReportRunNum"),
                pAlarm.Alarm.AlarmInfo
                );
        }
        #endregion

        #region 部标围栏报警
        /// <summary>
        /// 进出围栏区域报警
        /// </summary>
        /// <param name="pAlarm"></param>
        /// <param name="alarmType"></param>
        /// <param name="alarmInfo"></param>
        public static void GetFenceAlarm(GPSVehicleAlarm_S pAlarm, ref string alarmType, ref string alarmInfo)
        {
            // The fence name is looked up by the id in Param[0]. If the lookup returns null, the
            // null-conditional yields null, and concatenating it adds nothing, so only the tip
            // text remains.
            GetFenceAlarm(pAlarm, ref alarmType);
            alarmInfo =ResourceHelper.FindKey("AlarmTypeFenceNameTip")+ FenceHelper.Instance.GetFence((uint)pAlarm.Alarm.Param[0])?.MarkerName;
        }
        public static void GetFenceAlarm(GPSVehicleAlarm_S pAlarm, ref string alarmType)
        {
            string strType = "";
            string strAlarmType = "";
            // Each fence kind's start and end codes share one label, and the second switch then
            // picks the start or end suffix. A code in neither switch produces just a single
            // space.
            switch ((JT808_AlarmType)pAlarm.Alarm.AlarmType)
            {
                case JT808_AlarmType.ALARM_TYPE_INTO_IN_FENCE:////进 车辆驶入圆形、矩形、多边形、路线路段
                case JT808_AlarmType.ALARM_TYPE_INTO_IN_FENCE_END:
                    strAlarmType = ResourceHelper.FindKey("AlarmTypeInFence");// "进区域";
                    break;
                case JT808_AlarmType.ALARM_TYPE_OUT_OF_FENCE:////出 车辆驶出圆形、矩形、多边形、路线路段
                case JT808_AlarmType.ALARM_TYPE_OUT_OF_FENCE_END:
                    strAlarmType = ResourceHelper.FindKey("AlarmTypeOutFence");// "出区域";
                    break;
                case JT808_AlarmType.ALARM_TYPE_INTO_IN_FENCE_OVER_SPEED:///进+超速
                case JT808_AlarmType.ALARM_TYPE_INTO_IN_FENCE_OVER_SPEED_END:
                    strAlarmType = ResourceHelper.FindKey("AlarmTypeInFenceOverSpeed");// "进区域超速";
                    break;
                case JT808_AlarmType.ALARM_TYPE_OUT_OF_FENCE_OVER_SPEED:///出+超速
                case JT808_AlarmType.ALARM_TYPE_OUT_OF_FENCE_OVER_SPEED_END:
                    strAlarmType = ResourceHelper.FindKey("AlarmTypeOutFenceOverSpeed");// "出区域超速";
                    break;
                case JT808_AlarmType.ALARM_TYPE_ALARM_TYPE_INTO_IN_FENCE_LOW_SPEED:///进+低速
                case JT808_AlarmType.ALARM_TYPE_ALARM_TYPE_INTO_IN_FENCE_LOW_SPEED_END:
                    strAlarmType = ResourceHelper.FindKey("AlarmTypeInFenceLowSpeed");//"进区域低速";
                    break;
                case JT808_AlarmType.ALARM_TYPE_OUT_OF_FENCE_LOW_SPEED:///出+低速
                case JT808_AlarmType.ALARM_TYPE_OUT_OF_FENCE_LOW_SPEED_END:
                    strAlarmType = ResourceHelper.FindKey("AlarmTypeOutFenceLowSpeed");//"出区域低速";
                    break;
                case JT808_AlarmType.ALARM_TYPE_INTO_IN_STOP_FENCE: ///进+停车
                case JT808_AlarmType.ALARM_TYPE_INTO_IN_STOP_FENCE_END:
                    strAlarmType = ResourceHelper.FindKey("AlarmTypeInFenceStop");//"进区域停车";
                    break;
                case JT808_AlarmType.ALARM_TYPE_OUT_OF_STOP_FENCE: ///出+停车
                case JT808_AlarmType.ALARM_TYPE_OUT_OF_STOP_FENCE_END:
                    strAlarmType = ResourceHelper.FindKey("AlarmTypeOutFenceStop");//"出区域停车";
                    break;
            }

            switch ((JT808_AlarmType)pAlarm.Alarm.AlarmType)
            {
                case JT808_AlarmType.ALARM_TYPE_INTO_IN_FENCE:////进 车辆驶入圆形、矩形、多边形、路线路段
                case JT808_AlarmType.ALARM_TYPE_OUT_OF_FENCE:////出 车辆驶出圆形、矩形、多边形、路线路段
                case JT808_AlarmType.ALARM_TYPE_INTO_IN_FENCE_OVER_SPEED:///进+超速
                case JT808_AlarmType.ALARM_TYPE_OUT_OF_FENCE_OVER_SPEED:///出+超速
                case JT808_AlarmType.ALARM_TYPE_ALARM_TYPE_INTO_IN_FENCE_LOW_SPEED:///进+低速
                case JT808_AlarmType.ALARM_TYPE_OUT_OF_FENCE_LOW_SPEED:///出+低速
                case JT808_AlarmType.ALARM_TYPE_INTO_IN_STOP_FENCE: ///进+停车
                case JT808_AlarmType.ALARM_TYPE_OUT_OF_STOP_FENCE: ///出+停车
                    strType = ResourceHelper.FindKey("AlarmStart");//"开始";
                    break;
                case JT808_AlarmType.ALARM_TYPE_INTO_IN_FENCE_END:
                case JT808_AlarmType.ALARM_TYPE_OUT_OF_FENCE_END:
                case JT808_AlarmType.ALARM_TYPE_INTO_IN_FENCE_OVER_SPEED_END:
                case JT808_AlarmType.ALARM_TYPE_OUT_OF_FENCE_OVER_SPEED_END:
                case JT808_AlarmType.ALARM_TYPE_ALARM_TYPE_INTO_IN_FENCE_LOW_SPEED_END:
                case JT808_AlarmType.ALARM_TYPE_OUT_OF_FENCE_LOW_SPEED_END:
                case JT808_AlarmType.ALARM_TYPE_INTO_IN_STOP_FENCE_END:
                case JT808_AlarmType.ALARM_TYPE_OUT_OF_STOP_FENCE_END:
                    strType = ResourceHelper.FindKey("AlarmEnd");//"结束";
                    break;
            }
            strAlarmType = strAlarmType + " " + strType;
            alarmType = strAlarmType;
        }

        public static void GetFenceSpeedAlarm(GPSVehicleAlarm_S pAlarm, int nLength, int speedUnit, ref string alarmType, ref string alarmInfo)
        {
            // Only alarmInfo is written. Speeds arrive in tenths: the current one from the GPS
            // block and the limits from Param[1] and Param[2]. For example, 800 becomes 80.0
            // before ConvertBySpeedUnit applies the chosen unit, and each value is printed with
            // two decimals.
            var fenceName = FenceHelper.Instance.GetFence((uint)pAlarm.Alarm.Param[0])?.MarkerName;
            var currSpeed = CommonHelper.ConvertBySpeedUnit(pAlarm.Alarm.Gps.uiSpeed / 10.0, speedUnit); ;
            var lowestSpeed = CommonHelper.ConvertBySpeedUnit(pAlarm.Alarm.Param[1] / 10.0, speedUnit);
            var highestSpeed = CommonHelper.ConvertBySpeedUnit(pAlarm.Alarm.Param[2] / 10.0, speedUnit);
            var unitStr = CommonHelper.GetSpeedUnit(speedUnit);
            alarmInfo = ResourceHelper.FindKey("AlarmTypeFenceNameTip") + fenceName + " " +
                ResourceHelper.FindKey("DescSpeedAlarm") + ":" + currSpeed.ToString("f2") + " " + unitStr + ", " +
                ResourceHelper.FindKey("DescSpeedLowest") + ":" + lowestSpeed.ToString("f2") + " " + unitStr + ", " +
                ResourceHelper.FindKey("DescSpeedHighest") + ":" + highestSpeed.ToString("f2") + " " + unitStr;
        }
        #endregion

        #region Ivms-1000v2.0

        public static void GetOverSpeedAlarmDB(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            // alarmType is set only for these two codes. The area description is always written to
            // alarmInfo, with strType reused to hold it.
            if ((int)JT808_AlarmType.ALARM_TYPE_OVER_SPEED_START_DB == pAlarm.Alarm.AlarmType)//200
            {
                alarmType = ResourceHelper.FindKey("OverSpeedAlarmDb") + " " + ResourceHelper.FindKey("AlarmStart"); //"超速报警_DB(开始)";
            }
            else if ((int)JT808_AlarmType.ALARM_TYPE_OVER_SPEED_END_DB == pAlarm.Alarm.AlarmType)//250
            {
                alarmType = ResourceHelper.FindKey("OverSpeedAlarmDb") + " " + ResourceHelper.FindKey("AlarmEnd"); // "超速报警_DB(结束)";
            }
            GetAreaType(pAlarm.Alarm, ref strType);
            alarmInfo = strType;
        }

        public static void GetInOutArea(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            string temp = "";
            switch (pAlarm.Alarm.AlarmType)
            {
                // Codes other than these four leave alarmType empty; the area and direction detail
                // is built regardless.
                case (int)JT808_AlarmType.ALARM_TYPE_PHYSICAL_FENCE_INOUT_START://211 物理围栏出界start
                    strType = ResourceHelper.FindKey("0x10102") + " " + ResourceHelper.FindKey("AlarmStart"); // "物理围栏出界(开始)";
                    break;
                case (int)JT808_AlarmType.ALARM_TYPE_PHYSICAL_FENCE_INOUT_END://261 物理围栏出界end
                    strType = ResourceHelper.FindKey("0x10102") + " " + ResourceHelper.FindKey("AlarmEnd"); //"物理围栏出界(结束)";
                    break;
                case (int)JT808_AlarmType.ALARM_TYPE_ROUTE_DEVIATION_START:///212 路线偏离
                    strType = ResourceHelper.FindKey("0x10103") + " " + ResourceHelper.FindKey("AlarmStart"); // "路线偏离(开始)";
                    break;
                case (int)JT808_AlarmType.ALARM_TYPE_ROUTE_DEVIATION_END:///262 路线偏离
                    strType = ResourceHelper.FindKey("0x10103") + " " + ResourceHelper.FindKey("AlarmEnd"); // "路线偏离(结束)";
                    break;
            }
            alarmType = strType;

            string strAreaInfo = "";
            GetAreaType(pAlarm.Alarm, ref strAreaInfo);
            string strInfo = "";
            // Param[2] gives the direction via JT808_Area_Act_Type, and other values add nothing
            // after the area text.
            switch (pAlarm.Alarm.Param[2])
            {
                case (int)JT808_Area_Act_Type.JT808_ACT_IN:
                    strInfo = "," + ResourceHelper.FindKey("Direction") + "(" + ResourceHelper.FindKey("DbIn") + ")";  // 方向 进;
                    break;
                case (int)JT808_Area_Act_Type.JT808_ACT_OUT:
                    strInfo = "," + ResourceHelper.FindKey("Direction") + "(" + ResourceHelper.FindKey("DbOut") + ")"; // 方向 出;
                    break;
                default:
                    break;
            }
            temp = strAreaInfo + strInfo;
            alarmInfo = temp;
        }

        public static void GetDevTime(GPSVehicleAlarm_S pAlarm, int nLength, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            string strFatigueType = "";
            // Only the line-drive-time start code counts as a start.
            if ((int)JT808_AlarmType.ALARM_TYPE_LINE_DRIVE_TIME_START == pAlarm.Alarm.AlarmType)///213 线路行驶时间
            {
                strType = ResourceHelper.FindKey("AlarmStart"); // "开始"
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd");// "结束";
            }
            // Param[2] 0 means driving too long and 1 too short. Param[0] is the line id and
            // Param[1] the driving time in minutes. Other Param[2] values leave only the start or
            // end text.
            switch (pAlarm.Alarm.Param[2])
            {
                case 0:
                    strFatigueType = ResourceHelper.FindKey("AlarmTypeLineDriveTimeOver"); // "行驶时间过长报警";
                    break;
                case 1:
                    strFatigueType = ResourceHelper.FindKey("AlarmTypeLineDriveTimeLess"); // "行驶时间过短报警";
                    break;
            }
            strFatigueType = strFatigueType + " " + strType;
            alarmType = strFatigueType;
            alarmInfo = string.Format("{0}({1}),{2}({3}){4}", ResourceHelper.FindKey("LineID"), pAlarm.Alarm.Param[0], ResourceHelper.FindKey("EventLstAlarmTime"), pAlarm.Alarm.Param[1], ResourceHelper.FindKey("UpGpsUint"));//线路ID 行驶时间 分钟;
        }


        /// <summary>
        /// 上报图片完成
        /// </summary>
        /// <param name="pAlarm"></param>
        /// <param name="alarmType"></param>
        /// <param name="alarmInfo"></param>
        public static void GetUploadImage(GPSVehicleAlarm_S pAlarm, ref string alarmType, ref string alarmInfo)
        {
            // alarmType is set before the try, so it survives if building the detail throws. On
            // failure only the stack trace is logged and alarmInfo keeps its value.
            alarmType = ResourceHelper.FindKey("GpsAlarmImageFileUploaded");
            try
            {
                var imageUrl = pAlarm.Alarm.szImgFile.GetStringFromBytes();
                var srcType = pAlarm.Alarm.srcAlarmType.GetIvmsAlarmTypeDesc();
                alarmInfo = $"{ResourceHelper.FindKey("GpsAlarmImageFileUploadedSrcAlarmType")}{srcType},{ResourceHelper.FindKey("GpsAlarmImageFileUploadedSrcAlarmTime")}{pAlarm.Alarm.srcTime.ToDTime():yyyy-MM-dd HH:mm:ss},{ResourceHelper.FindKey("GpsAlarmImageFileUploadedImageUrl")}{imageUrl}";
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug(ex.StackTrace);
            }
        }

        #endregion

        /// <summary>
        /// 停车绑定事件
        /// </summary>
        /// <param name="pAlarm"></param>
        /// <param name="supportFuelSensor"></param>
        /// <param name="strType"></param>
        /// <param name="strDesc"></param>
        public static void GetParkingEvent(GPSVehicleAlarm_S pAlarm, bool supportFuelSensor, ref string strType, ref string strDesc)
        {
            strType = ResourceHelper.FindKey("EventTypeParking");//停车
            // Param[0] is the parking time in seconds. Param[1] and Param[2] are fuel levels in
            // hundredths before and after parking, so 1250 and 1000 give 12.50 and 10.00 with 2.50
            // used. Fuel figures are added only when the device has a fuel sensor, and the parts
            // are joined with commas.
            var parkingTime = pAlarm.Alarm.Param[0];
            var oilBefore = pAlarm.Alarm.Param[1] * 1.0 / 100;
            var oilAfter = pAlarm.Alarm.Param[2] * 1.0 / 100;
            var oilUsed = oilBefore - oilAfter;
            var stringList = new List<string>();
            stringList.Add($"{ResourceHelper.FindKey("TrackVehiStopped")}:{GetParkingTimeDesc(parkingTime)}");
            if (supportFuelSensor)
            {
                stringList.Add($"{ResourceHelper.FindKey("FuelBeforeParkingEvent")}:{oilBefore:F2}L,{ResourceHelper.FindKey("FuelAfterParkingEvent")}:{oilAfter:F2},{ResourceHelper.FindKey("FuelUsedDuringParkingEvent")}:{oilUsed:F2}");
            }
            strDesc = stringList.JoinTogether(',');
        }

        /// <summary>
        /// Adds the seconds to today's midnight, so the difference gives whole days and the clock
        /// part gives hours, minutes and seconds. For example, 90061 gives 1 day plus 01:01:01, and
        /// 3600 gives 01:00:00 with no day part.
        /// </summary>
        private static string GetParkingTimeDesc(int parkingTime)
        {
            var strDesc = string.Empty;
            var currentDateTime = DateTime.Now.Date;
            var destDateTime = currentDateTime.AddSeconds(parkingTime);
            var ts = destDateTime - currentDateTime;
            if (ts.Days > 0)
            {
                strDesc += $"{ts.Days}{ResourceHelper.FindKey("Day")} ";
            }
            strDesc += $"{destDateTime:HH:mm:ss}";
            return strDesc;
        }

        public static void FormatCustomAlarmStr(GPSVehicleAlarm_S pAlarm, int nLength, DeviceModel device, ref string alarmType, ref string alarmInfo)
        {
            // AlarmInfo carries the sub-type. A value not defined in CustomAlarmType returns
            // without touching either output.
            if (!Enum.IsDefined(typeof(CustomAlarmType), (int)pAlarm.Alarm.AlarmInfo))
            {
                return;
            }

            switch ((CustomAlarmType)pAlarm.Alarm.AlarmInfo) //alarmInfo 用来表示 子报警类型
            {
                case CustomAlarmType.DeviceRoaming://设备漫游
                    FormatDeviceRoamingAlarm(pAlarm, ref alarmType, ref alarmInfo);
                    break;
                case CustomAlarmType.StartFromAssignedStation://设备未按指定路线行驶
                    FormatDeviceNotOnSpecifiedRouteAlarm(pAlarm, ref alarmType, ref alarmInfo);
                    break;
                case CustomAlarmType.FatigueHigh://司机疲劳度高
                case CustomAlarmType.NoDriverInVehicle://驾驶室内无司机
                    FormatFatigueDrivingDeviceAlarm(pAlarm, ref alarmType, ref alarmInfo);
                    break;
                case CustomAlarmType.PassengerCount://乘客数量统计
                    FormatBPSPassengerCountAlarm(pAlarm, device, ref alarmType, ref alarmInfo);
                    break;
                case CustomAlarmType.MagneticCardEvent://磁卡事件 个性化效果
                    FormatMagneticCardAlarm(pAlarm, ref alarmType, ref alarmInfo);
                    break;
                case CustomAlarmType.CardSwipEvent:
                    FormatIcCardAlarm(pAlarm, device, ref alarmType, ref alarmInfo);
                    break;
                case CustomAlarmType.LanZhouTaxiOvertimeEvent:
                    FormatLanZhouTaxiOverTimeEventAlarm(pAlarm, ref alarmType, ref alarmInfo);
                    break;
                case CustomAlarmType.StudentIcCardEvent:
                    FormatStudentIcCardEventAlarm(pAlarm, ref alarmType, ref alarmInfo);
                    break;
                case CustomAlarmType.ElectonocLock: //电控锁事件
                    FormatElectonocLockEventAlarm(pAlarm, ref alarmType, ref alarmInfo);
                    break;
                case CustomAlarmType.ExtDiskInfoChanged: //扩展设备硬盘信息 
                    FormatExtDiskInfoChangedAlarm(pAlarm, device, ref alarmType, ref alarmInfo);
                    break;
                // Reached for defined sub-types that have no case here; the raw AlarmType is shown
                // after the unknown label.
                default:
                    alarmType = ResourceHelper.FindKey("TypeUnknown") + "(" + pAlarm.Alarm.AlarmType + ")";
                    break;


            }
        }

        /// <summary>
        /// 停车启动
        /// </summary>
        /// <param name="pAlarm"></param>
        /// <param name="supportFuelSensor"></param>
        /// <param name="strType"></param>
        /// <param name="strDesc"></param>
        public static void GetParkingAccOnEvent(GPSVehicleAlarm_S pAlarm, bool supportFuelSensor, ref string strType, ref string strDesc)
        {
            // Same layout and scaling as the parking event, only with the ACC-on label.
            strType = ResourceHelper.FindKey("EventTypeParkingAccOn");//ACC启动
            var stringList = new List<string>();
            var parkingTime = pAlarm.Alarm.Param[0];
            var oilBefore = pAlarm.Alarm.Param[1] * 1.0 / 100;
            var oilAfter = pAlarm.Alarm.Param[2] * 1.0 / 100;
            var oilUsed = oilBefore - oilAfter;
            stringList.Add($"{ResourceHelper.FindKey("TrackVehiStopped")}:{GetParkingTimeDesc(parkingTime)}");
            if (supportFuelSensor)
            {
                stringList.Add($"{ResourceHelper.FindKey("FuelBeforeParkingEvent")}:{oilBefore:F2}L,{ResourceHelper.FindKey("FuelAfterParkingEvent")}:{oilAfter:F2},{ResourceHelper.FindKey("FuelUsedDuringParkingEvent")}:{oilUsed:F2}");
            }
            strDesc = stringList.JoinTogether(',');
        }

        #region 个性化报警

        private static void FormatDeviceRoamingAlarm(GPSVehicleAlarm_S pAlarm, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            // Param[1] equal to 5 marks the start of roaming, and any other value is treated as
            // the end; no detail is written.
            if (pAlarm.Alarm.Param[1] == 5) //开始漫游
            {
                strType = ResourceHelper.FindKey("AlarmStart");
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd");
            }
            alarmType = ResourceHelper.FindKey("DevInfoRoming") /*漫游*/ + " " + strType;
        }

        private static void FormatDeviceNotOnSpecifiedRouteAlarm(GPSVehicleAlarm_S pAlarm, ref string alarmType, ref string alarmInfo)
        {
            string strType = "";
            // Param[0]=1 marks the start and any other value the end.
            if (pAlarm.Alarm.Param[0] == 1)
            {
                //开始报警
                strType = ResourceHelper.FindKey("AlarmStart");
            }
            else
            {
                strType = ResourceHelper.FindKey("AlarmEnd");

            }
            alarmType = ResourceHelper.FindKey("NotOnSpecifiedRoute") + " " + strType;
            // szDesc is comma-separated and its second field is the route name. With fewer than
            // two fields alarmInfo is left as passed.
            var arrGpsDesc = pAlarm.Alarm.szDesc.GetStringFromBytes().Split(',');
            if (arrGpsDesc.Length >= 2)
            {
                alarmInfo = ResourceHelper.FindKey("RouteName") + ":" + arrGpsDesc[1]; //线路名称：xx 
            }
        }

        private static void FormatFatigueDrivingDeviceAlarm(GPSVehicleAlarm_S pAlarm, ref string alarmType, ref string alarmInfo)
        {
            // Only the two sub-types dispatched here set a label, and alarmInfo is never written.
            if (pAlarm.Alarm.AlarmInfo == (int)CustomAlarmType.FatigueHigh)
            {
                alarmType = ResourceHelper.FindKey("AlarmFatigueDrivingHigh");
            }
            else if (pAlarm.Alarm.AlarmInfo == (int)CustomAlarmType.NoDriverInVehicle)
            {
                alarmType = ResourceHelper.FindKey("AlarmFatigueDrivingNoDriver");
            }
        }

        private static void FormatBPSPassengerCountAlarm(GPSVehicleAlarm_S pAlarm, DeviceModel device, ref string alarmType, ref string alarmInfo)
        {
            alarmType = ResourceHelper.FindKey("AlarmTypePassengerCount");
            // Parsing also publishes a passenger record, so each successful call of this formatter
            // emits one event as well as returning the text.
            alarmInfo = ParsePassengerAlarm(pAlarm, device);
        }

        private static string ParsePassengerAlarm(GPSVehicleAlarm_S pAlarm, DeviceModel device)
        {
            string strInfo = string.Empty;
            try
            {
                var szDesc = pAlarm.Alarm.szDesc.GetStringFromBytes();
                if (string.IsNullOrEmpty(szDesc))
                {
                    return strInfo;
                }

                // The fields are: [0] a number that is parsed and not kept, [1] boarding count,
                // [2] alighting count, [3] time text, [4] location text, [5] direction, and an
                // optional [6] total. Fewer than six fields return an empty string.
                var arrVals = szDesc.Split(',');
                if (arrVals.Length < 6)
                {
                    return strInfo;
                }

                var arrIndex = 0;
                var jqcDevPflow = new PassengerFlowUploadEventModel();
                // The value is not kept, but Convert.ToInt32 still throws on a non-numeric first
                // field, which ends parsing in the catch below with an empty result.
                Convert.ToInt32(arrVals[arrIndex]);
                arrIndex += 1;
                //进站人数
                var nInPassengerNum = Convert.ToInt32(arrVals[arrIndex]);
                arrIndex += 1;
                //出站人数
                var nOutPassengerNum = Convert.ToInt32(arrVals[arrIndex]);
                arrIndex += 1;
                var gpsTime = arrVals[arrIndex];
                arrIndex += 1;
                var location = arrVals[arrIndex];
                arrIndex += 1;
                var nDir = Convert.ToInt32(arrVals[arrIndex]);

                jqcDevPflow.DevId = device.DevID;
                jqcDevPflow.DevName = device.DevName;
                jqcDevPflow.ReportTime = pAlarm.Alarm.Time.ToDTime();
                jqcDevPflow.GetInCount = nInPassengerNum;
                jqcDevPflow.GetOutCount = nOutPassengerNum;
                jqcDevPflow.Longitude = pAlarm.Alarm.Gps.Longitude;
                jqcDevPflow.Latitude = pAlarm.Alarm.Gps.Latitude;
                // GPS coordinates are integers in millionths of a degree, so 22543210 becomes
                // 22.543210. An invalid position is replaced by the GPS-invalid text.
                var latDouble = pAlarm.Alarm.Gps.Latitude / 1000000.0;
                var lonDouble = pAlarm.Alarm.Gps.Longitude / 1000000.0;
                jqcDevPflow.Location = CommonHelper.IsValidPosition(pAlarm.Alarm.Gps.Longitude, pAlarm.Alarm.Gps.Latitude) ? $"{latDouble:F6},{lonDouble:F6}" : ResourceHelper.FindKey("GpsInvalid");
                string strDir = nDir != 0 ? ResourceHelper.FindKey("DirectionReturn")/*返程*/ : ResourceHelper.FindKey("DirectionGo")/*去程*/;
                // Exactly six fields means there is no total, and a seventh field supplies it. For
                // example, 0,5,3,t,l,1,20 shows 5 boarding, 3 alighting and 20 aboard.
                if (arrVals.Length == 6)
                {
                    strInfo = string.Format($"{ResourceHelper.FindKey("GetInColHeader")}: {nInPassengerNum},{ResourceHelper.FindKey("GetOutColHeader")}: {nOutPassengerNum}"/*上车:xx下车:xx*/);
                }
                else
                {
                    var totalCount = Convert.ToInt32(arrVals[arrIndex + 1]);
                    jqcDevPflow.TotalCount = totalCount;
                    strInfo = string.Format($"{ResourceHelper.FindKey("GetInColHeader")}: {nInPassengerNum},{ResourceHelper.FindKey("GetOutColHeader")}: {nOutPassengerNum},{ResourceHelper.FindKey("AboardTotal")}: {totalCount}"/*上车:xx下车:xx乘客总数:x*/);
                }


                ////添加乘客流量记录
                var eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
                // The record is published through the Prism event aggregator obtained from the
                // service locator. strInfo is already built at this point, so a failure here is
                // logged and the text is still returned.
                if (eventAggregator != null)
                {
                    eventAggregator.GetEvent<AddPassengerUploadEvent>().Publish(jqcDevPflow);
                }
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug("parse passenger alarm info failed,error message: " + ex.Message + ",stack trace: " + ex.StackTrace);
            }
            return strInfo;
        }

        /// <summary>
        /// Maps door channel 0, 1 or 2 to the front, back or middle door text; other channels keep
        /// the undefined-door text.
        /// </summary>
        private static string GetVehicleDoor(int channel)
        {
            string strDoor = ResourceHelper.FindKey("UndefinedDoor");
            switch (channel)
            {
                case 0:
                    strDoor = ResourceHelper.FindKey("VehiFrontDoor"); break;
                case 1:
                    strDoor = ResourceHelper.FindKey("VehiBackDoor");break;
                case 2:
                    strDoor = ResourceHelper.FindKey("VehiMiddleDoor");break;
            }
            return strDoor;
        }

        public static void GetDriverMatchEvent(GPSVehicleAlarm_S pAlarm, ref string alarmType, ref string alarmInfo)
        {
            // AlarmInfo 1 is a face comparison and 0 is basic information; other values leave both
            // outputs as passed.
            if (pAlarm.Alarm.AlarmInfo == 1) //比对报警
            {
                alarmType = ResourceHelper.FindKey("DriverIdentity_DriverMatch");

                string temp = pAlarm.Alarm.szDesc.GetStringFromBytes();

                if (string.IsNullOrEmpty(temp))
                {
                    return;
                }
                // szDesc needs at least five semicolon-separated fields: result, face id,
                // threshold in hundredths, similarity in ten-thousandths, comparison type. For
                // example, 80 and 8500 become 0.80 and 0.85, which P2 shows as percentages with
                // two decimals. A parse failure is logged and alarmInfo keeps its value.
                string[] arrResult = temp.Split(';');
                if (arrResult.Length < 5)
                {
                    return;
                }
                try
                {
                    int matchResult = Convert.ToInt32(arrResult[0]);
                    var faceId = arrResult[1];
                    double faceThId = arrResult[2].ToDouble() / 100;
                    double comparesext = arrResult[3].ToDouble() / 10000;
                    int compareScoretype = Convert.ToInt32(arrResult[4]);

                    alarmInfo = $"{ResourceHelper.FindKey("DriverIdentity_ComparisonResults")}: {matchResult.GetMatchResultDesc()},{ResourceHelper.FindKey("DriverIdentity_FaceId")} {faceId},{ResourceHelper.FindKey("DriverIdentity_similarDegreeThreshold")}: {faceThId:P2},{ResourceHelper.FindKey("DriverIdentity_Similarity")}: {comparesext:P2},{ResourceHelper.FindKey("DriverIdentity_TypesOfComparison")}: {compareScoretype.GetSimilarTypeDesc()}";
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug(ex.Message);
                }
            }
            else if (pAlarm.Alarm.AlarmInfo == 0) //基本信息
            {
                alarmType = ResourceHelper.FindKey("DriverIdentity_DriverMatch_BasicInfo");
            }
        }

        public static void GetStorageServerSpaceWarning(GPSVehicleAlarm_S pAlarm, ref string alarmType, ref string alarmInfo)
        {
            var strAlarmType = "";
            // The ?? fallback keeps alarmType non-null if the lookup returns null. Param[0] and
            // Param[1] are the current and reserved space in MB, appended back to back with no
            // separator, followed by the raw szDesc text.
            alarmType = ResourceHelper.FindKey("0x10114") ?? "";
            strAlarmType = string.Format("{0}{1} (MB)", ResourceHelper.FindKey("AlarmTypeStorageServerSpaceCurrent"),
                    pAlarm.Alarm.Param[0]);
            strAlarmType += string.Format("{0}{1} (MB)", ResourceHelper.FindKey("AlarmTypeStorageServerSpaceReserve"),
                    pAlarm.Alarm.Param[1]);
            string temp = pAlarm.Alarm.szDesc.GetStringFromBytes();

            strAlarmType += temp;
            alarmInfo = strAlarmType;

        }

        private static void FormatMagneticCardAlarm(GPSVehicleAlarm_S pAlarm, ref string alarmType, ref string alarmInfo)
        {
            alarmType = ResourceHelper.FindKey("CustomAlarmTypeCard"); //"磁卡事件"

            // A null szDesc returns with only the type set. Otherwise the text is split on '|':
            // with at least two fields it shows name[card], so 123|A gives A[123], and a single
            // field is shown unchanged.
            if (pAlarm.Alarm.szDesc == null)
            {
                return;
            }
            string temp = pAlarm.Alarm.szDesc.GetStringFromBytes();

            //格式：卡号|名称    如果是用户就是   CardNO|人名 ，如果是驾驶员是 CardNO|人名|驾驶员证号
            string[] resultArr = temp.Split('|');
            if (resultArr.Length > 1)
            {
                string cardNo = resultArr[0];
                string name = resultArr[1];
                alarmInfo = name + "[" + cardNo + "]";
            }
            else
            {
                alarmInfo = temp;
            }
        }

        private static void FormatIcCardAlarm(GPSVehicleAlarm_S pAlarm, DeviceModel device, ref string alarmType, ref string alarmInfo)
        {
            // szDesc is name|licence|flag. Fewer than three fields return with neither output
            // written. Flag 1 is clock-on and 2 is clock-off; both write the driver text onto
            // device.OndutyDriver, and the off-duty text carries a bracketed off-duty marker.
            string temp = pAlarm.Alarm.szDesc.GetStringFromBytes();

            //格式：司机名|资格证号|上下班标志
            string[] arrDrvAlmInfo = temp.Split('|');
            if (arrDrvAlmInfo.Length < 3)
            {
                return;
            }

            var cardFlag = arrDrvAlmInfo[2].ToInt(0);
            if (cardFlag == 1) //上班
            {
                alarmType = ResourceHelper.FindKey("IcCardIn");
                device.OndutyDriver = arrDrvAlmInfo[0];
            }
            else if (cardFlag == 2)
            {
                alarmType = ResourceHelper.FindKey("IcCardOut");
                device.OndutyDriver = arrDrvAlmInfo[0] + "[" + ResourceHelper.FindKey("Jt808DriverOffDuty") + "]";
            }
            else if (pAlarm.Alarm.AlarmType == 3) //拔出
            {
                // This branch tests AlarmType, not the flag. When neither flag matches and
                // AlarmType is not 3, alarmType is left as passed.
                alarmType = ResourceHelper.FindKey("TypeUnknown");
            }
            // Three fields are already guaranteed by the early return, so the driver name and
            // licence are always written here.
            if (arrDrvAlmInfo.Length >= 2)
            {
                alarmInfo = ResourceHelper.FindKey("DriverName")/*驾驶姓名：xx，*/ + ":" + arrDrvAlmInfo[0] + "," + ResourceHelper.FindKey("DriverLicense")/*资格证号：*/ + ":" + arrDrvAlmInfo[1];
            }
        }

        private static void FormatElectonocLockEventAlarm(GPSVehicleAlarm_S pAlarm, ref string alarmType, ref string alarmInfo)
        {
            string temp = string.Empty;

            if (pAlarm.Alarm.szDesc != null)
            {
                temp = pAlarm.Alarm.szDesc.GetStringFromBytes();
            }
            // Only alarmType is written here; alarmInfo keeps the caller's value.
            alarmType = ResourceHelper.FindKey("AlarmTypeElectronicLock"); //"电控锁事件"
        }

        private static void FormatStudentIcCardEventAlarm(GPSVehicleAlarm_S pAlarm, ref string alarmType, ref string alarmInfo)
        {
            string temp = string.Empty;

            if (pAlarm.Alarm.szDesc != null)
            {
                temp = pAlarm.Alarm.szDesc.GetStringFromBytes();
            }

            alarmType = ResourceHelper.FindKey("StudentIcCardEventAlarm");
            // Param[0]=1 marks a card swipe and any other value a fingerprint. The decoded szDesc
            // text, which is empty when szDesc is null, comes before the event text.
            if (pAlarm.Alarm.Param[0] == 1) //APC学生卡刷卡
            {
                alarmInfo = temp + "," + ResourceHelper.FindKey("StudentCardSwipeEvent");
            }
            else
            {
                alarmInfo = temp + "," + ResourceHelper.FindKey("StudentCardFingerEvent");
            }
        }

        private static void FormatLanZhouTaxiOverTimeEventAlarm(GPSVehicleAlarm_S pAlarm, ref string alarmType, ref string alarmInfo)
        {
            string temp = string.Empty;
            if (pAlarm.Alarm.szDesc != null)
            {
                temp = pAlarm.Alarm.szDesc.GetStringFromBytes();//司机名|时间（单位s）|当前速度|司机卡号
            }

            alarmType = ResourceHelper.FindKey("AlarmTypeFatigueType64");

            // szDesc is name|login time|speed|card, and with fewer than four fields only the type
            // is set. Field 1 is a Unix second count added to 1970-01-01 with no time zone
            // conversion. If it does not parse, TryParse leaves 0 and the time reads 1970-01-01
            // 00:00:00.
            string[] arrDesc = temp.Split('|');

            if (arrDesc.Length < 4)
            {
                return;
            }
            long unixTime;
            long.TryParse(arrDesc[1], out unixTime);

            var dtStart = new DateTime(1970, 1, 1);
            DateTime toNow = dtStart.AddSeconds(unixTime);



            //司机刷卡登录时间
            alarmInfo = string.Format($"{ResourceHelper.FindKey("Jt808DriverSwipeCardTime")} {toNow:yyyy-MM-dd HH:mm:ss},{ResourceHelper.FindKey("DriverName")}: {arrDesc[0]},{ResourceHelper.FindKey("DriverCardId")}: {arrDesc[3]}"/*司机刷卡登录时间 2018-08-10 16:19:17,姓名:张三,卡号:11122234*/);
        }
        #endregion

        /// <summary>
        /// 扩展设备硬盘信息
        /// </summary>
        /// <param name="pAlarm"></param>
        /// <param name="alarmType"></param>
        /// <param name="alarmInfo"></param>
        private static void FormatExtDiskInfoChangedAlarm(GPSVehicleAlarm_S pAlarm, DeviceModel device, ref string alarmType, ref string alarmInfo)
        {
            // Bit 0 of Param[0] sets the disk-type search flag, and the whole value is stored on
            // the device; for example, 5 sets the flag and stores 5. Neither text output is
            // written.
            device.SupportDiskTypeSearch = ((pAlarm.Alarm.Param[0]) & 1) == 1;
            device.DiskExtInfo = pAlarm.Alarm.Param[0];
        }

        #endregion

        #endregion
    }
}
