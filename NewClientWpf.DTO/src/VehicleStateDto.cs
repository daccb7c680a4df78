/*
 * Builds vehicle state models from four sources: a native GPSVehicleState_S, a DevStatusObjModel,
 * a JSON Device record and OBD JSON. The DevStatusObjModel and Device paths decode ACC, GPS,
 * sleep, door lock, electric, oil and operation flags from fixed bits of the first two status
 * words. Last-valid coordinates are recorded only when CommonHelper accepts the position. When
 * Info16Chs or Info16Chns is present and status words exist, the status array grows from four
 * words to ten. ConvertToJtState instead produces display strings with units and localized texts.
 */
using NewClientWpf.Data;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using System;
using System.Text;

namespace NewClientWpf.DTO
{
    public static class VehicleStateDto
    {
        /// <summary>
        /// Returns null for null input, and otherwise copies the listed OBD readings one-to-one
        /// without scaling.
        /// </summary>
        public static ObdStateModel ConvertOBD(ObdStatusJsonModel entity)
        {
            if (entity == null)
            {
                return null;
            }
            var model = new ObdStateModel
            {
                TotalMileage = entity.TotalMileage,
                TotalFuel = entity.TotalFuel,
                FuelSpd = entity.FuelSpd,
                BatteryVol = entity.BatteryVol,
                EngineRpm = entity.EngineRpm,
                Speed = entity.Speed,
                InputFlow = entity.InputFlow,
                InputPressure = entity.InputPressure,
                CoolTemp = entity.CoolTemp,
                InputTemp = entity.InputTemp,
                EngineLoad = entity.EngineLoad,
                ThrottlePos = entity.ThrottlePos,
                Fuel = entity.Fuel,
                EngineTemp = entity.EngineTemp,
                FuelPressure = entity.FuelPressure,
                EngineRunTime = entity.EngineRunTime,
                BrakeTimes = entity.BrakeTimes,
                FaultMileage = entity.FaultMileage,
                OdometerReading = entity.OdometerReading,
                TpsPos = entity.TpsPos
            };
            return model;
        }

        /// <summary>
        /// Native values are taken as they are. ACC, GPS, sleep and lock states come from the
        /// struct's own fields, not from status bits.
        /// </summary>
        public static VehicleStateModel ConvertDto(GPSVehicleState_S entity)
        {
            var model = new VehicleStateModel()
            {
                DevId = CommonHelper.GetStringFromBytes(entity.szDevIDNO),
                AccSattus = entity.Gps.AccStatus,
                Direction = entity.Gps.uiHangXiang,
                GpsStatus = entity.Gps.GpsStatus,
                GpsTime = entity.Gps.Time.ToDTime(),
                Longitude = entity.Gps.Longitude,
                Latitude = entity.Gps.Latitude,
                uiStatus = entity.Gps.uiStatus,
                temperatureSensors = entity.Gps.sTempSensor,
                NetworkType = entity.Gps.uiNetWorkType
            };
            // The LastValid fields are filled only when CommonHelper.IsValidGps accepts the fix
            // and otherwise keep their defaults, while the current Longitude and Latitude above
            // are copied in every case.
            if (CommonHelper.IsValidGps(entity.Gps))
            {
                model.LastValidGpsTime = entity.Gps.Time.ToDTime();
                model.LastValidLongitude = entity.Gps.Longitude;
                model.LastValidLatitude = entity.Gps.Latitude;
            }
            model.LiCheng = entity.Gps.uiLiCheng;
            model.Altitude = entity.Gps.Altitude;
            model.MapLongitude = entity.Gps.MapLongitude;
            model.MapLatitude = entity.Gps.MapLatitude;
            model.MapType = entity.Gps.uiMapType;
            model.OperationState = entity.Gps.OperationState;
            model.OilStatus = entity.Gps.OilStatus;
            model.ElectricStatus = entity.Gps.ElectricStatus;
            model.DoorLockStatus = entity.Gps.DoorLockStatus;
            model.ObdRpm = entity.Gps.uiOBDRpm;
            model.ObdSpeed = entity.Gps.uiOBDSpeed;
            model.Speed = entity.Gps.uiSpeed;
            model.SleepState = entity.Gps.SleepStatu;
            model.nParkTime = entity.Gps.ParkTime;
            model.YouLiang = entity.Gps.uiYouLiang;
            return model;
        }

