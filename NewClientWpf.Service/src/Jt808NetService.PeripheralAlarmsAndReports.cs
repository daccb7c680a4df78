/*
 * Turns JSON messages pushed over the JT808 server connection into application events and device
 * state. Each private handler is tagged with a JtMsgToken message type, and every handler here
 * first drops a null or empty payload. Most alarm handlers write the raw text to the log only when
 * the current user's alarm-logging flag is on, then republish the same string through the Prism
 * event aggregator so the monitor lists can parse it. The other handlers log every payload and
 * deserialize it into a model or a JObject. They then publish that model, update a DeviceModel
 * found through DeviceManager, or, for a server link change, move the websocket connection to a
 * new address.
 */
using log4net;
using NewClientWpf.DTO;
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
using System;
using System.Collections.Generic;
using System.Reflection;

namespace NewClientWpf.Service
{
    public partial class Jt808NetService : IJt808NetService
    {
        /// <summary>
        /// Pure relay handler and the pattern the later alarm handlers repeat: the payload is not
        /// parsed here, so the subscriber of the matching event receives the raw JSON string and
        /// does all decoding.
        /// </summary>
        [JtMsgToken(MsgType = "peripheralGnssAlarm")]
        private void OnReceivedGnssAlarms(string jsonStr)
        {
            // Empty pushes are ignored before any logging, so nothing is published for them.
            if (string.IsNullOrEmpty(jsonStr))
                return;

            // Alarm payloads can be frequent, so they are logged only when the privilege setting
            // EnableLogAlarmData is true; publishing below happens either way.
            if (UserPrivilegeManager.Instance.EnableLogAlarmData)
                _loggerFacade.Info(jsonStr);

            _eventAggregator.GetEvent<AddGnssAlarmToMonitorListEvent>().Publish(jsonStr);
        }

        [JtMsgToken(MsgType = "peripheralAggressiveDriving")]
        private void OnReceivedFiercelyDrivingAlarms(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            if (UserPrivilegeManager.Instance.EnableLogAlarmData)
                _loggerFacade.Info(jsonStr);

            _eventAggregator.GetEvent<AddFiercelyDrivingAlarmToMonitorListEvent>().Publish(jsonStr);
        }

        [JtMsgToken(MsgType = "peripheralWeightLimitAlarm")]
        private void OnReceivedWeightLimitAlarms(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            if (UserPrivilegeManager.Instance.EnableLogAlarmData)
                _loggerFacade.Info(jsonStr);

            _eventAggregator.GetEvent<AddWeightLimitAlarmToMonitorListEvent>().Publish(jsonStr);
        }

        [JtMsgToken(MsgType = "peripheralHeightLimitAlarm")]
        private void OnReceivedHeightLimitAlarms(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            if (UserPrivilegeManager.Instance.EnableLogAlarmData)
                _loggerFacade.Info(jsonStr);

            _eventAggregator.GetEvent<AddHeightLimitAlarmToMonitorListEvent>().Publish(jsonStr);
        }

        /// <summary>
        /// Same relay pattern, kept as a separate message type and event from the plain
        /// peripheralTpmsAlarm handler further down.
        /// </summary>
        [JtMsgToken(MsgType = "peripheralTpmsAlarmSuBiao")]
        private void OnReceivedSuBiaoTpmsAlarms(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            if (UserPrivilegeManager.Instance.EnableLogAlarmData)
                _loggerFacade.Info(jsonStr);

            _eventAggregator.GetEvent<AddSuBiaoTpmsAlarmToMonitorListEvent>().Publish(jsonStr);
        }

