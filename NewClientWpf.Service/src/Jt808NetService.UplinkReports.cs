/*
 * Turns the JSON uplink reports sent by JT/T 808 terminals into display rows, alarms and
 * notifications for the client. Each private handler is tagged with the message-type token it
 * serves. Most handlers follow the same path: drop empty input, log, parse into a JObject, find
 * the device by `devIdno`, read fields by JSONPath, build text from `ResourceHelper` keys, and
 * publish through the Prism event aggregator. Some handlers also change shared state: the device
 * object (driver match, on-duty driver, logistics alarm, battery), the vehicle status, or the
 * static `AlarmShieldHelper.AlarmShieldKeys` collection.
 */
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure.Behaviors;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
namespace NewClientWpf.Service
{
    /// <summary>
    /// JT/T 808的上行消息处理
    /// </summary>
    public partial class Jt808NetService : IJt808NetService
    {
        /// <summary>
        /// Handles a face-comparison result for a driver or blacklist picture. It may return before
        /// touching the device (unknown device, or a shielded blacklist alarm). Otherwise it
        /// updates the device's match fields and publishes one report row whose colour follows the
        /// match result.
        /// </summary>
        [JtMsgTokenAttribute(MsgType = "reportPortraitVerificationResult")]
        private void OnReceivedPortraitVerificationResult(string jsonStr)
        {
            // Empty input is dropped before logging, so it leaves no trace in the log.
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }

            _loggerFacade.Info(jsonStr);
            JObject message = JsonConvert.DeserializeObject<JObject>(jsonStr);
            // A report for a device that isn't loaded is discarded, and no device field changes.
            string devId = message.GetToken<string>("$.devIdno");
            var device = DeviceManager.Instance.GetDevice(devId);
            if (device == null)
            {
                return;
            }

            string plateNo = message.GetToken<string>("$.plateIdNo");
            // With no plate in the message, the device name is used as the row label.
            plateNo = string.IsNullOrEmpty(plateNo) ? device.DevName : plateNo;
            string reportTime = message.GetToken<string>("$.dateTime");
            int intPlateColor = message.GetToken<int>("$.plateColor");
            string certificate = message.GetToken<string>("$.certificate");
            int result = message.GetToken<int>("$.result");
            int pictureAttr = message.GetToken<int>("$.pictureAttr"); //照片类型
            // A shielded blacklist match returns here, before `IsDriverMatch` and
            // `DriverMatchResult` are written, so the device keeps its previous match state.
            if (pictureAttr == (int)RegisteredFacePicType.BlackListFaceId)
            {
                var isShield = AlarmShieldHelper.IsAlarmShield(Infrastructure.CommonStructs.DevAlarmType.CLIENT_ALARM_TYPE_BLACKLIST_MATCHING, false);
                if (isShield)
                {
                    return;
                }
            }

