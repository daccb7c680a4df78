/*
 * Keeps one WebSocketSharp connection to a JT/T 808 server, sends JSON requests over it and routes
 * the JSON replies and pushes that come back. WebSocketInitialize builds the socket and hooks its
 * events. Each open starts a one-second timer and runs the initialize or reconnect callback, and a
 * close that is not normal schedules a new connect. WebSocketRequest stamps the session on a
 * request, registers a CallbackHandler under its crc32 or its command, and sends it;
 * DispatchMessage matches the reply to that handler and to the attribute-marked handler for its
 * message type, while the timer ends requests past their timeout and sends heartbeats. Report-now
 * replies and status pushes become vehicle state models, alarm records and Prism events for the
 * UI. The flags _hasClosed, _hasLoseConnect and _hasInitialize are read and written from socket
 * event, timer and task threads, hence volatile.
 */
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
using System.Security.Authentication;
using Newtonsoft.Json;

namespace NewClientWpf.Service
{
    public partial class Jt808NetService : IJt808NetService
    {
        /// <summary>
        /// Seconds between two heartbeats on an open socket.
        /// </summary>
        private const int HeartBeatSeconds = 30;

        /// <summary>
        /// Resolved from the service locator by WebSocketInitialize; ShowTip tolerates it being
        /// null, the other publishers expect it set.
        /// </summary>
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Resolved from the service locator on every WebSocketInitialize call.
        /// </summary>
        private ILog _loggerFacade;
        /// <summary>
        /// The current socket. WebSocketInitialize and SwitchWebSocketServer replace it and
        /// WebSocketClose sets it to null; a delayed reconnect compares its captured socket against
        /// this field to know whether it is still the current one.
        /// </summary>
        private WebSocket _ws;
        /// <summary>
        /// A Guid without dashes, so 32 hex characters; stamped into every request and renewed when
        /// a lost connection reopens and when the server is switched.
        /// </summary>
        private string _session = Guid.NewGuid().ToString().Replace("-", "");
        /// <summary>
        /// Set by the shell closing event; while it is set, incoming messages and close events are
        /// ignored, requests fail at once and the delayed reconnect does nothing.
        /// </summary>
        private volatile bool _hasClosed;
        /// <summary>
        /// True from a non-normal close after the first open until the next open; requests fail at
        /// once while it is set.
        /// </summary>
        private volatile bool _hasLoseConnect;
        /// <summary>
        /// True once the current socket has opened; WebSocketClose clears it so the next socket's
        /// first open is treated as a fresh connect.
        /// </summary>
        private volatile bool _hasInitialize;
        /// <summary>
        /// Counts login replies with status "0", raised with Interlocked because replies arrive on
        /// socket threads; WebSocketClose sets it back to 0, and a value above 0 makes a reopen use
        /// the reconnect callback.
        /// </summary>
        private int _loginedAtLeastOnTime;
        /// <summary>
        /// Counts timer ticks and is never reset, so the timer continuing after a restart may send
        /// its first heartbeat sooner than 30 seconds: stopped at tick 45, the next heartbeat comes
        /// at tick 60, 15 seconds after the restart.
        /// </summary>
        private int _heartBeatTicks;
        /// <summary>
        /// Called with false on the first open and with true when a lost connection reopens before
        /// any login succeeded.
        /// </summary>
        private Action<bool> _initializeCallback;
        /// <summary>
        /// Called when the socket closes before it ever opened.
        /// </summary>
        private Action _initializeFailedCallback;
        /// <summary>
        /// Called when a lost connection reopens after a successful login, and started on the
        /// thread pool after a server switch.
        /// </summary>
        private Action _reconnectCallback;

        /// <summary>
        /// Ticks every second while the socket lives: ends the requests whose time is up and sends
        /// the heartbeat every HeartBeatSeconds.
        /// </summary>
        private readonly System.Timers.Timer _heatBeatTimer = new System.Timers.Timer(1000);

        /// <summary>
        /// The message handlers are the methods marked with JtMsgToken; when two share a message
        /// type, the first one found handles it.
        /// </summary>
        public Jt808NetService()
        {
            // The table is filled only while it is empty and under its lock, so constructors
            // running at the same time do not add the same entries twice.
            lock (_messageHanderDict)
            {
                if (_messageHanderDict.Count == 0)
                {
                    // Both public and non-public instance methods are scanned, because the
                    // handlers below are private.
                    foreach (var method in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        var token = method.GetCustomAttribute<JtMsgTokenAttribute>();
                        // A token with an empty MsgType is skipped, so a message without a type
                        // can never find a handler.
                        if (token != null && !string.IsNullOrEmpty(token.MsgType) && !_messageHanderDict.ContainsKey(token.MsgType))
                        {
                            _messageHanderDict.Add(token.MsgType, method);
                        }
                    }
                }
            }

            // Elapsed runs on a thread-pool thread; the timer itself is only started when a socket
            // opens.
            _heatBeatTimer.Elapsed += (s, e) => OnHeartBeatTimer();
        }