        public static VehicleStateModel ConvertDto(DevStatusObjModel entity)
        {
            // Speed, mileage and fuel are scaled by ConstDef.SPEED_COUNT, ConstDef.LICHENG_COUNT
            // and 10. For fractional input, Convert.ToUInt32 rounds to the nearest whole number
            // with ties to even, so fuel 12.34 gives 123. A negative or too-large result throws
            // OverflowException.
            var model = new VehicleStateModel()
            {
                DevId = entity.DevId,
                Direction = entity.State.Angle,
                Altitude = entity.State.Altitude,
                Speed = Convert.ToUInt32(entity.State.Speed * ConstDef.SPEED_COUNT),
                LiCheng = Convert.ToUInt32(entity.State.Mileage * ConstDef.LICHENG_COUNT),
                YouLiang = Convert.ToUInt32(entity.State.Fuel * 10),
                nParkTime = entity.State.ParkingTime,
                GpsTime = entity.State.GpsTime.ToDateTime(),
                NetworkType = entity.State.NetworkType
            };
            if (entity.State.IvmsStatus != null)
            {
                // The four status words are stored in order at indices 0 to 3, and the Info16Chs
                // step below relies on that order.
                model.uiStatus = new uint[] {
                    entity.State.IvmsStatus.Status0,
                    entity.State.IvmsStatus.Status1,
                    entity.State.IvmsStatus.Status2,
                    entity.State.IvmsStatus.Status3
                };
                // Because >> binds tighter than &, each line reads a single bit. Status0 = 0x2003
                // gives GpsStatus 1 (bit 0), AccSattus 1 (bit 1) and SleepState 1 (bit 13).
                model.AccSattus = entity.State.IvmsStatus.Status0 >> 1 & 1;
                model.GpsStatus = entity.State.IvmsStatus.Status0 & 1;
                model.SleepState = entity.State.IvmsStatus.Status0 >> 13 & 1;
                // Door lock, electric, oil and operation states are bits 24, 23, 22 and 20 of
                // Status1.
                model.DoorLockStatus = entity.State.IvmsStatus.Status1 >> 24 & 1;
                model.ElectricStatus = entity.State.IvmsStatus.Status1 >> 23 & 1;
                model.OilStatus = entity.State.IvmsStatus.Status1 >> 22 & 1;
                model.OperationState = entity.State.IvmsStatus.Status1 >> 20 & 1;
            }
            if (entity.State.IvmsTempSensorsStatus != null)
            {
                model.temperatureSensors = new short[] {
                    entity.State.IvmsTempSensorsStatus.Sensor0,
                    entity.State.IvmsTempSensorsStatus.Sensor1,
                    entity.State.IvmsTempSensorsStatus.Sensor2,
                    entity.State.IvmsTempSensorsStatus.Sensor3
                };
            }
            // Locate may be null, and then both coordinate pairs keep their defaults. Otherwise
            // each value is multiplied by 1,000,000 and rounded to an int, so 114.057865 becomes
            // 114057865, and the last-valid and current fields get the same numbers.
            if (entity.State.Locate != null && CommonHelper.IsValidPosition(entity.State.Locate.Lng, entity.State.Locate.Lat))
            {
                model.LastValidGpsTime = entity.State.GpsTime.ToDateTime();
                model.LastValidLongitude = Convert.ToInt32(entity.State.Locate.Lng * 1000000);
                model.LastValidLatitude = Convert.ToInt32(entity.State.Locate.Lat * 1000000);
                //Warning: Following longitude/latitude not a raw NMEA data
                model.Longitude = model.LastValidLongitude;
                model.Latitude = model.LastValidLatitude;
            }
            if (entity.State.Info16Chs != null) {
                // uiStatus is widened to ten words only when it already exists: the four base
                // words go to indices 0 to 3 and the six Info16Chs words to indices 4 to 9.
                var newStatus = new uint[10];
                if (model.uiStatus != null)
                {
                    Array.Copy(model.uiStatus, newStatus, model.uiStatus.Length);
                    var ext = new uint[] {
                        entity.State.Info16Chs.EnableStatus,
                        entity.State.Info16Chs.ExtStatus0,
                        entity.State.Info16Chs.ExtStatus1,
                        entity.State.Info16Chs.ExtDiskStatus,
                        entity.State.Info16Chs.IoStatus,
                        entity.State.Info16Chs.ExtDiskType
                    };
                    Array.Copy(ext, 0, newStatus, 4, ext.Length);
                    model.uiStatus = newStatus;
                }
            }
            return model;
        }

