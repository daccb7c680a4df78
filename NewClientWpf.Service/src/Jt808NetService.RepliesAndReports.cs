/*
 * Handles incoming JSON messages from a JT808 service and routes each one to logging, to the
 * shared device and vehicle state, or to Prism events. Each method is tagged with a message-type
 * string through JtMsgTokenAttribute and takes the raw JSON text as its only argument. Most
 * handlers that do real work follow the same pattern. They return early on null or empty input,
 * parse the JSON with Newtonsoft, and look the device up in DeviceManager.Instance, stopping if it
 * is unknown. They then write to the DeviceManager device object or to
 * JtVehicleStateManager.Instance, or publish a report model through the shared _eventAggregator.
 * Logging goes through _loggerFacade or CommonHelper.LogDebug. Some handlers log only when a
 * UserPrivilegeManager flag is on; others always log.
 */
using System;
using System.Linq;
using System.Reflection;
using log4net;
using CommonServiceLocator;
using NewClientWpf.Apis;
using NewClientWpf.Data;
using NewClientWpf.DTO;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Behaviors;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Events;


namespace NewClientWpf.Service
{
    public partial class Jt808NetService : IJt808NetService
    {
        #region 交互消息响应

        #region 电子围栏

        /// <summary>
        /// Passes the raw fence JSON unchanged to DeviceFenceUpLoadEvent subscribers; nothing is
        /// parsed here, so any parsing or validation is left to the subscribers.
        /// </summary>
        [JtMsgTokenAttribute(MsgType = "jT2019QueryDeviceFence")]
        private void DeviceFenceUpload(string jsonStr)
        {
            // Null or empty text ends the handler without publishing, so subscribers never receive
            // an empty payload.
            if (string.IsNullOrEmpty(jsonStr))
                return;
            _eventAggregator.GetEvent<DeviceFenceUpLoadEvent>().Publish(jsonStr);
        }
        #endregion
        #region 音视频 视频

        [JtMsgTokenAttribute(MsgType = "delRoute")]
        private void DelRoute(string jsonStr)
        {
        }

        /// <summary>
        /// The reply is only written to the debug log; nothing is parsed, stored or forwarded.
        /// </summary>
        [JtMsgTokenAttribute(MsgType = "getDrivingHistory")]
        private void GetDrivingHistory(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }

        [JtMsgTokenAttribute(MsgType = "setDrivingParameter")]
        private void SetDrivingParameter(string jsonStr)
        {
        }

        //拍照
        [JtMsgTokenAttribute(MsgType = "snapshot")]
        private void Snapshot(string jsonStr)
        {
        }
        //录像
        [JtMsgTokenAttribute(MsgType = "recording")]
        private void Recording(string jsonStr)
        {
        }
        //实时音视频及录像回放
        [JtMsgTokenAttribute(MsgType = "mediaSearch")]
        private void MediaSearch(string jsonStr)
        {
        }
        //单个录像回放
        [JtMsgTokenAttribute(MsgType = "checkSingleMedia")]
        private void CheckSingleMedia(string jsonStr)
        {
        }
        //终端参数及属性相关
        [JtMsgTokenAttribute(MsgType = "getMedia")]
        private void GetMedia(string jsonStr)
        {
        }
        //透传
        [JtMsgTokenAttribute(MsgType = "transparentPort")]
        private void TransparentPort(string jsonStr)
        {
        }
        //消息是一段rsa加密证书及公匙
        [JtMsgTokenAttribute(MsgType = "sendRsa")]
        private void SendRsa(string jsonStr)
        {
        }
        #endregion

        [JtMsgTokenAttribute(MsgType = "getTrace")]
        private void GetTrace(string jsonStr)
        {
            // Trace payloads are logged at info level only while EnableLogTrackData is on;
            // otherwise the message is dropped without any other effect.
            if (UserPrivilegeManager.Instance.EnableLogTrackData)
            {
                _loggerFacade.Info(jsonStr);
            }
        }

