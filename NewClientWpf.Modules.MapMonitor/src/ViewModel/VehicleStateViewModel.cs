/*
 * Backs one vehicle row in the map monitor list. Three Load overloads fill it from a
 * VehicleStateModel with its DeviceModel, from a DeviceModel carrying ExtVehiGps data, or from a
 * JtVehicleStateModel. Each overload first works out an integer status, then formats time, speed,
 * location text and microdegree coordinates, and finally picks the row brush from that status.
 * Location text comes from private helpers that either ask VehicleLocateManager for an address or
 * keep a "lat,lng" string. The permission "config.limitMapApiRequest" and HasGetDetailAddr decide
 * which. The Load methods also write the resolved location back onto the models passed in.
 */
using System;
using System.Windows;
using System.Windows.Media;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.Util;
using NewClientWpf.Service;

namespace NewClientWpf.Modules.MapMonitor.ViewModel
{
    /// <summary>
    /// Location, HasGetDetailAddr and Set are used here but not declared in this class, so they
    /// come from AddrDetailBaseModel or a type above it.
    /// </summary>
    public class VehicleStateViewModel : AddrDetailBaseModel
    {
        SolidColorBrush _vehicleBackgroundColor;

        /// <summary>
        /// ListItem背景颜色
        /// </summary>
        public SolidColorBrush VehicleBackgroundColor
        {
            get
            {
                return _vehicleBackgroundColor;
            }
            set
            {
                Set(() => VehicleBackgroundColor, ref _vehicleBackgroundColor, value);
            }
        }

        /// <summary>
        /// Backing fields for the string properties whose setters go through Set. nId, Online,
        /// VehicleStatus, Latitude, Longitude and FirstTime are plain auto-properties that do not
        /// call Set.
        /// </summary>
        private string _devId;
        private string _devName;
        private string _gpsTime;
        private string _vehicleSpeed;
        private string _alarm;
        private string _gpsStatus;
        private string _mileage;
        private string _otherInfo;

        /// <summary>
        /// 车辆自增序号
        /// </summary>
        public int nId { get; set; }

        /// <summary>
        /// 车辆设备ID
        /// </summary>
        public string DevId
        {
            get { return _devId; }
            set { Set(() => DevId, ref _devId, value); }
        }

        /// <summary>
        /// 车辆标题
        /// </summary>
        public string DevName
        {
            get { return _devName; }
            set { Set(() => DevName, ref _devName, value); }
        }

        /// <summary>
        /// GPS时间
        /// </summary>
        public string GpsTime
        {
            get { return _gpsTime; }
            set { Set(() => GpsTime, ref _gpsTime, value); }
        }


        /// <summary>
        /// 车辆速度
        /// </summary>
        public string VehicleSpeed
        {
            get { return _vehicleSpeed; }
            set { Set(() => VehicleSpeed, ref _vehicleSpeed, value); }
        }

        /// <summary>
        /// 报警信息
        /// </summary>
        public string Alarm
        {
            get { return _alarm; }
            set { Set(() => Alarm, ref _alarm, value); }
        }

        /// <summary>
        /// GPS状态
        /// </summary>
        public string GpsStatus
        {
            get { return _gpsStatus; }
            set { Set(() => GpsStatus, ref _gpsStatus, value); }
        }

        /// <summary>
        /// 里程
        /// </summary>
        public string Mileage
        {
            get { return _mileage; }
            set { Set(() => Mileage, ref _mileage, value); }
        }

        /// <summary>
        /// 其它状态
        /// </summary>
        public string OtherInfo
        {
            get { return _otherInfo; }
            set { Set(() => OtherInfo, ref _otherInfo, value); }
        }

        /// <summary>
        /// 是否在线
        /// </summary>
        public bool Online { get; set; }

        /// <summary>
        /// 车辆状态
        /// </summary>
        public int VehicleStatus { get; set; }

        /// <summary>
        /// 车辆纬度
        /// </summary>
        public int Latitude { get; set; }


        /// <summary>
        /// 车辆经度
        /// </summary>
        public int Longitude { get; set; }

        /// <summary>
        /// When the detailed address was requested; MinValue when none is requested.
        /// </summary>
        public DateTime FirstTime { get; set; }

        /// <summary>
        /// 构造
        /// </summary>
        public VehicleStateViewModel()
        {
            //更新车辆图标状态
            VehicleBackgroundColor = CommonHelper.GetVehicleBackgroundColorByStatus(0, false);
        }