        /// <summary>
        /// tpms 胎压和电压，温度状态
        /// </summary>
        /// <param name="jsonStr"></param>
        [JtMsgToken(MsgType = "devTirePressure")]
        private void OnReceivedDevTirePressure(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            // Unlike the alarm relays, this status push is logged for every payload, whatever the
            // alarm-logging setting.
            _loggerFacade.Info(jsonStr);

            TpmsStatusPushModel tpmsStatusPushModel = JsonHelper.DeserializeJsonToObject<TpmsStatusPushModel>(jsonStr);

            // A payload that does not deserialize into TpmsStatusPushModel ends the handler
            // without publishing anything.
            if (tpmsStatusPushModel == null)
                return;

            // Collects one status entry per tire; tpmsAlarm below collects an entry only for tires
            // whose alarm state maps to text.
            List<string> tpmsStatus = new List<string>();

            List<string> tpmsAlarm = new List<string>();

            tpmsStatusPushModel.Tpms.ForEach(tire =>
            {
                DevTpmsStatusModel model = new DevTpmsStatusModel();
                model.TireName = tire.TireName;
                model.CalibrationId = tire.CalibrationId;
                model.TireId = tire.TireId;
                model.PressureUnit = tire.PressureUnit;
                // The raw battery reading is scaled by one tenth before display, so a raw 36
                // stands for 3.6 volts.
                model.BatteryPress = string.Format("{0}(V)", tire.BatteryPress * .1);
                // The pressure figure is passed through unchanged; only its unit label comes from
                // PeripheralAlarmHelper, based on the tire's PressureUnit code.
                model.CurTirePress = string.Format("{0}({1})", tire.CurTirePress, PeripheralAlarmHelper.GetTpmsPressureUnit(tire.PressureUnit));
                model.CurTireTemperature = string.Format("{0}(℃)", tire.CurTireTemperature);
                // The tire's summary line takes the form name:voltage,pressure,temperature, built
                // from the three strings formatted just above.
                model.TireStatus = $"{model.TireName}:{model.BatteryPress},{model.CurTirePress},{model.CurTireTemperature}";

                tpmsStatus.Add(model.TireStatus);

                // An empty result from GetTpmsAlarmStatus means the tire is not in alarm, and then
                // no alarm entry is added for it.
                string alarmStatus = PeripheralAlarmHelper.GetTpmsAlarmStatus(tire.AlarmState);

                if (!string.IsNullOrEmpty(alarmStatus))
                {
                    // An alarm entry reads as the tire name followed by the alarm text in
                    // parentheses.
                    model.AlarmState = model.TireName + "(" + alarmStatus + ")";
                    tpmsAlarm.Add(model.AlarmState);
                }
            });

            // One event per push carries the device id and both lists joined with commas, so a
            // device with no alarming tire still gets a status report with an empty alarm part.
            _eventAggregator.GetEvent<ReportTpmsStatusEvent>().Publish(new ReportDevTpmsInfoModel()
            {
                DevId = tpmsStatusPushModel.DevId,
                DevTpmsStatus = tpmsStatus.JoinTogether(','),
                DevTpmsAlarmStatus = tpmsAlarm.JoinTogether(',')
            });
        }

        [JtMsgToken(MsgType = "peripheralTpmsAlarm")]
        private void OnReceivedTpmsAlarm(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            if (UserPrivilegeManager.Instance.EnableLogAlarmData)
                _loggerFacade.Info(jsonStr);

            _eventAggregator.GetEvent<AddTpmsAlarmToMonitorListEvent>().Publish(jsonStr);
        }

        [JtMsgToken(MsgType = "faceRecognition")]
        private void OnReceivedFaceRecognition(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            if (UserPrivilegeManager.Instance.EnableLogAlarmData)
                _loggerFacade.Info(jsonStr);

            _eventAggregator.GetEvent<AddFaceRecognitionAlarmToMonitorListEvent>().Publish(jsonStr);
        }

        [JtMsgToken(MsgType = "illagalReport")]
        private void OnReceivedIllagalReport(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            if (UserPrivilegeManager.Instance.EnableLogAlarmData)
                _loggerFacade.Info(jsonStr);

            _eventAggregator.GetEvent<AddIllagalReportAlarmToMonitorListEvent>().Publish(jsonStr);
        }

        [JtMsgToken(MsgType = "peripheralVehicleMonitorAlarm")]
        private void OnReceivedVehicleMonitorAlarm(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            if (UserPrivilegeManager.Instance.EnableLogAlarmData)
                _loggerFacade.Info(jsonStr);

            _eventAggregator.GetEvent<AddVehicleMonitorAlarmToMonitorListEvent>().Publish(jsonStr);
        }

        [JtMsgToken(MsgType = "peripheralActiveSafeAlarmNotify")]
        private void OnReceivedActiveSafeAlarm(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            if (UserPrivilegeManager.Instance.EnableLogAlarmData)
                _loggerFacade.Info(jsonStr);

            _eventAggregator.GetEvent<AddActiveSafeAlarmToMonitorListEvent>().Publish(jsonStr);
        }