        /// <summary>
        /// Runs on each WebSocketInitialize call that builds a new socket.
        /// </summary>
        private void Subscribe()
        {
            _eventAggregator.GetEvent<ClosingShellEvent>().Subscribe(p =>
            {
                // Set before closing, so messages and close events still arriving are ignored and
                // no reconnect is tried.
                _hasClosed = true;
                // Stops the timer, unhooks the socket events and sends a normal close.
                WebSocketClose();
            });
        }

        private void _ws_OnOpen(object sender, EventArgs e)
        {
            // Started before any callback so that requests sent from the callbacks are timed out
            // and heartbeats flow; calling Start on a running timer leaves it running.
            _heatBeatTimer.Start();
            // First open of this socket, after WebSocketInitialize or after WebSocketClose cleared
            // the flag; the callback gets false to mark a fresh connect.
            if (!_hasInitialize)
            {
                _hasInitialize = true;
                _hasLoseConnect = false;
                _initializeCallback?.Invoke(false);
                return;
            }

            // An open that does not follow a lost connection, such as the new socket of
            // SwitchWebSocketServer while _hasInitialize stays set, runs no callback here.
            if (_hasLoseConnect)
            {
                _hasLoseConnect = false;
                // A new session, so requests sent after the reconnect carry a value different from
                // the lost connection's.
                _session = Guid.NewGuid().ToString().Replace("-", "");
                // Once a login has succeeded, the reconnect callback logs in again; before that
                // the initialize callback runs again, told that it is a reconnect.
                if (_loginedAtLeastOnTime > 0 && _reconnectCallback != null)
                {
                    _reconnectCallback();
                }
                else
                {
                    _initializeCallback?.Invoke(true);
                }
            }
        }

        private void _ws_OnError(object sender, WebSocketSharp.ErrorEventArgs e)
        {
            // Errors are only logged; reconnecting is left to the close event that follows.
            CommonHelper.LogDebug("websocket error: " + e.Message);
        }

        /// <summary>
        /// A close before the first open means the initialization failed. A later close that is
        /// not a normal one is retried every 10 seconds until the socket opens again or the
        /// service is closed.
        /// </summary>
        private void _ws_OnClose(object sender, CloseEventArgs e)
        {
            if (_hasClosed)
            {
                return;
            }

            // No reconnect is scheduled for a socket that never opened; the failed callback
            // decides what comes next.
            if (!_hasInitialize)
            {
                _initializeFailedCallback?.Invoke();
                return;
            }

            // A normal close (code 1000) is taken as deliberate and not retried.
            if (e.Code == (ushort)CloseStatusCode.Normal)
            {
                return;
            }

            // Set before the retry is scheduled so requests made in the meantime fail at once
            // instead of waiting for their timeout.
            _hasLoseConnect = true;
            CommonHelper.LogDebug($"websocket lose connection,reason is ({e.Reason}),reconnect later.");
            // The socket is captured so the delayed retry acts only if this socket is still the
            // current one, not on a socket built afterwards.
            var ws = _ws;
            // Waits 10000 ms; the continuation runs on a thread-pool thread.
            System.Threading.Tasks.Task.Delay(10000).ContinueWith(t =>
            {
                // Skipped when the shell has closed, when the connection already came back (OnOpen
                // clears the flag) or when the socket was replaced or dropped.
                if (!_hasClosed && _hasLoseConnect && ws != null && ws == _ws)
                {
                    // Reconnects the same WebSocket; an attempt that ends in another non-normal
                    // close schedules the next retry, giving the 10-second loop.
                    ws.ConnectAsync();
                }
            });
        }

        /// <summary>
        /// A reply carries the command it answers in "orginalCmd" and the request's "crc32"; a push
        /// carries its type in "cmd". The waiting request (by crc32, else by command) gets the
        /// text, and so does the handler of that message type.
        /// </summary>
        private void _ws_OnMessage(object sender, MessageEventArgs e)
        {
            // EmitOnPing is set, so pings also arrive here; the IsText check drops them along with
            // binary frames and empty text.
            if (_hasClosed || !e.IsText || string.IsNullOrEmpty(e.Data))
            {
                return;
            }

            DispatchMessage(e.Data);
        }

