/*
 * Turns T-Box JSON messages into Prism events for the rest of the client. DoTBoxInfo reads CmdType
 * and hands the object to one handler. Online and offline messages become a status refresh, plus a
 * system-log line and an alarm when DeviceManager knows the device. GPS messages are built into
 * one ExVehicleGpsModel whose text fields come from the Get* helpers and ConvertData. Parameter
 * and command responses are forwarded as ReceivedTboxParamEventParam. Nothing is returned to the
 * caller: every result leaves through the one event aggregator resolved in the static constructor,
 * and the only other shared state read is the DeviceManager.Instance device cache.
 */
using CommonServiceLocator;
using Newtonsoft.Json.Linq;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Newtonsoft.Json;
using Prism.Events;
using System;
using System.Collections.Generic;

namespace NewClientWpf.Service
{
    /// <summary>
    /// Stateless apart from the aggregator, so any handler can be called for any message; each call
    /// builds fresh event payloads and publishes them before returning.
    /// </summary>
    public static class TBoxInfoHelper
    {
        /// <summary>
        /// Resolved once and shared by every handler; all output of this class is a Publish on one
        /// of its events.
        /// </summary>
        private static readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Runs once, before the first member is used. ServiceLocator.Current must already be
        /// configured with an IEventAggregator by then; if resolution throws, the type fails to
        /// initialise and every later call to the class fails as well.
        /// </summary>
        static TBoxInfoHelper()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }

        /// <summary>
        /// Entry point for one decoded T-Box message. The object is passed whole to the chosen
        /// handler, which reads its own fields, so this method only needs CmdType.
        /// </summary>
        public static void DoTBoxInfo(JObject jObj)
        {
            // A null message is dropped without publishing anything.
            if (null == jObj)
            {
                return;
            }

            var cmdType = jObj.GetToken<int>("$.CmdType");
            // A CmdType not listed here falls through the switch, and the message is ignored
            // without an event.
            switch (cmdType)
            {
                case TBoxCmdType.DevOnline:
                    DoDevOnline(jObj);
                    break;

                case TBoxCmdType.DevOffline:
                    DoDevOffline(jObj);
                    break;

                // Single and batch GPS messages share one handler, which reads the same top-level
                // fields from either.
                case TBoxCmdType.Gps:
                case TBoxCmdType.GpsBatch:
                    DoDevGps(jObj);
                    break;

                case TBoxCmdType.DevParams:
                    DoDevParams(jObj);
                    break;

                case TBoxCmdType.CommonResponse:
                    DoDevCommon(jObj);
                    break;
            }
        }

        /// <summary>
        /// Handles a device-online message. Subscribers always get the online-state refresh. The
        /// log line and the alarm are added only when the device is in DeviceManager's cache,
        /// because both need its name and last known GPS.
        /// </summary>
        private static void DoDevOnline(JObject jObj)
        {
            var devId = jObj.GetToken<string>("$.DevIDNO");
            var devTime = jObj.GetToken<string>("$.DevTime");
            var devVers = jObj.GetToken<string>("$.DevVers");
            var simCard = jObj.GetToken<string>("$.SIMCard");
            var ressSubNum = jObj.GetToken<int>("$.RESSSubNum");
            var ressCodeLen = jObj.GetToken<int>("$.RESSCodeLen");
            var ressCodes = jObj.GetToken<int>("$.RESSCodes");

            // StateChanged is set so that receivers of both events below treat this as a
            // transition and not a periodic report.
            var onlineData = new VehicleOnlineParam
            {
                DevId = devId,
                Online = true,
                StateChanged = true
            };

            // GetDevice may return nothing for an unregistered id; the IsNotNull guard keeps dev
            // from being dereferenced in that case.
            var dev = DeviceManager.Instance.GetDevice(devId);
            if (dev.IsNotNull())
            {
                // The log line is stamped with local receive time, while the alarm below uses the
                // device's own DevTime.
                var log = new EventLogModel
                {
                    EventTime = DateTime.Now,
                    EventContent = dev.DevNameID + " " + ResourceHelper.FindKey(ResKey.Online)
                };

                _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(log);

                // Location is the formatted "lat,lng" pair when IsValidPosition accepts the cached
                // point and the localized invalid text otherwise. Lat_lng is always formatted, so
                // it carries numbers even for an invalid point. The f6 format gives six decimals,
                // for example 31.230416,121.473701.
                var param = new AddVehicleAlarmEventParam()
                {
                    AlarmGuid = Guid.NewGuid().ToString(),
                    DevId = devId,
                    DevName = dev.DevName,
                    AlarmTime = devTime.ToDateTime().ToString("yyyy-MM-dd HH:mm:ss"),
                    Location = dev.ExtVehiGps.Lng.IsValidPosition(dev.ExtVehiGps.Lat) ? string.Format("{0:f6},{1:f6}", dev.ExtVehiGps.Lat, dev.ExtVehiGps.Lng) : ResourceHelper.FindKey(ResKey.InValid),
                    Latitude = dev.ExtVehiGps.Lat,
                    Longitude = dev.ExtVehiGps.Lng,
                    Lat_lng = string.Format("{0:f6},{1:f6}", dev.ExtVehiGps.Lat, dev.ExtVehiGps.Lng),
                    AlarmType = ResourceHelper.FindKey(ResKey.AlarmTypeDevOnline),
                    AlarmContent = string.Empty,
                    DevAlarmType = 17,    //辅助报警为终端上下线
                    IsJtDevAlarm = false,
                    IsStart = false,
                    AlarmId = devTime.ToDateTime().GetTimeStamp() + 17
                };
                // Published after the log event, so monitors see the log line before the alarm
                // entry.
                _eventAggregator.GetEvent<AddVehicleAlarmEvent>().Publish(param);
            }

            // The refresh event takes a list, so the single state is wrapped in a one-item list;
            // the cache update then receives the same object.
            _eventAggregator.GetEvent<RefreshVehicleOnlineInfoEvent>().Publish(new List<VehicleOnlineParam> { onlineData });
            _eventAggregator.GetEvent<UpdateVehicleOnlineStatusCacheEvent>().Publish(onlineData);
        }

        /// <summary>
        /// Mirror of DoDevOnline for a device going offline. It uses Online = false, the Offline
        /// and AlarmTypeDisonline texts and the alarm code 67 in place of 17; the rest of the flow
        /// and the event order are the same.
        /// </summary>
        private static void DoDevOffline(JObject jObj)
        {
            var devId = jObj.GetToken<string>("$.DevIDNO");
            var devTime = jObj.GetToken<string>("$.DevTime");
            var devVers = jObj.GetToken<string>("$.DevVers");

            var onlineData = new VehicleOnlineParam
            {
                DevId = devId,
                Online = false,
                StateChanged = true
            };

            // Unknown devices still get the offline refresh below, but no log line or alarm.
            var dev = DeviceManager.Instance.GetDevice(devId);
            if (dev.IsNotNull())
            {
                var log = new EventLogModel
                {
                    EventTime = DateTime.Now,
                    EventContent = dev.DevNameID + " " + ResourceHelper.FindKey(ResKey.Offline)
                };
                _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(log);

                // AlarmId is the device timestamp plus 67, so an offline alarm and an online alarm
                // for the same second get different ids (timestamp 1000 gives 1067 here and 1017
                // in DoDevOnline).
                var param = new AddVehicleAlarmEventParam()
                {
                    AlarmGuid = Guid.NewGuid().ToString(),
                    DevId = devId,
                    DevName = dev.DevName,
                    AlarmTime = devTime.ToDateTime().ToString("yyyy-MM-dd HH:mm:ss"),
                    Location = dev.ExtVehiGps.Lng.IsValidPosition(dev.ExtVehiGps.Lat) ? string.Format("{0:f6},{1:f6}", dev.ExtVehiGps.Lat, dev.ExtVehiGps.Lng) : ResourceHelper.FindKey(ResKey.InValid),
                    Latitude = dev.ExtVehiGps.Lat,
                    Longitude = dev.ExtVehiGps.Lng,
                    Lat_lng = string.Format("{0:f6},{1:f6}", dev.ExtVehiGps.Lat, dev.ExtVehiGps.Lng),
                    AlarmType = ResourceHelper.FindKey(ResKey.AlarmTypeDisonline),
                    AlarmContent = string.Empty,
                    DevAlarmType = 67,   //辅助报警为终端离线
                    IsJtDevAlarm = false,
                    IsStart = false,
                    AlarmId = devTime.ToDateTime().GetTimeStamp() + 67
                };
                _eventAggregator.GetEvent<AddVehicleAlarmEvent>().Publish(param);
            }

            // Same pair of events, and same order, as the online handler.
            _eventAggregator.GetEvent<RefreshVehicleOnlineInfoEvent>().Publish(new List<VehicleOnlineParam> { onlineData });
            _eventAggregator.GetEvent<UpdateVehicleOnlineStatusCacheEvent>().Publish(onlineData);
        }

