using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CommonServiceLocator;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Events;
using log4net;
using WebSocketSharp;
using System.Runtime.ExceptionServices;
using System.Reflection;
using NewClientWpf.Infrastructure.Behaviors;
using NewClientWpf.Infrastructure;
using NewClientWpf.Apis;
using System.Timers;
using System.Threading;
using System.Collections.Concurrent;
using NewClientWpf.DTO;
using System.IO;
using Newtonsoft.Json.Linq;
using Microsoft.DirectX.DirectSound;
using System.Security.Authentication;
using Newtonsoft.Json;

namespace NewClientWpf.Service
{
    public partial class Jt808NetService : IJt808NetService
    {
        /// <summary>
        /// 报志锁状
        /// </summary>
        private void ReportLockStatus(DeviceModel dev, int reportType)
        {
            // Report types 1 and 8 both mean the lock is open and 2 means closed. Any other value
            // leaves the device's lock fields and the map icon unchanged.
            if (reportType == 1 || reportType == 8) //开启
            {
                // The icon is published before the device fields are updated, so subscribers to
                // ReportLockStatusEvent still see the previous LockStatus and nLockStatus on the
                // device.
                var lockStatus = VehicleStatusHelper.GetLockStatusIcon(1, dev.LogisticsAlarmInfo);
                _eventAggregator.GetEvent<ReportLockStatusEvent>().Publish(Tuple.Create<string, string>(dev.DevID, lockStatus));
                dev.LockStatus = ResourceHelper.FindKey("LogisticsLockOpen");
                dev.nLockStatus = 1;
            }
            else if (reportType == 2) //关闭
            {
                var lockStatus = VehicleStatusHelper.GetLockStatusIcon(2, dev.LogisticsAlarmInfo);
                _eventAggregator.GetEvent<ReportLockStatusEvent>().Publish(Tuple.Create<string, string>(dev.DevID, lockStatus));
                dev.LockStatus = ResourceHelper.FindKey("LogisticsLockClose");
                dev.nLockStatus = 2;
            }
        }

        private static bool ShowLinkNotice()
        {
            // If AppGlobalData cannot be resolved, link notices are treated as switched off rather
            // than shown.
            var appGlobalData = ServiceLocator.Current.GetInstance<AppGlobalData>();
            if (appGlobalData == null)
                return false;
            return appGlobalData.EnableLinkNotice;
        }

        private void MainLinkConnectTip()
        {
            // When notices are off, nothing is logged, shown or played, not even the system log
            // entry.
            if (!ShowLinkNotice())
                return;
            //记录系统日志
            _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel
            {
                EventContent = ResourceHelper.FindKey("Jt808EventMainlinkConnect"),
                IsAlarm = false
            });
            // CanShowMsg only controls the popup. The sound below is still requested when the
            // popup is held back.
            if (EventSoundHelper.Instance.CanShowMsg(SoundType.Internet1))
            {
                _eventAggregator.GetEvent<ShowPopupEvent>().Publish(
                    new PopupWindowModel
                    {
                        WindowType = PopupWindowType.RegularClose,
                        Vm = new SimplePopupDialogViewModel
                        {
                            Title = ResourceHelper.FindKey("Jt808EventMainlinkConnect"),
                            Message = ResourceHelper.FindKey("Jt808EventMainlinkConnect")
                        }
                    });
            }
            // This call is outside the CanShowMsg check, so the sound is requested on every
            // connect notice that gets past ShowLinkNotice.
            EventSoundHelper.Instance.DoPlaySound(SoundType.Internet1);
        }