            // The text first comes from the numeric result. For blacklist pictures it is then
            // replaced by the fixed blacklist label, whatever the result value.
            string driverIdentityAlarmset = PeripheralAlarmHelper.GetDriverIdentityAlarmTypeDesc(result);
            if (pictureAttr == (int)RegisteredFacePicType.BlackListFaceId)
            {
                driverIdentityAlarmset = ResourceHelper.FindKey("BlackListFaceMatchingResults");
            }
            int similarDegree = message.GetToken<int>("$.similarDegree");
            string similarType = VehicleStatusHelper.GetHeiBiaoSimilarTypeDesc(message.GetToken<int>("$.similarType"));
            string faceId = message.GetToken<string>("$.faceId");
            // A driver match or a passenger match gives 2; every other result, including no match,
            // gives 0. This runs for both picture types.
            device.IsDriverMatch = result == (int)DriverMatchResult.DriverMatch || result == (int)DriverMatchResult.PassengerMatch ? 2 : 0;
            string value = string.Empty;
            // The similarity scale depends on the picture type. Driver pictures are divided by
            // 100: 8650 becomes "86.50%". Other types are shown as sent with two decimals: 87
            // becomes "87.00%".
            if (pictureAttr != (int)RegisteredFacePicType.DriverFaceId)
            {
                value = string.Format("{0}{1:f2}%", ResourceHelper.FindKey("Jt808DriverMatchSimilarValue"), similarDegree);
            }
            else
            {
                value = string.Format("{0}{1:f2}%", ResourceHelper.FindKey("Jt808DriverMatchSimilarValue"), similarDegree / 100.0);
            }
            // These three entries always lead the content, in this order. Match details are only
            // appended after them.
            var reportContents = new List<string>()
            {
                similarType, driverIdentityAlarmset, value
            };
            // Identity details are added only on a match; a failed comparison shows just the three
            // entries above.
            if (result == (int)DriverMatchResult.DriverMatch || result == (int)DriverMatchResult.PassengerMatch)
            {
                if (pictureAttr == (int)RegisteredFacePicType.DriverFaceId)
                {
                    var driver = DriverManager.Instance.GetDriverByFaceId(faceId);
                    // A certificate in the message wins. Otherwise it comes from the driver record
                    // found by face id. If no record exists it stays empty and only the label is
                    // appended.
                    certificate = string.IsNullOrEmpty(certificate) ? driver?.certificate : certificate;
                    // When no driver has this face id, the on-duty driver is cleared to null
                    // instead of kept.
                    device.OndutyDriver = driver?.Name;
                    reportContents.Add(ResourceHelper.FindKey("DriverIdentity_FaceId") + faceId);
                    reportContents.Add(ResourceHelper.FindKey("DriverIdentity_Certificate") + certificate);
                }
                else
                {
                    // A match on a non-driver picture is looked up as a passenger and labelled
                    // with the blacklist-name key.
                    var passenger = DriverManager.Instance.GetPassengerByFaceId(faceId);
                    reportContents.Add(ResourceHelper.FindKey("DriverIdentity_FaceId") + faceId);
                    reportContents.Add(ResourceHelper.FindKey("BlackName") + ": " + passenger?.Name);
                }
            }
            // Written on both match and no match, so the device always shows the latest comparison
            // text.
            device.DriverMatchResult = driverIdentityAlarmset;

            string content = reportContents.JoinTogether(',');
            // Any picture type other than the driver face gets the blacklist report type. The row
            // is green on a driver or passenger match and red otherwise.
            _eventAggregator.GetEvent<AddDevInfoReportEvent>().Publish(new DevReportModel()
            {
                ReportTime = reportTime.ToDateTime(),
                PlateNo = plateNo,
                PlateColor = CommonHelper.GetPlateColor(intPlateColor),
                ReportType = pictureAttr == (int)RegisteredFacePicType.DriverFaceId ? ResourceHelper.FindKey("DriverIdentity_DriverMatch") : ResourceHelper.FindKey("BlackListFaceMatchingResults"),
                ReportContent = content,
                VehicleBackgroundColor = result == (int)DriverMatchResult.DriverMatch || result == (int)DriverMatchResult.PassengerMatch ? Brushes.Green : Brushes.Red
            });

        }

        /// <summary>
        /// Handles logistics-lock reports. One branch per report type produces a report row, an
        /// alarm, an acknowledgement event or a battery update. Three type or result checks then
        /// run after whichever branch ran.
        /// </summary>
        [JtMsgTokenAttribute(MsgType = "logisticsLockStatus")]
        private void OnReceivedLogisticsLockStatus(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }

            // Masking is done on a deep copy. That keeps `message` intact, so the
            // set-verification-code branch can still read the real password.
            JObject message = JsonConvert.DeserializeObject<JObject>(jsonStr);
            var logMessage = message?.DeepClone() as JObject;
            var logPassword = logMessage?.SelectToken("$.dataInfo.password") as JValue;
            if (logPassword != null)
            {
                logPassword.Value = "***";
            }
            _loggerFacade.Info(logMessage != null ? logMessage.ToString(Formatting.None) : jsonStr);
            // The device lookup comes after logging, so reports for unknown devices are still
            // logged (masked) before being dropped.
            string devId = message.GetToken<string>("$.devIdno");
            var device = DeviceManager.Instance.GetDevice(devId);
            if (device == null)
            {
                return;
            }

