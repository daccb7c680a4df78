using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using log4net;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Util
{
    /// <summary>
    /// Logging, unit conversions, position checks and the texts the screens show for device
    /// values. Methods on a value with "this" serve both as CommonHelper.X(v) and as v.X().
    /// </summary>
    public static class CommonHelper
    {
        private static readonly ILog Logger = LogManager.GetLogger("Logger");

        public static void LogDebug(string message)
        {
            if (string.IsNullOrEmpty(message)) return;
            Logger.Debug(message);
        }

        public static void Info(string message)
        {
            if (string.IsNullOrEmpty(message)) return;
            Logger.Info(message);
        }

        #region native memory and text

        /// <summary>
        /// Copies length bytes from native memory; a null pointer gives zeros.
        /// </summary>
        public static byte[] ReadBytesFromPtr(IntPtr ptr, int length)
        {
            return ptr.GetBytes(length);
        }

        /// <summary>
        /// The text up to the first zero byte, in the given encoding or, when none, the system
        /// code page the device SDK writes in.
        /// </summary>
        public static string GetStringFromBytes(this byte[] bytes, Encoding encoding = null)
        {
            return bytes.BytesToString(encoding ?? Encoding.Default);
        }

        /// <summary>
        /// Device texts written in the system code page (e.g. GBK).
        /// </summary>
        public static string AnsiToUtf8(byte[] bytes)
        {
            return bytes.BytesToString(Encoding.Default);
        }

        /// <summary>
        /// Copies the structure into new native memory, which the caller frees with
        /// Marshal.FreeHGlobal.
        /// </summary>
        public static IntPtr GetStructPtr<T>(T t)
        {
            var ptr = Marshal.AllocHGlobal(Marshal.SizeOf(t));
            Marshal.StructureToPtr(t, ptr, false);
            return ptr;
        }

        /// <summary>
        /// As GetStructPtr, and for a byte array its bytes.
        /// </summary>
        public static IntPtr GetObjPtr(object obj)
        {
            if (obj is byte[] bytes)
            {
                return bytes.BytesToPtr(bytes.Length);
            }
            var ptr = Marshal.AllocHGlobal(Marshal.SizeOf(obj));
            Marshal.StructureToPtr(obj, ptr, false);
            return ptr;
        }

        #endregion

        #region units

        /// <summary>
        /// Converts a speed (or distance) in km/h (km) to the unit: 0 km/h, 1 mph, 2 knots.
        /// </summary>
        public static double ConvertBySpeedUnit(double speed, int speedUnit)
        {
            switch (speedUnit)
            {
                case 1:
                    return speed * 0.62137119223733;
                case 2:
                    return speed * 0.5399568034557;
            }
            return speed;
        }

        /// <summary>
        /// The inverse of ConvertBySpeedUnit.
        /// </summary>
        public static double ConvertBackBySpeedUnit(double speed, int speedUnit)
        {
            switch (speedUnit)
            {
                case 1:
                    return speed * 1.609344027868;
                case 2:
                    return speed * 1.852;
            }
            return speed;
        }

        /// <summary>
        /// The speed unit text; any unit other than 1 or 2 is km/h.
        /// </summary>
        public static string GetSpeedUnit(int speedUnit)
        {
            switch (speedUnit)
            {
                case 1:
                    return ResourceHelper.FindKey("SpeedUnitMph");
                case 2:
                    return ResourceHelper.FindKey("SpeedUnitKn");
            }
            return ResourceHelper.FindKey("SpeedUnitKm");
        }

        /// <summary>
        /// The speed unit set for the client.
        /// </summary>
        public static int GetAppSpeedUnit()
        {
            return AppHelper.Instance.GetSpeedUnit();
        }

        /// <summary>
        /// A speed in km/h shown in the client's unit, e.g. "60.0km/h".
        /// </summary>
        public static string GetSpeedWithUnit(double speed)
        {
            return GetSpeedWithUnit(speed, GetAppSpeedUnit());
        }

        /// <summary>
        /// A device speed in tenths of km/h shown in the unit.
        /// </summary>
        public static string GetSpeedWithUnit(uint speed, int speedUnit)
        {
            return GetSpeedWithUnit(speed / 10.0, speedUnit);
        }

        private static string GetSpeedWithUnit(double speed, int speedUnit)
        {
            return $"{ConvertBySpeedUnit(speed, speedUnit):F1}{GetSpeedUnit(speedUnit)}";
        }

        #endregion

        #region position

        /// <summary>
        /// Whether a longitude/latitude pair is a position: inside the valid ranges and not 0,0.
        /// </summary>
        public static bool IsValidPosition(this double lng, double lat)
        {
            if (double.IsNaN(lng) || double.IsNaN(lat)) return false;
            if (Math.Abs(lng) > 180 || Math.Abs(lat) > 90) return false;
            return !(Math.Abs(lng) < 1e-6 && Math.Abs(lat) < 1e-6);
        }

        #endregion

        #region device texts

        /// <summary>
        /// The name of channel index (0-based), or "CH{index+1}" when the device names none.
        /// </summary>
        public static string GetChannelName(string[] channels, int index)
        {
            if (channels != null && index >= 0 && index < channels.Length && !string.IsNullOrEmpty(channels[index]))
            {
                return channels[index];
            }
            return $"CH{index + 1}";
        }

        /// <summary>
        /// The name of IO input index (0-based), or "IO{index+1}" when the device names none.
        /// </summary>
        public static string GetIoName(string[] ioNames, int index)
        {
            if (ioNames != null && index >= 0 && index < ioNames.Length && !string.IsNullOrEmpty(ioNames[index]))
            {
                return ioNames[index];
            }
            return $"IO{index + 1}";
        }

        /// <summary>
        /// The start/end flag of an active-safety alarm in brackets: 1 start, 2 end; other values
        /// give no text.
        /// </summary>
        public static string GetAlarmState(long state)
        {
            var text = GetCommonAlarmState(state);
            return string.IsNullOrEmpty(text) ? string.Empty : $"({text})";
        }

        /// <summary>
        /// The start/end flag of an active-safety alarm: 1 start, 2 end, other values none.
        /// </summary>
        public static string GetCommonAlarmState(long state)
        {
            switch (state)
            {
                case 1:
                    return ResourceHelper.FindKey("AlarmStart");
                case 2:
                    return ResourceHelper.FindKey("AlarmEnd");
            }
            return string.Empty;
        }

        #endregion
    }
}
