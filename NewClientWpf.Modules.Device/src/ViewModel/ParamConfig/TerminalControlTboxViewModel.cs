using CommonServiceLocator;
using NewClientWpf.Apis;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    /// <summary>
    /// Terminal control of a T-BOX device (device types 13 and 14): sends the chosen control
    /// command (TBoxCmdType.VehiControl) and lists the device's answers while the window is open.
    /// </summary>
    public class TerminalControlTboxViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// Control command ids of the GB/T 32960 terminals (device type 14): remote upgrade,
        /// shutdown, reset, factory settings, link disconnection and alarm. The GB 17691 terminals
        /// (device type 13) use the command ids of Tbox17691ParamIds.
        /// </summary>
        private const int Upgrade32960 = 0x01;
        private const int ShutDown32960 = 0x02;
        private const int Reset32960 = 0x03;
        private const int Default32960 = 0x04;
        private const int Disconnect32960 = 0x05;
        private const int Alarm32960 = 0x06;

        private readonly string _devId;
        private readonly DeviceModel _device;
        private readonly IEventAggregator _eventAggregator;
        private readonly INetworkService _networkService;
        private readonly SubscriptionToken _token;

        /// <summary>
        /// Kept referenced while the native side may call it.
        /// </summary>
        private readonly NetApi.FUNDownStatusCB _downStatusCb;
        private int _downHandle;
        private string _sentCommand;
        private KeyValueModel _selectedCommand;

        public TerminalControlTboxViewModel(string devId)
        {
            _devId = devId;
            _device = DeviceManager.Instance.GetDevice(devId);
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _networkService = ServiceLocator.Current.GetInstance<INetworkService>();
            _downStatusCb = OnDownStatus;
            Title = $"{ResourceHelper.FindKey("TerminalControlTboxTitle")}-{_device?.DevName ?? devId}";
            Commands = _device?.DevType == (int)DeviceType.EnumDeviceType.TDA
                ? new List<KeyValueModel>
                {
                    Command("TboxCtrlUpgrade", Upgrade32960),
                    Command("TboxCtrlShutDown", ShutDown32960),
                    Command("TboxCtrlReset", Reset32960),
                    Command("TboxCtrlDefault", Default32960),
                    Command("TboxCtrlDisconnect", Disconnect32960),
                    Command("TboxCtrlAlarm", Alarm32960)
                }
                : new List<KeyValueModel>
                {
                    Command("TboxCtrlReset", Tbox17691ParamIds.Reset),
                    Command("TboxCtrlShutDown", Tbox17691ParamIds.ShutDown),
                    Command("TboxCtrlSleep", Tbox17691ParamIds.Sleep),
                    Command("TboxCtrlDefault", Tbox17691ParamIds.Default)
                };
            SelectedCommand = Commands[0];
            SendCommand = new DelegateCommand(OnSend);
            _token = _eventAggregator.GetEvent<ReceivedTboxParamsEvent>().Subscribe(OnReceived, ThreadOption.UIThread);
        }

        public List<KeyValueModel> Commands { get; }

        public KeyValueModel SelectedCommand
        {
            get { return _selectedCommand; }
            set
            {
                Set(() => SelectedCommand, ref _selectedCommand, value);
                RaisePropertyChanged(() => IsUpgrade);
                RaisePropertyChanged(() => IsAlarm);
            }
        }

        /// <summary>
        /// The remote upgrade command is chosen; it carries Upgrade.
        /// </summary>
        public bool IsUpgrade => _device?.DevType == (int)DeviceType.EnumDeviceType.TDA && SelectedCommand?.Value == Upgrade32960.ToString();

        /// <summary>
        /// The alarm command is chosen; it carries Alarm.
        /// </summary>
        public bool IsAlarm => _device?.DevType == (int)DeviceType.EnumDeviceType.TDA && SelectedCommand?.Value == Alarm32960.ToString();

        public UpgradeParam Upgrade { get; } = new UpgradeParam();

        /// <summary>
        /// Upgrade.SvrPort is a field, which a view cannot bind.
        /// </summary>
        public int UpgradeSvrPort
        {
            get { return Upgrade.SvrPort; }
            set { Upgrade.SvrPort = value; }
        }

        public AlarmParam Alarm { get; } = new AlarmParam();

        /// <summary>
        /// The results, newest first.
        /// </summary>
        public ObservableCollection<string> Results { get; } = new ObservableCollection<string>();

        public ICommand SendCommand { get; }

        private static KeyValueModel Command(string key, int id)
        {
            return new KeyValueModel { Name = ResourceHelper.FindKey(key) ?? key, Value = id.ToString() };
        }

        /// <summary>
        /// Builds the control request and sends it as a JSON request to the device; the device's
        /// answer comes back as a T-BOX common response to the control command.
        /// </summary>
        private void OnSend()
        {
            if (SelectedCommand == null)
            {
                return;
            }
            var request = new TerminalControlTboxModel
            {
                CmdType = TBoxCmdType.VehiControl,
                UniqueNO = Guid.NewGuid().ToString("N"),
                Protocol = _device?.ProtocolType ?? 0,
                DevIDNO = _devId,
                CtrlTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                CtrlCmdID = int.Parse(SelectedCommand.Value),
                CtrlCmdParam = IsUpgrade ? Upgrade : IsAlarm ? (object)Alarm : null
            };
            var json = JsonConvert.SerializeObject(request);
            CommonHelper.LogDebug("T-BOX control request: " + json);

            CloseDown();
            _sentCommand = SelectedCommand.Name;
            if (_networkService.NETCLIENT_JsonOpenDown(ref _downHandle, (int)NetMediaType.NET_HS_MEDIA_TYPE_CMD, TBoxCmdType.VehiControl, TBoxCmdType.CommonResponse) != 0)
            {
                _downHandle = 0;
                AddResult(false);
                return;
            }
            _networkService.NETCLIENT_JsonRegDownCB(_downHandle, this.GetHandle(), _downStatusCb);
            _networkService.NETCLIENT_JsonSetDownReq(_downHandle, json, json.Length);
            if (_networkService.NETCLIENT_JsonStartDown(_downHandle) != 0)
            {
                CloseDown();
                AddResult(false);
            }
        }

        /// <summary>
        /// The request could not be delivered, or its exchange ended.
        /// </summary>
        private void OnDownStatus(int nType, IntPtr pData, IntPtr pUsr)
        {
            if (nType != (int)NetApi.NETCLIENT_DownStatus.NETCLIENT_DOWN_STATUS_FAILED && nType != (int)NetApi.NETCLIENT_DownStatus.NETCLIENT_DOWN_STATUS_OVER)
            {
                return;
            }
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                CloseDown();
                if (nType == (int)NetApi.NETCLIENT_DownStatus.NETCLIENT_DOWN_STATUS_FAILED)
                {
                    AddResult(false);
                }
            });
        }

        /// <summary>
        /// The device's answer to a control command: result 0 is success.
        /// </summary>
        private void OnReceived(ReceivedTboxParamEventParam param)
        {
            if (param == null || param.DevId != _devId || param.CmdType != TBoxCmdType.CommonResponse || param.SrcCmdType != TBoxCmdType.VehiControl)
            {
                return;
            }
            AddResult(param.Result == 0);
        }

        private void AddResult(bool success)
        {
            Results.Insert(0, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {_sentCommand} {ResourceHelper.FindKey(success ? "Success" : "Failed")}");
        }

        private void CloseDown()
        {
            if (_downHandle == 0)
            {
                return;
            }
            _networkService.NETCLIENT_JsonStopDown(_downHandle);
            _networkService.NETCLIENT_JsonCloseDown(_downHandle);
            _downHandle = 0;
        }

        public override void OnUnloaded()
        {
            _eventAggregator.GetEvent<ReceivedTboxParamsEvent>().Unsubscribe(_token);
            CloseDown();
        }
    }
}
