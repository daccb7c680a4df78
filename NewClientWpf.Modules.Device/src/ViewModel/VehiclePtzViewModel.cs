/*
 * Drives pan-tilt-zoom control for the device channel being previewed. A ShowPtzStatusEvent sets
 * the target device id and channel. Each bound ICommand then runs a handler that checks a target
 * exists and skips tracker devices before choosing one of two send paths. Devices flagged IsJtDev
 * get a JSON "ptzControl" request over the JT808 web socket service, logged only when the reply
 * reports success. Other devices get a numeric command code through INetworkService.MCSendPtz, and
 * failures come back through a native message callback. Light and wiper buttons keep toggle flags
 * across presses, and Spd and PresetPoint supply the speed and preset number for sends.
 */
using System;
using NewClientWpf.Apis;
using Prism.Events;
using NewClientWpf.Model;
using NewClientWpf.Service;
using System.Windows.Input;
using NewClientWpf.Infrastructure;
using NewClientWpf.Util.Extensions;
using NewClientWpf.Util;
using NewClientWpf.PubStubEvents;
using Prism.Commands;
using System.ComponentModel.Composition;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Data;
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// MEF exports this view model so it can be imported elsewhere; the [ImportingConstructor]
    /// below is the constructor MEF calls to supply the five services.
    /// </summary>
    [Export]
    public class VehiclePtzViewModel : ObservableBase
    {
        #region 字段

        /// <summary>
        /// Id of the device whose preview receives PTZ commands. It is null until a
        /// ShowPtzStatusEvent names one, and is reset to empty when an event arrives with no id.
        /// Every command handler checks it first and shows the no-preview tip when it is null or
        /// empty.
        /// </summary>
        private string _currentDevId;
        /// <summary>
        /// Channel to control. The value -1 means no previewed channel, and both send methods and
        /// OnStopMove treat it as a reason not to send.
        /// </summary>
        private int _chn;
        /// <summary>
        /// Toggle state for the light button. It is false before the first press and flips after
        /// every press that passes the id and tracker checks. It is not reset when the target
        /// device changes.
        /// </summary>
        private bool _hasLightOpened;
        /// <summary>
        /// Toggle state for the wiper button, with the same rules as _hasLightOpened: flipped after
        /// each press that passes the checks and kept across device changes.
        /// </summary>
        private bool _hasWiperOpened;

        private VehicleNode _currentVehicle;

        private readonly IEventAggregator _eventAggregator;
        private readonly INetworkService _networkService;
        private readonly IUserLogService _userLogService;
        /// <summary>
        /// JT808 service, used only for web socket requests to devices flagged IsJtDev.
        /// </summary>
        private readonly IJt808NetService _webNetService;
        private readonly AppGlobalData _appGlobalData;

        /// <summary>
        /// Native callback handed to every MCSendPtz call. Holding it in a static field keeps the
        /// delegate reachable while native code may still call it. Each new instance overwrites it
        /// with a delegate bound to itself.
        /// </summary>
        private static NetApi.FUNMCMsgCB _ptzMsgCallback;
        #endregion

        #region 构造函数
        [ImportingConstructor]
        public VehiclePtzViewModel(IJt808NetService jt808NetService,
            IEventAggregator eventAggregator,
            INetworkService networkService,
            IUserLogService userLogService,
            AppGlobalData appGlobalData)
        {
            _webNetService = jt808NetService;
            _eventAggregator = eventAggregator;
            _networkService = networkService;
            _userLogService = userLogService;
            _appGlobalData = appGlobalData;
            // Created before any command can run, since every legacy send passes this delegate to
            // the native layer.
            _ptzMsgCallback = new NetApi.FUNMCMsgCB(PtzMsgCallback);
            // Speed 127 and preset 1 are what the commands send if the view never changes them.
            Spd = 127;
            PresetPoint = 1;
            // Subscribing before the commands exist causes no trouble: the handlers read
            // _currentDevId, which stays null until an event arrives, and a null id fails the
            // IsNullOrEmpty check.
            Subscribe();
            InitCommand();
        }

        private void Subscribe()
        {
            // Each event replaces the target device, the channel and the protocol choice together,
            // so later commands go to the newly named device.
            _eventAggregator.GetEvent<ShowPtzStatusEvent>().Subscribe(p =>
            {
                // An empty id means nothing is previewed: the id is cleared, the channel is set to
                // the sentinel -1, and the legacy path flag is restored.
                if (string.IsNullOrEmpty(p.DevId))
                {
                    _currentDevId = string.Empty;
                    _chn = -1;
                    _isJt = false;
                    return;
                }

                _currentDevId = p.DevId;
                _chn = p.Chn;
                var device = DeviceManager.Instance.GetDevice(p.DevId);
                // The protocol choice is read once here from the device record. Changes to that
                // record are not seen until the next event arrives.
                _isJt = device.IsJtDev;
            });
        }

        /// <summary>
        /// Binds each public command to its handler. The setters are private, so this is the only
        /// place the commands get values.
        /// </summary>
        private void InitCommand()
        {
            UpCommand = new DelegateCommand(OnUp);
            RightUpCommand = new DelegateCommand(OnRightUp);
            RightCommand = new DelegateCommand(OnRight);
            RightDownCommand = new DelegateCommand(OnRightDown);
            DownCommand = new DelegateCommand(OnDown);
            LeftDownCommand = new DelegateCommand(OnLeftDown);
            LeftCommand = new DelegateCommand(OnLeft);
            LeftUpCommand = new DelegateCommand(OnLeftUp);
            AutoNavigateCommand = new DelegateCommand(OnAutoNavigate);
            StopMoveCommand = new DelegateCommand(OnStopMove);
            FocalUpCommand = new DelegateCommand(OnFocalUp);
            FocalDownCommand = new DelegateCommand(OnFocalDown);
            FocalBackCommand = new DelegateCommand(OnFocalBack);
            FocalFrontCommand = new DelegateCommand(OnFocalFront);
            ApertureUpCommand = new DelegateCommand(OnApertureUp);
            ApertureDownCommand = new DelegateCommand(OnApertureDown);
            OpenLightCommand = new DelegateCommand(OnOpenLight);
            OpenWiperCommand = new DelegateCommand(OnOpenWiper);
            SetPtzCommand = new DelegateCommand(OnSetPtz);
            InvokeCommand = new DelegateCommand(OnInvoke);
            DeleteCommand = new DelegateCommand(OnDelete);
        }

        #endregion

        #region 方法

        /// <summary>
        /// 发送云台控制指令
        /// </summary>
        /// <param name="devId">设备Id</param>
        /// <param name="spd">速度</param>
        /// <param name="cmdType">命令类型</param>
        /// <param name="param">参数</param>
        private int SendPtzCtrlCmd(string devId, int cmdType, int spd, int param)
        {
            // Offline devices are refused before any network call. A refusal returns 1, and
            // otherwise the method returns MCSendPtz's own result, so only 0 means the native call
            // accepted the command.
            if (DeviceManager.Instance.GetDevice(devId).IOnline == (int) AuthOnlineStatus.Offline)
            {
                ShowTip(ResourceHelper.FindKey("DevDisOnline"));
                return 1;
            }
            // The channel comes from the last ShowPtzStatusEvent, not from an argument, so every
            // command targets that channel.
            var chn = GetDevChannel();
            if (chn == -1)
            {
                ShowTip(ResourceHelper.FindKey("PtzNoPreviewTip"));
                return 1;
            }
            // Failures reported later by the native layer arrive in PtzMsgCallback. The value
            // returned here only covers handing the request over.
            var res = _networkService.MCSendPtz(devId, chn, cmdType, spd, param, this.GetHandle(), _ptzMsgCallback);
            // The operation log is written only when the send call returns 0. For an Up press at
            // the default speed, the recorded text reads [id](cmdType:2,speed:127,param:0).
            if (0 == res)
            {
                _userLogService.WriteLog((int) LogType.OperateDevice, (int) OperateDevice.DevPtzControl, devId,
                                         _appGlobalData.LocalAddr, _appGlobalData.MacAddr,
                                         string.Format("[{0}](cmdType:{1},speed:{2},param:{3})", devId, cmdType, spd, param),
                                         _appGlobalData.PcLoginUsrName);
            }
            // The handlers in this class drop this value, so the tips shown above are the only
            // feedback a user gets for a refusal.
            return res;
        }

        /// <summary>
        /// 发送JT808协议云台控制指令
        /// </summary>
        /// <param name="devId">设备Id</param>
        /// <param name="speed">速度</param>
        /// <param name="cmdType">命令类型</param>
        /// <param name="direction">云台方向</param>
        /// <param name="focus">焦距调整方式</param>
        /// <param name="apertureMode">光圈调整方式</param>
        /// <param name="compensate">补光灯打开与否： 1-打开；0-关闭</param>
        /// <param name="zoom">变倍调整方式</param>
        private void SendJtPtzCtrlCmd(string devId, int cmdType, int direction, int speed,
            int focus, int apertureMode, int stopWiper, int compensate, int zoom, Action afterSucLogAction)
        {
            // This is the same offline refusal as the legacy path. The method returns nothing, and
            // when the channel is -1 it returns without showing a tip.
            if (DeviceManager.Instance.GetDevice(devId).IOnline == (int) AuthOnlineStatus.Offline)
            {
                ShowTip(ResourceHelper.FindKey("DevDisOnline"));
                return;
            }

            var chn = GetDevChannel();
            if (chn == -1)
            {
                return;
            }
            // Builds the ptzControl request, in which only the fields a handler passes are
            // nonzero. For example, OnRight sends CtrlCode 0, Direction 4 and Speed Spd, with
            // focus, aperture, wiper, light and zoom all 0. Crc32 is computed from a fresh GUID,
            // so each request carries a different value.
            SetDevPtzRequest request = new SetDevPtzRequest
            {
                Cmd = "ptzControl",
                DevIds = devId,
                PtzParams = new SetPtzJsonModel
                {
                    Channel = chn,
                    CtrlCode = cmdType,
                    PtzParams = new SetPtzParamJsonModel
                    {
                        Direction = direction,
                        Speed = speed,
                        ApertureMode = apertureMode,
                        Compensate = compensate,
                        Focus = focus,
                        StopWipers = stopWiper,
                        Zoom = zoom
                    }
                },
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
            };

            // The reply string is deserialized to CommonResultModel. The second delegate is empty,
            // so nothing runs in this class for any other outcome, and 30000 is passed as the last
            // argument.
            _webNetService.WebSocketRequest<SetDevPtzRequest>(request, (p) =>
            {
                //json反序列化为CommonResultModel类型的对象
                CommonResultModel model = JsonConvert.DeserializeObject<CommonResultModel>(p);
                // afterSucLogAction runs only when ErrorCode equals Success, so JT commands are
                // logged only after the device side confirms them.
                if (model.ErrorCode == (int) ErrorCode.Success)
                {
                    afterSucLogAction?.Invoke();
                }
            }, () => { }, 30000);
        }
        /// <summary>
        /// 获取设备通道号
        /// </summary>
        /// <returns></returns>
        private int GetDevChannel()
        {
            // Returns the channel stored by the last ShowPtzStatusEvent, or -1 when none is
            // previewed. Both send methods and OnStopMove read it through here.
            return _chn;
        }

        private void PtzMsgCallback(IntPtr pMsg, IntPtr pUsr)
        {
            // Copies the native message into a managed struct before reading its result code.
            GPSMCMsg_S msg = pMsg.IntPtrToStruct<GPSMCMsg_S>();
            if (msg.nResult != (int)ErrorCode.Success)
            {
                // Only failures reach the user: the tip joins the OperateFailed text with the
                // error text for nResult, and success stays silent.
                var message = ResourceHelper.FindKey("OperateFailed") + ErrorHelper.GetErrorString(msg.nResult, ErrorComponent.COMPONENT_OPERATE);
                ShowTip(message);
            }
            // The message is released on every path, after its fields have been copied, so pMsg
            // must not be read after this call.
            _networkService.MCReleaseMsg(pMsg);
        }

        /// <summary>
        /// 发送停止指令
        /// </summary>
        /// <param name="devId">设备Id</param>
        /// <param name="channel">通道号</param>
        /// <param name="spd">速度</param>
        private void StopMove(string devId, int channel, int spd)
        {
            // Sends legacy command 19 with param 0. Unlike SendPtzCtrlCmd, it skips the offline
            // check and writes no operation log, and the caller passes the channel in.
            _networkService.MCSendPtz(devId, channel, 19, spd, 0, this.GetHandle(), _ptzMsgCallback);
        }

        /// <summary>
        /// 弹出提示窗口
        /// </summary>
        /// <param name="message"></param>
        /// <param name="showOk"></param>
        private void ShowTip(string message, bool showOk = false)
        {
            // Tips are published as a ShowTipEvent rather than shown here, so whichever subscriber
            // handles that event decides how they appear. showOk defaults to false.
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                {
                    Message = message,
                    ShowConfirm = showOk
                });
        }

        private bool IsMdvrGpsTracker(string devId)
        {
            var device = DeviceManager.Instance.GetDevice(devId);
            // An unknown device counts as a tracker, so every handler that asks this returns
            // without sending anything and without a tip.
            if (device == null) return true;
            // Devices judged to be trackers from their type and protocol type receive no PTZ
            // command from any handler.
            return CommonHelper.IsMdvrGpsTracker(device.DevType, device.ProtocolType);
        }
        #endregion

        #region 属性
        private int _spd;
        private bool _isJt;

        /// <summary>
        /// Speed sent with every command on both paths, and written into the log text. It starts at
        /// 127.
        /// </summary>
        public int Spd
        {
            get
            {
                return _spd;
            }
            set
            {
                // Stored through the base class Set helper, which is given the property expression
                // along with the backing field.
                Set(() => Spd, ref _spd, value);
            }
        }

        private int _presetPoint;

        /// <summary>
        /// Preset number sent as the param of legacy commands 21, 22 and 23; every other command
        /// sends param 0. It starts at 1.
        /// </summary>
        public int PresetPoint
        {
            get
            {
                return _presetPoint;
            }
            set
            {
                Set(() => PresetPoint, ref _presetPoint, value);
            }
        }

        #endregion

        #region Command
        public ICommand UpCommand { get; private set; }

        public ICommand RightUpCommand { get; private set; }

        public ICommand RightCommand { get; private set; }

        public ICommand RightDownCommand { get; private set; }

        public ICommand DownCommand { get; private set; }

        public ICommand LeftDownCommand { get; private set; }

        public ICommand LeftCommand { get; private set; }

        public ICommand LeftUpCommand { get; private set; }

        public ICommand AutoNavigateCommand { get; private set; }

        public ICommand StopMoveCommand { get; private set; }

        public ICommand FocalUpCommand { get; private set; }

        public ICommand FocalDownCommand { get; private set; }

        public ICommand FocalBackCommand { get; private set; }

        public ICommand FocalFrontCommand { get; private set; }

        public ICommand ApertureUpCommand { get; private set; }

        public ICommand ApertureDownCommand { get; private set; }

        public ICommand OpenLightCommand { get; private set; }

        public ICommand OpenWiperCommand { get; private set; }

        public ICommand SetPtzCommand { get; private set; }

        public ICommand InvokeCommand { get; private set; }

        public ICommand DeleteCommand { get; private set; }

        #endregion

        #region CommandHandleMethods
        /// <summary>
        /// Every direction handler follows the same order. With no target it shows a tip and stops,
        /// and for trackers or unknown devices it stops silently. It then takes the JT808 path when
        /// _isJt, and the legacy path otherwise. Up sends JT CtrlCode 0 with Direction 1, or legacy
        /// code 2.
        /// </summary>
        private void OnUp()
        {
            if (string.IsNullOrEmpty(this._currentDevId))
            {
                ShowTip(ResourceHelper.FindKey("PtzNoPreviewTip"));
                return;
            }
            if (IsMdvrGpsTracker(_currentDevId)) return;
            if (_isJt)
            {
                // The log action runs only after a successful JT reply. It reads Spd and
                // _currentDevId when it runs, not when the button was pressed, so a change in
                // between shows up in the log.
                this.SendJtPtzCtrlCmd(_currentDevId, 0, 1, Spd, 0, 0, 0, 0, 0, () =>
                    {
                        _userLogService.WriteLog((int)LogType.OperateDevice, (int)OperateDevice.DevPtzControl, _currentDevId,
                                                 _appGlobalData.LocalAddr, _appGlobalData.MacAddr,
                                                 string.Format("[{0}](cmdType:0,speed:{1},direction:{2})",
                                                 _currentDevId, Spd, 1),
                                                 _appGlobalData.PcLoginUsrName);
                    });
                return;
            }
            // The return value is dropped; a refusal has already shown its tip inside
            // SendPtzCtrlCmd.
            this.SendPtzCtrlCmd(_currentDevId, 2, Spd, 0);
        }

        /// <summary>
        /// Right-up sends JT CtrlCode 0 with Direction 1, or legacy code 5.
        /// </summary>
        private void OnRightUp()
        {
            if (string.IsNullOrEmpty(this._currentDevId))
            {
                ShowTip(ResourceHelper.FindKey("PtzNoPreviewTip"));
                return;
            }
            if (IsMdvrGpsTracker(_currentDevId)) return;
            if (_isJt)
            {
                this.SendJtPtzCtrlCmd(_currentDevId, 0, 1, Spd, 0, 0, 0, 0, 0, () =>
                {
                    _userLogService.WriteLog((int)LogType.OperateDevice, (int)OperateDevice.DevPtzControl, _currentDevId,
                                             _appGlobalData.LocalAddr, _appGlobalData.MacAddr,
                                             string.Format("[{0}](cmdType:0,speed:{1},direction:{2})",
                                             _currentDevId, Spd, 1),
                                             _appGlobalData.PcLoginUsrName);
                });
                return;
            }
            this.SendPtzCtrlCmd(_currentDevId, 5, Spd, 0);
        }

        /// <summary>
        /// Right sends JT CtrlCode 0 with Direction 4, or legacy code 1.
        /// </summary>
        private void OnRight()
        {
            if (string.IsNullOrEmpty(this._currentDevId))
            {
                ShowTip(ResourceHelper.FindKey("PtzNoPreviewTip"));
                return;
            }
            if (IsMdvrGpsTracker(_currentDevId)) return;
            if (_isJt)
            {
                this.SendJtPtzCtrlCmd(_currentDevId, 0, 4, Spd, 0, 0, 0, 0, 0, () =>
                {
                    _userLogService.WriteLog((int)LogType.OperateDevice, (int)OperateDevice.DevPtzControl, _currentDevId,
                                             _appGlobalData.LocalAddr, _appGlobalData.MacAddr,
                                             string.Format("[{0}](cmdType:0,speed:{1},direction:{2})",
                                             _currentDevId, Spd, 4),
                                             _appGlobalData.PcLoginUsrName);
                });
                return;
            }
            this.SendPtzCtrlCmd(_currentDevId, 1, Spd, 0);
        }

        /// <summary>
        /// Right-down sends JT CtrlCode 0 with Direction 2, or legacy code 7.
        /// </summary>
        private void OnRightDown()
        {
            if (string.IsNullOrEmpty(this._currentDevId))
            {
                ShowTip(ResourceHelper.FindKey("PtzNoPreviewTip"));
                return;
            }
            if (IsMdvrGpsTracker(_currentDevId)) return;
            if (_isJt)
            {
                this.SendJtPtzCtrlCmd(_currentDevId, 0, 2, Spd, 0, 0, 0, 0, 0, () =>
                {
                    _userLogService.WriteLog((int)LogType.OperateDevice, (int)OperateDevice.DevPtzControl, _currentDevId,
                                             _appGlobalData.LocalAddr, _appGlobalData.MacAddr,
                                             string.Format("[{0}](cmdType:0,speed:{1},direction:{2})",
                                             _currentDevId, Spd, 2),
                                             _appGlobalData.PcLoginUsrName);
                });
                return;
            }
            this.SendPtzCtrlCmd(_currentDevId, 7, Spd, 0);
        }

        /// <summary>
        /// Down sends JT CtrlCode 0 with Direction 2, or legacy code 3.
        /// </summary>
        private void OnDown()
        {
            if (string.IsNullOrEmpty(this._currentDevId))
            {
                ShowTip(ResourceHelper.FindKey("PtzNoPreviewTip"));
                return;
            }
            if (IsMdvrGpsTracker(_currentDevId)) return;
            if (_isJt)
            {
                this.SendJtPtzCtrlCmd(_currentDevId, 0, 2, Spd, 0, 0, 0, 0, 0, () =>
                {
                    _userLogService.WriteLog((int)LogType.OperateDevice, (int)OperateDevice.DevPtzControl, _currentDevId,
                                             _appGlobalData.LocalAddr, _appGlobalData.MacAddr,
                                             string.Format("[{0}](cmdType:0,speed:{1},direction:{2})",
                                             _currentDevId, Spd, 2),
                                             _appGlobalData.PcLoginUsrName);
                });
                return;
            }
            this.SendPtzCtrlCmd(_currentDevId, 3, Spd, 0);
        }

        /// <summary>
        /// Left-down sends JT CtrlCode 0 with Direction 2, or legacy code 6.
        /// </summary>
        private void OnLeftDown()
        {
            if (string.IsNullOrEmpty(this._currentDevId))
            {
                ShowTip(ResourceHelper.FindKey("PtzNoPreviewTip"));
                return;
            }
            if (IsMdvrGpsTracker(_currentDevId)) return;
            if (_isJt)
            {
                this.SendJtPtzCtrlCmd(_currentDevId, 0, 2, Spd, 0, 0, 0, 0, 0, () =>
                {
                    _userLogService.WriteLog((int)LogType.OperateDevice, (int)OperateDevice.DevPtzControl, _currentDevId,
                                             _appGlobalData.LocalAddr, _appGlobalData.MacAddr,
                                             string.Format("[{0}](cmdType:0,speed:{1},direction:{2})",
                                             _currentDevId, Spd, 2),
                                             _appGlobalData.PcLoginUsrName);
                });
                return;
            }
            this.SendPtzCtrlCmd(_currentDevId, 6, Spd, 0);
        }

        /// <summary>
        /// Left sends JT CtrlCode 0 with Direction 3, or legacy code 0.
        /// </summary>
        private void OnLeft()
        {
            if (string.IsNullOrEmpty(this._currentDevId))
            {
                ShowTip(ResourceHelper.FindKey("PtzNoPreviewTip"));
                return;
            }
            if (IsMdvrGpsTracker(_currentDevId)) return;
            if (_isJt)
            {
                this.SendJtPtzCtrlCmd(_currentDevId, 0, 3, Spd, 0, 0, 0, 0, 0, () =>
                {
                    _userLogService.WriteLog((int)LogType.OperateDevice, (int)OperateDevice.DevPtzControl, _currentDevId,
                                             _appGlobalData.LocalAddr, _appGlobalData.MacAddr,
                                             string.Format("[{0}](cmdType:0,speed:{1},direction:{2})",
                                             _currentDevId, Spd, 3),
                                             _appGlobalData.PcLoginUsrName);
                });
                return;
            }
            this.SendPtzCtrlCmd(_currentDevId, 0, Spd, 0);
        }

        /// <summary>
        /// Left-up sends JT CtrlCode 0 with Direction 1, or legacy code 4.
        /// </summary>
        private void OnLeftUp()
        {
            if (string.IsNullOrEmpty(this._currentDevId))
            {
                ShowTip(ResourceHelper.FindKey("PtzNoPreviewTip"));
                return;
            }
            if (IsMdvrGpsTracker(_currentDevId)) return;
            if (_isJt)
            {
                this.SendJtPtzCtrlCmd(_currentDevId, 0, 1, Spd, 0, 0, 0, 0, 0, () =>
                {
                    _userLogService.WriteLog((int)LogType.OperateDevice, (int)OperateDevice.DevPtzControl, _currentDevId,
                                             _appGlobalData.LocalAddr, _appGlobalData.MacAddr,
                                             string.Format("[{0}](cmdType:0,speed:{1},direction:{2})",
                                             _currentDevId, Spd, 1),
                                             _appGlobalData.PcLoginUsrName);
                });
                return;
            }
            this.SendPtzCtrlCmd(_currentDevId, 4, Spd, 0);
        }

        /// <summary>
        /// Stop reads the channel itself because StopMove takes it as an argument; with channel -1
        /// it returns without a tip. JT devices get CtrlCode 0 with Direction 0.
        /// </summary>
        private void OnStopMove()
        {
            if (string.IsNullOrEmpty(this._currentDevId))
            {
                ShowTip(ResourceHelper.FindKey("PtzNoPreviewTip"));
                return;
            }
            if (IsMdvrGpsTracker(_currentDevId)) return;
            var chn = this.GetDevChannel();
            if (chn == -1)
            {
                return;
            }
            if (_isJt)
            {
                this.SendJtPtzCtrlCmd(_currentDevId, 0, 0, Spd, 0, 0, 0, 0, 0, () =>
                {
                    _userLogService.WriteLog((int)LogType.OperateDevice, (int)OperateDevice.DevPtzControl, _currentDevId,
                                             _appGlobalData.LocalAddr, _appGlobalData.MacAddr,
                                             string.Format("[{0}](cmdType:0,speed:{1},direction:{2})",
                                             _currentDevId, Spd, 0),
                                             _appGlobalData.PcLoginUsrName);
                });
                return;
            }
            // Non-JT devices get code 19 through StopMove, so stopping an offline device is not
            // refused here and is never logged.
            this.StopMove(_currentDevId, chn, Spd);
        }

        /// <summary>
        /// Auto navigation exists only on the legacy path as code 18. For JT devices the handler
        /// returns without sending anything and without a tip.
        /// </summary>
        private void OnAutoNavigate()
        {
            if (string.IsNullOrEmpty(this._currentDevId))
            {
                ShowTip(ResourceHelper.FindKey("PtzNoPreviewTip"));
                return;
            }
            if (IsMdvrGpsTracker(_currentDevId)) return;
            if (_isJt)
            {
                return;
            }
            this.SendPtzCtrlCmd(_currentDevId, 18, Spd, 0);
        }

        /// <summary>
        /// Sends JT CtrlCode 1 with focus 0, or legacy code 9.
        /// </summary>
        private void OnFocalUp()
        {
            if (string.IsNullOrEmpty(this._currentDevId))
            {
                ShowTip(ResourceHelper.FindKey("PtzNoPreviewTip"));
                return;
            }
            if (IsMdvrGpsTracker(_currentDevId)) return;
            if (_isJt)
            {
                this.SendJtPtzCtrlCmd(_currentDevId, 1, 0, Spd, 0, 0, 0, 0, 0, () =>
                {
                    _userLogService.WriteLog((int)LogType.OperateDevice, (int)OperateDevice.DevPtzControl, _currentDevId,
                                             _appGlobalData.LocalAddr, _appGlobalData.MacAddr,
                                             "[" + _currentDevId + "](cmdType:1,focus:0)",
                                             _appGlobalData.PcLoginUsrName);
                });
                return;
            }
            this.SendPtzCtrlCmd(_currentDevId, 9, Spd, 0);
        }

        /// <summary>
        /// Sends JT CtrlCode 1 with focus 1, or legacy code 8.
        /// </summary>
        private void OnFocalDown()
        {
            if (string.IsNullOrEmpty(this._currentDevId))
            {
                ShowTip(ResourceHelper.FindKey("PtzNoPreviewTip"));
                return;
            }
            if (IsMdvrGpsTracker(_currentDevId)) return;
            if (_isJt)
            {
                this.SendJtPtzCtrlCmd(_currentDevId, 1, 0, Spd, 1, 0, 0, 0, 0, () =>
                {
                    _userLogService.WriteLog((int)LogType.OperateDevice, (int)OperateDevice.DevPtzControl, _currentDevId,
                                             _appGlobalData.LocalAddr, _appGlobalData.MacAddr,
                                             "[" + _currentDevId + "](cmdType:1,focus:1)",
                                             _appGlobalData.PcLoginUsrName);
                });
                return;
            }
            this.SendPtzCtrlCmd(_currentDevId, 8, Spd, 0);
        }

        /// <summary>
        /// Sends JT CtrlCode 5 with focus 1 and zoom 0, or legacy code 12.
        /// </summary>
        private void OnFocalBack()
        {
            if (string.IsNullOrEmpty(this._currentDevId))
            {
                ShowTip(ResourceHelper.FindKey("PtzNoPreviewTip"));
                return;
            }
            if (IsMdvrGpsTracker(_currentDevId)) return;
            if (_isJt)
            {
                this.SendJtPtzCtrlCmd(_currentDevId, 5, 0, Spd, 1, 0, 0, 0, 0, () =>
                {
                    _userLogService.WriteLog((int)LogType.OperateDevice, (int)OperateDevice.DevPtzControl, _currentDevId,
                                             _appGlobalData.LocalAddr, _appGlobalData.MacAddr,
                                             "[" + _currentDevId + "](cmdType:5,zoom:0)",
                                             _appGlobalData.PcLoginUsrName);
                });
                return;
            }
            this.SendPtzCtrlCmd(_currentDevId, 12, Spd, 0);
        }

        /// <summary>
        /// Sends JT CtrlCode 5 with focus 1 and zoom 1, or legacy code 13.
        /// </summary>
        private void OnFocalFront()
        {
            if (string.IsNullOrEmpty(this._currentDevId))
            {
                ShowTip(ResourceHelper.FindKey("PtzNoPreviewTip"));
                return;
            }
            if (IsMdvrGpsTracker(_currentDevId)) return;
            if (_isJt)
            {
                this.SendJtPtzCtrlCmd(_currentDevId, 5, 0, Spd, 1, 0, 0, 0, 1, () =>
                {
                    _userLogService.WriteLog((int)LogType.OperateDevice, (int)OperateDevice.DevPtzControl, _currentDevId,
                                             _appGlobalData.LocalAddr, _appGlobalData.MacAddr,
                                             "[" + _currentDevId + "](cmdType:5,zoom:1)",
                                             _appGlobalData.PcLoginUsrName);
                });
                return;
            }
            this.SendPtzCtrlCmd(_currentDevId, 13, Spd, 0);
        }

        /// <summary>
        /// Sends JT CtrlCode 2 with apertureMode 0, or legacy code 11.
        /// </summary>
        private void OnApertureUp()
        {
            if (string.IsNullOrEmpty(this._currentDevId))
            {
                ShowTip(ResourceHelper.FindKey("PtzNoPreviewTip"));
                return;
            }
            if (IsMdvrGpsTracker(_currentDevId)) return;
            if (_isJt)
            {
                this.SendJtPtzCtrlCmd(_currentDevId, 2, 0, Spd, 0, 0, 0, 0, 0, () =>
                {
                    _userLogService.WriteLog((int)LogType.OperateDevice, (int)OperateDevice.DevPtzControl, _currentDevId,
                                             _appGlobalData.LocalAddr, _appGlobalData.MacAddr,
                                             "[" + _currentDevId + "](cmdType:2,apertureMode:0)",
                                             _appGlobalData.PcLoginUsrName);
                });
                return;
            }
            this.SendPtzCtrlCmd(_currentDevId, 11, Spd, 0);
        }

        /// <summary>
        /// Sends JT CtrlCode 2 with apertureMode 1, or legacy code 10.
        /// </summary>
        private void OnApertureDown()
        {
            if (string.IsNullOrEmpty(this._currentDevId))
            {
                ShowTip(ResourceHelper.FindKey("PtzNoPreviewTip"));
                return;
            }
            if (IsMdvrGpsTracker(_currentDevId)) return;
            if (_isJt)
            {
                this.SendJtPtzCtrlCmd(_currentDevId, 2, 0, Spd, 0, 1, 0, 0, 0, () =>
                {
                    _userLogService.WriteLog((int)LogType.OperateDevice, (int)OperateDevice.DevPtzControl, _currentDevId,
                                             _appGlobalData.LocalAddr, _appGlobalData.MacAddr,
                                             "[" + _currentDevId + "](cmdType:2,apertureMode:1)",
                                             _appGlobalData.PcLoginUsrName);
                });
                return;
            }
            this.SendPtzCtrlCmd(_currentDevId, 10, Spd, 0);
        }

        /// <summary>
        /// A single button switches the light both ways, with _hasLightOpened choosing which value
        /// goes out.
        /// </summary>
        private void OnOpenLight()
        {
            if (string.IsNullOrEmpty(this._currentDevId))
            {
                ShowTip(ResourceHelper.FindKey("PtzNoPreviewTip"));
                return;
            }
            if (IsMdvrGpsTracker(_currentDevId)) return;
            if (_isJt)
            {
                // On the first press the flag is false, so compensate is 1 with CtrlCode 4; the
                // second press sends compensate 0.
                var compensate = _hasLightOpened ? 0 : 1;
                this.SendJtPtzCtrlCmd(_currentDevId, 4, 0, Spd, 0, 0, 0, compensate, 0, () =>
                {
                    _userLogService.WriteLog((int)LogType.OperateDevice, (int)OperateDevice.DevPtzControl, _currentDevId,
                                             _appGlobalData.LocalAddr, _appGlobalData.MacAddr,
                                             string.Format("[{0}](cmdType:4,compensate:{1})", 
                                             _currentDevId, compensate),
                                             _appGlobalData.PcLoginUsrName);
                });
            }
            else
            {
                // The legacy path sends code 14 while the flag is false, and 15 once it is true.
                var cmdType = _hasLightOpened ? 15 : 14;
                this.SendPtzCtrlCmd(_currentDevId, cmdType, Spd, 0);
            }
            // The flag flips as soon as the send call returns, whether or not the device accepted
            // it, and also after an offline refusal. The next press therefore sends the opposite
            // value regardless of the outcome.
            _hasLightOpened = !_hasLightOpened;
        }

        /// <summary>
        /// A single button switches the wiper both ways, with _hasWiperOpened choosing which value
        /// goes out.
        /// </summary>
        private void OnOpenWiper()
        {
            if (string.IsNullOrEmpty(this._currentDevId))
            {
                ShowTip(ResourceHelper.FindKey("PtzNoPreviewTip"));
                return;
            }
            if (IsMdvrGpsTracker(_currentDevId)) return;
            if (_isJt)
            {
                // On the first press the flag is false, so the request carries CtrlCode 3,
                // Direction 4 and stopWipers 1; the next press sends stopWipers 0.
                var stopWipers = _hasWiperOpened ? 0 : 1;
                this.SendJtPtzCtrlCmd(_currentDevId, 3, 4, Spd, 0, 0, stopWipers, 0, 0, () =>
                {
                    _userLogService.WriteLog((int)LogType.OperateDevice, (int)OperateDevice.DevPtzControl, _currentDevId,
                                             _appGlobalData.LocalAddr, _appGlobalData.MacAddr,
                                             string.Format("[{0}](cmdType:3,stopWipers:{1})",
                                             _currentDevId, stopWipers),
                                             _appGlobalData.PcLoginUsrName);
                });
            }
            else
            {
                // The legacy path sends code 16 while the flag is false, and 17 once it is true.
                var cmdType = _hasWiperOpened ? 17 : 16;
                this.SendPtzCtrlCmd(_currentDevId, cmdType, Spd, 0);
            }
            // Flipped whatever the send result, exactly like the light flag, so a refused press
            // still changes which value the next press sends.
            _hasWiperOpened = !_hasWiperOpened;
        }

        /// <summary>
        /// The preset handlers have no JT branch, so every device that passes the checks, JT or
        /// not, goes through the legacy send with PresetPoint as the param. Saving a preset uses
        /// code 22.
        /// </summary>
        private void OnSetPtz()
        {
            if (string.IsNullOrEmpty(this._currentDevId))
            {
                ShowTip(ResourceHelper.FindKey("PtzNoPreviewTip"));
                return;
            }
            if (IsMdvrGpsTracker(_currentDevId)) return;
            this.SendPtzCtrlCmd(_currentDevId, 22, Spd, PresetPoint);
        }

        /// <summary>
        /// Calling a preset uses code 21. With the default preset 1, a successful send logs text
        /// ending in param:1.
        /// </summary>
        private void OnInvoke()
        {
            if (string.IsNullOrEmpty(this._currentDevId))
            {
                ShowTip(ResourceHelper.FindKey("PtzNoPreviewTip"));
                return;
            }
            if (IsMdvrGpsTracker(_currentDevId)) return;
            this.SendPtzCtrlCmd(_currentDevId, 21, Spd, PresetPoint);
        }

        /// <summary>
        /// Deletes a preset: sends command 23 with PresetPoint as the param.
        /// </summary>
        private void OnDelete()
        {
            if (string.IsNullOrEmpty(this._currentDevId))
            {
                ShowTip(ResourceHelper.FindKey("PtzNoPreviewTip"));
                return;
            }
            if (IsMdvrGpsTracker(_currentDevId)) return;
            // As with the other preset handlers, JT devices take this legacy path too, and the log
            // is written only when MCSendPtz returns 0.
            this.SendPtzCtrlCmd(_currentDevId, 23, Spd, PresetPoint);
        }

        #endregion
    }
}