        /// <summary>
        /// Builds one ExVehicleGpsModel from a GPS message and publishes it. The order matters: the
        /// last valid position is first seeded from the device cache. DATAInfos, PosAlarmInfo and
        /// LocationData then each overwrite GpsValid, Lat and Lng when present, so the last section
        /// present wins. Only DATAInfos and LocationData move LastValidLat and LastValidLng
        /// forward. Each optional section that is missing leaves its text field empty, or at the
        /// value returned for null input.
        /// </summary>
        private static void DoDevGps(JObject jObj)
        {
            // Header fields are read from the top level of the message; DevTime is converted with
            // ToNormalDateTime before it is stored.
            var gpsModel = new ExVehicleGpsModel
            {
                CmdType = jObj.GetToken<int>("$.CmdType"),
                DevId = jObj.GetToken<string>("$.DevIDNO"),
                DevTime = jObj.GetToken<string>("$.DevTime").ToNormalDateTime(),
                DevType = jObj.GetToken<int>("$.DevType"),
                DevVersion = jObj.GetToken<string>("$.DevVers")
            };
            // Starts the model from the cached last valid point, so a message without a usable fix
            // still carries the previous good position.
            var dev = DeviceManager.Instance.GetDevice(gpsModel.DevId);
            // The cached point is copied only when it passes IsValidPosition; otherwise LastValid
            // stays at the model's default.
            if (dev.IsNotNull() && dev.ExtVehiGps.LastValidLng.IsValidPosition(dev.ExtVehiGps.LastValidLat))
            {
                gpsModel.LastValidLat = dev.ExtVehiGps.LastValidLat;
                gpsModel.LastValidLng = dev.ExtVehiGps.LastValidLng;
            }

            // The null-conditional keeps a missing OBDInfos section from throwing; GetObdStatus
            // then receives null and returns the join of an empty list.
            var obd = jObj.SelectToken("OBDInfos")?.ToObject<TboxObdJsonModel>();
            gpsModel.ObdStatus = GetObdStatus(obd);

            // DATAInfos carries both the engine data and a position, so it feeds DataInfo as well
            // as GpsValid, Lat, Lng, Speed and LocationData.
            var dataInfo = jObj.SelectToken("DATAInfos")?.ToObject<TboxDataInfoJsonModel>();
            if (null != dataInfo)
            {
                gpsModel.DataInfo = GetDataInfoStatus(dataInfo);
                // Bit 0 of PosStatus clear means the fix is valid; a set bit marks the position
                // invalid.
                gpsModel.GpsValid = (dataInfo.PosStatus & 0x0001) == 0;
                // Coordinates arrive as integers in units of 1e-05 degree, so 12147370 becomes
                // 121.4737.
                gpsModel.Lng = dataInfo.Lon * 1e-05;
                gpsModel.Lat = dataInfo.Lat * 1e-05;
                // Speed is in units of 1/256 km/h: 6400 / 256 = 25, shown as "25.000km/h" by the
                // F3 format. 0xFFFF is the sentinel and yields the invalid text instead.
                double speed = dataInfo.Speed * 1.0 / 256;
                gpsModel.Speed = dataInfo.Speed == 0xFFFF ? ResourceHelper.FindKey("InValid") :  string.Format("{0:F3}km/h", speed);
                // Same PosStatus and raw coordinates as above, turned into a hemisphere-prefixed
                // text by GetPosStatus.
                gpsModel.LocationData = GetPosStatus(dataInfo.PosStatus, dataInfo.Lon, dataInfo.Lat);
                // The last valid point moves forward only when the fix bit says valid and
                // IsValidPosition also accepts the coordinates.
                if (gpsModel.GpsValid && gpsModel.Lng.IsValidPosition(gpsModel.Lat))
                {
                    gpsModel.LastValidLat = gpsModel.Lat;
                    gpsModel.LastValidLng = gpsModel.Lng;
                }
            }

            // Both sections are optional children of ExtendData; a missing one leaves its text
            // empty through the helpers' null checks.
            var extendInfo = jObj.SelectToken("ExtendData.ExtendInfo")?.ToObject<TboxExtendInfoJsonModel>();
            gpsModel.ExtendInfo = GetExtendInfoStatus(extendInfo);

            var shangHaiLandMark = jObj.SelectToken("ExtendData.SHLandmark")?.ToObject<TboxSHLandmarkJsonModel>();
            gpsModel.ShangHaiLandMark = GetShangHaiLandMarkInfo(shangHaiLandMark);

            // Kept as a raw JToken because GetPosAlarmInfo picks fields by AlarmType. Besides
            // returning text, it also writes GpsValid, Lat, Lng and Direction into gpsModel for
            // some alarm types.
            var posAlarmData = jObj.SelectToken("PosAlarmInfo");
            if (null != posAlarmData)
            {
                gpsModel.AlarmInfo = GetPosAlarmInfo(posAlarmData, gpsModel);
            }

            // The vehicle, fuel-cell and engine helpers each return an empty string for a null
            // section.
            var vehiData = jObj.SelectToken("VehicleData")?.ToObject<TboxVehicleDataJsonModel>();
            gpsModel.VehicleData = GetVehicleDataInfo(vehiData);

            var driveMotorData = jObj.SelectToken("DriveMotorData");
            if (null != driveMotorData)
            {
                var motorList = driveMotorData.SelectToken("DriveMotorList")?.ToObject<List<TboxDriveMotorJsonModel>>();
            }

            var fuelCellData = jObj.SelectToken("FuelCelData")?.ToObject<TboxFuelCelDataJsonModel>();
            gpsModel.FuelCellData = GetFuelCellInfo(fuelCellData);

            var engineData = jObj.SelectToken("EngineData")?.ToObject<TboxEngineDataJsonModel>();
            gpsModel.EngineData = GetEngineDataInfo(engineData);

            // LocationData is read after DATAInfos and PosAlarmInfo, so when it is present its
            // position replaces theirs in the published model.
            var locationData = jObj.SelectToken("LocationData")?.ToObject<TboxLocationDataJsonModel>();
            if (null != locationData)
            {
                // Same rule as for DATAInfos: bit 0 clear means valid and coordinates are scaled
                // by 1e-05.
                gpsModel.GpsValid = (locationData.PosStatus & 0x0001) == 0;
                gpsModel.Lng = locationData.Lon * 1e-05;
                gpsModel.Lat = locationData.Lat * 1e-05;
                gpsModel.LocationData = GetPosStatus(locationData.PosStatus, locationData.Lon, locationData.Lat);
                if (gpsModel.GpsValid && gpsModel.Lng.IsValidPosition(gpsModel.Lat))
                {
                    gpsModel.LastValidLat = gpsModel.Lat;
                    gpsModel.LastValidLng = gpsModel.Lng;
                }
            }

            var extremeValueData = jObj.SelectToken("ExtreValueData")?.ToObject<TboxExtreValueDataJsonModel>();
            var alarmData = jObj.SelectToken("AlarmData")?.ToObject<TboxAlarmDataJsonModel>();

            var resdVoltageData = jObj.SelectToken("RESDVoltageData");
            if (null != resdVoltageData)
            {
                List<TboxRESDSSInfoJsonModel> resdssInfos = resdVoltageData.SelectToken("RESDSSInfos")?.ToObject<List<TboxRESDSSInfoJsonModel>>();
            }
            var resdTemperData = jObj.SelectToken("RESDTemperData");
            if (null != resdTemperData)
            {
                List<TboxRESDSSTempsJsonModel> resdssTemps = resdTemperData.SelectToken("RESDSSTemps")?.ToObject<List<TboxRESDSSTempsJsonModel>>();
            }

            // The fully assembled model is the only output of this handler; receivers get the same
            // object that the sections above filled in.
            _eventAggregator.GetEvent<NotifyExGpsChangedEvent>().Publish(gpsModel);
        }