        //用户登陆
        [JtMsgTokenAttribute(MsgType = "webLogin")]
        private void Login(string jsonStr)
        {
            // The login reply is gated by EnableLogDevListData rather than a login-specific flag,
            // so it is logged only when device-list logging is enabled.
            if (UserPrivilegeManager.Instance.EnableLogDevListData)
            {
                CommonHelper.LogDebug(jsonStr);
            }
        }

        //动态信息查询
        [JtMsgTokenAttribute(MsgType = "queryDriverInfoLibraryFromPlatform")]
        private void QueryDriverInfoLibrary(string jsonStr)
        {
            // Logged unconditionally at debug level, with no privilege flag check.
            CommonHelper.LogDebug(jsonStr);
        }
        //新标准驾驶员库下发
        [JtMsgTokenAttribute(MsgType = "nchuanSendDriverInfoLibrary")]
        private void CyroBexSendDriverInfoLibrary(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }
        #region 更多

        //确警
        [JtMsgTokenAttribute(MsgType = "confirmAlarm")]
        private void ConfirmAlarm(string jsonStr)
        {
        }

        #region 终端升级

        //终端升级
        [JtMsgTokenAttribute(MsgType = "terminalUpgrade")]
        private void TerminalUpgrade(string jsonStr)
        {
        }

        #endregion

        #region 车辆状态订阅

        //车辆状态订阅
        [JtMsgTokenAttribute(MsgType = "subscribeVehicleState")]
        private void SubscribeVehicleState(string jsonStr)
        {
        }

        #endregion

        #region 围栏更新（旧版终端兼容）

        //电子围栏更新
        [JtMsgTokenAttribute(MsgType = "fenceUpdate")]
        private void FenceUpdate(string jsonStr)
        {
        }

        #endregion

        #region Adas

        //查询adas界面参数配置
        [JtMsgTokenAttribute(MsgType = "getAdasSettings")]
        private void GetAdasSettings(string jsonStr)
        {
        }

        #endregion

        #region TPMS

        //查询轮胎界面参数配置
        [JtMsgTokenAttribute(MsgType = "getTpmsSettings")]
        private void GetTpmsSettings(string jsonStr)
        {
        }

        #endregion

        #region DSM

        //查询dsm界面参数配置 getDsmSettings
        [JtMsgTokenAttribute(MsgType = "getDsmSettings")]
        private void GetDsmSettings(string jsonStr)
        {
        }

        //获取外设报警列表
        [JtMsgTokenAttribute(MsgType = "getDsmSettings")]
        private void GetPeripheralAlarmList(string jsonStr)
        {
        }

        #endregion
        //修改功能配置

        #region adas

        //设置ADAS定制功能配置
        [JtMsgTokenAttribute(MsgType = "setAdasProperties")]
        private void SetAdasProperties(string jsonStr)
        {
        }
        #endregion

        #region dsm

        //设置dsm定制功能配置
        [JtMsgTokenAttribute(MsgType = "setDsmProperties")]
        private void SetDsmProperties(string jsonStr)
        {
        }
        #endregion

        #region tpms

        //设置tpms定制功能配置
        [JtMsgTokenAttribute(MsgType = "setTpmsProperties")]
        private void SetTpmsProperties(string jsonStr)
        {
        }
        #endregion

        #region 区域查车
        //区域查车
        [JtMsgTokenAttribute(MsgType = "areaSearchVehicle")]
        private void AreaSearchVehicle(string jsonStr)
        {
        }
        #endregion

