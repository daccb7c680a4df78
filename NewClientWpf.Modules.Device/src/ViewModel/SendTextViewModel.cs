/*
 * Dialog view model that sends typed text to one or more devices through the network service and
 * records each outcome in a history pane. The dialog's owner fills SelectedDevicesSource, and
 * OnLoaded copies it into a local cache that the vehicle filter rebuilds the visible list from.
 * OnSendText issues one asynchronous SendTextEx per target, passing a 32-byte unmanaged buffer
 * that holds the device id. SendTextCallback receives each result, reads and frees that buffer,
 * and marshals history, input and busy-state changes onto the UI thread. Closing and error tips
 * are raised as aggregator events.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Input;
using NewClientWpf.Apis;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using ServiceLocator = CommonServiceLocator.ServiceLocator;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public class SendTextViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// Static so the delegate handed to native code stays referenced and is not collected while
        /// sends are pending; each new instance overwrites it, and every delegate is also kept in the
        /// list below so earlier ones stay referenced.
        /// </summary>
        private static NetApi.FUNMCMsgCB _sendTextCallback;
        /// <summary>
        /// Only ever grows; it is locked because instances can be built from different threads.
        /// </summary>
        private static readonly List<NetApi.FUNMCMsgCB> _sendTextCallbacks = new List<NetApi.FUNMCMsgCB>();
        /// <summary>
        /// Assigned before InitCommand runs, because the send command captures it; the command is
        /// enabled only while the input text is non-empty.
        /// </summary>
        private readonly Func<bool> _canExecute;
        /// <summary>
        /// Full device list captured in OnLoaded, so that filtering can narrow the visible list and
        /// later restore it.
        /// </summary>
        private readonly List<TtsDevModel> _localCache = new List<TtsDevModel>();
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Reset before each send batch; the first successful result of the batch moves the text
        /// into the history, and later successes only write the user log.
        /// </summary>
        private bool _hasSend;
        private INetworkService _networkService;
        private IUserLogService _userLogService;
        private AppGlobalData _appGlobalData;
        private string _sendText;
        private string _sendTextHistory;
        private bool _showMultiCheck;
        private string _filterVehicle;

        public SendTextViewModel()
        {
            Title = ResourceHelper.FindKey("IssueTextTitle");
            _sendTextCallback = SendTextCallback;
            lock (_sendTextCallbacks)
            {
                _sendTextCallbacks.Add(_sendTextCallback);
            }
            _canExecute = () => !string.IsNullOrEmpty(SendText);
            InitIoc();
            InitCommand();
        }

        public ICommand CloseCommand { get; private set; }

        public DelegateCommand SendTextCommand { get; private set; }

        public ICommand SelectAllCommand { get; private set; }

        public ICommand UnselectAllCommand { get; private set; }

        public ObservableCollection<TtsDevModel> SelectedDevicesSource { get; set; }

        public string SendTextHistory
        {
            get { return _sendTextHistory; }
            set { Set(() => SendTextHistory, ref _sendTextHistory, value); }
        }

        public string SendText
        {
            get { return _sendText; }
            set
            {
                Set(() => SendText, ref _sendText, value);
                // SendTextCommand must already exist here, which the constructor ensures by
                // calling InitCommand before anything assigns SendText.
                SendTextCommand.RaiseCanExecuteChanged();
            }
        }

        public bool ShowMultiCheck
        {
            get { return _showMultiCheck; }
            set { Set(() => ShowMultiCheck, ref _showMultiCheck, value); }
        }

        public string FilterVehicle
        {
            get { return _filterVehicle; }
            set
            {
                // Refilters only when the value actually changed.
                if (Set(() => FilterVehicle, ref _filterVehicle, value))
                {
                    FilterDevs(FilterVehicle);
                }
            }
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel {Message = message});
        }

        /// <summary>
        /// Rebuilds the visible list from the cache, so an empty or null filter restores every
        /// device.
        /// </summary>
        private void FilterDevs(string filterVehi)
        {
            SelectedDevicesSource.Clear();
            if (string.IsNullOrEmpty(filterVehi))
            {
                SelectedDevicesSource.AddRange(_localCache);
            }
            else
            {
                // Case-sensitive substring match on the trimmed filter; for example " bus "
                // matches a device named "bus01" but not one named "BUS01".
                SelectedDevicesSource.AddRange(_localCache.Where(v => v.DevName.Contains(filterVehi.Trim())));
            }
        }

        /// <summary>
        /// Invoked once per device sent to, with pMsg pointing at the result struct and pUsr at the
        /// buffer allocated in OnSendText.
        /// </summary>
        private void SendTextCallback(IntPtr pMsg, IntPtr pUsr)
        {
            // Any result, success or failure, ends the busy state.
            DispatcherHelper.CheckBeginInvokeOnUI(() => { IsBusy = false; });
            var cMsg = pMsg.IntPtrToStruct<GPSMCMsg_S>();
            // The id must be copied out before the buffer is freed on the next line; that buffer
            // is owned here and freed once per callback.
            var cbData = CommonHelper.ReadBytesFromPtr(pUsr, 32);
            Marshal.FreeHGlobal(pUsr);
            var devId = CommonHelper.GetStringFromBytes(cbData);
            // A result of zero means success; any other value is an error code, decoded for the
            // debug log below.
            if (cMsg.nResult == 0)
            {
                // With three devices succeeding, only the first callback appends the timestamp and
                // text and clears the input.
                if (!_hasSend)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        SendTextHistory += DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        SendTextHistory += "\r\n";
                        SendTextHistory += SendText;
                        SendTextHistory += "\r\n";
                        SendText = string.Empty;
                        _eventAggregator.GetEvent<ScrollToEndEvent>().Publish(string.Empty);
                    });
                }
                _hasSend = true;
                _userLogService.WriteLog(UserLogDef.USRLOG_MAIN_TYPE_DEVICE_CTRL, UserLogDef.USRLOG_DEV_CTRL_SUB_TYPE_SEND_TEXT, devId, _appGlobalData.LocalAddr, _appGlobalData.MacAddr, SendText, _appGlobalData.PcLoginUsrName, null);
            }
            else
            {
                // A failure is added to the history only when the id still resolves to a known
                // device, but it is logged either way.
                var dev = DeviceManager.Instance.GetDevice(devId);
                if (dev != null)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        SendTextHistory += DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        SendTextHistory += "\r\n";
                        SendTextHistory = SendTextHistory + "[" + dev.DevName + "]" + ResourceHelper.FindKey("SendTextFailed");
                        SendTextHistory += "\r\n";
                        _eventAggregator.GetEvent<ScrollToEndEvent>().Publish(string.Empty);
                    });
                }
                CommonHelper.LogDebug(string.Format("send text failed,error code({0}),nMsgType({1}),error msg({2})", cMsg.nResult, cMsg.nMsgType, ErrorHelper.GetErrorString(cMsg.nResult, ErrorComponent.COMPONENT_OPERATE)));
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    // A popup tip is shown only for a single-device dialog; with several devices
                    // the per-device history lines report the failures.
                    if (SelectedDevicesSource.Count == 1)
                    {
                        _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                        {
                            Message = ResourceHelper.FindKey("SendTextFailed")
                        });
                    }
                });
            }
        }

        private void InitCommand()
        {
            SendTextCommand = new DelegateCommand(OnSendText, _canExecute);
            CloseCommand = new DelegateCommand(OnClose);
            SelectAllCommand = new DelegateCommand(OnSelectAll);
            UnselectAllCommand = new DelegateCommand(OnUnselectAll);
        }

        private void OnSelectAll()
        {
            SelectedDevicesSource.ToList().ForEach(s =>
            {
                s.IsChecked = true;
            });
        }

        private void OnUnselectAll()
        {
            SelectedDevicesSource.ToList().ForEach(s =>
            {
                s.IsChecked = false;
            });
        }

        /// <summary>
        /// Sends to the checked devices when checkboxes are shown, otherwise to every device in the
        /// visible list.
        /// </summary>
        private void OnSendText()
        {
            if (ShowMultiCheck)
            {
                // With checkboxes shown and none ticked, the send is refused with a tip and IsBusy
                // stays unchanged.
                if (SelectedDevicesSource.Count(d => d.IsChecked) < 1)
                {
                    ShowTip(ResourceHelper.FindKey("SendTtsMultiDevSelectTip"));
                    return;
                }
            }
            IsBusy = true;
            var msg = SendText;
            // Encodes the text with the system default code page and then decodes those bytes as
            // GB2312 before sending.
            var sourceBytes = Encoding.Default.GetBytes(msg);
            msg = Encoding.GetEncoding("gb2312").GetString(sourceBytes);
            _hasSend = false;
            if (ShowMultiCheck)
            {
                SelectedDevicesSource.Where(d => d.IsChecked).ToList().ForEach(dev =>
                {
                    // Allocates one 32-byte buffer per device; SendTextCallback frees it when the
                    // result arrives.
                    var pDevId = Marshal.AllocHGlobal(32);
                    var devIdBytes = Encoding.UTF8.GetBytes(dev.DevId);
                    var tempBt = new byte[32];
                    // An id longer than 32 UTF-8 bytes makes CopyTo throw; shorter ids are
                    // zero-padded to fill the buffer.
                    devIdBytes.CopyTo(tempBt, 0);
                    Marshal.Copy(tempBt, 0, pDevId, tempBt.Length);
                    // Reads the buffer back only to log what the callback will receive.
                    var devId = CommonHelper.GetStringFromBytes(CommonHelper.ReadBytesFromPtr(pDevId, 32));
                    CommonHelper.LogDebug("[devId]" + devId);
                    // Passes the static delegate, which stays referenced while the native side may
                    // still call it.
                    _networkService.SendTextEx(dev.DevId, msg, pDevId, _sendTextCallback);
                    CommonHelper.LogDebug("send tts to device(" + dev.DevName + "),content is:\r\n" + SendText);
                });
            }
            else
            {
                // Same per-device steps as above, applied to the whole visible list; with a filter
                // active, only the matching devices receive the text.
                SelectedDevicesSource.ToList().ForEach(dev =>
                {
                    var pDevId = Marshal.AllocHGlobal(32);
                    var devIdBytes = Encoding.UTF8.GetBytes(dev.DevId);
                    var tempBt = new byte[32];
                    devIdBytes.CopyTo(tempBt, 0);
                    Marshal.Copy(tempBt, 0, pDevId, tempBt.Length);
                    var devId = CommonHelper.GetStringFromBytes(CommonHelper.ReadBytesFromPtr(pDevId, 32));
                    CommonHelper.LogDebug("[devId]" + devId);
                    _networkService.SendTextEx(dev.DevId, msg, pDevId, _sendTextCallback);
                    CommonHelper.LogDebug("send tts to device(" + dev.DevName + "),content is:\r\n" + SendText);
                });
            }
        }

        /// <summary>
        /// Clears the busy state so the dialog is not left busy if it is closed before results
        /// arrive.
        /// </summary>
        private void OnClose()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => { IsBusy = false; });
            _eventAggregator.GetEvent<CloseSendTextWindowEvent>().Publish(string.Empty);
        }

        private void InitIoc()
        {
            _networkService = ServiceLocator.Current.GetInstance<INetworkService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _userLogService = ServiceLocator.Current.GetInstance<IUserLogService>();
            _appGlobalData = ServiceLocator.Current.GetInstance<AppGlobalData>();
        }

        /// <summary>
        /// SelectedDevicesSource must be set before this runs.
        /// </summary>
        public override void OnLoaded()
        {
            // For example, with three devices checkboxes appear and only checked ones are sent to;
            // with a single device it is sent to directly.
            ShowMultiCheck = SelectedDevicesSource.Count > 1;
            _localCache.AddRange(SelectedDevicesSource);
        }
    }
}