        [JtMsgToken(MsgType = "attachmentNotify")]
        private void OnReceivedttachmentNotify(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            // Attachment notifications are logged for every payload, unlike the alarm relays
            // above.
            _loggerFacade.Info(jsonStr);

            _eventAggregator.GetEvent<AddAttachmentNotifyToMonitorListEvent>().Publish(jsonStr);
        }

        [JtMsgToken(MsgType = "alarmHandleNotify")]
        private void OnReceivedAlarmHandleNotify(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            _loggerFacade.Info(jsonStr);

            // Turns the payload into AlarmHandleNotifyModel so subscribers receive a typed model
            // instead of the raw string.
            AlarmHandleNotifyModel notifyModel = JsonHelper.DeserializeJsonToObject<AlarmHandleNotifyModel>(jsonStr);

            // A notification without ProcessIds is dropped, so subscribers only see notifications
            // that name something that was processed.
            if (string.IsNullOrEmpty(notifyModel.ProcessIds))
                return;

            _eventAggregator.GetEvent<AlarmHandleNotifyEvent>().Publish(notifyModel);
        }

        /// <summary>
        /// 协议位置：7.41.4 远程服务外设驾驶时间外设数据上报 
        /// Command:"peripheralDrivingTime"
        /// </summary>
        /// <param name="jsonStr"></param>
        [JtMsgToken(MsgType = "peripheralDrivingTime")]
        private void OnReceivePeripheralDrivingTime(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            _loggerFacade.Info(jsonStr);

            var model = JsonHelper.DeserializeJsonToObject<CumulativeDriveModel>(jsonStr);

            // A payload that cannot be deserialized ends the handler without publishing.
            if (model == null)
                return;

            _eventAggregator.GetEvent<CumulativeDrivingTimeNotifyEvent>().Publish(model);
        }

        /// <summary>
        /// 处理终端属性数据回复
        /// </summary>
        /// <param name="jsonStr"></param>
        [JtMsgToken(MsgType = "terminalAttributeUpload")]
        private void OnReceiveTerminalAttributeUpload(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            _loggerFacade.Info(jsonStr);

            // The parsed terminal attribute response is handed to whatever opens the attribute
            // window; a null result stops the handler first.
            var model = JsonHelper.DeserializeJsonToObject<QueryTerminalAttributeResponse>(jsonStr);

            if (model == null)
                return;

            _eventAggregator.GetEvent<ShowTerminalAttributeWindowEvent>().Publish(model);
        }

        #region 从业资格库记录命令处理

        /// <summary>
        /// 更新上报进度
        /// </summary>
        /// <param name="jsonStr"></param>
        [JtMsgToken(MsgType = "devReportDriverInfoLibraryProgress")]
        private void OnReceiveUpload(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            _loggerFacade.Info(jsonStr);

            // Progress updates for the driver info library report are forwarded as a typed model;
            // payloads that fail to parse are dropped.
            var model = JsonHelper.DeserializeJsonToObject<DevReportDriverInfoLibraryProgressModel>(jsonStr);
            if (model == null)
                return;

            _eventAggregator.GetEvent<ReportDriverInfoLibraryProgressEvent>().Publish(model);
            
        }

        /// <summary>
        /// 回复服务端
        /// </summary>
        /// <param name="jsonStr"></param>
        [JtMsgToken(MsgType = "reportDriverInfoResult")]
        private void OnReportDriverInfo(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            _loggerFacade.Info(jsonStr);

            var driverResultModel = JsonHelper.DeserializeJsonToObject<ReportDriverInfoResultModel>(jsonStr);
            if (driverResultModel == null)
                return;

            // Device state is updated only when the reported device is known; the result event
            // below is still published for unknown devices.
            var device = DeviceManager.Instance.GetDevice(driverResultModel.DevIdno);
            if (device!=null)
            {
                //"result": 0, // 比对结果，0：成功 1：未找到从业工作人员
                device.IsDriverMatch = driverResultModel.result == 0 ? 1 : 2;
                if(driverResultModel.result==0)
                {
                    // Only a successful match looks up the on-duty driver by face id; if no driver
                    // has that face id, OndutyDriver becomes null.
                    var driver = DriverManager.Instance.GetDriverByFaceId(driverResultModel.FaceId);
                    device.OndutyDriver = driver?.Name;
                }
            }
            _eventAggregator.GetEvent<ReportDriverInfoResultEvent>().Publish(driverResultModel);

            // On a successful match, DeviceAlarmManager records platform alarm status "341" as
            // true for the reported device id, even when DeviceManager does not know that device.
            if(driverResultModel.result==0)
            {
                DeviceAlarmManager.Instance.AddOrUpdateJtDevPlatformAlarmStatus(driverResultModel.DevIdno, 341.ToString(), "", true);
            }
        }

