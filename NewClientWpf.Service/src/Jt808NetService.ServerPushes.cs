/*
 * Turns JSON push messages from the server into client-side state changes and UI events. Each
 * handler carries a JtMsgToken attribute naming one message type and receives the raw JSON text.
 * Most handlers follow the same path: return on empty input, log, deserialize into a model, look
 * up the device in DeviceManager, and return quietly if any step yields null. Survivors then
 * update device or vehicle state and publish Prism events through the shared _eventAggregator:
 * device report rows, system log lines, alarm list entries, media viewer popups and snapshot log
 * entries. Online-state and alarm handlers also go through the UserPrivilegeManager and
 * EventSoundHelper singletons.
 */
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.Infrastructure;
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
using System.IO;
using System.Text;

namespace NewClientWpf.Service
{
    public partial class Jt808NetService : IJt808NetService
    {
        #region 处理服务器推送给客户端的消息

        /// <summary>
        /// 处理服务器上传的司机刷卡信息推送
        /// </summary>
        [JtMsgToken(MsgType = "driverInfo")]
        private void OnReceivedDriverInfo(string jsonStr)
        {
            // An empty payload is dropped before logging, so nothing is logged, changed or
            // published for it.
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }
            // The raw JSON is always logged here, unlike the online and alarm handlers further
            // down, which log only when EnableLogAlarmData is set.
            _loggerFacade.Info(jsonStr);
            var obj = jsonStr.DeserializeJsonToObject<DriverInfoModel>();
            if (obj == null)
            {
                return;
            }
            // A push for a device that DeviceManager does not know is ignored entirely: no state
            // update and no report row.
            var device = DeviceManager.Instance.GetDevice(obj.DevId);
            if (device == null)
            {
                return;
            }
            // The pushed value is shifted up by one before it is stored on the device, so IsMatch
            // 0 is stored as 1 and IsMatch 1 is stored as 2.
            device.IsDriverMatch = obj.IsMatch + 1; //0为未匹配；1为成功
            device.OndutyDriver = obj.Name;
            device.szDriverLicenseNumED = obj.PersonalId;

            // The formatted driver text is built once and used twice: it goes to the vehicle state
            // manager and, for on-duty pushes, into the report row.
            var str = CommonHelper.GetDriverInfo(obj);
            JtVehicleStateManager.Instance.UpdateDriverInfoFromDriverInfoCollect(obj.DevId, obj, str);

            // PlateNo comes from the device record, not the pushed model. Only State 1 shows the
            // driver text; every other State shows the localized off-duty text.
            _eventAggregator.GetEvent<AddDevInfoReportEvent>().Publish(new DevReportModel
            {
                PlateNo = device.VechileNo,
                PlateColor = CommonHelper.GetPlateColor(obj.PlateColor),
                ReportContent = obj.State == 1 ? str : ResourceHelper.FindKey("Jt808DriverOffDuty"),
                ReportTime = Convert.ToDateTime(obj.ReportTime),
                ReportType = ResourceHelper.FindKey("Jt808PushDriverInfoHeader"),
            });
        }

        /// <summary>
        /// 处理从机推送的司机刷卡信息
        /// </summary>
        [JtMsgToken(MsgType = "jT2019DriverInfo")]
        private void OnReceivedJt2019DriverInfo(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }
            _loggerFacade.Info(jsonStr);
            // Follows the same steps as the driverInfo handler but reads a JtNewDriverInfoModel,
            // so changes to one usually belong in both.
            var obj = jsonStr.DeserializeJsonToObject<JtNewDriverInfoModel>();
            if (obj == null)
            {
                return;
            }
            var device = DeviceManager.Instance.GetDevice(obj.DevId);
            if (device == null)
            {
                return;
            }
            // Uses the same off-by-one shift as the driverInfo handler: IsMatch 0 is stored as 1
            // and IsMatch 1 as 2.
            device.IsDriverMatch = obj.IsMatch + 1; //0为未匹配；1为成功
            device.OndutyDriver = obj.Name;
            device.szDriverLicenseNumED = obj.PersonalId;