        //查询驾驶员信息,与行驶记录相同消息ID
        [JtMsgTokenAttribute(MsgType = "getStatiscData")]
        private void GetStaticData(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;
            // The whole message is parsed into a JObject first, so the "data" and "type" tokens
            // can be checked before any typed model is built; text that is not valid JSON makes
            // Newtonsoft throw here.
            var jsonObject = JsonConvert.DeserializeObject<JObject>(jsonStr);
            var data = jsonObject.SelectToken("data");
            // A missing "data" object or a "data" without "type" ends the handler quietly.
            if (data?.SelectToken("type") == null)
                return;
            // The type is read through its string form, so both "type":1 and "type":"1" give 1;
            // non-numeric text fails TryParse and nothing is updated.
            if (int.TryParse(data.SelectToken("type").ToString(), out int intType))
            {
                var devidno = jsonObject["devIDNO"].ToString();
                // Type 1 carries driver information and type 2 carries company information; any
                // other number, such as 3, parses successfully but matches neither branch and is
                // ignored.
                if (intType == 1)
                {
                    // The "data" subtree is turned back into text and deserialized into the driver
                    // model; a null result stops the handler before the state manager is touched.
                    var driverInfoDataModel = JsonHelper.DeserializeJsonToObject<DriverInfoDataModel>(data.ToString());
                    if (driverInfoDataModel == null)
                        return;
                    // The state manager receives both the model and a display string built from it
                    // by CommonHelper, keyed by the devIDNO taken from the top level of the
                    // message.
                    var driverInfoStr = CommonHelper.GetDriverInfo(driverInfoDataModel);
                    JtVehicleStateManager.Instance.UpdateDriverInfo(devidno, driverInfoDataModel,
                        driverInfoStr);

                }
                else if (intType == 2)
                {
                    // Same path as the driver branch, but for company data: the model and its
                    // display string from CommonHelper.GetCompanyInfo are stored against the
                    // device id.
                    var companyInfoDataModel = JsonHelper.DeserializeJsonToObject<CompanyInfoDataModel>(data.ToString());
                    if (companyInfoDataModel == null)
                        return;
                    var companyInfoStr = CommonHelper.GetCompanyInfo(companyInfoDataModel);
                    JtVehicleStateManager.Instance.UpdateCompanyInfo(devidno, companyInfoDataModel,
                        companyInfoStr);
                }
            }
        }

        /// <summary>
        /// This handler and every handler after it down to AreaSearch only write the raw reply to
        /// the debug log. Unlike GetTrace and Login, no privilege flag gates them, and none of them
        /// parse or forward the message.
        /// </summary>
        [JtMsgTokenAttribute(MsgType = "getPeripheralAlarmList")]
        private void GetPheripheralAlarmList(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }

        //请求事件消息的响应
        [JtMsgTokenAttribute(MsgType = "getAlarmResultList")]
        private void GetAlarmResultList(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }

        //查询最新的外设报警信息
        [JtMsgTokenAttribute(MsgType = "ivmsGetAlarm")]
        private void GetIvmsLatestAlarms(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }

        [JtMsgTokenAttribute(MsgType = "ivmsLogisticsLockSetParam")]
        private void IvmsLogisticsLockSetParam(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }

        [JtMsgTokenAttribute(MsgType = "ivmsLogisticsLockOperation")]
        private void IvmsLogisticsLockOperation(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }

        [JtMsgTokenAttribute(MsgType = "getAlarmDetailInfo")]
        private void GetAlarmDetailInfo(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }

        [JtMsgTokenAttribute(MsgType = "ivmsLogisticsLockGetLockList")]
        private void IvmsLogisticsLockGetLockList(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }

        [JtMsgTokenAttribute(MsgType = "keywordLibraryManagerAdd")]
        private void KeywordLibraryManagerAdd(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }


        [JtMsgTokenAttribute(MsgType = "keywordLibraryManagerDel")]
        private void KeywordLibraryManagerDel(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }


        [JtMsgTokenAttribute(MsgType = "keywordLibraryManagerClean")]
        private void KeywordLibraryManagerClean(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }

        [JtMsgTokenAttribute(MsgType = "keywordLibraryManagerQuery")]
        private void KeywordLibraryManagerQuery(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }
        [JtMsgTokenAttribute(MsgType = "keywordLibraryManagerQueryFromPlat")]
        private void KeywordLibraryManagerQueryFromPlat(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }


