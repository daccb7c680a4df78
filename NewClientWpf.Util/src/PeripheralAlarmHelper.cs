/*
 * Turns alarm records from the server into PeripheralAlarmModel objects whose fields are
 * localized, display-ready text. Each ConvertJsonTo… method copies the shared record fields and
 * turns raw coordinates in millionths of a degree into signed degrees, mostly using hemisphere
 * bits from a status word. It then asks a per-category Get…Desc table to map the numeric alarm
 * type to a resource key through ResourceHelper.FindKey. Categories are identified by a main type
 * number such as 100, 101, 57 or 203, and GetPeripheralAlarmTypeDesc and
 * GetPeripheralMaintTypeDesc dispatch on it. Where a record carries a Base64 extension blob,
 * private parsers read it field by field with a BinaryReader, swapping multi-byte integers out of
 * network byte order. They either write results into the model or return text.
 */
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Util.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace NewClientWpf.Util
{

    /// <summary>
    /// Holds no fields. Results depend only on the arguments and on the lookups the methods call:
    /// ResourceHelper, FenceHelper.Instance, Driver_PassengerHelper, VehicleStatusHelper and
    /// CommonHelper. Several converters and parsers modify the objects passed to them, such as the
    /// source record or the model, as well as returning a value.
    /// </summary>
    public static class PeripheralAlarmHelper
    {

        /// <summary>
        /// 获取Tpms报警状态
        /// </summary>
        /// <param name="alarmStatus"></param>
        /// <returns></returns>
        public static string GetTpmsAlarmStatus(int alarmStatus)
        {
            // Flags are collected in bit order 0 to 4, so the joined text always lists them in the
            // same order however many are set; bits above 4 are ignored. Example: alarmStatus 9
            // (binary 01001) sets bits 0 and 3 and yields the air-leak text followed by the
            // high-pressure text. A value of 0 leaves the list empty before it is joined.
            List<string> alarmList = new List<string>();

            if (BitHelper.BitGet(0, alarmStatus) == 1)
            {
                alarmList.Add(ResourceHelper.FindKey("Jt808TpmsAlarmAirLeak"));
            }

            if (BitHelper.BitGet(1, alarmStatus) == 1)
            {
                alarmList.Add(ResourceHelper.FindKey("Jt808TpmsAlarmLowElec"));
            }

            if (BitHelper.BitGet(2, alarmStatus) == 1)
            {
                alarmList.Add(ResourceHelper.FindKey("Jt808TpmsAlarmLowPressure"));
            }

            if (BitHelper.BitGet(3, alarmStatus) == 1)
            {
                alarmList.Add(ResourceHelper.FindKey("Jt808TpmsAlarmHighPressure"));
            }

            if (BitHelper.BitGet(4, alarmStatus) == 1)
            {
                alarmList.Add(ResourceHelper.FindKey("Jt808TpmsAlarmTempHigh"));
            }

            return alarmList.JoinTogether(',');
        }

        /// <summary>
        /// 获取Tpms单位
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        public static string GetTpmsPressureUnit(int unit)
        {
            // kPa is the starting value, so every unit not matched below reads as kPa: 2, negative
            // numbers and anything above 3. The codes are not in unit order: 0 gives kg/cm², 1
            // gives bar and 3 gives psi.
            string unitDesc = ResourceHelper.FindKey("Jt808TpmsUnitKpa");

            if (unit == 1)
            {
                unitDesc = ResourceHelper.FindKey("Jt808TpmsUnitBar");
            }
            else if (unit == 0)
            {
                unitDesc = ResourceHelper.FindKey("Jt808TpmsUnitKgcm2");
            }
            else if (unit == 3)
            {
                unitDesc = ResourceHelper.FindKey("Jt808TpmsUnitPsi");
            }

            return unitDesc;
        }

        /// <summary>
        /// 获取高级辅助报警类型描述
        /// </summary>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        public static string GetAdasAlarmTypeDesc(int alarmType)
        {
            // Unknown types fall through the switch and return string.Empty, so callers get a
            // blank description rather than an exception. The cases jump from 9 to 0x10 and from
            // 0x19 to 0x1F, which leaves 0x0A–0x0F and 0x1A–0x1E unmapped.
            string alarmTypeDesc = string.Empty;

            switch (alarmType)
            {
                case 1:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808AdasAlarmSubType1");
                    break;
                case 2:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808AdasAlarmSubType2");
                    break;
                case 3:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808AdasAlarmSubType3");
                    break;
                case 4:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808AdasAlarmSubType4");
                    break;
                case 5:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808AdasAlarmSubType5");
                    break;
                case 6:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808AdasAlarmSubType6");
                    break;
                case 7:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808AdasAlarmSubType7");
                    break;
                case 8:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808AdasAlarmSubType8");
                    break;
                case 9:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808AdasAlarmSubType9");
                    break;
                // From here the case labels are hex while most key suffixes are decimal: 0x10 maps
                // to …SubType16 and 0x14 to …SubType20. 0x1F keeps its hex digits as …SubType1F.
                // When adding a case, copy an existing key instead of deriving the suffix from the
                // value.
                case 0x10:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808AdasAlarmSubType16");
                    break;
                case 0x11:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808AdasAlarmSubType17");
                    break;
                case 0x12:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808AdasAlarmSubType18");
                    break;
                case 0x13:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808AdasAlarmSubType19");
                    break;
                case 0x14:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808AdasAlarmSubType20");
                    break;
                // 0x15 and 0x16 use keys outside the …SubTypeNN pattern. The key used for 0x16 is
                // also used by GetJt808AlarmTypeDesc for type 0x0B, so editing that resource text
                // changes both descriptions.
                case 0x15:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808AdasPCarAisleAlarm");
                    break;
                case 0x16:
                    alarmTypeDesc = ResourceHelper.FindKey("0x10024");
                    break;
                case 0x17:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808AdasAlarmSubType23");
                    break;
                case 0x18:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808AdasAlarmSubType24");
                    break;
                case 0x19:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808AdasAlarmSubType25");
                    break;
                case 0x1F:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808AdasAlarmSubType1F");
                    break;
                case 0x20:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808AdasAlarmSubType32");
                    break;
                case 0x21:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808AdasAlarmSubType33");
                    break;
                case 0x22:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808AdasAlarmSubType34");
                    break;
                // 0x20–0x23 are the highest mapped ADAS values; anything above them returns
                // string.Empty.
                case 0x23:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808AdasAlarmSubType35");
                    break;
            }

            return alarmTypeDesc;
        }

        /// <summary>
        /// 获取驾驶辅助报警类型描述
        /// </summary>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        public static string GetDsmAlarmTypeDesc(int alarmType)
        {
            // Same pattern as the ADAS table: unmatched values give string.Empty. The cases are
            // not in numeric order (0x0F comes after 0x13, 0x19 after 0x61), so read the whole
            // switch before adding a value. A duplicate case label is a compile error in C#.
            string alarmTypeDesc = string.Empty;

            switch (alarmType)
            {
                case 1:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType1");
                    break;
                case 2:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType2");
                    break;
                case 3:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType3");
                    break;
                case 4:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType4");
                    break;
                case 5:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType5");
                    break;
                case 6:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType6");
                    break;
                case 7:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType7");
                    break;
                // 0x0D is the only value between 8 and 0x0F with its own case apart from 0x0A
                // further down. 8, 9, 0x0B, 0x0C and 0x0E return string.Empty.
                case 0x0D:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType13");
                    break;
                case 0x10:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType16");
                    break;
                case 0x11:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType17");
                    break;
                case 0x12:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType18");
                    break;
                case 0x13:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType19");
                    break;
                case 0x0F:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubTypeF");
                    break;
                case 0x16:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType22");
                    break;
                // Key suffixes mix bases here. 0x52–0x54 keep their hex digits (…52 to …54), while
                // 0x55–0x59 use the decimal values (…85 to …89). 0x60 and 0x61 keep their hex
                // digits again.
                case 0x52:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType52");
                    break;
                case 0x53:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType53");
                    break;
                case 0x54:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType54");
                    break;
                case 0x55:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType85");
                    break;
                case 0x56:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType86");
                    break;
                case 0x57:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType87");
                    break;
                case 0x58:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType88");
                    break;
                case 0x59:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType89");
                    break;
                case 0x60:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType60");
                    break;
                case 0x61:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType61");
                    break;
                // The suffix does not follow the case value in this part of the table: 0x19 reads
                // …SubType62 and 0x17 reads …SubType55. Check the resource key, not the number,
                // when changing texts.
                case 0x19:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType62");
                    break;
                case 0x1A:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType1A");
                    break;
                case 0x1B:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType1B");
                    break;
                case 0x15:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType15");
                    break;
                case 0x17:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType55");
                    break;
                // The empty 0x0A label falls through to 0x18, so both codes share one description.
                case 0x0A:
                case 0x18:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType56");
                    break;
                case 0x81:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType81");
                    break;
            }

            return alarmTypeDesc;
        }

        /// <summary>
        /// 获取违法上传报警类型描述
        /// </summary>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        public static string GetIllegalAlarmTypeDesc(int alarmType)
        {
            // Codes 0x01–0x0C are contiguous and map to IoAlarmSubType1–12 in decimal. From 0x78
            // up the key keeps the hex digits, so 0x78 maps to IoAlarmSubType78. Any other value
            // returns string.Empty. This table is reached directly and through
            // GetIllagalReportAlarmType.
            string alarmTypeDesc = string.Empty;

            switch (alarmType)
            {
                case 0x01:
                    alarmTypeDesc = ResourceHelper.FindKey("IoAlarmSubType1");
                    break;
                case 0x02:
                    alarmTypeDesc = ResourceHelper.FindKey("IoAlarmSubType2");
                    break;
                case 0x03:
                    alarmTypeDesc = ResourceHelper.FindKey("IoAlarmSubType3");
                    break;
                case 0x04:
                    alarmTypeDesc = ResourceHelper.FindKey("IoAlarmSubType4");
                    break;
                case 0x05:
                    alarmTypeDesc = ResourceHelper.FindKey("IoAlarmSubType5");
                    break;
                case 0x06:
                    alarmTypeDesc = ResourceHelper.FindKey("IoAlarmSubType6");
                    break;
                case 0x07:
                    alarmTypeDesc = ResourceHelper.FindKey("IoAlarmSubType7");
                    break;
                case 0x08:
                    alarmTypeDesc = ResourceHelper.FindKey("IoAlarmSubType8");
                    break;
                case 0x09:
                    alarmTypeDesc = ResourceHelper.FindKey("IoAlarmSubType9");
                    break;
                case 0x0A:
                    alarmTypeDesc = ResourceHelper.FindKey("IoAlarmSubType10");
                    break;
                case 0x0B:
                    alarmTypeDesc = ResourceHelper.FindKey("IoAlarmSubType11");
                    break;
                case 0x0C:
                    alarmTypeDesc = ResourceHelper.FindKey("IoAlarmSubType12");
                    break;
                case 0x78:
                    alarmTypeDesc = ResourceHelper.FindKey("IoAlarmSubType78");
                    break;
                case 0x79:
                    alarmTypeDesc = ResourceHelper.FindKey("IoAlarmSubType79");
                    break;
                case 0x80:
                    alarmTypeDesc = ResourceHelper.FindKey("IoAlarmSubType80");
                    break;
                case 0x91:
                    alarmTypeDesc = ResourceHelper.FindKey("IoAlarmSubType91");
                    break;
                case 0x92:
                    alarmTypeDesc = ResourceHelper.FindKey("IoAlarmSubType92");
                    break;
                case 0x93:
                    alarmTypeDesc = ResourceHelper.FindKey("IoAlarmSubType93");
                    break;
                case 0x94:
                    alarmTypeDesc = ResourceHelper.FindKey("IoAlarmSubType94");
                    break;
                case 0x95:
                    alarmTypeDesc = ResourceHelper.FindKey("IoAlarmSubType95");
                    break;
            }

            return alarmTypeDesc;
        }

        /*盲区预警报警类型描述
        1：左前预警，为自动补盲的摄像头采集的图像；
        2：右前预警，为自动补盲的摄像头采集的图像；
        3：右后预警，为自动补盲的摄像头采集的图像；
        4：左后预警，为自动补盲的摄像头采集的图像；
        5：后预警，为自动补盲的摄像头采集的图像；
        9：左前预警，为自动补盲的摄像头采集的图像，鸣笛；
        10：右前预警，为自动补盲的摄像头采集的图像，鸣笛；
        11：右后预警，为自动补盲的摄像头采集的图像，鸣笛；
        12：左后预警，为自动补盲的摄像头采集的图像，鸣笛；
        13：后预警，为自动补盲的摄像头采集的图像，鸣笛；
        */
        /// <summary>
        /// 获取盲区预警报警类型描述
        /// </summary>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        public static string GetBsdAlarmTypeDesc(int alarmType)
        {
            // Values 1–5 are the plain warnings from the block comment above and 9 upward are the
            // horn variants. Of the horn variants only 9, 10 and 11 have cases, so 12 and 13
            // return string.Empty, like 6–8 and any other value.
            string alarmTypeDesc = string.Empty;

            switch (alarmType)
            {
                case 0x01:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808BsdAlarmSubType1");
                    break;
                case 0x02:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808BsdAlarmSubType2");
                    break;
                case 0x03:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808BsdAlarmSubType3");
                    break;
                case 0x04:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808BsdAlarmSubType4");
                    break;
                case 0x05:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808BsdAlarmSubType5");
                    break;
                case 0x09:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808BsdAlarmSubType9");
                    break;
                case 0x0A:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808BsdAlarmSubType10");
                    break;
                case 0x0B:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808BsdAlarmSubType11");
                    break;
            }

            return alarmTypeDesc;
        }

        /// <summary>
        /// 获取卫星定位报警类型描述
        /// </summary>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        public static string GetGnssAlarmTypeDesc(int alarmType)
        {
            // Four GNSS sub types are mapped. Sub types 1 and 4 also carry an extended value,
            // which GetGnssExtendAlarmInfo interprets separately.
            string alarmTypeDesc = string.Empty;

            switch (alarmType)
            {
                case 0x01:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808GnssAlarmSubType1");
                    break;
                case 0x02:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808GnssAlarmSubType2");
                    break;
                case 0x03:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808GnssAlarmSubType3");
                    break;
                case 0x04:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808GnssAlarmSubType4");
                    break;
            }

            return alarmTypeDesc;
        }

        /// <summary>
        /// 获取激烈驾驶报警类型描述
        /// </summary>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        public static string GetFiercelyDriveAlarmTypeDesc(int alarmType)
        {
            // Types 1–7 are mapped. ConvertJsonToFiercelyDriveModel relies on the same numbering
            // when it picks thresholds: 1–3 use an acceleration threshold, 4–7 use speed and
            // engine-speed thresholds.
            string alarmTypeDesc = string.Empty;

            switch (alarmType)
            {
                case 0x01:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808FiercelyDriveAlarmSubType1");
                    break;
                case 0x02:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808FiercelyDriveAlarmSubType2");
                    break;
                case 0x03:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808FiercelyDriveAlarmSubType3");
                    break;
                case 0x04:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808FiercelyDriveAlarmSubType4");
                    break;
                case 0x05:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808FiercelyDriveAlarmSubType5");
                    break;
                case 0x06:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808FiercelyDriveAlarmSubType6");
                    break;
                case 0x07:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808FiercelyDriveAlarmSubType7");
                    break;
            }

            return alarmTypeDesc;
        }

        /// <summary>
        /// 获取称重限载报警类型描述
        /// </summary>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        public static string GetWeightLimitAlarmTypeDesc(int alarmType)
        {
            // Only 1 and 2 are mapped. GetWeightLimitInfo uses the same two values to decide
            // whether the second load field is shown as the rated load or as the limit load.
            string alarmTypeDesc = string.Empty;

            switch (alarmType)
            {
                case 0x01:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808WeightLimitAlarmSubType1");
                    break;
                case 0x02:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808WeightLimitAlarmSubType2");
                    break;
            }

            return alarmTypeDesc;
        }

        /// <summary>
        /// 获取高度限高报警类型描述
        /// </summary>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        public static string GetHeightLimitAlarmTypeDesc(int alarmType)
        {
            // Only type 1 gets a description. GetHeightLimitInfo likewise shows the road limit
            // height only for type 1.
            string alarmTypeDesc = string.Empty;

            if (alarmType == 0x01)
            {
                alarmTypeDesc = ResourceHelper.FindKey("Jt808WeightLimitAlarmSubType1");
            }

            return alarmTypeDesc;
        }

        /// <summary>
        /// 获取AI视频监控报警类型描述
        /// </summary>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        public static string GetMonitorAlarmTypeDesc(int alarmType)
        {
            // Only 0x01 and 0x80 are mapped; every other value returns string.Empty.
            string alarmTypeDesc = string.Empty;

            switch (alarmType)
            {
                case 0x01:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808MonitorAlarmSubType1");
                    break;

                case 0x80:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808MonitorAlarmSubType80");
                    break;
            }

            return alarmTypeDesc;
        }

        /// <summary>
        /// 获取终端上报报警类型描述
        /// </summary>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        public static string GetJt808AlarmTypeDesc(int alarmType)
        {
            // Terminal-reported types reuse keys from other tables: 0xF1 shares the DSM …SubType60
            // text and 0x0123 the DSM …SubType52 text. 0x0123 does not fit in a byte, so
            // GetPeripheralAlarmTypeDesc(int), whose sub type is only the low byte, can never
            // produce it. It arrives only through direct calls such as the one in
            // ConvertJsonToJt808Model.
            string alarmTypeDesc = string.Empty;

            switch (alarmType)
            {
                case 0x0B:
                    alarmTypeDesc = ResourceHelper.FindKey("0x10024");
                    break;
                case 0x31:
                    alarmTypeDesc = ResourceHelper.FindKey("AlarmSupervisorAlarmType13");
                    break;
                case 0x97:
                    alarmTypeDesc = ResourceHelper.FindKey("0x10115");
                    break;
                case 0xF1:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType60");
                    break;
                case 0x0123:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808DsmAlarmSubType52");
                    break;
            }

            return alarmTypeDesc;
        }

        /// <summary>
        /// 获取GNSS超速类型描述
        /// </summary>
        /// <param name="overspeedType"></param>
        /// <returns></returns>
        public static string GetGnssOverspeedTypeDesc(int overspeedType)
        {
            // Bits 0 and 1 of overspeedType are independent, so both texts can appear together.
            // Value 3 yields both, value 2 only the second, and 0 leaves the list empty.
            List<string> extendStatusList = new List<string>();

            if (BitHelper.BitGet(0, overspeedType) == 1)
            {
                extendStatusList.Add(ResourceHelper.FindKey("Jt808GnssOverspeedAlarmSubType1"));
            }

            if (BitHelper.BitGet(1, overspeedType) == 1)
            {
                extendStatusList.Add(ResourceHelper.FindKey("Jt808GnssOverspeedAlarmSubType2"));
            }

            return extendStatusList.JoinTogether(',');
        }

        /// <summary>
        /// 获取GNSS扩展报警信息
        /// </summary>
        /// <param name="alarmType"></param>
        /// <param name="extendType"></param>
        /// <returns></returns>
        public static string GetGnssExtendAlarmInfo(int alarmType, int extendType)
        {
            // extendType is interpreted by GNSS sub type. For 1 it is treated as an overspeed bit
            // mask, and for 4 as a camera channel number. For sub types 2, 3 or anything else the
            // result is string.Empty.
            string alarmInfo = string.Empty;
            if (alarmType == 1)
            {
                alarmInfo = GetGnssOverspeedTypeDesc(extendType);
            }
            else if (alarmType == 0x04)
            {
                alarmInfo = GetGnssCameraCoveredChannel(extendType);
            }

            return alarmInfo;
        }

        /// <summary>
        /// 获取GNSS遮挡通道描述
        /// </summary>
        /// <param name="channel"></param>
        /// <returns></returns>
        public static string GetGnssCameraCoveredChannel(int channel)
        {
            // Channel numbers 1–13 map to logical camera positions. 0, negative values and
            // anything above 13 return string.Empty.
            string alarmInfo = string.Empty;
            switch (channel)
            {
                case 1:
                    alarmInfo = ResourceHelper.FindKey("Jt1076LogicalChannelTypeDriver");
                    break;
                case 2:
                    alarmInfo = ResourceHelper.FindKey("Jt1076LogicalChannelTypeFront");
                    break;
                case 3:
                    alarmInfo = ResourceHelper.FindKey("Jt1076LogicalChannelTypeFrontDoor");
                    break;
                case 4:
                    alarmInfo = ResourceHelper.FindKey("Jt1076LogicalChannelTypeHead");
                    break;
                case 5:
                    alarmInfo = ResourceHelper.FindKey("Jt1076LogicalChannelTypeBack");
                    break;
                case 6:
                    alarmInfo = ResourceHelper.FindKey("Jt1076LogicalChannelTypeBackDoor");
                    break;
                case 7:
                    alarmInfo = ResourceHelper.FindKey("Jt1076LogicalChannelTypeLuggage");
                    break;
                case 8:
                    alarmInfo = ResourceHelper.FindKey("Jt1076LogicalChannelTypeLeft");
                    break;
                case 9:
                    alarmInfo = ResourceHelper.FindKey("Jt1076LogicalChannelTypeRight");
                    break;
                case 10:
                    alarmInfo = ResourceHelper.FindKey("Jt1076LogicalChannelTypeDirectBack");
                    break;
                case 11:
                    alarmInfo = ResourceHelper.FindKey("Jt1076LogicalChannelTypeMiddle");
                    break;
                case 12:
                    alarmInfo = ResourceHelper.FindKey("Jt1076LogicalChannelTypeMiddleDoor");
                    break;
                case 13:
                    alarmInfo = ResourceHelper.FindKey("Jt1076LogicalChannelTypeDriverSeatDoor");
                    break;
            }

            return alarmInfo;
        }

        /// <summary>
        /// 获取驾驶员身份识别报警类型描述
        /// </summary>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        public static string GetDriverIdentityAlarmTypeDesc(int alarmType)
        {
            // Case order is not numeric. 0 uses a standalone recognition key, 5 maps to …SubType0,
            // and 1–4 map to …SubType1–4. Both identity extension parsers treat 0 and 5 as the
            // types that also carry a matching rate and a face ID.
            string alarmTypeDesc = string.Empty;

            switch (alarmType)
            {
                case 0x0:
                    alarmTypeDesc = ResourceHelper.FindKey("DriverIdentityRecognition");
                    break;
                case 0x5:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeDriverIdentitySubType0");
                    break;
                case 0x1:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeDriverIdentitySubType1");
                    break;
                case 0x2:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeDriverIdentitySubType2");
                    break;
                case 0x3:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeDriverIdentitySubType3");
                    break;
                case 0x4:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeDriverIdentitySubType4");
                    break;
            }

            return alarmTypeDesc;
        }

        /// <summary>
        /// 获取整车状态报警类型描述
        /// </summary>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        public static string GetVehicleStatusAlarmTypeDesc(int alarmType)
        {
            // Main type 57 sub types come in two forms: 0x0100–0x0600 in steps of 0x0100, and the
            // low values 1 and 2. Values from 0x0100 up only arrive through the two-argument
            // GetPeripheralAlarmTypeDesc with the full value, as ConvertJsonCommonToModel and
            // ConvertJsonToActiveSafeModel call it. The one-argument overload splits the code into
            // bytes and cannot produce them.
            string alarmTypeDesc = string.Empty;

            switch (alarmType)
            {
                case 0x0100:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeVehicleStatusSubType1");
                    break;
                case 0x0200:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeVehicleStatusSubType2");
                    break;
                case 0x0300:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeVehicleStatusSubType3");
                    break;
                case 0x0400:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeVehicleStatusSubType4");
                    break;
                case 0x0500:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeVehicleStatusSubType5");
                    break;
                case 0x0600:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeVehicleStatusSubType6");
                    break;
                // The low values 1 and 2 map to SubType7 and SubType8, continuing the numbering
                // after the 0x0100 block.
                case 0x1:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeVehicleStatusSubType7");
                    break;
                case 0x2:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeVehicleStatusSubType8");
                    break;

            }

            return alarmTypeDesc;
        }

        /// <summary>
        /// 获取驾驶行为状态报警类型描述
        /// </summary>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        public static string GetDrivingStatusAlarmTypeDesc(int alarmType)
        {
            // Same layout as the vehicle-status table: 0x0100–0x0500, plus the low value 1, which
            // maps to SubType6.
            string alarmTypeDesc = string.Empty;

            switch (alarmType)
            {
                case 0x0100:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeDrivingStatusSubType1");
                    break;
                case 0x0200:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeDrivingStatusSubType2");
                    break;
                case 0x0300:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeDrivingStatusSubType3");
                    break;
                case 0x0400:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeDrivingStatusSubType4");
                    break;
                case 0x0500:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeDrivingStatusSubType5");
                    break;
                case 0x1:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeDrivingStatusSubType6");
                    break;

            }

            return alarmTypeDesc;
        }

        /// <summary>
        /// 获取车辆故障报警类型描述
        /// </summary>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        public static string GetVehicleFailureAlarmTypeDesc(int alarmType)
        {
            // Only 0x0100–0x0900 in steps of 0x0100 are mapped; no low values are mapped here, so
            // 1 or 2 return string.Empty.
            string alarmTypeDesc = string.Empty;

            switch (alarmType)
            {
                case 0x0100:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeVehicleFailureSubType1");
                    break;
                case 0x0200:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeVehicleFailureSubType2");
                    break;
                case 0x0300:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeVehicleFailureSubType3");
                    break;
                case 0x0400:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeVehicleFailureSubType4");
                    break;
                case 0x0500:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeVehicleFailureSubType5");
                    break;
                case 0x0600:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeVehicleFailureSubType6");
                    break;
                case 0x0700:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeVehicleFailureSubType7");
                    break;
                case 0x0800:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeVehicleFailureSubType8");
                    break;
                case 0x0900:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeVehicleFailureSubType9");
                    break;
            }

            return alarmTypeDesc;
        }


        /// <summary>
        /// 获取公路运输疫情防控报警类型描述
        /// </summary>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        public static string GetEpidemicControlAlarmTypeDesc(int alarmType)
        {
            // Sub types 1–4 of main type 203. Sub types 2, 3 and 4 also carry a Base64 extension
            // blob, which GetActiveSafeEpidemicControlAlarmExtraInfo parses.
            string alarmTypeDesc = string.Empty;

            switch (alarmType)
            {
                case 1:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeEpidemicControlAlarmSubType1");
                    break;
                case 2:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeEpidemicControlAlarmSubType2");
                    break;
                case 3:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeEpidemicControlAlarmSubType3");
                    break;
                case 4:
                    alarmTypeDesc = ResourceHelper.FindKey("ActiveSafeEpidemicControlAlarmSubType4");
                    break;
            }

            return alarmTypeDesc;
        }

        /// <summary>
        /// 获取Tpms报警类型描述
        /// </summary>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        public static string GetTpmsAlarmTypeDesc(int alarmType)
        {
            // Each TPMS alarm has two codes: a lower one (0xE9–0xED) that marks the start and a
            // higher one (0x011B–0x011F) that marks the end. Both share one description and
            // isStart tells them apart. Example: 0x011D selects the low-pressure text with isStart
            // false, giving low-pressure text plus the end text. An unknown code leaves the
            // description empty while isStart stays true, so the result is only the start text.
            string alarmTypeDesc = string.Empty;
            bool isStart = true;
            switch (alarmType)
            {
                case 0xE9:
                case 0x011B:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808TpmsAlarmAirLeak");
                    // isStart is computed inside each pair, so one branch serves both the start
                    // code and the end code.
                    isStart = alarmType == 0xE9;
                    break;
                case 0xEA:
                case 0x011C:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808TpmsAlarmLowElec");
                    isStart = alarmType == 0xEA;
                    break;
                case 0xEB:
                case 0x011D:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808TpmsAlarmLowPressure");
                    isStart = alarmType == 0xEB;
                    break;
                case 0xEC:
                case 0x011E:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808TpmsAlarmHighPressure");
                    isStart = alarmType == 0xEC;
                    break;
                case 0xED:
                case 0x011F:
                    alarmTypeDesc = ResourceHelper.FindKey("Jt808TpmsAlarmTempHigh");
                    isStart = alarmType == 0xED;
                    break;
            }

            // The start or end text is appended straight after the description with no separator.
            var status = isStart ? ResourceHelper.FindKey("AlarmStart") : ResourceHelper.FindKey("AlarmEnd");

            return $"{alarmTypeDesc}{status}";
        }

        /// <summary>
        /// 获取速标协议Tpms报警信息
        /// </summary>
        /// <param name="alarmItems"></param>
        /// <returns></returns>
        public static string GetSuBiaoTpmsAlarmInfo(List<SuBiaoTireAlarmItemModel> alarmItems)
        {
            // Eight buckets, one per alarm bit 0–7. Each collects the names of the tires that
            // raised that bit, so the final text is grouped by alarm type rather than by tire.
            List<string> alarmList = new List<string>();
            List<string> alarmType00 = new List<string>();
            List<string> alarmType01 = new List<string>();
            List<string> alarmType02 = new List<string>();
            List<string> alarmType03 = new List<string>();
            List<string> alarmType04 = new List<string>();
            List<string> alarmType05 = new List<string>();
            List<string> alarmType06 = new List<string>();
            List<string> alarmType07 = new List<string>();
            alarmItems?.ForEach(alarm =>
            {
                // Tires with no alarm bits are skipped early; the eight calls below would add
                // nothing for them anyway. Example: CalibrationId 3 with AlarmEvent 5 (binary 101)
                // adds the tire name plus 3 to buckets 0 and 2. Only bits 0–7 are examined.
                if (alarm.AlarmEvent == 0) return;
                AddTpmsAlarm(alarm.CalibrationId, 0, alarm.AlarmEvent, alarmType00);
                AddTpmsAlarm(alarm.CalibrationId, 1, alarm.AlarmEvent, alarmType01);
                AddTpmsAlarm(alarm.CalibrationId, 2, alarm.AlarmEvent, alarmType02);
                AddTpmsAlarm(alarm.CalibrationId, 3, alarm.AlarmEvent, alarmType03);
                AddTpmsAlarm(alarm.CalibrationId, 4, alarm.AlarmEvent, alarmType04);
                AddTpmsAlarm(alarm.CalibrationId, 5, alarm.AlarmEvent, alarmType05);
                AddTpmsAlarm(alarm.CalibrationId, 6, alarm.AlarmEvent, alarmType06);
                AddTpmsAlarm(alarm.CalibrationId, 7, alarm.AlarmEvent, alarmType07);
            });

            // Buckets are emitted in bit order and empty ones are dropped. For tires 3 and 5 with
            // bit 0, and tire 3 with bit 2, the result is "<type 0 text>(<tire>3,<tire>5),<type 2
            // text>(<tire>3)".
            GenerateSuBiaoTpmsAlarm(0, alarmType00, alarmList);
            GenerateSuBiaoTpmsAlarm(1, alarmType01, alarmList);
            GenerateSuBiaoTpmsAlarm(2, alarmType02, alarmList);
            GenerateSuBiaoTpmsAlarm(3, alarmType03, alarmList);
            GenerateSuBiaoTpmsAlarm(4, alarmType04, alarmList);
            GenerateSuBiaoTpmsAlarm(5, alarmType05, alarmList);
            GenerateSuBiaoTpmsAlarm(6, alarmType06, alarmList);
            GenerateSuBiaoTpmsAlarm(7, alarmType07, alarmList);

            return alarmList.JoinTogether(',');
        }

        /// <summary>
        /// 生成速标协议Tpms报警
        /// </summary>
        /// <param name="alarmType"></param>
        /// <param name="alarmSources"></param>
        /// <param name="alarms"></param>
        private static void GenerateSuBiaoTpmsAlarm(int alarmType, List<string> alarmSources, List<string> alarms)
        {
            // Null lists are ignored and an empty source list adds nothing, so an alarm type with
            // no tires never produces an empty pair of parentheses.
            if (alarmSources == null || alarms == null) return;
            if (alarmSources.Any())
            {
                alarms.Add($"{GetSuBiaoTpmsAlarmTypeDesc(alarmType)}({alarmSources.JoinTogether(',')})");
            }
        }


        /// <summary>
        /// 获取速标协议Tpms报警类型描述
        /// </summary>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        private static string GetSuBiaoTpmsAlarmTypeDesc(int alarmType)
        {
            // Maps bit positions 0–7 to their TPMS alarm texts. The indexes must match those that
            // GetSuBiaoTpmsAlarmInfo passes to AddTpmsAlarm and to this method.
            string alarmTypeDesc = string.Empty;
            switch (alarmType)
            {
                case 0:
                    alarmTypeDesc = ResourceHelper.FindKey("TpmsAlarmType00");
                    break;
                case 1:
                    alarmTypeDesc = ResourceHelper.FindKey("TpmsAlarmType01");
                    break;
                case 2:
                    alarmTypeDesc = ResourceHelper.FindKey("TpmsAlarmType02");
                    break;
                case 3:
                    alarmTypeDesc = ResourceHelper.FindKey("TpmsAlarmType03");
                    break;
                case 4:
                    alarmTypeDesc = ResourceHelper.FindKey("TpmsAlarmType04");
                    break;
                case 5:
                    alarmTypeDesc = ResourceHelper.FindKey("TpmsAlarmType05");
                    break;
                case 6:
                    alarmTypeDesc = ResourceHelper.FindKey("TpmsAlarmType06");
                    break;
                case 7:
                    alarmTypeDesc = ResourceHelper.FindKey("TpmsAlarmType07");
                    break;
            }

            return alarmTypeDesc;
        }

        /// <summary>
        /// 获取速标协议胎压状态
        /// </summary>
        /// <param name="tires"></param>
        /// <returns></returns>
        public static string GetSuBiaoTpmsStatusInfo(List<SuBiaoTireAlarmItemModel> tires)
        {
            // One entry per tire, in list order, including tires without any alarm. A null list
            // leaves the list empty.
            List<string> tireList = new List<string>();
            tires?.ForEach(tire =>
            {
                tireList.Add(GetTireStatus(tire));
            });

            return tireList.JoinTogether(',');
        }

        /// <summary>
        /// 获取胎状态
        /// </summary>
        /// <param name="tire"></param>
        /// <returns></returns>
        private static string GetTireStatus(SuBiaoTireAlarmItemModel tire)
        {
            // A null entry yields string.Empty, which still occupies a slot in the list that the
            // caller joins.
            if (tire == null) return string.Empty;
            // Pressure, temperature and battery are printed raw with fixed unit suffixes (Kpa, ℃,
            // %) and are not scaled. Example: CalibrationId 2, pressure 250, temperature 31 and
            // battery 90 give "<tire>2(<pressure>[250Kpa],<temp>[31℃],<battery>[90%])".
            return $"{ResourceHelper.FindKey("TpmsTireName")}{tire.CalibrationId}({ResourceHelper.FindKey("TpmsTirePressure")}[{tire.CurTirePress}Kpa],{ResourceHelper.FindKey("TpmsTireTemperature")}[{tire.CurTireTemperature}℃],{ResourceHelper.FindKey("TpmsTireBattery")}[{tire.BatteryQuantity}%])";
        }

        /// <summary>
        /// 添加胎压报警
        /// </summary>
        /// <param name="tiredId"></param>
        /// <param name="bitIndex"></param>
        /// <param name="alarmFlag"></param>
        /// <param name="alarms"></param>
        private static void AddTpmsAlarm(int tiredId, int bitIndex, int alarmFlag, List<string> alarms)
        {
            // bitIndex selects which alarm list the tire joins, and tiredId only labels the entry.
            // The same tire can land in several lists when several bits are set.
            if (BitHelper.BitGet(bitIndex, alarmFlag) == 1)
            {
                alarms.Add($"{ResourceHelper.FindKey("TpmsTireName")}{ tiredId}");
            }
        }

        //---------------------主动安全------------------------

        /// <summary>
        /// 获取车道偏离预警类型描述
        /// </summary>
        /// <param name="laneDepartType"></param>
        /// <returns></returns>
        private static string GetLaneDepartTypeDesc(int laneDepartType)
        {
            // Byte value 1 is left and 2 is right; any other value returns string.Empty. The
            // lane-departure parsers use the empty result to skip appending anything.
            string desc = string.Empty;
            if (laneDepartType == 1)
            {
                desc = ResourceHelper.FindKey("Jt808AlarmDeviateTypeLeft");
            }
            else if (laneDepartType == 2)
            {
                desc = ResourceHelper.FindKey("Jt808AlarmDeviateTypeRight");
            }

            return desc;
        }

        /// <summary>
        /// 获取禁行路段类型描述
        /// </summary>
        /// <param name="roadType"></param>
        /// <returns></returns>
        private static string GetForbidRoadTypeDesc(int roadType)
        {
            // Only 1 and 2 are mapped. Any other road type leaves the label empty, so the
            // forbidden-road entry becomes just a colon followed by the fence name.
            string desc = string.Empty;
            if (roadType == 1)
            {
                desc = ResourceHelper.FindKey("ForbidRoadType1");
            }
            else if (roadType == 2)
            {
                desc = ResourceHelper.FindKey("ForbidRoadType2");
            }

            return desc;
        }

        /// <summary>
        /// 获取摄像头遮挡失效类型描述
        /// </summary>
        /// <param name="cameraCoveredInvalidType"></param>
        /// <returns></returns>
        private static string GetCameraCoveredInvalidTypeDesc(int cameraCoveredInvalidType)
        {
            // Only 1 and 2 are mapped; other values give string.Empty, and
            // GetActiveSafeCameraCoveredInvalidAlarmExtraInfo still adds that empty text as an
            // entry.
            string desc = string.Empty;
            if (cameraCoveredInvalidType == 1)
            {
                desc = ResourceHelper.FindKey("CameraCoveredInvalidType1");
            }
            else if (cameraCoveredInvalidType == 2)
            {
                desc = ResourceHelper.FindKey("CameraCoveredInvalidType2");
            }

            return desc;
        }

        /// <summary>
        /// 获取主动安全车道偏离预警扩展信息
        /// </summary>
        /// <param name="model"></param>
        /// <param name="base64Str"></param>
        /// <returns></returns>
        private static string GetActiveSafeLaneDepartWarningExtraInfo(PeripheralAlarmModel model, string base64Str)
        {
            // The extension layout is a single byte, the departure side. The side text is appended
            // to model.AlarmType in parentheses, giving "<type>(<side>)". The returned string is
            // joined from extraInfoList, which this method never fills.
            List<string> extraInfoList = new List<string>();
            if (string.IsNullOrEmpty(base64Str))
            {
                return string.Empty;
            }
            // Convert.FromBase64String throws FormatException on malformed text, and ReadByte
            // throws EndOfStreamException on an empty payload. Neither is caught here, so the
            // exception reaches the converter's try block, which logs it and returns null.
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64Str)))
            using (BinaryReader br = new BinaryReader(ms))
            {
                // Only the first byte is read; anything after it in the blob is ignored.
                string laneDepartType = GetLaneDepartTypeDesc(br.ReadByte());
                if (!string.IsNullOrEmpty(laneDepartType))
                {
                    model.AlarmType = model.AlarmType + $"({laneDepartType})";
                }
            }

            return extraInfoList.JoinTogether(',');
        }

        /// <summary>
        /// 获取主动安全车道偏离预警扩展信息
        /// </summary>
        /// <param name="base64Str"></param>
        /// <returns></returns>
        private static Tuple<string, string, int> GetActiveSafeLaneDepartWarningExtraInfo(string base64Str)
        {
            // Returns (side text, extra text, 0). The first slot carries the departure side rather
            // than an alarm state, and the third item is 0 on every path. The overspeed, route and
            // forbidden-road parsers return the raw state byte there instead.
            List<string> extraInfoList = new List<string>();
            string alarmState = string.Empty;
            if (string.IsNullOrEmpty(base64Str))
            {
                return Tuple.Create(string.Empty, string.Empty, 0);
            }
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64Str)))
            using (BinaryReader br = new BinaryReader(ms))
            {
                string laneDepartType = GetLaneDepartTypeDesc(br.ReadByte());
                if (!string.IsNullOrEmpty(laneDepartType))
                {
                    alarmState = laneDepartType;
                }
            }

            return Tuple.Create(alarmState, extraInfoList.JoinTogether(','), 0);
        }

        /// <summary>
        /// 获取主动安全超速预警扩展信息
        /// </summary>
        /// <param name="model"></param>
        /// <param name="base64Str"></param>
        /// <returns></returns>
        private static string GetActiveSafeOverspeedAlarmExtraInfo(PeripheralAlarmModel model, string base64Str)
        {
            // Layout: one state byte, then a 6-byte BCD start time, 7 bytes in all. The state text
            // is appended to model.AlarmType with no separator, and model.ExtendStatus gets the
            // start time as "<start label>:yyyy-MM-dd HH:mm:ss".
            List<string> extraInfoList = new List<string>();
            if (string.IsNullOrEmpty(base64Str))
            {
                return string.Empty;
            }
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64Str)))
            using (BinaryReader br = new BinaryReader(ms))
            {
                string alarmState = CommonHelper.GetAlarmState(br.ReadByte());
                model.AlarmType = model.AlarmType + $"{alarmState}";
                // ReadBytes(6) returns fewer bytes instead of throwing when the blob is short; how
                // BcdToDateTime treats a short array is up to that extension.
                var startTime = br.ReadBytes(6).BcdToDateTime();
                model.ExtendStatus = $"{ResourceHelper.FindKey("AlarmStartTime")}:{startTime:yyyy-MM-dd HH:mm:ss}";
            }

            return extraInfoList.JoinTogether(',');
        }

        /// <summary>
        /// 获取主动安全超速预警扩展信息
        /// </summary>
        /// <param name="base64Str"></param>
        /// <returns></returns>
        private static Tuple<string, string, int> GetActiveSafeOverspeedAlarmExtraInfo(string base64Str)
        {
            // Reads the same 7-byte layout as the model overload but changes nothing outside. It
            // returns (state text, start time text, raw state byte), so the state is available
            // both as text and as a number.
            List<string> extraInfoList = new List<string>();
            string alarmState = string.Empty;
            int state = 0;
            if (string.IsNullOrEmpty(base64Str))
            {
                return Tuple.Create(alarmState, string.Empty, 0);
            }
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64Str)))
            using (BinaryReader br = new BinaryReader(ms))
            {
                byte stateByte = br.ReadByte();
                alarmState = CommonHelper.GetAlarmState(stateByte);
                state = stateByte;
                var startTime = br.ReadBytes(6).BcdToDateTime();
                extraInfoList.Add($"{ResourceHelper.FindKey("AlarmStartTime")}:{startTime:yyyy-MM-dd HH:mm:ss}");
            }

            return Tuple.Create(alarmState, extraInfoList.JoinTogether(','), state);
        }

        /// <summary>
        /// 获取主动安全路线偏移预警扩展信息
        /// </summary>
        /// <param name="model"></param>
        /// <param name="base64Str"></param>
        /// <returns></returns>
        private static string GetActiveSafeRouteDeviationAlarmExtraInfo(PeripheralAlarmModel model, string base64Str)
        {
            // Layout: state byte, 6-byte BCD start time, then a 4-byte big-endian route ID, 11
            // bytes in all. The route ID is resolved through FenceHelper so its name can be shown.
            // An unknown ID gives a null fence, and the entry ends with nothing after the colon.
            List<string> extraInfoList = new List<string>();
            if (string.IsNullOrEmpty(base64Str))
            {
                return string.Empty;
            }
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64Str)))
            using (BinaryReader br = new BinaryReader(ms))
            {
                string alarmState = CommonHelper.GetAlarmState(br.ReadByte());
                model.AlarmType = model.AlarmType + $"{alarmState}";
                var startTime = br.ReadBytes(6).BcdToDateTime();
                extraInfoList.Add($"{ResourceHelper.FindKey("AlarmStartTime")}:{startTime:yyyy-MM-dd HH:mm:ss}");
                // NetworkToHostOrder swaps the big-endian wire value into host order, so bytes 00
                // 00 01 2C become 300. The signed read is then cast to uint, which keeps the bit
                // pattern for IDs of 0x80000000 and above.
                int routeId = IPAddress.NetworkToHostOrder(br.ReadInt32());
                var fence = FenceHelper.Instance.GetFence((uint)routeId);
                extraInfoList.Add($"{ResourceHelper.FindKey("ReportRouteName")}:{fence?.MarkerName}");
            }

            return extraInfoList.JoinTogether(',');
        }

        /// <summary>
        /// 获取主动安全路线偏移预警扩展信息
        /// </summary>
        /// <param name="base64Str"></param>
        /// <returns></returns>
        private static Tuple<string, string, int> GetActiveSafeRouteDeviationAlarmExtraInfo(string base64Str)
        {
            // Same 11-byte layout as the model overload. Returns (state text, "<start time>,<route
            // name>" text, raw state byte).
            List<string> extraInfoList = new List<string>();
            string alarmState = string.Empty;
            int state = 0;
            if (string.IsNullOrEmpty(base64Str))
            {
                return Tuple.Create(alarmState, string.Empty, 0);
            }
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64Str)))
            using (BinaryReader br = new BinaryReader(ms))
            {
                byte stateByte = br.ReadByte();
                alarmState = CommonHelper.GetAlarmState(stateByte);
                state = stateByte;
                var startTime = br.ReadBytes(6).BcdToDateTime();
                extraInfoList.Add($"{ResourceHelper.FindKey("AlarmStartTime")}:{startTime:yyyy-MM-dd HH:mm:ss}");
                int routeId = IPAddress.NetworkToHostOrder(br.ReadInt32());
                var fence = FenceHelper.Instance.GetFence((uint)routeId);
                extraInfoList.Add($"{ResourceHelper.FindKey("ReportRouteName")}:{fence?.MarkerName}");
            }

            return Tuple.Create(alarmState, extraInfoList.JoinTogether(','), state);
        }

        /// <summary>
        /// 获取主动安全禁行预警扩展信息
        /// </summary>
        /// <param name="model"></param>
        /// <param name="base64Str"></param>
        /// <returns></returns>
        private static string GetActiveSafeForbidRoadAlarmExtraInfo(PeripheralAlarmModel model, string base64Str)
        {
            // Layout: state byte, 6-byte BCD start time, 1-byte road type, 4-byte big-endian road
            // ID, 12 bytes in all. The road type text becomes the label in front of the fence
            // name, as "<type text>:<fence name>".
            List<string> extraInfoList = new List<string>();
            if (string.IsNullOrEmpty(base64Str))
            {
                return string.Empty;
            }
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64Str)))
            using (BinaryReader br = new BinaryReader(ms))
            {
                string alarmState = CommonHelper.GetAlarmState(br.ReadByte());
                model.AlarmType = model.AlarmType + $"{alarmState}";
                var startTime = br.ReadBytes(6).BcdToDateTime();
                extraInfoList.Add($"{ResourceHelper.FindKey("AlarmStartTime")}:{startTime:yyyy-MM-dd HH:mm:ss}");
                // The road type byte must be read before the 4-byte ID; swapping these reads would
                // shift the ID by one byte.
                string forbidRoadType = GetForbidRoadTypeDesc(br.ReadByte());
                int forbidRoadId = IPAddress.NetworkToHostOrder(br.ReadInt32());
                var forbidRoad = FenceHelper.Instance.GetFence((uint)forbidRoadId);
                extraInfoList.Add($"{forbidRoadType}:{forbidRoad?.MarkerName}");
            }

            return extraInfoList.JoinTogether(',');
        }

        /// <summary>
        /// 获取主动安全禁行预警扩展信息
        /// </summary>
        /// <param name="base64Str"></param>
        /// <returns></returns>
        private static Tuple<string, string, int> GetActiveSafeForbidRoadAlarmExtraInfo(string base64Str)
        {
            // Same 12-byte layout as the model overload. Returns (state text, "<start
            // time>,<type>:<road name>" text, raw state byte).
            List<string> extraInfoList = new List<string>();
            string alarmState = string.Empty;
            int state = 0;
            if (string.IsNullOrEmpty(base64Str))
            {
                return Tuple.Create(alarmState, string.Empty, 0);
            }
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64Str)))
            using (BinaryReader br = new BinaryReader(ms))
            {
                var stateByte = br.ReadByte();
                alarmState = CommonHelper.GetAlarmState(stateByte);
                state = stateByte;
                var startTime = br.ReadBytes(6).BcdToDateTime();
                extraInfoList.Add($"{ResourceHelper.FindKey("AlarmStartTime")}:{startTime:yyyy-MM-dd HH:mm:ss}");
                string forbidRoadType = GetForbidRoadTypeDesc(br.ReadByte());
                int forbidRoadId = IPAddress.NetworkToHostOrder(br.ReadInt32());
                var forbidRoad = FenceHelper.Instance.GetFence((uint)forbidRoadId);
                extraInfoList.Add($"{forbidRoadType}:{forbidRoad?.MarkerName}");
            }

            return Tuple.Create(alarmState, extraInfoList.JoinTogether(','), state);
        }

        /// <summary>
        /// 获取主动安全摄像头遮挡或失效预警报警扩展信息
        /// </summary>
        /// <param name="base64Str"></param>
        /// <returns></returns>
        private static string GetActiveSafeCameraCoveredInvalidAlarmExtraInfo(string base64Str)
        {
            // The layout is one type byte. Exactly one entry is added even when the type is
            // neither 1 nor 2 and its description is empty.
            List<string> extraInfoList = new List<string>();
            if (string.IsNullOrEmpty(base64Str))
            {
                return string.Empty;
            }
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64Str)))
            using (BinaryReader br = new BinaryReader(ms))
            {
                byte cameraCoveredInvalidTypeByte = br.ReadByte();
                extraInfoList.Add(GetCameraCoveredInvalidTypeDesc(cameraCoveredInvalidTypeByte));
            }

            return extraInfoList.JoinTogether(',');
        }

        /// <summary>
        /// 获取主动安全疫情防控报警扩展信息
        /// </summary>
        /// <param name="model"></param>
        /// <param name="base64Str"></param>
        /// <returns></returns>
        private static string GetActiveSafeEpidemicControlAlarmExtraInfo(PeripheralAlarmModel model, string base64Str)
        {
            // The field layout depends on model.SrcAlarmType. Sub types 2 and 3 read two
            // big-endian int16 values in hundredths of a degree: temperature, then threshold. Sub
            // type 4 reads a 37-byte health record. Values go into model properties, and any other
            // sub type reads nothing.
            List<string> extraInfoList = new List<string>();
            if (string.IsNullOrEmpty(base64Str))
            {
                return string.Empty;
            }
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64Str)))
            using (BinaryReader br = new BinaryReader(ms))
            {
                if (model.SrcAlarmType == 2 || model.SrcAlarmType == 3)
                {
                    short temperatureHandle = IPAddress.NetworkToHostOrder(br.ReadInt16());
                    // Raw values are hundredths of a degree, so 3657 becomes 36.57 and is shown as
                    // "36.6℃" with F1 rounding.
                    model.Temperature = $"{temperatureHandle / 100.0:F1}℃";

                    short thresholdHandle = IPAddress.NetworkToHostOrder(br.ReadInt16());
                    model.Threshold = $"{thresholdHandle / 100.0:F1}℃";

                }
                else if (model.SrcAlarmType == 4)
                {
                    // alarmStatus and nucleicAcidPeriod are read only to move the reader past
                    // those 1 and 2 bytes. Every later field's offset depends on these reads, so
                    // they must stay even though the values are not used.
                    var alarmStatus = br.ReadByte();
                    int nucleicAcidPeriod = IPAddress.NetworkToHostOrder(br.ReadInt16());

                    // The raw health-code number is stored in HealthCode alongside its text in
                    // HealthCodeColor.
                    int healtCodeColour = br.ReadByte();
                    model.HealthCodeColor = GetHealthCodeType(healtCodeColour);
                    model.HealthCode = healtCodeColour;

                    int nuleicAcidResult = br.ReadByte();
                    model.NuleicAcidResult = GetNucleicAcidResult(nuleicAcidResult);

                    // The 4-byte field is read signed, converted from big-endian and then cast to
                    // uint, so wire bytes FF FF FF FF become 4294967295 hours rather than -1.
                    var nuleicAcidPeriodRemaining = (uint)IPAddress.NetworkToHostOrder(br.ReadInt32());
                    model.NuleicAcidPeriod = $"{nuleicAcidPeriodRemaining} {ResourceHelper.FindKey("Hour")}";
                    model.NuleicAcidHour = nuleicAcidPeriodRemaining;

                    // The BCD fields are 6 bytes for date-times and 4 bytes for the vaccination
                    // date; BcdToDateTimeString turns each into text.
                    model.NuleicAcidTime = br.ReadBytes(6).BcdToDateTimeString();

                    int vaccinationStatus = br.ReadByte();
                    model.VaccinationStatus = GetVaccinationType(vaccinationStatus);
                    model.LastVaccinationDate = br.ReadBytes(4).BcdToDateTimeString();
                    model.HealthCodeGenerateTime = br.ReadBytes(6).BcdToDateTimeString();
                    model.HealthCodeScanTime = br.ReadBytes(6).BcdToDateTimeString();

                    // Same hundredths-of-a-degree scaling as sub types 2 and 3, read from the end
                    // of the 37-byte record.
                    var temperatureHandle = IPAddress.NetworkToHostOrder(br.ReadInt16()) / 100f;
                    model.Temperature = $"{temperatureHandle:F1}℃";
                    var thresholdHandle = IPAddress.NetworkToHostOrder(br.ReadInt16()) / 100f;
                    model.Threshold = $"{thresholdHandle:F1}℃";

                    var reportResult = br.ReadByte();
                    model.ReportResult = GetHealthCodeReportResult(reportResult);
                }
            }

            return extraInfoList.JoinTogether(',');
        }

        /// <summary>
        /// 获取主动安全疫情防控报警扩展信息
        /// </summary>
        /// <param name="base64Str"></param>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        private static string GetActiveSafeEpidemicControlAlarmExtraInfo(string base64Str, int alarmType)
        {
            // Reads the same layouts as the model overload but renders each field as text in wire
            // order. For sub type 4 the order is: health code, nucleic acid result, remaining
            // hours, test time, vaccination, vaccination date, code generate time, code scan time,
            // temperature, threshold, report result. Most entries are "<label>:<value>"; health
            // code, nucleic result, vaccination and hours are added without a label.
            List<string> extraInfoList = new List<string>();

            if (string.IsNullOrEmpty(base64Str))
            {
                return string.Empty;
            }
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64Str)))
            using (BinaryReader br = new BinaryReader(ms))
            {
                if (alarmType == 2 || alarmType == 3)
                {
                    short temperatureHandle = IPAddress.NetworkToHostOrder(br.ReadInt16());
                    var temperature = $@"{temperatureHandle / 100.0:F1}℃";
                    extraInfoList.Add($"{ResourceHelper.FindKey("EvidenceQueryTemperatureColHeader")}:{temperature}");

                    short thresholdHandle = IPAddress.NetworkToHostOrder(br.ReadInt16());
                    extraInfoList.Add($"{ResourceHelper.FindKey("EvidenceQueryTemperatureThresholdColHeader")}:{thresholdHandle / 100.0:F1}℃");
                }
                else if (alarmType == 4)
                {
                    var alarmStatus = br.ReadByte();

                    // Read only to keep the reader aligned, as in the model overload.
                    int nucleicAcidPeriod = IPAddress.NetworkToHostOrder(br.ReadInt16());

                    int healtCodeColour = br.ReadByte();
                    extraInfoList.Add(GetHealthCodeType(healtCodeColour));

                    int nuleicAcidResult = br.ReadByte();
                    extraInfoList.Add(GetNucleicAcidResult(nuleicAcidResult));

                    // Remaining hours stay signed here, so wire bytes FF FF FF FF print as -1; the
                    // model overload casts to uint.
                    int nuleicAcidPeriodRemaining = IPAddress.NetworkToHostOrder(br.ReadInt32());
                    extraInfoList.Add($"{nuleicAcidPeriodRemaining} {ResourceHelper.FindKey("Hour")}");
                    var nuleicAcidTime = br.ReadBytes(6).BcdToDateTimeString();
                    extraInfoList.Add($"{ResourceHelper.FindKey("NucleicAcidTime")}:{nuleicAcidTime}");

                    int vaccinationStatus = br.ReadByte();
                    extraInfoList.Add(GetVaccinationType(vaccinationStatus));

                    var lastVaccinationDate = br.ReadBytes(4).BcdToDateTimeString();
                    extraInfoList.Add($"{ResourceHelper.FindKey("VaccinationDate")}:{lastVaccinationDate}");

                    var healthTime = br.ReadBytes(6).BcdToDateTimeString();
                    extraInfoList.Add($"{ResourceHelper.FindKey("HealthCodeGenerateTime")}:{healthTime}");

                    var scanTime = br.ReadBytes(6).BcdToDateTimeString();
                    extraInfoList.Add($"{ResourceHelper.FindKey("HealthCodeScanTime")}:{scanTime}");

                    var temperatureHandle = IPAddress.NetworkToHostOrder(br.ReadInt16()) / 100f;
                    extraInfoList.Add($"{ResourceHelper.FindKey("EvidenceQueryTemperatureColHeader")}:{temperatureHandle:F1}℃");

                    var thresholdHandle = IPAddress.NetworkToHostOrder(br.ReadInt16()) / 100f;
                    extraInfoList.Add($"{ResourceHelper.FindKey("EvidenceQueryTemperatureThresholdColHeader")}:{thresholdHandle:F1}℃");

                    var reportResult = br.ReadByte();
                    extraInfoList.Add($"{ResourceHelper.FindKey("ReportResult")}:{GetHealthCodeReportResult(reportResult)}");
                }
            }
            return extraInfoList.JoinTogether(',');
        }

        /// <summary>
        /// Layout: a 20-byte ASCII certificate, a 1-byte face ID length N, an N-byte ASCII face ID,
        /// a 1-byte identity type, a 2-byte big-endian matching rate in hundredths of a percent,
        /// and a 1-byte similarity type. The face ID is also handed back through getfaceId, which
        /// is left unchanged when N is 0. Rate, face ID and then either the passenger name
        /// (alarmType 234) or the certificate are added only for identity types 0 and 5.
        /// </summary>
        private static string GetActiveSafeBalckListMatchingExtraInfo(string base64Str, int alarmType, ref string getfaceId)
        {
            List<string> extraInfoList = new List<string>();

            if (string.IsNullOrEmpty(base64Str))
            {
                return string.Empty;
            }
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64Str)))
            using (BinaryReader br = new BinaryReader(ms))
            {
                // The certificate is always 20 bytes, so the face ID length byte is always at
                // offset 20.
                string certificate = br.ReadBytes(20).BytesToString(Encoding.ASCII);

                int faceIdLength = br.ReadByte();
                string faceId = string.Empty;
                if (faceIdLength > 0)
                {
                    faceId = br.ReadBytes(faceIdLength).BytesToString(Encoding.ASCII);
                    getfaceId = faceId;
                }
                // Read order after the face ID: identity type (1 byte), matching rate (2 bytes,
                // big-endian), then similarity type (1 byte). The similarity byte is decoded by
                // VehicleStatusHelper.GetHeiBiaoSimilarTypeDesc.
                int driverIdentityAlarmType = br.ReadByte();
                int matchingRate = IPAddress.NetworkToHostOrder(br.ReadInt16());
                string similarType = VehicleStatusHelper.GetHeiBiaoSimilarTypeDesc(br.ReadByte());
                string driverIdentityType = GetDriverIdentityAlarmTypeDesc(driverIdentityAlarmType);
                extraInfoList.Add(similarType);
                extraInfoList.Add(driverIdentityType);
                // Identity types 1–4 produce only the similarity and identity descriptions; only 0
                // and 5 add the rate and the identifiers.
                if (driverIdentityAlarmType == 0 || driverIdentityAlarmType == 5)
                {
                    // A matching rate of 9550 is shown as 95.50% because f2 keeps two decimals.
                    extraInfoList.Add($"{ResourceHelper.FindKey("Jt808DriverMatchSimilarValue")}:{matchingRate / 100.0:f2}%");
                    extraInfoList.Add($"{ResourceHelper.FindKey("DriverIdentity_faceId")}:{faceId}");
                    if (alarmType == 234)
                    {
                        var passenger = Driver_PassengerHelper.GetPassengerByFaceId(faceId);
                        // When no passenger matches, the list is returned at this point without a
                        // name entry.
                        if (passenger == null) return extraInfoList.JoinTogether(',');
                        extraInfoList.Add($"{ResourceHelper.FindKey("BlackName")}:{passenger?.Name}");
                    }
                    else
                    {
                        extraInfoList.Add($"{ResourceHelper.FindKey("DriverIdentity_Certificate")}:{certificate}");
                    }
                }

            }

            return extraInfoList.JoinTogether(',');
        }

        /// <summary>
        /// 获取主动安全人脸识别报警扩展信息
        /// </summary>
        /// <param name="base64Str"></param>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        private static string GetActiveSafeDriverIdentityAlarmExtraInfo(string base64Str, int alarmType)
        {
            // Same byte layout as the blacklist parser. It never looks up a passenger, and for
            // identity types 0 and 5 it always adds the certificate. The labels here are
            // concatenated straight to their values with no colon. The alarmType argument is not
            // read.
            List<string> extraInfoList = new List<string>();

            if (string.IsNullOrEmpty(base64Str))
            {
                return string.Empty;
            }
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64Str)))
            using (BinaryReader br = new BinaryReader(ms))
            {
                string certificate = br.ReadBytes(20).BytesToString(Encoding.ASCII);

                int faceIdLength = br.ReadByte();
                string faceId = string.Empty;
                if (faceIdLength > 0)
                {
                    faceId = br.ReadBytes(faceIdLength).BytesToString(Encoding.ASCII);
                }
                int driverIdentityAlarmType = br.ReadByte();
                int matchingRate = IPAddress.NetworkToHostOrder(br.ReadInt16());
                string similarType = VehicleStatusHelper.GetHeiBiaoSimilarTypeDesc(br.ReadByte());
                string driverIdentityType = GetDriverIdentityAlarmTypeDesc(driverIdentityAlarmType);
                extraInfoList.Add(similarType);
                extraInfoList.Add(driverIdentityType);
                if (driverIdentityAlarmType == 0 || driverIdentityAlarmType == 5)
                {
                    // 9550 gives 95.50%, as in the blacklist parser.
                    extraInfoList.Add($"{ResourceHelper.FindKey("Jt808DriverMatchSimilarValue")}{matchingRate / 100.0:f2}%");
                    extraInfoList.Add($"{ResourceHelper.FindKey("DriverIdentity_FaceId")}{faceId}");
                    extraInfoList.Add($"{ResourceHelper.FindKey("DriverIdentity_Certificate")}{certificate}");
                }

            }

            return extraInfoList.JoinTogether(',');
        }

        /// <summary>
        /// The key is built from the number, so 1–9 map to ReportResult1 … ReportResult9. 0,
        /// negative values and anything above 9 return string.Empty.
        /// </summary>
        private static string GetHealthCodeReportResult(int reportResult)
        {
            string codeReportRes = string.Empty;
            if (reportResult >= 1 && reportResult <= 9)
            {
                codeReportRes = ResourceHelper.FindKey($"ReportResult{reportResult}");
            }
            return codeReportRes;
        }

        /// <summary>
        /// 获取司机疫苗接种类型描述
        /// </summary>
        /// <param name="vaccination"></param>
        /// <returns></returns>
        private static string GetVaccinationType(int vaccination)
        {
            // "---" is kept for any value outside 0–3, so an unknown code shows a placeholder
            // rather than a blank.
            string vaccinationType = "---";
            if (vaccination == 0)
            {
                vaccinationType = ResourceHelper.FindKey("VaccinationType0");//"0: 未接种";
            }
            else if (vaccination == 1)
            {
                vaccinationType = ResourceHelper.FindKey("VaccinationType1"); //"1: 接种1剂次";
            }
            else if (vaccination == 2)
            {
                vaccinationType = ResourceHelper.FindKey("VaccinationType2"); //"2: 已接种2剂次";
            }
            else if (vaccination == 3)
            {
                vaccinationType = ResourceHelper.FindKey("VaccinationType3"); //"3: 已接种3剂次";
            }
            return vaccinationType;
        }


        /// <summary>
        /// 获取司机健康码类型描述
        /// </summary>
        /// <param name="healthCode"></param>
        /// <returns></returns>
        private static string GetHealthCodeType(int healthCode)
        {

            // 0, negative values and anything above 3 fall back to "---".
            string healthCodeRes = "---";
            if (healthCode == 1)
            {
                healthCodeRes = ResourceHelper.FindKey("HealthCodeGreen");//"1: 绿色";
            }
            else if (healthCode == 2)
            {
                healthCodeRes = ResourceHelper.FindKey("HealthCodeYellow");//"2: 黄色";
            }
            else if (healthCode == 3)
            {
                healthCodeRes = ResourceHelper.FindKey("HealthCodeRed");//"3: 红色";
            }
            return healthCodeRes;
        }

        /// <summary>
        /// 获取司机核酸状态描述
        /// </summary>
        /// <param name="nucleicAcidResult"></param>
        /// <returns></returns>
        private static string GetNucleicAcidResult(int nucleicAcidResult)
        {
            // Only 1 and 2 are mapped; 0 and every other value show "---".
            string nucleicAcidRes = "---";
            if (nucleicAcidResult == 1)
            {
                nucleicAcidRes = ResourceHelper.FindKey("NuleicAcidResultNegative"); //"1: 阴性";
            }
            else if (nucleicAcidResult == 2)
            {
                nucleicAcidRes = ResourceHelper.FindKey("NuleicAcidResultPositive");//"2: 阳性";
            }
            return nucleicAcidRes;
        }

        /// <summary>
        /// Dispatches on model.MainType and model.SrcAlarmType to the parser for that alarm and
        /// returns its text. Several parsers also append to model.AlarmType or set other model
        /// properties. This method must therefore run after AlarmType has been filled, as
        /// ConvertJsonToActiveSafeModel does. Main type 64, and every combination not listed,
        /// returns string.Empty.
        /// </summary>
        public static string GetActiveSafeExtraInfo(PeripheralAlarmModel model, string base64Str)
        {
            string extraInfo = string.Empty;

            // For main types 57, 65 and 203 the sub type decides the parser; 56 and 234 parse
            // their blob for every sub type.
            if (model.MainType == 57)
            {
                // The low values 1 and 2 are treated like 0x0100 and 0x0200, and all four reach
                // the same lane-departure parser. The side byte in the blob, not the sub type,
                // decides left or right.
                if (model.SrcAlarmType == 0x0100 || model.SrcAlarmType == 0x1)
                {
                    extraInfo = GetActiveSafeLaneDepartWarningExtraInfo(model, base64Str);
                }
                else if (model.SrcAlarmType == 0x0200 || model.SrcAlarmType == 0x2)
                {
                    extraInfo = GetActiveSafeLaneDepartWarningExtraInfo(model, base64Str);
                }
                else if (model.SrcAlarmType == 0x0300)
                {
                    extraInfo = GetActiveSafeOverspeedAlarmExtraInfo(model, base64Str);
                }
                else if (model.SrcAlarmType == 0x0400)
                {
                    extraInfo = GetActiveSafeRouteDeviationAlarmExtraInfo(model, base64Str);
                }
                else if (model.SrcAlarmType == 0x0500)
                {
                    extraInfo = GetActiveSafeForbidRoadAlarmExtraInfo(model, base64Str);
                }
            }
            else if (model.MainType == 64)
            {
                //err: ADAS协议车辆驾驶行为报警无文档     
            }
            else if (model.MainType == 65)
            {
                // Only sub type 0x0100 of main type 65 has a camera blob parser here.
                if (model.SrcAlarmType == 0x0100)
                {
                    extraInfo = GetActiveSafeCameraCoveredInvalidAlarmExtraInfo(base64Str);
                }
            }
            else if (model.MainType == 203)
            {
                // Sub type 1 of main type 203 has no extension layout and is not parsed.
                if (model.SrcAlarmType == 2 || model.SrcAlarmType == 3 || model.SrcAlarmType == 4)
                {
                    extraInfo = GetActiveSafeEpidemicControlAlarmExtraInfo(model, base64Str);
                }
            }
            else if (model.MainType == 56)
            {
                // Passes 0 as the alarm type; the driver identity parser does not read it.
                extraInfo = GetActiveSafeDriverIdentityAlarmExtraInfo(base64Str, 0);
            }else if (model.MainType == 234)
            {
                // With alarmType 0 the parser never takes its 234 branch, so for identity types 0
                // and 5 the output ends with the certificate rather than a passenger name. The
                // face ID written to getFaceId is not used here.
                string getFaceId = string.Empty;
                extraInfo = GetActiveSafeBalckListMatchingExtraInfo(base64Str, 0, ref getFaceId);
            }

            return extraInfo;
        }

        /// <summary>
        /// 获取主动安全报警解析
        /// </summary>
        /// <param name="mainType"></param>
        /// <param name="srcAlarmType"></param>
        /// <param name="base64Str"></param>
        /// <returns>描述，扩展信息列表, 报警记录状压标识</returns>
        public static Tuple<string, string, int> GetActiveSafeAlarmExtraInfo(int mainType, int srcAlarmType, string base64Str)
        {
            // Starts as (empty, empty, 0), which is returned unchanged for main types 64 and 234
            // and for any unlisted combination. Item1 is the state or side text, Item2 the joined
            // extra info, and Item3 the raw state byte when the parser supplies one.
            var result = Tuple.Create(string.Empty, string.Empty, 0);

            if (mainType == 57)
            {
                if (srcAlarmType == 0x0100 || srcAlarmType == 0x1)
                {
                    result = GetActiveSafeLaneDepartWarningExtraInfo(base64Str);
                }
                else if (srcAlarmType == 0x0200 || srcAlarmType == 0x2)
                {
                    result = GetActiveSafeLaneDepartWarningExtraInfo(base64Str);
                }
                else if (srcAlarmType == 0x0300)
                {
                    result = GetActiveSafeOverspeedAlarmExtraInfo(base64Str);
                }
                else if (srcAlarmType == 0x0400)
                {
                    result = GetActiveSafeRouteDeviationAlarmExtraInfo(base64Str);
                }
                else if (srcAlarmType == 0x0500)
                {
                    result = GetActiveSafeForbidRoadAlarmExtraInfo(base64Str);
                }
            }
            else if (mainType == 64)
            {
                //err: ADAS协议车辆驾驶行为报警无文档     
            }
            else if (mainType == 65)
            {
                if (srcAlarmType == 0x0100)
                {
                    // Parsers without a state value are wrapped with an empty Item1 and 0 in
                    // Item3.
                    var other = GetActiveSafeCameraCoveredInvalidAlarmExtraInfo(base64Str);
                    result = Tuple.Create(string.Empty, other, 0);
                }
            }
            else if (mainType == 203)
            {
                if (srcAlarmType == 2 || srcAlarmType == 3 || srcAlarmType == 4)
                {
                    var other = GetActiveSafeEpidemicControlAlarmExtraInfo(base64Str, srcAlarmType);
                    result = Tuple.Create(string.Empty, other, 0);
                }
            }
            else if (mainType == 56)
            {
                // Every sub type of main type 56 is parsed; srcAlarmType is passed through but the
                // parser does not read it.
                var other = GetActiveSafeDriverIdentityAlarmExtraInfo(base64Str, srcAlarmType);
                result = Tuple.Create(string.Empty, other, 0);
            }

            return result;
        }

        /// <summary>
        /// 获取告警编码描述
        /// </summary>
        /// <param name="mainType_alarmType"></param>
        /// <returns></returns>
        public static string GetPeripheralAlarmTypeDesc(int mainType_alarmType)
        {
            // Splits a packed 16-bit code. The ushort cast keeps only the low 16 bits; the high
            // byte becomes the main type and the low byte the sub type. Example: 0x6405 gives main
            // type 0x64 (100, ADAS) and sub type 5. 0x12345 is first cut to 0x2345, giving main
            // type 35 and sub type 0x45. Because main type is always 0–255 here, the 234*256
            // branch of the other overload is reachable only by direct callers.
            ushort alarmType = (ushort)mainType_alarmType;
            int mainType = (alarmType & 0xff00) >> 8;
            int subType = (alarmType & 0xff);
            return GetPeripheralAlarmTypeDesc(mainType, subType);
        }
        /// <summary>
        /// 获取告警编码描述
        /// </summary>
        /// <param name="mainType"></param>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        public static string GetPeripheralAlarmTypeDesc(int mainType, int alarmType)
        {
            // A chain of main-type checks, each delegating to that category's table. Unknown main
            // types, including 102 and 204, return string.Empty. For main type 234 the alarmType
            // is ignored and the same key is always returned.
            string description = string.Empty;

            if (mainType == 100)
            {
                description = GetAdasAlarmTypeDesc(alarmType);
            }
            else if (mainType == 101)
            {
                description = GetDsmAlarmTypeDesc(alarmType);
            }
            else if (mainType == 201)
            {
                // 201 goes through GetIllagalReportAlarmType, which passes straight to
                // GetIllegalAlarmTypeDesc.
                description = GetIllagalReportAlarmType(alarmType);
            }
            else if (mainType == 200)
            {
                // Main type 200 uses the face recognition table, whose default case never returns
                // string.Empty.
                description = GetFaceRecognitionAlarmType(alarmType);
            }
            else if (mainType == 103)
            {
                description = GetBsdAlarmTypeDesc(alarmType);
            }
            else if (mainType == 113)
            {
                description = GetGnssAlarmTypeDesc(alarmType);
            }
            else if (mainType == 104)
            {
                description = GetMonitorAlarmTypeDesc(alarmType);
            }
            else if (mainType == 1)
            {
                description = GetJt808AlarmTypeDesc(alarmType);
            }
            else if (mainType == 112)
            {
                description = GetFiercelyDriveAlarmTypeDesc(alarmType);
            }
            else if (mainType == 56)
            {
                description = GetDriverIdentityAlarmTypeDesc(alarmType);
            }
            else if (mainType == 57)
            {
                description = GetVehicleStatusAlarmTypeDesc(alarmType);
            }
            else if (mainType == 64)
            {
                description = GetDrivingStatusAlarmTypeDesc(alarmType);
            }
            else if (mainType == 65)
            {
                description = GetVehicleFailureAlarmTypeDesc(alarmType);
            }
            else if (mainType == 203)
            {
                description = GetEpidemicControlAlarmTypeDesc(alarmType);
            }
            else if (mainType == 114)
            {
                description = GetWeightLimitAlarmTypeDesc(alarmType);
            }
            else if (mainType == 115)
            {
                description = GetHeightLimitAlarmTypeDesc(alarmType);
            }else if (mainType == 234 || mainType == 234 * 256)
            {
                // 234*256 is 0xEA00, 234 moved into the high byte with a zero low byte; both forms
                // map to the same text.
                description = ResourceHelper.FindKey("DriverIdentitySimilarType7");
            }

            return description;
        }

        /// <summary>
        /// 获取告警段类型描述
        /// </summary>
        /// <param name="mainType"></param>
        /// <returns></returns>
        public static string GetPeripheralMaintTypeDesc(int mainType)
        {
            // Category names for the same main-type numbers as GetPeripheralAlarmTypeDesc, plus
            // 204, which has a category name but no sub-type table. 102 has neither and returns
            // string.Empty.
            string description = string.Empty;

            if (mainType == 100)
            {
                description = ResourceHelper.FindKey("MainTypeAdas");
            }
            else if (mainType == 101)
            {
                description = ResourceHelper.FindKey("MainTypeDsm");
            }
            else if (mainType == 201)
            {
                description = ResourceHelper.FindKey("MainTypeIllagalReport");
            }
            else if (mainType == 200)
            {
                description = ResourceHelper.FindKey("MainTypeFaceRecognition");
            }
            else if (mainType == 103)
            {
                description = ResourceHelper.FindKey("MainTypeBsd");
            }
            else if (mainType == 113)
            {
                description = ResourceHelper.FindKey("MainTypeGnss");
            }
            else if (mainType == 104)
            {
                description = ResourceHelper.FindKey("MainTypeMonitor");
            }
            else if (mainType == 1)
            {
                description = ResourceHelper.FindKey("MainTypeJt808");
            }
            else if (mainType == 112)
            {
                description = ResourceHelper.FindKey("Jt808FiercelyDriveAlarm");
            }
            else if (mainType == 56)
            {
                description = ResourceHelper.FindKey("ActiveSafeDriverIdentityAlarm");
            }
            else if (mainType == 57)
            {
                description = ResourceHelper.FindKey("ActiveSafeVehicleStatusAlarm");
            }
            else if (mainType == 64)
            {
                description = ResourceHelper.FindKey("ActiveSafeDrivingStatusAlarm");
            }
            else if (mainType == 65)
            {
                description = ResourceHelper.FindKey("ActiveSafeVehicleFailureAlarm");
            }
            else if (mainType == 203)
            {
                description = ResourceHelper.FindKey("ActiveSafeEpidemicControlAlarm");
            }
            else if (mainType == 114)
            {
                description = ResourceHelper.FindKey("Jt808WeightLimitAlarm");
            }
            else if (mainType == 115)
            {
                description = ResourceHelper.FindKey("Jt808HeightLimitAlarm");
            }
            else if (mainType == 204)
            {
                // 204 is the main type that ConvertJsonToKeywordModel assigns.
                description = ResourceHelper.FindKey("KeywordAlarm");
            }
            else if (mainType == 234 || mainType == 234 * 256)
            {
                description = ResourceHelper.FindKey("DriverIdentitySimilarType7");
            }

            return description;
        }

        /// <summary>
        /// 获取告警级别描述
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static string GetAlarmLevelDesc(int level)
        {
            // Starts from the no-level text, so 0, negative values and anything above 3 all show
            // it.
            string alarmLevel = ResourceHelper.FindKey("Jt808AlarmLevelNo");

            switch (level)
            {
                case 1:
                    alarmLevel = ResourceHelper.FindKey("Jt808AlarmLevel1");
                    break;
                case 2:
                    alarmLevel = ResourceHelper.FindKey("Jt808AlarmLevel2");
                    break;
                case 3:
                    alarmLevel = ResourceHelper.FindKey("Jt808AlarmLevel3");
                    break;
            }

            return alarmLevel;
        }

        /// <summary>
        /// 获取偏离预警类型描述
        /// </summary>
        /// <param name="deviateType"></param>
        /// <returns></returns>
        public static string GetDeviateTypeDesc(int deviateType)
        {
            // 1 is left and 2 is right, the same keys GetLaneDepartTypeDesc uses; other values
            // return string.Empty.
            string deviate = string.Empty;

            switch (deviateType)
            {
                case 0x01:
                    deviate = ResourceHelper.FindKey("Jt808AlarmDeviateTypeLeft");
                    break;
                case 0x02:
                    deviate = ResourceHelper.FindKey("Jt808AlarmDeviateTypeRight");
                    break;
            }

            return deviate;
        }

        /// <summary>
        /// 获取车道标志类型描述
        /// </summary>
        /// <param name="markerType"></param>
        /// <returns></returns>
        public static string GetLaneMarkerTypeDesc(int markerType)
        {
            // Marker types 1–3 map to the speed, height and weight keys; other values return
            // string.Empty.
            string laneMarker = string.Empty;

            switch (markerType)
            {
                case 0x01:
                    laneMarker = ResourceHelper.FindKey("Jt808AlarmLaneMarkerTypeSpeed");
                    break;
                case 0x02:
                    laneMarker = ResourceHelper.FindKey("Jt808AlarmLaneMarkerTypeHeight");
                    break;
                case 0x03:
                    laneMarker = ResourceHelper.FindKey("Jt808AlarmLaneMarkerTypeWeight");
                    break;
            }

            return laneMarker;
        }

        /// <summary>
        /// 获取疲劳等级描述
        /// </summary>
        /// <param name="fatigueLevel"></param>
        /// <returns></returns>
        public static string GetFatigueLevelDesc(int fatigueLevel)
        {
            // Returns the raw number as text with no resource lookup, so a fatigue level of 3
            // shows as "3".
            return $"{fatigueLevel}";
        }

        /// <summary>
        /// 获取Acc状态描述
        /// </summary>
        /// <param name="accStatus"></param>
        /// <returns></returns>
        public static string GetAccStatus(bool accStatus)
        {
            // Only true gives the ACC-open text; false gives the closed text.
            string accState = ResourceHelper.FindKey("AccClose");

            if (accStatus == true)
            {
                accState = ResourceHelper.FindKey("AccOpen");
            }

            return accState;
        }

        /// <summary>
        /// 获取左转向灯状态描述
        /// </summary>
        /// <param name="leftTurnStatus"></param>
        /// <returns></returns>
        public static string GetLeftTurnStatus(bool leftTurnStatus)
        {
            // The turn, wiper and similar helpers produce "<label>(<open or close text>)", so the
            // status name and state sit in one string.
            string leftTurn = leftTurnStatus ? $"{ResourceHelper.FindKey("Open")}" : $"{ResourceHelper.FindKey("Close")}";
            return $"{ResourceHelper.FindKey("LeftTurnStatus")}({leftTurn})";
        }

        /// <summary>
        /// 获取右转向灯状态描述
        /// </summary>
        /// <param name="rightTurnStatus"></param>
        /// <returns></returns>
        public static string GetRightTurnStatus(bool rightTurnStatus)
        {
            string rightTurn = rightTurnStatus ? $"{ResourceHelper.FindKey("Open")}" : $"{ResourceHelper.FindKey("Close")}";
            return $"{ResourceHelper.FindKey("RightTurnStatus")}({rightTurn})";
        }

        /// <summary>
        /// 获取雨刷状态描述
        /// </summary>
        /// <param name="wiperStatus"></param>
        /// <returns></returns>
        public static string GetWiperStatus(bool wiperStatus)
        {
            string wiper = wiperStatus ? $"{ResourceHelper.FindKey("Open")}" : $"{ResourceHelper.FindKey("Close")}";
            return $"{ResourceHelper.FindKey("WiperStatus")}({wiper})";
        }

        /// <summary>
        /// 获取制动状态描述
        /// </summary>
        /// <param name="brakeStatus"></param>
        /// <returns></returns>
        public static string GetBrakeStatus(bool brakeStatus)
        {
            // Only true gives the braking text; false gives the not-braking text.
            string brakeState = ResourceHelper.FindKey("NotBrake");

            if (brakeStatus == true)
            {
                brakeState = ResourceHelper.FindKey("Brake");
            }

            return brakeState;
        }

        /// <summary>
        /// 获取插卡状态描述
        /// </summary>
        /// <param name="cardStatus"></param>
        /// <returns></returns>
        public static string GetCardStatus(bool cardStatus)
        {
            // Only true gives the card-in text; false gives the card-out text.
            string cardState = ResourceHelper.FindKey("CardOut");

            if (cardStatus == true)
            {
                cardState = ResourceHelper.FindKey("CardIn");
            }

            return cardState;
        }

        /// <summary>
        /// 获取Gps状态描述
        /// </summary>
        /// <param name="gpsStatus"></param>
        /// <returns></returns>
        public static string GetGpsStatus(bool gpsStatus)
        {
            // Only true gives the GPS-valid text; false gives the invalid text.
            string gpsState = ResourceHelper.FindKey("GpsInvalid");

            if (gpsStatus == true)
            {
                gpsState = ResourceHelper.FindKey("GpsValid");
            }

            return gpsState;
        }

        /// <summary>
        /// 获取车辆状态描述
        /// </summary>
        /// <param name="vehicleStatus"></param>
        /// <param name="bitIndex"></param>
        /// <returns></returns>
        public static bool GetVehicleStatusDesc(int vehicleStatus, int bitIndex)
        {
            // Bit indexes the callers use: 0 ACC, 1 left turn, 2 right turn, 3 wiper, 4 brake, 5
            // card, 10 GPS. Bits 11 and 12 are read separately as the south and west flags.
            return BitHelper.BitGet(bitIndex, vehicleStatus) == 1;
        }

        /// <summary>
        /// 获取人脸识别姓名描述
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetFaceRecognitionName(string name)
        {
            // Label and value are joined with a colon. A null name interpolates as an empty
            // string, so only the label and colon appear.
            return $"{ResourceHelper.FindKey("FaceRecognitionName")}:{name}";
        }

        /// <summary>
        /// 获取人脸识别身份证号描述
        /// </summary>
        /// <param name="identityId"></param>
        /// <returns></returns>
        public static string GetFaceRecognitionIdentityId(string identityId)
        {
            // Same "<label>:<value>" form as the name helper; null prints as nothing after the
            // colon.
            return $"{ResourceHelper.FindKey("FaceRecognitionIdentityId")}:{identityId}";
        }

        /// <summary>
        /// 获取人脸识别报警类型描述
        /// </summary>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        public static string GetFaceRecognitionAlarmType(int alarmType)
        {
            // The default case covers every other value, including 0 and 2, so unmatched types
            // read as white list rather than blank. 234 is also handled here because
            // ConvertJsonToBlackListModel passes the record's MainType into this method.
            string description = string.Empty;

            switch (alarmType)
            {
                case 0x01:
                    description = ResourceHelper.FindKey("FaceRecognitionBlackList");
                    break;
                case 0x03:
                    description = ResourceHelper.FindKey("FaceRecognitionRedList");
                    break;
                case 234:
                    description = ResourceHelper.FindKey("DriverIdentitySimilarType7");
                    break;
                default:
                    description = ResourceHelper.FindKey("FaceRecognitionWhiteList");
                    break;
            }

            return description;
        }

        /// <summary>
        /// 获取违法上传报警类型描述
        /// </summary>
        /// <param name="alarmType"></param>
        /// <returns></returns>
        public static string GetIllagalReportAlarmType(int alarmType)
        {
            // A second name for GetIllegalAlarmTypeDesc. GetPeripheralAlarmTypeDesc and
            // ConvertJsonToIllegalReportingModel both call it under this name.
            return GetIllegalAlarmTypeDesc(alarmType);
        }

        /// <summary>
        /// 获取人脸识别性别描述
        /// </summary>
        /// <param name="gender"></param>
        /// <returns></returns>
        public static string GetFaceRecognitionGenderType(int gender)
        {
            // Any value other than 1, including 0 and unknown codes, is shown as female. The
            // result is prefixed with the gender label and a colon.
            string description = string.Empty;

            if (gender == 0x01)
            {
                description = ResourceHelper.FindKey("GenderMale");
            }
            else
            {
                description = ResourceHelper.FindKey("GenderFemale");
            }

            return $"{ResourceHelper.FindKey("FaceRecognitionGender")}:{description}";
        }

        /// <summary>
        /// 获取人脸识别相似度描述
        /// </summary>
        /// <param name="matchingRate"></param>
        /// <returns></returns>
        public static string GetFaceRecognitionMatchingRate(int matchingRate)
        {
            // The rate is in hundredths of a percent: 9550 becomes 95.50%.
            return $"{ResourceHelper.FindKey("FaceRecognitionMatchingRate")}:{matchingRate * 1.0 / 100:f2}%";
        }

        /// <summary>
        /// 获取处理状态描述
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetHandleStatusDes(int type)
        {
            // Returns string.Empty for anything but 1–3. GetHandleStatusDesc differs because it
            // falls back to the not-yet text.
            if (type == 1)
            {
                return ResourceHelper.FindKey("EvidenceAnalyseHandleStatusNotYet");
            }
            else if (type == 2)
            {
                return ResourceHelper.FindKey("EvidenceAnalyseHandleStatusConfirmed");
            }
            else if (type == 3)
            {
                return ResourceHelper.FindKey("EvidenceAnalyseHandleStatusFalseAlarm");
            }

            return string.Empty;
        }

        /// <summary>
        /// 转换JSON协议外设报警结果
        /// </summary>
        /// <param name="common"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        public static PeripheralAlarmModel ConvertJsonCommonToModel(GetAlarmResultListPagedData common, DeviceModel device)
        {
            // Builds a model from a paged query row. device is dereferenced without a null check,
            // so a null device throws. Every exception in this block, including a failing
            // Convert.ToDateTime on AlarmTime, is logged through CommonHelper.LogDebug and turned
            // into a null return, so callers must check for null.
            try
            {
                var convertModel = new PeripheralAlarmModel
                {
                    DevId = common.DevId,
                    DevName = device.DevName,
                    DriverName = device.OndutyDriver,
                    Tel = device.DriverPhone,
                    AlarmTime = Convert.ToDateTime(common.AlarmTime),
                    Speed = CommonHelper.GetSpeedWithUnit(common.Speed) ?? "",
                    Altitude = $"{common.Altitude}m",
                    AlarmId = common.ProcessId,
                    UniqueId = common.ProcessId.ToString(),
                    ProcessId = common.ProcessId,
                    HandlePerson = common.HandlePerson,
                    HandleWay = common.HandleWay,
                    HandleStatus = common.HandleStatus,
                    HandleStatusDes = GetHandleStatusDes(common.HandleStatus),
                    MainType = common.MainType,
                    Level = common.AlarmLevel,
                    SubType = common.AlarmType,
                    SrcAlarmType = common.AlarmType,
                    MainTypeDesc = GetPeripheralMaintTypeDesc(common.MainType)
                };

                // ActiveSafe records (main types 56, 57, 64, 65, 203) carry the hemisphere flags
                // in bits 2 and 3 of the status word; all other records use bits 11 and 12. The
                // negated value is written back into common.Location, so the input object is
                // modified. Converting the same object a second time with a flag set would negate
                // it again.
                if (IsActiveSafeAlarmType(common.MainType))
                {
                    convertModel.IsSouthLat = BitHelper.BitGet(2, common.VehicleStatus) == 1;
                    convertModel.IsWestLng = BitHelper.BitGet(3, common.VehicleStatus) == 1;
                    common.Location.Lat = convertModel.IsSouthLat == true ? -common.Location.Lat : common.Location.Lat;
                    common.Location.Lng = convertModel.IsWestLng == true ? -common.Location.Lng : common.Location.Lng;
                }
                else
                {
                    convertModel.IsSouthLat = BitHelper.BitGet(11, common.VehicleStatus) == 1;
                    convertModel.IsWestLng = BitHelper.BitGet(12, common.VehicleStatus) == 1;
                    common.Location.Lat = convertModel.IsSouthLat == true ? -common.Location.Lat : common.Location.Lat;
                    common.Location.Lng = convertModel.IsWestLng == true ? -common.Location.Lng : common.Location.Lng;
                }


                // Coordinates arrive as millionths of a degree: 22543210 becomes 22.543210. With
                // the south flag set it is -22.543210, and Lat_lng reads "-22.543210,<lng>" with
                // six decimals.
                var latitude = common.Location.Lat / 1000000.0;
                var longitude = common.Location.Lng / 1000000.0;
                convertModel.Lat = latitude;
                convertModel.Lng = longitude;
                convertModel.Lat_lng = string.Format("{0:f6},{1:f6}", latitude, longitude);
                // Location shows the coordinates only when CommonHelper.IsValidPosition accepts
                // them; otherwise it shows the invalid text. IsValidPosition takes longitude
                // first, the reverse of the display order.
                convertModel.Location = CommonHelper.IsValidPosition(longitude, latitude) ? string.Format("{0:f6},{1:f6}", latitude, longitude) : ResourceHelper.FindKey("InValid");
                convertModel.AlarmLevel = GetAlarmLevelDesc(common.AlarmLevel);
                // Uses the two-argument overload with the full alarm type, which is how values
                // such as 0x0100 reach the ActiveSafe tables.
                convertModel.AlarmType = GetPeripheralAlarmTypeDesc(common.MainType, common.AlarmType);
                convertModel.HandleOperation = GetHandleOperationDesc(common.HandleOperation);
                // AlarmTypeId carries the main type cast to uint, so a negative main type would
                // wrap to a large number.
                convertModel.AlarmTypeId = (uint)common.MainType;
                // Devices on the SawSingle peripheral protocol get no vehicle-status text. Every
                // other device gets the ACC text from bit 0, whatever the main type.
                if (device.PeripheralProtocol != (int)PeripheralProtocolType.SawSingle)
                {
                    convertModel.AccStatus = GetAccStatus(GetVehicleStatusDesc(common.VehicleStatus, 0));
                }

                // The turn, wiper, brake, card and GPS texts are skipped for main types 56, 57, 64
                // and 65 and for SawSingle devices. 203 counts as ActiveSafe above but still gets
                // them here.
                if (common.MainType != 56
                    && common.MainType != 57
                    && common.MainType != 64
                    && common.MainType != 65 &&
                    device.PeripheralProtocol != (int)PeripheralProtocolType.SawSingle)
                {
                    convertModel.LeftTurnStatus = GetLeftTurnStatus(GetVehicleStatusDesc(common.VehicleStatus, 1));
                    convertModel.RightTurnStatus = GetRightTurnStatus(GetVehicleStatusDesc(common.VehicleStatus, 2));
                    convertModel.WiperStatus = GetWiperStatus(GetVehicleStatusDesc(common.VehicleStatus, 3));
                    convertModel.BrakeStatus = GetBrakeStatus(GetVehicleStatusDesc(common.VehicleStatus, 4));
                    convertModel.CardStatus = GetCardStatus(GetVehicleStatusDesc(common.VehicleStatus, 5));
                    // Bit 10 is the GPS flag; bits 6–9 are not shown.
                    convertModel.GpsStatus = GetGpsStatus(GetVehicleStatusDesc(common.VehicleStatus, 10));
                }

                // HandleStatusDesc, which falls back to not-yet, is filled here alongside
                // HandleStatusDes from the initializer, which is blank for unknown values.
                convertModel.HandleStatusDesc = GetHandleStatusDesc(common.HandleStatus);
                return convertModel;
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 获取处置方式描述
        /// </summary>
        /// <param name="handleOperation"></param>
        /// <returns></returns>
        public static string GetHandleOperationDesc(uint handleOperation)
        {
            // 0 means device reminder only. Otherwise bit 0 adds the TTS text, and bit 1 adds a
            // comma followed by the talkback text. Trim(',') removes the leading comma when only
            // bit 1 is set. Examples: 1 gives TTS, 2 gives talkback, and 3 gives "TTS,talkback".
            // Values with only higher bits, such as 4, give string.Empty.
            string des = "";

            if (handleOperation == 0)
            {
                des = ResourceHelper.FindKey("EvidenceAnalyseDevRemind");
            }
            else
            {
                if ((handleOperation & 0x1) == 0x1)
                {
                    des = ResourceHelper.FindKey("EvidenceAnalyseTts");
                }

                if ((handleOperation & 0x2) == 0x2)
                {
                    des = des + ",";
                }

                if ((handleOperation & 0x2) == 0x2)
                {
                    des = des + ResourceHelper.FindKey("DevAudioTalkbackHeader");
                }
            }

            return des.Trim(',');
        }

        /// <summary>
        /// 获取处理状态描述
        /// </summary>
        /// <param name="handleStatus"></param>
        /// <returns></returns>
        public static string GetHandleStatusDesc(int handleStatus)
        {
            // Starts from the not-yet text, so 0, 1 and unknown values all show it; only 2 and 3
            // change it.
            string des = ResourceHelper.FindKey("EvidenceAnalyseHandleStatusNotYet");
            if (handleStatus == 2)
            {
                des = ResourceHelper.FindKey("EvidenceAnalyseHandleStatusConfirmed");
            }
            else if (handleStatus == 3)
            {
                des = ResourceHelper.FindKey("EvidenceAnalyseHandleStatusFalseAlarm");
            }

            return des;
        }

        /// <summary>
        /// 获取限高信息
        /// </summary>
        /// <param name="model"></param>
        /// <param name="heightLimit"></param>
        public static void GetHeightLimitInfo(PeripheralAlarmModel model, HeightLimitDataModel heightLimit)
        {
            // ExtInfo holds two big-endian int16 values in millimetres: vehicle height, then road
            // limit height. For example 4200 becomes "4.2m". ExtInfo is not checked for null or
            // empty. A missing or malformed value throws, which in ConvertJsonToHeightLimitModel
            // ends in a null result.
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(heightLimit.ExtInfo)))
            using (BinaryReader br = new BinaryReader(ms))
            {
                // Values are signed 16-bit, so the largest positive reading is 32767, shown as
                // "32.8m".
                var vehivleHeight = IPAddress.NetworkToHostOrder(br.ReadInt16()) / 1000.0f;
                model.VehicleHeight = $"{vehivleHeight:F1}m";
                var roadLimitHeight = IPAddress.NetworkToHostOrder(br.ReadInt16()) / 1000.0f;
                // The road limit is read for every type but shown only for alarm type 1.
                if (heightLimit.AlarmType == 1)
                {
                    model.RoadLimitHeight = $"{roadLimitHeight:F1}m";
                }
            }
        }

        /// <summary>
        /// 获取关键字报警信息
        /// </summary>
        /// <param name="model"></param>
        /// <param name="alarm"></param>
        public static void GetKeywordAlarmInfo(PeripheralAlarmModel model, KeywordDataModel alarm)
        {
            // A 128-byte payload is split into a 64-byte keyword and a 64-byte speech recognition
            // result. Any other length is decoded whole as the keyword. Both parts are decoded
            // with code page 936. Every exception, such as a null or malformed ExtInfo, is
            // swallowed and leaves the fields unset, so the conversion itself does not fail here.
            try
            {
                byte[] bytes = Convert.FromBase64String(alarm.ExtInfo);

                if (bytes.Length == 128)
                {
                    model.Keyword = bytes.Take(64).ToArray().BytesToString(Encoding.GetEncoding(936));


                    model.SpeechRecognizeResult = bytes.Skip(64).Take(64).ToArray().BytesToString(Encoding.GetEncoding(936));
                }
                else
                {
                    model.Keyword = bytes.ToArray().BytesToString(Encoding.GetEncoding(936));
                }
                bytes = null;
            }
            catch
            {

            }

        }

        /// <summary>
        /// 获取关键字报警信息
        /// </summary>
        /// <param name="model"></param>
        /// <param name="extInfo"></param>
        public static void GetKeywordExtraInfo(PeripheralAlarmModel model, string extInfo)
        {
            // Same decoding as GetKeywordAlarmInfo, but it takes the Base64 text directly and
            // returns early on null or empty input.
            if (string.IsNullOrEmpty(extInfo))
            {
                return;
            }
            try
            {
                byte[] bytes = Convert.FromBase64String(extInfo);

                if (bytes.Length == 128)
                {
                    model.Keyword = bytes.Take(64).ToArray().BytesToString(Encoding.GetEncoding(936));


                    model.SpeechRecognizeResult = bytes.Skip(64).Take(64).ToArray().BytesToString(Encoding.GetEncoding(936));
                }
                else
                {
                    model.Keyword = bytes.ToArray().BytesToString(Encoding.GetEncoding(936));
                }
                bytes = null;
            }
            catch
            {

            }
        }

        /// <summary>
        /// 获取称重限载信息
        /// </summary>
        /// <param name="model"></param>
        /// <param name="weightLimit"></param>
        public static void GetWeightLimitInfo(PeripheralAlarmModel model, WeightLimitDataModel weightLimit)
        {

            // ExtInfo holds two big-endian int16 values in units of 10 kg: 1500 becomes
            // 1500*10/1000 = 15.0t. The second value is shown as the rated load for type 1 and as
            // the limit load for type 2. Other types read it but show nothing. The integer product
            // is formed before the float division; with int16 inputs it stays far inside int
            // range.
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(weightLimit.ExtInfo)))
            using (BinaryReader br = new BinaryReader(ms))
            {
                var vehicleLoad = IPAddress.NetworkToHostOrder(br.ReadInt16()) * 10 / 1000.0f;
                model.VehicleLoad = $"{vehicleLoad:F1}t";
                var ratedLoad = IPAddress.NetworkToHostOrder(br.ReadInt16()) * 10 / 1000.0f;
                if (weightLimit.AlarmType == 1)
                {
                    model.RatedLoad = $"{ratedLoad:F1}t";
                }
                else if (weightLimit.AlarmType == 2)
                {
                    model.LimitLoad = $"{ratedLoad:F1}t";
                }
            }
        }

        /// <summary>
        /// 获取车辆状态
        /// </summary>
        /// <param name="device"></param>
        /// <param name="data"></param>
        /// <param name="vehicleStatus"></param>
        public static void GetVehicleStatusDesc(DeviceModel device, PeripheralAlarmModel data, int vehicleStatus)
        {
            // Fills all seven status texts from one status word unless the device uses SawSingle;
            // the per-type converters call this instead of repeating the bit checks. device is
            // dereferenced here without a null check. In the converters a null device therefore
            // ends in a logged exception and a null result.
            if (device.PeripheralProtocol != (int)PeripheralProtocolType.SawSingle)
            {
                data.AccStatus = GetAccStatus(GetVehicleStatusDesc(vehicleStatus, 0));
                data.LeftTurnStatus = GetLeftTurnStatus(GetVehicleStatusDesc(vehicleStatus, 1));
                data.RightTurnStatus = GetRightTurnStatus(GetVehicleStatusDesc(vehicleStatus, 2));
                data.WiperStatus = GetWiperStatus(GetVehicleStatusDesc(vehicleStatus, 3));
                data.BrakeStatus = GetBrakeStatus(GetVehicleStatusDesc(vehicleStatus, 4));
                data.CardStatus = GetCardStatus(GetVehicleStatusDesc(vehicleStatus, 5));
                data.GpsStatus = GetGpsStatus(GetVehicleStatusDesc(vehicleStatus, 10));
            }
        }

        /// <summary>
        /// 是否是主动安全
        /// </summary>
        /// <param name="mainType"></param>
        /// <returns></returns>
        public static bool IsActiveSafeAlarmType(int mainType)
        {
            // These five main types read the hemisphere flags from bits 2 and 3 instead of 11 and
            // 12. ConvertJsonCommonToModel chooses its bit layout with this check.
            return mainType == 56 || mainType == 57 || mainType == 64 || mainType == 65 || mainType == 203;
        }

        /// <summary>
        /// 转换JSON协议ADAS报警结果
        /// </summary>
        /// <param name="adas"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        public static PeripheralAlarmModel ConvertJsonToAdasModel(AdasDataModel adas, DeviceModel device)
        {
            // Main type 100 is fixed. Coordinates use hemisphere bits 11 and 12, and the sign is
            // written back into adas before the division by one million. It adds the ADAS-only
            // fields: front vehicle speed and distance, departure side, lane marker type and its
            // raw data. Any exception, including from a null device, is logged and returns null.
            try
            {
                var convertModel = new PeripheralAlarmModel
                {
                    DevId = adas.DevId,
                    DevName = device.DevName,
                    DriverName = device.OndutyDriver,
                    Tel = device.DriverPhone,
                    AlarmTime = adas.AlarmTime.ToDateTime(),
                    AttachmentUrl = adas.DownloadUrl,
                    FrontSpeed = CommonHelper.GetSpeedWithUnit(adas.FrontSpeed) ?? "",
                    FrontPassbyDistance = $"{adas.FrontDistance}m",
                    Speed = CommonHelper.GetSpeedWithUnit(adas.Speed) ?? "",
                    Altitude = $"{adas.Altitude}m",
                    AlarmId = adas.AlarmId,
                    UniqueId = adas.UniqueId,
                    IpAddr = adas.IpAddr,
                    Port = adas.Port,
                    ProcessId = adas.ProcessId,
                    HandlePerson = adas.HandlePerson,
                    HandleWay = adas.HandleWay,
                    HandleStatus = adas.HandleStatus,
                    HandleStatusDes = GetHandleStatusDes(adas.HandleStatus),
                    MainType = 100,
                    Level = adas.AlarmLevel
                };

                convertModel.IsSouthLat = BitHelper.BitGet(11, adas.VehicleStatus) == 1;
                convertModel.IsWestLng = BitHelper.BitGet(12, adas.VehicleStatus) == 1;
                adas.Latitude = convertModel.IsSouthLat == true ? -adas.Latitude : adas.Latitude;
                adas.Longitude = convertModel.IsWestLng == true ? -adas.Longitude : adas.Longitude;
                var latitude = adas.Latitude / 1000000.0;
                var longitude = adas.Longitude / 1000000.0;
                convertModel.Lat = latitude;
                convertModel.Lng = longitude;
                convertModel.Lat_lng = string.Format("{0:f6},{1:f6}", latitude, longitude);
                convertModel.Location = CommonHelper.IsValidPosition(longitude, latitude) ? string.Format("{0:f6},{1:f6}", latitude, longitude) : ResourceHelper.FindKey("InValid");
                convertModel.AlarmLevel = GetAlarmLevelDesc(adas.AlarmLevel);
                convertModel.AlarmType = GetAdasAlarmTypeDesc(adas.AlarmType);
                convertModel.AlarmTypeId = 100;
                // Departure side maps 1 and 2, lane marker type maps 1–3. LaneMarkData is shown as
                // its raw number.
                convertModel.DeviateType = GetDeviateTypeDesc(adas.DeviateType);
                convertModel.LaneMarkerType = GetLaneMarkerTypeDesc(adas.LaneMarkType);
                convertModel.LaneMarkerData = adas.LaneMarkData.ToString();
                GetVehicleStatusDesc(device, convertModel, adas.VehicleStatus);
                return convertModel;
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 转换JSON协议驾驶辅助报警结果
        /// </summary>
        /// <param name="dsm"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        public static PeripheralAlarmModel ConvertJsonToDsmModel(DsmDataModel dsm, DeviceModel device)
        {
            // Main type 101, with the same coordinate handling as the ADAS converter. FatigueLevel
            // is shown as the raw number. device is read with ?. in the initializer, but
            // GetVehicleStatusDesc dereferences it later, so a null device still ends in a null
            // result.
            try
            {
                var convertModel = new PeripheralAlarmModel
                {
                    DevId = dsm.DevId,
                    DevName = device?.DevName,
                    DriverName = device?.OndutyDriver,
                    Tel = device?.DriverPhone,
                    AlarmTime = dsm.AlarmTime.ToDateTime(),
                    AttachmentUrl = dsm.DownloadUrl,
                    Speed = CommonHelper.GetSpeedWithUnit(dsm.Speed) ?? "",
                    Altitude = $"{dsm.Altitude}m",
                    AlarmId = dsm.AlarmId,
                    UniqueId = dsm.UniqueId,
                    IpAddr = dsm.IpAddr,
                    Port = dsm.Port,
                    ProcessId = dsm.ProcessId,
                    HandlePerson = dsm.HandlePerson,
                    HandleWay = dsm.HandleWay,
                    HandleStatus = dsm.HandleStatus,
                    HandleStatusDes = GetHandleStatusDes(dsm.HandleStatus),
                    MainType = 101,
                    Level = dsm.AlarmLevel
                };

                convertModel.IsSouthLat = BitHelper.BitGet(11, dsm.VehicleStatus) == 1;
                convertModel.IsWestLng = BitHelper.BitGet(12, dsm.VehicleStatus) == 1;
                dsm.Latitude = convertModel.IsSouthLat == true ? -dsm.Latitude : dsm.Latitude;
                dsm.Longitude = convertModel.IsWestLng == true ? -dsm.Longitude : dsm.Longitude;
                var latitude = dsm.Latitude / 1000000.0;
                var longitude = dsm.Longitude / 1000000.0;
                convertModel.Lat = latitude;
                convertModel.Lng = longitude;
                convertModel.Lat_lng = string.Format("{0:f6},{1:f6}", latitude, longitude);
                convertModel.Location = CommonHelper.IsValidPosition(longitude, latitude) ? string.Format("{0:f6},{1:f6}", latitude, longitude) : ResourceHelper.FindKey("InValid");
                convertModel.FatigueLevel = GetFatigueLevelDesc(dsm.FatigueLevel);
                convertModel.AlarmLevel = GetAlarmLevelDesc(dsm.AlarmLevel);
                convertModel.AlarmType = GetDsmAlarmTypeDesc(dsm.AlarmType);
                convertModel.AlarmTypeId = 101;
                GetVehicleStatusDesc(device, convertModel, dsm.VehicleStatus);
                return convertModel;
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 转换速标协议胎压报警结果
        /// </summary>
        /// <param name="tpms"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        public static PeripheralAlarmModel ConvertJsonToSuBiaoTpmsModel(SuBiaoTpmsDataModel tpms, DeviceModel device)
        {
            // Main type 102, which neither GetPeripheralMaintTypeDesc nor
            // GetPeripheralAlarmTypeDesc maps. AlarmType is instead the grouped per-tire text that
            // GetSuBiaoTpmsAlarmInfo builds from tpms.Tires.
            try
            {
                var convertModel = new PeripheralAlarmModel
                {
                    DevId = tpms.DevId,
                    DevName = device?.DevName,
                    DriverName = device?.OndutyDriver,
                    Tel = device?.DriverPhone,
                    AlarmTime = tpms.AlarmTime.ToDateTime(),
                    AttachmentUrl = tpms.DownloadUrl,
                    Speed = CommonHelper.GetSpeedWithUnit(tpms.Speed) ?? "",
                    Altitude = $"{tpms.Altitude}m",
                    AlarmId = tpms.AlarmId,
                    UniqueId = tpms.UniqueId,
                    IpAddr = tpms.IpAddr,
                    Port = tpms.Port,
                    ProcessId = tpms.ProcessId,
                    HandlePerson = tpms.HandlePerson,
                    HandleWay = tpms.HandleWay,
                    HandleStatus = tpms.HandleStatus,
                    HandleStatusDes = GetHandleStatusDes(tpms.HandleStatus),
                    MainType = 102,
                    Level = tpms.AlarmLevel
                };

                convertModel.IsSouthLat = BitHelper.BitGet(11, tpms.VehicleStatus) == 1;
                convertModel.IsWestLng = BitHelper.BitGet(12, tpms.VehicleStatus) == 1;
                tpms.Latitude = convertModel.IsSouthLat == true ? -tpms.Latitude : tpms.Latitude;
                tpms.Longitude = convertModel.IsWestLng == true ? -tpms.Longitude : tpms.Longitude;
                var latitude = tpms.Latitude / 1000000.0;
                var longitude = tpms.Longitude / 1000000.0;
                convertModel.Lat = latitude;
                convertModel.Lng = longitude;
                convertModel.Lat_lng = string.Format("{0:f6},{1:f6}", latitude, longitude);
                convertModel.Location = CommonHelper.IsValidPosition(longitude, latitude) ? string.Format("{0:f6},{1:f6}", latitude, longitude) : ResourceHelper.FindKey("InValid");
                convertModel.AlarmLevel = GetAlarmLevelDesc(tpms.AlarmLevel);
                convertModel.AlarmType = GetSuBiaoTpmsAlarmInfo(tpms.Tires);
                convertModel.AlarmTypeId = 102;
                GetVehicleStatusDesc(device, convertModel, tpms.VehicleStatus);
                return convertModel;
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 转换JSON协议关键字报警结果
        /// </summary>
        /// <param name="keywordAlarm"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        public static PeripheralAlarmModel ConvertJsonToKeywordModel(KeywordDataModel keywordAlarm, DeviceModel device)
        {
            // Main type 204. No AlarmType text is set for this record. The keyword and speech
            // result come from the Base64 ExtInfo, and decoding failures there leave them empty
            // without failing the conversion.
            try
            {
                var convertModel = new PeripheralAlarmModel
                {
                    DevId = keywordAlarm.DevId,
                    DevName = device?.DevName,
                    DriverName = device?.OndutyDriver,
                    Tel = device?.DriverPhone,
                    AlarmTime = keywordAlarm.AlarmTime.ToDateTime(),
                    AttachmentUrl = keywordAlarm.DownloadUrl,
                    Speed = CommonHelper.GetSpeedWithUnit(keywordAlarm.Speed) ?? "",
                    Altitude = $"{keywordAlarm.Altitude}m",
                    AlarmId = keywordAlarm.AlarmId,
                    UniqueId = keywordAlarm.UniqueId,
                    IpAddr = keywordAlarm.IpAddr,
                    Port = keywordAlarm.Port,
                    ProcessId = keywordAlarm.ProcessId,
                    HandlePerson = keywordAlarm.HandlePerson,
                    HandleWay = keywordAlarm.HandleWay,
                    HandleStatus = keywordAlarm.HandleStatus,
                    HandleStatusDes = GetHandleStatusDes(keywordAlarm.HandleStatus),
                    MainType = 204,
                    Level = keywordAlarm.AlarmLevel
                };

                convertModel.IsSouthLat = BitHelper.BitGet(11, keywordAlarm.VehicleStatus) == 1;
                convertModel.IsWestLng = BitHelper.BitGet(12, keywordAlarm.VehicleStatus) == 1;
                keywordAlarm.Latitude = convertModel.IsSouthLat == true ? -keywordAlarm.Latitude : keywordAlarm.Latitude;
                keywordAlarm.Longitude = convertModel.IsWestLng == true ? -keywordAlarm.Longitude : keywordAlarm.Longitude;
                var latitude = keywordAlarm.Latitude / 1000000.0;
                var longitude = keywordAlarm.Longitude / 1000000.0;
                convertModel.Lat = latitude;
                convertModel.Lng = longitude;
                convertModel.Lat_lng = string.Format("{0:f6},{1:f6}", latitude, longitude);
                // AlarmLevel is set on the same line, after Location.
                convertModel.Location = CommonHelper.IsValidPosition(longitude, latitude) ? string.Format("{0:f6},{1:f6}", latitude, longitude) : ResourceHelper.FindKey("InValid"); convertModel.AlarmLevel = GetAlarmLevelDesc(keywordAlarm.AlarmLevel);
                convertModel.AlarmTypeId = 204;
                GetVehicleStatusDesc(device, convertModel, keywordAlarm.VehicleStatus);
                GetKeywordAlarmInfo(convertModel, keywordAlarm);
                return convertModel;
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 转换JSON协议限高报警结果
        /// </summary>
        /// <param name="heightLimit"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        public static PeripheralAlarmModel ConvertJsonToHeightLimitModel(HeightLimitDataModel heightLimit, DeviceModel device)
        {
            // Main type 115. GetHeightLimitInfo runs last and throws on a missing or malformed
            // ExtInfo, which discards everything built above and returns null.
            try
            {
                var convertModel = new PeripheralAlarmModel
                {
                    DevId = heightLimit.DevId,
                    DevName = device?.DevName,
                    DriverName = device?.OndutyDriver,
                    Tel = device?.DriverPhone,
                    AlarmTime = heightLimit.AlarmTime.ToDateTime(),
                    AttachmentUrl = heightLimit.DownloadUrl,
                    Speed = CommonHelper.GetSpeedWithUnit(heightLimit.Speed) ?? "",
                    Altitude = $"{heightLimit.Altitude}m",
                    AlarmId = heightLimit.AlarmId,
                    UniqueId = heightLimit.UniqueId,
                    IpAddr = heightLimit.IpAddr,
                    Port = heightLimit.Port,
                    ProcessId = heightLimit.ProcessId,
                    HandlePerson = heightLimit.HandlePerson,
                    HandleWay = heightLimit.HandleWay,
                    HandleStatus = heightLimit.HandleStatus,
                    HandleStatusDes = GetHandleStatusDes(heightLimit.HandleStatus),
                    MainType = 115,
                    Level = heightLimit.AlarmLevel
                };

                convertModel.IsSouthLat = BitHelper.BitGet(11, heightLimit.VehicleStatus) == 1;
                convertModel.IsWestLng = BitHelper.BitGet(12, heightLimit.VehicleStatus) == 1;
                heightLimit.Latitude = convertModel.IsSouthLat == true ? -heightLimit.Latitude : heightLimit.Latitude;
                heightLimit.Longitude = convertModel.IsWestLng == true ? -heightLimit.Longitude : heightLimit.Longitude;
                var latitude = heightLimit.Latitude / 1000000.0;
                var longitude = heightLimit.Longitude / 1000000.0;
                convertModel.Lat = latitude;
                convertModel.Lng = longitude;
                convertModel.Lat_lng = string.Format("{0:f6},{1:f6}", latitude, longitude);
                convertModel.Location = CommonHelper.IsValidPosition(longitude, latitude) ? string.Format("{0:f6},{1:f6}", latitude, longitude) : ResourceHelper.FindKey("InValid");
                convertModel.AlarmLevel = GetAlarmLevelDesc(heightLimit.AlarmLevel);
                convertModel.AlarmType = GetHeightLimitAlarmTypeDesc(heightLimit.AlarmType);
                convertModel.AlarmTypeId = 115;
                GetVehicleStatusDesc(device, convertModel, heightLimit.VehicleStatus);
                GetHeightLimitInfo(convertModel, heightLimit);
                return convertModel;
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 转换JSON协议称重限载报警结果
        /// </summary>
        /// <param name="weightLimit"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        public static PeripheralAlarmModel ConvertJsonToWeightLimitModel(WeightLimitDataModel weightLimit, DeviceModel device)
        {
            // Main type 114. GetWeightLimitInfo runs last; as with the height converter, a missing
            // or malformed ExtInfo makes the whole conversion return null.
            try
            {
                var convertModel = new PeripheralAlarmModel
                {
                    DevId = weightLimit.DevId,
                    DevName = device?.DevName,
                    DriverName = device?.OndutyDriver,
                    Tel = device?.DriverPhone,
                    AlarmTime = weightLimit.AlarmTime.ToDateTime(),
                    AttachmentUrl = weightLimit.DownloadUrl,
                    Speed = CommonHelper.GetSpeedWithUnit(weightLimit.Speed) ?? "",
                    Altitude = $"{weightLimit.Altitude}m",
                    AlarmId = weightLimit.AlarmId,
                    UniqueId = weightLimit.UniqueId,
                    IpAddr = weightLimit.IpAddr,
                    Port = weightLimit.Port,
                    ProcessId = weightLimit.ProcessId,
                    HandlePerson = weightLimit.HandlePerson,
                    HandleWay = weightLimit.HandleWay,
                    HandleStatus = weightLimit.HandleStatus,
                    HandleStatusDes = GetHandleStatusDes(weightLimit.HandleStatus),
                    MainType = 114,
                    Level = weightLimit.AlarmLevel
                };

                convertModel.IsSouthLat = BitHelper.BitGet(11, weightLimit.VehicleStatus) == 1;
                convertModel.IsWestLng = BitHelper.BitGet(12, weightLimit.VehicleStatus) == 1;
                weightLimit.Latitude = convertModel.IsSouthLat == true ? -weightLimit.Latitude : weightLimit.Latitude;
                weightLimit.Longitude = convertModel.IsWestLng == true ? -weightLimit.Longitude : weightLimit.Longitude;
                var latitude = weightLimit.Latitude / 1000000.0;
                var longitude = weightLimit.Longitude / 1000000.0;
                convertModel.Lat = latitude;
                convertModel.Lng = longitude;
                convertModel.Lat_lng = string.Format("{0:f6},{1:f6}", latitude, longitude);
                convertModel.Location = CommonHelper.IsValidPosition(longitude, latitude) ? string.Format("{0:f6},{1:f6}", latitude, longitude) : ResourceHelper.FindKey("InValid");
                convertModel.AlarmLevel = GetAlarmLevelDesc(weightLimit.AlarmLevel);
                convertModel.AlarmType = GetWeightLimitAlarmTypeDesc(weightLimit.AlarmType);
                convertModel.AlarmTypeId = 114;
                GetVehicleStatusDesc(device, convertModel, weightLimit.VehicleStatus);
                GetWeightLimitInfo(convertModel, weightLimit);
                return convertModel;
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 转换JSON协议终端上报结果
        /// </summary>
        /// <param name="jt808"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        public static PeripheralAlarmModel ConvertJsonToJt808Model(Jt808DataModel jt808, DeviceModel device)
        {
            // Main type 1. AlarmType comes from GetJt808AlarmTypeDesc with the full alarm type, so
            // values above a byte, such as 0x0123, are reachable here.
            try
            {
                var convertModel = new PeripheralAlarmModel
                {
                    DevId = jt808.DevId,
                    DevName = device?.DevName,
                    DriverName = device?.OndutyDriver,
                    Tel = device?.DriverPhone,
                    AlarmTime = jt808.AlarmTime.ToDateTime(),
                    AttachmentUrl = jt808.DownloadUrl,
                    Speed = CommonHelper.GetSpeedWithUnit(jt808.Speed) ?? "",
                    Altitude = $"{jt808.Altitude}m",
                    AlarmId = jt808.AlarmId,
                    UniqueId = jt808.UniqueId,
                    IpAddr = jt808.IpAddr,
                    Port = jt808.Port,
                    ProcessId = jt808.ProcessId,
                    HandlePerson = jt808.HandlePerson,
                    HandleWay = jt808.HandleWay,
                    HandleStatus = jt808.HandleStatus,
                    HandleStatusDes = GetHandleStatusDes(jt808.HandleStatus),
                    MainType = 1,
                    Level = jt808.AlarmLevel
                };

                convertModel.IsSouthLat = BitHelper.BitGet(11, jt808.VehicleStatus) == 1;
                convertModel.IsWestLng = BitHelper.BitGet(12, jt808.VehicleStatus) == 1;
                jt808.Latitude = convertModel.IsSouthLat == true ? -jt808.Latitude : jt808.Latitude;
                jt808.Longitude = convertModel.IsWestLng == true ? -jt808.Longitude : jt808.Longitude;
                var latitude = jt808.Latitude / 1000000.0;
                var longitude = jt808.Longitude / 1000000.0;
                convertModel.Lat = latitude;
                convertModel.Lng = longitude;
                convertModel.Lat_lng = string.Format("{0:f6},{1:f6}", latitude, longitude);
                convertModel.Location = CommonHelper.IsValidPosition(longitude, latitude) ? string.Format("{0:f6},{1:f6}", latitude, longitude) : ResourceHelper.FindKey("InValid");
                convertModel.AlarmLevel = GetAlarmLevelDesc(jt808.AlarmLevel);
                convertModel.AlarmType = GetJt808AlarmTypeDesc(jt808.AlarmType);
                convertModel.AlarmTypeId = 1;
                GetVehicleStatusDesc(device, convertModel, jt808.VehicleStatus);
                return convertModel;
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 转换JSON协议激烈驾驶报警结果
        /// </summary>
        /// <param name="fiercelyDrive"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        public static PeripheralAlarmModel ConvertJsonToFiercelyDriveModel(FiercelyDriveDataModel fiercelyDrive, DeviceModel device)
        {
            // Main type 112. TimeThreshold is shown in seconds, and the two threshold helpers
            // below decide by alarm type which model properties AlarmThreshold1 and
            // AlarmThreshold2 fill.
            try
            {
                var convertModel = new PeripheralAlarmModel
                {
                    DevId = fiercelyDrive.DevId,
                    DevName = device?.DevName,
                    DriverName = device?.OndutyDriver,
                    Tel = device?.DriverPhone,
                    AlarmTime = fiercelyDrive.AlarmTime.ToDateTime(),
                    AttachmentUrl = fiercelyDrive.DownloadUrl,
                    Speed = CommonHelper.GetSpeedWithUnit(fiercelyDrive.Speed) ?? "",
                    Altitude = $"{fiercelyDrive.Altitude}m",
                    AlarmId = fiercelyDrive.AlarmId,
                    UniqueId = fiercelyDrive.UniqueId,
                    IpAddr = fiercelyDrive.IpAddr,
                    Port = fiercelyDrive.Port,
                    ProcessId = fiercelyDrive.ProcessId,
                    HandlePerson = fiercelyDrive.HandlePerson,
                    HandleWay = fiercelyDrive.HandleWay,
                    HandleStatus = fiercelyDrive.HandleStatus,
                    HandleStatusDes = GetHandleStatusDes(fiercelyDrive.HandleStatus),
                    MainType = 112,
                    Level = fiercelyDrive.AlarmLevel
                };

                convertModel.IsSouthLat = BitHelper.BitGet(11, fiercelyDrive.VehicleStatus) == 1;
                convertModel.IsWestLng = BitHelper.BitGet(12, fiercelyDrive.VehicleStatus) == 1;
                fiercelyDrive.Latitude = convertModel.IsSouthLat == true ? -fiercelyDrive.Latitude : fiercelyDrive.Latitude;
                fiercelyDrive.Longitude = convertModel.IsWestLng == true ? -fiercelyDrive.Longitude : fiercelyDrive.Longitude;
                var latitude = fiercelyDrive.Latitude / 1000000.0;
                var longitude = fiercelyDrive.Longitude / 1000000.0;
                convertModel.Lat = latitude;
                convertModel.Lng = longitude;
                convertModel.Lat_lng = string.Format("{0:f6},{1:f6}", latitude, longitude);
                convertModel.Location = CommonHelper.IsValidPosition(longitude, latitude) ? string.Format("{0:f6},{1:f6}", latitude, longitude) : ResourceHelper.FindKey("InValid");
                convertModel.AlarmLevel = GetAlarmLevelDesc(fiercelyDrive.AlarmLevel);
                convertModel.AlarmType = GetFiercelyDriveAlarmTypeDesc(fiercelyDrive.AlarmType);
                convertModel.AlarmTypeId = 112;
                convertModel.TimeThreshold = $"{fiercelyDrive.TimeThreshold}s";
                GetVehicleStatusDesc(device, convertModel, fiercelyDrive.VehicleStatus);
                GetFiercelyDriveAlarmThreshold1(convertModel, fiercelyDrive);
                GetFiercelyDriveAlarmThreshold2(convertModel, fiercelyDrive);
                return convertModel;
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 获取激烈驾驶报警阈值1
        /// </summary>
        /// <param name="model"></param>
        /// <param name="fiercelyDrive"></param>
        private static void GetFiercelyDriveAlarmThreshold1(PeripheralAlarmModel model, FiercelyDriveDataModel fiercelyDrive)
        {
            // Types 1–3 show threshold 1 as a raw acceleration value with no unit conversion.
            // Types 4–7 show it as a speed through GetSpeedWithUnit. Other types leave both
            // properties unset.
            if (fiercelyDrive.AlarmType >= 1 && fiercelyDrive.AlarmType <= 3)
            {
                model.AlarmGravitationalAccelerationThreshold = fiercelyDrive.AlarmThreshold1.ToString();
            }
            else if (fiercelyDrive.AlarmType >= 4 && fiercelyDrive.AlarmType <= 7)
            {
                model.AlarmSpeedThreshold = CommonHelper.GetSpeedWithUnit(fiercelyDrive.AlarmThreshold1) ?? "";
            }
        }

        /// <summary>
        /// 获取激烈驾驶报警阈值2
        /// </summary>
        /// <param name="model"></param>
        /// <param name="fiercelyDrive"></param>
        private static void GetFiercelyDriveAlarmThreshold2(PeripheralAlarmModel model, FiercelyDriveDataModel fiercelyDrive)
        {
            // Threshold 2 is an engine speed for types 4–7 only, so 3000 becomes "3000RPM"; other
            // types leave it unset.
            if (fiercelyDrive.AlarmType >= 4 && fiercelyDrive.AlarmType <= 7)
            {
                model.AlarmEngineSpeedThreshold = $"{fiercelyDrive.AlarmThreshold2}RPM";
            }
        }

        /// <summary>
        /// 转换JSON协议主动安全报警结果
        /// </summary>
        /// <param name="activeSafe"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        public static PeripheralAlarmModel ConvertJsonToActiveSafeModel(ActiveSafeDataModel activeSafe, DeviceModel device)
        {
            // The main type comes from the record. Hemisphere flags come from State bits 2 and 3,
            // the rule ConvertJsonCommonToModel uses for these main types. AlarmId is not set in
            // this initializer. Any exception from the converters or the extension parsers is
            // logged and returns null.
            try
            {
                var convertModel = new PeripheralAlarmModel
                {
                    DevId = activeSafe.DevId,
                    DevName = device?.DevName,
                    DriverName = device?.OndutyDriver,
                    Tel = device?.DriverPhone,
                    AlarmTime = activeSafe.AlarmTime.ToDateTime(),
                    AttachmentUrl = activeSafe.DownloadUrl,
                    Speed = CommonHelper.GetSpeedWithUnit(activeSafe.Speed) ?? "",
                    Altitude = $"{activeSafe.Altitude}m",
                    UniqueId = activeSafe.UniqueId,
                    IpAddr = activeSafe.IpAddr,
                    Port = activeSafe.Port,
                    ProcessId = activeSafe.ProcessId,
                    HandlePerson = activeSafe.HandlePerson,
                    HandleWay = activeSafe.HandleWay,
                    HandleStatus = activeSafe.HandleStatus,
                    HandleStatusDes = GetHandleStatusDes(activeSafe.HandleStatus),
                    MainType = activeSafe.MainType,
                    Level = activeSafe.AlarmLevel,
                    SrcAlarmType = activeSafe.AlarmType
                };

                convertModel.IsSouthLat = BitHelper.BitGet(2, activeSafe.State) == 1;
                convertModel.IsWestLng = BitHelper.BitGet(3, activeSafe.State) == 1;
                activeSafe.Latitude = convertModel.IsSouthLat == true ? -activeSafe.Latitude : activeSafe.Latitude;
                activeSafe.Longitude = convertModel.IsWestLng == true ? -activeSafe.Longitude : activeSafe.Longitude;
                var latitude = activeSafe.Latitude / 1000000.0;
                var longitude = activeSafe.Longitude / 1000000.0;
                convertModel.Lat = latitude;
                convertModel.Lng = longitude;
                convertModel.Lat_lng = string.Format("{0:f6},{1:f6}", latitude, longitude);
                convertModel.Location = CommonHelper.IsValidPosition(longitude, latitude) ? string.Format("{0:f6},{1:f6}", latitude, longitude) : ResourceHelper.FindKey("InValid");
                // ACC is read from State bit 0 for every device, without the SawSingle check used
                // by the other converters.
                convertModel.AccStatus = GetAccStatus(GetVehicleStatusDesc(activeSafe.State, 0));

                // The remaining status texts are filled only for main type 203.
                if (activeSafe.MainType == 203)
                {
                    convertModel.LeftTurnStatus = GetLeftTurnStatus(GetVehicleStatusDesc(activeSafe.State, 1));
                    convertModel.RightTurnStatus = GetRightTurnStatus(GetVehicleStatusDesc(activeSafe.State, 2));
                    convertModel.WiperStatus = GetWiperStatus(GetVehicleStatusDesc(activeSafe.State, 3));
                    convertModel.BrakeStatus = GetBrakeStatus(GetVehicleStatusDesc(activeSafe.State, 4));
                    convertModel.CardStatus = GetCardStatus(GetVehicleStatusDesc(activeSafe.State, 5));
                    convertModel.GpsStatus = GetGpsStatus(GetVehicleStatusDesc(activeSafe.State, 10));
                }

                // WarningType 1 reads Yes; every other value reads No.
                convertModel.IsNotifyDriverEffective = activeSafe.WarningType == 1 ? ResourceHelper.FindKey("Yes") : ResourceHelper.FindKey("No");
                convertModel.AlarmLevel = GetAlarmLevelDesc(activeSafe.AlarmLevel);
                // The two-argument overload receives the full alarm type, so 0x0100-style sub
                // types map correctly.
                convertModel.AlarmType = GetPeripheralAlarmTypeDesc(activeSafe.MainType, activeSafe.AlarmType);
                convertModel.AlarmTypeId = (uint)activeSafe.MainType;
                // ExtraInfo keeps the raw Base64 blob alongside the parsed text.
                // GetActiveSafeExtraInfo must come after the AlarmType assignment above, because
                // its parsers append state or side text to AlarmType.
                convertModel.ExtraInfo = activeSafe.ExtInfo;
                convertModel.ExtendStatus = GetActiveSafeExtraInfo(convertModel, activeSafe.ExtInfo);
                return convertModel;
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 转换JSON协议盲区预警报警结果
        /// </summary>
        /// <param name="bsd"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        public static PeripheralAlarmModel ConvertJsonToBsdModel(BsdDataModel bsd, DeviceModel device)
        {
            // Main type 103. Standard coordinate handling with bits 11 and 12; AlarmType comes
            // from the blind-spot table, where unmapped codes give a blank text.
            try
            {
                var convertModel = new PeripheralAlarmModel
                {
                    DevId = bsd.DevId,
                    DevName = device?.DevName,
                    DriverName = device?.OndutyDriver,
                    Tel = device?.DriverPhone,
                    AlarmTime = bsd.AlarmTime.ToDateTime(),
                    AttachmentUrl = bsd.DownloadUrl,
                    Speed = CommonHelper.GetSpeedWithUnit(bsd.Speed) ?? "",
                    Altitude = $"{bsd.Altitude}m",
                    AlarmId = bsd.AlarmId,
                    UniqueId = bsd.UniqueId,
                    IpAddr = bsd.IpAddr,
                    Port = bsd.Port,
                    ProcessId = bsd.ProcessId,
                    HandlePerson = bsd.HandlePerson,
                    HandleWay = bsd.HandleWay,
                    HandleStatus = bsd.HandleStatus,
                    HandleStatusDes = GetHandleStatusDes(bsd.HandleStatus),
                    MainType = 103,
                    Level = bsd.AlarmLevel
                };

                convertModel.IsSouthLat = BitHelper.BitGet(11, bsd.VehicleStatus) == 1;
                convertModel.IsWestLng = BitHelper.BitGet(12, bsd.VehicleStatus) == 1;
                bsd.Latitude = convertModel.IsSouthLat == true ? -bsd.Latitude : bsd.Latitude;
                bsd.Longitude = convertModel.IsWestLng == true ? -bsd.Longitude : bsd.Longitude;
                var latitude = bsd.Latitude / 1000000.0;
                var longitude = bsd.Longitude / 1000000.0;
                convertModel.Lat = latitude;
                convertModel.Lng = longitude;
                convertModel.Lat_lng = string.Format("{0:f6},{1:f6}", latitude, longitude);
                convertModel.Location = CommonHelper.IsValidPosition(longitude, latitude) ? string.Format("{0:f6},{1:f6}", latitude, longitude) : ResourceHelper.FindKey("InValid");
                convertModel.AlarmLevel = GetAlarmLevelDesc(bsd.AlarmLevel);
                convertModel.AlarmType = GetBsdAlarmTypeDesc(bsd.AlarmType);
                convertModel.AlarmTypeId = 103;
                GetVehicleStatusDesc(device, convertModel, bsd.VehicleStatus);
                return convertModel;
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 转换JSON协议违法上传报警结果
        /// </summary>
        /// <param name="illegal"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        public static PeripheralAlarmModel ConvertJsonToIllegalReportingModel(IllegallyReportModel illegal, DeviceModel device)
        {
            // Main type 201. AlarmType comes from the illegal-report table through its
            // pass-through name; unmapped codes give a blank text.
            try
            {
                var convertModel = new PeripheralAlarmModel
                {
                    DevId = illegal.DevId,
                    DevName = device?.DevName,
                    DriverName = device?.OndutyDriver,
                    Tel = device?.DriverPhone,
                    AlarmTime = illegal.AlarmTime.ToDateTime(),
                    AttachmentUrl = illegal.DownloadUrl,
                    Speed = CommonHelper.GetSpeedWithUnit(illegal.Speed) ?? "",
                    Altitude = $"{illegal.Altitude}m",
                    AlarmId = illegal.AlarmId,
                    UniqueId = illegal.UniqueId,
                    IpAddr = illegal.IpAddr,
                    Port = illegal.Port,
                    ProcessId = illegal.ProcessId,
                    HandlePerson = illegal.HandlePerson,
                    HandleWay = illegal.HandleWay,
                    HandleStatus = illegal.HandleStatus,
                    HandleStatusDes = GetHandleStatusDes(illegal.HandleStatus),
                    MainType = 201,
                    Level = illegal.AlarmLevel
                };

                convertModel.IsSouthLat = BitHelper.BitGet(11, illegal.VehicleStatus) == 1;
                convertModel.IsWestLng = BitHelper.BitGet(12, illegal.VehicleStatus) == 1;
                illegal.Latitude = convertModel.IsSouthLat == true ? -illegal.Latitude : illegal.Latitude;
                illegal.Longitude = convertModel.IsWestLng == true ? -illegal.Longitude : illegal.Longitude;
                var latitude = illegal.Latitude / 1000000.0;
                var longitude = illegal.Longitude / 1000000.0;
                convertModel.Lat = latitude;
                convertModel.Lng = longitude;
                convertModel.Lat_lng = string.Format("{0:f6},{1:f6}", latitude, longitude);
                convertModel.Location = CommonHelper.IsValidPosition(longitude, latitude) ? string.Format("{0:f6},{1:f6}", latitude, longitude) : ResourceHelper.FindKey("InValid");
                convertModel.AlarmType = GetIllagalReportAlarmType(illegal.AlarmType);
                convertModel.AlarmTypeId = 201;
                convertModel.AlarmLevel = GetAlarmLevelDesc(illegal.AlarmLevel);
                GetVehicleStatusDesc(device, convertModel, illegal.VehicleStatus);
                return convertModel;
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 转换JSON协议黑名单报警结果
        /// </summary>
        /// <param name="face"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        public static PeripheralAlarmModel ConvertJsonToBlackListModel(BlackListMatchingDataModel face, DeviceModel device)
        {
            // Main type 234. This record uses different field names from the others: DevIdno,
            // Ukey, DateTime, VehicleSpeed and state. The Base64 ExtInfo is parsed only to obtain
            // the face ID, which is then used to look up the passenger name.
            try
            {
                var convertModel = new PeripheralAlarmModel
                {
                    DevId = face.DevIdno,
                    DevName = device?.DevName,
                    DriverName = device?.OndutyDriver,
                    Tel = device?.DriverPhone,
                    AlarmTime = face.DateTime.ToDateTime(),
                    AttachmentUrl = face.DownloadUrl,
                    Speed = CommonHelper.GetSpeedWithUnit(face.VehicleSpeed) ?? "",
                    UniqueId = face.Ukey,
                    IpAddr = face.IpAddr,
                    Port = face.Port,
                    ProcessId = face.ProcessId,
                    HandlePerson = face.HandlePerson,
                    HandleWay = face.HandleWay,
                    HandleStatus = face.HandleStatus,
                    MainType = 234,
                    Level = face.AlarmLevel,
                    HandleStatusDes = GetHandleStatusDes(face.HandleStatus),
                    AlarmLevel = GetAlarmLevelDesc(face.AlarmLevel)
                };

                face.Latitude = convertModel.IsSouthLat == true ? -face.Latitude : face.Latitude;
                face.Longitude = convertModel.IsWestLng == true ? -face.Longitude : face.Longitude;
                var latitude = face.Latitude / 1000000.0;
                var longitude = face.Longitude / 1000000.0;
                convertModel.Lat = latitude;
                convertModel.Lng = longitude;
                convertModel.Lat_lng = string.Format("{0:f6},{1:f6}", latitude, longitude);
                convertModel.Location = CommonHelper.IsValidPosition(longitude, latitude) ? string.Format("{0:f6},{1:f6}", latitude, longitude) : ResourceHelper.FindKey("InValid");
                // The record's MainType, not an alarm sub type, is passed here, so 234 gives the
                // same text GetPeripheralAlarmTypeDesc returns for main type 234.
                convertModel.AlarmType = GetFaceRecognitionAlarmType(face.MainType);
                convertModel.AlarmTypeId = 234;
                convertModel.ExtraInfo = face.ExtInfo;
                string faceId = string.Empty;
                // The parser's text result is discarded and only the face ID returned through ref
                // is used. Passing 0 keeps the parser out of its own passenger lookup, so the
                // lookup happens once, below. A zero-length face ID leaves faceId empty, and that
                // empty ID is still looked up.
                GetActiveSafeBalckListMatchingExtraInfo(face.ExtInfo, 0, ref faceId);
                DriverInfoLibraryItem passenger = Driver_PassengerHelper.GetPassengerByFaceId(faceId);
                GetVehicleStatusDesc(device, convertModel, face.state);
                // A passenger that is not found leaves Name null.
                convertModel.Name = passenger?.Name;
                
                return convertModel;
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 转换JSON协议人脸识别报警结果
        /// </summary>
        /// <param name="face"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        public static PeripheralAlarmModel ConvertJsonToFrModel(FaceRecognitionModel face, DeviceModel device)
        {
            // Main type 200. MatchingRate is stored as a number in percent, so 9550 becomes 95.5.
            // Gender text comes from VehicleStatusHelper.GetGenderDesc rather than from
            // GetFaceRecognitionGenderType.
            try
            {
                var convertModel = new PeripheralAlarmModel
                {
                    DevId = face.DevId,
                    DevName = device?.DevName,
                    DriverName = device?.OndutyDriver,
                    Tel = device?.DriverPhone,
                    AlarmTime = face.AlarmTime.ToDateTime(),
                    AttachmentUrl = face.DownloadUrl,
                    Speed = CommonHelper.GetSpeedWithUnit(face.Speed) ?? "",
                    Altitude = $"{face.Altitude}m",
                    AlarmId = face.AlarmId,
                    UniqueId = face.UniqueId,
                    IpAddr = face.IpAddr,
                    Port = face.Port,
                    ProcessId = face.ProcessId,
                    HandlePerson = face.HandlePerson,
                    HandleWay = face.HandleWay,
                    HandleStatus = face.HandleStatus,
                    HandleStatusDes = GetHandleStatusDes(face.HandleStatus),
                    MainType = 200,
                    Level = face.AlarmLevel
                };

                convertModel.IsSouthLat = BitHelper.BitGet(11, face.VehicleStatus) == 1;
                convertModel.IsWestLng = BitHelper.BitGet(12, face.VehicleStatus) == 1;
                face.Latitude = convertModel.IsSouthLat == true ? -face.Latitude : face.Latitude;
                face.Longitude = convertModel.IsWestLng == true ? -face.Longitude : face.Longitude;
                var latitude = face.Latitude / 1000000.0;
                var longitude = face.Longitude / 1000000.0;
                convertModel.Lat = latitude;
                convertModel.Lng = longitude;
                convertModel.Lat_lng = string.Format("{0:f6},{1:f6}", latitude, longitude);
                convertModel.Location = CommonHelper.IsValidPosition(longitude, latitude) ? string.Format("{0:f6},{1:f6}", latitude, longitude) : ResourceHelper.FindKey("InValid");
                convertModel.AlarmType = GetFaceRecognitionAlarmType(face.AlarmType);
                convertModel.AlarmTypeId = 200;
                GetVehicleStatusDesc(device, convertModel, face.VehicleStatus);
                convertModel.MatchingRate = face.MatchingRate * 1.0 / 100;
                convertModel.Name = face.Name;
                convertModel.Gender = VehicleStatusHelper.GetGenderDesc(face.Gender);
                convertModel.IdentityId = face.IdentityId;
                return convertModel;
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 转换JSON协议卫星定位报警结果
        /// </summary>
        /// <param name="gnss"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        public static PeripheralAlarmModel ConvertJsonToGnssModel(GnssDataModel gnss, DeviceModel device)
        {
            // Main type 113. AlarmType is the sub type text followed directly by the state text
            // from CommonHelper.GetAlarmState.
            try
            {
                var convertModel = new PeripheralAlarmModel
                {
                    DevId = gnss.DevId,
                    DevName = device?.DevName,
                    DriverName = device?.OndutyDriver,
                    Tel = device?.DriverPhone,
                    AlarmTime = gnss.AlarmTime.ToDateTime(),
                    AttachmentUrl = gnss.DownloadUrl,
                    Speed = CommonHelper.GetSpeedWithUnit(gnss.Speed) ?? "",
                    Altitude = $"{gnss.Altitude}m",
                    AlarmId = gnss.AlarmId,
                    UniqueId = gnss.UniqueId,
                    IpAddr = gnss.IpAddr,
                    Port = gnss.Port,
                    ProcessId = gnss.ProcessId,
                    HandlePerson = gnss.HandlePerson,
                    HandleWay = gnss.HandleWay,
                    HandleStatus = gnss.HandleStatus,
                    HandleStatusDes = GetHandleStatusDes(gnss.HandleStatus),
                    MainType = 113,
                    Level = gnss.AlarmLevel
                };

                convertModel.IsSouthLat = BitHelper.BitGet(11, gnss.VehicleStatus) == 1;
                convertModel.IsWestLng = BitHelper.BitGet(12, gnss.VehicleStatus) == 1;
                gnss.Latitude = convertModel.IsSouthLat == true ? -gnss.Latitude : gnss.Latitude;
                gnss.Longitude = convertModel.IsWestLng == true ? -gnss.Longitude : gnss.Longitude;
                var latitude = gnss.Latitude / 1000000.0;
                var longitude = gnss.Longitude / 1000000.0;
                convertModel.Lat = latitude;
                convertModel.Lng = longitude;
                convertModel.Lat_lng = string.Format("{0:f6},{1:f6}", latitude, longitude);
                convertModel.Location = CommonHelper.IsValidPosition(longitude, latitude) ? string.Format("{0:f6},{1:f6}", latitude, longitude) : ResourceHelper.FindKey("InValid");
                convertModel.AlarmLevel = GetAlarmLevelDesc(gnss.AlarmLevel);
                string alarmState = CommonHelper.GetAlarmState(gnss.AlarmState);
                string alarmType = GetGnssAlarmTypeDesc(gnss.AlarmType);
                convertModel.AlarmType = alarmType + alarmState;
                convertModel.AlarmTypeId = 113;
                GetVehicleStatusDesc(device, convertModel, gnss.VehicleStatus);
                // OverSpeedType is interpreted by sub type through GetGnssExtendAlarmInfo. For sub
                // type 4 the OverspeedType property therefore holds a camera channel name, and for
                // sub types 2 and 3 it is empty.
                convertModel.OverspeedType = GetGnssExtendAlarmInfo(gnss.AlarmType, gnss.OverSpeedType);
                // Both speed limits go through GetSpeedWithUnit, and a null result becomes an
                // empty string.
                convertModel.DevOverspeedLimit = CommonHelper.GetSpeedWithUnit(gnss.DevMaxSpeed) ?? "";
                convertModel.RoadOverspeedLimit = CommonHelper.GetSpeedWithUnit(gnss.SpeedLimitSpan) ?? "";
                return convertModel;
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 转换JSON协议AI视频监控报警结果
        /// </summary>
        /// <param name="monitor"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        public static PeripheralAlarmModel ConvertJsonToMonitorModel(MonitorDataModel monitor, DeviceModel device)
        {
            // Main type 104. Standard coordinate handling with bits 11 and 12; only codes 0x01 and
            // 0x80 produce an AlarmType text.
            try
            {
                var convertModel = new PeripheralAlarmModel
                {
                    DevId = monitor.DevId,
                    DevName = device?.DevName,
                    DriverName = device?.OndutyDriver,
                    Tel = device?.DriverPhone,
                    AlarmTime = monitor.AlarmTime.ToDateTime(),
                    AttachmentUrl = monitor.DownloadUrl,
                    Speed = CommonHelper.GetSpeedWithUnit(monitor.Speed) ?? "",
                    Altitude = $"{monitor.Altitude}m",
                    AlarmId = monitor.AlarmId,
                    UniqueId = monitor.UniqueId,
                    IpAddr = monitor.IpAddr,
                    Port = monitor.Port,
                    ProcessId = monitor.ProcessId,
                    HandlePerson = monitor.HandlePerson,
                    HandleWay = monitor.HandleWay,
                    HandleStatus = monitor.HandleStatus,
                    HandleStatusDes = GetHandleStatusDes(monitor.HandleStatus),
                    MainType = 104,
                    Level = monitor.AlarmLevel
                };

                convertModel.IsSouthLat = BitHelper.BitGet(11, monitor.VehicleStatus) == 1;
                convertModel.IsWestLng = BitHelper.BitGet(12, monitor.VehicleStatus) == 1;
                monitor.Latitude = convertModel.IsSouthLat == true ? -monitor.Latitude : monitor.Latitude;
                monitor.Longitude = convertModel.IsWestLng == true ? -monitor.Longitude : monitor.Longitude;
                var latitude = monitor.Latitude / 1000000.0;
                var longitude = monitor.Longitude / 1000000.0;
                convertModel.Lat = latitude;
                convertModel.Lng = longitude;
                convertModel.Lat_lng = string.Format("{0:f6},{1:f6}", latitude, longitude);
                convertModel.Location = CommonHelper.IsValidPosition(longitude, latitude) ? string.Format("{0:f6},{1:f6}", latitude, longitude) : ResourceHelper.FindKey("InValid");
                convertModel.AlarmLevel = GetAlarmLevelDesc(monitor.AlarmLevel);
                convertModel.AlarmType = GetMonitorAlarmTypeDesc(monitor.AlarmType);
                convertModel.AlarmTypeId = 104;
                GetVehicleStatusDesc(device, convertModel, monitor.VehicleStatus);
                return convertModel;
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug(ex.Message);
                return null;
            }
        }
    }
}
