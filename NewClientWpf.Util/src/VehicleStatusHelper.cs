using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Util
{
    /// <summary>
    /// The texts of vehicle states, alarm types and driver checks that the screens show. Methods
    /// on a value with "this" serve both as VehicleStatusHelper.X(v) and as v.X().
    /// Status words: word 0 bit 0 GPS valid, bit 1 ACC, bit 13 parked; word 1 bits 20, 22, 23 and
    /// 24 operation, oil, electric circuit and door lock; word 2 bits 0-7 video lost and bits 8-15
    /// not recording per channel. With 16 channels (ten words) words 5 and 6 carry the not
    /// recording and video lost bits of all 16.
    /// </summary>
    public static class VehicleStatusHelper
    {
        private static Dictionary<int, string> _alarmTypeNames;

        #region alarm and driver texts

        /// <summary>
        /// The name of a device alarm code: the language text keyed by its DevAlarmType constant
        /// name (e.g. 11 is "GPS_ALARM_TYPE_OVERSPEED"), or that name itself when no text is
        /// loaded. Unknown codes give the number.
        /// </summary>
        public static string GetIvmsAlarmTypeDesc(this int alarmType)
        {
            if (_alarmTypeNames == null)
            {
                var names = new Dictionary<int, string>();
                foreach (var field in typeof(DevAlarmType).GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (field.IsLiteral && field.FieldType == typeof(int))
                    {
                        var code = (int)field.GetRawConstantValue();
                        if (!names.ContainsKey(code)) names.Add(code, field.Name);
                    }
                }
                _alarmTypeNames = names;
            }
            if (!_alarmTypeNames.TryGetValue(alarmType, out var name)) return alarmType.ToString();
            return ResourceHelper.FindKey(name) ?? name;
        }

        /// <summary>
        /// Whether a device alarm is an ACC signal or ACC position exception (start or end),
        /// which raises no alarm row.
        /// </summary>
        public static bool IsAccOrPosAbnormalAlarm(int alarmType)
        {
            return alarmType == DevAlarmType.GPS_ALARM_TYPE_ACC_SIGNALEXCEPTION_START ||
                   alarmType == DevAlarmType.GPS_ALARM_TYPE_ACC_POSITIONEXCEPTION_START ||
                   alarmType == DevAlarmType.GPS_ALARM_TYPE_ACC_SIGNALEXCEPTION_END ||
                   alarmType == DevAlarmType.GPS_ALARM_TYPE_ACC_POSITIONEXCEPTION_END;
        }

        /// <summary>
        /// The result of a driver face comparison (HeiBiaoMatchResultType).
        /// </summary>
        public static string GetMatchResultDesc(this int result)
        {
            switch (result)
            {
                case HeiBiaoMatchResultType.Suc:
                case HeiBiaoMatchResultType.Suc2:
                    return ResourceHelper.FindKey("DriverIdentity_MatchingSuccess");
                case HeiBiaoMatchResultType.NoFace:
                    return ResourceHelper.FindKey("DriverIdentity_NoDriverFace");
                case HeiBiaoMatchResultType.Timeout:
                    return ResourceHelper.FindKey("DriverIdentity_MatchingTimeout");
            }
            return ResourceHelper.FindKey("DriverIdentity_MatchingFailure");
        }

        /// <summary>
        /// What triggered a driver face comparison (HeiBiaoSimilarType): card in, inspection,
        /// dynamic, interval, ACC on, leave and back, black list match.
        /// </summary>
        public static string GetSimilarTypeDesc(this int similarType)
        {
            return ResourceHelper.FindKey("DriverIdentitySimilarType" + similarType);
        }

        public static string GetHeiBiaoSimilarTypeDesc(int similarType)
        {
            return similarType.GetSimilarTypeDesc();
        }

        /// <summary>
        /// The picture format of a comparison: 0 is JPEG.
        /// </summary>
        public static string GetSimilarPicFormatDesc(int picFormat)
        {
            return picFormat == 0 ? "JPEG" : picFormat.ToString();
        }

        /// <summary>
        /// 1 is male; any other value is female, as in face recognition alarms.
        /// </summary>
        public static string GetGenderDesc(int gender)
        {
            return ResourceHelper.FindKey(gender == 1 ? "GenderMale" : "GenderFemale");
        }

        #endregion

        #region device kinds

        /// <summary>
        /// The storage kind of a device (DiskType): hard disk, SD card, SSD...
        /// </summary>
        public static string GetDiskType(int diskType)
        {
            return ResourceHelper.FindKey("DiskTypeExt" + diskType);
        }

        public static string GetWLanType(int wlanType)
        {
            return ResourceHelper.FindKey("WLanType" + wlanType);
        }

        /// <summary>
        /// The mobile network of a JK6A terminal state report.
        /// </summary>
        public static string GetJk6ANetworkType(int state)
        {
            return ResourceHelper.FindKey("Jk6ANetworkType" + state);
        }

        public static string GetObdProviderTypeDesc(int provider)
        {
            return ResourceHelper.FindKey("ObdProvider" + provider) ?? provider.ToString();
        }

        /// <summary>
        /// JT/T 808 vehicle type (company report).
        /// </summary>
        public static string GetJtVehicleTypeDesc(int vehicleType)
        {
            return ResourceHelper.FindKey("JtVehicleType" + vehicleType) ?? vehicleType.ToString();
        }

        /// <summary>
        /// JT/T 808 transport business type (company report).
        /// </summary>
        public static string GetJtTransTypeDesc(int transType)
        {
            return ResourceHelper.FindKey("JtTransType" + transType) ?? transType.ToString();
        }

        /// <summary>
        /// A province by its administrative code (ProvinceCode), or the code as sent.
        /// </summary>
        public static string GetJtProvinceDesc(string province)
        {
            if (string.IsNullOrEmpty(province)) return string.Empty;
            return ResourceHelper.FindKey("Province" + province) ?? province;
        }

        #endregion

        #region channels and recording

        private static uint VideoLostMask(uint[] status)
        {
            if (status == null || status.Length < 3) return 0;
            return status.Length >= 10 ? status[6] & 0xFFFF : status[2] & 0xFF;
        }

        private static uint NoRecordingMask(uint[] status)
        {
            if (status == null || status.Length < 3) return 0;
            return status.Length >= 10 ? status[5] & 0xFFFF : (status[2] >> 8) & 0xFF;
        }

        /// <summary>
        /// The enabled channels among the set bits of a mask, by name.
        /// </summary>
        private static string ChannelNames(uint mask, DeviceModel device)
        {
            var names = new List<string>();
            var count = Math.Min(device?.ChannelNum ?? 0, 32);
            for (var i = 0; i < count; i++)
            {
                if (((mask >> i) & 1) == 1 && device.ChannelEnable.ChannelEnable(i))
                {
                    names.Add(CommonHelper.GetChannelName(device.Channels, i));
                }
            }
            return names.JoinTogether(',');
        }

        public static bool HasChannelVideoLost(uint[] status, DeviceModel device)
        {
            return !string.IsNullOrEmpty(ChannelNames(VideoLostMask(status), device));
        }

        public static bool HasChannelNoRecording(uint[] status, DeviceModel device)
        {
            return !string.IsNullOrEmpty(ChannelNames(NoRecordingMask(status), device));
        }

        /// <summary>
        /// The channels that lost video; with withTitle, as "Video lost(CH1,CH3)".
        /// </summary>
        public static string GetVideoStatus(uint[] status, DeviceModel device, bool withTitle)
        {
            var channels = ChannelNames(VideoLostMask(status), device);
            if (string.IsNullOrEmpty(channels) || !withTitle) return channels;
            return $"{ResourceHelper.FindKey("AlarmTypeVideoLost")}({channels})";
        }

        /// <summary>
        /// The channels that don't record; with withTitle, as "Not recording(CH2)".
        /// </summary>
        public static string GetRecordStatus(uint[] status, DeviceModel device, bool withTitle)
        {
            return GetNoRecordingStatus(NoRecordingMask(status), device, withTitle);
        }

        /// <summary>
        /// The channels of a not-recording mask (main, mirror or sub stream).
        /// </summary>
        public static string GetNoRecordingStatus(this uint mask, DeviceModel device, bool withTitle = false)
        {
            var channels = ChannelNames(mask, device);
            if (string.IsNullOrEmpty(channels) || !withTitle) return channels;
            return $"{ResourceHelper.FindKey("AlarmTypeNoRecord")}({channels})";
        }

        /// <summary>
        /// A JT/T 1078 video alarm word: bits 0 video lost, 1 video blocked, 2 storage fault,
        /// 3 other video device fault, 4 overload, 5 abnormal driving, 6 special recording
        /// storage limit.
        /// </summary>
        public static string Get1076VideoAlarm(uint alarmWord, DeviceModel device)
        {
            return Enumerable.Range(0, 7).Where(bit => ((alarmWord >> bit) & 1) == 1)
                .Select(bit => ResourceHelper.FindKey("Jt1076VideoAlarm" + bit)).JoinTogether(',');
        }

        #endregion

        #region fees

        public static string GetArrearStatus(DeviceModel device)
        {
            if (device == null || device.PayEnable != 1) return ResourceHelper.FindKey("DevStatusDevFeeNotEnabled");
            return ResourceHelper.FindKey(CommonHelper.IsArrear(device) ? "DevStatusDevFeeHasArrear" : "DevStatusDevFeeNormal");
        }

        /// <summary>
        /// The arrear text with the due date, or "" when the fee is paid.
        /// </summary>
        public static string GetArrearAlarm(DeviceModel device)
        {
            if (!CommonHelper.IsArrear(device)) return string.Empty;
            var due = DateTimeOffset.FromUnixTimeSeconds(device.due_date).LocalDateTime;
            return $"{ResourceHelper.FindKey("DevStatusDevFeeHasArrear")}({due:yyyy-MM-dd})";
        }

        #endregion

        #region vehicle states

        private static bool Bit(uint[] status, int word, int bit)
        {
            return status != null && status.Length > word && ((status[word] >> bit) & 1) == 1;
        }

        /// <summary>
        /// The state texts of status words: ACC, positioning, operation, oil and electric circuit,
        /// door lock.
        /// </summary>
        private static List<string> StatusItems(uint[] status, bool gpsValid)
        {
            return new List<string>
            {
                ResourceHelper.FindKey(Bit(status, 0, 1) ? "AccOn" : "AccOff"),
                ResourceHelper.FindKey(gpsValid ? "GpsValid" : "GpsInvalid"),
                Bit(status, 1, 20) ? ResourceHelper.FindKey("OperationStopped") : null,
                Bit(status, 1, 22) ? ResourceHelper.FindKey("OilCut") : null,
                Bit(status, 1, 23) ? ResourceHelper.FindKey("ElectricCut") : null,
                Bit(status, 1, 24) ? ResourceHelper.FindKey("DoorLocked") : null,
            };
        }

        private static string Join(IEnumerable<string> items)
        {
            return items.Where(s => !string.IsNullOrEmpty(s)).JoinTogether(',');
        }

        /// <summary>
        /// The state text of a track point from the device GPS.
        /// </summary>
        public static string GetTrackMapVehicleStatus(DeviceModel device, GPSVehicleGps_S gps)
        {
            return Join(StatusItems(gps.uiStatus, CommonHelper.IsValidGps(gps)));
        }

        /// <summary>
        /// The state text of a JT/T 808 track point.
        /// </summary>
        public static string GetTrackMapVehicleStatus(JtVehicleStateModel state, DeviceModel device)
        {
            if (state == null) return string.Empty;
            return Join(new[] { state.AccStatus, state.GnssValidStatus, state.RunningStatus, state.FuelStatus, state.ElectricStatus, state.DoorLockStatus });
        }

        /// <summary>
        /// The state text of a track point in the server format, with temperatures and OBD.
        /// </summary>
        public static string GetIvmsTrackMapVehicleStatus(DeviceModel device, TraceModel trace, uint[] status, bool gpsValid, TrackModel model)
        {
            var items = StatusItems(status, gpsValid);
            items.Add(model?.ObdStatus);
            return Join(items);
        }

        /// <summary>
        /// The state text of a taxi track point.
        /// </summary>
        public static string GetTaxiVehicleStatus(TraceModel trace)
        {
            var taxi = trace?.TaxiStatus;
            if (taxi == null) return string.Empty;
            return Join(new[]
            {
                ResourceHelper.FindKey(taxi.AccOn ? "AccOn" : "AccOff"),
                ResourceHelper.FindKey(taxi.GnssValid ? "GpsValid" : "GpsInvalid"),
                ResourceHelper.FindKey(taxi.IsCarry ? "TaxiCarry" : "TaxiEmpty"),
                taxi.DoorLocked ? ResourceHelper.FindKey("DoorLocked") : null,
                taxi.ExtraInfos
            });
        }

        /// <summary>
        /// The alarm text of a JT/T 808 track point: its alarms and platform alarms.
        /// </summary>
        public static string GetTrackJtAlarmInfo(TraceModel trace, DeviceModel device)
        {
            var track = trace?.TrackStatus;
            if (track == null) return string.Empty;
            var items = new List<string> { track.Alarms };
            track.PlatformAlarms?.ForEach(a => items.Add(CommonHelper.GetPlatformAlarmTypeDesc(a.AlarmType, a.MarkerType)));
            return Join(items.Distinct());
        }

        /// <summary>
        /// The HDOP and satellite count of a track point that reports them.
        /// </summary>
        public static string GetTrackHdopInfo(TraceModel trace)
        {
            if (trace == null || !trace.HasHdop) return string.Empty;
            return $"HDOP:{trace.GnssHdop:F1},{ResourceHelper.FindKey("GnssSatelliteCount")}:{trace.GnssSatelliteCount}";
        }

        /// <summary>
        /// A JT/T 808 state built from a track point.
        /// </summary>
        public static JtVehicleStateModel GetJtVehicleStatusFromTraceModel(TraceModel trace, DeviceModel device, bool isParking,
            int parkingTime, int speedUnit, bool isMileageValid)
        {
            var track = trace.TrackStatus;
            var state = new JtVehicleStateModel
            {
                DevId = trace.DevIDNO,
                PlateNo = trace.PlateIdNo,
                PlateColor = CommonHelper.GetPlateColor(trace.PlateColor),
                GpsTime = trace.Datetime,
                Longitude = trace.Loc?.Lng ?? 0,
                Latitude = trace.Loc?.Lat ?? 0,
                Spd = $"{CommonHelper.ConvertBySpeedUnit(trace.Speed, speedUnit):F1}{CommonHelper.GetSpeedUnit(speedUnit)}",
                Mileage = isMileageValid ? CommonHelper.GetMileageWithUnit(trace.Mileage, speedUnit) : string.Empty,
                Fuel = $"{trace.Fuel:F1}L",
                Altitude = $"{trace.Altitude}m",
                Angle = trace.Angle.ToString(),
                Direction = trace.Angle.GetVehicleDirection(),
                ParkingTime = parkingTime,
                NetworkType = trace.NetworkType,
                IsAccNormal = track?.AccOn ?? false,
                IsGnssValid = track?.GnssValid ?? false,
                IsInService = track?.InService ?? false,
                IsLatLngEncrypted = track?.LatLngEncrypted ?? false,
                IsFuelNormal = track?.FuelNormal ?? true,
                IsElectricNormal = track?.ElectricNormal ?? true,
                IsDoorLock = track?.DoorLocked ?? false,
                IsRunning = !isParking,
                DevAlarmInfo = track?.Alarms,
                Location = trace.Loc == null ? null : CommonHelper.GetDefaultLocation(trace.Loc.Lat, trace.Loc.Lng),
            };
            state.AccStatus = ResourceHelper.FindKey(state.IsAccNormal ? "AccOn" : "AccOff");
            state.GnssValidStatus = ResourceHelper.FindKey(state.IsGnssValid ? "GpsValid" : "GpsInvalid");
            state.RunningStatus = GetJtVehicleStoppedStatus(isParking, parkingTime);
            state.FuelStatus = state.IsFuelNormal ? null : ResourceHelper.FindKey("OilCut");
            state.ElectricStatus = state.IsElectricNormal ? null : ResourceHelper.FindKey("ElectricCut");
            state.DoorLockStatus = state.IsDoorLock ? ResourceHelper.FindKey("DoorLocked") : null;
            return state;
        }

        /// <summary>
        /// The monitor state column of a JT/T 808 vehicle.
        /// </summary>
        public static string GetMonitorJtVehicleStatus(JtVehicleStateModel state, DeviceModel device)
        {
            return GetTrackMapVehicleStatus(state, device);
        }

        /// <summary>
        /// The other states of a JT/T 808 vehicle: OBD, temperatures, sensors and driving info.
        /// </summary>
        public static string GetMonitorJtVehicleOtherStatus(JtVehicleStateModel state, DeviceModel device)
        {
            if (state == null) return string.Empty;
            return Join(new[] { state.ObdStatus, state.EngineTemperature, state.EngineVelocity, state.LoadStatus, state.LiftStatus, state.GSensorInfo, state.DrivingInfo });
        }

        /// <summary>
        /// The monitor state column of a device with a server state.
        /// </summary>
        public static string GetMonitorVehicleStatus(DeviceModel device, VehicleStateModel state)
        {
            if (state == null) return string.Empty;
            return Join(StatusItems(state.uiStatus, CommonHelper.IsValidGps(state)));
        }

        /// <summary>
        /// The other states of a device: temperatures, not recording, video lost and the given
        /// extra text.
        /// </summary>
        public static string GetMonitorVehicleOtherStatus(DeviceModel device, VehicleStateModel state, string extra)
        {
            if (state == null) return extra ?? string.Empty;
            return Join(new[]
            {
                GetTemperatureSensorStatus(state.temperatureSensors, device),
                GetRecordStatus(state.uiStatus, device, true),
                GetVideoStatus(state.uiStatus, device, true),
                extra
            });
        }

        /// <summary>
        /// The temperature sensors of a device in tenths of a degree, by sensor name.
        /// </summary>
        public static string GetTemperatureSensorStatus(short[] sensors, DeviceModel device)
        {
            if (sensors == null || device == null) return string.Empty;
            var count = Math.Min(device.TempSensorNum, sensors.Length);
            return Enumerable.Range(0, Math.Max(count, 0)).Select(i =>
            {
                var name = device.TempSensorNames != null && i < device.TempSensorNames.Length ? device.TempSensorNames[i] : $"T{i + 1}";
                return $"{name}:{CommonHelper.GetTemperatureWithUnit(CommonHelper.ConvertTemperature(sensors[i]))}";
            }).JoinTogether(',');
        }

        /// <summary>
        /// A parked time in seconds as "Parked(1h5m)", or driving.
        /// </summary>
        public static string GetJtVehicleStoppedStatus(bool isParking, int parkingSeconds)
        {
            if (!isParking) return ResourceHelper.FindKey("VehicleRunning");
            return $"{ResourceHelper.FindKey("VehicleParking")}({FormatDuration(parkingSeconds)})";
        }

        /// <summary>
        /// The parked text of a device: parked (bit 13 of word 0) with its parked seconds while
        /// online and positioned.
        /// </summary>
        public static string GetVehicleStoppedTime(uint[] status, int online, uint parkSeconds, int lat, int lng)
        {
            return GetVehicleStoppedTime(Bit(status, 0, 13), Bit(status, 0, 1), online, (int)parkSeconds, CommonHelper.IsValidPosition(lng, lat));
        }

        public static string GetVehicleStoppedTime(uint[] status, int online, int parkSeconds, bool gpsValid)
        {
            return GetVehicleStoppedTime(Bit(status, 0, 13), Bit(status, 0, 1), online, parkSeconds, gpsValid);
        }

        /// <summary>
        /// "" unless the vehicle is parked, online (1) and positioned; the ACC state doesn't change
        /// the text.
        /// </summary>
        public static string GetVehicleStoppedTime(bool isParked, bool accOn, int online, int parkSeconds, bool gpsValid)
        {
            if (!isParked || online != 1 || !gpsValid) return string.Empty;
            return GetJtVehicleStoppedStatus(true, parkSeconds);
        }

        public static string GetVehicleStoppedStatus(uint[] status, int online, int parkSeconds, bool gpsValid)
        {
            return GetVehicleStoppedTime(status, online, parkSeconds, gpsValid);
        }

        private static string FormatDuration(int seconds)
        {
            var t = TimeSpan.FromSeconds(Math.Max(seconds, 0));
            return t.TotalHours >= 1 ? $"{(int)t.TotalHours}h{t.Minutes}m" : $"{t.Minutes}m{t.Seconds}s";
        }

        /// <summary>
        /// A taxi carry state (two bits): 0 empty, 1 carrying, 2 stopped, 3 reserved.
        /// </summary>
        public static string GetCarryStatus(uint carry)
        {
            return ResourceHelper.FindKey("TaxiCarryStatus" + carry);
        }

        /// <summary>
        /// A GPS signal word: positioned or not.
        /// </summary>
        public static string GetSignalStatus(uint status, DeviceModel device)
        {
            return ResourceHelper.FindKey((status & 1) == 1 ? "GpsValid" : "GpsInvalid");
        }

        /// <summary>
        /// The position of a device state in millionths of a degree, latitude first (the form
        /// VehicleLocateManager's int overload and the monitor rows take).
        /// </summary>
        public static Tuple<int, int> GetIvmsVehiclePos(VehicleStateModel state)
        {
            if (state == null) return Tuple.Create(0, 0);
            return Tuple.Create(state.Latitude, state.Longitude);
        }

        /// <summary>
        /// The position of a JT/T 808 state in degrees, latitude first.
        /// </summary>
        public static Tuple<double, double> GetJtVehiclePos(JtVehicleStateModel state)
        {
            if (state == null) return Tuple.Create(0.0, 0.0);
            return Tuple.Create(state.Latitude, state.Longitude);
        }

        #endregion

        #region json states

        /// <summary>
        /// Fills a device state from the "state" object of a JSON status push, as the server
        /// sends it: decimal speed, mileage and fuel scaled to the native integer units, degrees
        /// to millionths, the four status words and the temperatures.
        /// </summary>
        public static void GetVehiStatusFromJson(JToken token, VehicleStateModel state, DeviceModel device)
        {
            var src = token?.ToObject<DevStatusStateObjModel>();
            if (src == null || state == null) return;
            state.Direction = src.Angle;
            state.Altitude = src.Altitude;
            state.Speed = (uint)Math.Round(src.Speed * 10);
            state.LiCheng = (uint)Math.Round(src.Mileage * 1000);
            state.YouLiang = (uint)Math.Round(src.Fuel * 10);
            state.nParkTime = src.ParkingTime;
            state.GpsTime = src.GpsTime.ToDateTime();
            state.NetworkType = src.NetworkType;
            if (src.IvmsStatus != null)
            {
                var words = new List<uint> { src.IvmsStatus.Status0, src.IvmsStatus.Status1, src.IvmsStatus.Status2, src.IvmsStatus.Status3 };
                if (src.Info16Chs != null)
                {
                    words.AddRange(new[] { src.Info16Chs.EnableStatus, src.Info16Chs.ExtStatus0, src.Info16Chs.ExtStatus1, src.Info16Chs.ExtDiskStatus, src.Info16Chs.IoStatus, src.Info16Chs.ExtDiskType });
                }
                state.uiStatus = words.ToArray();
                state.GpsStatus = src.IvmsStatus.Status0 & 1;
                state.AccSattus = src.IvmsStatus.Status0 >> 1 & 1;
                state.SleepState = src.IvmsStatus.Status0 >> 13 & 1;
                state.OperationState = src.IvmsStatus.Status1 >> 20 & 1;
                state.OilStatus = src.IvmsStatus.Status1 >> 22 & 1;
                state.ElectricStatus = src.IvmsStatus.Status1 >> 23 & 1;
                state.DoorLockStatus = src.IvmsStatus.Status1 >> 24 & 1;
            }
            if (src.IvmsTempSensorsStatus != null)
            {
                var t = src.IvmsTempSensorsStatus;
                state.temperatureSensors = new[] { t.Sensor0, t.Sensor1, t.Sensor2, t.Sensor3 };
            }
            if (src.Locate != null && src.Locate.Lng.IsValidPosition(src.Locate.Lat))
            {
                state.LastValidGpsTime = state.GpsTime;
                state.LastValidLongitude = (int)Math.Round(src.Locate.Lng * 1e6);
                state.LastValidLatitude = (int)Math.Round(src.Locate.Lat * 1e6);
                state.Longitude = state.LastValidLongitude;
                state.Latitude = state.LastValidLatitude;
            }
            if (src.MirrorRecordState.HasValue) state.MirrorRecordStatus = src.MirrorRecordState;
            if (src.SubRecordState.HasValue) state.SubRecordStatus = src.SubRecordState;
        }

        /// <summary>
        /// Reads the OBD data of a status push into the state (speed, engine speed) and the
        /// device's OBD text.
        /// </summary>
        public static void GetObdStatusFromJson(JToken token, VehicleStateModel state, DeviceModel device, string gpsTime)
        {
            var obd = token?.ToObject<ObdStatusJsonModel>();
            if (obd == null) return;
            if (state != null)
            {
                if (obd.Speed.HasValue) state.ObdSpeed = obd.Speed.Value;
                if (obd.EngineRpm.HasValue) state.ObdRpm = obd.EngineRpm.Value;
            }
            if (device != null)
            {
                device.ObdWorkStatus = GetObdStatusDesc(ToObdState(obd));
            }
        }

        /// <summary>
        /// Puts the tyre pressure data of a status push into the device's TPMS text.
        /// </summary>
        public static void GetSaasTirePressureStatusFromJson(JToken token, VehicleStateModel state, DeviceModel device)
        {
            if (token == null || device == null) return;
            device.MapTpmsStatus = DescribeJson(token);
        }

        /// <summary>
        /// Puts the battery data of a status push into the device's electricity text.
        /// </summary>
        public static void GetSaasBatteryStatusFromJson(JToken token, VehicleStateModel state, DeviceModel device)
        {
            if (token == null || device == null) return;
            device.ElectricityStatus = DescribeJson(token);
        }

        private static ObdStateModel ToObdState(ObdStatusJsonModel obd)
        {
            var model = new ObdStateModel();
            model.DiffMemberClone(obd);
            return model;
        }

        /// <summary>
        /// The OBD readings that are present: speed, engine speed, battery voltage, mileage, fuel,
        /// coolant temperature...
        /// </summary>
        public static string GetObdStatusDesc(ObdStateModel obd)
        {
            if (obd == null) return string.Empty;
            return obd.GetType().GetProperties()
                .Select(p => new { p.Name, Value = p.GetValue(obd) })
                .Where(p => p.Value != null)
                .Select(p => $"{ResourceHelper.FindKey("Obd" + p.Name) ?? p.Name}:{p.Value}")
                .JoinTogether(',');
        }

        /// <summary>
        /// The OBD data of a Xinjiang track record.
        /// </summary>
        public static string GetXinJiangObdDataDesc(JToken obdInfo)
        {
            return DescribeJson(obdInfo);
        }

        /// <summary>
        /// An ETC card report.
        /// </summary>
        public static string GetEtcReportContent(JObject message)
        {
            return DescribeJson(message?.SelectToken("etcCardInfo"));
        }

        /// <summary>
        /// An OBU report.
        /// </summary>
        public static string GetObuReportContent(JObject message, DeviceModel device)
        {
            var obu = message?.SelectToken("obuInfo") ?? message?.SelectTokens("$.data.infos[*].obuInfo").FirstOrDefault();
            return DescribeJson(obu);
        }

        /// <summary>
        /// "name:value" of each simple value of a JSON object, by the language text of the name
        /// where there is one.
        /// </summary>
        private static string DescribeJson(JToken token)
        {
            if (!(token is JObject obj)) return token?.ToString() ?? string.Empty;
            return obj.Properties().Where(p => p.Value is JValue)
                .Select(p => $"{ResourceHelper.FindKey(p.Name) ?? p.Name}:{p.Value}")
                .JoinTogether(',');
        }

        #endregion

        #region logistics locks

        public static string GetLogisticsStatusReportTypeDesc(int reportType)
        {
            return ResourceHelper.FindKey("LogisticsReportType" + reportType);
        }

        public static string GetLogisticsUnlockResult(int result)
        {
            return ResourceHelper.FindKey("LogisticsReportResult" + result);
        }

        /// <summary>
        /// The tree icon of a lock: closed (2) or open, and in alarm while it has alarm text.
        /// </summary>
        public static string GetLockStatusIcon(int lockStatus, string alarmInfo)
        {
            var alarm = !string.IsNullOrEmpty(alarmInfo);
            if (lockStatus == 2)
                return alarm ? Infrastructure.CommonStructs.ImgSourcePath.LockAlarm : Infrastructure.CommonStructs.ImgSourcePath.Lock;
            return alarm ? Infrastructure.CommonStructs.ImgSourcePath.UnlockAlarm : Infrastructure.CommonStructs.ImgSourcePath.Unlock;
        }

        #endregion
    }
}
