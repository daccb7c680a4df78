/*
 * Counts device states (total, online, arrears, lost, disk alarm, no recording) from DeviceManager
 * and shows them through CurrentData, and also shows how long the view has been open. Four
 * System.Timers timers drive the work. After the view loads, one ticks every second for the
 * running time and another fires at the user's popup interval. After vehicles finish loading, one
 * recounts every 5 seconds and another opens a native GPS JSON download every 2 minutes. That
 * download's callback merges device status into DeviceManager, and the next count reads it.
 * Reminder settings are loaded in the constructor, edited through Confirm and Cancel, and saved
 * through IAppSettingService. Talk-back requests arrive as events and are forwarded to other
 * windows or spoken aloud.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Speech.Synthesis;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Input;
using NewClientWpf.Apis;
using NewClientWpf.DTO;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using Timer = System.Timers.Timer;

namespace NewClientWpf.Modules.Statistatics.ViewModel
{
    /// <summary>
    /// With the Shared creation policy, the MEF container hands out a single instance, so these
    /// timers, subscriptions and the native download exist once per container.
    /// </summary>
    [Export(typeof (StatistaticsViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class StatistaticsViewModel : ObservableBase
    {
        private readonly IEventAggregator _eventAggregator;

        private readonly IAppSettingService _appSettingService;
        private readonly AppGlobalData _appGlobalData;
        private bool _hasLoaded;
        private string _runningTime;
        private Timer _runningTimer;
        private Timer _statisticTimer;
        private Timer _noRecordingTimer;
        private Timer _popupRemindTimer;
        private DateTime _startTime;
        private bool _hasLoadVehicles;
        /// <summary>
        /// Zero means no GPS download is open. NETCLIENT_JsonOpenDown fills in a nonzero handle,
        /// and ReleaseDownGpsJsonInfo sets it back to zero, which lets the next no-recording tick
        /// open a new download.
        /// </summary>
        private int _jsonDownGpsHandle;
        /// <summary>
        /// Holding the delegate in a field keeps it reachable, so the garbage collector does not
        /// reclaim it while native code can still call it. The constructor assigns it before any
        /// timer starts.
        /// </summary>
        private static NetApi.FUNDownJsonCB _gpsFunDownJsonCb;
        /// <summary>
        /// The three prev fields keep the last confirmed settings, so OnCancel can undo edits made
        /// in the settings panel.
        /// </summary>
        private bool _prevEnableNoRecording;
        private bool _prevEnableDiskErr;
        private int _prevAlarmPopupInterval;
        /// <summary>
        /// Set while a statistics pass is running. A timer tick that arrives during that time
        /// returns at once instead of starting a second pass.
        /// </summary>
        private bool _isCalculating;
        private bool _isFirstShow;
        private TalkBackNotifyModel _currentTalkBackModel;
        private SpeechSynthesizer _speechSynthesizer;

        [ImportingConstructor]
        public StatistaticsViewModel(IEventAggregator eventAggregator, IAppSettingService appSettingService,
            AppGlobalData appGlobalData)
        {
            _eventAggregator = eventAggregator;
            _appSettingService = appSettingService;
            _appGlobalData = appGlobalData;
            _gpsFunDownJsonCb = OnDownGpsJsonCb;
            CurrentData = new TotalStatisticsModel();
            // A setting of "1" turns a flag on, and any other stored value turns it off. For
            // example, "true" counts as off.
            EnableNoRecordingRemind = _appSettingService.GetAppSetting("ALARM", "ENABLE_NO_RECORDING_REMIND", "1") ==
                                      "1";
            EnableDiskErrRemind = _appSettingService.GetAppSetting("ALARM", "ENABLE_DISK_ERR_REMIND", "1") == "1";
            AlarmPopupRemindInterval =
                _appSettingService.GetAppSetting("ALARM", "ALARM_POPUP_REMIND_INTERVAL", "5").ToInt(5);
            ShowAlarmUploadResult =
                _appSettingService.GetAppSetting("ALARM", "SHOW_ALARM_UPLOAD_RESULT", "0") == "1";
            ShowConfirmAlarm =
                _appSettingService.GetAppSetting("ALARM", "SHOW_CONFIRM_ALARM", "0") == "1";

            ShowTalkBackWindow =
                _appSettingService.GetAppSetting("CUSTOM", "SHOW_IO3_EMERGENCY_TALKBACK",
                    "0") == "1";
            // The volume is read once here. OnReceivedIo3TriggerTalkBack later replaces it with
            // the global reminder volume before each spoken tip.
            int volume = _appSettingService.GetAppSetting("CONFIG", "AUDITORY_REMINDER_VOLUME", "50").ToInt(50);
            _speechSynthesizer = new SpeechSynthesizer();
            // SpeechSynthesizer accepts volumes from 0 to 100 only, so any value outside that
            // range becomes 50. For example, 150 becomes 50, while 80 is kept.
            _speechSynthesizer.Volume = volume > 100 || volume < 0 ? 50 : volume;
            // These snapshots start equal to the loaded settings, so a Cancel before any Confirm
            // restores the values read from storage.
            _prevEnableNoRecording = EnableNoRecordingRemind;
            _prevEnableDiskErr = EnableDiskErrRemind;
            _prevAlarmPopupInterval = AlarmPopupRemindInterval;
            InitCommand();
            Subscribe();
            InitTimer();
        }

        private void InitCommand()
        {
            ShowTotalStatisticsCommand = new DelegateCommand(OnShowTotalStatistics);
            SetImportantAlarmCommand = new DelegateCommand(OnSetImportantAlarm);
            TestCommand = new DelegateCommand(OnTest);
            ConfirmCommand = new DelegateCommand(OnConfirm);
            CancelCommand = new DelegateCommand(OnCancel);
            LoadedCommand = new DelegateCommand(OnLoaded);
            ShowConfirmAlarmCommand = new DelegateCommand(OnShowConfirmAlarm);
            AcceptTalkBackRequestCommand = new DelegateCommand(OnAcceptTalkBackRequest);
            IgnoreTalkBackRequestCommand = new DelegateCommand(OnIgnoreTalkBackRequest);
            ShowTalkBackWindowCommand = new DelegateCommand(OnShowTalkBackWindow);
        }



        private void Subscribe()
        {
            // On shell close, the running, statistic and no-recording timers are stopped and their
            // handlers detached. The true argument keeps a strong reference to this lambda, so the
            // subscription survives even though nothing else holds it.
            _eventAggregator.GetEvent<ClosingShellEvent>().Subscribe(p =>
            {
                _runningTimer.Enabled = false;
                _runningTimer.Stop();
                _runningTimer.Elapsed -= _runningTimer_Elapsed;
                _statisticTimer.Enabled = false;
                _statisticTimer.Stop();
                _statisticTimer.Elapsed -= _statisticTimer_Elapsed;
                _noRecordingTimer.Enabled = false;
                _noRecordingTimer.Stop();
                _noRecordingTimer.Elapsed -= _noRecordingTimer_Elapsed;
            }, true);
            // The handler is delivered on the UI thread because it sets bound properties and
            // publishes window events.
            _eventAggregator.GetEvent<NotifyIo3TriggerTalkBackEvent>()
                .Subscribe(OnReceivedIo3TriggerTalkBack, ThreadOption.UIThread);
            DeviceManager.Instance.LoadVechilesCompletedEvent += Instance_LoadVechilesCompletedEvent;
        }

        /// <summary>
        /// Statistics and GPS polling wait for this event, because counting before DeviceManager
        /// holds the vehicle list would report zeros. _hasLoadVehicles also gates GetVehiStatus.
        /// </summary>
        private void Instance_LoadVechilesCompletedEvent(object sender, LoadVechilesCompletedEventArgs e)
        {
            _hasLoadVehicles = true;
            _statisticTimer.Start();
            _noRecordingTimer.Start();
        }

        public ICommand ShowTotalStatisticsCommand { get; private set; }

        public ICommand SetImportantAlarmCommand { get; private set; }

        public ICommand ConfirmCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public ICommand TestCommand { get; private set; }

        public ICommand LoadedCommand { get; private set; }

        public ICommand ShowConfirmAlarmCommand { get; private set; }
        public ICommand IgnoreTalkBackRequestCommand { get; private set; }
        public ICommand AcceptTalkBackRequestCommand { get; private set; }
        public ICommand ShowTalkBackWindowCommand { get; private set; }

        public TotalStatisticsModel CurrentData { get; set; }

        public string RunningTime
        {
            get { return _runningTime; }
            set { Set(() => RunningTime, ref _runningTime, value); }
        }

        private bool _showSetting;

        public bool ShowSetting
        {
            get { return _showSetting; }
            set { Set(() => ShowSetting, ref _showSetting, value); }
        }

        private bool _enableNoRecordingRemind;

        public bool EnableNoRecordingRemind
        {
            get { return _enableNoRecordingRemind; }
            set { Set(() => EnableNoRecordingRemind, ref _enableNoRecordingRemind, value); }
        }

        private int _alarmPopupRemindInterval;

        public int AlarmPopupRemindInterval
        {
            get { return _alarmPopupRemindInterval; }
            set { Set(() => AlarmPopupRemindInterval, ref _alarmPopupRemindInterval, value); }
        }

        private bool _enableDiskErrRemind;

        public bool EnableDiskErrRemind
        {
            get { return _enableDiskErrRemind; }
            set { Set(() => EnableDiskErrRemind, ref _enableDiskErrRemind, value); }
        }

        private bool _showAlarmUploadResult;

        public bool ShowAlarmUploadResult
        {
            get { return _showAlarmUploadResult; }
            set { Set(() => ShowAlarmUploadResult, ref _showAlarmUploadResult, value); }
        }

        private bool _showConfirmAlarm;

        public bool ShowConfirmAlarm
        {
            get { return _showConfirmAlarm; }
            set { Set(() => ShowConfirmAlarm, ref _showConfirmAlarm, value); }
        }

        private bool _showTalkBackTipWindow;

        public bool ShowTalkBackTipWindow
        {
            get { return _showTalkBackTipWindow; }
            set { Set(() => ShowTalkBackTipWindow, ref _showTalkBackTipWindow, value); }
        }

        private bool _showTalkBackWindow;

        public bool ShowTalkBackWindow
        {
            get { return _showTalkBackWindow; }
            set { Set(() => ShowTalkBackWindow, ref _showTalkBackWindow, value); }
        }


        private string _currentTalkBackDevice;

        public string CurrentTalkBackDevice
        {
            get { return _currentTalkBackDevice; }
            set { Set(() => CurrentTalkBackDevice, ref _currentTalkBackDevice, value); }
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on thread-pool threads and repeats by default.
        /// Intervals are in milliseconds: 1 second, 5 seconds and 120000 (2 minutes). The popup
        /// interval is minutes × 60000, so 5 minutes gives 300000, and a setting of 0 gives an
        /// interval that Timer rejects with an ArgumentException.
        /// </summary>
        private void InitTimer()
        {
            _runningTimer = new Timer();
            _runningTimer.Interval = 1000D;
            _runningTimer.Elapsed += _runningTimer_Elapsed;
            _statisticTimer = new Timer();
            _statisticTimer.Interval = 1000 * 5;
            _statisticTimer.Elapsed += _statisticTimer_Elapsed;
            _noRecordingTimer = new Timer();
            _noRecordingTimer.Interval = 1000 * 60 * 2;
            _noRecordingTimer.Elapsed += _noRecordingTimer_Elapsed;
            _popupRemindTimer = new Timer();
            _popupRemindTimer.Interval = AlarmPopupRemindInterval*60*1000;
            _popupRemindTimer.Elapsed += _popupRemindTimer_Elapsed;
        }

        /// <summary>
        /// Slot 0 holds the no-recording count and slot 1 the disk alarm count, each filled only
        /// when its reminder is enabled. For example, 3 no-recording devices (enabled) and 2 disk
        /// alarms (disabled) give [3, 0], which is still published. [0, 0] publishes nothing.
        /// </summary>
        private void _popupRemindTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            var alarmRemindData = new int[2];
            if (CurrentData.NoRecordingCount > 0 && EnableNoRecordingRemind)
            {
                alarmRemindData[0] = CurrentData.NoRecordingCount;
            }

            if (CurrentData.DiskAlarmCount > 0 && EnableDiskErrRemind)
            {
                alarmRemindData[1] = CurrentData.DiskAlarmCount;
            }
            if (alarmRemindData.Count(c => c > 0) > 0)
            {
                _eventAggregator.GetEvent<ShowAlarmRemindWindowEvent>().Publish(alarmRemindData);
            }
        }

        /// <summary>
        /// A new download is opened only when none is active. An open result of 0 means success,
        /// after which the callback is registered with this object's handle as user data. If
        /// starting fails, the handle is released again so the next tick can retry.
        /// </summary>
        private void _noRecordingTimer_Elapsed(Object sender, ElapsedEventArgs e)
        {
            if (_jsonDownGpsHandle == 0)
            {
                if (NetApi.NETCLIENT_JsonOpenDown(ref _jsonDownGpsHandle, 2, 96, 97) == 0)
                {
                    NetApi.NETCLIENT_JsonRegDownExCB(_jsonDownGpsHandle, this.GetHandle(),
                        _gpsFunDownJsonCb);
                    if (NetApi.NETCLIENT_JsonStartDown(_jsonDownGpsHandle) != 0)
                    {
                        ReleaseDownGpsJsonInfo();
                    }
                }
            }
        }

        /// <summary>
        /// The native library calls this with a status in nType. DATA delivers a JSON chunk of
        /// nDataLen bytes at pData. FAILED and OVER end the download, which is then released.
        /// </summary>
        private void OnDownGpsJsonCb(int nType, IntPtr pData, int nDataLen, IntPtr pUsr)
        {
            if ((int)NetApi.NETCLIENT_DownStatus.NETCLIENT_DOWN_STATUS_DATA == nType)
            {
                // The bytes are copied from native memory into a managed stream before being
                // deserialized as DevStatusObjDataModel.
                using (var ms = new MemoryStream(pData.GetBytes(nDataLen)))
                {
                    var serializer = new DataContractJsonSerializer(typeof (DevStatusObjDataModel));
                    try
                    {
                        var deviceList = ((DevStatusObjDataModel) serializer.ReadObject(ms));
                        // The null-conditional calls skip a payload whose object or data list is
                        // null, so such a payload does nothing.
                        deviceList?.datas?.ForEach(gps =>
                        {
                            DeviceModel device = DeviceManager.Instance.GetDevice(gps.DevId);
                            VehicleStateModel state = VehicleStateDto.ConvertDto(gps);
                            VehicleStateModel oldState = DeviceManager.Instance.GetStatus(state.DevId);
                            // Last valid GPS values are carried over from the stored state,
                            // because a fresh report alone would drop them.
                            if (oldState != null)
                            {
                                state.LastValidGpsTime = oldState.LastValidGpsTime;
                                state.LastValidLatitude = oldState.LastValidLatitude;
                                state.LastValidLongitude = oldState.LastValidLongitude;
                                // The new status words are copied into the old array, up to the
                                // shorter of the two lengths, and the old array is kept. For
                                // example, 4 new words and 6 old words overwrite words 0–3, leave
                                // words 4–5 as they were, and the length stays 6.
                                uint[] statusNew = oldState.uiStatus;
                                var copyLength = state.uiStatus.Length > statusNew.Length
                                    ? statusNew.Length
                                    : state.uiStatus.Length;
                                Array.Copy(state.uiStatus, statusNew, copyLength);
                                state.uiStatus = statusNew;
                            }
                            // Only devices DeviceManager already knows are updated.
                            // NoRecordingAlarmFlag set here takes precedence over the status word
                            // in IsNoRecord.
                            if (device != null)
                            {
                                device.NoRecordingAlarmFlag = gps.State.RecordStatus;
                                state.MirrorRecordStatus = gps.State.MirrorRecordState;
                                state.SubRecordStatus = gps.State.SubRecordState;
                                DeviceManager.Instance.UpdateVehicleStatus(state);
                            }
                        });
                    }
                    catch (Exception e)
                    {
                        // A parse failure is only logged and the download stays open. Later chunks
                        // and the end status still arrive through this callback.
                        CommonHelper.Info("deserialize device list failed,error message: \r\n" + e.Message +
                                          ",stack trace:\r\n" + e.StackTrace);
                    }
                }
            }
            else if ((int)NetApi.NETCLIENT_DownStatus.NETCLIENT_DOWN_STATUS_FAILED == nType)
            {
                ReleaseDownGpsJsonInfo();
            }
            else if ((int)NetApi.NETCLIENT_DownStatus.NETCLIENT_DOWN_STATUS_OVER == nType)
            {
                ReleaseDownGpsJsonInfo();
            }
        }

        /// <summary>
        /// The teardown runs on a Task, so the callback returns without waiting on these native
        /// calls. The callback is unregistered first, then the download is stopped and closed, and
        /// the handle is zeroed.
        /// </summary>
        private void ReleaseDownGpsJsonInfo()
        {
            Task.Run(() =>
            {
                if (_jsonDownGpsHandle != 0)
                {
                    NetApi.NETCLIENT_JsonRegDownCB(_jsonDownGpsHandle, this.GetHandle(), null);
                    NetApi.NETCLIENT_JsonStopDown(_jsonDownGpsHandle);
                    NetApi.NETCLIENT_JsonCloseDown(_jsonDownGpsHandle);
                    _jsonDownGpsHandle = 0;
                }
            });
        }

        /// <summary>
        /// This is an async void timer handler. Counting runs on the thread pool, shared totals are
        /// written from the timer thread, and CurrentData is updated through the UI dispatcher.
        /// _isCalculating is cleared on both the success path and the failure path.
        /// </summary>
        private async void _statisticTimer_Elapsed(Object sender, ElapsedEventArgs e)
        {
            if (_isCalculating)
            {
                return;
            }
            _isCalculating = true;
            int diskAlarm = 0;
            int arrearCount = 0;
            int onlineCount = 0;
            int lostCount = 0;
            int totalCount = 0;
            int noRecordingCount = 0;
            try
            {
                // The lambda captures the locals, so the ref results can be read after the await.
                await Task.Run(() => GetVehiStatus(ref totalCount, ref diskAlarm, ref arrearCount, ref onlineCount,
                    ref lostCount, ref noRecordingCount));
            }
            catch (Exception ex)
            {
                CommonHelper.Info("statistic vehicle status failed,error message: \r\n" + ex.Message +
                                  ",stack trace:\r\n" + ex.StackTrace);
                // The guard is cleared before returning, so the next 5-second tick tries again.
                _isCalculating = false;
                return;
            }
            _appGlobalData.OnlineCount = onlineCount;
            _appGlobalData.TotalCount = totalCount;
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                CurrentData.TotalCount = totalCount;
                CurrentData.OnlineCount = onlineCount;
                CurrentData.DiskAlarmCount = diskAlarm;
                CurrentData.Arrear = arrearCount;
                CurrentData.LostCount = lostCount;
                CurrentData.NoRecordingCount = noRecordingCount;
            });
            _isCalculating = false;
        }

        private void _runningTimer_Elapsed(Object sender, ElapsedEventArgs e)
        {
            // Time is measured from the _startTime that OnLoaded records.
            var ts = DateTime.Now - _startTime;
            DispatcherHelper.CheckBeginInvokeOnUI(() => { RunningTime = FormatTimeSpan(ts); });
        }

        /// <summary>
        /// Days appear only when at least one full day has passed, followed by the localized "Day"
        /// text. Hours are 0–23. For example, 26h 3m 4s gives "1 " plus the day text, followed
        /// directly by "02:03:04", and 5m 9s gives "00:05:09".
        /// </summary>
        private string FormatTimeSpan(TimeSpan ts)
        {
            string result = string.Empty;
            if (ts.Days > 0)
            {
                result += $"{ts.Days} {ResourceHelper.FindKey("Day")}";
            }
            result += $"{ts.Hours:D2}:{ts.Minutes:D2}:{ts.Seconds:D2}";
            return result;
        }

        /// <summary>
        /// Before vehicles have loaded, it returns early and every count stays 0. Otherwise total
        /// and online (IOnline == 1) are counted first, then each device is classified once. The
        /// return statements inside the lambda skip only the current device.
        /// </summary>
        private void GetVehiStatus(ref int totalCount, ref int diskAlarm, ref int arrearCount, ref int onlineCount,
            ref int lostCount, ref int noRecordingCount)
        {
            if (!_hasLoadVehicles)
            {
                return;
            }
            List<DeviceModel> list = DeviceManager.Instance.Devices;
            totalCount = list.Count;
            onlineCount = list.Count(d => d.IOnline == 1);
            int devLostHours;
            // If DevLostTime cannot be parsed, TryParse leaves devLostHours at 0. Unparsable text
            // therefore gives a threshold of 0 hours, not the default of 72.
            int.TryParse(_appSettingService.GetAppSetting("CONFIG", "DevLostTime", "72"), out devLostHours);
            int arrear = 0;
            int lost = 0;
            int disk = 0;
            int noRecording = 0;
            list.ForEach(v =>
            {
                // Arrears are counted for every device before branching, so a device whose state
                // is missing still counts here.
                if (CommonHelper.IsArrear(v))
                {
                    Interlocked.Increment(ref arrear);
                }
                // JT devices count as lost when offline and their state's GPS time passes
                // CommonHelper.IsLost. They count toward disk when any VIDEOLOSS alarm info
                // exists, whether or not they are online.
                if (v.IsJtDev)
                {
                    JtVehicleStateModel jtState = JtVehicleStateManager.Instance.GetStatus(v.DevID);
                    if (jtState == null)
                    {
                        return;
                    }

                    string jtAlarmInfoByType =
                        DeviceAlarmManager.Instance.GetJtVehicleAlarmInfoByType(v.DevID,
                            ((int) JT808_ALARM_TYPES.JT808_ALARM_TYPE_VIDEOLOSS).ToString(), true);
                    if (v.IOnline == 0 && CommonHelper.IsLost(Convert.ToDateTime(jtState.GpsTime), devLostHours))
                    {
                        lost++;
                    }
                    if (!string.IsNullOrEmpty(jtAlarmInfoByType))
                    {
                        Interlocked.Increment(ref disk);
                    }
                }
                else if (v.IsTboxDev())
                {
                    // Tbox devices add only to the lost count, using the device time from
                    // ExtVehiGps.
                    if (v.IOnline == 0 && CommonHelper.IsLost(v.ExtVehiGps.DevTime, devLostHours))
                    {
                        Interlocked.Increment(ref lost);
                    }
                }
                else
                {
                    // Other devices count as lost the same way, using the stored state's GPS time.
                    // They count toward disk only while online, when either the status check or a
                    // STORAGE alarm reports a problem. No-recording goes through Filter and
                    // IsNoRecord.
                    VehicleStateModel state = DeviceManager.Instance.GetStatus(v.DevID);
                    if (state == null)
                    {
                        return;
                    }
                    if (v.IOnline == 0 && CommonHelper.IsLost(state.GpsTime, devLostHours))
                    {
                        Interlocked.Increment(ref lost);
                    }
                    string jtAlarmInfoByType =
                        DeviceAlarmManager.Instance.GetJtVehicleAlarmInfoByType(v.DevID,
                            ((int) JT808_ALARM_TYPES.JT808_ALARM_TYPE_STORAGE).ToString(), false);
                    if (v.IOnline == 1)
                    {
                        if (CommonHelper.IsDiskAlarm(v, state) || !string.IsNullOrEmpty(jtAlarmInfoByType))
                        {
                            Interlocked.Increment(ref disk);
                        }
                    }
                    if (Filter(v) && IsNoRecord(v, state))
                    {
                        Interlocked.Increment(ref noRecording);
                    }
                }
            });
            arrearCount = arrear;
            lostCount = lost;
            diskAlarm = disk;
            noRecordingCount = noRecording;
        }

        /// <summary>
        /// Offline devices count toward no-recording only when EnableStatisticOfflineNoRecording is
        /// set. Otherwise only online devices count.
        /// </summary>
        private bool Filter(DeviceModel device)
        {
            if (_appGlobalData.EnableStatisticOfflineNoRecording)
            {
                return true;
            }
            return device.IOnline == 1;
        }

        /// <summary>
        /// Record bits come from NoRecordingAlarmFlag when the GPS callback has set it, and
        /// otherwise from status word 2 shifted right by 8. For example, 0x0500 gives 0x05. Any
        /// enabled channel from 0 to ChannelNum−1 whose bit is set marks the device.
        /// </summary>
        private bool IsNoRecord(DeviceModel dev, VehicleStateModel state)
        {
            bool noRecording = false;
            uint recordStatus = 0;
            if (!dev.NoRecordingAlarmFlag.HasValue)
            {
                recordStatus = state.uiStatus[2] >> 8;
            }
            else
            {
                recordStatus = dev.NoRecordingAlarmFlag.Value;
            }
            for (short i = 0; i < dev.ChannelNum; i++)
            {
                if (dev.ChannelEnable.ChannelEnable(i) &&
                    BitHelper.BitGet(i, recordStatus))
                {
                    noRecording = true;
                    break;
                }
            }
            // The mirror status is checked only when no channel was flagged. A non-empty status
            // text then marks the device.
            if (state.MirrorRecordStatus != null && !noRecording)
            {
                var noRecordingStatus = VehicleStatusHelper.GetNoRecordingStatus(state.MirrorRecordStatus.Value, dev);
                noRecording = !string.IsNullOrEmpty(noRecordingStatus);
            }

            return noRecording;
        }

        /// <summary>
        /// The manage window event is always published. The tip window and the spoken prompt appear
        /// only when the request does not start automatically, and the prompt also needs auditory
        /// reminders to be enabled. The model is stored for OnAcceptTalkBackRequest.
        /// </summary>
        private void OnReceivedIo3TriggerTalkBack(TalkBackNotifyModel model)
        {
            _currentTalkBackModel = model;
            ShowTalkBackTipWindow = !model.AutoStart;
            CurrentTalkBackDevice = model.DevName;
            _eventAggregator.GetEvent<ShowTalkBackManageWindowEvent>().Publish(_currentTalkBackModel);
            if (_appGlobalData.EnableAuditoryReminder && !model.AutoStart)
            {
                _speechSynthesizer.Volume = _appGlobalData.AuditoryReminderVolume;
                _speechSynthesizer.SpeakAsync(ResourceHelper.FindKey("TalkBackManagementVoiceTip"));
            }
        }

        /// <summary>
        /// The tip is hidden first, so with no stored request the command just closes it. Otherwise
        /// the manage window is shown and then the talk-back is started with the stored model.
        /// </summary>
        private void OnAcceptTalkBackRequest()
        {
            ShowTalkBackTipWindow = false;
            if (_currentTalkBackModel == null)
            {
                return;
            }
            _eventAggregator.GetEvent<ShowTalkBackManageWindowEvent>().Publish(_currentTalkBackModel);
            _eventAggregator.GetEvent<StartTalkBackImmediatelyEvent>().Publish(_currentTalkBackModel);

        }

        private void OnIgnoreTalkBackRequest()
        {
            ShowTalkBackTipWindow = false;
        }

        private void OnShowConfirmAlarm()
        {
            _eventAggregator.GetEvent<ShowConfirmAlarmWindowEvent>().Publish(string.Empty);
        }

        private void OnShowTalkBackWindow()
        {
            // A null payload asks the manage window to open without a specific request.
            _eventAggregator.GetEvent<ShowTalkBackManageWindowEvent>().Publish(null);
        }

        /// <summary>
        /// Repeated Loaded events are ignored, so the start time is set only once and the running
        /// time is never reset.
        /// </summary>
        private void OnLoaded()
        {
            if (_hasLoaded)
            {
                return;
            }
            _hasLoaded = true;
            _startTime = DateTime.Now;
            _runningTimer.Start();
            _popupRemindTimer.Start();
        }

        /// <summary>
        /// Saves the three reminder settings, makes them the new Cancel snapshot, and restarts the
        /// popup timer so the countdown begins again at the new interval. For example, 10 minutes
        /// gives 600000 ms.
        /// </summary>
        private void OnConfirm()
        {
            ShowSetting = false;
            _appSettingService.SetAppSetting("ALARM", "ENABLE_NO_RECORDING_REMIND", EnableNoRecordingRemind ? "1" : "0");
            _appSettingService.SetAppSetting("ALARM", "ENABLE_DISK_ERR_REMIND", EnableDiskErrRemind ? "1" : "0");
            _appSettingService.SetAppSetting("ALARM", "ALARM_POPUP_REMIND_INTERVAL", AlarmPopupRemindInterval.ToString());
            _prevEnableNoRecording = EnableNoRecordingRemind;
            _prevEnableDiskErr = EnableDiskErrRemind;
            _prevAlarmPopupInterval = AlarmPopupRemindInterval;
            _popupRemindTimer.Stop();
            _popupRemindTimer.Interval = AlarmPopupRemindInterval * 60 * 1000;
            _popupRemindTimer.Start();
        }

        /// <summary>
        /// Restores the values confirmed last. Nothing is written to settings and the timer is left
        /// as it is.
        /// </summary>
        private void OnCancel()
        {
            ShowSetting = false;
            EnableNoRecordingRemind = _prevEnableNoRecording;
            EnableDiskErrRemind = _prevEnableDiskErr;
            AlarmPopupRemindInterval = _prevAlarmPopupInterval;
        }

        private void OnSetImportantAlarm()
        {
            ShowSetting = !ShowSetting;
        }

        private void OnTest()
        {
            // Publishes an empty result list, which opens the upload-result window with no
            // entries.
            _eventAggregator.GetEvent<ShowAlarmResultUploadWindowEvent>().Publish(
                new List<AlarmResultUploadData>());
        }

        private void OnShowTotalStatistics()
        {
            _eventAggregator.GetEvent<ShowTotalStatisticsInfoEvent>().Publish(string.Empty);
        }
    }
}