        #endregion

        /// <summary>
        /// 处理服务端切换推送
        /// </summary>
        /// <param name="jsonStr"></param>
        [JtMsgToken(MsgType = "serverLinkChange")]
        private void OnReceiveServerLinkChange(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            _loggerFacade.Info(jsonStr);

            // Reads ip and port straight from the pushed JSON through JSONPath lookups on a
            // JObject.
            var jObj = JsonConvert.DeserializeObject<JObject>(jsonStr);

            var ip = jObj.GetToken<string>("$.ip");

            var port = jObj.GetToken<int>("$.port");

            // The new connection reuses the SSL choice of the current login: SSL is used only when
            // LoginSvrUseSsl equals 1.
            var useSsl = UserHelper.Instance.CurrentUser.LoginSvrUseSsl == 1 ? true : false;

            // The websocket is switched before the log entry is published, so the system log
            // records the address the client has just moved to.
            SwitchWebSocketServer(ip, port, useSsl);

            // A system log line made of the localized ServerSwitchTip text followed by ip:port
            // tells the operator that the server changed.
            _eventAggregator?.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel()
            {
                EventTime = DateTime.Now,
                EventContent = $"{ResourceHelper.FindKey("ServerSwitchTip")}{ip}:{port}",
            });
        }

        /// <summary>
        /// webMessageNotify 处理推送消息 ，推送需要重启客户端命令
        /// </summary>
        /// <param name="jsonStr"></param>
        [JtMsgToken(MsgType = "webMessageNotify")]
        private void OnReceivedWebMessageNotify(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            _loggerFacade.Info(jsonStr);

            // The raw payload is relayed so subscribers can decide whether the web configuration
            // change needs a client restart.
            _eventAggregator.GetEvent<WebConfigChangedEvent>().Publish(jsonStr);
        }

        #region 2019协议命令处理

        /// <summary>
        /// 2019上级平台统计信息下发
        /// </summary>
        /// <param name="jsonStr"></param>
        [JtMsgToken(MsgType = "jT2019SuperiorPatrol")]
        private void OnRecivedSuperiorPatrol(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            _loggerFacade.Info(jsonStr);

            // A parsed patrol model opens the superior patrol window; a failed parse does nothing.
            var model = JsonHelper.DeserializeJsonToObject<SuperiorPatrolPushModel>(jsonStr);
            if (model != null)
                _eventAggregator.GetEvent<ShowSuperiorPatrolWindowEvent>().Publish(model);

        }

        /// <summary>
        /// 2019监管平台报警督办下发
        /// </summary>
        /// <param name="jsonStr"></param>
        [JtMsgToken(MsgType = "jT2019AlarmSupervisor")]
        private void OnRecivedAlarmSupervisor(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            _loggerFacade.Info(jsonStr);

            // A parsed supervision model opens the supervision window; a failed parse does
            // nothing.
            var model = JsonHelper.DeserializeJsonToObject<Jt2019AlarmSupervisorPushModel>(jsonStr);
            if (model != null)
                _eventAggregator.GetEvent<ShowAlarmSupervisorWindowEvent>().Publish(model);

        }


        /// <summary>
        /// 2019报警处理结果上报
        /// </summary>
        /// <param name="jsonStr"></param>
        [JtMsgToken(MsgType = "jT2019AlarmResultUpload")]
        private void OnReceivedAlarmResultUpload(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            _loggerFacade.Info(jsonStr);

            var obj = JsonHelper.DeserializeJsonToObject<AlarmResultUploadPushResultModel>(jsonStr);
            // Only the UploadDatas collection is published, not the wrapper object, and nothing is
            // published when either the model or that collection is null.
            if (obj?.UploadDatas != null)
                _eventAggregator.GetEvent<ShowAlarmResultUploadWindowEvent>().Publish(obj.UploadDatas);
        }
        #endregion

