using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Media;
using log4net;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Util
{
    /// <summary>
    /// Logging, unit conversions, position checks and the texts the screens show for device
    /// values. Methods on a value with "this" serve both as CommonHelper.X(v) and as v.X().
    /// Code-to-text lookups read the language text of a key built from the code; an absent key
    /// gives null, as ResourceHelper.FindKey does.
    /// </summary>
    public static class CommonHelper
    {
        private static readonly ILog Logger = LogManager.GetLogger("Logger");

        /// <summary>
        /// Bytes of one IPC model number in GPSDeviceSubInfoEx.szIPCModelNo, one block per channel.
        /// </summary>
        public const int BODM_MAX_DEV_SUB_INFO_IPC_SIZE = 32;

        /// <summary>
        /// Set before a dialog that picks vehicles opens; no screen reads it back.
        /// </summary>
        public static bool IsOnwerMap { get; set; }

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

        /// <summary>
        /// Names from a block of fixed-size texts, one per channel: count names of
        /// bytes.Length / count bytes each. Empty names become "CH{n}".
        /// </summary>
        public static string[] GetChannelNames(byte[] bytes, byte count)
        {
            return SplitNames(bytes, count, i => $"CH{i + 1}");
        }

        /// <summary>
        /// "CH1" to "CH{count}".
        /// </summary>
        public static string[] GetDefaultChannelNames(this int count)
        {
            return Enumerable.Range(1, Math.Max(count, 0)).Select(i => $"CH{i}").ToArray();
        }

        /// <summary>
        /// Version 6 servers send no channel names, so the default ones.
        /// </summary>
        public static string[] GetChannelNamesV6(int count)
        {
            return count.GetDefaultChannelNames();
        }

        public static string[] GetIoNames(byte[] bytes, int count)
        {
            return SplitNames(bytes, count, i => $"IO{i + 1}");
        }

        public static string[] GetExtendIoNames(byte[] bytes, int count)
        {
            return SplitNames(bytes, count, i => $"IO{i + 9}");
        }

        public static string[] GetTempSensorNames(byte[] bytes, byte count)
        {
            return SplitNames(bytes, count, i => $"{ResourceHelper.FindKey("TemperatureSensor")}{i + 1}");
        }

        private static string[] SplitNames(byte[] bytes, int count, Func<int, string> defaultName)
        {
            var names = new string[Math.Max(count, 0)];
            var size = bytes == null || count <= 0 ? 0 : bytes.Length / count;
            for (var i = 0; i < names.Length; i++)
            {
                var name = size == 0 ? string.Empty : bytes.Skip(i * size).Take(size).ToArray().GetStringFromBytes();
                names[i] = string.IsNullOrWhiteSpace(name) ? defaultName(i) : name.Trim();
            }
            return names;
        }

        /// <summary>
        /// Base64 of zip-compressed (GZip) UTF-8 text, as the server pushes compressed data.
        /// </summary>
        public static string UnzipBase64String(string base64)
        {
            if (string.IsNullOrEmpty(base64)) return string.Empty;
            using (var input = new MemoryStream(Convert.FromBase64String(base64)))
            using (var zip = new GZipStream(input, CompressionMode.Decompress))
            using (var reader = new StreamReader(zip, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// The compressed track data of a track query, as UnzipBase64String.
        /// </summary>
        public static string UnzipTrackBase64String(this string base64)
        {
            return UnzipBase64String(base64);
        }

        /// <summary>
        /// AES (ECB, PKCS7) of the UTF-8 text with a key of 16, 24 or 32 UTF-8 bytes, as Base64.
        /// </summary>
        public static string AesEncrypt(string text, string key)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes(key);
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.PKCS7;
                var data = Encoding.UTF8.GetBytes(text ?? string.Empty);
                using (var encryptor = aes.CreateEncryptor())
                {
                    return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
                }
            }
        }

        /// <summary>
        /// Posts the values as a form and returns the UTF-8 reply, or null when the request fails.
        /// </summary>
        public static string Post(string url, NameValueCollection values)
        {
            try
            {
                using (var client = new WebClient())
                {
                    return Encoding.UTF8.GetString(client.UploadValues(url, "POST", values));
                }
            }
            catch (Exception e)
            {
                LogDebug($"post {url} failed: {e.Message}");
                return null;
            }
        }

        public static bool IsIpV4(string address)
        {
            return IPAddress.TryParse(address, out var ip) &&
                   ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork &&
                   address.Count(c => c == '.') == 3;
        }

        /// <summary>
        /// The language file key of a LANG setting: zh, en, tw and the other short codes, or a
        /// full key such as "en-US" as it is.
        /// </summary>
        public static string GetLangResourceKey(string lang)
        {
            switch ((lang ?? string.Empty).Trim().ToLowerInvariant())
            {
                case "zh":
                case "cn":
                    return "zh-CN";
                case "tw":
                case "hk":
                    return "zh-TW";
                case "en":
                case "":
                    return "en-US";
                case "tr":
                    return "tr-TR";
                case "ru":
                    return "ru-RU";
                case "es":
                    return "es-ES";
                case "pt":
                    return "pt-BR";
                case "fr":
                    return "fr-FR";
                case "th":
                    return "th-TH";
                case "vi":
                    return "vi-VN";
                case "ar":
                    return "ar-SA";
                case "ja":
                    return "ja-JP";
                case "ko":
                    return "ko-KR";
            }
            return lang.Trim();
        }

        /// <summary>
        /// The value of "key=value" in a comma-separated device config text, or "" when absent.
        /// </summary>
        public static string GetSectionValue(string cfgStr, string key)
        {
            foreach (var item in (cfgStr ?? string.Empty).Replace("\r\n", "").Split(','))
            {
                var kv = item.Split('=');
                if (kv.Length == 2 && kv[0].Trim() == key)
                {
                    return kv[1].Trim();
                }
            }
            return string.Empty;
        }

        #endregion

        #region units and times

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
        /// The distance unit that goes with a speed unit: km, mi or nmi.
        /// </summary>
        public static string GetMileageUnit(int speedUnit)
        {
            switch (speedUnit)
            {
                case 1:
                    return ResourceHelper.FindKey("MileageUnitMile");
                case 2:
                    return ResourceHelper.FindKey("MileageUnitNauticalMile");
            }
            return ResourceHelper.FindKey("MileageUnitKm");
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
            return FormatSpeed(speed, GetAppSpeedUnit());
        }

        /// <summary>
        /// A device speed in tenths of km/h shown in the unit.
        /// </summary>
        public static string GetSpeedWithUnit(uint speed, int speedUnit)
        {
            return FormatSpeed(speed / 10.0, speedUnit);
        }

        /// <summary>
        /// A device speed in tenths of km/h with the heading, e.g. "60.0km/h(NE)".
        /// </summary>
        public static string GetSpeedWithUnitAndDirection(uint speed, int speedUnit, uint direction)
        {
            return $"{GetSpeedWithUnit(speed, speedUnit)}({FormatGpsDirection(direction)})";
        }

        public static string GetSpeedWithUnitAndDirection(uint speed, uint direction)
        {
            return GetSpeedWithUnitAndDirection(speed, GetAppSpeedUnit(), direction);
        }

        private static string FormatSpeed(double speedKmh, int speedUnit)
        {
            return $"{ConvertBySpeedUnit(speedKmh, speedUnit):F1}{GetSpeedUnit(speedUnit)}";
        }

        /// <summary>
        /// A device odometer in metres shown in km (or mi, nmi) with the unit.
        /// </summary>
        public static string GetMileageWithUnit(uint meters)
        {
            return GetMileageWithUnit(meters, GetAppSpeedUnit());
        }

        public static string GetMileageWithUnit(uint meters, int speedUnit)
        {
            return GetMileageWithUnit(meters / 1000.0, speedUnit);
        }

        /// <summary>
        /// A distance in km shown in the unit of the speed unit.
        /// </summary>
        public static string GetMileageWithUnit(double km, int speedUnit)
        {
            return $"{ConvertBySpeedUnit(km, speedUnit):F2}{GetMileageUnit(speedUnit)}";
        }

        public static string GetMileageWithoutUnit(uint meters, int speedUnit)
        {
            return $"{ConvertBySpeedUnit(meters / 1000.0, speedUnit):F2}";
        }

        /// <summary>
        /// A sensor reading in tenths of a degree Celsius, in the client's unit (0 Celsius,
        /// 1 Fahrenheit).
        /// </summary>
        public static double ConvertTemperature(short value)
        {
            var celsius = value / 10.0;
            return AppHelper.Instance.GetTemperatureUnit() == 1 ? celsius * 9 / 5 + 32 : celsius;
        }

        /// <summary>
        /// A temperature already in the client's unit with the unit text.
        /// </summary>
        public static string GetTemperatureWithUnit(double value)
        {
            var unit = AppHelper.Instance.GetTemperatureUnit() == 1 ? "℉" : "℃";
            return $"{value:F1}{unit}";
        }

        /// <summary>
        /// Seconds since 1970-01-01 UTC, now or of a local time.
        /// </summary>
        public static uint GetTimeStamp()
        {
            return GetTimeStamp(DateTime.Now);
        }

        public static uint GetTimeStamp(this DateTime time)
        {
            return (uint)(time.ToMillisecondTimeStamp() / 1000);
        }

        /// <summary>
        /// Local time of seconds since 1970-01-01 UTC, shifted by offsetSeconds.
        /// </summary>
        public static DateTime ConvertSecToDatetime(ulong seconds, int offsetSeconds)
        {
            return DateTimeOffset.FromUnixTimeSeconds((long)seconds + offsetSeconds).LocalDateTime;
        }

        /// <summary>
        /// A last valid GPS time as text, or "" when there is none.
        /// </summary>
        public static string GetLastValidGpsTime(DateTime time)
        {
            return time == ConstDef.INVALID_GPS_TIME || time == ConstDef.INVALID_GPS_TIME1 ? string.Empty : time.ToString("yyyy-MM-dd HH:mm:ss");
        }

        public static string GetLastValidGpsTime(string time)
        {
            return string.IsNullOrEmpty(time) ? string.Empty : GetLastValidGpsTime(time.ToDateTime());
        }

        /// <summary>
        /// Whether a vehicle has reported no position for more than the hours.
        /// </summary>
        public static bool IsLost(DateTime gpsTime, int hours)
        {
            return (DateTime.Now - gpsTime).TotalHours > hours;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct LASTINPUTINFO
        {
            public uint cbSize;
            public uint dwTime;
        }

        [DllImport("user32.dll")]
        private static extern bool GetLastInputInfo(ref LASTINPUTINFO info);

        /// <summary>
        /// Milliseconds since the user last used the keyboard or mouse.
        /// </summary>
        public static long GetLastInputTime()
        {
            var info = new LASTINPUTINFO { cbSize = (uint)Marshal.SizeOf(typeof(LASTINPUTINFO)) };
            if (!GetLastInputInfo(ref info)) return 0;
            return unchecked((uint)Environment.TickCount - info.dwTime);
        }

        #endregion

        #region position

        /// <summary>
        /// Whether a longitude/latitude pair in degrees is a position: in range and not 0,0.
        /// </summary>
        public static bool IsValidPosition(this double lng, double lat)
        {
            if (double.IsNaN(lng) || double.IsNaN(lat)) return false;
            if (Math.Abs(lng) > 180 || Math.Abs(lat) > 90) return false;
            return !(Math.Abs(lng) < 1e-6 && Math.Abs(lat) < 1e-6);
        }

        /// <summary>
        /// As above, for millionths of a degree as the device reports them.
        /// </summary>
        public static bool IsValidPosition(int lng, int lat)
        {
            return (lng / 1e6).IsValidPosition(lat / 1e6);
        }

        /// <summary>
        /// Whether the GPS of a status is valid: the valid bit is set and the position is one.
        /// </summary>
        public static bool IsValidGps(GPSVehicleGps_S gps)
        {
            return gps.uiStatus != null && gps.GpsStatus == 1 && IsValidPosition(gps.Longitude, gps.Latitude);
        }

        public static bool IsValidGps(VehicleStateModel state)
        {
            return state != null && state.GpsStatus == 1 && IsValidPosition(state.Longitude, state.Latitude);
        }

        /// <summary>
        /// WGS-84 to the coordinates of the map in use, when position correction is on;
        /// otherwise the position as it is.
        /// </summary>
        public static void FixGps(double lng, double lat, ref double fixLng, ref double fixLat)
        {
            fixLng = lng;
            fixLat = lat;
            if (AppHelper.Instance.GetGpsFix() && lng.IsValidPosition(lat))
            {
                PositionToAddressHelper.ConvertGps(AppHelper.Instance.GetMapType(), lng, lat, ref fixLng, ref fixLat);
            }
        }

        /// <summary>
        /// WGS-84 to the coordinates the address service of the map in use expects.
        /// </summary>
        public static void GeoDecodeFixGps(double lng, double lat, ref double fixLng, ref double fixLat)
        {
            fixLng = lng;
            fixLat = lat;
            if (lng.IsValidPosition(lat))
            {
                PositionToAddressHelper.GeoDecodeConvertGps(AppHelper.Instance.GetMapType(), lng, lat, ref fixLng, ref fixLat);
            }
        }

        /// <summary>
        /// Latitude and longitude in degrees of an active-safety alarm position in millionths,
        /// signed by the JT/T 808 state: bit 2 south, bit 3 west.
        /// </summary>
        public static Tuple<double, double> GetAdjustLatLng(int lat, int lng, long state)
        {
            var latitude = lat / 1e6;
            var longitude = lng / 1e6;
            if (((state >> 2) & 1) == 1) latitude = -latitude;
            if (((state >> 3) & 1) == 1) longitude = -longitude;
            return Tuple.Create(latitude, longitude);
        }

        /// <summary>
        /// "lat,lng" with six decimals, or the invalid text for no position.
        /// </summary>
        public static string GetDefaultLocation(double lat, double lng)
        {
            return lng.IsValidPosition(lat) ? $"{lat:f6},{lng:f6}" : ResourceHelper.FindKey("InValid");
        }

        /// <summary>
        /// As above, for millionths of a degree.
        /// </summary>
        public static string GetDefaultLocation(int lat, int lng)
        {
            return GetDefaultLocation(lat / 1e6, lng / 1e6);
        }

        /// <summary>
        /// The last position of a vehicle in degrees, from its JT/T 808 state or else its device
        /// state; 0,0 when it has none.
        /// </summary>
        public static void GetVehiclePosition(JtVehicleStateModel jtState, VehicleStateModel state, out double lng, out double lat)
        {
            lng = 0;
            lat = 0;
            if (jtState != null && jtState.Longitude.IsValidPosition(jtState.Latitude))
            {
                lng = jtState.Longitude;
                lat = jtState.Latitude;
            }
            else if (state != null)
            {
                lng = state.Longitude / 1e6;
                lat = state.Latitude / 1e6;
            }
        }

        /// <summary>
        /// One of eight headings (0 north, 1 north-east, ... 7 north-west) of an angle in
        /// degrees, as the map draws the vehicle.
        /// </summary>
        public static int GetVehicleDirection(this int angle)
        {
            var a = ((angle % 360) + 360) % 360;
            return (int)(((a + 22.5) % 360) / 45);
        }

        private static readonly string[] DirectionKeys =
        {
            "DirectionNorth", "DirectionNorthEast", "DirectionEast", "DirectionSouthEast",
            "DirectionSouth", "DirectionSouthWest", "DirectionWest", "DirectionNorthWest"
        };

        /// <summary>
        /// The compass text of a heading in degrees.
        /// </summary>
        public static string FormatGpsDirection(this uint angle)
        {
            return ResourceHelper.FindKey(DirectionKeys[((int)(angle % 360)).GetVehicleDirection()]);
        }

        /// <summary>
        /// A driving-recorder latitude or longitude in 1/10000 minute as degrees with six
        /// decimals.
        /// </summary>
        public static string GetDrivingRecorderPosLatOrLng(int value)
        {
            return $"{value / 600000.0:f6}";
        }

        /// <summary>
        /// A driving-recorder altitude in metres.
        /// </summary>
        public static string GetDrivingRecorderAltitude(short value)
        {
            return $"{value}m";
        }

        #endregion

        #region devices

        /// <summary>
        /// JT/T 808 terminals: standard 808 (6), standard 1078 (7), taxi 1078 (8) and 808-2019
        /// (12).
        /// </summary>
        public static bool IsJtDev(this int devType)
        {
            return devType == 6 || devType == 7 || devType == 8 || devType == 12;
        }

        /// <summary>
        /// T-BOX terminals (device types 13 and 14), whose position comes with the extended GPS.
        /// </summary>
        public static bool IsTboxDev(int devType)
        {
            return devType == 13 || devType == 14;
        }

        public static bool IsTboxDev(this DeviceModel device)
        {
            return device != null && IsTboxDev(device.DevType);
        }

        /// <summary>
        /// GPS trackers without video: mobile terminals (2) and standard GPS terminals (5).
        /// </summary>
        public static bool IsMdvrGpsTracker(int devType, int protocolType)
        {
            return devType == 2 || devType == 5;
        }

        /// <summary>
        /// Whether the fee of a device with fees enabled is past its due date.
        /// </summary>
        public static bool IsArrear(DeviceModel device)
        {
            if (device == null || device.PayEnable != 1 || device.due_date == 0) return false;
            return GetTimeStamp() > device.due_date;
        }

        /// <summary>
        /// The plate colour text (PlateColorType).
        /// </summary>
        public static string GetPlateColor(int plateColor)
        {
            switch (plateColor)
            {
                case PlateColorType.BLUE_COLOR:
                    return ResourceHelper.FindKey("PlateColorBlue");
                case PlateColorType.YELLOW_COLOR:
                    return ResourceHelper.FindKey("PlateColorYellow");
                case PlateColorType.BLACK_COLOR:
                    return ResourceHelper.FindKey("PlateColorBlack");
                case PlateColorType.WHITE_COLOR:
                    return ResourceHelper.FindKey("PlateColorWhite");
                case PlateColorType.GREEN:
                    return ResourceHelper.FindKey("PlateColorGreen");
                case PlateColorType.GREEN_YELLOW:
                    return ResourceHelper.FindKey("PlateColorGreenYellow");
                case PlateColorType.OTHER_COLOR:
                    return ResourceHelper.FindKey("PlateColorOther");
            }
            return ResourceHelper.FindKey("PlateColorNotSet");
        }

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

        public static string GetChannelName(DeviceModel device, int index)
        {
            return GetChannelName(device?.Channels, index);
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
        /// The upgrade file type text.
        /// </summary>
        public static string GetFileTypeDesc(int fileType)
        {
            return ResourceHelper.FindKey("UpgradeFileType" + fileType);
        }

        /// <summary>
        /// The upgrade task status text.
        /// </summary>
        public static string GetTaskStatusDesc(int taskStatus)
        {
            return ResourceHelper.FindKey("UpgradeTaskStatus" + taskStatus);
        }

        public static string GetWifiDownloadTaskStateDesc(int state)
        {
            return ResourceHelper.FindKey("WifiDownloadTaskState" + state);
        }

        public static string GetWifiDownloadTaskTypeDesc(int type)
        {
            return ResourceHelper.FindKey("WifiDownloadTaskType" + type);
        }

        /// <summary>
        /// The kind of a transparent port upload (TransparentPortDataType).
        /// </summary>
        public static string GetTransparentPortDataType(int dataType)
        {
            return ResourceHelper.FindKey("TransparentPortDataType" + dataType) ?? dataType.ToString();
        }

        /// <summary>
        /// GNSS data is text; other uploads show as hex bytes.
        /// </summary>
        public static string GetTransparentPortDataContent(int dataType, byte[] data)
        {
            if (data == null) return string.Empty;
            if (dataType == TransparentPortDataType.GNSS_MDULE_GPS_DATA)
            {
                return Encoding.ASCII.GetString(data);
            }
            return BitConverter.ToString(data).Replace("-", " ");
        }

        /// <summary>
        /// The text a talk, monitor or broadcast reminder shows before video is closed.
        /// </summary>
        public static string GetAudioVoiceWarning(int remindType)
        {
            return ResourceHelper.FindKey("AudioVoiceWarning" + remindType);
        }

        #endregion

        #region markers and colours

        /// <summary>
        /// The kind of a map marker or area (point, line, rectangle, polygon, circle...).
        /// </summary>
        public static string GetTabTypeName(int tabType)
        {
            return ResourceHelper.FindKey("MarkerTabType" + tabType);
        }

        /// <summary>
        /// The status text of a marker: its description and its kind.
        /// </summary>
        public static string GenerateMarkerStatusDesc(string markerDesc, string tabTypeName)
        {
            return new[] { tabTypeName, markerDesc }.Where(s => !string.IsNullOrEmpty(s)).JoinTogether(',');
        }

        /// <summary>
        /// The colour of a track segment (TrackSegmentType): normal segments take the track
        /// colour set by the user.
        /// </summary>
        public static string GetTrackSegmentColor(int segmentType, string trackColor)
        {
            switch (segmentType)
            {
                case TrackSegmentType.Alarm:
                    return ConstDef.DEFAULT_TRACK_ALARM_COLOR;
                case TrackSegmentType.DelayUpload:
                    return ConstDef.DEFAULT_TRACK_DELAY_UPLOAD_COLOR;
                case TrackSegmentType.Invalid:
                    return ConstDef.DEFAULT_TRACK_GPS_INVALID_COLOR;
            }
            return string.IsNullOrEmpty(trackColor) ? ConstDef.DEFAULT_TRACK_COLOR : trackColor;
        }

        /// <summary>
        /// The row colour of a vehicle state (VehicleStatusType): online green, offline grey,
        /// alarm red, parked blue. Points uploaded late (batch) are grey.
        /// </summary>
        public static SolidColorBrush GetVehicleBackgroundColorByStatus(int vehicleStatus, bool isBatch = false)
        {
            if (isBatch) return Brushes.LightGray;
            switch (vehicleStatus)
            {
                case VehicleStatusType.OFFLINE:
                    return Brushes.Gray;
                case VehicleStatusType.ALARM:
                    return Brushes.Red;
                case VehicleStatusType.STILL:
                case VehicleStatusType.STOP:
                    return Brushes.DodgerBlue;
            }
            return Brushes.Green;
        }

        #endregion

        #region alarms and states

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

        /// <summary>
        /// As GetCommonAlarmState, with 3 for an alarm still going on.
        /// </summary>
        public static string GetGnssAlarmState(long state)
        {
            return state == 3 ? ResourceHelper.FindKey("AlarmContinue") : GetCommonAlarmState(state);
        }

        /// <summary>
        /// The name of JT/T 808 alarm bit index (Jt808AlarmTypeIndex): its language text, or the
        /// constant name when no text is loaded; "" for a bit with no meaning.
        /// </summary>
        public static string GetJt808AlarmType(int index)
        {
            var field = typeof(Jt808AlarmTypeIndex).GetFields(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(f => f.IsLiteral && (int)f.GetRawConstantValue() == index);
            if (field == null) return string.Empty;
            return ResourceHelper.FindKey(field.Name) ?? field.Name;
        }

        /// <summary>
        /// A platform alarm: its alarm type and, for fence alarms, the kind of marker.
        /// </summary>
        public static string GetPlatformAlarmTypeDesc(int alarmType, int markerType)
        {
            var desc = alarmType.GetIvmsAlarmTypeDesc();
            var marker = markerType > 0 ? GetTabTypeName(markerType) : null;
            return string.IsNullOrEmpty(marker) ? desc : $"{desc}({marker})";
        }

        /// <summary>
        /// Device alarm codes of the JT/T 808 alarm word (status word 3) of a device that reports
        /// platform alarms in its status, by the JT/T 808 table the alarm shield uses.
        /// </summary>
        public static List<int> GetChinaRussiaDeviceAlarm(uint[] status)
        {
            return Jt808AlarmWordToAlarmTypes(status);
        }

        /// <summary>
        /// As GetChinaRussiaDeviceAlarm, for positions from a third-party platform.
        /// </summary>
        public static List<int> GetThirdPartyIvmsAlarm(uint[] status)
        {
            return Jt808AlarmWordToAlarmTypes(status);
        }

        private static List<int> Jt808AlarmWordToAlarmTypes(uint[] status)
        {
            var alarms = new List<int>();
            if (status == null || status.Length < 4) return alarms;
            for (var bit = 0; bit < 32; bit++)
            {
                if (((status[3] >> bit) & 1) == 1 && AlarmShieldHelper.TryGetIvmsAlarmType(bit, out var alarmType))
                {
                    alarms.Add(alarmType);
                }
            }
            return alarms;
        }

        /// <summary>
        /// Disk states of the status words: disk 1 in bits 8-9 and disk 2 in bits 10-11 of word 0
        /// (0 absent, 1 present, 2 powered off), or of the single disk kind of the device.
        /// </summary>
        public static string GetDiskAlarmInfo(uint[] status, int diskType, DeviceModel device)
        {
            if (status == null || status.Length == 0) return string.Empty;
            var items = new List<string>();
            for (var disk = 0; disk < 2; disk++)
            {
                var state = (status[0] >> (8 + disk * 2)) & 3;
                if (state == 0 && disk == 0)
                {
                    items.Add($"{VehicleStatusHelper.GetDiskType(diskType)}{disk + 1}:{ResourceHelper.FindKey("DiskNotExist")}");
                }
                else if (state == 2)
                {
                    items.Add($"{VehicleStatusHelper.GetDiskType(diskType)}{disk + 1}:{ResourceHelper.FindKey("DiskPowerOff")}");
                }
            }
            return items.JoinTogether(',');
        }

        public static bool IsDiskAlarm(DeviceModel device, VehicleStateModel state)
        {
            return device != null && state != null && !string.IsNullOrEmpty(GetDiskAlarmInfo(state.uiStatus, device.DiskType, device));
        }

        /// <summary>
        /// Disk and not-recording alarms of a track point: the disk states and the channels whose
        /// not-recording bit (bits 8-15 of status word 2) is set.
        /// </summary>
        public static string GetTrackDiskAndRecordAlarmInfo(uint[] status, int diskType, DeviceModel device, TrackModel model)
        {
            var items = new List<string> { GetDiskAlarmInfo(status, diskType, device) };
            if (status != null && status.Length > 2)
            {
                var channels = ChannelsOfMask((status[2] >> 8) & 0xFF, device);
                if (channels.Length > 0)
                {
                    items.Add($"{ResourceHelper.FindKey("AlarmTypeNoRecord")}({channels})");
                }
            }
            return items.Where(s => !string.IsNullOrEmpty(s)).JoinTogether(',');
        }

        /// <summary>
        /// Alarms of a track point of a device that reports in the server format: the disk and
        /// recording alarms, video lost channels (bits 0-7 of word 2) and the platform alarm the
        /// point carries. isTag767Alarm is set when that alarm is an active-safety one
        /// (srcAlarmType 767), which the caller then doesn't add again.
        /// </summary>
        public static string GetIvmsTrackAlarmInfo(uint[] status, int diskType, double speed, DeviceModel device,
            PlatformAlarmModel ivmsAlarm, TrackModel model, ref bool isTag767Alarm)
        {
            var items = new List<string> { GetTrackDiskAndRecordAlarmInfo(status, diskType, device, model) };
            if (status != null && status.Length > 2)
            {
                var lost = ChannelsOfMask(status[2] & 0xFF, device);
                if (lost.Length > 0) items.Add($"{ResourceHelper.FindKey("AlarmTypeVideoLost")}({lost})");
            }
            if (ivmsAlarm != null && ivmsAlarm.AlarmType != 0)
            {
                isTag767Alarm = ivmsAlarm.SrcAlarmType == 767;
                items.Add(string.IsNullOrEmpty(ivmsAlarm.Desc) ? ivmsAlarm.AlarmType.GetIvmsAlarmTypeDesc() : ivmsAlarm.Desc);
            }
            return items.Where(s => !string.IsNullOrEmpty(s)).Distinct().JoinTogether(',');
        }

        /// <summary>
        /// Alarms of a taxi track point: the alarm texts and platform alarms it carries.
        /// </summary>
        public static string GetTaxiTrackVehicleAlarmInfo(TraceModel trace)
        {
            var taxi = trace?.TaxiStatus;
            if (taxi == null) return string.Empty;
            var items = new List<string> { taxi.Alarms };
            taxi.PlatformAlarms?.ForEach(a => items.Add(GetPlatformAlarmTypeDesc(a.AlarmType, a.MarkerType)));
            return items.Where(s => !string.IsNullOrEmpty(s)).Distinct().JoinTogether(',');
        }

        private static string ChannelsOfMask(uint mask, DeviceModel device)
        {
            var names = new List<string>();
            var count = Math.Min(device?.ChannelNum ?? 8, 8);
            for (var i = 0; i < count; i++)
            {
                if (((mask >> i) & 1) == 1) names.Add(GetChannelName(device?.Channels, i));
            }
            return names.JoinTogether(',');
        }

        #endregion

        #region logistics locks

        /// <summary>
        /// The alarm of a lock report: for an alarm report (operation type 6) the text of its warn
        /// type (1 shell removed, 2 bolt stuck, 3 bar cut, 4 low power, 5 too far from the
        /// vehicle); other reports give none.
        /// </summary>
        public static string GetLogisticsAlarmInfo(int operType, int warnType)
        {
            return operType == 6 && warnType > 0 ? ResourceHelper.FindKey("LogisticsWarnType" + warnType) : string.Empty;
        }

        /// <summary>
        /// As above, and marks the warn type in the device's LogisticsAlarm flags.
        /// </summary>
        public static string GetLogisticsAlarmInfo(int operType, int warnType, DeviceModel device)
        {
            if (device != null && operType == 6 && warnType > 0 && warnType < 32)
            {
                device.LogisticsAlarm |= 1 << warnType;
            }
            return GetLogisticsAlarmInfo(operType, warnType);
        }

        /// <summary>
        /// The texts of all warn types set in LogisticsAlarm flags.
        /// </summary>
        public static string GetLogisticsAlarmInfoByFlag(int flags)
        {
            return Enumerable.Range(1, 30).Where(i => ((flags >> i) & 1) == 1)
                .Select(i => GetLogisticsAlarmInfo(6, i)).JoinTogether(',');
        }

        /// <summary>
        /// The lock state a report leaves, as the lock reports it: "2" closed after a lock or
        /// set-up report, "1" open after an unlock result, "" for reports that don't change it.
        /// </summary>
        public static string GetLogisticsLockStatus(int operType)
        {
            switch (operType)
            {
                case 1:
                    return "1";
                case 4:
                case 5:
                    return "2";
            }
            return string.Empty;
        }

        public static string GetLogisticsLockStatusDesc(int operType)
        {
            switch (GetLogisticsLockStatus(operType))
            {
                case "1":
                    return ResourceHelper.FindKey("LogisticsLockOpen");
                case "2":
                    return ResourceHelper.FindKey("LogisticsLockClose");
            }
            return string.Empty;
        }

        #endregion

        #region descriptions

        /// <summary>
        /// The map tip of a track point.
        /// </summary>
        public static string GetTrackStr(TrackModel model, DeviceModel device)
        {
            if (model == null) return string.Empty;
            return JoinLines(
                $"<b>{device?.DevName ?? model.VehicleNo}</b>",
                $"{ResourceHelper.FindKey("GpsTime")}:{model.GpsTime:yyyy-MM-dd HH:mm:ss}",
                model.Desc,
                Labelled("Status", model.Status),
                Labelled("AlarmInfo", model.AlarmInfo),
                Labelled("Location", model.IsDriftGps ? ResourceHelper.FindKey("InValid") : $"{model.Latitude},{model.Longitude}"));
        }

        /// <summary>
        /// The map tip of a logistics lock track point.
        /// </summary>
        public static string GetLogisticsTrackHtml(TraceModel trace, DeviceModel device)
        {
            if (trace == null) return string.Empty;
            return JoinLines(
                $"<b>{device?.DevName ?? trace.PlateIdNo}</b>",
                $"{ResourceHelper.FindKey("GpsTime")}:{trace.Datetime}",
                Labelled("LogisticsSerialNum", trace.SerialNumber),
                Labelled("LogisticsLockStatus", GetLogisticsLockStatusDesc(trace.OperType)),
                Labelled("AlarmInfo", GetLogisticsAlarmInfo(trace.OperType, trace.WarnType)),
                Labelled("Electricity", trace.Electricity > 0 ? $"{trace.Electricity}%" : null),
                Labelled("Location", trace.Loc == null ? null : GetDefaultLocation(trace.Loc.Lat, trace.Loc.Lng)));
        }

        /// <summary>
        /// The map tip of a JT/T 808 vehicle state.
        /// </summary>
        public static string GetJtVehicleStatusDesc(JtVehicleStateModel state, string alarmInfo, DeviceModel device)
        {
            if (state == null) return string.Empty;
            return JoinLines(
                $"<b>{device?.DevName ?? state.PlateNo}</b>",
                $"{ResourceHelper.FindKey("GpsTime")}:{state.GpsTime}",
                Labelled("Speed", state.Spd),
                Labelled("Mileage", state.Mileage),
                Labelled("Status", state.VehicleStatus),
                Labelled("AlarmInfo", new[] { alarmInfo, state.DevAlarmInfo, state.DevPlatformAlarmInfo }.Where(s => !string.IsNullOrEmpty(s)).JoinTogether(',')),
                Labelled("Location", GetDefaultLocation(state.Latitude, state.Longitude)));
        }

        /// <summary>
        /// The map tip of a T-BOX device from its extended GPS.
        /// </summary>
        public static string GetExtVehiStatusDesc(DeviceModel device)
        {
            var gps = device?.ExtVehiGps;
            if (gps == null) return string.Empty;
            return JoinLines(
                $"<b>{device.DevName}</b>",
                $"{ResourceHelper.FindKey("GpsTime")}:{gps.DevTime:yyyy-MM-dd HH:mm:ss}",
                Labelled("Speed", gps.Speed),
                Labelled("AlarmInfo", gps.AlarmInfo),
                Labelled("Location", gps.GpsValid ? GetDefaultLocation(gps.Lat, gps.Lng) : ResourceHelper.FindKey("InValid")));
        }

        /// <summary>
        /// The map tip of a vehicle during playback of a recording.
        /// </summary>
        public static string GetRecordVehiStatusDesc(DeviceModel device)
        {
            if (device == null) return string.Empty;
            return JoinLines(
                $"<b>{device.DevName}</b>",
                $"{ResourceHelper.FindKey("GpsTime")}:{device.TimeGPS}",
                Labelled("Speed", device.ExtVehiGps?.Speed ?? device.Spd),
                Labelled("AccStatus", device.AccStatus),
                Labelled("Location", device.Location));
        }

        /// <summary>
        /// A media upload report: media kind, codec, event, channel and file.
        /// </summary>
        public static string GetMediaUploadDesc(MediaUploadModel media, DeviceModel device, bool withUrl)
        {
            if (media == null) return string.Empty;
            var items = new List<string>
            {
                Labelled("MediaType", ResourceHelper.FindKey("MediaType" + media.MediaType)),
                Labelled("MediaCodec", ResourceHelper.FindKey("MediaCodec" + media.Codec)),
                Labelled("MediaEvent", ResourceHelper.FindKey("MediaEventType" + media.EventType)),
                Labelled("Channel", GetChannelName(device, media.ChannelIndex - 1)),
                Labelled("FileName", media.FileName)
            };
            if (withUrl) items.Add(Labelled("MediaUrl", media.MediaUrl));
            return items.Where(s => !string.IsNullOrEmpty(s)).JoinTogether(',');
        }

        /// <summary>
        /// A driver identity report.
        /// </summary>
        public static string GetDriverInfo(DriverInfoModel driver)
        {
            if (driver == null) return string.Empty;
            return new[]
            {
                Labelled("DriverName", driver.Name),
                Labelled("DriverPersonalId", driver.PersonalId),
                Labelled("DriverCertificateCode", driver.CertificateCode),
                Labelled("DriverIssuingAgency", driver.IssuingAgency),
                Labelled("DriverOperationTime", driver.OperationTime)
            }.Where(s => !string.IsNullOrEmpty(s)).JoinTogether(',');
        }

        public static string GetDriverInfo(DriverInfoDataModel driver)
        {
            if (driver == null) return string.Empty;
            return new[]
            {
                Labelled("DriverName", driver.DriverName),
                Labelled("DriverPersonalId", driver.IdNum),
                Labelled("DriverCertificateCode", driver.Qualification),
                Labelled("DriverIssuingAgency", driver.QualificationOrg),
                Labelled("ElectronicWaybill", driver.ElectronicWaybill)
            }.Where(s => !string.IsNullOrEmpty(s)).JoinTogether(',');
        }

        /// <summary>
        /// A driver identity report of a JT/T 808-2019 terminal, with its card state.
        /// </summary>
        public static string GetJtNewDriverInfo(JtNewDriverInfoModel driver)
        {
            if (driver == null) return string.Empty;
            return new[]
            {
                GetDriverInfo((DriverInfoModel)driver),
                Labelled("DriverCardValidDate", driver.CardValidDate),
                Labelled("IcCardReadState", ResourceHelper.FindKey("IcCardReadResult" + driver.IcCardReadState))
            }.Where(s => !string.IsNullOrEmpty(s)).JoinTogether(',');
        }

        /// <summary>
        /// A company and transport report.
        /// </summary>
        public static string GetCompanyInfo(CompanyInfoDataModel info)
        {
            if (info == null) return string.Empty;
            return new[]
            {
                Labelled("VehicleCompany", info.Company),
                Labelled("JtVehicleType", VehicleStatusHelper.GetJtVehicleTypeDesc(info.VehicleType)),
                Labelled("DriverName", info.DriverName),
                Labelled("JtTransType", VehicleStatusHelper.GetJtTransTypeDesc(info.TransType)),
                Labelled("ServeLine", info.ServeLine),
                Labelled("Province", VehicleStatusHelper.GetJtProvinceDesc(info.Province)),
                Labelled("City", info.City)
            }.Where(s => !string.IsNullOrEmpty(s)).JoinTogether(',');
        }

        /// <summary>
        /// A driving-recorder status signal: its name and its "on" or "off" text.
        /// </summary>
        public static Tuple<string, string> GetSignalDesc(int bitValue, int signalIndex)
        {
            return Tuple.Create(ResourceHelper.FindKey($"SignalType{signalIndex}"),
                ResourceHelper.FindKey($"SignalType{signalIndex}{(bitValue == 1 ? "On" : "Off")}"));
        }

        /// <summary>
        /// A driving-recorder data status bit: its name and "normal" or "abnormal".
        /// </summary>
        public static Tuple<string, string> GetDataStatusDesc(int statusIndex, int bitValue)
        {
            return Tuple.Create(ResourceHelper.FindKey($"DataStatusType{statusIndex}"),
                ResourceHelper.FindKey(bitValue == 1 ? "StatusAbnormal" : "StatusNormal"));
        }

        /// <summary>
        /// A chart point of a status signal: its line sits at baseValue and steps up by 5 while
        /// the bit is set.
        /// </summary>
        public static DateModel GetSignalDataModel(int bit, short status, int baseValue, DateTime time)
        {
            return new DateModel { RecordTime = time, DataValue = baseValue + (((status >> bit) & 1) == 1 ? 5 : 0) };
        }

        private static string Labelled(string key, string value)
        {
            return string.IsNullOrEmpty(value) ? string.Empty : $"{ResourceHelper.FindKey(key)}:{value}";
        }

        private static string JoinLines(params string[] lines)
        {
            return string.Join("<br/>", lines.Where(l => !string.IsNullOrEmpty(l)));
        }

        #endregion
    }
}
