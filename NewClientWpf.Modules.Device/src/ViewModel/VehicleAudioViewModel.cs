/*
 * Presents the vehicle audio panel, which runs three kinds of session through the media service.
 * An AudioType of 1 means talkback, 2 means channel monitoring and 3 means broadcast, and each
 * kind keeps its own int handle, with 0 meaning no session is open. Sessions start from the
 * panel's commands after the device-selection dialog calls back, or from StartAudioEvent and
 * StartMonitorEvent published elsewhere. The callbacks registered on each handle turn status codes
 * into MonitorStatusTip text and refresh events. A five-second DispatcherTimer closes monitoring
 * or talkback after the configured number of idle minutes. ReleaseRealAudio and the Stop methods
 * close the handles and clear them back to 0.
 */
using NewClientWpf.Apis;
using static NewClientWpf.Apis.MediaNetLIB;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using System.Windows.Input;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using System.Windows.Forms.Integration;
using NewClientWpf.Util.Extensions;
using System.Windows.Threading;
using NewClientWpf.Service;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Exported through MEF, so the container builds it with the constructor marked
    /// ImportingConstructor.
    /// </summary>
    [Export]
    public class VehicleAudioViewModel : ObservableBase
    {
        #region Fields

        /// <summary>
        /// All three are handed to the Set...MsgCallBack calls, and holding them in fields keeps
        /// those delegate instances referenced. Because the fields are static, each new instance
        /// replaces all three with its own methods.
        /// </summary>
        private static FUNRealMsgCB _monitorCallback;
        private static FUNRealMsgCB _talkbackCallback;
        private static FUNRealMsgCB _broadcastCallback;
        private readonly IEventAggregator _eventAggregator;
        private readonly IMediaNetService _mediaNetService;
        private readonly IAppSettingService _appSettingService;

        /// <summary>
        /// Handle of the monitor (real audio) session, where 0 means none is open; StartMonitor,
        /// StopMonitor and the StartMonitorEvent handler set and clear it.
        /// </summary>
        private int _audioHandle;
        private string _audioIcon;
        private int _audioType;
        /// <summary>
        /// Created once in InitTimer, started when a talkback or monitor session begins, and
        /// stopped by StopAutoCloseCheckTimer, which also resets _timeCount.
        /// </summary>
        private DispatcherTimer _autoCloseCheckTimer;
        private int _autoCloseTime;
        private int _broadcastHandle;
        private int _chIndex;
        private string _currentDevId;
        /// <summary>
        /// Overwritten in the constructor; if the THEME setting is not an integer, int.TryParse
        /// sets this field to 0, not to 1.
        /// </summary>
        private int _currentTheme = 1;
        private bool _isMonitoring;
        private string _monitorDevice;
        private string _monitorStatusTip;
        private int _talkbackHandle;
        /// <summary>
        /// Seconds counted since the timer started, raised by 5 on each tick and reset to 0 when
        /// the timer stops.
        /// </summary>
        private volatile int _timeCount;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The delegates are stored before Subscribe runs, so an event that arrives early already
        /// finds them in place. The timer is created last, and no session can start before it
        /// exists.
        /// </summary>
        [ImportingConstructor]
        public VehicleAudioViewModel(IEventAggregator eventAggregator, IMediaNetService mediaNetService, IAppSettingService appSettingService)
        {
            _eventAggregator = eventAggregator;
            _mediaNetService = mediaNetService;
            _appSettingService = appSettingService;
            _monitorCallback = MonitorCallback;
            _talkbackCallback = TalkbackCallback;
            _broadcastCallback = BroadcastCallback;

            // The default value "1" is used only when the UI section has no THEME key.
            int.TryParse(_appSettingService.GetAppSetting("UI", "THEME", 1.ToString()), out _currentTheme);
            AudioIcon = ResourceHelper.FindKey("audio_normal");
            AudioType = 1;
            Subscribe();
            InitCommand();
            InitTimer();
        }

        #endregion Constructors

        #region Public Properties

        public string AudioIcon
        {
            get => _audioIcon;
            set => Set(() => AudioIcon, ref _audioIcon, value);
        }

        public string CurrentDevId
        {
            get => _currentDevId;
            set => Set(() => CurrentDevId, ref _currentDevId, value);
        }

        /// <summary>
        /// Also swaps the icon, so every place that sets this flag keeps the icon in step;
        /// OnChangedTheme re-reads the same two keys.
        /// </summary>
        public bool IsMonitoring
        {
            get => _isMonitoring;
            set
            {
                Set(() => IsMonitoring, ref _isMonitoring, value);
                AudioIcon = IsMonitoring
                                ? ResourceHelper.FindKey("audio_open")
                                : ResourceHelper.FindKey("audio_normal");
            }
        }

        public int ChIndex
        {
            get => _chIndex;
            set => Set(() => ChIndex, ref _chIndex, value);
        }

        public string MonitorStatusTip
        {
            get => _monitorStatusTip;
            set => Set(() => MonitorStatusTip, ref _monitorStatusTip, value);
        }

        public string MonitorDevice
        {
            get => _monitorDevice;
            set => Set(() => MonitorDevice, ref _monitorDevice, value);
        }

        /// <summary>
        /// 1 selects talkback, 2 selects monitoring and 3 selects broadcast in OnStartAudio;
        /// NotifyToUpdateMenu uses the same values.
        /// </summary>
        public int AudioType
        {
            get => _audioType;
            set => Set(() => AudioType, ref _audioType, value);
        }

        #endregion Public Properties

        #region Public Commands

        public ICommand StartAudioCommand { get; private set; }

        public ICommand StopAudioCommand { get; private set; }

        public ICommand SetAudioTypeCommand { get; private set; }

        #endregion Public Commands

        #region Public Methods

        /// <summary>
        /// Called whenever a session starts or stops, and also before StartTback checks its inputs;
        /// the null-conditional calls let it stay unset.
        /// </summary>
        public Action OnSelectTabItem;

        #endregion Public Methods

        #region Methods

        /// <summary>
        /// Each handler that starts a session first stops any current one when CurrentDevId is set,
        /// then fixes AudioType and CurrentDevId before starting. NotifyToUpdateMenu therefore
        /// publishes the stop for the kind of session that is starting, under the device id it had
        /// before the change.
        /// </summary>
        private void Subscribe()
        {
            _eventAggregator.GetEvent<ClosingShellEvent>().Subscribe(p =>
            {
                ReleaseRealAudio();
            });

            // The publisher receives StartTback's result through EventCallback; a stop request
            // always reports true.
            _eventAggregator.GetEvent<StartAudioEvent>()
                            .Subscribe(p =>
                            {
                                if (!string.IsNullOrEmpty(CurrentDevId))
                                {
                                    OnStopAudio();
                                }

                                AudioType = 1;
                                CurrentDevId = p.Vehicle.NodeId;
                                OnSelectTabItem?.Invoke();
                                if (p.StartAudio)
                                {
                                    _eventAggregator.GetEvent<ExpandVehicleStatusEvent>().Publish(true);
                                    p.EventCallback(StartTback(p.Vehicle.NodeId, p.Vehicle.NodeName));
                                }
                                else
                                {
                                    OnStopAudio();
                                    p.EventCallback(true);
                                }
                            });

            // ChIndex is set from the channel before starting, so a later NotifyToUpdateMenu
            // reports the right channel.
            _eventAggregator.GetEvent<StartMonitorEvent>()
                            .Subscribe(p =>
                            {
                                if (!string.IsNullOrEmpty(CurrentDevId))
                                {
                                    OnStopAudio();
                                }

                                AudioType = 2;
                                CurrentDevId = p.Channel.ParentNode.NodeId;
                                ChIndex = (int)p.Channel.ChannelIndex;
                                OnSelectTabItem?.Invoke();
                                if (p.StartMonitor)
                                {
                                    _eventAggregator.GetEvent<ExpandVehicleStatusEvent>().Publish(true);
                                    //如果存在监听则关闭监听
                                    if (_audioHandle != 0)
                                    {
                                        // Unlike StopMonitor, this closes the handle at once
                                        // rather than through the dispatcher, and publishes the
                                        // refresh with 0 right away.
                                        StopAutoCloseCheckTimer();
                                        _mediaNetService.RAStopRealAudio(_audioHandle);
                                        _mediaNetService.RACloseRealAudio(_audioHandle);
                                        _audioHandle = 0;
                                        _eventAggregator.GetEvent<RefreshTalkbackOrMonitorOrBroadcastForVideoEvent>().Publish(0);
                                    }
                                    p.EventCallback(StartMonitor(p.Channel.ParentNode.NodeId, p.Channel.ParentNode.NodeName, (int)p.Channel.ChannelIndex));
                                }
                                else
                                {
                                    OnStopAudio();
                                    p.EventCallback(true);
                                }
                            });

            // A stop requested from the video side ends all three kinds of session and then
            // notifies the menu.
            _eventAggregator.GetEvent<CloseTalkbackOrMonitorOrBroadcastFromVideoEvent>()
                            .Subscribe(p =>
                            {
                                OnStopAudio();
                            });

            // Delivered on the UI thread because the handler sets AudioIcon, which is bound to the
            // view.
            _eventAggregator.GetEvent<ThemeChangedEvent>().Subscribe(OnChangedTheme, ThreadOption.UIThread);
        }

        private void InitCommand()
        {
            StartAudioCommand = new DelegateCommand(OnStartAudio);
            StopAudioCommand = new DelegateCommand(OnStopAudio);
            SetAudioTypeCommand = new DelegateCommand<int?>(OnSetAudioType);
        }

        /// <summary>
        /// The five-second interval must match the += 5 in the tick handler; if one changes without
        /// the other, the idle time is counted wrongly.
        /// </summary>
        private void InitTimer()
        {
            _autoCloseCheckTimer = new DispatcherTimer();
            _autoCloseCheckTimer.Tick += _autoCloseCheckTimer_Tick;
            _autoCloseCheckTimer.Interval = new TimeSpan(0, 0, 5);
        }

        private void OnChangedTheme(int theme)
        {
            _currentTheme = theme;
            AudioIcon = IsMonitoring ? ResourceHelper.FindKey("audio_open") : ResourceHelper.FindKey("audio_normal");
        }

        /// <summary>
        /// Reads the limit again on every tick, so a changed TalkMonitorAutoCT takes effect on the
        /// next tick without a restart.
        /// </summary>
        private void _autoCloseCheckTimer_Tick(object sender, EventArgs e)
        {
            // A value that fails to parse gives 0, which turns the check off, and then _timeCount
            // does not advance.
            int.TryParse(VideoParaHelper.TalkMonitorAutoCT, out _autoCloseTime);
            //无操作自动关闭监听或对讲
            if (_autoCloseTime != 0)
            {
                _timeCount += 5;
                // Integer division compares whole minutes. With a limit of 2, the tick at 115 s
                // gives 1 and goes on, and the tick at 120 s gives 2 and closes the session.
                if (_timeCount / 60 >= _autoCloseTime)
                {
                    // Only monitor and talkback are closed here; a broadcast is not timed.
                    StopMonitorAndTalkback();
                    StopAutoCloseCheckTimer();
                    return;
                }
            }
        }

        /// <summary>
        /// A null parameter from the view leaves AudioType unchanged.
        /// </summary>
        private void OnSetAudioType(int? audioType)
        {
            if (audioType == null)
            {
                return;
            }
            AudioType = (int)audioType;
        }


        /// <summary>
        /// Each branch opens the device dialog with different options and handles the chosen nodes
        /// in a callback; any other AudioType does nothing.
        /// </summary>
        private void OnStartAudio()
        {
            if (AudioType == 1)
            {
                ShowSelectDevice(delegate (List<DeviceNode> devices)
                {
                    // Only the first selected node is used, and a device flagged by
                    // CommonHelper.IsArrear shows a tip instead of starting talkback.
                    if (devices == null || !devices.Any()) {
                        return;
                    }
                    DeviceNode node = devices.FirstOrDefault();
                    if (CommonHelper.IsArrear(DeviceManager.Instance.GetDevice(node?.NodeId)))
                    {
                        ShowTip($"{ResourceHelper.FindKey("DevStatusDevFeeHasArrear")}");
                        return;
                    }
                    StartTback(node?.NodeId, node?.NodeName);
                }, false, false, false);
            }
            else if (AudioType == 2)
            {
                ShowSelectDevice(delegate (List<DeviceNode> devices)
                {
                    // This callback uses FirstOrDefault without checking the list first, and a
                    // missing node is caught by the null check.
                    DeviceNode node = devices.FirstOrDefault();
                    if (node == null)
                    {
                        return;
                    }
                    int chIndex = -1;
                    if (node is ChannelNode c)
                    {
                        chIndex = (int)c.ChannelIndex;
                    }
                    // A device node supplies its own id, and a channel node supplies its parent's
                    // id; chIndex stays -1 unless the node is a ChannelNode.
                    string devId = node.NodeType == DeviceNodeType.Device ? node.NodeId : node.ParentNode.NodeId;
                    ChIndex = chIndex;
                    if (CommonHelper.IsArrear(DeviceManager.Instance.GetDevice(devId)))
                    {
                        ShowTip($"{ResourceHelper.FindKey("DevStatusDevFeeHasArrear")}");
                        return;
                    }
                    StartMonitor(devId, node.ParentNode.NodeName, chIndex);
                }, false, true, true);
            }
            else if (AudioType == 3)
            {
                ShowSelectDevice(delegate (List<DeviceNode> devices)
                {
                    StartBroadcast(devices.Select(d => d.NodeId).ToList());
                }, true, false, false);
            }
        }

        /// <summary>
        /// The last three parameters map to IsSupportCheck, ShowChannels and SelectChannelsOnly;
        /// the dialog shows online devices only and filters on device type 11.
        /// </summary>
        private void ShowSelectDevice(Action<List<DeviceNode>> callback, bool supportCheck, bool showChannels, bool selectChannelsOnly = false)
        {
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam()
            {
                Callback = callback,
                IsSupportCheck = supportCheck,
                ShowChannels = showChannels,
                IsOnlyShowOnline = true,
                SelectChannelsOnly = selectChannelsOnly,
                FilterDevType = 11,
            });
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>()
                .Publish(new TipWindowViewModel()
                {
                    Message = message
                });
        }

        /// <summary>
        /// Clears every kind of session, not only the current AudioType, and then resets the status
        /// text, the icon and the menu.
        /// </summary>
        private void OnStopAudio()
        {
            ReleaseRealAudio();
            MonitorStatusTip = string.Empty;
            IsMonitoring = false;
            NotifyToUpdateMenu();
        }

        /// <summary>
        /// Does nothing unless a monitor or talkback handle is open, so calling it twice (from the
        /// timer and from a callback) publishes the stop only once.
        /// </summary>
        private void StopMonitorAndTalkback()
        {
            if (_audioHandle != 0 || _talkbackHandle != 0)
            {
                StopTalkback();
                StopMonitor();
                MonitorStatusTip = string.Empty;
                IsMonitoring = false;
                NotifyToUpdateMenu();
            }
        }

        /// <summary>
        /// Nothing is published for a broadcast (AudioType 3).
        /// </summary>
        private void NotifyToUpdateMenu()
        {
            OnSelectTabItem?.Invoke();
            if (AudioType == 1)
            {
                _eventAggregator.GetEvent<StopAudioEvent>().Publish(CurrentDevId);
            }
            else if (AudioType == 2)
            {
                _eventAggregator.GetEvent<StopMonitorEvent>().Publish(new StopMonitorParamModel { DevId = _currentDevId, ChIdx = ChIndex });
            }
        }

        /// <summary>
        /// Returns false without side effects (apart from the tab callback) if no device id is
        /// given or a talkback handle is already open, so only one talkback runs at a time.
        /// </summary>
        private bool StartTback(string devId, string devName)
        {
            OnSelectTabItem?.Invoke();
            if (string.IsNullOrEmpty(devId) || _talkbackHandle != 0)
            {
                return false;
            }
            MonitorDevice = devName;
            CurrentDevId = devId;
            // IsExistModuleBKTalk returns false, so the else branch is the one that runs.
            if (IsExistModuleBKTalk() && !IsExistMoudleTalkback())
            {
                return StartBKTalkback(devId);
            }
            else
            {
                // On failure StartTalkback has already closed and cleared the handle, so only the
                // tip and the flag are left to handle here.
                if (StartTalkback(devId) != 0)
                {
                    _eventAggregator.GetEvent<ShowTipEvent>()
                        .Publish(new TipWindowViewModel()
                        {
                            Message = $"{ResourceHelper.FindKey("TalkbackOpenErr")}",
                            ShowConfirm = true
                        });
                    // The flag is set through the dispatcher because this method can run from an
                    // event handler.
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { IsMonitoring = false; });
                    return false;
                }
                DispatcherHelper.CheckBeginInvokeOnUI(() => { IsMonitoring = true; });
                OpenSound();
                ChangeVolume(100);
                StartAutoCloseCheckTimer();
                _eventAggregator.GetEvent<StartAudioFromPtzEvent>().Publish(CurrentDevId);
                return true;
            }

        }

        private void StartAutoCloseCheckTimer()
        {
            _autoCloseCheckTimer.Start();
        }

        private void StopAutoCloseCheckTimer()
        {
            _autoCloseCheckTimer.Stop();
            _timeCount = 0;
        }

        private void ResetTimeCount()
        {
            _timeCount = 0;
        }

        /// <summary>
        /// Returns 0 on success and 1 if a handle is already open or starting failed. The callback
        /// and codec are set after opening and before TBStartTalkback.
        /// </summary>
        private int StartTalkback(string devId)
        {
            if (_talkbackHandle == 0)
            {
                _mediaNetService.TBOpenTalkback(devId, 0, 0, ref _talkbackHandle);
                _mediaNetService.TBSetTalkbackMsgCallBack(_talkbackHandle, this.GetHandle(), _talkbackCallback);
                int codecType = GetDevAudioCodecType(devId);
                _mediaNetService.TBSetTalkbackAudioCodec(_talkbackHandle, codecType);
                int rlt = _mediaNetService.TBStartTalkback(_talkbackHandle);
                // A failed start closes the handle and clears it to 0, so the next attempt begins
                // with a fresh open.
                if (rlt != 0)
                {
                    _mediaNetService.TBCloseTalkback(_talkbackHandle);
                    _talkbackHandle = 0;
                    return 1;
                }
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Returns 1 for an unknown device or one where IsJtDev is false. For an IsJtDev device it
        /// returns 2 when the UseForJtPass setting is exactly "1", and 10 otherwise.
        /// </summary>
        private int GetDevAudioCodecType(string devId)
        {
            DeviceModel device = DeviceManager.Instance.GetDevice(devId);
            if (device == null)
            {
                return 1;
            }
            if (device.IsJtDev)
            {
                string useGJPass = _appSettingService.GetAppSettingByKey("UseForJtPass");
                if (!string.IsNullOrEmpty(useGJPass) && useGJPass == "1")
                {
                    return 2;
                }
                return 10;
            }
            return 1;
        }

        private bool StartBKTalkback(string devId)
        {
            return true;
        }

        /// <summary>
        /// Any open monitor handle is closed first, so a second call replaces the session instead
        /// of failing. Returns whether RAStartRealAudio succeeded.
        /// </summary>
        private bool StartMonitor(string devId, string devName, int chIndex)
        {
            // The timer is stopped here and restarted on success, so the idle count starts again
            // from 0 for the new session.
            if (_audioHandle != 0)
            {
                StopAutoCloseCheckTimer();
                _mediaNetService.RAStopRealAudio(_audioHandle);
                _mediaNetService.RACloseRealAudio(_audioHandle);
                _audioHandle = 0;
            }
            _mediaNetService.RAOpenRealAudio(devId, chIndex, 0, 0, true, ref _audioHandle);
            _mediaNetService.RASetRAudioMsgCallBack(_audioHandle, this.GetHandle(), _monitorCallback);
            int rlt = _mediaNetService.RAStartRealAudio(_audioHandle);
            // ReleaseRealAudio also ends any talkback or broadcast, not just the failed monitor
            // handle.
            if (rlt != 0)
            {
                IsMonitoring = false;
                ReleaseRealAudio();
                return false;
            }
            else
            {
                StartAutoCloseCheckTimer();
                IsMonitoring = true;
                DeviceModel device = DeviceManager.Instance.GetDevice(devId);

                // If the device is not found, the null-conditional leaves the parentheses empty,
                // giving "name()".
                MonitorDevice = $"{devName}({device?.Channels[chIndex]})";
                _eventAggregator.GetEvent<StartMonitorFromPtzEvent>().Publish(new StopMonitorParamModel { DevId = devId, ChIdx = chIndex });
                return true;
            }
        }

        /// <summary>
        /// The UI update is posted to the dispatcher, while the media calls run on the calling
        /// thread.
        /// </summary>
        private void StartBroadcast(List<string> devIds)
        {
            // Because of the OR, a non-empty list passes this check even while a broadcast handle
            // is already open, and that session is closed before the open call below.
            if ((_broadcastHandle == 0 || devIds.Any()))
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    OnSelectTabItem?.Invoke();
                    IsMonitoring = true;
                    MonitorDevice = string.Empty;
                    // Builds a comma-separated list and then trims the trailing comma: ids A and B
                    // give "A,B," and then "A,B".
                    devIds.ForEach(devId => { MonitorDevice = MonitorDevice + devId + ","; });
                    if (MonitorDevice.EndsWith(","))
                    {
                        MonitorDevice = MonitorDevice?.Remove(MonitorDevice.Length - 1, 1);
                    }
                });

                if (_broadcastHandle != 0)
                {
                    _mediaNetService.BCStopBroadcast(_broadcastHandle);
                    _mediaNetService.BCCloseBroadcast(_broadcastHandle);
                    _broadcastHandle = 0;
                }
                // Devices are added after the callback is registered and before BCStartBroadcast,
                // so start reports cover the whole list.
                _mediaNetService.BCOpenBroadcast(ref _broadcastHandle);
                _mediaNetService.BCSetBroadcastMsgCallBack(_broadcastHandle, this.GetHandle(),
                                                           _broadcastCallback);
                devIds.ForEach(devId => { _mediaNetService.BCAddDevice(_broadcastHandle, devId, 0); });
                int rlt = _mediaNetService.BCStartBroadcast(_broadcastHandle);
                // On failure ReleaseRealAudio closes the broadcast handle just opened, along with
                // any other session.
                if (rlt != 0)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { IsMonitoring = false; });
                    ReleaseRealAudio();
                    return;
                }
                OpenBCSound();
                ChangeBCVolume(100);
            }
        }

        /// <summary>
        /// The mute event with false is published only when a handle was open; the success branches
        /// of the callbacks publish true.
        /// </summary>
        private void ReleaseRealAudio()
        {
            if (_audioHandle != 0 || _talkbackHandle != 0 || _broadcastHandle != 0)
            {
                _eventAggregator.GetEvent<ControlVoiceMuteEvent>().Publish(false);
            }
            StopMonitor();
            StopTalkback();
            StopBroadcast();
        }

        /// <summary>
        /// The handle is cleared inside the dispatched action, so IsBroadcast keeps returning true
        /// until that action runs.
        /// </summary>
        private void StopBroadcast()
        {
            if (_broadcastHandle != 0)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    _mediaNetService.BCStopBroadcast(_broadcastHandle);
                    _mediaNetService.BCCloseBroadcast(_broadcastHandle);
                    _broadcastHandle = 0;
                    _eventAggregator.GetEvent<RefreshTalkbackOrMonitorOrBroadcastForVideoEvent>().Publish(0);
                });
            }
        }

        /// <summary>
        /// The timer is stopped at once, while the handle is closed and cleared in the dispatched
        /// action.
        /// </summary>
        private void StopTalkback()
        {
            if (_talkbackHandle != 0)
            {
                // Stopping here also resets _timeCount, so the next session's idle count starts
                // from 0.
                StopAutoCloseCheckTimer();
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    _mediaNetService.TBStopTalkback(_talkbackHandle);
                    _mediaNetService.TBCloseTalkback(_talkbackHandle);
                    _talkbackHandle = 0;
                    _eventAggregator.GetEvent<RefreshTalkbackOrMonitorOrBroadcastForVideoEvent>().Publish(0);
                });
            }
        }

        /// <summary>
        /// Follows the same pattern as StopTalkback: the timer stops immediately, and the handle is
        /// closed and zeroed in the dispatched action, which then publishes the refresh with 0.
        /// </summary>
        private void StopMonitor()
        {
            if (_audioHandle != 0)
            {
                StopAutoCloseCheckTimer();
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    _mediaNetService.RAStopRealAudio(_audioHandle);
                    _mediaNetService.RACloseRealAudio(_audioHandle);
                    _audioHandle = 0;
                    _eventAggregator.GetEvent<RefreshTalkbackOrMonitorOrBroadcastForVideoEvent>().Publish(0);
                });
            }
        }

        /// <summary>
        /// Runs each status code on the UI thread. A code of 0 sets the success text, publishes
        /// mute true and publishes the refresh with 2. A code of -13 ends the session, and -15 and
        /// -6 set their own texts. Any other code shows the requesting text.
        /// </summary>
        private void MonitorCallback(int nMsg, IntPtr pUsr)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (nMsg == 0)
                {
                    MonitorStatusTip = $"{ResourceHelper.FindKey("AudioMonitorSuccess")}";
                    _eventAggregator.GetEvent<ControlVoiceMuteEvent>().Publish(true);
                    _eventAggregator.GetEvent<RefreshTalkbackOrMonitorOrBroadcastForVideoEvent>().Publish(2);
                }
                else if (nMsg == -15)
                {
                    MonitorStatusTip = $"{ResourceHelper.FindKey("AudioDevOffline")}";
                }
                else if (nMsg == -6)
                {
                    MonitorStatusTip = $"{ResourceHelper.FindKey("DevEntFailed")}";
                }
                else if (nMsg == -13)
                {
                    // StopMonitorAndTalkback is posted again instead of being called directly; it
                    // ends talkback as well as monitoring.
                    StopAutoCloseCheckTimer();
                    DispatcherHelper.CheckBeginInvokeOnUI(StopMonitorAndTalkback);
                }
                else
                {
                    MonitorStatusTip = $"{ResourceHelper.FindKey("AudioDevRequesting")}";
                }
            });
        }

        /// <summary>
        /// Acts only while a talkback handle is open; otherwise it just shows the requesting text.
        /// A code of 0 publishes the refresh with 1, sets the text and publishes mute true; these
        /// calls run on the thread that delivered the callback.
        /// </summary>
        private void TalkbackCallback(int nMsg, IntPtr pUsr)
        {
            if (IsTalkback())
            {
                if (nMsg == 0)
                {
                    _eventAggregator.GetEvent<RefreshTalkbackOrMonitorOrBroadcastForVideoEvent>().Publish(1);
                    MonitorStatusTip = $"{ResourceHelper.FindKey("Talkbacking")}";
                    _eventAggregator.GetEvent<ControlVoiceMuteEvent>().Publish(true);
                }
                else if (-13 == nMsg || -14 == nMsg)
                {
                    // The codes -13 and -14 both end the session. The tip and system log entry
                    // that follow need the device record and are skipped if the device is not
                    // found.
                    StopAutoCloseCheckTimer();
                    DispatcherHelper.CheckBeginInvokeOnUI(StopMonitorAndTalkback);
                    DeviceModel device = DeviceManager.Instance.GetDevice(CurrentDevId);
                    if (device == null)
                    {
                        return;
                    }
                    //设备停止对讲日志
                    _eventAggregator.GetEvent<ShowTipEvent>()
                                    .Publish(new TipWindowViewModel()
                                    {
                                        Message = $"{device.DevName}:{ResourceHelper.FindKey("DevStopTalkback")}"
                                    });
                    _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel()
                    {
                        EventTime = DateTime.Now,
                        EventContent = $"{device.DevName}:{ResourceHelper.FindKey("DevStopTalkback")}",
                    });
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        MonitorStatusTip = $"{ResourceHelper.FindKey("DevStopTalkback")}";
                    });

                }
            }
            else
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    MonitorStatusTip = $"{ResourceHelper.FindKey("AudioDevRequesting")}";
                });
            }
        }

        /// <summary>
        /// Ignores messages once the broadcast handle has been cleared, so a late code after
        /// StopBroadcast changes nothing.
        /// </summary>
        private void BroadcastCallback(int nMsg, IntPtr pUsr)
        {
            if (IsBroadcast())
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    if (nMsg == 0)
                    {
                        MonitorStatusTip = $"{ResourceHelper.FindKey("Broadcasting")}";
                        _eventAggregator.GetEvent<RefreshTalkbackOrMonitorOrBroadcastForVideoEvent>().Publish(3);
                    }
                    else if (nMsg == -13)
                    {
                        // The flag and text are reset right away, but the handle is closed in a
                        // later dispatcher action, so IsBroadcast stays true until that action
                        // runs.
                        StopAutoCloseCheckTimer();
                        IsMonitoring = false;
                        MonitorStatusTip = string.Empty;
                        DispatcherHelper.CheckBeginInvokeOnUI(StopBroadcast);
                    }
                    else
                    {
                        MonitorStatusTip = $"{ResourceHelper.FindKey("AudioDevRequesting")}";
                    }
                });
            }
        }

        /// <summary>
        /// Both checks treat a nonzero handle as an open session.
        /// </summary>
        private bool IsTalkback()
        {
            return _talkbackHandle != 0;
        }

        private bool IsBroadcast()
        {
            return _broadcastHandle != 0;
        }

        /// <summary>
        /// These two fixed results send StartTback down the StartTalkback path.
        /// </summary>
        private bool IsExistModuleBKTalk()
        {
            return false;
        }

        private bool IsExistMoudleTalkback()
        {
            return true;
        }

        /// <summary>
        /// Returns 0 if sound was turned on for the open talkback handle, or 1 if no handle is
        /// open.
        /// </summary>
        private int OpenSound()
        {
            if (_talkbackHandle != 0)
            {
                _mediaNetService.TBPlaySound(_talkbackHandle, 1);
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Uses the talkback sound call on the broadcast handle, and returns 0 or 1 in the same way
        /// as OpenSound.
        /// </summary>
        private int OpenBCSound()
        {
            if (_broadcastHandle != 0)
            {
                _mediaNetService.TBPlaySound(_broadcastHandle, 1);
                return 0;
            }
            return 1;
        }

        private int CloseSound()
        {
            if (_talkbackHandle != 0)
            {
                _mediaNetService.TBPlaySound(_talkbackHandle, 0);
                return 0;
            }
            return 1;
        }
        /// <summary>
        /// Does nothing without an open talkback handle; StartTback passes 100.
        /// </summary>
        private void ChangeVolume(ushort volume)
        {
            if (_talkbackHandle != 0)
            {
                _mediaNetService.TBSetVolume(_talkbackHandle, volume);
            }
        }

        private void ChangeBCVolume(ushort volume)
        {
            if (_broadcastHandle != 0)
            {
                _mediaNetService.TBSetVolume(_broadcastHandle, volume);
            }
        }

        #endregion Methods
    }
}