        [JtMsgTokenAttribute(MsgType = "commonExtGetTerminalInfo")]
        private void CommonExtGetTerminalInfo(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }

        [JtMsgTokenAttribute(MsgType = "commonExtGetTerminalState")]
        private void CommonExtGetTerminalState(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }

        #region 行驶记录仪

        [JtMsgTokenAttribute(MsgType = "getVehicleDrivingRecorderInfo")]
        private void GetVehicleDrivingRecorderInfo(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }

        [JtMsgTokenAttribute(MsgType = "getVehicleDrivingRecorderFile")]
        private void GetVehicleDrivingRecorderFile(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }

        //实时获取
        [JtMsgTokenAttribute(MsgType = "vehicleDrivingRecorderFileHistoryQuery")]
        private void VehicleDrivingRecorderFileHistoryQuery(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }

        #endregion

        #region 公共扩展业务

        [JtMsgTokenAttribute(MsgType = "commonExtQueryJT808Properties")]
        private void CommonExtQueryJT808Properties(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }

        [JtMsgTokenAttribute(MsgType = "commonExtSetJT808Properties")]
        private void CommonExtSetJT808Properties(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }
        #endregion

        #region 公告

        [JtMsgTokenAttribute(MsgType = "commonGetAnnouncement")]
        private void CommonGetAnnouncement(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }

        [JtMsgTokenAttribute(MsgType = "commonAnnouncementConfirm")]
        private void CommonAnnouncementConfirm(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }

        #endregion

        [JtMsgTokenAttribute(MsgType = "areaSearch")]
        private void AreaSearch(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }


        #endregion

        #region 定时上报

        //状态:定时上报
        [JtMsgTokenAttribute(MsgType = "status")]
        private void OnReceivedStatus(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;
            // Periodic GPS status is logged only while EnableLogGpsData is on; parsing and the
            // state update below run either way.
            if (UserPrivilegeManager.Instance.EnableLogGpsData)
            {
                _loggerFacade.Info(jsonStr);
            }
            var jsonObject = JsonConvert.DeserializeObject<JObject>(jsonStr);
            // Only the presence of an "ivmsStatus" token is checked, whatever its value; such
            // messages are dropped here and never reach GetJtVehicleStatus.
            if (jsonObject.SelectToken("ivmsStatus") != null)
                return;
            GetJtVehicleStatus(jsonObject);
        }

        [JtMsgTokenAttribute(MsgType = "vehiInfoNotify")]
        private void OnReceivedVehiInfoNotify(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;
            // Unlike the periodic status handler, this message is always logged at info level,
            // with no privilege flag check.
            _loggerFacade.Info(jsonStr);
            var data = JsonConvert.DeserializeObject<VehiInfoNotifyModel>(jsonStr);
            if (data == null)
                return;

            // Notifications for a device id that DeviceManager does not know are discarded after
            // logging.
            var device = DeviceManager.Instance.GetDevice(data.DevIdno);
            if (device == null)
                return;
            //盲区检测
            device.Bsdrfposition = data.Data.JsonExt.AIInfo.BsdRFPosition;
            device.Bsdrrposition = data.Data.JsonExt.AIInfo.BsdRrPosition;
            //obd信息
            if (data.Data.JsonExt.ObdStatusInfo != null)
            {
                if (data.Data.JsonExt.ObdStatusInfo.Status == 0)
                {
                    device.ObdWorkStatus = string.Empty;
                }
                else
                {
                    device.ObdWorkStatus = data.Data.JsonExt.ObdStatusInfo.Status == 1
                        ? ResourceHelper.FindKey("Obu_LinkNormal")
                        : ResourceHelper.FindKey("Obu_LinkAbnormal");
                }
            }
        }