        /// <summary>
        /// 根据车辆状态进行数据加载
        /// </summary>
        public void Load(VehicleStateModel data, DeviceModel find)
        {
            // The alarm text is stored on the incoming model first, because the GPS block below
            // copies data.AlarmInfo into Alarm.
            data.AlarmInfo = DeviceAlarmManager.Instance.GetVehicleAlarmInfo(data, find);

            // Status is computed outside the GPS-time check, so the brush picked at the end of
            // Load is updated even when the GPS time is the invalid sentinel.
            int iconStatus = DeviceManager.Instance.GetVehicleStatus(find.IOnline, data);
            VehicleStatus = iconStatus;

            // When GpsTime equals the invalid sentinel, time, speed, location, coordinates,
            // mileage, GPS status, other info and alarm keep whatever values they held from an
            // earlier load. Only the ids, name, online flag and brush are refreshed.
            if (!data.GpsTime.Equals(ConstDef.INVALID_GPS_TIME1))
            {
                //GPS时间
                GpsTime = data.GpsTime.ToString("yyyy-MM-dd HH:mm:ss");

                //当前速度
                VehicleSpeed = CommonHelper.GetSpeedWithUnitAndDirection(data.Speed, data.Direction);

                //车辆位置
                Location = GetMonitorVehicleLocation(data, find);
                // The resolved text is shared with the device model. GetMonitorVehicleLocation has
                // already set data.Location, so the next line stores the same value again.
                find.Location = Location;
                data.Location = Location;

                //计算经纬度
                var tup = VehicleStatusHelper.GetIvmsVehiclePos(data);
                // GetIvmsVehiclePos returns latitude as Item1 and longitude as Item2, both
                // assigned unchanged to the int properties.
                Latitude = tup.Item1;
                Longitude = tup.Item2;

                //里程
                Mileage = CommonHelper.GetMileageWithUnit(data.LiCheng);

                //GPS状态
                GpsStatus = VehicleStatusHelper.GetMonitorVehicleStatus(find, data);

                //其它状态
                OtherInfo = VehicleStatusHelper.GetMonitorVehicleOtherStatus(find, data, null);

                //报警状态
                Alarm = data.AlarmInfo;
            }


            //车辆ID
            nId = find.nID;

            //设备ID
            DevId = data.DevId;

            //车辆名称
            DevName = find.DevName;

            //是否在线
            Online = find.IOnline == 1;


            //更新车辆图标状态
            VehicleBackgroundColor = CommonHelper.GetVehicleBackgroundColorByStatus(VehicleStatus, false);

            // TPMS text is appended only when the GPS time is valid. For example, OtherInfo "A"
            // and TPMS "B" give "A,B", and an empty OtherInfo gives just "B". OtherInfo was
            // reassigned in the GPS block, so repeated loads do not pile up TPMS text.
            var tpmsInfo = DeviceManager.Instance.GetDevTpms(find.DevID);
            if (!data.GpsTime.Equals(ConstDef.INVALID_GPS_TIME1) && tpmsInfo != null && !string.IsNullOrEmpty(tpmsInfo.DevTpmsStatus))
            {
                OtherInfo = string.IsNullOrEmpty(OtherInfo) ? tpmsInfo.DevTpmsStatus : OtherInfo + "," + tpmsInfo.DevTpmsStatus;
            }

        }


        /// <summary>
        /// 根据Tbox车辆状态进行数据加载
        /// </summary>
        public void Load(DeviceModel find)
        {
            // The status reads the current Alarm property, which this overload never assigns. It
            // therefore holds whatever an earlier load set, or null on a fresh instance.
            int iconStatus = DeviceManager.Instance.GetTboxVehicleStatusIcon(find.IOnline, find.ExtVehiGps.GpsValid, Alarm);

            //GPS时间
            GpsTime = find.ExtVehiGps.DevTime.ToString("yyyy-MM-dd HH:mm:ss");

            // This overload leaves Mileage, GpsStatus, OtherInfo and Alarm untouched.
            VehicleStatus = iconStatus;

            //当前速度
            VehicleSpeed = find.ExtVehiGps.Speed;

            //车辆位置
            string location = GetLocationDetail(find.ExtVehiGps.Lng, find.ExtVehiGps.Lat, find);
            Location = location;
            find.Location = location;

            // Degrees are turned into integer microdegrees, for example 22.54321 becomes 22543210.
            // Convert.ToInt32 rounds to the nearest integer and throws OverflowException for
            // values outside int range, and this call has no try block.
            Latitude = Convert.ToInt32(find.ExtVehiGps.Lat * 1e6);
            Longitude = Convert.ToInt32(find.ExtVehiGps.Lng * 1e6);

            //车辆ID
            nId = find.nID;

            //设备ID
            DevId = find.DevID;

            //车辆名称
            DevName = find.DevName;

            //是否在线
            Online = find.IOnline == 1;

            //更新车辆图标状态
            VehicleBackgroundColor = CommonHelper.GetVehicleBackgroundColorByStatus(VehicleStatus, false);
        }