        private void DispatchMessage(string jsonStr)
        {
            try
            {
                // Text that is not a JSON object throws and is logged by the catch below; the
                // literal null gives null.
                var jObj = JsonConvert.DeserializeObject<JObject>(jsonStr);
                if (jObj == null)
                {
                    return;
                }

                // A reply names the command it answers in "orginalCmd", which wins over "cmd".
                var msgType = jObj.SelectToken("orginalCmd")?.ToString();
                if (string.IsNullOrEmpty(msgType))
                {
                    msgType = jObj.SelectToken("cmd")?.ToString();
                }

                CallbackHandler handler = null;
                // A missing or unparsable crc32 leaves 0, and 0 means no crc32 lookup;
                // "crc32":"12345" removes the handler stored under 12345.
                uint.TryParse(jObj.SelectToken("crc32")?.ToString(), out uint crc32);
                if (crc32 != 0)
                {
                    // Removing the handler means it runs at most once and the timer can no longer
                    // time it out.
                    _requestsCrc32Dict.TryRemove(crc32, out handler);
                }

                // The fallback by command finds only requests sent without crc32; since such
                // requests are stored one per command, a push whose type equals a pending command
                // is taken as that request's reply.
                if (handler == null && !string.IsNullOrEmpty(msgType))
                {
                    _requestsDict.TryRemove(msgType, out handler);
                }

                // Counted before any callback runs, so code in the login callback already sees at
                // least one login.
                if (msgType == JtMsgType.Login && jObj.SelectToken("status")?.ToString() == "0")
                {
                    Interlocked.Increment(ref _loginedAtLeastOnTime);
                }

                if (!string.IsNullOrEmpty(msgType) && _messageHanderDict.TryGetValue(msgType, out MethodInfo method))
                {
                    // The type handler runs before the request callback; an exception it throws
                    // arrives wrapped in TargetInvocationException, skips the request callback,
                    // and since that handler was already removed it never gets its timeout
                    // callback either.
                    method.Invoke(this, new object[] { jsonStr });
                }

                // Runs on the socket's message thread, not the UI thread.
                handler?.Callback?.Invoke(jsonStr);
            }
            catch (Exception ex)
            {
                // InnerException unwraps the exception that reflection wraps around a throwing
                // handler.
                CommonHelper.LogDebug($"websocket message handling failed,msg is ({jsonStr}),error message: {(ex.InnerException ?? ex).Message}.");
            }
        }

        private void OnHeartBeatTimer()
        {
            // One timestamp is taken so both dictionaries are judged against the same moment.
            var now = DateTime.Now;
            EndTimedOutRequests(_requestsCrc32Dict, now);
            EndTimedOutRequests(_requestsDict, now);
            // With HeartBeatSeconds at 30, heartbeats go out on ticks 30, 60, 90 and so on, only
            // while the socket is open; the send result is ignored.
            if (++_heartBeatTicks % HeartBeatSeconds == 0 && _ws != null && _ws.ReadyState == WebSocketState.Open)
            {
                _ws.SendAsync(JsonConvert.SerializeObject(new HeartBeatRequest()), null);
            }
        }

        /// <summary>
        /// A request whose Timeout (ms) has passed since it was sent gets its timeout callback and
        /// is forgotten; a reply coming later finds no request.
        /// </summary>
        private static void EndTimedOutRequests<TKey>(ConcurrentDictionary<TKey, CallbackHandler> requests, DateTime now)
        {
            // Iterates a snapshot so replies and new requests can change the dictionary meanwhile.
            foreach (var pair in requests.ToArray())
            {
                // Sent at 10:00:00.000 with Timeout 30000, a tick at 10:00:30.500 sees 30500 >
                // 30000 and ends it; ticks come once a second, so a timeout can fire up to about a
                // second late, and TryRemove lets only one of the reply or the timeout win.
                if ((now - pair.Value.RequestTime).TotalMilliseconds > pair.Value.Timeout
                    && requests.TryRemove(pair.Key, out CallbackHandler handler))
                {
                    // The timeout callback runs on the timer thread.
                    handler.TimeoutCallback?.Invoke();
                }
            }
        }

        /// <summary>
        /// 报志锁状
        /// </summary>
        private void ReportLockStatus(DeviceModel dev, int reportType)
        {
            // Types 1 and 8 both count as open and 2 as closed; any other type publishes nothing
            // and leaves the device unchanged.
            if (reportType == 1 || reportType == 8) //开启
            {
                var lockStatus = VehicleStatusHelper.GetLockStatusIcon(1, dev.LogisticsAlarmInfo);
                // Publishes the icon with the device id before updating the device's lock text and
                // numeric state (1 open, 2 closed).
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
            var appGlobalData = ServiceLocator.Current.GetInstance<AppGlobalData>();
            // Without global data, link notices are off.
            if (appGlobalData == null)
                return false;
            return appGlobalData.EnableLinkNotice;
        }

        private void MainLinkConnectTip()
        {
            // When notices are off nothing is logged, shown or played.
            if (!ShowLinkNotice())
                return;
            //记录系统日志
            _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel
            {
                EventContent = ResourceHelper.FindKey("Jt808EventMainlinkConnect"),
                IsAlarm = false
            });
            // The system log entry is always published; the popup, whose title and message are the
            // same text, only when CanShowMsg allows it.
            if (EventSoundHelper.Instance.CanShowMsg(SoundType.MainLinkConnection))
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
            // Called whether or not the popup was shown.
            EventSoundHelper.Instance.DoPlaySound(SoundType.MainLinkConnection);
        }

        private void MainLinkDissConnectTip()
        {
            // Same steps as MainLinkConnectTip with the main link disconnect text and sound.
            if (!ShowLinkNotice())
                return;
            //记录系统日志
            _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel
            {
                EventContent = ResourceHelper.FindKey("Jt808EventMainlinkDisconnect"),
                IsAlarm = false
            });
            if (EventSoundHelper.Instance.CanShowMsg(SoundType.MainLinkDiscon))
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
            EventSoundHelper.Instance.DoPlaySound(SoundType.MainLinkDiscon);
        }

