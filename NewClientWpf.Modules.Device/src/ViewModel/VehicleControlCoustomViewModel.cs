/*
 * Sends one of two control requests to the device given to the constructor and shows the result.
 * OnSend disables sending; SendDevCommad then opens a JSON download handle, registers
 * OnDownStatusCb, serializes a request built from the selected entry and starts it. The native
 * callback reports timeout or completion, which sets the tip, re-enables sending and releases the
 * handle on a worker task through ReleaseDownJsonInfo. _jsonDownHandle is shared by the send path,
 * the callback path and the release.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using NewClientWpf.Infrastructure;
using Prism.Events;
using Prism.Commands;
using NewClientWpf.Infrastructure.Interfaces;
using System.Runtime.InteropServices;
using NewClientWpf.Data;
using NewClientWpf.Util;
using CommonServiceLocator;
using static NewClientWpf.Apis.NetApi;
using NewClientWpf.Util.Extensions;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public class VehicleControlCoustomViewModel : BaseDialogViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private INetworkService _networkService;
        /// <summary>
        /// Zero means no download handle is open; ReleaseDownJsonInfo checks this before closing
        /// and sets it back to 0.
        /// </summary>
        private int _jsonDownHandle;
        /// <summary>
        /// Kept in a field so the delegate registered with native code stays reachable as long as
        /// this instance does.
        /// </summary>
        private readonly FUNDownStatusCB _funDownStatusCb;

        private string currDevId;
        #region Constructor
        /// <summary>
        /// ctor.
        /// </summary>
        public VehicleControlCoustomViewModel(string devId)
        {
            currDevId = devId;
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _networkService = ServiceLocator.Current.GetInstance<INetworkService>();
            _funDownStatusCb = OnDownStatusCb;
            InitCommand();
            InitData();
            Subscribe();
        }
        #endregion
        #region Properies
        private KeyValueModel _selectType;
        public KeyValueModel SelectType
        {
            get { return _selectType; }
            set
            {
                base.Set<KeyValueModel>(() => SelectType, ref _selectType, value);
            }
        }

        private bool _canSend;
        public bool CanSend
        {
            get { return _canSend; }
            set
            {
                base.Set<bool>(() => CanSend, ref _canSend, value);
            }
        }

        private string _TipMsg;
        public string TipMsg
        {
            get { return _TipMsg; }
            set
            {
                base.Set<string>(() => TipMsg, ref _TipMsg, value);
            }
        }
        /// <summary>
        /// 设备控制数据源
        /// </summary>
        private void InitData()
        {
            CtronlDataSource = new ObservableCollection<KeyValueModel>();
            CtronlDataSource.Add(new KeyValueModel
            {
                Name = ResourceHelper.FindKey("Unlock"),
                Value = "1"
            });
            CtronlDataSource.Add(new KeyValueModel
            {
                Name = ResourceHelper.FindKey("SearchingForMotorcycles"),
                Value = "2"
            });
            // The dialog starts with the first entry selected and sending enabled.
            SelectType = CtronlDataSource[0];
            CanSend = true;
        }

        public ObservableCollection<KeyValueModel> CtronlDataSource { get; set; }
        #endregion
        #region Commands
        /// <summary>
        /// 发送
        /// </summary>
        public ICommand SendCommand { get; private set; }
        #endregion
        #region Init

        public ICommand LoadCommand { get; private set; }
        private void InitCommand()
        {
            SendCommand = new DelegateCommand(OnSend);
            LoadCommand = new DelegateCommand(OnLoad);
        }

        #endregion
        #region Event Subscribe
        private void Subscribe()
        {
        }
        #endregion
        #region Methods
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = message
            });
        }
        private void SendDevCommad()
        {
            // If the handle cannot be opened, the failure is shown and sending is re-enabled;
            // nothing else runs.
            if(_networkService.NETCLIENT_JsonOpenDown(ref _jsonDownHandle, (int)NetMediaType.NET_HS_MEDIA_TYPE_CMD, 114, 115) != 0)
            {
                SendResult(false);
                return;
            }
            _networkService.NETCLIENT_JsonRegDownCB(_jsonDownHandle, this.GetHandle(), _funDownStatusCb);
            // SubMsgType is the selected entry's Value, and OptType is 1 only for the first entry.
            // Selecting the second entry sends SubMsgType 2 with OptType 0; the first sends 1 and
            // 1.
            var cmd = JsonConvert.SerializeObject(new JsonRequestExModel() {
                DevId = currDevId,
                SubMsgType = Convert.ToInt32(SelectType.Value),
                Data = new JsonRequestData
                {
                    OptType = SelectType == CtronlDataSource[0] ? 1 : 0
                }
            });
            _networkService.NETCLIENT_JsonSetDownReq(_jsonDownHandle, cmd, cmd.Length);
            var result = _networkService.NETCLIENT_JsonStartDown(_jsonDownHandle);
            // A successful start shows the success tip but leaves CanSend false and the handle
            // open until the callback reports timeout or completion.
            if (result == 0)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() => TipMsg = ResourceHelper.FindKey("SendSuccess"));
                return;
            }
            else
            {
                SendResult(false);
                ReleaseDownJsonInfo();
            }
        }

        /// <summary>
        /// Invoked by the network layer with a message type, and each type is logged. For type 1,
        /// the struct-sized bytes at pData are copied into a fresh unmanaged buffer, read as
        /// GPSDeviceStatus_S, and the buffer is freed in the finally block even if the lookup
        /// throws.
        /// </summary>
        private void OnDownStatusCb(int nType, IntPtr pData, IntPtr pUsr)
        {
            CommonHelper.Info($"[OnDownStatusCb] nMsgType={nType}");
            if (1 == nType)
            {
                int size = Marshal.SizeOf(typeof(GPSDeviceStatus_S));
                byte[] tbuf = new byte[size];

                Marshal.Copy(pData, tbuf, 0, size);
                IntPtr strBuffer = Marshal.AllocHGlobal(size);

                Marshal.Copy(tbuf, 0, strBuffer, size);
                var realInfo = strBuffer.IntPtrToStruct<GPSDeviceStatus_S>();
                try
                {
                    var device = DeviceManager.Instance.GetDevice(currDevId);
                }
                finally
                {
                    Marshal.FreeHGlobal(strBuffer);
                }
            }
            else if (2 == nType) //超时
            {
                // A timeout counts as a failed send and also frees the handle, so a later send
                // opens a new one.
                SendResult(false);
                ReleaseDownJsonInfo();
            }
            else if (3 == nType) //文件下载完成通知
            {
                SendResult(true);
                ReleaseDownJsonInfo();
            }
        }

        /// <summary>
        /// Marshals to the UI thread because it is also reached from the native callback thread;
        /// every outcome re-enables the send button.
        /// </summary>
        private void SendResult(bool isSuccess)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                TipMsg = isSuccess ? ResourceHelper.FindKey("SendSuccess") : ResourceHelper.FindKey("SendFail");
                CanSend = true;
            });         
        }

        /// <summary>
        /// Runs on a worker task. The callback is unregistered first, then the download is stopped
        /// and closed, and the handle is zeroed so a repeated release skips the calls.
        /// </summary>
        private void ReleaseDownJsonInfo()
        {
            Task.Run(() =>
            {
                if (_jsonDownHandle != 0)
                {
                    _networkService.NETCLIENT_JsonRegDownCB(_jsonDownHandle, this.GetHandle(), null);
                    _networkService.NETCLIENT_JsonStopDown(_jsonDownHandle);
                    _networkService.NETCLIENT_JsonCloseDown(_jsonDownHandle);
                    _jsonDownHandle = 0;
                }
            });           
        }
        #endregion
        #region Command Methods
        private void OnSend()
        {
            CanSend = false;
            SendDevCommad();
        }

        private void OnLoad()
        {
        }
        #endregion

        public override void OnUnloaded()
        {
            base.OnUnloaded();
        }
    }

    public class LockState
    {
        public const int Locked = 0;
        public const int UnLocked = 1;
    }

    public class SearchMotorcycle
    {
        public const int Search = 0;
    }

}