        /// <summary>
        /// 处理CAN总线数据上传推送
        /// </summary>
        /// <param name="jsonStr"></param>
        [JtMsgToken(MsgType = "canBusDataUpload")]
        private void OnRecivedCanDataUpload(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            _loggerFacade.Info(jsonStr);

            // CAN bus data is relayed as raw JSON for the display code to decode.
            _eventAggregator.GetEvent<ShowCanBusUploadDataEvent>().Publish(jsonStr);
        }


        /// <summary>
        /// 处理终端属性数据回复
        /// </summary>
        /// <param name="jsonStr"></param>
        [JtMsgToken(MsgType = "terminalAttributeUpload")]
        private void OnReciveTerminalAttributeUpload(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            _loggerFacade.Info(jsonStr);

            var model = JsonHelper.DeserializeJsonToObject<QueryTerminalAttributeResponse>(jsonStr);

            if (model == null)
                return;

            _eventAggregator.GetEvent<ShowTerminalAttributeWindowEvent>().Publish(model);
        }

        /// <summary>
        /// 推送终端升级结果
        /// </summary>
        /// <param name="jsonStr"></param>
        [JtMsgToken(MsgType = "notityUpgradeResult")]
        private void NotityUpgradeResult(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            _loggerFacade.Info(jsonStr);

            // Deserialized with JsonConvert directly, and the result is published without a null
            // check.
            var obj = JsonConvert.DeserializeObject<TerminalUploadResult>(jsonStr);

            _eventAggregator.GetEvent<ShowTerminalUploadResult>().Publish(obj);
        }

         
        /// <summary>
        /// 处理第三方设备信息上报（OBU信息、ETC卡信息）
        /// </summary>
        /// <param name="jsonStr"></param>
        [JtMsgToken(MsgType = "thirdDevInfoReport")]
        private void OnReceivedDevReport(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            _loggerFacade.Info(jsonStr);

            JObject jObj = JsonConvert.DeserializeObject<JObject>(jsonStr);

            // The device id is resolved first, and a report for a device the client does not know
            // is dropped before any other field is read.
            string devIdno = jObj.GetToken<string>("$.devIdno");

            DeviceModel vehicle = DeviceManager.Instance.GetDevice(devIdno);

            if (vehicle == null)
                return;

            int infoType = jObj.GetToken<int>("$.infoType");

            string plateNo = jObj.GetToken<string>("$.plateIdNo");

            string dateTime = jObj.GetToken<string>("$.dateTime");

            // The numeric plate color from the payload is turned into text by CommonHelper.
            string plateColor = CommonHelper.GetPlateColor(jObj.GetToken<int>("$.plateColor"));

            // Missing plate number or plate color in the payload fall back to the device's own
            // name and plate color.
            plateNo = string.IsNullOrEmpty(plateNo) ? vehicle.DevName :plateNo;

            plateColor = string.IsNullOrEmpty(plateColor) ? vehicle.PlateColor : plateColor;

            JToken obuToken = jObj.SelectToken("obuInfo");

            JToken etcToken = jObj.SelectToken("etcCardInfo");

            // The OBU branch wins whenever infoType is 1 or an obuInfo node is present; for
            // example, infoType 2 with an obuInfo node is still shown as an OBU report. The ETC
            // branch runs only when that test fails.
            if (infoType == 1 || obuToken != null)
            {
                int result = jObj.GetToken<int>("$.obuInfo.result");

                string reportContent = VehicleStatusHelper.GetObuReportContent(jObj, vehicle);

                // Marks the device as having reported OBU info, whatever the OBU result value is.
                vehicle.HasGetObuInfo = true;

                _eventAggregator.GetEvent<AddDevInfoReportEvent>().Publish(new DevReportModel()
                {
                    ReportTime = dateTime.ToDateTime(),
                    PlateNo = plateNo,
                    PlateColor = plateColor,
                    ReportType = ResourceHelper.FindKey("DevObuInfoReport"),
                    ReportContent = reportContent,
                    VehicleBackgroundColor = result == 1 ?  System.Windows.Media.Brushes.Green: System.Windows.Media.Brushes.Red,
                });
            }
            else if (infoType == 2 || etcToken != null)
            {
                int result = jObj.GetToken<int>("$.etcCardInfo.result");

                // ETC card results 1 and 3 count as valid and give a green row; any other value
                // gives red.
                bool valided = result == 1 || result == 3;

                string reportContent = VehicleStatusHelper.GetEtcReportContent(jObj);

                _eventAggregator.GetEvent<AddDevInfoReportEvent>().Publish(new DevReportModel()
                {
                    ReportTime = dateTime.ToDateTime(),
                    PlateNo = plateNo,
                    PlateColor = plateColor,
                    ReportType = ResourceHelper.FindKey("DevCardInfoReport"),
                    ReportContent = reportContent,
                    VehicleBackgroundColor = valided ? System.Windows.Media.Brushes.Green : System.Windows.Media.Brushes.Red,
                });
            }
        }