        /// <summary>
        /// Reads the Device record's LastStatus. LastPos coordinates and speed are copied without
        /// the 1,000,000 scaling used in ConvertToJtState.
        /// </summary>
        public static VehicleStateModel ConvertDeviceGnssToState(Model.JsonModel.Device entity)
        {
            var model = new VehicleStateModel()
            {
                DevId = entity.idno
            };
            if (entity.LastStatus != null)
            {
                if (entity.LastStatus.LastPos != null)
                {
                    model.Direction = entity.LastStatus.LastPos.Angle;
                    model.Altitude = entity.LastStatus.LastPos.Altitude;
                    model.Speed = entity.LastStatus.LastPos.Speed;
                    model.Latitude = entity.LastStatus.LastPos.Lat;
                    model.Longitude = entity.LastStatus.LastPos.Lng;
                    // LastValidGpsTime is taken here from the LastPos time, before LastGpsTime may
                    // replace GpsTime below, so the two values can differ.
                    model.GpsTime = entity.LastStatus.LastPos.GpsTime.ToDateTime();
                    //记录最后一条有效的GPS位置信息
                    if (CommonHelper.IsValidPosition(model.Longitude, model.Latitude))
                    {
                        model.LastValidGpsTime = model.GpsTime;
                        model.LastValidLongitude = model.Longitude;
                        model.LastValidLatitude = model.Latitude;
                    }
                }
                if (!string.IsNullOrEmpty(entity.LastStatus.LastGpsTime))
                {
                    // A non-empty LastGpsTime overrides the LastPos time and is parsed with
                    // ConstDef.INVALID_GPS_TIME1 as the second argument to ToDateTime.
                    model.GpsTime = entity.LastStatus.LastGpsTime.ToDateTime(ConstDef.INVALID_GPS_TIME1);
                }
                model.LiCheng = entity.LastStatus.Mileage;
                model.NetworkType = entity.LastStatus.NetworkType;
                model.YouLiang = entity.LastStatus.Fuel;
                model.nParkTime = entity.LastStatus.ParkingTime;
                // uiStatus and temperatureSensors are new array copies of the record's lists, or
                // null when those lists are absent.
                model.uiStatus = entity.LastStatus.Status?.ToArray();
                model.temperatureSensors = entity.LastStatus.TempSensors?.ToArray();
                // Decoding reads Status[0] and Status[1], so a non-null Status needs at least two
                // entries. The bit positions match those in ConvertDto(DevStatusObjModel).
                if (entity.LastStatus.Status != null)
                {
                    model.AccSattus = entity.LastStatus.Status[0] >> 1 & 1;
                    model.GpsStatus = entity.LastStatus.Status[0] & 1;
                    model.SleepState = entity.LastStatus.Status[0] >> 13 & 1;
                    model.DoorLockStatus = entity.LastStatus.Status[1] >> 24 & 1;
                    model.ElectricStatus = entity.LastStatus.Status[1] >> 23 & 1;
                    model.OilStatus = entity.LastStatus.Status[1] >> 22 & 1;
                    model.OperationState = entity.LastStatus.Status[1] >> 20 & 1;
                }
            }
            // Uses the same widening to ten words as ConvertDto(DevStatusObjModel), applied only
            // when uiStatus was set from LastStatus.Status.
            if (entity.Info16Chns != null)
            {
                var newStatus = new uint[10];
                if (model.uiStatus != null)
                {
                    Array.Copy(model.uiStatus, newStatus, model.uiStatus.Length);
                    var ext = new uint[] {
                        entity.Info16Chns.EnableStatus,
                        entity.Info16Chns.ExtStatus0,
                        entity.Info16Chns.ExtStatus1,
                        entity.Info16Chns.ExtDiskStatus,
                        entity.Info16Chns.IoStatus,
                        entity.Info16Chns.ExtDiskType
                    };
                    Array.Copy(ext, 0, newStatus, 4, ext.Length);
                    model.uiStatus = newStatus;
                }
            }
            return model;
        }