            // A formatter for the newer model replaces GetDriverInfo. The result still feeds the
            // same state-manager call and report row.
            var str = CommonHelper.GetJtNewDriverInfo(obj);
            JtVehicleStateManager.Instance.UpdateDriverInfoFromDriverInfoCollect(obj.DevId, obj, str);
            _eventAggregator.GetEvent<AddDevInfoReportEvent>().Publish(new DevReportModel
            {
                PlateNo = device.VechileNo,
                PlateColor = CommonHelper.GetPlateColor(obj.PlateColor),
                ReportContent = obj.State == 1 ? str : ResourceHelper.FindKey("Jt808DriverOffDuty"),
                ReportTime = Convert.ToDateTime(obj.ReportTime),
                ReportType = ResourceHelper.FindKey("Jt808PushDriverInfoHeader"),
            });
        }

        /// <summary>
        /// 处理媒体文件上传完毕的通知
        /// </summary>
        [JtMsgToken(MsgType = "mediaUploaded")]
        private void OnReceivedMediaUploaded(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }
            _loggerFacade.Info(jsonStr);
            // mediaDataUploaded uses the same model. This handler passes false to
            // GetMediaUploadDesc and puts no MediaUrl or FileName in the report.
            var obj = jsonStr.DeserializeJsonToObject<MediaUploadModel>();
            if (obj == null)
            {
                return;
            }
            // The device record is needed only as input to GetMediaUploadDesc. The plate shown
            // comes from the pushed PlateIdNo.
            var device = DeviceManager.Instance.GetDevice(obj.DevId);
            if (device == null)
            {
                return;
            }
            _eventAggregator.GetEvent<AddDevInfoReportEvent>().Publish(new DevReportModel
            {
                PlateNo = obj.PlateIdNo,
                PlateColor = CommonHelper.GetPlateColor(obj.PlateColor),
                ReportContent = CommonHelper.GetMediaUploadDesc(obj, device, false),
                ReportTime = Convert.ToDateTime(obj.ReportTime),
                ReportType = ResourceHelper.FindKey("Jt808PushMediaUploadedHeader"),
                CodecType = obj.Codec,
                Channel = obj.ChannelIndex,
                MediaType = obj.MediaType,
            });
        }

        /// <summary>
        /// 处理媒体文件上传完毕(媒体数据上传)
        /// </summary>
        [JtMsgToken(MsgType = "mediaDataUploaded")]
        private void OnReceivedMediaDataUploaded(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }
            _loggerFacade.Info(jsonStr);
            // Shares MediaUploadModel with mediaUploaded. This variant also carries the file URL
            // and name into the UI.
            var data = jsonStr.DeserializeJsonToObject<MediaUploadModel>();
            if (data == null)
            {
                return;
            }
            var device = DeviceManager.Instance.GetDevice(data.DevId);
            if (device==null)
            {
                return;
            }
            // Passing true to GetMediaUploadDesc and filling MediaUrl and FileName lets the report
            // row point at the uploaded file.
            _eventAggregator.GetEvent<AddDevInfoReportEvent>().Publish(new DevReportModel
            {
                PlateNo = data.PlateIdNo,
                PlateColor = CommonHelper.GetPlateColor(data.PlateColor),
                ReportContent = CommonHelper.GetMediaUploadDesc(data, device, true),
                ReportTime = Convert.ToDateTime(data.ReportTime),
                ReportType = ResourceHelper.FindKey("Jt808PushMediaDataUploadedHeader"),
                MediaUrl = data.MediaUrl,
                CodecType = data.Codec,
                Channel = data.ChannelIndex,
                FileName = data.FileName,
                MediaType = data.MediaType,
            });

            //只有有权限的账号才弹出快照
            //快照图片/视频直接弹出查看

            var fileName = Path.GetFileName(data.MediaUrl);
            // Maps MediaType 0 to Picture and 1 to Audio. Every other value, such as 2 or 5, maps
            // to Video.
            var mediaType = data.MediaType == 0 ? MediaType.Picture : data.MediaType == 1 ? MediaType.Audio : MediaType.Video;
            // Only the viewer popup depends on this permission check. The report row above and the
            // snapshot log below are published for every user.
            if (UserPrivilegeManager.Instance.HasPermission("625", "notify.snapshot"))
            {
                // The callbacks capture device and data, so later clicks act on this push's device
                // and file.
                _eventAggregator.GetEvent<ShowMediaViewEvent>()
                .Publish(new MediaViewModel
                {
                    MediaType = mediaType,
                    Title = fileName,
                    UrlSource = data.MediaUrl,
                    ShowHandleButton = true,
                    DevId = device.DevID,
                    PhoneCommandCallback = () =>
                    {
                        //点击后跳转到视频下载界面
                        _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(new Model.ShowJt808WindowEventParam
                        {
                            MenuType = Infrastructure.CommonStructs.Jt808MenuEnum.Jt808VideoDownLoad,
                            DevId = device.DevID,
                        });
                    },
                    HandleCommandCallback = (p, v, t) =>
                    {
                        // Forwards the three callback arguments together with this push's MediaUrl
                        // and ReportTime to HandleOverloadSnapshot.
                        HandleOverloadSnapshot(p, v, t, data.MediaUrl, data.ReportTime);
                    },
                });
            }
            // The snapshot log is written only for pictures (MediaType 0), whether or not the
            // popup was shown.
            if (data.MediaType == 0)
            {
                // EventTime is the local time of receipt, not ReportTime. An empty MediaUrl marks
                // the snapshot as failed, and any other value marks it as successful.
                var snapInfo = new SnapshotEventModel()
                {
                    DevName = data.PlateIdNo,
                    ChannelName = CommonHelper.GetChannelName(device, data.ChannelIndex),
                    EventTime = DateTime.Now,
                    SnapshotType = ResourceHelper.FindKey("RemoteSnapShot"),
                    Status = string.IsNullOrEmpty(data.MediaUrl) ? ResourceHelper.FindKey("SnapShotFailed") : ResourceHelper.FindKey("SnapShotSuccess"),
                    FilePath = data.MediaUrl,
                };
                _eventAggregator.GetEvent<AddSnapShotLogEvent>().Publish(snapInfo);
            }
        }

        /// <summary>
        /// 处理从机透传消息
        /// </summary>
        [JtMsgToken(MsgType = "transparentPortDataEvent")]
        private void OnReceivedTransparentPortDataEvent(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }
            _loggerFacade.Info(jsonStr);
            var obj = jsonStr.DeserializeJsonToObject<TransparentPortDataModel>();
            // The null-conditional covers both a failed deserialization and an empty EventContent
            // with a single check.
            if (string.IsNullOrEmpty(obj?.EventContent))
            {
                return;
            }
            // Convert.FromBase64String throws FormatException on text that is not valid Base64.
            // Nothing in this method catches that exception.
            var byteArray = Convert.FromBase64String(obj.EventContent);
            var content = Encoding.Default.GetString(byteArray);

            // Both the content and the type label come from DataType. The content formatter gets
            // the decoded bytes rather than the Base64 text.
            _eventAggregator.GetEvent<AddDevInfoReportEvent>().Publish(new DevReportModel
            {
                PlateNo = obj.PlateIdNo,
                PlateColor = CommonHelper.GetPlateColor(obj.PlateColor),
                ReportContent = CommonHelper.GetTransparentPortDataContent(obj.DataType, byteArray),
                ReportTime = Convert.ToDateTime(obj.ReportTime),
                ReportType = CommonHelper.GetTransparentPortDataType(obj.DataType)
            });
        }

        /// <summary>
        /// 处理设备主机压缩包上传
        /// </summary>
        [JtMsgToken(MsgType = "compressedData")]
        private void OnReceivedCompressedData(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }
            _loggerFacade.Info(jsonStr);
            // No device lookup is done here; the message goes to the system log and not to a
            // device report row.
            var obj = jsonStr.DeserializeJsonToObject<CompressedDataModel>();
            if (obj == null)
            {
                return;
            }
            // CompressedData is published exactly as received, without the unzip step that the
            // jT2019CompressData handler applies.
            _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel
            {
                EventTime = DateTime.Now,
                EventContent = obj.CompressedData,
            });
        }

        /// <summary>
        /// 处理从机压缩包上传
        /// </summary>
        [JtMsgToken(MsgType = "jT2019CompressData")]
        private void OnReceivedJt2019CompressedData(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }
            _loggerFacade.Info(jsonStr);
            var obj = jsonStr.DeserializeJsonToObject<CompressedDataModel>();
            if (obj == null)
            {
                return;
            }
            // Decodes and unzips the Base64 payload through CommonHelper before logging. The
            // localized prefix tells these entries apart from other log lines.
            var str = CommonHelper.UnzipBase64String(obj.CompressedData);
            _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel
            {
                EventTime = DateTime.Now,
                EventContent = ResourceHelper.FindKey("CompressedDataUpload") + str,
            });
        }

        /// <summary>
        /// 处理RSA加密key
        /// </summary>
        [JtMsgToken(MsgType = "rsaCmdEvent")]
        private void OnReceivedRsaCmdEvent(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }
            _loggerFacade.Info(jsonStr);
            var obj = jsonStr.DeserializeJsonToObject<RsaCmdModel>();
            if (obj == null)
            {
                return;
            }
            // Writes only the device id and the n and e fields to the system log monitor; nothing
            // else is done with them.
            _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel
            {
                EventTime = DateTime.Now,
                EventContent = $"dev id ({obj.DevId}),RSA (n,e)=>({obj.Nfield},{obj.Efield})",
            });
        }

        /// <summary>
        /// 上下线推送处理
        /// </summary>
        [JtMsgToken(MsgType = "devOnlineOrOffline")]
        private void OnReceivedDevOnlineOrOffline(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }
            // The raw JSON is logged only when EnableLogAlarmData is set.
            if (UserPrivilegeManager.Instance.EnableLogAlarmData)
            {
                _loggerFacade.Info(jsonStr);
            }
            var jsonModel = jsonStr.DeserializeJsonToObject<DevOnlineStatusModel>();
            if (jsonModel == null)
            {
                return;
            }
            var device = DeviceManager.Instance.GetDevice(jsonModel.DevId);
            if (device == null)
            {
                return;
            }
            var desc = string.Empty;
            // Only Online == 1 counts as online. Any other value, including values other than 0,
            // takes the offline branch.
            if (jsonModel.Online == 1)
            {
                var onLineParam = new VehicleOnlineParam { DevId = jsonModel.DevId, Online = true, StateChanged = true };
                // The same parameter is published twice: wrapped in a one-item list for the
                // refresh event, and alone for the cache event. StateChanged is always true here.
                _eventAggregator.GetEvent<RefreshVehicleOnlineInfoEvent>().Publish(new List<VehicleOnlineParam> { onLineParam });
                _eventAggregator.GetEvent<UpdateVehicleOnlineStatusCacheEvent>().Publish(onLineParam);
                
                // Only devices whose DevType is 12 produce an extra report row with their IMEI and
                // software version. MediaType is set to -1 on that row.
                if (jsonModel.DevType == 12)
                {
                    _eventAggregator.GetEvent<AddDevInfoReportEvent>().Publish(new DevReportModel
                    {
                        PlateNo = jsonModel.PlateIdNo,
                        PlateColor = CommonHelper.GetPlateColor(jsonModel.PlateColor),
                        ReportContent = $"IMEI:{jsonModel.Imei}, {ResourceHelper.FindKey("Version")}{jsonModel.SoftVersion}",
                        ReportTime = jsonModel.ReportTime.ToDateTime(),
                        ReportType = ResourceHelper.FindKey("DevInfoReportType"),
                        MediaType = -1,
                    });
                }
            }
            else
            {
                var offLineParam = new VehicleOnlineParam { DevId = jsonModel.DevId, Online = false, StateChanged = true };
                _eventAggregator.GetEvent<RefreshVehicleOnlineInfoEvent>().Publish(new List<VehicleOnlineParam> { offLineParam });
                _eventAggregator.GetEvent<UpdateVehicleOnlineStatusCacheEvent>().Publish(offLineParam);
            }
            // The same localized online or offline text is used for both the system log line and
            // the alarm reminder.
            desc = jsonModel.Online == 1 ? ResourceHelper.FindKey("Online") : ResourceHelper.FindKey("Offline");
            _eventAggregator?.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel
            {
                EventTime = DateTime.Now,
                EventContent = device.DevNameID + " " + desc,
            });
            var soundType = jsonModel.Online == 1 ? SoundType.DevOnLine : SoundType.DevOffLine;
            // CanShowMsg controls only the reminder. DoPlaySound below is called in both cases, so
            // any check on sound playback happens inside that helper.
            if (EventSoundHelper.Instance.CanShowMsg(soundType))
            {
                // Passes the fixed value 33 along with the plate, report time and the online or
                // offline text.
                DoAlarmRemind(
                    jsonModel.DevId, 
                    33,
                    jsonModel.PlateIdNo,
                    jsonModel.ReportTime,
                    desc);
            }
            EventSoundHelper.Instance.DoPlaySound(soundType);
        }

        /// <summary>
        /// 异常离线
        /// </summary>
        [JtMsgToken(MsgType = "devExceptionOffline")]
        private void OnReceivedDevExceptionOffline(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }
            if (UserPrivilegeManager.Instance.EnableLogAlarmData)
            {
                _loggerFacade.Info(jsonStr);
            }
            // Parses into a JObject instead of a typed model, then reads the device id through the
            // JSONPath "$.devIdno".
            var jsonModel = JsonConvert.DeserializeObject<JObject>(jsonStr);
            if (jsonModel == null)
            {
                return;
            }
            var devid = jsonModel.GetToken<string>("$.devIdno");
            var device = DeviceManager.Instance.GetDevice(devid);
            if (device == null)
            {
                return;
            }
            // Publishes the same refresh and cache events as the offline branch of
            // devOnlineOrOffline. This handler then uses its own log text and a popup instead of
            // DoAlarmRemind.
            var offLineParam = new VehicleOnlineParam { DevId = devid, Online = false, StateChanged = true };
            _eventAggregator.GetEvent<RefreshVehicleOnlineInfoEvent>().Publish(new List<VehicleOnlineParam> { offLineParam });
            _eventAggregator.GetEvent<UpdateVehicleOnlineStatusCacheEvent>().Publish(offLineParam);

            var desc = ResourceHelper.FindKey("Jt808EventExceptionOffLine");
            _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel
            {
                EventTime = DateTime.Now,
                EventContent = device.DevNameID + " " + desc,
            });

            // The popup depends on CanShowMsg for ExceptionOffLine. The sound call after it runs
            // regardless of that check.
            if (EventSoundHelper.Instance.CanShowMsg(SoundType.ExceptionOffLine))
            {
                _eventAggregator.GetEvent<ShowPopupEvent>()
                    .Publish(new PopupWindowModel
                    {
                        WindowType = PopupWindowType.SimpleWindow,
                        Vm = new Infrastructure.SimplePopupDialogViewModel
                        {
                            Title = ResourceHelper.FindKey("Jt808EventExceptionOffLine"),
                            Message = device?.DevNameID + ResourceHelper.FindKey("Jt808EventExceptionOffLine"),
                        },
                    });
            }
            EventSoundHelper.Instance.DoPlaySound(SoundType.ExceptionOffLine);
        }

        /// <summary>
        /// 处理主链路通知
        /// </summary>
        [JtMsgToken(MsgType = "reportMainLinkConnectState")]
        private void ReportMainLinkConnectState(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }
            // These link-state handlers call JsonConvert directly and log nothing. A payload must
            // have a non-empty PlatCmd to trigger a tip, and no other field is read.
            var obj = JsonConvert.DeserializeObject<LinkStatusModel>(jsonStr);
            if (obj == null || string.IsNullOrEmpty(obj.PlatCmd))
            {
                return;
            }
            // Reaching this point means the payload passed the PlatCmd check, so the main-link
            // connect tip is shown.
            MainLinkConnectTip();
        }

        /// <summary>
        /// 处理主链路断开
        /// </summary>
        [JtMsgToken(MsgType = "reportMainLinkDisconnectState")]
        private void ReportMainLinkDisconnectState(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }
            // Same check as the connect handler: a non-empty PlatCmd is required before the
            // disconnect tip is shown.
            var obj = JsonConvert.DeserializeObject<LinkStatusModel>(jsonStr);
            if (obj == null || string.IsNullOrEmpty(obj.PlatCmd))
            {
                return;
            }
            MainLinkDissConnectTip();
        }

        /// <summary>
        /// 处理子链路连接通知
        /// </summary>
        [JtMsgToken(MsgType = "reportSubLinkConnectState")]
        private void ReportSubLinkConnectState(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }
            // The sub-link handlers mirror the main-link ones; only the tip method called differs.
            var obj = JsonConvert.DeserializeObject<LinkStatusModel>(jsonStr);
            if (obj == null || string.IsNullOrEmpty(obj.PlatCmd))
            {
                return;
            }
            SubLinkConnectTip();
        }

        /// <summary>
        /// 处理子链路断开通知
        /// </summary>
        [JtMsgToken(MsgType = "reportSubLinkDisconnectState")]
        private void ReportSubLinkDisconnectState(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }
            // Payloads without PlatCmd are dropped without logging, matching the other three link
            // handlers.
            var obj = JsonConvert.DeserializeObject<LinkStatusModel>(jsonStr);
            if (obj == null || string.IsNullOrEmpty(obj.PlatCmd))
            {
                return;
            }
            SubLinkDissConnectTip();
        }

        /// <summary>
        /// 信息服务服务器推送文本
        /// </summary>
        [JtMsgToken(MsgType = "infoBroadAndMenuSetting")]
        private void OnReceivedInfoBroadAndMenuSetting(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }
            _loggerFacade.Info(jsonStr);
            var obj = jsonStr.DeserializeJsonToObject<InfoBroadAndMenuSettingModel>();
            if (obj == null)
            {
                return;
            }
            var device = DeviceManager.Instance.GetDevice(obj.DevId);
            if (device == null)
            {
                return;
            }
            // MsgFlag 0 shows the localized cancel text; any other value shows the broadcast text.
            var msgFlagStr = obj.MsgFlag == 0 ? ResourceHelper.FindKey("Jt808MsgCancel") : ResourceHelper.FindKey("Jt808MsgBroad");
            // ReportTime is the local time of receipt because no time is read from this model.
            _eventAggregator.GetEvent<AddDevInfoReportEvent>().Publish(new DevReportModel
            {
                PlateNo = obj.PlateIdNo,
                PlateColor = CommonHelper.GetPlateColor(obj.PlateColor),
                ReportContent = $"{ResourceHelper.FindKey("Jt808MsgType")}:{obj.MsgType},{ResourceHelper.FindKey("Jt808MsgFlag")}:{msgFlagStr}",
                ReportTime = DateTime.Now,
                ReportType = ResourceHelper.FindKey("Jt808InfoBroadAndMenuSettingHeader"),
            });
        }

        /// <summary>
        /// 推送ADAS报警文本
        /// </summary>
        [JtMsgToken(MsgType = "peripheralAdasAlarm")]
        private void OnReceivedAdasAlarms(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }
            if (UserPrivilegeManager.Instance.EnableLogAlarmData)
            {
                _loggerFacade.Info(jsonStr);
            }
            // The ADAS alarm JSON is forwarded unparsed, with no device lookup, so parsing and
            // filtering are up to the subscribers.
            _eventAggregator.GetEvent<AddAdasAlarmToMonitorListEvent>().Publish(jsonStr);
        }

        /// <summary>
        /// 推送DSM报警文本
        /// </summary>
        [JtMsgToken(MsgType = "peripheralDsmAlarm")]
        private void OnReceivedDsmAlarms(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }
            if (UserPrivilegeManager.Instance.EnableLogAlarmData)
            {
                _loggerFacade.Info(jsonStr);
            }
            // Forwards the raw DSM alarm JSON in the same way as the ADAS handler, only to its own
            // event.
            _eventAggregator.GetEvent<AddDsmAlarmToMonitorListEvent>().Publish(jsonStr);
        }

        /// <summary>
        /// 推送BSD报警文本
        /// </summary>
        [JtMsgToken(MsgType = "peripheralBsdAlarm")]
        private void OnReceivedBsdAlarms(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }
            if (UserPrivilegeManager.Instance.EnableLogAlarmData)
            {
                _loggerFacade.Info(jsonStr);
            }
            // Forwards the raw BSD alarm JSON unparsed; only the event type differs from the ADAS
            // and DSM handlers.
            _eventAggregator.GetEvent<AddBsdAlarmToMonitorListEvent>().Publish(jsonStr);
        }
        #endregion
    }
}