        /// <summary>
        /// Forwards a parameter report unchanged. The whole JObject travels as JsonParams so
        /// receivers can read any field, and UniqueNO is passed as QueryToken so a reply can be
        /// matched to the request that asked for it.
        /// </summary>
        private static void DoDevParams(JObject jObj)
        {
            var devId = jObj.GetToken<string>("$.DevIDNO");
            var queryToken = jObj.GetToken<string>("$.UniqueNO");
            var cmdType = jObj.GetToken<int>("$.CmdType");
            // CmdType and SrcCmdType both carry the message's own CmdType, which tells receivers
            // this is a parameter report and not a reply to a command.
            var param = new ReceivedTboxParamEventParam
            {
                CmdType = cmdType,
                SrcCmdType = cmdType,
                DevId = devId,
                QueryToken = queryToken,
                JsonParams = jObj
            };
            _eventAggregator.GetEvent<ReceivedTboxParamsEvent>().Publish(param);
        }

        /// <summary>
        /// Turns a generic command response into a ReceivedTboxParamEventParam. CmdType is always
        /// CommonResponse, and SrcCmd tells which request is being answered. Result is read from
        /// CmdResp.Result and passed on unchanged for receivers to interpret.
        /// </summary>
        private static void DoDevCommon(JObject jObj)
        {
            var devId = jObj.GetToken<string>("$.DevIDNO");
            var srcCmd = jObj.GetToken<int>("$.SrcCmd");
            var result = jObj.GetToken<int>("$.CmdResp.Result");
            var queryToken = jObj.GetToken<string>("$.UniqueNO");
            // Only query, set and vehicle-control responses are forwarded; a response to any other
            // command is dropped without an event.
            switch (srcCmd)
            {
                case TBoxCmdType.QueryDevParams:
                    var queryParam = new ReceivedTboxParamEventParam
                    {
                        CmdType = TBoxCmdType.CommonResponse,
                        SrcCmdType = srcCmd,
                        DevId = devId,
                        Result = result,
                        QueryToken = queryToken
                    };
                    _eventAggregator.GetEvent<ReceivedTboxParamsEvent>()
                        .Publish(queryParam);
                    break;

                case TBoxCmdType.SetDevParams:
                    var setParam = new ReceivedTboxParamEventParam
                    {
                        CmdType = TBoxCmdType.CommonResponse,
                        SrcCmdType = srcCmd,
                        DevId = devId,
                        Result = result,
                        QueryToken = queryToken
                    };
                    _eventAggregator.GetEvent<ReceivedTboxParamsEvent>()
                        .Publish(setParam);
                    break;

                // A vehicle-control reply is published without QueryToken, so receivers see the
                // type's default there and cannot match it by UniqueNO.
                case TBoxCmdType.VehiControl:
                    var ctlParam = new ReceivedTboxParamEventParam
                    {
                        CmdType = TBoxCmdType.CommonResponse,
                        SrcCmdType = srcCmd,
                        DevId = devId,
                        Result = result
                    };
                    _eventAggregator.GetEvent<ReceivedTboxParamsEvent>()
                        .Publish(ctlParam);
                    break;
            }
        }

        #region obd

        /// <summary>
        /// Joins the OBD fields into one comma-separated description in a fixed order: protocol,
        /// MIL, support, readiness, VIN, software id, CVN, fault count and, when present, fault
        /// codes. With null input the result is the join of an empty list.
        /// </summary>
        private static string GetObdStatus(TboxObdJsonModel obd)
        {
            var status = new List<string>();
            if (null != obd)
            {
                // Each code helper returns an empty string for a code it does not list, and that
                // empty entry is still added, so positions in the joined text stay fixed.
                status.Add(GetObdDiagnoseProtocolTypeDesc(obd.DiagProtc));
                status.Add(GetObdMilStatus(obd.MilStatus));
                status.Add(GetObdSupportStatus(obd.SupptStatus));
                status.Add(GetObdDiagnoseReadyStatus(obd.ReadyStatus));
                status.Add(ResourceHelper.FindKey(ResKey.ObdVinCode) + obd.VinCode);
                status.Add(ResourceHelper.FindKey(ResKey.ObdSoftIdNum) + obd.SoftIdNum);
                status.Add(ResourceHelper.FindKey(ResKey.ObdCvnCode) + obd.CvnCode);
                status.Add(GetObdTotalFaultDesc(obd.TotalFaults));
                // 0xFE is the invalid marker for the fault count; in that case the code list is
                // not decoded at all.
                if (obd.TotalFaults != 0xFE)
                {
                    status.Add(GetObdFaultCodeList(obd.FaultInfoList));
                }
            }
            return status.JoinTogether(',');
        }

        /// <summary>
        /// Maps the diagnostic protocol code: 0, 1 and 2 each have their own text, 0xFE gives the
        /// invalid text, and any other value gives an empty string.
        /// </summary>
        private static string GetObdDiagnoseProtocolTypeDesc(int protocolType)
        {
            var desc = string.Empty;
            switch (protocolType)
            {
                case 0x00:
                    desc = ResourceHelper.FindKey(ResKey.ObdDiagnoseProtocolType0);
                    break;

                case 0x01:
                    desc = ResourceHelper.FindKey(ResKey.ObdDiagnoseProtocolType1);
                    break;

                case 0x02:
                    desc = ResourceHelper.FindKey(ResKey.ObdDiagnoseProtocolType2);
                    break;

                case 0xFE:
                    desc = ResourceHelper.FindKey(ResKey.InValid);
                    break;
            }
            return desc;
        }

        /// <summary>
        /// Maps the MIL lamp code: 0 and 1 have texts, 0xFE is invalid, and any other value gives
        /// an empty string.
        /// </summary>
        private static string GetObdMilStatus(int milState)
        {
            var desc = string.Empty;
            switch (milState)
            {
                case 0x00:
                    desc = ResourceHelper.FindKey(ResKey.ObdMilStatusType0);
                    break;

                case 0x01:
                    desc = ResourceHelper.FindKey(ResKey.ObdMilStatusType1);
                    break;

                case 0xFE:
                    desc = ResourceHelper.FindKey(ResKey.InValid);
                    break;
            }
            return desc;
        }