        [JtMsgTokenAttribute(MsgType = "satelliteStateInfoPush")]
        private void OnReceivedSatelliteStateInfo(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;
            // Satellite pushes are always logged, then applied only to devices that DeviceManager
            // already knows.
            _loggerFacade.Info(jsonStr);
            var data = JsonConvert.DeserializeObject<SatelliteStateInfoPush>(jsonStr);
            if (data == null)
                return;
            var device = DeviceManager.Instance.GetDevice(data.DevId);
            if (device == null)
                return;
            string satellite = string.Empty;
            // Each satellite is formatted with its own Format method and the results are joined
            // with commas; when the list is null the text stays empty.
            if (data.SatelliteInfo.Satellites != null)
                satellite = data.SatelliteInfo.Satellites.Select((Satellite s) => s.Format()).JoinTogether(',');
            // Builds localized label:count pairs for Beidou, GPS, GLONASS and Galileo, followed by
            // the per-satellite list. For counts 12, 8, 0 and 0 with no list, the result is
            // "<Beidou label>:12,<GPS label>:8,<GLONASS label>:0,<Galileo label>:0," with a
            // trailing comma.
            device.SatelliteInfo =
                $"{ResourceHelper.FindKey("BeidouSatellite")}:{data.SatelliteInfo.BigDipperCount},{ResourceHelper.FindKey("GpsSatellite")}:{data.SatelliteInfo.GpsCount},{ResourceHelper.FindKey("GlonassSatellite")}:{data.SatelliteInfo.GlonassCount},{ResourceHelper.FindKey("GalileoSatellite")}:{data.SatelliteInfo.GalileoCount},{satellite}";

        }

        [JtMsgTokenAttribute(MsgType = "devExtendStatus")]
        private void OnReceivedDevExtendStatus(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;
            _loggerFacade.Info(jsonStr);
            var data = JsonConvert.DeserializeObject<JObject>(jsonStr);
            // Defaults used when a token is missing: an empty device id, and zero for flag and
            // parkTime.
            string devIdno = string.Empty;
            int flag = 0;
            int parkTime = 0;
            var devIdnoToken = data.SelectToken("devIdno");
            if (devIdnoToken != null)
            {
                devIdno = devIdnoToken.ToString();
            }
            var flagToken = data.SelectToken("flag");
            if (flagToken != null)
            {
                // TryParse sets flag to 0 when the text is not a number, so "flag":"x" behaves the
                // same as a missing flag.
                int.TryParse(flagToken.ToString(), out flag);
            }
            var parkTimeToken = data.SelectToken("parkTime");
            if (parkTimeToken != null)
            {
                int.TryParse(parkTimeToken.ToString(), out parkTime);
            }
            // The update is made even when devIdno was missing, in which case it is passed an
            // empty string.
            JtVehicleStateManager.Instance.UpdateVehicleStatus(devIdno, flag, parkTime);
            //{"cmd":155,"devIdno":"18090201","flag":0,"parkTime":0}
        }
        #endregion

        #region 即时报警