            string time = message.GetToken<string>("$.dataInfo.time");
            int type = message.GetToken<int>("$.dataInfo.type");
            // The message id is used only in the set-period acknowledgement below.
            uint ackReportMsgIdNum = message.GetToken<uint>("$.dataInfo.messageId");
            int warnType = message.GetToken<int>("$.dataInfo.warnType");
            double longitude = message.GetToken<double>("$.dataInfo.lon");
            double latitude = message.GetToken<double>("$.dataInfo.lat");
            int result = message.GetToken<int>("$.dataInfo.result");
            string serialNumber = message.GetToken<string>("$.dataInfo.serialNumber");
            // Exactly one of these branches runs for each report.
            if (type == (int)LogisticsLockReportType.ReportLockUnlockResult)
            {
                // The raw result and serial number go out first, for whatever waits on an unlock
                // reply. The display row follows.
                _eventAggregator.GetEvent<ReportUnlockResultEvent>().Publish(new ReportUnlockResultEventParam(){
                    ReportType = type, Result = result, SerialNum = serialNumber
                });
                // The row is red both on plain failure and on "lock succeeded, unlock failed".
                string lockStatusResult = VehicleStatusHelper.GetLogisticsUnlockResult(result);
                _eventAggregator.GetEvent<AddDevInfoReportEvent>().Publish(new DevReportModel(){
                    ReportTime = time.ToDateTime(),
                    PlateNo = device?.DevName,
                    PlateColor = device?.PlateColor,
                    ReportType = VehicleStatusHelper.GetLogisticsStatusReportTypeDesc(type),
                    ReportContent = lockStatusResult + "," + ResourceHelper.FindKey("LogisticsSerialNum") + ":" + serialNumber,
                    VehicleBackgroundColor = result == (int)LogisticsReportResult.Failure || result == (int)LogisticsReportResult.LockSuccessUnlockFailure ? Brushes.Red : Brushes.Green
                });
            }
            else if (type == (int)LogisticsLockReportType.SetLockVerificationCode)
            {
                // Read from the unmasked message, so the report row shows the real password even
                // though the log shows "***".
                string password = message.GetToken<string>("$.dataInfo.password");
                _eventAggregator.GetEvent<AddDevInfoReportEvent>().Publish(new DevReportModel(){
                    ReportTime = time.ToDateTime(),
                    PlateNo = device?.DevName,
                    PlateColor = device?.PlateColor,
                    ReportType = ResourceHelper.FindKey("LogisticsDynamicPwdUpload"),
                    ReportContent = ResourceHelper.FindKey("LogisticsSerialNum") + ":" + serialNumber + "," + ResourceHelper.FindKey("LogisticsSetDynamicPwd") + ":" + password,
                    VehicleBackgroundColor = Brushes.Green
                });
            }
            else if (type == (int)LogisticsLockReportType.ReportAlarmFromLockOneByOne)
            {
                // Latitude comes first, with six decimals: lat 22.5, lon 113.9 gives
                // "22.500000,113.900000". An invalid position gives the localized "InValid" text
                // instead.
                string position = CommonHelper.IsValidPosition(longitude, latitude) ? string.Format("{0:f6},{1:f6}", latitude, longitude) : ResourceHelper.FindKey("InValid");
                string alarmDesc = CommonHelper.GetLogisticsAlarmInfo(type, warnType, device);
                // Published as a starting, non-JT alarm. The same position string fills both
                // `Location` and `Lat_lng`.
                _eventAggregator.GetEvent<AddVehicleAlarmEvent>().Publish(new AddVehicleAlarmEventParam(){
                    DevId = devId, DevName = device?.DevName, AlarmTime = time, AlarmType = alarmDesc,
                    Location = position, Latitude = latitude, Longitude = longitude, AlarmContent = ResourceHelper.FindKey("LogisticsSerialNum") + ":" + serialNumber,
                    IsJtDevAlarm = false, IsStart = true, Lat_lng = position,
                    AlarmId = CommonHelper.GetTimeStamp(time.ToDateTime()) + (uint)System.DateTime.Now.Millisecond });
                // The alarm text is rebuilt from the device's `LogisticsAlarm` flags after the
                // alarm is published.
                device.LogisticsAlarmInfo = CommonHelper.GetLogisticsAlarmInfoByFlag(device.LogisticsAlarm);
            }
            else if (type == (int)LogisticsLockReportType.ReportElectricity)
            {
                // A battery report changes only the device field and publishes no row: 76 becomes
                // "76%".
                int electricity = message.GetToken<int>("$.dataInfo.electricity");
                device.ElectricityStatus = string.Format("{0}%", electricity);
            }
            else
            {
                //0成功，1失败
                string lockStatusResult = result == (int)LogisticsReportResult.Valid ? ResourceHelper.FindKey("Success") : ResourceHelper.FindKey("Failed");
                // Only `Valid` reads as success. Any other value shows "Failed", yet the row turns
                // red only for `Failure`.
                _eventAggregator.GetEvent<AddDevInfoReportEvent>().Publish(new DevReportModel(){
                    ReportTime = time.ToDateTime(),
                    PlateNo = device?.DevName,
                    PlateColor = device?.PlateColor,
                    ReportType = VehicleStatusHelper.GetLogisticsStatusReportTypeDesc(type),
                    ReportContent = lockStatusResult + "," + ResourceHelper.FindKey("LogisticsSerialNum") + ":" + serialNumber,
                    VehicleBackgroundColor = result == (int)LogisticsReportResult.Failure ? Brushes.Red : Brushes.Green
                });
            }

