/*
 * Maintains one WebSocket client connection to the talk-back server, sending JSON requests and
 * routing replies to the caller's success callback, while binary frames go straight to
 * OnPushMessage. WebSocketInitialize must run first: it resets any previous socket, subscribes to
 * shell shutdown and starts an asynchronous connect. The outcome of that connect arrives later
 * through the open, error and close handlers. Those handlers share _hasInitialize,
 * _hasLoseConnect, _hasClosed and the counter _loginedAtLeastOnTime to decide whether the
 * initialize, failed or reconnect callback runs. An abnormal close schedules one delayed reconnect
 * on the UI thread, and if that Connect throws, the user is prompted and the shell is closed.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using CommonServiceLocator;
using Newtonsoft.Json.Linq;
using Prism.Commands;
using Prism.Events;
using NewClientWpf.Infrastructure.Interfaces;
using Newtonsoft.Json;
using NewClientWpf.PubStubEvents;
using WebSocketSharp;
using WebSocketSharp.Net.WebSockets;
using NewClientWpf.Util;
using NewClientWpf.Model;
using System.Security.Authentication;
using ErrorEventArgs = WebSocketSharp.ErrorEventArgs;
using NewClientWpf.Infrastructure;
using System.Collections.Generic;
using System.Reflection;
using NewClientWpf.Infrastructure.CommonStructs;
using System.Threading.Tasks;

namespace NewClientWpf.Service
{
    /// <summary>
    /// TalkBackNetService
    /// </summary>
    public class TalkBackNetService : ITackBackNetService
    {
        /// <summary>
        /// The _event aggregator
        /// </summary>
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// The _has initialize, the component has initialize success and only has once
        /// such as server disappear and appear, the component can reconnect itself but will not call initialize callback
        /// </summary>
        private bool _hasInitialize;
        /// <summary>
        /// The _has closed, process exit, no need send&&connect
        /// </summary>
        private volatile bool _hasClosed;
        /// <summary>
        /// The _has lose connect
        /// </summary>
        private volatile bool _hasLoseConnect;
        /// <summary>
        /// The _logined at least on time
        /// </summary>
        private volatile int _loginedAtLeastOnTime;
        /// <summary>
        /// The _initialize callback
        /// </summary>
        private Action _initializeCallback;
        /// <summary>
        /// The _initialize failed callback
        /// </summary>
        private Action _initializeFailedCallback;
        /// <summary>
        /// The _reconnect callback
        /// </summary>
        private Action _reconnectCallback;
        /// <summary>
        /// The _ws, websocket client
        /// </summary>
        private WebSocketSharp.WebSocket _ws; // websocket
        /// <summary>
        /// 推送消息的回调
        /// </summary>
        public Action<byte[]> OnPushMessage;
        /// <summary>
        /// The _messageHanderDict
        /// </summary>
        private static readonly Dictionary<int, MethodInfo> _messageHanderDict = new Dictionary<int, MethodInfo>();
        /// <summary>
        /// The _requests dictionary
        /// </summary>
        private static readonly ConcurrentDictionary<string, CallbackHandler> _requestsDict =
                new ConcurrentDictionary<string, CallbackHandler>();

        /// <summary>
        /// The _requests crc32 dictionary
        /// </summary>
        private static readonly ConcurrentDictionary<uint, CallbackHandler> _requestsCrc32Dict =
                new ConcurrentDictionary<uint, CallbackHandler>();

        private Dictionary<int, int> _jt808ToAlarmTypes = new Dictionary<int, int>();
        /// <summary>
        /// Session id stamped onto requests that carry none; it starts as a hyphenated GUID and is
        /// replaced by a hyphen-free GUID after each reconnect.
        /// </summary>
        private string _session = Guid.NewGuid().ToString();
        /// <summary>
        /// Delay in milliseconds before the reconnect attempt in _ws_OnClose; it is overwritten
        /// there with 10000 or 60000 on every abnormal close.
        /// </summary>
        private int sleepMinSec = 10000;
        /// <summary>
        /// Set by any incoming text frame and not cleared in this class; once true, later abnormal
        /// closes retry after 10 s instead of 60 s and report a disconnect rather than a connection
        /// failure.
        /// </summary>
        private bool hasLinkSucces = false;
        /// <summary>
        /// False while a SendByteArray send is pending, then set to the result reported by the
        /// send's completion callback; WebSocketRequest does not touch it.
        /// </summary>
        public bool sendSuccess = true;
        /// <summary>
        /// Initializes a new instance of the <see cref="TalkBackNetService"/> class.
        /// </summary>
        public TalkBackNetService()
        {

        }

        /// <summary>
        /// 调度对讲websocket服务地址
        /// </summary>
        /// <param name="serverIp"></param>
        /// <param name="port"></param>
        /// <param name="useSsl"></param>
        /// <param name="initCallback"></param>
        /// <param name="reconnectCallback"></param>
        /// <param name="initFailedCallback"></param>
        /// <returns></returns>
        public int WebSocketInitialize(string serverIp, int port, bool useSsl, Action initCallback,
            Action reconnectCallback = null, Action initFailedCallback = null)
        {
            // Resolved on every call because Subscribe and the handlers below publish through it.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            // Drops any previous socket first; WebSocketClose nulls _ws when it succeeds, so the
            // block below normally builds a fresh client.
            WebSocketClose();
            if (_ws == null)
            {
                // Adds a ClosingShellEvent subscription each time a new client is built.
                Subscribe();
                try
                {
                    // Stored before connecting because the open, error and close handlers invoke
                    // them once the connection outcome is known.
                    _initializeCallback = initCallback;
                    _initializeFailedCallback = initFailedCallback;
                    _reconnectCallback = reconnectCallback;
                    var wsUrl = useSsl
                        ? String.Format("wss://{0}:{1}", serverIp, port)
                        : String.Format("ws://{0}:{1}", serverIp, port);
                    _ws = new WebSocketSharp.WebSocket(wsUrl);
                    if (useSsl)
                    {
                        _ws.SslConfiguration.EnabledSslProtocols = SslProtocols.Tls12;
                    }
                    // The library log is written at Debug level to talkBackWebsocket.log in the
                    // application's base directory.
                    _ws.Log.Level = LogLevel.Debug;
                    _ws.Log.File = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "talkBackWebsocket.log");
                    // Ping frames are also delivered to _ws_OnMessage; they are neither text nor
                    // binary, so they pass through its branches untouched.
                    _ws.EmitOnPing = true;
                    _ws.WaitTime = TimeSpan.FromSeconds(10);
                    // Handlers are attached before ConnectAsync so that no connect outcome is
                    // missed.
                    _ws.OnClose += _ws_OnClose;
                    _ws.OnError += _ws_OnError;
                    _ws.OnMessage += _ws_OnMessage;
                    _ws.OnOpen += _ws_OnOpen;
                    //控制连接时间（异步请求,等待连接时间最大10秒）
                    _ws.ConnectAsync();
                }
                catch (Exception)
                {
                    // Only exceptions thrown while building, configuring or starting the client
                    // land here; connect failures arrive later through _ws_OnError and
                    // _ws_OnClose.
                    return (int)ExceptionCode.FAIL;
                }

            }
            //开始发起连接
            return (int)ExceptionCode.SUCC;
        }
        /// <summary>
        /// 发起请求
        /// </summary>
        /// <param name="byteArray"></param>
        public void SendByteArray(byte[] byteArray)
        {
            try
            {
                // Does nothing when no client exists, and sendSuccess then keeps its previous
                // value.
                if (_ws != null)
                {
                    // Cleared before the asynchronous send, so readers see false until the
                    // completion callback reports the outcome.
                    sendSuccess = false;
                    _ws.SendAsync(byteArray, p=> {
                        sendSuccess = p;
                    });
                }
            }
            catch(Exception e)
            {
                CommonHelper.LogDebug("SendByteArray:" + e.Message);
            }
        }

        /// <summary>
        /// The ws_ on open
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The e</param>
        private void _ws_OnOpen(object sender, EventArgs e)
        {
            //first open by component initialize
            if (!_hasInitialize)
            {
                // First open after initialize: marks the component initialized, raises the counter
                // from 0 to 1 because WebSocketClose reset it, and runs the initialize callback.
                _hasInitialize = true;
                _hasLoseConnect = false;
                _loginedAtLeastOnTime = _loginedAtLeastOnTime + 1;//方法外有使用这个变量，因此后面4行代码保证顺序执行
                _initializeCallback?.Invoke();
            }

            // Only a reopen after an abnormal close reaches this block; the first-open branch
            // above has just cleared _hasLoseConnect.
            if (_hasLoseConnect)
            {
                _hasLoseConnect = false;
                _eventAggregator?.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel
                {
                    EventTime = DateTime.Now,
                    EventContent = ResourceHelper.FindKey("TalkBack_TalkBackServerReconnect")
                });

                // Requests sent on the new connection pick up this fresh session id.
                _session = Guid.NewGuid().ToString().Replace("-", "");
                // The counter is raised on every reconnect, so it passes 1 and the reconnect
                // callback runs. The reconnect callback only runs if the counter was raised past 1.
                _loginedAtLeastOnTime = _loginedAtLeastOnTime + 1;
                // The initialize callback is chosen here only when the counter was 0 before the
                // increment above.
                if (_loginedAtLeastOnTime == 1)
                {
                    _initializeCallback?.Invoke();
                }
                else
                {
                    _reconnectCallback?.Invoke();
                }
            }
        }
        /// <summary>
        /// The ws_ on message
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The e</param>
        private void _ws_OnMessage(object sender, MessageEventArgs e)
        {
            // After shell shutdown every incoming frame is dropped.
            if (_hasClosed)
            {
                return;
            }

            if (e.IsText)
            {
                // Any text frame counts as proof that the link worked, which shortens the
                // reconnect delay chosen in _ws_OnClose.
                hasLinkSucces = true;
                if (e?.Data == null)
                {
                    return;
                }
                CommonHelper.LogDebug(e.Data);
                // A plain substring test: only text containing replyid is treated as a reply, and
                // other text is just logged.
                if (e.Data.Contains("replyid"))
                {
                    DispatcherMessage(e.Data);
                }
            }
            else if(e.IsBinary)
            {
                if(e?.RawData != null)
                {
                    // Binary frames skip request matching and reach the push subscriber as raw
                    // bytes.
                    OnPushMessage(e?.RawData);
                }
            }
        }

        /// <summary>
        /// Dispatchers the message.
        /// </summary>
        /// <param name="jsonStr">The json string.</param>
        private void DispatcherMessage(string jsonStr)
        {
            try
            {
                // Parses the reply, reads its numeric replyid and maps it to the command name that
                // WebSocketRequest used as the key.
                var jsonObj = JsonHelper.DeserializeJsonToObject<JObject>(jsonStr);
                var repId = Convert.ToInt32(jsonObj.SelectToken("replyid"));
                // Example: replyid 9 maps to "startintercom"; an absent replyid converts to 0 and,
                // like any unmapped id, yields an empty string that normally finds no handler.
                var cmd = GetCmdByRepId(repId);
                CallbackHandler callbackHandle;
                // Handlers are keyed by command, so a reply goes to whichever request for that
                // command registered last.
                if (_requestsDict.TryGetValue(cmd, out callbackHandle))
                {
                    callbackHandle.Callback(jsonStr);
                }
                // Removed after the callback, so each handler fires at most once; if the callback
                // throws, the catch below is reached first and the handler stays.
                _requestsDict.TryRemove(cmd, out callbackHandle);

            }
            catch (Exception ex)
            {
                // Parse errors, a non-numeric replyid and exceptions from the callback are logged
                // with the raw message and not rethrown.
                CommonHelper.LogDebug(
                        String.Format(
                                "exception occurred in TalkBackwebsocket on request message callback,msg is ({0}),error message: {1}.",
                                jsonStr, ex.Message));
            }

        }
        /// <summary>
        /// The ws_ on error
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The e</param>
        private void _ws_OnError(object sender, WebSocketSharp.ErrorEventArgs e)
        {
            // Only socket-level errors trigger the failed callback and the monitor log; other
            // errors are only logged.
            if (e.Exception is SocketException socketException)
            {
                //ConnectionRefused 表示服务端拒绝连接 
                //TimedOut 表示连接超时
                if (socketException.SocketErrorCode == SocketError.ConnectionRefused
                    || socketException.SocketErrorCode == SocketError.TimedOut)
                {
                    // Invoked and then nulled, so a later call from here or from _ws_OnClose
                    // before the first open finds nothing to run.
                    _initializeFailedCallback?.Invoke();
                    _initializeFailedCallback = null;
                }
                _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel
                {
                    EventTime = DateTime.Now,
                    EventContent = ResourceHelper.FindKey("TalkBack_TalkBackServerConnectionFailed")
                });
            }

            CommonHelper.LogDebug(e.Message);
        }
        /// <summary>
        /// The ws_ on close
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The e</param>
        private void _ws_OnClose(object sender, CloseEventArgs e)
        {
            // After shutdown no reconnect is scheduled.
            if (_hasClosed)
            {
                return;
            }

            // A close before the first open means the initial connect failed; no reconnect is
            // scheduled, and the callback may already be null if _ws_OnError consumed it.
            if (!_hasInitialize)
            {
                _initializeFailedCallback?.Invoke();
                return;
            }
            //1000 means success
            if (e.Code == 1000)
            {
                // A normal closure ends the connection without a reconnect.
                return;
            }
            // Makes WebSocketRequest fail fast and tells _ws_OnOpen that the next open is a
            // reconnect.
            _hasLoseConnect = true;
            CommonHelper.LogDebug(String.Format("TalkBackwebsocket lose connection,reason is ({0}),reconnect later.", e.Reason));

            var eventTipStr = String.Empty;
            // Example: if any text frame had arrived, the retry waits 10000 ms and a disconnect is
            // reported; otherwise it waits 60000 ms and a connection failure is reported.
            if (hasLinkSucces)
            {
                sleepMinSec = 10000;
                eventTipStr = ResourceHelper.FindKey("TalkBack_TalkBackServerDisconnect");
            }
            else
            {
                sleepMinSec = 60000;
                eventTipStr = ResourceHelper.FindKey("TalkBack_TalkBackServerConnectionFailed");
            }
            _eventAggregator?.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel
            {
                EventTime = DateTime.Now,
                EventContent = eventTipStr
            });
            //service had close process keep breath
            var ws = _ws;
            // The socket was captured above so the delayed attempt can tell whether WebSocketClose
            // or a new initialize replaced it in the meantime.
            Task.Factory.StartNew(() =>
            {
                // Blocks a pool thread for the delay, then marshals the retry onto the UI thread.
                Thread.Sleep(sleepMinSec);
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    // Abandons the retry after shutdown or when _ws no longer refers to the
                    // captured client.
                    if (_hasClosed || ws == null || _ws != ws)
                    {
                        return;
                    }
                    try
                    {
                        // Synchronous connect on the UI thread; if it opens, _ws_OnOpen takes the
                        // reconnect path because _hasLoseConnect is set.
                        _ws.Connect();
                    }
                    catch (Exception)
                    {
                        CommonHelper.LogDebug("client had lose TalkBackwebsocket connection, 10 times had tried.");
                        // A thrown Connect exception is treated as final: the popup's confirm
                        // publishes ClosingShellEvent, which shuts this service down through
                        // Subscribe, and then CloseShellEvent.
                        _eventAggregator?.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                        {
                            Vm = new SimplePopupDialogViewModel
                            {
                                Title = ResourceHelper.FindKey("SysInfoTipTitle"),
                                Message = ResourceHelper.FindKey("LoseServerConnection"),
                                ConfirmCommand = new DelegateCommand(() =>
                                {
                                    _eventAggregator.GetEvent<ClosingShellEvent>().Publish(true);
                                    _eventAggregator.GetEvent<CloseShellEvent>().Publish(true);
                                })
                            },
                            WindowType = WindowType.SimplePopupDialog
                        });
                    }
                });
            });
        }

        /// <summary>
        /// 发起业务请求
        /// </summary>
        /// <typeparam name="TRequest"></typeparam>
        /// <param name="requestParam">请求参数</param>
        /// <param name="sucCallback">请求成功回调</param>
        /// <param name="failCallback">请求失败回调</param>
        /// <param name="timeout">请求超时(毫秒)</param>
        /// <returns></returns>
        public int WebSocketRequest<TRequest>(TRequest requestParam, Action<string> sucCallback,
                Action failCallback, uint timeout = 30 * 1000)
                where TRequest : TalkBackRequestBaseModel
        {
            // Rejects at once through failCallback when there is no client, after shutdown, or
            // while a reconnect is pending.
            if (_ws == null || _hasClosed || _hasLoseConnect)
            {
                failCallback?.Invoke();
                return (int)ExceptionCode.FAIL;
            }

            // Only an empty session is filled, so callers can supply their own.
            if (String.IsNullOrEmpty(requestParam.Session))
            {
                requestParam.Session = _session;
            }
            var requestMsg = JsonHelper.SerializeObject(requestParam);
            CommonHelper.LogDebug(requestMsg);
            _ws?.SendAsync(requestMsg, p =>
            {
                if (p)
                {
                    // The handler is registered only after the frame was sent; RequestTime and
                    // Timeout (default 30000 ms) are stored with it, and DispatcherMessage matches
                    // replies to it by command name.
                    var handler = new CallbackHandler
                    {
                        Callback = sucCallback,
                        RequestTime = DateTime.Now,
                        Timeout = timeout
                    };
                    // A second pending request with the same Cmd replaces the first handler, so
                    // only the newer success callback receives the reply.
                    _requestsDict.AddOrUpdate(requestParam.Cmd, handler,
                            (k, v) =>
                            {
                                return handler;
                            });
                }
                else
                {
                    // When the send fails, no handler is stored and only failCallback runs.
                    failCallback?.Invoke();
                }
            });
            // SUCC means the send was queued; delivery and the reply are reported later through
            // the callbacks.
            return (int)ExceptionCode.SUCC;
        }
        /// <summary>
        /// 关闭连接
        /// </summary>
        /// <returns></returns>
        public int WebSocketClose()
        {
            try
            {
                // Reset even when no client exists, so the next first open counts from 0.
                _loginedAtLeastOnTime = 0;
                if (_ws != null)
                {
                    // Detached before closing so this deliberate close never reaches _ws_OnClose
                    // and cannot schedule a reconnect; _ws_OnError stays attached.
                    _ws.OnClose -= _ws_OnClose;
                    _ws.OnMessage -= _ws_OnMessage;
                    _ws.OnOpen -= _ws_OnOpen;
                    _ws.CloseAsync(WebSocketSharp.CloseStatusCode.Normal);
                    // Clearing _ws also makes any pending delayed reconnect give up, because its
                    // check compares _ws with the socket it captured.
                    _ws = null;
                    // Lets the next open be handled as a first open again.
                    _hasInitialize = false;
                    CommonHelper.LogDebug("TalkBackWebsocket closed.");
                }
            }
            catch
            {
                // An exception here leaves _ws and _hasInitialize as they were.
                return (int)ExceptionCode.FAIL;
            }
            return (int)ExceptionCode.SUCC;
        }
        /// <summary>
        /// Subscribes this instance.
        /// </summary>
        private void Subscribe()
        {
            // _hasClosed is set before the socket is torn down, so handlers and pending reconnects
            // stop first.
            _eventAggregator.GetEvent<ClosingShellEvent>().Subscribe(p =>
            {
                _hasClosed = true;
                WebSocketClose();
            });
        }

        /// <summary>
        /// Gets the command repid.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>System.String.</returns>
        string GetCmdByRepId(int id)
        {
            // Fixed map from reply ids to command names; ids 4, below 1 or above 12 return an
            // empty string.
            if(id == 1)
            {
                return "userlogin";
            }
            else if(id == 2)
            {
                return "userlogout";
            }
            else if(id == 3)
            {
                return "heartbeat";
            }

            else if(id == 5)
            {
                return "creategroup";
            }
            else if(id == 6)
            {
                return "deletegroup";
            }
            else if(id == 7)
            {
                return "modifygroup";
            }

            else if(id == 8)
            {
                return "getgroupinfo";
            }

            else if(id == 9)
            {
                return "startintercom";
            }
            else if(id == 10)
            {
                return "stopintercom";
            }
            else if(id == 11)
            {
                return "opendevices";
            }
            else if(id == 12)
            {
                return "mutedevices";
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