        /// <summary>
        /// Tests bits 0 to 15 of the support word through the Bit extension, adding the text for
        /// bit n under key ObdDiagnoseSupportBit(n+1). For example, a word with bits 0 and 3 set
        /// yields the Bit1 and Bit4 texts, in that order.
        /// </summary>
        private static string GetObdSupportStatus(int supportState)
        {
            var status = new List<string>();

            if (supportState.Bit(0))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit1));
            }

            if (supportState.Bit(1))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit2));
            }

            if (supportState.Bit(2))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit3));
            }

            if (supportState.Bit(3))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit4));
            }

            if (supportState.Bit(4))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit5));
            }

            if (supportState.Bit(5))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit6));
            }

            if (supportState.Bit(6))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit7));
            }

            if (supportState.Bit(7))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit8));
            }

            if (supportState.Bit(8))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit9));
            }

            if (supportState.Bit(9))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit10));
            }

            if (supportState.Bit(10))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit11));
            }

            if (supportState.Bit(11))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit12));
            }

            if (supportState.Bit(12))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit13));
            }

            if (supportState.Bit(13))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit14));
            }

            if (supportState.Bit(14))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit15));
            }

            if (supportState.Bit(15))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit16));
            }

            // With no bit set, the result is the ObdSupport text on its own; when any bit is set,
            // the joined texts are returned without that prefix.
            var desc = status.JoinTogether(',');
            if (string.IsNullOrEmpty(desc))
            {
                desc = ResourceHelper.FindKey(ResKey.ObdSupport) + desc;
            }

            return desc;
        }

        /// <summary>
        /// Same 16-bit walk as GetObdSupportStatus and the same ObdDiagnoseSupportBit texts,
        /// applied to the readiness word; with no bit set, the ObdTestComplete text is returned.
        /// </summary>
        private static string GetObdDiagnoseReadyStatus(int readyState)
        {
            var status = new List<string>();

            if (readyState.Bit(0))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit1));
            }

            if (readyState.Bit(1))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit2));
            }

            if (readyState.Bit(2))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit3));
            }

            if (readyState.Bit(3))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit4));
            }

            if (readyState.Bit(4))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit5));
            }

            if (readyState.Bit(5))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit6));
            }

            if (readyState.Bit(6))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit7));
            }

            if (readyState.Bit(7))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit8));
            }

            if (readyState.Bit(8))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit9));
            }

            if (readyState.Bit(9))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit10));
            }

            if (readyState.Bit(10))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit11));
            }

            if (readyState.Bit(11))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit12));
            }

            if (readyState.Bit(12))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit13));
            }

            if (readyState.Bit(13))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit14));
            }

            if (readyState.Bit(14))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit15));
            }

            if (readyState.Bit(15))
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdDiagnoseSupportBit16));
            }

            var desc = status.JoinTogether(',');
            if (string.IsNullOrEmpty(desc))
            {
                desc = ResourceHelper.FindKey(ResKey.ObdTestComplete) + desc;
            }

            return desc;
        }

        /// <summary>
        /// Prefixes the count with the ObdTotalFaults text; 0xFE shows the invalid text in place of
        /// a number, so 3 gives the label followed by "3".
        /// </summary>
        private static string GetObdTotalFaultDesc(int totalFault)
        {
            var count = totalFault == 0xFE ? ResourceHelper.FindKey(ResKey.InValid) : totalFault.ToString();
            return ResourceHelper.FindKey(ResKey.ObdTotalFaults) + count;
        }

        /// <summary>
        /// Decodes the fault string with StringToHex and then reads it four bytes at a time, each
        /// group becoming one Int32 code printed in decimal. The byte count must be a multiple of
        /// four, because BitConverter.ToInt32 throws when fewer than four bytes remain at the
        /// index.
        /// </summary>
        private static string GetObdFaultCodeList(string codeStr)
        {
            var codeList = new List<string>();
            var bytes = codeStr.StringToHex();
            for (var i = 0; i < bytes.Length; i = i + 4)
            {
                // BitConverter reads in the machine's byte order, which is little-endian on
                // ordinary Windows hardware, so the first byte of each group is the least
                // significant.
                var code = BitConverter.ToInt32(bytes, i);
                codeList.Add(code.ToString());
            }

            return ResourceHelper.FindKey(ResKey.ObdTotalFaults) + codeList.JoinTogether(',');
        }

        #endregion

        #region dataInfos

        /// <summary>
        /// Builds the engine-data description: each field is scaled by ConvertData with its own
        /// offset, factor, unit and sentinel, then prefixed with its label. The order of the
        /// entries is the order of the Add calls.
        /// </summary>
        private static string GetDataInfoStatus(TboxDataInfoJsonModel dataInfo)
        {
            var status = new List<string>();

            if (null != dataInfo)
            {
                // 0.00390625 is 1/256, the same scale DoDevGps uses for the Speed property, so raw
                // 6400 gives 25km/h here too.
                status.Add(ResourceHelper.FindKey(ResKey.ObdSpeed) + ConvertData(dataInfo.Speed, 0, 0.00390625, "km/h", 0xFFFF));   //速度
                // Half-kPa steps: raw 200 gives 100kPa; 0xFF is the invalid marker for this
                // one-byte field.
                status.Add(ResourceHelper.FindKey(ResKey.ObdAtmPressure) + ConvertData(dataInfo.AtmPressure, 0, 0.5, "kPa", 0xFF)); //大气压力
                // Torque fields are offset by -125, so raw 150 gives 25％ and raw 100 gives -25％.
                status.Add(ResourceHelper.FindKey(ResKey.ObdEngineOutTorque) + ConvertData(dataInfo.EngineOutTorque, -125, 1.0, "％", 0xFF));   //输出扭矩
                status.Add(ResourceHelper.FindKey(ResKey.ObdFrictionTorque) + ConvertData(dataInfo.FrictionTorque, -125, 1.0, "％", 0xFF));   //摩擦扭矩
                status.Add(ResourceHelper.FindKey(ResKey.ObdRotateSpeed) + ConvertData(dataInfo.RotateSpeed, 0, 0.125, "rpm", 0xFFFF));//转速
                status.Add(ResourceHelper.FindKey(ResKey.ObdFuelFlow) + ConvertData(dataInfo.FuelFlow, 0, 0.05, "L/h", 0xFFFF));    //燃料流量
                status.Add(ResourceHelper.FindKey(ResKey.ObdScrUpNoxValue) + ConvertData(dataInfo.SCRUpNOxValue, -200, 0.05, "ppm", 0xFFFF));    //SCR上游NOX值
                status.Add(ResourceHelper.FindKey(ResKey.ObdScrDownNoxValue) + ConvertData(dataInfo.SCRDownNoxValue, -200, 0.05, "ppm", 0xFFFF));//SCR下游NOX值
                status.Add(ResourceHelper.FindKey(ResKey.ObdReagentResid) + ConvertData(dataInfo.ReagentResid, 0, 0.4, "％", 0xFF));      //试剂余量
                status.Add(ResourceHelper.FindKey(ResKey.ObdAirIntake) + ConvertData(dataInfo.AirIntake, 0, 0.05, "kg/h", 0xFFFF));//进气量
                // 1/32 degree steps with a -273 offset: raw 16000 gives 500 - 273 = 227degC.
                status.Add(ResourceHelper.FindKey(ResKey.ObdScrInletTemp) + ConvertData(dataInfo.SCRInletTemp, -273, 0.03125, "degC", 0xFFFF));  //SCR入口温度
                status.Add(ResourceHelper.FindKey(ResKey.ObdScrOutletTemp) + ConvertData(dataInfo.SCROutletTemp, -273, 0.03125, "degC", 0xFFFF));  //SCR出口温度
                status.Add(ResourceHelper.FindKey(ResKey.ObdDpfDiffPressure) + ConvertData(dataInfo.DPFDiffPressure, 0, 0.1, "kPa", 0xFFFF));    //DPF压差
                // A one-degree step with a -40 offset: raw 130 gives 90degC.
                status.Add(ResourceHelper.FindKey(ResKey.ObdCoolantTemp) + ConvertData(dataInfo.CollantTemp, -40, 1.0, "degC", 0xFFFF));    //冷却温度
                status.Add(ResourceHelper.FindKey(ResKey.ObdTankLevel) + ConvertData(dataInfo.TankLevel, 0, 0.4, "％", 0xFF));    //油槽液位
                // Unlike the other entries, position goes through GetPosStatus, so it reads as
                // hemisphere-prefixed coordinates or the invalid-position text.
                status.Add(ResourceHelper.FindKey(ResKey.ObdPosStatus) + GetPosStatus(dataInfo.PosStatus, dataInfo.Lon, dataInfo.Lat));    //定位状态
                // A 32-bit field: its all-ones sentinel only matches because ConvertData casts to
                // uint before comparing.
                status.Add(ResourceHelper.FindKey(ResKey.ObdTotalMile) + ConvertData(dataInfo.TotalMile, 0, 0.1, "km", 0xFFFFFFFF));  //总里程
            }

            return status.JoinTogether(',');
        }

        /// <summary>
        /// Shared scaling rule: the value is data × precision + offset, unless data equals the
        /// sentinel. For example, Speed 6400 × 0.00390625 gives 25km/h, and 0xFFFF gives the
        /// invalid text. The sentinel check runs on the raw value read as unsigned, before any
        /// scaling, so a 32-bit field's all-ones value (-1 in the int) matches 0xFFFFFFFF.
        /// </summary>
        public static string ConvertData(int data, int offset, double precision, string unit, long invalidValue)
        {
            string desc;
            // Both sides are widened to long, so a negative data can only match the 0xFFFFFFFF
            // sentinel; -1 becomes 4294967295 and never equals 0xFF or 0xFFFF.
            if ((uint)data == invalidValue)
            {
                desc = ResourceHelper.FindKey(ResKey.InValid);
            }
            else
            {
                // The offset is added after scaling, so it is in display units: 130 × 1.0 + (-40)
                // = 90.
                var value = data * precision + offset;
                // The double is printed with its default ToString and no fixed decimals, so the
                // text can show the full binary value of a scaled number.
                desc = $"{value}{unit}";
            }
            return desc;
        }

        /// <summary>
        /// Describes a fix as "latitude,longitude" with hemisphere labels when bit 0 of posStatus
        /// is clear, or as the ObdPosInvalid text otherwise. The raw values are in 1e-05 degree
        /// units and go through ConvertData with the 32-bit sentinel.
        /// </summary>
        private static string GetPosStatus(int posStatus, int lng, int lat)
        {
            var status = new List<string>();

            // Bit 0 set marks the fix invalid, matching the & 0x0001 test in DoDevGps.
            var posValid = !posStatus.Bit(0);
            if (posValid)
            {
                var lngStr = ConvertData(lng, 0, 1e-05, "°", 0xFFFFFFFF);
                var latStr = ConvertData(lat, 0, 1e-05, "°", 0xFFFFFFFF);
                // Bit 1 picks south over north and bit 2 picks west over east. The sign of the raw
                // value is not used, so 3123041 with bit 1 set reads as south 31.23041°.
                latStr = ResourceHelper.FindKey(posStatus.Bit(1) ? ResKey.ObdLatSouth : ResKey.ObdLatNorth) + latStr;
                lngStr = ResourceHelper.FindKey(posStatus.Bit(2) ? ResKey.ObdLonWest : ResKey.ObdLonEast) + lngStr;
                status.Add($"{latStr},{lngStr}");
            }
            else
            {
                // The null-coalesce makes sure an empty string, not null, is added when the
                // resource key is not found.
                status.Add(ResourceHelper.FindKey(ResKey.ObdPosInvalid) ?? "");
            }
            return status.JoinTogether(',');
        }

        #endregion

        #region extendInfos

        /// <summary>
        /// Joins engine type, vehicle type, vehicle model, software version and part number, in
        /// that order. Unmatched codes contribute an empty entry, and the two strings are added as
        /// they arrive.
        /// </summary>
        private static string GetExtendInfoStatus(TboxExtendInfoJsonModel extendInfo)
        {
            var status = new List<string>();

            if (null != extendInfo)
            {
                status.Add(GetEngineTypeDesc(extendInfo.EngineType));
                status.Add(GetVehiTypeDesc(extendInfo.VehicleType));
                status.Add(GetVehiModelDesc(extendInfo.VehicleModel));
                status.Add(extendInfo.TerminalSWVers);
                status.Add(extendInfo.PartIDNum);
            }
            return status.JoinTogether(',');
        }

        /// <summary>
        /// Codes 1 and 2 have texts; any other engine type gives an empty string.
        /// </summary>
        private static string GetEngineTypeDesc(int engineType)
        {
            var desc = string.Empty;
            switch (engineType)
            {
                case 0x01:
                    desc = ResourceHelper.FindKey(ResKey.ExtendEngineType1);
                    break;

                case 0x02:
                    desc = ResourceHelper.FindKey(ResKey.ExtendEngineType2);
                    break;
            }
            return desc;
        }

        /// <summary>
        /// Codes 1 and 2 have texts; any other vehicle type gives an empty string.
        /// </summary>
        private static string GetVehiTypeDesc(int vehiType)
        {
            var desc = string.Empty;
            switch (vehiType)
            {
                case 0x01:
                    desc = ResourceHelper.FindKey(ResKey.ExtendVehiType1);
                    break;

                case 0x02:
                    desc = ResourceHelper.FindKey(ResKey.ExtendVehiType2);
                    break;
            }
            return desc;
        }

        /// <summary>
        /// Code 1 uses the X3000 resource key and code 2 uses the literal key "X5000/6000"; any
        /// other model code gives an empty string.
        /// </summary>
        private static string GetVehiModelDesc(int vehiModelType)
        {
            var desc = string.Empty;
            switch (vehiModelType)
            {
                case 0x01:
                    desc = ResourceHelper.FindKey(ResKey.X3000);
                    break;

                case 0x02:
                    desc = ResourceHelper.FindKey("X5000/6000");
                    break;
            }
            return desc;
        }

        #endregion

        #region shandhai landmark

        /// <summary>
        /// Builds the landmark description, one labelled entry per field and each scaled by
        /// ConvertData. The sentinel width follows the field's size: 0xFF for one byte, 0xFFFF for
        /// two and 0xFFFFFFFF for four.
        /// </summary>
        private static string GetShangHaiLandMarkInfo(TboxSHLandmarkJsonModel landMark)
        {
            var status = new List<string>();

            if (null != landMark)
            {
                status.Add(ResourceHelper.FindKey(ResKey.ObdEngTorqueMode) + GetTorqueModeDesc(landMark.EngTorqueMode));//发动机扭矩模式
                status.Add(ResourceHelper.FindKey(ResKey.ObdAcceleratorPedal) + ConvertData(landMark.AcceleratorPedal, 0, 0.4, "％", 0xFF));   //踏板开度
                // Half-litre steps: raw 200 gives 100L.
                status.Add(ResourceHelper.FindKey(ResKey.ObdTotalUseFuel) + ConvertData(landMark.TotalUseFuel, 0, 0.5, "L", 0xFFFFFFFF));  //总计燃料用量
                // A -40 offset with one-degree steps: raw 65 gives 25℃; 0xFF shows the invalid
                // text.
                status.Add(ResourceHelper.FindKey(ResKey.ObdUreaTankTemp) + ConvertData(landMark.UreaTankTemp, -40, 1.0, "℃", 0xFF));  //尿素罐温度
                status.Add(ResourceHelper.FindKey(ResKey.ObdActualUreaInjVol) + ConvertData(landMark.ActualUreaInjVol, 0, 0.01, "ml", 0xFFFFFFFF));  //实际尿素注入量
                status.Add(ResourceHelper.FindKey(ResKey.ObdTotalUseUrea) + ConvertData(landMark.TotalUseUrea, 0, 1.0, "g", 0xFFFFFFFF));    //总使用尿素
                status.Add(ResourceHelper.FindKey(ResKey.ObdDPFExhaustTemp) + ConvertData(landMark.DPFExhaustTemp, -273, 0.031255, "℃", 0xFFFF));    //DPF出口温度

            }
            return status.JoinTogether(',');
        }

        /// <summary>
        /// Codes 0 to 3 and 9 map to the resource keys ObdEngTorqueMode0 to 3 and
        /// ObdEngTorqueMode9; any other code gives an empty string.
        /// </summary>
        private static string GetTorqueModeDesc(int torqueMode)
        {
            var desc = string.Empty;
            switch (torqueMode)
            {
                case 0x00:
                    desc = ResourceHelper.FindKey("ObdEngTorqueMode0");
                    break;

                case 0x01:
                    desc = ResourceHelper.FindKey("ObdEngTorqueMode1");
                    break;

                case 0x02:
                    desc = ResourceHelper.FindKey("ObdEngTorqueMode2");
                    break;

                case 0x03:
                    desc = ResourceHelper.FindKey("ObdEngTorqueMode3");
                    break;

                case 0x09:
                    desc = ResourceHelper.FindKey("ObdEngTorqueMode9");
                    break;
            }
            return desc;
        }

        #endregion

        #region posAlarm

        /// <summary>
        /// Returns the text for one position alarm and, for the position and dismantling types,
        /// also writes the fix into gps. Because DoDevGps calls it after DATAInfos, these writes
        /// replace the DATAInfos position but not LastValidLat or LastValidLng. An AlarmType not
        /// handled here returns an empty string and leaves gps unchanged.
        /// </summary>
        private static string GetPosAlarmInfo(JToken pos, ExVehicleGpsModel gps)
        {
            var alarmInfo = string.Empty;
            // gps is checked but pos is not; DoDevGps only calls this after confirming
            // PosAlarmInfo exists.
            if (null == gps)
            {
                return alarmInfo;
            }
            var alarmType = pos.GetToken<int>("$.AlarmType");

            if (alarmType == JsonPosAlarmTag.POS_INFO)//定位信息
            {
                var posStatus = pos.GetToken<int>("$.AlarmInfo.PosStatus");
                var direction = pos.GetToken<uint>("$.AlarmInfo.Direction");
                var lng = pos.GetToken<int>("$.AlarmInfo.Lon");
                var lat = pos.GetToken<int>("$.AlarmInfo.Lat");
                // The text is the GetPosStatus description followed by the direction formatted by
                // FormatGpsDirection.
                alarmInfo = GetPosStatus(posStatus, lng, lat) + "," + direction.FormatGpsDirection();

                // Same validity bit and 1e-05 scaling as DoDevGps, applied to the alarm's own
                // coordinates; Direction is stored as read.
                gps.GpsValid = (posStatus & 0x0001) == 0;
                gps.Lng = lng * 1e-05;
                gps.Lat = lat * 1e-05;
                gps.Direction = direction;
            }
            else if (alarmType == JsonPosAlarmTag.VEHICLE_DISMANTLING)//车辆拆卸
            {
                // The dismantling alarm shows its time and position inside parentheses after the
                // removal-alarm label, and the time is printed as yyyy-MM-dd HH:mm:ss.
                var dismantleTime = pos.GetToken<string>("$.AlarmInfo.DemolishTime").ToNormalDateTime();
                var posStatus = pos.GetToken<int>("$.AlarmInfo.PosStatus");
                var lng = pos.GetToken<int>("$.AlarmInfo.Lon");
                var lat = pos.GetToken<int>("$.AlarmInfo.Lat");

                gps.GpsValid = (posStatus & 0x0001) == 0;
                gps.Lng = lng * 1e-05;
                gps.Lat = lat * 1e-05;

                var posDesc = GetPosStatus(posStatus, lng, lat);
                alarmInfo = $"{ResourceHelper.FindKey(ResKey.ObdVehiRemovalAlarm)}({dismantleTime:yyyy-MM-dd HH:mm:ss},{posDesc})";
            }
            else if (alarmType == JsonPosAlarmTag.T15)//T15状态
            {
                // Only status 1 counts as enabled; every other value, including a missing or
                // unexpected one, shows the Disable text.
                var switchStatus = pos.GetToken<int>("$.AlarmInfo.Status") == 0x01 ? ResourceHelper.FindKey(ResKey.Enable) : ResourceHelper.FindKey(ResKey.Disable);
                alarmInfo = ResourceHelper.FindKey(ResKey.ObdT15State) + switchStatus;
            }

            return alarmInfo;
        }

        #endregion

        #region VehicleData

        /// <summary>
        /// Builds the vehicle-data description in a fixed order of thirteen labelled entries. Codes
        /// go through their helpers and measured values through ConvertData; a null section gives
        /// an empty string.
        /// </summary>
        private static string GetVehicleDataInfo(TboxVehicleDataJsonModel vehicleData)
        {
            if (null == vehicleData)
            {
                return string.Empty;
            }

            // Current uses a -1000 offset with 0.1 steps, so raw 10500 gives about 50A and raw
            // 9500 about -50A; SOC is a whole percent with 0xFF as its invalid marker.
            var infoList = new List<string>
            {
                ResourceHelper.FindKey(ResKey.VehiDataStatus) + GetVehiDataStatusDesc(vehicleData.VehicleStatus),
                ResourceHelper.FindKey(ResKey.VehiDataChargeStatus) + GetVehiDataChargeStatusDesc(vehicleData.ChargeStatus),
                ResourceHelper.FindKey(ResKey.VehiDataRunningMode) + GetVehiDataRunningModeDesc(vehicleData.OperationMode),
                ResourceHelper.FindKey(ResKey.VehiDataSpeed) + ConvertData(vehicleData.Speed, 0, 0.1, "km/h", 0xFFFF),
                ResourceHelper.FindKey(ResKey.VehiDataTotalMileage) + ConvertData(vehicleData.TotalMile, 0, 0.1, "km", 0xFFFFFFFF),
                ResourceHelper.FindKey(ResKey.VehiDataTotalVoltage) + ConvertData(vehicleData.TotalVoltage, 0, 0.1, "V", 0xFFFF),
                ResourceHelper.FindKey(ResKey.VehiDataTotalElectricity) + ConvertData(vehicleData.TotalCurrents, -1000, 0.1, "A", 0xFFFF),
                ResourceHelper.FindKey(ResKey.VehiDataSOC) + ConvertData(vehicleData.Soc, 0, 1.0, "％", 0xFF),
                ResourceHelper.FindKey(ResKey.VehiDataDCStatus) + GetDcStatusDesc(vehicleData.DCDCStatus),
                ResourceHelper.FindKey(ResKey.VehiDataGear) + GetGearStatus(vehicleData.Gear),
                ResourceHelper.FindKey(ResKey.VehiDataInsulationResistance) + ConvertData(vehicleData.InsulResistance, 0, 1.0, "kΩ", 0xFFFF),
                ResourceHelper.FindKey(ResKey.VehiDataAPTValue) + ConvertData(vehicleData.APTValue, 0, 1.0, "％", 0xFF),
                ResourceHelper.FindKey(ResKey.VehiDataBrakePedalStatus) + GetBrakePedalStatus(vehicleData.BrakePedalStatus)
            };

            return infoList.JoinTogether(',');
        }

        /// <summary>
        /// Codes 1 to 3 have their own texts, 0xFE gives the abnormal text and 0xFF the invalid
        /// text; anything else gives an empty string.
        /// </summary>
        private static string GetVehiDataStatusDesc(int state)
        {
            var desc = string.Empty;
            switch (state)
            {
                case 0x01:
                    desc = ResourceHelper.FindKey(ResKey.VehiDataStatusType1);
                    break;

                case 0x02:
                    desc = ResourceHelper.FindKey(ResKey.VehiDataStatusType2);
                    break;

                case 0x03:
                    desc = ResourceHelper.FindKey(ResKey.VehiDataStatusType3);
                    break;

                case 0xFE:
                    desc = ResourceHelper.FindKey(ResKey.VehiDataStatusTypeAbnormal);
                    break;

                case 0xFF:
                    desc = ResourceHelper.FindKey(ResKey.VehiDataStatusTypeInvalid);
                    break;
            }
            return desc;
        }

        /// <summary>
        /// Codes 1 to 4 map to charge states; 0xFE and 0xFF reuse the vehicle-status abnormal and
        /// invalid texts; anything else gives an empty string.
        /// </summary>
        private static string GetVehiDataChargeStatusDesc(int chargeState)
        {
            var desc = string.Empty;
            switch (chargeState)
            {
                case 0x01:
                    desc = ResourceHelper.FindKey(ResKey.VehiDataChargeStatusType1);
                    break;

                case 0x02:
                    desc = ResourceHelper.FindKey(ResKey.VehiDataChargeStatusType2);
                    break;

                case 0x03:
                    desc = ResourceHelper.FindKey(ResKey.VehiDataChargeStatusType3);
                    break;

                case 0x04:
                    desc = ResourceHelper.FindKey(ResKey.VehiDataChargeStatusType4);
                    break;

                case 0xFE:
                    desc = ResourceHelper.FindKey(ResKey.VehiDataStatusTypeAbnormal);
                    break;

                case 0xFF:
                    desc = ResourceHelper.FindKey(ResKey.VehiDataStatusTypeInvalid);
                    break;
            }
            return desc;
        }

        /// <summary>
        /// Codes 1 to 3 are running modes; 0xFE and 0xFF reuse the shared abnormal and invalid
        /// texts.
        /// </summary>
        private static string GetVehiDataRunningModeDesc(int state)
        {
            var desc = string.Empty;
            switch (state)
            {
                case 0x01:
                    desc = ResourceHelper.FindKey(ResKey.VehiDataRunningMode1);
                    break;

                case 0x02:
                    desc = ResourceHelper.FindKey(ResKey.VehiDataRunningMode2);
                    break;

                case 0x03:
                    desc = ResourceHelper.FindKey(ResKey.VehiDataRunningMode3);
                    break;

                case 0xFE:
                    desc = ResourceHelper.FindKey(ResKey.VehiDataStatusTypeAbnormal);
                    break;

                case 0xFF:
                    desc = ResourceHelper.FindKey(ResKey.VehiDataStatusTypeInvalid);
                    break;
            }
            return desc;
        }

        /// <summary>
        /// Used for both the vehicle DC-DC state and the fuel cell's high-pressure DC-DC state: 1,
        /// 2, 0xFE and 0xFF have texts and other codes give an empty string.
        /// </summary>
        private static string GetDcStatusDesc(int state)
        {
            var desc = string.Empty;
            switch (state)
            {
                case 0x01:
                    desc = ResourceHelper.FindKey(ResKey.VehiDataDCStatus1);
                    break;

                case 0x02:
                    desc = ResourceHelper.FindKey(ResKey.VehiDataDCStatus2);
                    break;

                case 0xFE:
                    desc = ResourceHelper.FindKey(ResKey.VehiDataDCStatusAbnormal);
                    break;

                case 0xFF:
                    desc = ResourceHelper.FindKey(ResKey.VehiDataDCStatusInvalid);
                    break;
            }
            return desc;
        }

        /// <summary>
        /// Splits the gear byte into three parts, each described in turn: bit 5 drive force, bit 4
        /// brake force and the low four bits the gear.
        /// </summary>
        private static string GetGearStatus(int state)
        {
            var descList = new List<string>();

            // Shift binds tighter than &, so this is (state >> 5) & 1. For 0x31 (binary 110001),
            // bit 5 is 1 and so is bit 4, and the gear level is 1.
            var driveForceDesc = (state >> 5 & 0x01) == 0x01
                ? ResourceHelper.FindKey(ResKey.VehiDataHasDriveForce)
                : ResourceHelper.FindKey(ResKey.VehiDataHasNoDriveForce);
            descList.Add(driveForceDesc);

            var brakeForceDesc = (state >> 4 & 0x01) == 0x01
                ? ResourceHelper.FindKey(ResKey.VehiDataHasBrakeForce)
                : ResourceHelper.FindKey(ResKey.VehiDataHasNoBrakeForce);
            descList.Add(brakeForceDesc);

            // The mask leaves 0 to 15, but GetGearStatusDesc only names 0 to 13, so levels 14 and
            // 15 give an empty gear text.
            var level = state & 0x0F;
            descList.Add(GetGearStatusDesc(level));

            return descList.JoinTogether(',');
        }

        /// <summary>
        /// Builds the key from the number, such as VehiDataGear7 for 7; values outside 0 to 13 give
        /// an empty string without a lookup.
        /// </summary>
        private static string GetGearStatusDesc(int state)
        {
            var desc = string.Empty;
            if (state >= 0 && state <= 13)
            {
                desc = ResourceHelper.FindKey($"VehiDataGear{state}");
            }
            return desc;
        }

        /// <summary>
        /// Pedal byte: 0 is the off text, 1 to 100 a percentage, 101 and 254 their own texts, and
        /// every other value an empty string. In the percentage branch ConvertData's 0xFF sentinel
        /// can never match.
        /// </summary>
        private static string GetBrakePedalStatus(int brakeState)
        {
            var desc = string.Empty;
            if (brakeState == 0)
            {
                desc = ResourceHelper.FindKey(ResKey.VehiDataGearOff);
            }
            else if (brakeState > 0 && brakeState <= 100)
            {
                desc =  ConvertData(brakeState, 0, 1.0, "％", 0xFF);
            }
            else if (brakeState == 101)
            {
                desc = ResourceHelper.FindKey(ResKey.VehiDataGearValid);
            }
            else if (brakeState == 254)
            {
                desc = ResourceHelper.FindKey(ResKey.VehiDataGearAbnormal);
            }
            return desc;
        }

        #endregion

        #region fuelCell

        /// <summary>
        /// Builds the fuel-cell description, eleven labelled entries in a fixed order. Most values
        /// go through a range-checked helper that treats 0xFFFE and 0xFFFF (or 0xFE and 0xFF for
        /// one-byte codes) as abnormal and invalid; a null section gives an empty string.
        /// </summary>
        private static string GetFuelCellInfo(TboxFuelCelDataJsonModel fuelCell)
        {
            if (null == fuelCell)
            {
                return string.Empty;
            }

            var infoList = new List<string>()
            {
                ResourceHelper.FindKey(ResKey.VehiDataFuelCellVoltage) + GetFuelVoltageDesc(fuelCell.Voltage),
                ResourceHelper.FindKey(ResKey.VehiDataFuelCellCurrent) + GetFuelCurrentDesc(fuelCell.Currents),
                ResourceHelper.FindKey(ResKey.VehiDataFuelCellConsumptionRate) + GetFuelConsumptionRate(fuelCell.UsedRate),
                ResourceHelper.FindKey(ResKey.VehiDataFuelCellTempProbe) + GetFuelTempProbeCountDesc(fuelCell.TempProbesCount, fuelCell.TempProbesValue),
                ResourceHelper.FindKey(ResKey.VehiDataFuelCellMaxTempInHS) + GetFuelMaxTempInHSDesc(fuelCell.MaxTempInHS),
                ResourceHelper.FindKey(ResKey.VehiDataFuelCellMaxTempCode) + GetFuelMaxTempCode(fuelCell.MaxTempCode),
                ResourceHelper.FindKey(ResKey.VehiDataFuelCellMaxConcentra) + GetFuelMaxConcentra(fuelCell.MaxConcentra),
                ResourceHelper.FindKey(ResKey.VehiDataFuelCellMaxConctCode) + GetFuelMaxConctCode(fuelCell.MaxConctCode),
                ResourceHelper.FindKey(ResKey.VehiDataFuelCellMaxPressure) + ConvertData(fuelCell.MaxPressure, 0, 0.1, "Mpa", 0xFFFF),
                ResourceHelper.FindKey(ResKey.VehiDataFuelCellMaxPressCode) + GetFuelMaxPressCode(fuelCell.MaxPressCode),
                ResourceHelper.FindKey(ResKey.VehiDataFuelCellHighPressDCStatus) + GetDcStatusDesc(fuelCell.HighPressDCStatus),
            };
            return infoList.JoinTogether(',');
        }

        /// <summary>
        /// 0 to 20000 in 0.1 V steps covers 0 to 2000 V; 0xFFFE and 0xFFFF have texts, and any
        /// other value, such as 30000, gives an empty string.
        /// </summary>
        private static string GetFuelVoltageDesc(int voltage)
        {
            var desc = string.Empty;
            if (voltage >= 0 && voltage <= 20000)
            {
                desc = ConvertData(voltage, 0, 0.1, "V", 0xFFFF);
            }
            else if (voltage == 0xFFFE)
            {
                desc =ResourceHelper.FindKey(ResKey.VehiDataFuelCellVoltageAbnormal);
            }
            else if (voltage == 0xFFFF)
            {
                desc = ResourceHelper.FindKey(ResKey.VehiDataFuelCellVoltageInvalid);
            }
            return desc;
        }

        /// <summary>
        /// The same 0 to 20000 range and 0.1 step as voltage, here in amperes, with the same two
        /// marker values.
        /// </summary>
        private static string GetFuelCurrentDesc(int current)
        {
            var desc = string.Empty;
            if (current >= 0 && current <= 20000)
            {
                desc = ConvertData(current, 0, 0.1, "A", 0xFFFF);
            }
            else if (current == 0xFFFE)
            {
                desc = ResourceHelper.FindKey(ResKey.VehiDataFuelCellVoltageAbnormal);
            }
            else if (current == 0xFFFF)
            {
                desc = ResourceHelper.FindKey(ResKey.VehiDataFuelCellVoltageInvalid);
            }
            return desc;
        }

        /// <summary>
        /// 0 to 60000 in 0.01 steps gives 0 to 600 kg/100km; the same marker values apply above
        /// that.
        /// </summary>
        private static string GetFuelConsumptionRate(int rate)
        {
            var desc = string.Empty;
            if (rate >= 0 && rate <= 60000)
            {
                desc = ConvertData(rate, 0, 0.01, "kg/100km", 0xFFFF);
            }
            else if (rate == 0xFFFE)
            {
                desc = ResourceHelper.FindKey(ResKey.VehiDataFuelCellVoltageAbnormal);
            }
            else if (rate == 0xFFFF)
            {
                desc = ResourceHelper.FindKey(ResKey.VehiDataFuelCellVoltageInvalid);
            }
            return desc;
        }

        /// <summary>
        /// count only selects the branch. In the normal branch, the number of entries comes from
        /// the bytes that StringToHex produces from tempValue, one entry per byte, numbered from 1.
        /// </summary>
        private static string GetFuelTempProbeCountDesc(int count, string tempValue)
        {
            var descList = new List<string>();

            if (count >= 0 && count <= 0xFFFB)
            {
                var values = tempValue.StringToHex();
                for (var i = 0; i < values.Length; i++)
                {
                    // Each byte is a temperature with a -40 offset, so 65 gives 25℃; a byte of 255
                    // equals the 0xFF sentinel and shows the invalid text.
                    descList.Add($"{ResourceHelper.FindKey(ResKey.VehiDataFuelCellProbe)}{i + 1}:{ConvertData(values[i], -40, 1.0, "℃", 0xFF)}");
                }
            }
            else if (count == 0xFFFE)
            {
                descList.Add(ResourceHelper.FindKey(ResKey.VehiDataFuelCellVoltageAbnormal));
            }
            else if (count == 0xFFFF)
            {
                descList.Add(ResourceHelper.FindKey(ResKey.VehiDataFuelCellVoltageInvalid));
            }
            return descList.JoinTogether(',');
        }

        /// <summary>
        /// 0 to 2400 in 0.1 steps with a -40 offset covers -40 to 200℃, so raw 650 gives about 25℃.
        /// </summary>
        private static string GetFuelMaxTempInHSDesc(int tempValue)
        {
            var desc = string.Empty;
            if (tempValue >= 0 && tempValue <= 2400)
            {
                desc = ConvertData(tempValue, -40, 0.1, "℃", 0xFFFF);
            }
            else if (tempValue == 0xFFFE)
            {
                desc = ResourceHelper.FindKey(ResKey.VehiDataFuelCellVoltageAbnormal);
            }
            else if (tempValue == 0xFFFF)
            {
                desc = ResourceHelper.FindKey(ResKey.VehiDataFuelCellVoltageInvalid);
            }
            return desc;
        }

        /// <summary>
        /// Probe codes 1 to 252 are printed as plain numbers, 0xFE and 0xFF get marker texts, and 0
        /// and 253 give an empty string.
        /// </summary>
        private static string GetFuelMaxTempCode(int tempCode)
        {
            var desc = string.Empty;
            if (tempCode >= 1 && tempCode <= 252)
            {
                desc = tempCode.ToString();
            }
            else if (tempCode == 0xFE)
            {
                desc = ResourceHelper.FindKey(ResKey.VehiDataFuelCellVoltageAbnormal);
            }
            else if (tempCode == 0xFF)
            {
                desc = ResourceHelper.FindKey(ResKey.VehiDataFuelCellVoltageInvalid);
            }
            return desc;
        }

        /// <summary>
        /// 0 to 60000 mg/kg taken one unit per step, with the same two-byte marker values.
        /// </summary>
        private static string GetFuelMaxConcentra(int maxConcentra)
        {
            var desc = string.Empty;
            if (maxConcentra >= 0 && maxConcentra <= 60000)
            {
                desc = ConvertData(maxConcentra, 0, 1.0, "mg/kg", 0xFFFF);
            }
            else if (maxConcentra == 0xFFFE)
            {
                desc = ResourceHelper.FindKey(ResKey.VehiDataFuelCellVoltageAbnormal);
            }
            else if (maxConcentra == 0xFFFF)
            {
                desc = ResourceHelper.FindKey(ResKey.VehiDataFuelCellVoltageInvalid);
            }
            return desc;
        }

        /// <summary>
        /// Same 1 to 252 rule as GetFuelMaxTempCode, applied to the concentration sensor code.
        /// </summary>
        private static string GetFuelMaxConctCode(int tempCode)
        {
            var desc = string.Empty;
            if (tempCode >= 1 && tempCode <= 252)
            {
                desc = tempCode.ToString();
            }
            else if (tempCode == 0xFE)
            {
                desc = ResourceHelper.FindKey(ResKey.VehiDataFuelCellVoltageAbnormal);
            }
            else if (tempCode == 0xFF)
            {
                desc = ResourceHelper.FindKey(ResKey.VehiDataFuelCellVoltageInvalid);
            }
            return desc;
        }

        /// <summary>
        /// Same 1 to 252 rule as the other code helpers, applied to the pressure sensor code.
        /// </summary>
        private static string GetFuelMaxPressCode(int maxPressCode)
        {
            var desc = string.Empty;
            if (maxPressCode >= 1 && maxPressCode <= 252)
            {
                desc = maxPressCode.ToString();
            }
            else if (maxPressCode == 0xFE)
            {
                desc = ResourceHelper.FindKey(ResKey.VehiDataFuelCellVoltageAbnormal);
            }
            else if (maxPressCode == 0xFF)
            {
                desc = ResourceHelper.FindKey(ResKey.VehiDataFuelCellVoltageInvalid);
            }
            return desc;
        }

        #endregion

        #region engine

        /// <summary>
        /// Joins engine status, crankshaft speed and fuel rate in that order; a null section gives
        /// an empty string.
        /// </summary>
        private static string GetEngineDataInfo(TboxEngineDataJsonModel engine)
        {
            if (null == engine)
            {
                return string.Empty;
            }

            var infoList = new List<string>()
            {
                ResourceHelper.FindKey("VehiDataEngineStatus ") + GetEngineStatus(engine.Status),
                ResourceHelper.FindKey("VehiDataEngineCkstSpeed ") + GetEngineCkstSpeed(engine.CkstSpeed),
                ResourceHelper.FindKey("VehiDataEngineFuelUsedRate ") + GetEngineFuelUsedRate(engine.FuelUsedRate),
            };
            return infoList.JoinTogether(',');
        }

        /// <summary>
        /// Codes 1 and 2 have texts, 0xFE and 0xFF have abnormal and invalid texts, and anything
        /// else gives an empty string.
        /// </summary>
        private static string GetEngineStatus(int state)
        {
            var desc = string.Empty;
            switch (state)
            {
                case 0x01:
                    desc = ResourceHelper.FindKey(ResKey.VehiDataEngineStatus1);
                    break;

                case 0x02:
                    desc = ResourceHelper.FindKey(ResKey.VehiDataEngineStatus2);
                    break;

                case 0xFE:
                    desc = ResourceHelper.FindKey(ResKey.VehiDataEngineStatusAbnormal);
                    break;

                case 0xFF:
                    desc = ResourceHelper.FindKey(ResKey.VehiDataEngineStatusInvalid);
                    break;
            }
            return desc;
        }

        /// <summary>
        /// 0 to 60000 r/min at one unit per step, with the two-byte abnormal and invalid markers
        /// above that range.
        /// </summary>
        private static string GetEngineCkstSpeed(int speed)
        {
            var desc = string.Empty;
            if (speed >= 0 && speed <= 60000)
            {
                desc = ConvertData(speed, 0, 1.0, "r/min", 0xFFFF);
            }
            else if (speed == 0xFFFE)
            {
                desc = ResourceHelper.FindKey(ResKey.VehiDataFuelCellVoltageAbnormal);
            }
            else if (speed == 0xFFFF)
            {
                desc = ResourceHelper.FindKey(ResKey.VehiDataFuelCellVoltageInvalid);
            }
            return desc;
        }

        /// <summary>
        /// 0 to 60000 in 0.01 steps gives 0 to 600 L/100km; 0xFFFE and 0xFFFF have their own texts,
        /// and other values give an empty string.
        /// </summary>
        private static string GetEngineFuelUsedRate(int rate)
        {
            var desc = string.Empty;
            if (rate >= 0 && rate <= 60000)
            {
                desc = ConvertData(rate, 0, 0.01, "L/100km", 0xFFFF);
            }
            else if (rate == 0xFFFE)
            {
                desc = ResourceHelper.FindKey(ResKey.VehiDataFuelCellVoltageAbnormal);
            }
            else if (rate == 0xFFFF)
            {
                desc = ResourceHelper.FindKey(ResKey.VehiDataFuelCellVoltageInvalid);
            }
            return desc;
        }
        #endregion
    }
}