        private void MainLinkDissConnectTip()
        {
            if (!ShowLinkNotice())
                return;
            //记录系统日志
            _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel
            {
                EventContent = ResourceHelper.FindKey("Jt808EventMainlinkDisconnect"),
                IsAlarm = false
            });
            // Same pattern as the connect notice: the log entry is always written, the popup is
            // optional and the sound is always requested.
            if (EventSoundHelper.Instance.CanShowMsg(SoundType.Internet0))
            {
                _eventAggregator.GetEvent<ShowPopupEvent>().Publish(
                                    new PopupWindowModel
                                    {
                                        WindowType = PopupWindowType.RegularClose,
                                        Vm = new SimplePopupDialogViewModel
                                        {
                                            Title = ResourceHelper.FindKey("Jt808EventMainlinkDisconnect"),
                                            Message = ResourceHelper.FindKey("Jt808EventMainlinkDisconnect")
                                        }
                                    });
            }
            EventSoundHelper.Instance.DoPlaySound(SoundType.Internet0);
        }

        private void SubLinkConnectTip()
        {
            if (!ShowLinkNotice())
                return;
            //记录系统日志
            _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel
            {
                EventContent = ResourceHelper.FindKey("Jt808EventVicelinkConnect"),
                IsAlarm = false
            });

            // The secondary link uses its own sound types (ViceInternet1/0), so its popup and
            // sound settings are separate from the main link's.
            if (EventSoundHelper.Instance.CanShowMsg(SoundType.ViceInternet1))
            {
                _eventAggregator.GetEvent<ShowPopupEvent>().Publish(
                    new PopupWindowModel
                    {
                        WindowType = PopupWindowType.RegularClose,
                        Vm = new SimplePopupDialogViewModel
                        {
                            Title = ResourceHelper.FindKey("Jt808EventVicelinkConnect"),
                            Message = ResourceHelper.FindKey("Jt808EventVicelinkConnect")
                        }
                    });
            }
            EventSoundHelper.Instance.DoPlaySound(SoundType.ViceInternet1);
        }

        private void SubLinkDissConnectTip()
        {
            if (!ShowLinkNotice())
                return;
            //记录系统日志
            _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel
            {
                EventContent = ResourceHelper.FindKey("Jt808EventVicelinkDisconnect"),
                IsAlarm = false
            });


            if (EventSoundHelper.Instance.CanShowMsg(SoundType.ViceInternet0))
            {
                _eventAggregator.GetEvent<ShowPopupEvent>().Publish(
                    new PopupWindowModel
                    {
                        WindowType = PopupWindowType.RegularClose,
                        Vm = new SimplePopupDialogViewModel
                        {
                            Title = ResourceHelper.FindKey("Jt808EventVicelinkDisconnect"),
                            Message = ResourceHelper.FindKey("Jt808EventVicelinkDisconnect")
                        }
                    });
            }

            EventSoundHelper.Instance.DoPlaySound(SoundType.ViceInternet0);
        }

        private void ShowTip(string message)
        {
            // With the null-conditional, a tip requested before WebSocketInitialize has set
            // _eventAggregator is dropped instead of throwing.
            _eventAggregator?.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }
        /// <summary>
        /// webSocket初始化.
        /// </summary>
        /// <param name="serverIp"></param>
        /// <param name="port"></param>
        /// <param name="useSsl"></param>
        /// <param name="initCallback">初始化回调函数.这里无需检查初始化是否成功,只需检查websocket状态即可.</param>
        /// <param name="reconnectCallback">websocket重连成功后的回调.如果此参数为空,则表示之前不曾连接成功过,不需要回调</param>
        /// <param name="initFailedCallback"></param>
        public int WebSocketInitialize(string serverIp, int port, bool useSsl, Action<bool> initCallback, Action reconnectCallback = null, Action initFailedCallback = null)
        {
            // The aggregator and logger are resolved again on every call, so re-initializing
            // always picks up the current container instances.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            _loggerFacade = ServiceLocator.Current.GetInstance<log4net.ILog>();
            // Closing first sets _ws to null, so the block below runs on every call and builds a
            // new socket even if one was already open.
            WebSocketClose();

            if (_ws == null)
            {
                // Subscribe is called on every initialization, because the close above always
                // leads into this block.
                Subscribe();

                try
                {
                    // Callbacks are stored before connecting because the connection result is only
                    // reported later, through the socket events.
                    _initializeCallback = initCallback;
                    _initializeFailedCallback = initFailedCallback;
                    _reconnectCallback = reconnectCallback;

                    string ipAndPort = useSsl ? $"wss://{serverIp}:{port}" : $"ws://{serverIp}:{port}";
                    _ws = new WebSocket(ipAndPort);

                    if (useSsl)
                    {
                        // The initial connection allows TLS 1.1 and 1.2. SwitchWebSocketServer
                        // allows only TLS 1.2.
                        _ws.SslConfiguration.EnabledSslProtocols =
                            SslProtocols.Tls11 | SslProtocols.Tls12;
                    }
                    _ws.Log.Level = LogLevel.Trace;
                    _ws.Log.File = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Log/websocket.log");
                    // EmitOnPing raises OnMessage for ping frames too, so the message handler also
                    // receives pings.
                    _ws.EmitOnPing = true;
                    _ws.WaitTime = TimeSpan.FromSeconds(10);
                    _ws.OnError += _ws_OnError;
                    _ws.OnClose += _ws_OnClose;
                    _ws.OnMessage += _ws_OnMessage;
                    _ws.OnOpen += _ws_OnOpen;
                    // ConnectAsync returns immediately. A return of 0 only means the socket was
                    // set up; success or failure arrives through OnOpen, OnError or OnClose.
                    _ws.ConnectAsync();
                }
                catch
                {
                    // 1 is returned only when setting up the socket throws, not when the
                    // connection fails.
                    return 1;
                }
            }

            return 0;
        }

        public int WebSocketClose()
        {
            try
            {
                //清除心跳定时器.
                _heatBeatTimer?.Stop();
                // Resetting this counter means the next successful login after a close is treated
                // as a first login again.
                _loginedAtLeastOnTime = 0;

                if (_ws != null)
                {
                    //取消订阅事件.
                    _ws.OnClose -= _ws_OnClose;
                    _ws.OnMessage -= _ws_OnMessage;
                    _ws.OnOpen -= _ws_OnOpen;
                    _ws.CloseAsync(CloseStatusCode.Normal);
                    _ws = null;
                    // Clearing _hasInitialize together with _ws keeps the two in step for the next
                    // WebSocketInitialize.
                    _hasInitialize = false;
                    CommonHelper.LogDebug("websocket closed.");
                }
            }
            catch
            {
                // 1 means an exception happened partway through closing. The timer may already be
                // stopped and _ws may still be set.
                return 1;
            }

            return 0;
        }

        private void SwitchWebSocketServer(string serverIp, int port, bool useSsl)
        {
            try
            {
                // The old socket is closed and its handlers detached only while it is alive. A
                // socket that is already dead is simply replaced.
                if (_ws.IsAlive)
                {
                    _ws.Close(CloseStatusCode.Normal);
                    _ws.OnClose -= _ws_OnClose;
                    _ws.OnMessage -= _ws_OnMessage;
                    _ws.OnOpen -= _ws_OnOpen;
                }

                string ipAndPort = useSsl ? $"wss://{serverIp}:{port}" : $"ws://{serverIp}:{port}";
                _ws = new WebSocket(ipAndPort);

                if (useSsl)
                {
                    _ws.SslConfiguration.EnabledSslProtocols =
                    SslProtocols.Tls12;
                }

                _ws.WaitTime = TimeSpan.FromSeconds(10);
                _ws.OnError += _ws_OnError;
                _ws.OnClose += _ws_OnClose;
                _ws.OnMessage += _ws_OnMessage;
                _ws.OnOpen += _ws_OnOpen;
                // Connect is synchronous and blocks this thread for up to WaitTime (10 s) while it
                // reaches the new server.
                _ws.Connect();

                //重设会话值.
                _session = Guid.NewGuid().ToString().Replace("-", "");

                // BeginInvoke runs the reconnect callback on a thread-pool thread, so it must not
                // touch UI objects directly.
                _reconnectCallback?.BeginInvoke(null, null);
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug("switch websocket server failed,error message(" + ex.Message + ")");
            }
        }

        /// <summary>
        /// webSocket异步请求(相应操作请在回调中调用)
        /// </summary>
        /// <typeparam name="TRequest"></typeparam>
        /// <param name="requestParam"></param>
        /// <param name="sucCallback">成功后的回调函数.回参为相应json字符串</param>
        /// <param name="failCallback">超时(或失败)处理回调函数</param>
        /// <param name="timeout">超时时长</param>
        /// <returns></returns>
        public int WebSocketRequest<TRequest>(TRequest requestParam, Action<string> sucCallback, Action failCallback, uint timeout = 30000)
             where TRequest : RequestBaseModel
        {
            // Unless the socket exists, is open and is neither closed nor marked lost,
            // failCallback runs synchronously on the caller's thread and nothing is sent.
            if (_ws == null || _hasClosed || _hasLoseConnect || _ws.ReadyState != WebSocketState.Open)
            {
                failCallback?.Invoke();

                return 1;
            }

            requestParam.Session = _session;
            var paramJson = JsonHelper.SerializeObject(requestParam);
            var handler = new CallbackHandler { Callback = sucCallback, RequestTime = DateTime.Now, Timeout = timeout, TimeoutCallback = failCallback };
            // A handler is keyed by Crc32 when it is nonzero, otherwise by Cmd. A second request
            // with the same key replaces the first handler, so only the latest caller's callbacks
            // fire.
            if (requestParam.Crc32 != 0)
                _requestsCrc32Dict.AddOrUpdate(requestParam.Crc32, handler,
                         (k, v) => { return handler; });
            else
                _requestsDict.AddOrUpdate(requestParam.Cmd, handler,
                         (k, v) => { return handler; });
            //异步.
            _ws?.SendAsync(paramJson, retVal =>
            {
                if (retVal)
                    CommonHelper.LogDebug(paramJson);
                else
                    failCallback?.Invoke();
            });

            return 0;
        }
        /// <summary>
        /// 订阅双北斗GPS
        /// </summary>
        /// <param name="devIds"></param>
        public void SubscribeVehicleGps(List<string> devIds)
        {
            // A null or empty list sends nothing and calls no callback.
            if (devIds == null || !devIds.Any())
                return;
            // Flag 1 subscribes and Flag 0 unsubscribes. The CRC of a fresh GUID gives each
            // request its own handler key, so concurrent subscriptions do not replace each other's
            // callbacks.
            var request = new SubscribeVehicleStateRequestModel()
            {
                Cmd = "subscribeVehicleState",
                DevIds = devIds.JoinTogether(','),
                Flag = 1,
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
            };
            WebSocketRequest(request,
                (p) =>
                {
                    var raw = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                    if (raw != null && raw.ErrorCode == 0)
                        CommonHelper.LogDebug("dev(" + devIds.JoinTogether(',') + " subscribe gps success...");
                    else
                        CommonHelper.LogDebug("dev(" + devIds.JoinTogether(',') + " subscribe gps failed...");
                },
                () =>
                {
                    CommonHelper.LogDebug("dev(" + devIds.JoinTogether(',') + " subscribe gps failed...");
                });
        }
        /// <summary>
        /// 取消订阅双北斗GPS
        /// </summary>
        /// <param name="devIds"></param>
        public void UnsubscribeVehicleGps(List<string> devIds)
        {
            // A null list sends an empty DevIds string, which the log below reports as "all
            // devices".
            var devidStr = devIds == null ? "" : devIds.JoinTogether(',');
            var request = new SubscribeVehicleStateRequestModel()
            {
                Cmd = "subscribeVehicleState",
                DevIds = devidStr,
                Flag = 0,
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
            };

            var devId = string.IsNullOrEmpty(devidStr) ? "all devices" : devidStr;
            WebSocketRequest(request,
                (p) =>
                {
                    var raw = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                    if (raw != null && raw.ErrorCode == 0)
                        CommonHelper.LogDebug(devId + " unsubscribe gps success...");
                    else
                        CommonHelper.LogDebug(devId + " unsubscribe gps failed...");
                },
                () =>
                {
                    CommonHelper.LogDebug(devId + " unsubscribe gps failed...");
                });
        }

        public int SendBytesSynchronism(byte[] rawData)
        {
            // Only a null array returns 1. A send that throws is logged and still returns 0.
            if (rawData == null)
                return 1;

            try
            {
                _ws.Send(rawData);
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug(ex.Message);
            }

            return 0;
        }

        #region 消息处理.

        /// <summary>
        /// MsgType ties each method in this region to the incoming message type of that name. An
        /// empty body means the message is accepted and ignored.
        /// </summary>
        [JtMsgToken(MsgType = "setParam")]
        private void SetDevParams(string jsonStr)
        {
        }

        [JtMsgToken(MsgType = "getParam")]
        private void GetDevParams(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }

        [JtMsgToken(MsgType = "setAvProperties")]
        private void SetAvProperties(string jsonStr)
        {
        }

        [JtMsgToken(MsgType = "setAvChannel")]
        private void SetAvChannel(string jsonStr)
        {
        }

        [JtMsgToken(MsgType = "setVideoChannel")]
        private void SetVidoeChannel(string jsonStr)
        {
        }

        [JtMsgToken(MsgType = "setAlarmShield")]
        private void SetAlarmShield(string jsonStr)
        {
        }

        [JtMsgToken(MsgType = "setSpecialAlarmRecording")]
        private void SetSpecialAlarmRecording(string jsonStr)
        {
        }

        [JtMsgToken(MsgType = "setVideoAnalyze")]
        private void SetVideoAnalyze(string jsonStr)
        {
        }

        [JtMsgToken(MsgType = "setSleepAndWakeUp")]
        private void SetSleepAndWakeUp(string jsonStr)
        {
        }

        [JtMsgToken(MsgType = "getAvSettings")]
        private void GetAvSettings(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }

        [JtMsgToken(MsgType = "ptzControl")]
        private void PtzControl(string jsonStr)
        {
        }

        [JtMsgToken(MsgType = "devControl")]
        private void DevControl(string jsonStr)
        {
        }

        [JtMsgToken(MsgType = "queryTerminalAttribute")]
        private void QueryTerminalAttribute(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }

        [JtMsgToken(MsgType = "reportNow")]
        private void ReportNow(string jsonStr)
        {
            // An empty payload is ignored. Parse errors and missing plateIdNo or devIDNO fields
            // occur before the try block, so they are not caught here.
            if (string.IsNullOrEmpty(jsonStr))
                return;
            var ret = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(jsonStr);
            var plateNo = ret["plateIdNo"].ToString();
            var plateColor = ret["plateColor"];
            if (!(ret.SelectToken("data") is JObject raw))
                return;

            var mobile = raw["devIDNO"].ToString();
            var device = DeviceManager.Instance.GetDevice(mobile);
            // Reports for unknown devices, or for devices that are not Jt devices, are dropped
            // without a log entry.
            if (device == null)
                return;
            if (!device.IsJtDev)
                return;
            int speedUnit = AppHelper.Instance.GetSpeedUnit();
            var vehicle = new JtVehicleStateModel
            {
                IsReporting = true
            };
            try
            {
                // DevType 12 marks a bus transfer vehicle, which changes how GetVehicleStatusInfo
                // converts the status.
                bool isBusTransferVehicle = device.DevType == 12;
                LocModel loc = JsonHelper.DeserializeJsonToObject<LocModel>(raw["loc"].ToString());
                // 转换报警状态,定位状态,等状态信息.
                GetVehicleStatusInfo(vehicle, mobile, raw, loc, speedUnit, isBusTransferVehicle);

                vehicle.PlateNo = plateNo;
                int val;
                // The plate color is set only when the field parses as an integer. Otherwise the
                // default on the new model stays.
                if (int.TryParse(plateColor.ToString(), out val))
                {
                    vehicle.PlateColor = CommonHelper.GetPlateColor(val);
                }
                double fixLat = vehicle.Latitude;
                double fixLng = vehicle.Longitude;

                // GeoDecodeFixGps receives the same variables as input and as ref output, so
                // fixLng and fixLat are overwritten in place.
                CommonHelper.GeoDecodeFixGps(fixLng, fixLat, ref fixLng, ref fixLat);
                PositionManager.Instance.Register(new PositionParam { DevId = device.DevID, Id = device.nID, Longitude = $"{fixLat:f6}", Latitude = $"{fixLng:f6}" });

                // 更新至双北斗状态管理
                JtVehicleStateManager.Instance.AddOrUpdateReportData(mobile, vehicle);

                // The alarm array is handled only when status contains an alarms token. A report
                // without it still updates position and map.
                var access = raw["status"].SelectToken("alarms");
                if (access != null)
                {
                    var alarms = JsonConvert.DeserializeObject<JArray>(raw["status"]["alarms"].ToString());
                    // 处理实时报警.
                    DoJtDevAlarms(alarms, mobile, loc, vehicle.PlateNo, vehicle.GpsTime, false, true);
                }
                var vhc = DeviceManager.Instance.GetJtUpdateVehicleParam(vehicle);
                // SelectCenter makes this on-demand report center the map on the vehicle, unlike a
                // regular position update.
                vhc.SelectCenter = true;
                _eventAggregator.GetEvent<UpdateVehicleEvent>().Publish(vhc);
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug(ex.Message + ":" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same handling as reportNow, for the 2019 protocol message.
        /// </summary>
        [JtMsgToken(MsgType = "jT2019ReportNow")]
        private void ReportNowJt2019(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
                return;

            var ret = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(jsonStr);
            var plateNo = ret["plateIdNo"].ToString();
            var plateColor = ret["plateColor"];
            if (!(ret.SelectToken("data") is JObject raw))
                return;

            var mobile = raw["devIDNO"].ToString();
            var device = DeviceManager.Instance.GetDevice(mobile);
            if (device == null)
                return;
            if (!device.IsJtDev)
                return;
            int speedUnit = AppHelper.Instance.GetSpeedUnit();
            var vehicle = new JtVehicleStateModel
            {
                IsReporting = true
            };
            try
            {
                bool isBusTransferVehicle = device.DevType == 12;
                LocModel loc = JsonHelper.DeserializeJsonToObject<LocModel>(raw["loc"].ToString());
                // 转换报警状态,定位状态,等状态信息.
                GetVehicleStatusInfo(vehicle, mobile, raw, loc, speedUnit, isBusTransferVehicle);

                vehicle.PlateNo = plateNo;
                int val;
                if (int.TryParse(plateColor.ToString(), out val))
                {
                    vehicle.PlateColor = CommonHelper.GetPlateColor(val);
                }
                double fixLat = vehicle.Latitude;
                double fixLng = vehicle.Longitude;

                CommonHelper.GeoDecodeFixGps(fixLng, fixLat, ref fixLng, ref fixLat);
                PositionManager.Instance.Register(new PositionParam { DevId = device.DevID, Id = device.nID, Longitude = $"{fixLat:f6}", Latitude = $"{fixLng:f6}" });

                // 更新至双北斗状态管理
                JtVehicleStateManager.Instance.AddOrUpdateReportData(mobile, vehicle);

                var access = raw["status"].SelectToken("alarms");
                if (access != null)
                {
                    var alarms = Newtonsoft.Json.JsonConvert.DeserializeObject<JArray>(raw["status"]["alarms"].ToString());
                    // 处理实时报警.
                    DoJtDevAlarms(alarms, mobile, loc, vehicle.PlateNo, vehicle.GpsTime, false, true);
                }
                var vhc = DeviceManager.Instance.GetJtUpdateVehicleParam(vehicle);
                vhc.SelectCenter = true;
                _eventAggregator.GetEvent<UpdateVehicleEvent>().Publish(vhc);
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug(ex.Message + ":" + ex.StackTrace);
            }
        }

        [JtMsgToken(MsgType = "reportTemporary")]
        private void ReportTemporary(string jsonStr)
        {
        }

        [JtMsgToken(MsgType = "sendText")]
        private void SendText(string jsonStr)
        {
        }

        [JtMsgToken(MsgType = "setEvent")]
        private void SetEvent(string jsonStr)
        {
        }

        [JtMsgToken(MsgType = "question")]
        private void Question(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }

        [JtMsgToken(MsgType = "setInfoMenu")]
        private void SetInfoMenu(string jsonStr)
        {
        }

        [JtMsgToken(MsgType = "setInfo")]
        private void SetInfo(string jsonStr)
        {
        }

        [JtMsgToken(MsgType = "callBack")]
        private void CallBack(string jsonStr)
        {
        }

        [JtMsgToken(MsgType = "setPhoneBook")]
        private void SetPhoneBook(string jsonStr)
        {
        }

        [JtMsgToken(MsgType = "vehicleControl")]
        private void VehicleControl(string jsonStr)
        {
        }

        [JtMsgToken(MsgType = "setArea")]
        private void SetArea(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }

        [JtMsgToken(MsgType = "setRoute")]
        private void SetRoute(string jsonStr)
        {
            CommonHelper.LogDebug(jsonStr);
        }
        
        private void HandleOverloadSnapshot(string handleMethod, string devId, uint recordType, string url, string dateTime)
        {
            var request = new HumanMonitorRecordRequest
            {
                Cmd = "humanMonitorRecord",
                DevId = devId,
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString()),
                HandleWay = handleMethod,
                RecordType = recordType,
                PicUrl = url,
                UploadTime = dateTime
            };

            WebSocketRequest(request,
                (p) =>
                {
                    var raw = JsonHelper.DeserializeJsonToObject<ResponseBaseModel>(p);
                    if (raw != null && raw.ErrorCode == 0)
                    {
                        // On success the media view is closed before the tip is shown. On failure
                        // or timeout it stays open and only a failure tip is shown.
                        _eventAggregator.GetEvent<CloseMediaViewEvent>().Publish(string.Empty);
                        ShowTip(ResourceHelper.FindKey("OperateSuccess"));
                    }
                    else
                    {
                        ShowTip(ResourceHelper.FindKey("OperateFail"));
                    }
                },
                () =>
                {
                    ShowTip(ResourceHelper.FindKey("OperateFail"));
                }, 30000
            );
        }


        #endregion
    }
}