        private void SubLinkConnectTip()
        {
            // Same steps as MainLinkConnectTip with the sub link connect text and sound.
            if (!ShowLinkNotice())
                return;
            //记录系统日志
            _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel
            {
                EventContent = ResourceHelper.FindKey("Jt808EventVicelinkConnect"),
                IsAlarm = false
            });

            if (EventSoundHelper.Instance.CanShowMsg(SoundType.ViceLinkConnection))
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
            EventSoundHelper.Instance.DoPlaySound(SoundType.ViceLinkConnection);
        }

        private void SubLinkDissConnectTip()
        {
            // Same steps as MainLinkConnectTip with the sub link disconnect text and sound.
            if (!ShowLinkNotice())
                return;
            //记录系统日志
            _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel
            {
                EventContent = ResourceHelper.FindKey("Jt808EventVicelinkDisconnect"),
                IsAlarm = false
            });


            if (EventSoundHelper.Instance.CanShowMsg(SoundType.ViceLinkDiscon))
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

            EventSoundHelper.Instance.DoPlaySound(SoundType.ViceLinkDiscon);
        }

        private void ShowTip(string message)
        {
            // Does nothing before WebSocketInitialize has set the aggregator.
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
            // Both services are resolved again on every call.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            _loggerFacade = ServiceLocator.Current.GetInstance<log4net.ILog>();
            // Closing first unhooks any earlier socket and resets _hasInitialize and the login
            // count; if that close throws before clearing _ws, the branch below is skipped and 0
            // is returned with the old socket kept.
            WebSocketClose();

            if (_ws == null)
            {
                Subscribe();

                try
                {
                    // The callbacks are replaced on every call, including with null.
                    _initializeCallback = initCallback;
                    _initializeFailedCallback = initFailedCallback;
                    _reconnectCallback = reconnectCallback;

                    string ipAndPort = useSsl ? $"wss://{serverIp}:{port}" : $"ws://{serverIp}:{port}";
                    _ws = new WebSocket(ipAndPort);

                    if (useSsl)
                    {
                        // With SSL, TLS 1.1 and 1.2 are allowed.
                        _ws.SslConfiguration.EnabledSslProtocols =
                            SslProtocols.Tls11 | SslProtocols.Tls12;
                    }
                    // WebSocketSharp writes trace logging to Log/websocket.log under the
                    // application base directory.
                    _ws.Log.Level = LogLevel.Trace;
                    _ws.Log.File = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Log/websocket.log");
                    // Pings are raised as OnMessage events and dropped there by the text check.
                    _ws.EmitOnPing = true;
                    // WebSocketSharp waits up to 10 seconds for handshake and close responses.
                    _ws.WaitTime = TimeSpan.FromSeconds(10);
                    _ws.OnError += _ws_OnError;
                    _ws.OnClose += _ws_OnClose;
                    _ws.OnMessage += _ws_OnMessage;
                    _ws.OnOpen += _ws_OnOpen;
                    // Returns at once; the outcome comes later as OnOpen or OnClose, so 0 only
                    // means the attempt started.
                    _ws.ConnectAsync();
                }
                catch
                {
                    // 1 when building the socket throws, for example on a URL the WebSocket
                    // constructor rejects.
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
                // A reopen of a new socket therefore calls the initialize callback until a login
                // succeeds again.
                _loginedAtLeastOnTime = 0;

                // The events are unhooked before closing so this deliberate close never reaches
                // _ws_OnClose, which would otherwise report a failed initialization or schedule a
                // reconnect.
                if (_ws != null)
                {
                    //取消订阅事件.
                    _ws.OnClose -= _ws_OnClose;
                    _ws.OnMessage -= _ws_OnMessage;
                    _ws.OnOpen -= _ws_OnOpen;
                    _ws.CloseAsync(CloseStatusCode.Normal);
                    // Null makes requests fail at once and makes a pending delayed reconnect see
                    // that its socket is gone.
                    _ws = null;
                    _hasInitialize = false;
                    CommonHelper.LogDebug("websocket closed.");
                }
            }
            catch
            {
                // 1 if anything threw; 0 otherwise, also when there was no socket.
                return 1;
            }

            return 0;
        }

        private void SwitchWebSocketServer(string serverIp, int port, bool useSsl)
        {
            try
            {
                // IsAlive pings the server, and only a socket that answers is closed and unhooked;
                // a null _ws throws and is logged by the catch.
                if (_ws.IsAlive)
                {
                    // This close happens while the handlers are still hooked, but its normal close
                    // code makes _ws_OnClose return without reconnecting.
                    _ws.Close(CloseStatusCode.Normal);
                    _ws.OnClose -= _ws_OnClose;
                    _ws.OnMessage -= _ws_OnMessage;
                    _ws.OnOpen -= _ws_OnOpen;
                }

                string ipAndPort = useSsl ? $"wss://{serverIp}:{port}" : $"ws://{serverIp}:{port}";
                _ws = new WebSocket(ipAndPort);

                if (useSsl)
                {
                    // Only TLS 1.2 is allowed here, and this socket gets no log file or ping
                    // events.
                    _ws.SslConfiguration.EnabledSslProtocols =
                    SslProtocols.Tls12;
                }

                _ws.WaitTime = TimeSpan.FromSeconds(10);
                _ws.OnError += _ws_OnError;
                _ws.OnClose += _ws_OnClose;
                _ws.OnMessage += _ws_OnMessage;
                _ws.OnOpen += _ws_OnOpen;
                // Blocks until the handshake ends; the open arrives through the handlers just
                // hooked and, with _hasInitialize still set, runs no callback, so the reconnect
                // callback is started below instead.
                _ws.Connect();

                //重设会话值.
                _session = Guid.NewGuid().ToString().Replace("-", "");

                // Started on the thread pool without waiting for it.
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
            // With no open socket, after the shell closed or while the connection is lost, the
            // fail callback runs on the caller's thread and 1 is returned.
            if (_ws == null || _hasClosed || _hasLoseConnect || _ws.ReadyState != WebSocketState.Open)
            {
                failCallback?.Invoke();

                return 1;
            }

            // Writes the session into the caller's request object.
            requestParam.Session = _session;
            var paramJson = JsonHelper.SerializeObject(requestParam);
            // Timeout is in milliseconds and counts from this moment, not from when the send
            // completes.
            var handler = new CallbackHandler { Callback = sucCallback, RequestTime = DateTime.Now, Timeout = timeout, TimeoutCallback = failCallback };
            // A non-zero crc32 keys the request by itself, so several requests with the same Cmd
            // can be pending; without one the key is Cmd, and a second request replaces the first,
            // whose callbacks then never run.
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

            // 0 means the request was handed to the send, not that a reply came.
            return 0;
        }
        /// <summary>
        /// 订阅双北斗GPS
        /// </summary>
        /// <param name="devIds"></param>
        public void SubscribeVehicleGps(List<string> devIds)
        {
            // A null or empty list sends nothing and runs no callback.
            if (devIds == null || !devIds.Any())
                return;
            // Flag 1 subscribes; ["a","b"] is sent as "a,b", and the crc32 of a fresh Guid gives
            // this request its own reply key.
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
                    // ErrorCode 0 is success; a reply that does not parse is logged as a failure.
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
            // A null list is sent as an empty DevIds with Flag 0 and logged as all devices.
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
            // Null returns 1; otherwise 0 is returned even when the send threw, which is only
            // logged.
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
        /// Handlers with an empty body still take part in dispatch: the type is found, nothing
        /// happens here and the waiting request's callback runs; the others shown only log the
        /// text.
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
            // The fields read before the try must exist: a missing plateIdNo or devIDNO throws up
            // to DispatchMessage's catch.
            if (string.IsNullOrEmpty(jsonStr))
                return;
            var ret = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(jsonStr);
            var plateNo = ret["plateIdNo"].ToString();
            var plateColor = ret["plateColor"];
            if (!(ret.SelectToken("data") is JObject raw))
                return;

            var mobile = raw["devIDNO"].ToString();
            // The device is looked up by the devIDNO of the data; unknown and non-JT devices are
            // ignored.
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
                // DevType 12 makes GetVehicleStatusInfo add the three door states to the status
                // text.
                bool isBusTransferVehicle = device.DevType == 12;
                // A missing "loc" throws and is logged by the catch below.
                LocModel loc = JsonHelper.DeserializeJsonToObject<LocModel>(raw["loc"].ToString());
                // 转换报警状态,定位状态,等状态信息.
                GetVehicleStatusInfo(vehicle, mobile, raw, loc, speedUnit, isBusTransferVehicle);

                vehicle.PlateNo = plateNo;
                int val;
                // A plate colour that is not an integer leaves PlateColor unset.
                if (int.TryParse(plateColor.ToString(), out val))
                {
                    vehicle.PlateColor = CommonHelper.GetPlateColor(val);
                }
                double fixLat = vehicle.Latitude;
                double fixLng = vehicle.Longitude;

                // The converted pair is written back into the same variables by reference.
                CommonHelper.GeoDecodeFixGps(fixLng, fixLat, ref fixLng, ref fixLat);
                // Six decimals: a longitude of 113.1234567 is registered as "113.123457".
                PositionManager.Instance.Register(new PositionParam { DevId = device.DevID, Id = device.nID, Longitude = $"{fixLng:f6}", Latitude = $"{fixLat:f6}" });

                // 更新至双北斗状态管理
                JtVehicleStateManager.Instance.AddOrUpdateReportData(mobile, vehicle);

                // Alarms are only read when status has an alarms entry; a missing status throws
                // and is logged.
                var access = raw["status"].SelectToken("alarms");
                if (access != null)
                {
                    var alarms = JsonConvert.DeserializeObject<JArray>(raw["status"]["alarms"].ToString());
                    // 处理实时报警.
                    DoJtDevAlarms(alarms, mobile, loc, vehicle.PlateNo, vehicle.GpsTime, false, true);
                }
                var vhc = DeviceManager.Instance.GetJtUpdateVehicleParam(vehicle);
                // SelectCenter is set on the published update.
                vhc.SelectCenter = true;
                _eventAggregator.GetEvent<UpdateVehicleEvent>().Publish(vhc);
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug(ex.Message + ":" + ex.StackTrace);
            }
        }

        [JtMsgToken(MsgType = "jT2019ReportNow")]
        private void ReportNowJt2019(string jsonStr)
        {
            // Same steps as ReportNow for the jT2019ReportNow message type.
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
                PositionManager.Instance.Register(new PositionParam { DevId = device.DevID, Id = device.nID, Longitude = $"{fixLng:f6}", Latitude = $"{fixLat:f6}" });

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
            // Each call gets a fresh crc32, so several records can wait for replies at once.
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
                    // On success the media view is closed and a success tip shown; a failed reply,
                    // a failed send or the 30 second timeout shows the failure tip.
                    var raw = JsonHelper.DeserializeJsonToObject<ResponseBaseModel>(p);
                    if (raw != null && raw.ErrorCode == 0)
                    {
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

        #region 状态与报警

        /// <summary>
        /// A timed status push: the JT/T 808 state of the device in "data" replaces the stored
        /// one, its alarm list replaces the device's reported alarms, and a device that sends a
        /// position is online.
        /// </summary>
        private void GetJtVehicleStatus(JObject jsonObject)
        {
            if (!(jsonObject.SelectToken("data") is JObject raw))
                return;
            var devId = raw.GetToken<string>("$.devIDNO");
            var device = DeviceManager.Instance.GetDevice(devId);
            if (device == null || !device.IsJtDev)
                return;

            // A missing loc becomes an empty LocModel so the position reads as its defaults.
            var loc = raw.GetToken<LocModel>("$.loc") ?? new LocModel();
            var vehicle = new JtVehicleStateModel { PlateNo = jsonObject.GetToken<string>("$.plateIdNo") };
            GetVehicleStatusInfo(vehicle, devId, raw, loc, AppHelper.Instance.GetSpeedUnit(), device.DevType == 12);
            vehicle.PlateColor = CommonHelper.GetPlateColor(jsonObject.GetToken<int>("$.plateColor"));
            // The online event is published only when the device goes from 0 to 1, so repeated
            // pushes do not publish it again.
            if (device.IOnline == 0)
            {
                device.IOnline = 1;
                _eventAggregator.GetEvent<RefreshVehicleOnlineInfoEvent>().Publish(new List<VehicleOnlineParam>
                {
                    new VehicleOnlineParam { DevId = devId, Online = true, StateChanged = true }
                });
            }

            // Replaces the stored state, unlike the report data kept by ReportNow.
            JtVehicleStateManager.Instance.AddOrUpdate(devId, vehicle);
            // Cleared before the new alarms are recorded, so alarms absent from this push are
            // dropped; in the other order the new alarms would be cleared too.
            DeviceAlarmManager.Instance.ClearJtDevAlarms(devId);
            // Alarms from a status push are recorded but not added to the alarm list.
            DoJtDevAlarms(raw.GetToken<JArray>("$.status.alarms"), devId, loc, vehicle.PlateNo, vehicle.GpsTime, false);
            // Both events carry only the device id; listeners read the state from the managers.
            _eventAggregator.GetEvent<ReportGpsUpdatedEvent>().Publish(devId);
            _eventAggregator.GetEvent<RefreshVehicleGpsInfoEvent>().Publish(devId);
        }

        /// <summary>
        /// Fills the state from a JT/T 808 position ("data" of a status or report push): time,
        /// position, speed and mileage in the configured unit, and the status texts joined in
        /// VehicleStatus. The door states are shown for the bus transfer vehicles only.
        /// </summary>
        private void GetVehicleStatusInfo(JtVehicleStateModel vehicle, string devId, JObject raw, LocModel loc, int speedUnit, bool isBusTransferVehicle)
        {
            // The speed and mileage unit texts follow the same configured speed unit as the
            // conversions below.
            var speedText = CommonHelper.GetSpeedUnit(speedUnit);
            var mileageText = CommonHelper.GetMileageUnit(speedUnit);
            var statusWord = raw.GetToken<uint>("$.statusDWord");

            vehicle.DevId = devId;
            vehicle.SimNum = devId;
            // The first of dateTime, datetime or date that exists; null when none does.
            vehicle.GpsTime = (raw.SelectToken("dateTime") ?? raw.SelectToken("datetime") ?? raw.SelectToken("date"))?.ToString();
            // A null loc gives 0 for both coordinates.
            vehicle.Latitude = loc?.Latitude ?? 0;
            vehicle.Longitude = loc?.Longitude ?? 0;
            // Latitude 22.5 and longitude 114.05 become "22.500000,114.050000".
            vehicle.Location = $"{vehicle.Latitude:f6},{vehicle.Longitude:f6}";
            vehicle.Altitude = raw.GetToken<string>("$.altitude") + "m";
            // The converted speed gets two decimals, so 60 becomes "60.00" followed by the unit
            // text.
            vehicle.Spd = $"{CommonHelper.ConvertBySpeedUnit(raw.GetToken<double>("$.speed"), speedUnit):f2}{speedText}";
            vehicle.Direction = raw.GetToken<int>("$.angle");
            vehicle.Angle = raw.GetToken<string>("$.angle") + "°";
            vehicle.Mileage = $"{Math.Round(CommonHelper.ConvertBySpeedUnit(raw.GetToken<double>("$.mileage"), speedUnit), 2)}{mileageText}";
            vehicle.Fuel = raw.GetToken<int>("$.fuel") + "L";
            vehicle.ObdSpd = raw.GetToken<string>("$.odometerReadings") + speedText;
            vehicle.StatusWord = statusWord.ToString();

            vehicle.IsAccNormal = raw.GetToken<bool>("$.status.accOn");
            vehicle.IsGnssValid = raw.GetToken<bool>("$.status.gnssValid");
            vehicle.IsInService = raw.GetToken<bool>("$.status.inService");
            vehicle.IsLatLngEncrypted = raw.GetToken<bool>("$.status.latLngEncrypted");
            vehicle.IsFuelNormal = raw.GetToken<bool>("$.status.fuelNormal");
            vehicle.IsElectricNormal = raw.GetToken<bool>("$.status.electricNormal");
            vehicle.IsDoorLock = raw.GetToken<bool>("$.status.doorLocked");
            vehicle.AccStatus = ResourceHelper.FindKey(vehicle.IsAccNormal ? "AccOpen" : "AccClose");
            vehicle.GnssValidStatus = ResourceHelper.FindKey(vehicle.IsGnssValid ? "GpsValid" : "GpsInvalid");
            // Each flag picks one of two resource keys; a true fuelNormal, electricNormal or
            // inService flag picks the key ending in Close.
            vehicle.FuelStatus = ResourceHelper.FindKey(vehicle.IsFuelNormal ? "OilClose" : "OilOpen");
            vehicle.DoorLockStatus = ResourceHelper.FindKey(vehicle.IsDoorLock ? "DoorLock" : "DoorUnlock");
            vehicle.ElectricStatus = ResourceHelper.FindKey(vehicle.IsElectricNormal ? "ElectricClose" : "ElectricOpen");
            vehicle.InServiceStatus = ResourceHelper.FindKey(vehicle.IsInService ? "OperateClose" : "OperateOpen");
            vehicle.LatLngEncryptedStatus = ResourceHelper.FindKey(vehicle.IsLatLngEncrypted ? "Jt808_RollCall_LngLatEncrypted" : "Jt808_RollCall_LngLatNotEncrypted");

            // Status word bit 22 is running, bit 7 the road offset warning, bit 6 the forward
            // collision warning, bits 8-9 the carry state and bits 13-15 the front, middle and
            // back doors.
            vehicle.IsRunning = (statusWord >> 22 & 0x1) == 1;
            vehicle.RunningStatus = ResourceHelper.FindKey(vehicle.IsRunning ? "JtStatusVehicleRunning" : "JtStatusVehicleStopped");
            // A status word of 0x400080 has bits 22 and 7 set, so the vehicle is running with a
            // road offset warning.
            vehicle.IsOffsetRoadWarning = (statusWord >> 7 & 0x1) == 1;
            vehicle.OffsetRoadWarningStatus = vehicle.IsOffsetRoadWarning ? ResourceHelper.FindKey("JtStatusOffsetRoadWarning") : "";
            vehicle.IsForwardCollisionWarning = (statusWord >> 6 & 0x1) == 1;
            vehicle.ForwardCollisionWarningStatus = vehicle.IsForwardCollisionWarning ? ResourceHelper.FindKey("JtStatusForwardCollisionWarning") : "";

            // Bits 8-9 give a carry state of 0 to 3; a status word of 0x300 gives 3.
            var statusList = new List<string>
            {
                vehicle.AccStatus, vehicle.GnssValidStatus, vehicle.FuelStatus, vehicle.DoorLockStatus, vehicle.ElectricStatus,
                vehicle.InServiceStatus, vehicle.LatLngEncryptedStatus, VehicleStatusHelper.GetCarryStatus(statusWord >> 8 & 0x3)
            };
            // For door i (0 front, 1 middle, 2 back) bit 13+i is tested; 0x2000 gives front open,
            // middle and back closed.
            if (isBusTransferVehicle)
            {
                var doors = new[] { "FrontDoor", "MiddleDoor", "BackDoor" };
                for (int i = 0; i < doors.Length; i++)
                {
                    statusList.Add(ResourceHelper.FindKey(doors[i]) + ResourceHelper.FindKey((statusWord >> (13 + i) & 0x1) == 1 ? "DoorOpen" : "DoorClose"));
                }
            }

            // The warning entries are empty strings when the warning is not set and are still
            // added.
            statusList.Add(vehicle.RunningStatus);
            statusList.Add(vehicle.OffsetRoadWarningStatus);
            statusList.Add(vehicle.ForwardCollisionWarningStatus);
            vehicle.VehicleStatus = statusList.JoinTogether(',');
        }

        /// <summary>
        /// Records the JT/T 808 alarms a device reports (those of a report-now apart, until the
        /// report ends) and, when showAlarm is set, adds each to the alarm list. Shielded alarm
        /// types are left out.
        /// </summary>
        private void DoJtDevAlarms(JArray alarms, string devId, LocModel loc, string plateNo, string alarmTime, bool showAlarm = true, bool isReport = false)
        {
            // A null array records nothing.
            if (alarms == null)
                return;
            var lat = loc?.Latitude ?? 0;
            var lng = loc?.Longitude ?? 0;
            foreach (var alarm in alarms)
            {
                // The alarm type is read from each entry's "type" and also used as the record key
                // in text form.
                var type = alarm.GetToken<int>("$.type");
                if (AlarmShieldHelper.IsAlarmShield(type, true))
                    continue;
                var desc = CommonHelper.GetJt808AlarmType(type);
                // Report alarms and status alarms are kept in separate stores.
                if (isReport)
                    DeviceAlarmManager.Instance.AddOrUpdateJtDevReportAlarmStatus(devId, type.ToString(), desc, true);
                else
                    DeviceAlarmManager.Instance.AddOrUpdateJtDevAlarmStatus(devId, type.ToString(), desc, true);
                if (!showAlarm)
                    continue;
                // Each alarm is published as a start with the position of the loc, 0,0 when there
                // is none.
                _eventAggregator.GetEvent<AddVehicleAlarmEvent>().Publish(new AddVehicleAlarmEventParam
                {
                    DevId = devId,
                    DevName = plateNo,
                    AlarmTime = alarmTime,
                    AlarmType = desc,
                    DevAlarmType = type,
                    IsJtDevAlarm = true,
                    IsStart = true,
                    Latitude = lat,
                    Longitude = lng,
                    Lat_lng = $"{lat:f6},{lng:f6}",
                    Location = CommonHelper.GetDefaultLocation(lat, lng)
                });
            }
        }

        /// <summary>
        /// Records the platform alarms of a push and adds each to the alarm list; shielded alarm
        /// types are left out.
        /// </summary>
        private void DoJtDevPlatformAlarms(PlatformAlarmPushModel platAlarmModel)
        {
            // The device is only needed for its name when the push carries no plate; it may be
            // null.
            var device = DeviceManager.Instance.GetDevice(platAlarmModel.DevId);
            var lat = platAlarmModel.Location?.Latitude ?? 0;
            var lng = platAlarmModel.Location?.Longitude ?? 0;
            foreach (var alarm in platAlarmModel.Alarms)
            {
                if (AlarmShieldHelper.IsAlarmShield(alarm.AlarmType, true))
                    continue;
                var desc = CommonHelper.GetPlatformAlarmTypeDesc(alarm.AlarmType, alarm.MarkerType);
                // Platform alarms are recorded in their own store, keyed by alarm type as text.
                DeviceAlarmManager.Instance.AddOrUpdateJtDevPlatformAlarmStatus(platAlarmModel.DevId, alarm.AlarmType.ToString(), desc, true);
                _eventAggregator.GetEvent<AddVehicleAlarmEvent>().Publish(new AddVehicleAlarmEventParam
                {
                    AlarmGuid = alarm.AlarmGuid,
                    DevId = platAlarmModel.DevId,
                    DevName = string.IsNullOrEmpty(platAlarmModel.PlateIdNo) ? device?.DevName : platAlarmModel.PlateIdNo,
                    AlarmTime = platAlarmModel.ReportTime,
                    AlarmType = desc,
                    DevAlarmType = alarm.AlarmType,
                    AlarmContent = alarm.Desc,
                    IsJtDevAlarm = true,
                    IsStart = true,
                    Latitude = lat,
                    Longitude = lng,
                    Lat_lng = $"{lat:f6},{lng:f6}",
                    Location = CommonHelper.GetDefaultLocation(lat, lng)
                });
            }
        }

        /// <summary>
        /// Shows a reminder that closes by itself, "plate time text"; a shielded alarm type shows
        /// nothing.
        /// </summary>
        private void DoAlarmRemind(string devId, int alarmType, string plateNo, string reportTime, string desc)
        {
            if (AlarmShieldHelper.IsAlarmShield(alarmType, true))
                return;
            // Without a plate the device name is used, or nothing when the device is unknown.
            var name = string.IsNullOrEmpty(plateNo) ? DeviceManager.Instance.GetDevice(devId)?.DevName : plateNo;
            _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
            {
                WindowType = PopupWindowType.RegularClose,
                Vm = new SimplePopupDialogViewModel
                {
                    Title = name + desc,
                    Message = $"{name} {reportTime.ToDateTime():yyyy-MM-dd HH:mm:ss} {desc}",
                    IsAlarm = true
                }
            });
        }

        /// <summary>
        /// The deal result (dealResult 0 is success), the other fields of the ETC record as
        /// "name:value" text, and the row colour.
        /// </summary>
        private Tuple<string, string, System.Windows.Media.SolidColorBrush> GetEtcInfo(JToken etcInfo)
        {
            var success = etcInfo.GetToken<int>("$.dealResult") == 0;
            // {"dealResult":1,"fee":5,"lane":2} gives "Failed", "fee:5,lane:2" and red.
            var content = etcInfo.Children<JProperty>().Where(p => p.Name != "dealResult").Select(p => $"{p.Name}:{p.Value}").JoinTogether(',');
            return Tuple.Create(ResourceHelper.FindKey(success ? "Success" : "Failed"), content,
                success ? System.Windows.Media.Brushes.Green : System.Windows.Media.Brushes.Red);
        }

        #endregion
    }
}