        /// <summary>
        /// Produces display values. Altitude 35 becomes "35m" and Fuel 40 becomes "40L".
        /// Coordinates are divided by 1,000,000.0, so Lat 22543096 becomes 22.543096, and GpsTime
        /// stays a string.
        /// </summary>
        public static JtVehicleStateModel ConvertToJtState(Model.JsonModel.Device entity)
        {
            var model = new JtVehicleStateModel()
            {
                DevId = entity.idno
            };
            if (entity.LastStatus != null)
            {
                if (entity.LastStatus.LastPos != null)
                {
                    model.Direction = (int)entity.LastStatus.LastPos.Angle;
                    model.Altitude = string.Format("{0}m", entity.LastStatus.LastPos.Altitude);
                    model.Spd = CommonHelper.GetSpeedWithUnitAndDirection(entity.LastStatus.LastPos.Speed, entity.LastStatus.LastPos.Angle);
                    model.Latitude = entity.LastStatus.LastPos.Lat / 1000000.0;
                    model.Longitude = entity.LastStatus.LastPos.Lng / 1000000.0;
                    model.GpsTime = entity.LastStatus.LastPos.GpsTime;
                    //记录最后一条有效的GPS位置信息
                    if (CommonHelper.IsValidPosition(model.Longitude, model.Latitude))
                    {
                        model.LastValidGpsTime = model.GpsTime;
                        model.LastValidLongitude = model.Longitude;
                        model.LastValidLatitude = model.Latitude;
                    }
                }
                if (!string.IsNullOrEmpty(entity.LastStatus.LastGpsTime))
                {
                    model.GpsTime = entity.LastStatus.LastGpsTime;
                }
                model.Mileage = CommonHelper.GetMileageWithUnit(entity.LastStatus.Mileage);
                model.NetworkType = entity.LastStatus.NetworkType;
                model.Fuel = string.Format("{0}L", entity.LastStatus.Fuel);
                model.ParkingTime = entity.LastStatus.ParkingTime;
                if (entity.LastStatus.Status != null)
                {
                    // Bit 1 of Status[0] gives ACC and bit 0 gives GNSS validity. Each flag also
                    // picks its localized text through ResourceHelper.FindKey.
                    model.IsAccNormal = (entity.LastStatus.Status[0] >> 1 & 1) == 1;
                    model.AccStatus = model.IsAccNormal ? ResourceHelper.FindKey("AccOpen") : ResourceHelper.FindKey("AccClose");
                    model.IsGnssValid = (entity.LastStatus.Status[0] & 1) == 1;
                    model.GnssValidStatus = model.IsGnssValid ? ResourceHelper.FindKey("GpsValid") : ResourceHelper.FindKey("GpsInvalid");
                }
            }
            return model;
        }

        private static string GetOtherInfo(uint[] status)
        {
            StringBuilder sb = new StringBuilder();
            string res = VehicleStatusHelper.GetSignalStatus(status[0], null);
            sb.Append(res);
            sb.Append(",");
            if (((status[0] >> 7) & 1) == 1)
            {
                sb.Append(ResourceHelper.FindKey("GpsExists"));
            }
            else
            {
                sb.Append(ResourceHelper.FindKey("GpsNotExists"));
            }
            return sb.ToString();
        }
    }
}
