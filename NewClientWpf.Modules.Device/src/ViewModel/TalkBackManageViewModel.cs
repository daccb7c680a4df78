/*
 * Runs a talkback dialog that keeps a list of devices asking to talk and drives one native
 * talkback session at a time. Trigger events, and any model passed to the constructor, add or
 * refresh list entries on the UI thread, and stop events remove them. A device can be answered by
 * a command, by its entry's OnTalkBack delegate, by the one-second automatic answer, or by
 * StartTalkBackImmediatelyEvent; each path records it as the current device and calls
 * StartTalkback. StartTalkback opens a session only while _talkbackHandle is 0. The native
 * callback updates the status and ends the session through StopTalkBack, which clears the handle
 * on the UI thread.
 */
using static NewClientWpf.Apis.MediaNetLIB;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Events;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public class TalkBackManageViewModel : BaseDialogViewModel
    {
        #region Constructor
        public TalkBackManageViewModel(TalkBackNotifyModel model)
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _mediaNetService = ServiceLocator.Current.GetInstance<IMediaNetService>();
            TalkBackDevices = new ObservableCollection<TalkBackViewModel>();
            IsBusy = true;
            AudioIcon = ResourceHelper.FindKey("audio_normal");
            Title = ResourceHelper.FindKey("TalkBackManagement");
            // Stored in a static field so the delegate handed to native code stays reachable while
            // it is registered; each new instance replaces it.
            _talkbackCallback = TalkbackCallback;
            if (model != null)
            {
                // Handled before the commands and subscriptions are set up; the list change is
                // marshalled to the UI thread, and an AutoStart model also schedules the delayed
                // answer.
                OnReceivedIo3TriggerTalkBack(model);
            }
            InitCommand();
            Subscribe();
        }
        #endregion

        #region Private Members
        private static FUNRealMsgCB _talkbackCallback;
        private readonly IEventAggregator _eventAggregator;
        private readonly IMediaNetService _mediaNetService;
        /// <summary>
        /// Zero means no session is open. StartTalkback, StopTalkBack and TalkbackCallback all
        /// branch on this, and it is reset to 0 only after the session is closed.
        /// </summary>
        private int _talkbackHandle;
        /// <summary>
        /// Id of the device the dialog is talking to or requesting, compared with incoming models
        /// to skip repeat requests and to decide whether hanging up must stop the session.
        /// </summary>
        private string _currentDevId;
        #endregion

        #region Properties       
        public ObservableCollection<TalkBackViewModel> TalkBackDevices { get; private set; }

        private bool _isTalkingBack;
        public bool IsTalkingBack
        {
            get { return _isTalkingBack; }
            set
            {
                Set(() => IsTalkingBack, ref _isTalkingBack, value);
                // The icon always follows the flag, so any path that changes IsTalkingBack also
                // switches between the open and normal audio icons.
                AudioIcon = IsTalkingBack ? ResourceHelper.FindKey("audio_open") : ResourceHelper.FindKey("audio_normal");
            }
        }

        private string _audioIcon;
        public string AudioIcon
        {
            get { return _audioIcon; }
            set
            {
                Set<string>(() => AudioIcon, ref _audioIcon, value);
            }
        }

        private string _currentDevice;
        public string CurrentDevice
        {
            get { return _currentDevice; }
            set { Set<string>(() => CurrentDevice, ref _currentDevice, value); }
        }

        private string _talkBackStatusTip;
        public string TalkBackStatusTip
        {
            get { return _talkBackStatusTip; }
            set { Set<string>(() => TalkBackStatusTip, ref _talkBackStatusTip, value); }
        }
        #endregion

        #region Commands       
        public ICommand AnswerCommand { get; private set; }

        public ICommand HangUpCommand { get; private set; }

        public ICommand ShowDeviceInMapCommand { get; private set; }

        public ICommand LoadCommand { get; private set; }

        public ICommand StopTalkBackCommand { get; private set; }
        #endregion

        #region Init
        public override void OnLoaded()
        {
        }

        /// <summary>
        /// Waits one second on a worker thread and then answers on the UI thread, so the entry
        /// queued by OnReceivedIo3TriggerTalkBack is normally in the list by then.
        /// </summary>
        private void DoTalkBack()
        {
            Task.Factory.StartNew(() =>
            {
                System.Threading.Thread.Sleep(1000);
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    // Answers only when exactly one unresolved device is waiting: with two pending
                    // requests, or when the single entry was already handled, nothing starts.
                    if (TalkBackDevices != null && TalkBackDevices.Count == 1 && TalkBackDevices[0].IsNotResolved)
                    {
                        OnAnswer(TalkBackDevices[0]);
                    }
                });
            });
        }

        private void InitCommand()
        {
            AnswerCommand = new DelegateCommand<TalkBackViewModel>(OnAnswer);
            HangUpCommand = new DelegateCommand<TalkBackViewModel>(OnHangUp);
            StopTalkBackCommand = new DelegateCommand(OnStopTalkBack);
            ShowDeviceInMapCommand = new DelegateCommand<TalkBackViewModel>(OnShowDeviceInMap);
            LoadCommand = new DelegateCommand(OnLoaded);
        }

        private void Subscribe()
        {
            // The trigger handlers run on background threads and marshal their own list changes to
            // the UI thread; the immediate-start and theme handlers already run on the UI thread.
            _eventAggregator.GetEvent<NotifyIo3TriggerTalkBackEvent>().Subscribe(OnReceivedIo3TriggerTalkBack, ThreadOption.BackgroundThread);
            _eventAggregator.GetEvent<NotifyIo3TriggerTalkBackStopEvent>().Subscribe(OnReceivedIo3TriggerTalkBackEnd, ThreadOption.BackgroundThread);
            _eventAggregator.GetEvent<StartTalkBackImmediatelyEvent>().Subscribe(OnStartTalkBackImmediately, ThreadOption.UIThread);
            _eventAggregator.GetEvent<ThemeChangedEvent>().Subscribe(OnChangedTheme, ThreadOption.UIThread);
            _eventAggregator.GetEvent<StartTalkBackLinkEvent>().Subscribe(x =>
            {
                Title = ResourceHelper.FindKey("TalkBackLinkAlarm");
            }, ThreadOption.UIThread);
        }

        /// <summary>
        /// Same flow as OnAnswer, but driven by an event model rather than a list entry, so the
        /// matching entry is looked up by DevId. It is always located on the map, even when the
        /// device is not in the list or the start fails.
        /// </summary>
        private void OnStartTalkBackImmediately(TalkBackNotifyModel model)
        {
            if (model == null) return;
            // A repeated request for the device that is already talking is ignored, so the open
            // session is not reopened.
            if (_currentDevId == model.DevId && IsTalkingBack)
                return;
            var prevDevId = _currentDevId;
            var prevDevice = CurrentDevice;
            var prevTip = TalkBackStatusTip;
            _currentDevId = model.DevId;
            CurrentDevice = model.DevName;
            TalkBackStatusTip = ResourceHelper.FindKey("AudioDevRequesting");
            // Set before starting so the status shows "requesting" during the attempt, and reset
            // if the start fails while no other session is open.
            IsTalkingBack = true;
            if (StartTalkback(model.DevId) != 0)
            {
                _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                {
                    Message = ResourceHelper.FindKey("TalkbackOpenErr"),
                    ShowConfirm = true
                });
                // A nonzero handle here means another device's session is still open and
                // StartTalkback refused. The previous device and tip are restored and
                // IsTalkingBack stays true; otherwise the dialog returns to idle.
                if (_talkbackHandle != 0)
                {
                    _currentDevId = prevDevId;
                    CurrentDevice = prevDevice;
                    TalkBackStatusTip = prevTip;
                }
                else
                {
                    TalkBackStatusTip = string.Empty;
                    IsTalkingBack = false;
                }
            }
            else
            {
                lock (TalkBackDevices)
                {
                    var device = TalkBackDevices.FirstOrDefault(t => t.DevId == model.DevId);
                    if (device != null)
                        device.IsNotResolved = false;
                }
            }

            lock (TalkBackDevices)
            {
                var device = TalkBackDevices.FirstOrDefault(t => t.DevId == model.DevId);
                OnShowDeviceInMap(device);
                if (device != null)
                    device.IsNotResolved = false;
            }
        }

        /// <summary>
        /// Returns 0 when a new session has started and 1 when one is already open or the start
        /// failed. The calls run in order: open, register the callback, set the codec, start. A
        /// failed start closes the handle and sets it back to 0, so the next attempt can open
        /// again.
        /// </summary>
        private int StartTalkback(string devId)
        {
            if (_talkbackHandle == 0)
            {
                _mediaNetService.TBOpenTalkback(devId, 0, 0, ref _talkbackHandle);
                _mediaNetService.TBSetTalkbackMsgCallBack(_talkbackHandle, this.GetHandle(), _talkbackCallback);
                var audioCodeType = GetDevAudioCodecType(devId);
                _mediaNetService.TBSetTalkbackAudioCodec(_talkbackHandle, audioCodeType);
                if (_mediaNetService.TBStartTalkback(_talkbackHandle) != 0)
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
        /// 对讲回调
        /// </summary>
        /// <param name="nMsg"></param>
        /// <param name="pUsr"></param>
        private void TalkbackCallback(int nMsg, IntPtr pUsr)
        {
            // Called from the native side, so every UI change is posted to the dispatcher. While
            // no handle is stored, any message only shows the requesting status.
            if (_talkbackHandle != 0)
            {
                if (nMsg == 0)  //开始
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        TalkBackStatusTip = ResourceHelper.FindKey("Talkbacking");
                    });
                }

                if (-13 == nMsg || -14 == nMsg)  //-13和-14对讲结束
                {
                    // StopTalkBack is queued first. The device lookup that follows uses
                    // _currentDevId; if the id is not a known device, the method returns before
                    // the tip, the log entry and the status text.
                    DispatcherHelper.CheckBeginInvokeOnUI(StopTalkBack);
                    var device = DeviceManager.Instance.GetDevice(_currentDevId);
                    if (device == null) return;
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                    {
                        Message = device.DevName + ":" + ResourceHelper.FindKey("DevStopTalkback")
                    });
                    _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel
                    {
                        EventTime = DateTime.Now,
                        EventContent = device.DevName + ":" + ResourceHelper.FindKey("DevStopTalkback")
                    });
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        // Queued after StopTalkBack, which clears the tip, so the end-of-talk
                        // message is the one left on screen.
                        TalkBackStatusTip = ResourceHelper.FindKey("DevStopTalkback");
                    });
                }
            }
            else
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    TalkBackStatusTip = ResourceHelper.FindKey("AudioDevRequesting");
                });
            }
        }

        /// <summary>
        /// Does nothing when no session is open. Otherwise it stops and closes the handle, resets
        /// the flag and tip, and zeroes the handle, all in one UI-thread action.
        /// </summary>
        private void StopTalkBack()
        {
            if (_talkbackHandle != 0)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    _mediaNetService.TBStopTalkback(_talkbackHandle);
                    _mediaNetService.TBCloseTalkback(_talkbackHandle);
                    IsTalkingBack = false;
                    TalkBackStatusTip = string.Empty;
                    _talkbackHandle = 0;
                });
            }
        }

        /// <summary>
        /// Returns 10 for devices flagged IsJtDev and 1 for every other device, including ids
        /// DeviceManager does not know.
        /// </summary>
        private int GetDevAudioCodecType(string devId)
        {
            var device = DeviceManager.Instance.GetDevice(devId);
            if (device == null)
            {
                return 1;
            }

            if (device.IsJtDev)
            {
                return 10;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Raising the entry's OnTalkBack with false reaches DoTalkBalk and OnHangUp, which removes
        /// the entry and stops the session if it is the current device. The later Remove then finds
        /// nothing and returns false.
        /// </summary>
        private void OnReceivedIo3TriggerTalkBackEnd(TalkBackNotifyModel model)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                lock (this)
                {
                    var viewModel = TalkBackDevices.FirstOrDefault(t => t.DevId == model.DevId);
                    if (viewModel != null)
                    {
                        viewModel.Latitude = model.Latitude;
                        viewModel.Longitude = model.Longitude;
                        viewModel.AlarmTime = model.AlarmTime;
                        viewModel.IsNotResolved = true;
                        viewModel.OnTalkBack(model.DevId, false);
                        TalkBackDevices.Remove(viewModel);
                    }
                }
            });
        }

        /// <summary>
        /// An existing entry for the device is refreshed and marked unresolved again instead of
        /// being duplicated. New entries go to the top and get DoTalkBalk as their OnTalkBack
        /// handler.
        /// </summary>
        private void OnReceivedIo3TriggerTalkBack(TalkBackNotifyModel model)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                lock (this)
                {
                    var viewModel = TalkBackDevices.FirstOrDefault(t => t.DevId == model.DevId);
                    if (viewModel != null)
                    {
                        viewModel.Latitude = model.Latitude;
                        viewModel.Longitude = model.Longitude;
                        viewModel.AlarmTime = model.AlarmTime;
                        viewModel.IsNotResolved = true;
                    }
                    else
                    {
                        var vm = new TalkBackViewModel
                        {
                            DevId = model.DevId,
                            DevName = model.DevName,
                            Latitude = model.Latitude,
                            Longitude = model.Longitude,
                            AlarmTime = model.AlarmTime
                        };
                        vm.OnTalkBack += DoTalkBalk;
                        TalkBackDevices.Insert(0, vm);
                    }
                }
            });
            // Checked outside the queued block, so the one-second delay in DoTalkBack starts at
            // once while the insertion waits for the UI thread.
            if (model.AutoStart)
            {
                DoTalkBack();
            }
        }

        /// <summary>
        /// 联动处警直接弹出对讲没有处理按钮，借用对讲按钮的函数来完成
        /// </summary>
        /// <param name="devId"></param>
        /// <param name="Open">true 为对讲，false 为挂断</param>
        private void DoTalkBalk(string devId, bool Open)
        {
            var device = TalkBackDevices.FirstOrDefault(x => x.DevId == devId);
            if (Open)
            {
                OnAnswer(device);
            }
            else
            {
                if (device != null)
                    OnHangUp(device);
            }
        }
        private void OnChangedTheme(int theme)
        {
            AudioIcon = IsTalkingBack ? ResourceHelper.FindKey("audio_open") : ResourceHelper.FindKey("audio_normal");
        }

        #endregion
        #region Command Methods

        /// <summary>
        /// Removes the entry whether or not it is talking; the session is stopped and the current
        /// device cleared only when this entry is the current device.
        /// </summary>
        private void OnHangUp(TalkBackViewModel model)
        {
            if (model == null) return;
            lock (TalkBackDevices)
            {
                TalkBackDevices.Remove(model);
                if (_currentDevId == model.DevId)
                {
                    StopTalkBack();
                    _currentDevId = string.Empty;
                    CurrentDevice = string.Empty;
                }
            }
        }

        /// <summary>
        /// The entry is marked resolved before anything else, so it leaves the auto-answer check
        /// even if starting fails. For example, while A is talking, answering B makes StartTalkback
        /// return 1: an error tip is shown, A's id, name and tip are restored, and IsTalkingBack
        /// stays true.
        /// </summary>
        private void OnAnswer(TalkBackViewModel model)
        {
            if (model == null) return;
            model.IsNotResolved = false;
            if (_currentDevId == model.DevId && IsTalkingBack)
                return;
            var prevDevId = _currentDevId;
            var prevDevice = CurrentDevice;
            var prevTip = TalkBackStatusTip;
            _currentDevId = model.DevId;
            CurrentDevice = model.DevName;
            TalkBackStatusTip = ResourceHelper.FindKey("AudioDevRequesting");
            IsTalkingBack = true;
            if (StartTalkback(model.DevId) != 0)
            {
                _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                {
                    Message = ResourceHelper.FindKey("TalkbackOpenErr"),
                    ShowConfirm = true
                });
                if (_talkbackHandle != 0)
                {
                    _currentDevId = prevDevId;
                    CurrentDevice = prevDevice;
                    TalkBackStatusTip = prevTip;
                }
                else
                {
                    TalkBackStatusTip = string.Empty;
                    IsTalkingBack = false;
                }
            }
            else
            {
                model.IsNotResolved = false;
            }
            // The device is located on the map whether or not the session started.
            OnShowDeviceInMap(model);
        }

        private void OnShowDeviceInMap(TalkBackViewModel model)
        {
            if (model == null) return;
            _eventAggregator.GetEvent<LocateTalkBackDeviceInMapEvent>().Publish(model);
        }

        /// <summary>
        /// Ends the session but leaves the current device id and the list entry in place.
        /// </summary>
        private void OnStopTalkBack()
        {
            StopTalkBack();
        }
        #endregion
    }
}