            if (type == (int)LogisticsLockReportType.SetLockPeriod)
            {
                // The acknowledgement carries the serial number, the message id and the result, so
                // a waiter can match it to its request.
                _eventAggregator.GetEvent<ReportSetLocateIntervalResultEvent>().Publish(Tuple.Create(serialNumber, ackReportMsgIdNum, result));
            }

            //如果是布防指令回复，则清空物流设备定位间隔变更报警及单点报警信息
            if (type == (int)LogisticsLockReportType.SetLockReportOneByOne)
            {
                // Clearing both the flags and the text together keeps them consistent, since the
                // text is otherwise derived from the flags.
                device.LogisticsAlarm = 0;
                device.LogisticsAlarmInfo = string.Empty;
            }

            //如果操作成功，则上报设备锁状态
            if (result == (int)LogisticsReportResult.Valid)
            {
                // This runs for any report type whose result is `Valid`, including the alarm and
                // battery types above.
                ReportLockStatus(device, type);
            }
        }

        /// <summary>
        /// Unlike most handlers, there is no empty-input guard here. The raw JSON is logged and
        /// then deserialized into a typed model.
        /// </summary>
        [JtMsgTokenAttribute(MsgType = "jt808UpgradeStartSendDataProgressNotify")]
        private void OnUpgradeStartSendDataProgress(string jsonStr)
        {
            _loggerFacade.Info(jsonStr);
            UpgradeSendDataProgressNotifyModel upgradeReport = JsonConvert.DeserializeObject<UpgradeSendDataProgressNotifyModel>(jsonStr);
            if (upgradeReport != null)
            {
                // Published only when deserialization yields an object.
                _eventAggregator.GetEvent<ReportDevF3UpgradeStartSendResultEvent>().Publish(
                    upgradeReport);
            }
        }

        /// <summary>
        /// Same pattern as the start-progress handler, but nothing is logged, so frequent progress
        /// updates don't fill the log.
        /// </summary>
        [JtMsgTokenAttribute(MsgType = "jt808UpgradeProgressNotify")]
        private void OnUpgradeProgress(string jsonStr)
        {
            UpgradeProgressNotifyModel upgradeReport = JsonConvert.DeserializeObject<UpgradeProgressNotifyModel>(jsonStr);
            if (upgradeReport != null)
            {
                _eventAggregator.GetEvent<ReportDevF3UpgradeProgressResultEvent>().Publish(
                    upgradeReport);
            }
        }

        /// <summary>
        /// Collects the terminal's identity and version fields into one comma-separated report row.
        /// </summary>
        [JtMsgTokenAttribute(MsgType = "terminalExtInfoReport")]
        private void OnReceivedTerminalExtInfoReport(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }

            _loggerFacade.Info(jsonStr);
            JObject message = JsonConvert.DeserializeObject<JObject>(jsonStr);
            string devId = message.GetToken<string>("$.devIdno");
            var device = DeviceManager.Instance.GetDevice(devId);
            if (device == null)
            {
                return;
            }

            List<string> reportContents = new List<string>();
            uint protocolType = message.GetToken<uint>("$.protocol");
            // The protocol number is shown as sent, not turned into a description.
            reportContents.Add(string.Format("{0}{1}", ResourceHelper.FindKey("TerminalInfoProcotol"), protocolType));
            string simCard = message.GetToken<string>("$.simNo");
            reportContents.Add(ResourceHelper.FindKey("TerminalInfoSim") + simCard);
            string iccid = message.GetToken<string>("$.iccid");
            reportContents.Add(ResourceHelper.FindKey("TerminalInfoIccid") + iccid);
            string sn = message.GetToken<string>("$.sn");
            reportContents.Add(ResourceHelper.FindKey("TerminalInfoSn") + sn);
            string mac = message.GetToken<string>("$.mac");
            reportContents.Add(ResourceHelper.FindKey("TerminalInfoMac") + mac);
            int screenWidth = message.GetToken<int>("$.screenResolutionW");
            int screenHeight = message.GetToken<int>("$.screenResolutionH");
            // Resolution is shown as width*height: 1280 and 720 give "1280*720".
            reportContents.Add(string.Format("{0}{1}*{2}", ResourceHelper.FindKey("TerminalInfoResolution"), screenWidth, screenHeight));
            string apkVer = message.GetToken<string>("$.apkVer");
            reportContents.Add(ResourceHelper.FindKey("TerminalInfoApkVer") + apkVer);
            string mcuVer = message.GetToken<string>("$.mcuVer");
            reportContents.Add(ResourceHelper.FindKey("TerminalInfoMcuVer") + mcuVer);
            string mdvrVer = message.GetToken<string>("$.mdvrVer");
            reportContents.Add(ResourceHelper.FindKey("TerminalInfoMdvrVer") + mdvrVer);
            string operVer = message.GetToken<string>("$.operVer");
            reportContents.Add(ResourceHelper.FindKey("TerminalInfoOsVer") + operVer);
            string appVer = message.GetToken<string>("$.appVer");
            reportContents.Add(ResourceHelper.FindKey("TerminalInfoAppVer") + appVer);
            string speechRecognitionAlgorithmVer = message.GetToken<string>("$.speechRecognitionAlgorithmVer");
            reportContents.Add(ResourceHelper.FindKey("TerminalInfoAlgorithmVer") + speechRecognitionAlgorithmVer);
            // The message carries no report time, so local receive time is used.
            _eventAggregator.GetEvent<AddDevInfoReportEvent>().Publish(new DevReportModel(){
                ReportTime = DateTime.Now,
                PlateNo = device.DevName,
                PlateColor = device.PlateColor,
                ReportType = ResourceHelper.FindKey("TerminalInfoCollectionReport"),
                ReportContent = reportContents.JoinTogether(','),
                VehicleBackgroundColor = Brushes.Green
            });
        }


        /// <summary>
        /// Collects the terminal's resource usage into one report row, timed by the terminal's own
        /// clock.
        /// </summary>
        [JtMsgTokenAttribute(MsgType = "terminalStateExtInfoReport")]
        private void OnReceivedTerminalStateExtInfoReport(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }

            _loggerFacade.Info(jsonStr);
            JObject message = JsonConvert.DeserializeObject<JObject>(jsonStr);
            string devId = message.GetToken<string>("$.devIdno");
            var device = DeviceManager.Instance.GetDevice(devId);
            if (device == null)
            {
                return;
            }

            List<string> reportContents = new List<string>();
            int protocolType = message.GetToken<int>("$.protocol");
            reportContents.Add(string.Format("{0}{1}", ResourceHelper.FindKey("TerminalStateProcotol"), protocolType));
            int cpu = message.GetToken<int>("$.cpuUsed");
            // CPU arrives in tenths of a percent: 455 becomes "45.5%".
            reportContents.Add(string.Format("{0}{1}%", ResourceHelper.FindKey("TerminalStateCpu"), cpu * 0.1));
            int ram = message.GetToken<int>("$.ramUsed");
            // RAM and storage are shown as sent with an "M" suffix; no unit conversion is done.
            reportContents.Add(string.Format("{0}{1}M", ResourceHelper.FindKey("TerminalStateRam"), ram));
            int storage = message.GetToken<int>("$.storageUsed");
            reportContents.Add(string.Format("{0}{1}M", ResourceHelper.FindKey("TerminalStateStorage"), storage));
            int networkType = message.GetToken<int>("$.mobileCommNetState");
            // An unknown network type adds an empty entry rather than being left out, so the list
            // keeps its positions.
            reportContents.Add(VehicleStatusHelper.GetJk6ANetworkType(networkType) ?? string.Empty);
            string terminalTime = message.GetToken<string>("$.terminalTime");
            reportContents.Add(ResourceHelper.FindKey("TerminalStateTerminalTime") + terminalTime);
            // Uses the terminal-reported time rather than local time, unlike the ext-info report.
            _eventAggregator.GetEvent<AddDevInfoReportEvent>().Publish(new DevReportModel(){
                ReportTime = terminalTime.ToDateTime(),
                PlateNo = device.DevName,
                PlateColor = device.PlateColor,
                ReportType = ResourceHelper.FindKey("TerminalInfoCollectionReport"),
                ReportContent = reportContents.JoinTogether(','),
                VehicleBackgroundColor = Brushes.Green
            });
        }


        /// <summary>
        /// Keyword alarms are forwarded unparsed; subscribers must read the JSON themselves.
        /// </summary>
        [JtMsgTokenAttribute(MsgType = "keywordAlarmReport")]
        private void OnReceivedKeywordAlarmReport(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }

            // Logging alarm payloads depends on a user privilege, so these messages may not appear
            // in the log.
            if (UserPrivilegeManager.Instance.EnableLogAlarmData)
            {
                _loggerFacade.Info(jsonStr);
            }

            _eventAggregator.GetEvent<AddKeywordAlarmToMonitorListEvent>().Publish(jsonStr);
        }

        /// <summary>
        /// Forwards a driving-recorder upload progress message as a typed model.
        /// </summary>
        [JtMsgTokenAttribute(MsgType = "vehicleDrivingRecorderFileUploadProgress")]
        private void OnReceivedVehicleDrivingRecorderFileUploadProgress(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }

            _loggerFacade.Info(jsonStr);
            var uploadMessage = JsonConvert.DeserializeObject<DrivingRecorderFileUploadMessage>(jsonStr);
            // Published even if deserialization returns null; subscribers must handle that.
            _eventAggregator.GetEvent<ReportDrivingRecorderFileUploadEvent>().Publish(uploadMessage);
        }

        /// <summary>
        /// Replaces the client's alarm-shield keys with the list sent by the server, then announces
        /// that loading has finished.
        /// </summary>
        [JtMsgTokenAttribute(MsgType = "alarmShieldNotify")]
        private void OnReceivedAlarmShieldNotify(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }

            _loggerFacade.Info(jsonStr);
            JObject message = JsonConvert.DeserializeObject<JObject>(jsonStr);
            var status = message.GetToken<int>("$.status");
            // Only status 0 applies the list; any other status leaves the current keys untouched.
            if (status == 0)
            {
                var alarmShields = message.GetToken<string>("$.alarmShieldList");
                // An empty list returns before `Clear`, so the earlier shield keys stay in force
                // and no completion event is sent.
                if (!alarmShields.IsNotNullAndEmpty())
                {
                    return;
                }

                AlarmShieldHelper.AlarmShieldKeys.Clear();
                // The list is split on commas with no trimming or de-duplication: "a,,b" adds "a",
                // "" and "b".
                var alarmShieldList = alarmShields.Split(',').ToList();
                alarmShieldList.ForEach(alarm =>
                {
                    AlarmShieldHelper.AlarmShieldKeys.Add(alarm);
                });
                // Subscribers receive the same split list that was just stored.
                _eventAggregator.GetEvent<UserAlarmShieldLoadCompletedEvent>().Publish(alarmShieldList);
            }
        }

        /// <summary>
        /// Passes the announcement JSON through to subscribers unparsed.
        /// </summary>
        [JtMsgTokenAttribute(MsgType = "announcementPublish")]
        private void OnReceivedAnnouncementPublish(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }

            _loggerFacade.Info(jsonStr);
            _eventAggregator.GetEvent<AnnouncementPublishNotifyEvent>().Publish(jsonStr);
        }

        /// <summary>
        /// Passes the video-frame result JSON through to subscribers unparsed.
        /// </summary>
        [JtMsgTokenAttribute(MsgType = "reportGetVideoFrameResult")]
        private void OnReceivedReportGetVideoFrameResult(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }

            _loggerFacade.Info(jsonStr);
            _eventAggregator.GetEvent<ReportGetVideoFrameResultEvent>().Publish(jsonStr);
        }

        /// <summary>
        /// Handles media that a device uploaded over HTTP, with no empty-input guard. Only
        /// video-frame events produce a snapshot log entry; other event types are parsed and then
        /// ignored.
        /// </summary>
        [JtMsgTokenAttribute(MsgType = "httpMediaDataUploaded")]
        private void OnReceivedHttpMediaDataUploaded(string jsonStr)
        {
            _loggerFacade.Info(jsonStr);
            JObject message = JsonConvert.DeserializeObject<JObject>(jsonStr);
            string devId = message.GetToken<string>("$.devIdno");
            var device = DeviceManager.Instance.GetDevice(devId);
            if (device == null)
            {
                return;
            }

            long mediaId = message.GetToken<long>("$.mediaId");
            int eventType = message.GetToken<int>("$.eventType");
            int mediaType = message.GetToken<int>("$.mediaType"); //0图像 1音频
            int channel = message.GetToken<int>("$.channel");

            string url = message.GetToken<string>("$.url");
            string fileName = message.GetToken<string>("$.fileName");

            if (eventType == (int)MultimediaEventType.VideoFrame)
            {
                // Success is judged only by whether a URL came back, and the event time is local
                // receive time.
                SnapshotEventModel snapshot = new SnapshotEventModel()
                {
                    DevName = device.DevName,
                    ChannelName = CommonHelper.GetChannelName(device, channel),
                    EventTime = DateTime.Now,
                    SnapshotType = ResourceHelper.FindKey("VideoFrameTask"),
                    Status = string.IsNullOrEmpty(url) ? ResourceHelper.FindKey("Failed") : ResourceHelper.FindKey("Success"),
                    FilePath = url
                };
                _eventAggregator.GetEvent<AddSnapShotLogEvent>().Publish(snapshot);
            } 
        }

        /// <summary>
        /// Stores a CAN/OBD data description on the vehicle status, then announces an update for
        /// that device.
        /// </summary>
        [JtMsgTokenAttribute(MsgType = "canProtocolObdDataReport")]
        private void OnReceivedCanObdData(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }

            _loggerFacade.Info(jsonStr);
            JObject message = JsonConvert.DeserializeObject<JObject>(jsonStr);
            string devId = message.GetToken<string>("$.devIdno");
            var device = DeviceManager.Instance.GetDevice(devId);
            if (device == null)
            {
                return;
            }
            // A report without an `obdInfo` object is dropped silently after logging.
            var obdInfo = message.SelectToken("obdInfo");
            if (obdInfo == null)
            {
                return;
            }
            // With no stored status for the device, nothing changes and no update event is
            // published.
            var vInfo = JtVehicleStateManager.Instance.GetStatus(devId);
            if (vInfo != null)
            {
                vInfo.ObdStatus = VehicleStatusHelper.GetXinJiangObdDataDesc(obdInfo);
                // The GPS-updated event is reused, with the device id, so views refresh the
                // changed status.
                _eventAggregator.GetEvent<ReportGpsUpdatedEvent>().Publish(devId);
            }
        }
    }
}