        /// <summary>
        ///  处理ETC 处理过程上报 7.23.2.1.2
        /// </summary>
        /// <param name="jsonStr"></param>
        [JtMsgToken(MsgType = "etcDealReport")]
        private void OnReceivedEtcDealReport(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            _loggerFacade.Info(jsonStr);

            JObject jObj = JsonConvert.DeserializeObject<JObject>(jsonStr);

            // Guards the case where the text deserializes to null, for example a literal JSON
            // null, before tokens are read from it.
            if (jObj == null)
                return;

            string devIdno = jObj.GetToken<string>("$.devIdno");

            DeviceModel vehicle = DeviceManager.Instance.GetDevice(devIdno);

            if (vehicle == null)
                return;

            string plateNo = jObj.GetToken<string>("$.plateIdNo");

            string dateTime = jObj.GetToken<string>("$.dateTime");

            // Falls back to the device name when the payload carries no plate number.
            plateNo = string.IsNullOrEmpty(plateNo) ? vehicle.DevName : plateNo;

            int subInfoType = jObj.GetToken<int>("$.subInfoType");

            // Only sub-info type 1 with an etcInfo node produces an event; other sub-types are
            // ignored.
            if (subInfoType == 1)
            {
                JToken etcInfo = jObj.SelectToken("etcInfo");
                if (etcInfo != null)
                {
                    // GetEtcInfo returns a tuple used as deal result (Item1), display content
                    // (Item2) and row colour (Item3).
                    var result = GetEtcInfo(etcInfo);

                    // The position comes from loc.lat and loc.lng, so the ETC event carries its
                    // coordinates along with the deal result.
                    _eventAggregator?.GetEvent<AddEtcUploadEvent>().Publish(new EtcUploadEventModel()
                    {
                        DevId = devIdno,
                        DevName = plateNo,
                        Content = result.Item2,
                        DealResult = result.Item1,
                        ReportTime = dateTime.ToDateTime(),
                        VehicleBackgroundColor = result.Item3,
                        Latitude = jObj.GetToken<double>("$.loc.lat"),
                        Longitude = jObj.GetToken<double>("$.loc.lng"),
                    });
                }
            }
        }

        [JtMsgToken(MsgType = "muckcarVtCalibrationChangeReport")]
        private void OnReceivedVtCalibrationChangeReport(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            _loggerFacade.Info(jsonStr);

            JObject jObj = JsonConvert.DeserializeObject<JObject>(jsonStr);

            // The VT calibration threshold is read as one string before the device lookup.
            string thresholdT = jObj.GetToken<string>("$.adt.thresholdT");

            string devIdno = jObj.GetToken<string>("$.devIdno");

            var vehicle = DeviceManager.Instance.GetDevice(devIdno);

            if (vehicle == null)
                return;

            // A missing or empty threshold clears the device's VT flag to 0.
            if (string.IsNullOrEmpty(thresholdT))
            {
                vehicle.HasVt = 0;
                return;
            }

            var arr = thresholdT.Split(',');
            // Only a threshold of exactly three comma-separated parts sets HasVt to 1; for example
            // "a,b,c" sets it, while "a,b" returns early and leaves the previous value unchanged.
            if (arr.Length != 3) return;

            vehicle.HasVt = 1;
        }
    }
}