        [JtMsgTokenAttribute(MsgType = "alarms")]
        //报警信息
        private void OnReceivedAlarms(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;
            // Alarm logging is gated by EnableLogAlarmData; the event publication and processing
            // below run either way.
            if (UserPrivilegeManager.Instance.EnableLogAlarmData)
            {
                _loggerFacade.Info(jsonStr);
            }
            //报警实时上传
            _eventAggregator.GetEvent<ReportNowMsgEvent>().Publish(jsonStr);
            var data = JsonConvert.DeserializeObject<JObject>(jsonStr);
            // Fields are read with JSONPath expressions through the GetToken extension, starting
            // from the document root.
            var devIdno = data.GetToken<string>("$.devIDNO");
            var plateNo = data.GetToken<string>("$.plateIdNo");
            var reportTime = data.GetToken<string>("$.dateTime");
            var loc = data.GetToken<LocModel>("$.loc");
            var device = DeviceManager.Instance.GetDevice(devIdno);
            if (device == null)
                return;
            // An empty or missing plate number falls back to the device name from DeviceManager.
            if (string.IsNullOrEmpty(plateNo))
            {
                plateNo = device.DevName;
            }
            // Only JT devices go on to alarm processing and the immediate vehicle update; alarms
            // for other devices end after the ReportNowMsgEvent publication above.
            if (device.IsJtDev)
            {
                var devType = device.DevType;
                var jarray = data.GetToken<JArray>("$.status.alarms");
                // A missing location is replaced with latitude 0 and longitude 0, so DoJtDevAlarms
                // always receives a location object.
                if (loc == null)
                {
                    loc = new LocModel() { Latitude = 0, Longitude = 0 };
                }
                DoJtDevAlarms(jarray, devIdno, loc, plateNo, reportTime);
                //立即更新车辆状态信息
                _eventAggregator.GetEvent<UpdateVehicleImmediatelyEvent>().Publish(devIdno);

            }
        }

        [JtMsgTokenAttribute(MsgType = "platalarms")]
        //报警信息
        private void OnReceivedPlatAlarms(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;
            if (UserPrivilegeManager.Instance.EnableLogAlarmData)
            {
                _loggerFacade.Info(jsonStr);
            }
            var platAlarmModel = JsonHelper.DeserializeJsonToObject<PlatformAlarmPushModel>(jsonStr);
            // Messages whose deserialization fails or that carry no alarm list end here; the
            // null-conditional covers both cases.
            if (platAlarmModel?.Alarms == null) return;
            var device = DeviceManager.Instance.GetDevice(platAlarmModel.DevId);
            if (device == null)
                return;
            // For non-JT devices only the first alarm's AlarmType is compared with 0xEA00. If it
            // matches, the whole model is processed; otherwise the message is dropped.
            if (!device.IsJtDev)
            {
                if (platAlarmModel?.Alarms[0].AlarmType != 0xEA00) return;
            }
            // Platform alarms go to DoJtDevPlatformAlarms as a complete model, and the immediate
            // update event follows it for the same DevId.
            DoJtDevPlatformAlarms(platAlarmModel);
            //立即更新车辆状态信息
            _eventAggregator.GetEvent<UpdateVehicleImmediatelyEvent>().Publish(platAlarmModel.DevId);


        }

        [JtMsgTokenAttribute(MsgType = "devEvent")]
        //信息点播/事件设置
        private void OnReceivedDevEvent(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;
            _loggerFacade.Info(jsonStr);
            var devEventModel = JsonHelper.DeserializeJsonToObject<EventReportModel>(jsonStr);
            if (devEventModel == null) return;
            var device = DeviceManager.Instance.GetDevice(devEventModel.DevId);
            if (device == null) return;
            // The report text comes from the event-set cache for this device and event id, not
            // from the payload. If nothing was cached for that pair, the report shows whatever the
            // cache returns.
            var eventSetContent =
                MessageCacheHelper.Instance.GetEventSetContentCache(device.DevID, devEventModel.EventId);
            // Plate number and plate color come from the payload, while the header text is the
            // localized "Jt808PushDevEventReportHeader" resource.
            _eventAggregator.GetEvent<AddDevInfoReportEvent>().Publish(new DevReportModel
            {
                PlateNo = devEventModel.PlateIdNo,
                PlateColor = CommonHelper.GetPlateColor(devEventModel.PlateColor),
                ReportContent = eventSetContent,
                ReportTime = Convert.ToDateTime(devEventModel.ReportTime),
                ReportType = ResourceHelper.FindKey("Jt808PushDevEventReportHeader")
            });

        }

