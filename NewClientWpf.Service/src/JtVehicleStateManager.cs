/*
 * Keeps an in-memory picture of each vehicle, keyed by device id, and merges live status with
 * driver and company details that arrive separately. AddOrUpdate merges each status into the main
 * dictionary by copying fields onto the stored object, so the same instance stays in place. While
 * a device is reporting, AddOrUpdateReportData keeps a second copy and flags the main entry, and
 * ResetReportStatus removes both the copy and the flag. GetStatus picks one of the two copies and
 * attaches the stored driver and company details before returning it. UpdateCompanyInfo also
 * records the device in the list that HasGetStaticData checks.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Util;

namespace NewClientWpf.Service
{
    public class JtVehicleStateManager
    {
        /// <summary>
        /// The single shared instance. The private constructor below means no other instance can be
        /// created, so all callers share these dictionaries.
        /// </summary>
        public static readonly JtVehicleStateManager Instance = new JtVehicleStateManager();

        // 已经获取过静态信息的车辆，防止消息重复导致频繁请求
        private readonly List<string> _devHasGetStaticData = new List<string>();

        // 正在上报中的车辆状态
        private readonly ConcurrentDictionary<string, JtVehicleStateModel> _reportNowStates =
            new ConcurrentDictionary<string, JtVehicleStateModel>();

        // 车辆公司信息
        public ConcurrentDictionary<string, CompanyInfoModel> _vehicleCompanyInfos =
            new ConcurrentDictionary<string, CompanyInfoModel>();

        // 驾驶员基本信息
        private readonly ConcurrentDictionary<string, DriverInfo> _vehicleDriverInfos =
            new ConcurrentDictionary<string, DriverInfo>();

        // 总的车辆状态
        private readonly ConcurrentDictionary<string, JtVehicleStateModel> _vehicleStates =
            new ConcurrentDictionary<string, JtVehicleStateModel>();

        private JtVehicleStateManager()
        {
        }

        /// <summary>
        ///     更新卡车状态
        /// </summary>
        public void AddOrUpdate(string devId, JtVehicleStateModel status)
        {
            // A null status or an empty id is ignored, so no entry is created for it.
            if (string.IsNullOrEmpty(devId) || status == null) return;
            // An existing entry is updated field by field instead of being replaced. Fields not
            // copied below keep their stored values: IsReporting, ParkingTime, VehicleFlag, the
            // LastValid position and the driver and company fields set by GetStatus.
            if (_vehicleStates.ContainsKey(devId))
            {
                //更新 最后经过的有效位置
                UpdateLastValidPos(_vehicleStates[devId], status);
                // DevId and SimNum both come from the key, not from the incoming status, so they
                // always match the dictionary key.
                _vehicleStates[devId].DevId = devId;
                _vehicleStates[devId].SimNum = devId;
                _vehicleStates[devId].PlateNo = status.PlateNo;
                _vehicleStates[devId].PlateColor = status.PlateColor;
                _vehicleStates[devId].GpsTime = status.GpsTime;
                _vehicleStates[devId].Location = status.Location;
                _vehicleStates[devId].Latitude = status.Latitude;
                _vehicleStates[devId].Longitude = status.Longitude;
                _vehicleStates[devId].Altitude = status.Altitude;
                _vehicleStates[devId].Spd = status.Spd;
                _vehicleStates[devId].Direction = status.Direction;
                _vehicleStates[devId].Angle = status.Angle;
                _vehicleStates[devId].Mileage = status.Mileage;
                _vehicleStates[devId].Fuel = status.Fuel;
                _vehicleStates[devId].ObdSpd = status.ObdSpd;
                _vehicleStates[devId].IsAccNormal = status.IsAccNormal;
                _vehicleStates[devId].IsGnssValid = status.IsGnssValid;
                _vehicleStates[devId].IsInService = status.IsInService;
                _vehicleStates[devId].IsLatLngEncrypted = status.IsLatLngEncrypted;
                _vehicleStates[devId].IsFuelNormal = status.IsFuelNormal;
                _vehicleStates[devId].IsElectricNormal = status.IsElectricNormal;
                _vehicleStates[devId].IsDoorLock = status.IsDoorLock;
                _vehicleStates[devId].AccStatus = status.AccStatus;
                _vehicleStates[devId].GnssValidStatus = status.GnssValidStatus;
                _vehicleStates[devId].FuelStatus = status.FuelStatus;
                _vehicleStates[devId].DoorLockStatus = status.DoorLockStatus;
                _vehicleStates[devId].ElectricStatus = status.ElectricStatus;
                _vehicleStates[devId].InServiceStatus = status.InServiceStatus;
                _vehicleStates[devId].LatLngEncryptedStatus = status.LatLngEncryptedStatus;
                _vehicleStates[devId].VehicleStatus = status.VehicleStatus;
                _vehicleStates[devId].EngineTemperature = status.EngineTemperature;
                _vehicleStates[devId].EngineVelocity = status.EngineVelocity;
                _vehicleStates[devId].EtcStatus = status.EtcStatus;
                _vehicleStates[devId].ObuStatus = status.ObuStatus;
                _vehicleStates[devId].DrivingInfo = status.DrivingInfo;
                _vehicleStates[devId].VehicleSpeedLimitStatus = status.VehicleSpeedLimitStatus;
                _vehicleStates[devId].RoadInfoStatus = status.RoadInfoStatus;
                _vehicleStates[devId].RotateStatus = status.RotateStatus;
                _vehicleStates[devId].LoadStatus = status.LoadStatus;
                _vehicleStates[devId].LiftStatus = status.LiftStatus;
                _vehicleStates[devId].MixterStatus = status.MixterStatus;
                _vehicleStates[devId].WheelInfo = status.WheelInfo;
                _vehicleStates[devId].StatusWord = status.StatusWord;
                _vehicleStates[devId].GSensorInfo = status.GSensorInfo;
                // ObdStatus is only overwritten by a non-empty value. An update without OBD data
                // keeps the previous string instead of clearing it.
                if (!string.IsNullOrEmpty(status.ObdStatus))
                    _vehicleStates[devId].ObdStatus = status.ObdStatus;
            }
            else
            {
                // On first arrival the passed object itself becomes the stored entry, so its
                // LastValid fields are filled from its own position when that position is valid.
                UpdateLastValidPos(status, status);
                _vehicleStates.TryAdd(devId, status);
            }
        }

        /// <summary>
        ///     获取卡车的最新状态
        /// </summary>
        public JtVehicleStateModel GetStatus(string devId)
        {
            // An empty id returns null without touching any dictionary.
            if (string.IsNullOrEmpty(devId)) return null;
            if (_vehicleStates.TryGetValue(devId, out var status))
            {
                // A reporting device is served from the report copy. If that copy is missing,
                // TryGetValue sets status to null, which the next line turns into a null result.
                if (status.IsReporting)
                    _reportNowStates.TryGetValue(devId, out status);
                if (status == null) return null;
                // Driver details are written onto the returned object, which is the stored main or
                // report entry itself. Each call therefore updates the stored entry, and the
                // details persist on it.
                if (_vehicleDriverInfos.ContainsKey(devId))
                {
                    // This runs after UpdateElectronicWaybill, so a waybill kept in the driver
                    // entry overwrites the one set directly on the state object.
                    status.DriverInfo = _vehicleDriverInfos[devId].DriverAllInfo;
                    status.Drivers = _vehicleDriverInfos[devId].DriverName;
                    status.IdNum = _vehicleDriverInfos[devId].IdNum;
                    status.Qualification = _vehicleDriverInfos[devId].Qualification;
                    status.QualificationOrg = _vehicleDriverInfos[devId].QualificationOrg;
                    status.ElectronicWaybill = _vehicleDriverInfos[devId].ElectronicWaybill;
                }

                // Company details are copied in the same way. TransType, Province and VehicleType
                // arrive here already converted to descriptions by UpdateCompanyInfo.
                if (_vehicleCompanyInfos.ContainsKey(devId))
                {
                    status.CompanyInfo = _vehicleCompanyInfos[devId].CompanyAllInfo;
                    status.Company = _vehicleCompanyInfos[devId].Company;
                    status.DriverName = _vehicleCompanyInfos[devId].DriverName;
                    status.ServiceScope = _vehicleCompanyInfos[devId].ServiceLine;
                    status.BusinessType = _vehicleCompanyInfos[devId].TransType;
                    status.Province = _vehicleCompanyInfos[devId].Province;
                    status.City = _vehicleCompanyInfos[devId].City;
                    status.JtVehicleType = _vehicleCompanyInfos[devId].VehicleType;
                }
            }

            // Null when the id has no main entry, because TryGetValue leaves status at its
            // default.
            return status;
        }

        /// <summary>
        ///     从快速添加的车辆更新电子运单
        /// </summary>
        public void UpdateElectronicWaybill(string devId, string electronicWaybill)
        {
            // Both values must be non-empty. An empty waybill never clears a stored one.
            if (string.IsNullOrEmpty(devId) || string.IsNullOrEmpty(electronicWaybill)) return;
            // Writes to both stores. GetStatus copies the driver entry's waybill over the state's
            // waybill, so when a driver entry exists, that value is the one returned.
            if (_vehicleStates.ContainsKey(devId))
                _vehicleStates[devId].ElectronicWaybill = electronicWaybill;
            // A waybill for a device that has no driver entry yet is kept only on the state
            // object. No driver entry is created for it.
            if (_vehicleDriverInfos.ContainsKey(devId))
                _vehicleDriverInfos[devId].ElectronicWaybill = electronicWaybill;
        }

        /// <summary>
        ///     驾驶员采集时更新驾驶员信息
        /// </summary>
        public void UpdateDriverInfoFromDriverInfoCollect(string devId, DriverInfoModel driver, string driverInfo)
        {
            // Only the id and the driver are checked. The raw driverInfo string is stored as
            // given, even if null.
            if (string.IsNullOrEmpty(devId) || driver == null) return;
            // An existing entry is updated in place, and its ElectronicWaybill is left as it was,
            // so a waybill set earlier survives a new driver collection.
            if (_vehicleDriverInfos.ContainsKey(devId))
            {
                _vehicleDriverInfos[devId].DriverAllInfo = driverInfo;
                _vehicleDriverInfos[devId].DriverName = driver.Name;
                _vehicleDriverInfos[devId].IdNum = driver.PersonalId;
                _vehicleDriverInfos[devId].Qualification = driver.CertificateCode;
                _vehicleDriverInfos[devId].QualificationOrg = driver.IssuingAgency;
            }
            else
            {
                // A new entry starts without a waybill until UpdateElectronicWaybill sets one.
                var info = new DriverInfo
                {
                    DriverAllInfo = driverInfo,
                    DriverName = driver.Name,
                    IdNum = driver.PersonalId,
                    Qualification = driver.CertificateCode,
                    QualificationOrg = driver.IssuingAgency
                };
                _vehicleDriverInfos.TryAdd(devId, info);
            }
        }

        /// <summary>
        ///     更新驾驶员信息
        /// </summary>
        public void UpdateDriverInfo(string devId, DriverInfoDataModel driver, string driverInfo)
        {
            // Same pattern as UpdateDriverInfoFromDriverInfoCollect, but it reads from the other
            // driver model, whose property names differ. Both methods write into the same
            // DriverInfo entry, so the later call wins.
            if (string.IsNullOrEmpty(devId) || driver == null) return;
            if (_vehicleDriverInfos.ContainsKey(devId))
            {
                _vehicleDriverInfos[devId].DriverAllInfo = driverInfo;
                _vehicleDriverInfos[devId].DriverName = driver.DriverName;
                _vehicleDriverInfos[devId].IdNum = driver.IdNum;
                _vehicleDriverInfos[devId].Qualification = driver.Qualification;
                _vehicleDriverInfos[devId].QualificationOrg = driver.QualificationOrg;
            }
            else
            {
                var info = new DriverInfo
                {
                    DriverAllInfo = driverInfo,
                    DriverName = driver.DriverName,
                    IdNum = driver.IdNum,
                    Qualification = driver.Qualification,
                    QualificationOrg = driver.QualificationOrg
                };
                _vehicleDriverInfos.TryAdd(devId, info);
            }
        }

        /// <summary>
        ///     更新公司信息
        /// </summary>
        public void UpdateCompanyInfo(string devId, CompanyInfoDataModel company, string companyInfo)
        {
            if (string.IsNullOrEmpty(devId) || company == null) return;
            // The list is a plain List shared with HasGetStaticData, so both lock on it. The
            // Contains check keeps each id in the list once, however often company info arrives.
            lock (_devHasGetStaticData)
            {
                // The device counts as having static data even when the company fields below are
                // empty. The list only grows in this class.
                if (!_devHasGetStaticData.Contains(devId)) _devHasGetStaticData.Add(devId);
            }

            if (_vehicleCompanyInfos.ContainsKey(devId))
            {
                _vehicleCompanyInfos[devId].CompanyAllInfo = companyInfo;
                _vehicleCompanyInfos[devId].Company = company.Company;
                _vehicleCompanyInfos[devId].DriverName = company.DriverName;
                _vehicleCompanyInfos[devId].ServiceLine = company.ServeLine;
                // Transport type, province and vehicle type are stored as descriptions from
                // VehicleStatusHelper, not as raw codes. City is stored unchanged.
                _vehicleCompanyInfos[devId].TransType = VehicleStatusHelper.GetJtTransTypeDesc(company.TransType);
                _vehicleCompanyInfos[devId].Province = VehicleStatusHelper.GetJtProvinceDesc(company.Province);
                _vehicleCompanyInfos[devId].City = company.City;
                _vehicleCompanyInfos[devId].VehicleType =
                    VehicleStatusHelper.GetJtVehicleTypeDesc(company.VehicleType);
            }
            else
            {
                // A new company entry is built with the same conversions as the update branch, so
                // both paths store the same form.
                var info = new CompanyInfoModel
                {
                    CompanyAllInfo = companyInfo,
                    Company = company.Company,
                    DriverName = company.DriverName,
                    ServiceLine = company.ServeLine,
                    TransType = VehicleStatusHelper.GetJtTransTypeDesc(company.TransType),
                    Province = VehicleStatusHelper.GetJtProvinceDesc(company.Province),
                    City = company.City,
                    VehicleType = VehicleStatusHelper.GetJtVehicleTypeDesc(company.VehicleType)
                };
                _vehicleCompanyInfos.TryAdd(devId, info);
            }
        }

        /// <summary>
        ///     添加或更新正在上报中的数据
        /// </summary>
        public void AddOrUpdateReportData(string devId, JtVehicleStateModel status)
        {
            // Unlike AddOrUpdate, status is not checked here. On the first call it is stored as
            // given.
            if (string.IsNullOrEmpty(devId)) return;
            // The in-place copy covers fewer fields than AddOrUpdate, from DevId through
            // EngineVelocity. Fields such as EtcStatus, ObdStatus and WheelInfo keep the values of
            // the first report status, and no LastValid position is kept.
            if (_reportNowStates.ContainsKey(devId))
            {
                _reportNowStates[devId].DevId = devId;
                _reportNowStates[devId].SimNum = devId;
                _reportNowStates[devId].PlateNo = status.PlateNo;
                _reportNowStates[devId].PlateColor = status.PlateColor;
                _reportNowStates[devId].GpsTime = status.GpsTime;
                _reportNowStates[devId].Location = status.Location;
                _reportNowStates[devId].Latitude = status.Latitude;
                _reportNowStates[devId].Longitude = status.Longitude;
                _reportNowStates[devId].Altitude = status.Altitude;
                _reportNowStates[devId].Spd = status.Spd;
                _reportNowStates[devId].Direction = status.Direction;
                _reportNowStates[devId].Angle = status.Angle;
                _reportNowStates[devId].Mileage = status.Mileage;
                _reportNowStates[devId].Fuel = status.Fuel;
                _reportNowStates[devId].ObdSpd = status.ObdSpd;
                _reportNowStates[devId].IsAccNormal = status.IsAccNormal;
                _reportNowStates[devId].IsGnssValid = status.IsGnssValid;
                _reportNowStates[devId].IsInService = status.IsInService;
                _reportNowStates[devId].IsLatLngEncrypted = status.IsLatLngEncrypted;
                _reportNowStates[devId].IsFuelNormal = status.IsFuelNormal;
                _reportNowStates[devId].IsElectricNormal = status.IsElectricNormal;
                _reportNowStates[devId].IsDoorLock = status.IsDoorLock;
                _reportNowStates[devId].AccStatus = status.AccStatus;
                _reportNowStates[devId].GnssValidStatus = status.GnssValidStatus;
                _reportNowStates[devId].FuelStatus = status.FuelStatus;
                _reportNowStates[devId].DoorLockStatus = status.DoorLockStatus;
                _reportNowStates[devId].ElectricStatus = status.ElectricStatus;
                _reportNowStates[devId].InServiceStatus = status.InServiceStatus;
                _reportNowStates[devId].LatLngEncryptedStatus = status.LatLngEncryptedStatus;
                _reportNowStates[devId].VehicleStatus = status.VehicleStatus;
                _reportNowStates[devId].EngineTemperature = status.EngineTemperature;
                _reportNowStates[devId].EngineVelocity = status.EngineVelocity;
            }
            else
            {
                // The first report for a device stores the passed object itself as the report
                // copy.
                _reportNowStates.TryAdd(devId, status);
            }

            // Flags the main entry so that GetStatus serves the report copy. A device with no main
            // entry gets no flag, although IsReporting, which reads the report dictionary, still
            // returns true.
            if (_vehicleStates.ContainsKey(devId))
                _vehicleStates[devId].IsReporting = true;
        }

        /// <summary>
        ///     重置上报数据，当上报完成时调用
        /// </summary>
        public void ResetReportStatus(string devId)
        {
            if (string.IsNullOrEmpty(devId)) return;
            // Removes the report copy. Missing ids are tolerated, so calling this twice is
            // harmless here.
            _reportNowStates.TryRemove(devId, out _);

            // Clearing the flag returns GetStatus to the main entry, which AddOrUpdate kept
            // updating during the report.
            if (_vehicleStates.ContainsKey(devId))
                _vehicleStates[devId].IsReporting = false;

            // Report alarms are cleared for every non-empty id, even when no report data was
            // stored.
            DeviceAlarmManager.Instance.ClearJtDevReportAlarms(devId);
        }

        /// <summary>
        ///     判断设备是否已经获取过静态数据
        /// </summary>
        public bool HasGetStaticData(string devId)
        {
            // Returns true only after UpdateCompanyInfo has run for the id, since that is the only
            // method that adds to the list.
            if (string.IsNullOrEmpty(devId)) return false;
            lock (_devHasGetStaticData)
            {
                return _devHasGetStaticData.Contains(devId);
            }
        }

        /// <summary>
        ///     判断设备是否正在上报中
        /// </summary>
        public bool IsReporting(string devId)
        {
            if (string.IsNullOrEmpty(devId)) return false;
            // Answers from the report dictionary, not from the IsReporting flag on the main entry.
            return _reportNowStates.ContainsKey(devId);
        }

        /// <summary>
        ///     更新车辆停运
        /// </summary>
        public void UpdateVehicleStatus(string devId, int flag, int parkingTime)
        {
            // Only existing entries are updated. For an unknown device the values are dropped, and
            // no entry is created.
            if (string.IsNullOrEmpty(devId)) return;
            if (_vehicleStates.ContainsKey(devId))
            {
                // AddOrUpdate does not copy these two fields, so they keep their values across
                // later status updates.
                _vehicleStates[devId].ParkingTime = parkingTime;
                _vehicleStates[devId].VehicleFlag = flag;
            }
        }

        /// <summary>
        /// Copies the position into the LastValid fields only when IsGnssValid is set and
        /// CommonHelper accepts the coordinates. Otherwise the last good fix is kept. AddOrUpdate
        /// calls this before copying the new fields, so src still holds the old state.
        /// </summary>
        private void UpdateLastValidPos(JtVehicleStateModel src, JtVehicleStateModel newState)
        {
            if (newState.IsGnssValid && CommonHelper.IsValidPosition(newState.Longitude, newState.Latitude))
            {
                src.LastValidLatitude = newState.Latitude;
                src.LastValidLongitude = newState.Longitude;
                src.LastValidGpsTime = newState.GpsTime;
            }
        }
    }
}