        /// <summary>
        /// Resolves the same text as GetMonitorVehicleLocation, with the same branches, and stores
        /// the result on data.Location.
        /// </summary>
        string GetLocationDetail(VehicleStateModel data, DeviceModel find)
        {

            // Model coordinates are integer microdegrees. For example, 22543210 becomes 22.54321,
            // which is formatted latitude first as "22.543210,114.057890".
            var latitude = data.Latitude / 1e6;
            var longitude = data.Longitude / 1e6;
            string gpsPos = string.Format("{0:f6},{1:f6}", latitude, longitude);

            // IsValidPosition takes longitude first, then latitude.
            if (CommonHelper.IsValidPosition(data.Longitude, data.Latitude))
            {
                // With this permission, an address is requested only when HasGetDetailAddr is
                // true; otherwise the coordinate string is returned. Without the permission, an
                // address is always requested.
                if (UserPrivilegeManager.Instance.HasXmlPermission("config.limitMapApiRequest"))
                {
                    if (HasGetDetailAddr)
                    {
                        gpsPos = VehicleLocateManager.Instance.GetVehicleLocation(find.nID, data.Latitude, data.Longitude);
                    }
                }
                else
                {
                    gpsPos = VehicleLocateManager.Instance.GetVehicleLocation(find.nID, data.Latitude, data.Longitude);
                }
            }
            else//如果为无效则判断是否有效
                if (CommonHelper.IsValidPosition(data.LastValidLongitude, data.LastValidLatitude))
                {
                    latitude = data.LastValidLatitude / 1e6;
                    longitude = data.LastValidLongitude / 1e6;
                    gpsPos = string.Format("{0:f6},{1:f6}", latitude, longitude);

                    if (UserPrivilegeManager.Instance.HasXmlPermission("config.limitMapApiRequest"))
                    {
                        if (HasGetDetailAddr)
                        {
                            gpsPos = VehicleLocateManager.Instance.GetVehicleLocation(find.nID, data.LastValidLatitude, data.LastValidLongitude);
                        }
                    }
                    else
                    {
                        gpsPos = VehicleLocateManager.Instance.GetVehicleLocation(find.nID, data.LastValidLatitude, data.LastValidLongitude);
                    }
                }
                else
                {
                    // If neither position is valid, the localized "InValid" resource text is
                    // returned.
                    gpsPos = ResourceHelper.FindKey("InValid");
                }

            // Writing to data.Location is a side effect that callers can see; Load relies on it.
            data.Location = gpsPos;
            return gpsPos;
        }

        /// <summary>
        /// Used by the first Load overload. It prefers the current position, then the last valid
        /// one, then the "InValid" text, and it stores the result on data.Location.
        /// </summary>
        string GetMonitorVehicleLocation(VehicleStateModel data, DeviceModel find)
        {

            // Microdegrees are divided by 1e6 so the default text is in degrees with six decimals,
            // latitude first.
            var latitude = data.Latitude / 1e6;
            var longitude = data.Longitude / 1e6;
            string gpsPos = string.Format("{0:f6},{1:f6}", latitude, longitude);

            // Arguments are in longitude, latitude order, as in GetLocationDetail.
            if (CommonHelper.IsValidPosition(data.Longitude, data.Latitude))
            {
                if (UserPrivilegeManager.Instance.HasXmlPermission("config.limitMapApiRequest"))
                {
                    // When limited, no address request is made until HasGetDetailAddr is true, so
                    // gpsPos stays as the coordinate text.
                    if (HasGetDetailAddr)
                    {
                        gpsPos = VehicleLocateManager.Instance.GetVehicleLocation(find.nID, data.Latitude, data.Longitude);
                    }
                }
                else
                {
                    gpsPos = VehicleLocateManager.Instance.GetVehicleLocation(find.nID, data.Latitude, data.Longitude);
                }
            }
            else//如果为无效则判断是否有效
                if (CommonHelper.IsValidPosition(data.LastValidLongitude, data.LastValidLatitude))
                {
                    latitude = data.LastValidLatitude / 1e6;
                    longitude = data.LastValidLongitude / 1e6;
                    gpsPos = string.Format("{0:f6},{1:f6}", latitude, longitude);

                    if (UserPrivilegeManager.Instance.HasXmlPermission("config.limitMapApiRequest"))
                    {
                        if (HasGetDetailAddr)
                        {
                            gpsPos = VehicleLocateManager.Instance.GetVehicleLocation(find.nID, data.LastValidLatitude, data.LastValidLongitude);
                        }
                    }
                    else
                    {
                        gpsPos = VehicleLocateManager.Instance.GetVehicleLocation(find.nID, data.LastValidLatitude, data.LastValidLongitude);
                    }
                }
                else
                {
                    // No usable coordinates gives the localized "InValid" string.
                    gpsPos = ResourceHelper.FindKey("InValid");
                }

            data.Location = gpsPos;
            return gpsPos;
        }