        [JtMsgTokenAttribute(MsgType = "answer")]
        //提问应答
        private void OnReceivedAnswer(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;
            _loggerFacade.Info(jsonStr);
            var data = JsonHelper.DeserializeJsonToObject<AnswerModel>(jsonStr);
            if (data == null) return;
            var device = DeviceManager.Instance.GetDevice(data.DevId);
            if (device == null) return;
            // The question is looked up in MessageCacheHelper by the question index and device id,
            // and the chosen answer is matched by answerId.
            var question =
                MessageCacheHelper.Instance.GetQuestionCache(data.QuestionIndex, device.DevID);
            var answer = question?.answers.FirstOrDefault(x => x.answerId == data.AnswerId);
            // The report is published even when the question or answer is not found. In that case
            // the text still carries the answer id but an empty answer, for example "<id
            // label>:3,<answer label>:".
            _eventAggregator.GetEvent<AddDevInfoReportEvent>().Publish(new DevReportModel
            {
                PlateNo = data.PlateIdNo,
                PlateColor = CommonHelper.GetPlateColor(data.PlateColor),
                ReportContent =
                    $"{ResourceHelper.FindKey("Jt808AnswerId")}:{data.AnswerId},{ResourceHelper.FindKey("Jt808Answer")}:{answer?.content}",
                ReportTime = Convert.ToDateTime(data.ReportTime),
                ReportType = ResourceHelper.FindKey("Jt808PushAnswerHeader")
            });

        }

        [JtMsgTokenAttribute(MsgType = "deliveryTick")]
        //行程节点上报
        private void OnReceivedDeliveryTick(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;
            _loggerFacade.Info(jsonStr);
            var data = JsonHelper.DeserializeJsonToObject<DeliveryTickModel>(jsonStr);
            if (data == null)
                return;
            var device = DeviceManager.Instance.GetDevice(data.DevId);
            if (device == null) return;
            // The electronic waybill in vehicle state is updated with the node's event content
            // before the same content is published as a device report.
            JtVehicleStateManager.Instance.UpdateElectronicWaybill(data.DevId, data.EventContent);
            _eventAggregator.GetEvent<AddDevInfoReportEvent>().Publish(new DevReportModel
            {
                PlateNo = data.PlateIdNo,
                PlateColor = CommonHelper.GetPlateColor(data.PlateColor),
                ReportContent = data.EventContent,
                ReportTime = Convert.ToDateTime(data.ReportTime),
                ReportType = ResourceHelper.FindKey("Jt808PushDeliveryTickHeader")
            });

        }

        [JtMsgTokenAttribute(MsgType = "passengerLoad")]
        //车辆客流量上报
        private void OnReceivedPassengerLoad(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;
            _loggerFacade.Info(jsonStr);
            var data = JsonHelper.DeserializeJsonToObject<PassengerPushModel>(jsonStr);
            if (data == null)
                return;
            // The device lookup is not checked for null here. The plate comes from the payload,
            // falls back to the device name, and is null when both are missing, which makes the
            // text below start with a space.
            var device = DeviceManager.Instance.GetDevice(data.DevId);
            var plateNo = string.IsNullOrEmpty(data.PlateNo) ? device?.DevName : data.PlateNo;

            // This handler publishes to the system monitor log through AddSysLogToMonitorEvent
            // instead of the device report event used by the other handlers in this region.
            var reportContent = ResourceHelper.FindKey("EventTypePassengerFlowUpload");
            // EventTime is the local time the message was handled, while the payload's own begin
            // and end times appear only inside the text. For example, begin 08:00 with 5 boarding
            // and end 09:00 with 3 leaving gives "<plate> <label>(08:00(<in label>:5),09:00(<out
            // label>:3))".
            _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel
            {
                EventTime = DateTime.Now,
                EventContent = plateNo + " " + reportContent +
                               $"({data.PassengerData.BeginTime}({ResourceHelper.FindKey("GetInColHeader")}:{data.PassengerData.GetIn})," +
                               $"{data.PassengerData.EndTime}({ResourceHelper.FindKey("GetOutColHeader")}:{data.PassengerData.GetDown}))"
            });

        }
        #endregion
    }
    #endregion
}