        /// <summary>
        /// Takes degrees as doubles, unlike the model-based overloads. It has no last-valid
        /// fallback, so an invalid position returns the raw "lat,lng" text instead of "InValid".
        /// The text puts lat first even though the parameters are ordered lng, lat.
        /// </summary>
        string GetLocationDetail(double lng, double lat, DeviceModel find)
        {
            string location = string.Format("{0:f6},{1:f6}", lat, lng);

            if (CommonHelper.IsValidPosition(lng, lat))
            {
                if (UserPrivilegeManager.Instance.HasXmlPermission("config.limitMapApiRequest"))
                {
                    if (HasGetDetailAddr)
                    {
                        location = VehicleLocateManager.Instance.GetVehicleLocation(find.nID, lat, lng);
                    }
                }
                else
                {
                    location = VehicleLocateManager.Instance.GetVehicleLocation(find.nID, lat, lng);
                }
            }

            return location;
        }

        public void Load(JtVehicleStateModel jtStatus, DeviceModel find)
        {
            // Status is computed outside the try block, so an exception here reaches the caller
            // instead of being logged.
            VehicleStatus =  DeviceManager.Instance.GetJtVehileStatus(jtStatus, find.IOnline == 1);

            try
            {
                GpsTime = jtStatus.GpsTime;

                VehicleSpeed = jtStatus?.Spd;

                Mileage = jtStatus?.Mileage;

                //车辆位置
                var tuple = VehicleStatusHelper.GetJtVehiclePos(jtStatus);
                // Item1 is latitude and Item2 longitude. Here the address is requested without the
                // permission and HasGetDetailAddr check, and an invalid position goes straight to
                // "InValid" with no last-valid fallback.
                Location = CommonHelper.IsValidPosition(tuple.Item2, tuple.Item1) ? VehicleLocateManager.Instance.GetVehicleLocation(find.nID, tuple.Item1, tuple.Item2) : ResourceHelper.FindKey("InValid");
                jtStatus.Location = Location;

                // The inner catch ignores any conversion failure, such as overflow. Latitude and
                // Longitude then keep their earlier values while the rest of the load goes on.
                try
                {
                    Latitude = Convert.ToInt32(tuple.Item1 * 1e6);
                    Longitude = Convert.ToInt32(tuple.Item2 * 1e6);
                }
                catch { }

                //GPS状态
                GpsStatus = VehicleStatusHelper.GetMonitorJtVehicleStatus(jtStatus, find);

                //其它状态
                OtherInfo = VehicleStatusHelper.GetMonitorJtVehicleOtherStatus(jtStatus, find);

                //车辆ID
                nId = find.nID;

                //设备ID
                DevId = find.DevID;

                //车辆名称
                DevName = find.DevName;

                //是否在线
                Online = find.IOnline == 1;

                //报警状态
                Alarm = DeviceAlarmManager.Instance.GetJtVehicleAlarmInfo(find.DevID);

                //更新车辆图标状态
                VehicleBackgroundColor = CommonHelper.GetVehicleBackgroundColorByStatus(VehicleStatus, false);
                // Unlike the first overload, TPMS text is appended here without any GPS-time
                // check, using the same comma joining.
                var tpmsInfo = DeviceManager.Instance.GetDevTpms(find.DevID);
                if (tpmsInfo != null && !string.IsNullOrEmpty(tpmsInfo.DevTpmsStatus))
                {
                    OtherInfo = string.IsNullOrEmpty(OtherInfo) ? tpmsInfo.DevTpmsStatus : OtherInfo + "," + tpmsInfo.DevTpmsStatus;
                }

            }
            catch(Exception ex)
            {
                // A failure is only logged. Properties assigned before the failing step keep their
                // new values, and later ones keep their earlier values.
                CommonHelper.LogDebug(ex.Message + ":" + ex.StackTrace);
            }
        }
    }
}
