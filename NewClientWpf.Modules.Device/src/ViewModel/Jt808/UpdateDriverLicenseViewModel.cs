/*
 * Dialog view model that sends a driver-picture update notice to one or more JT808 devices checked
 * in a vehicle tree. The constructor gets the event aggregator and the JT808 net service from the
 * service locator. It builds a tree limited to online JT devices, preselects the given device
 * name, and only then creates the commands. Confirm stays disabled until both the licence number
 * and the photo URL hold text. Running it builds a request, sends it through WebSocketRequest and
 * reports the outcome as a tip event, closing the dialog only on success.
 */
using System;
using System.Linq;
using System.Windows;
using NewClientWpf.Controls;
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
using Prism.Mef.Modularity;
using Prism.Modularity;
using CommonServiceLocator;
using Prism.Regions;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    public class UpdateDriverLicenseViewModel : BaseDialogViewModel
    {
        #region 字段

        private readonly string _devId;
        private readonly string _devName;
        private readonly IJt808NetService _jt808NetService;
        private readonly IEventAggregator _eventAggregator;
        private string _driverLicenseNum;
        private DateTime _updateVersion;
        private string _photoDownloadUrl;

        #endregion

        #region 构造函数

        public UpdateDriverLicenseViewModel(string devId, string devName)
        {
            _devId = devId;
            _devName = devName;
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            // Defaults the version to the moment the dialog opens; OnConfirm formats it as
            // yyyy-MM-dd HH:mm:ss on a 24-hour clock, so 3:05:09 PM is sent as 15:05:09.
            UpdateVersion = DateTime.Now;
            Title = ResourceHelper.FindKey("UpdateDriverLicense");
            VehicleTreeVm = new VehicleTreeViewModel
            {
                IsSupportSearch = true,
                IsSupportCheck = true,
                ShowChannels = false,
                IsOnlyShowOnline = true,
                IsJtDevOnly = true
            };
            // Preselection in the tree uses the device name passed in, not the id.
            VehicleTreeVm.DefSelectDev = devName;

            // The commands exist only from here on; until then the ?. in the setters skips
            // RaiseCanExecuteChanged.
            InitCommand();
        }

        #endregion

        #region 属性

        public VehicleTreeViewModel VehicleTreeVm { get; }


        public DelegateCommand ConfirmCommand { get; set; }

        public System.Windows.Input.ICommand CancelCommand { get; set; }


        public string DriverLicenseNum
        {
            get => _driverLicenseNum;
            set
            {
                Set(() => DriverLicenseNum, ref _driverLicenseNum, value);
                // Re-queries CanExecute so Confirm enables as soon as both required fields hold
                // text.
                ConfirmCommand?.RaiseCanExecuteChanged();
            }
        }

        public DateTime UpdateVersion
        {
            get => _updateVersion;
            // No re-query here because CanExecute does not look at the version.
            set => Set(() => UpdateVersion, ref _updateVersion, value);
        }

        public string PhotoDownloadUrl
        {
            get => _photoDownloadUrl;
            set
            {
                Set(() => PhotoDownloadUrl, ref _photoDownloadUrl, value);
                ConfirmCommand?.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region 命令

        private void InitCommand()
        {
            ConfirmCommand = new DelegateCommand(OnConfirm, CanExecute);
            CancelCommand = new DelegateCommand(OnCancel);
        }

        private bool CanExecute()
        {
            // IsNullOrEmpty rejects only null and "", so a value made of spaces still enables
            // Confirm.
            return !string.IsNullOrEmpty(DriverLicenseNum) &&
                   !string.IsNullOrEmpty(PhotoDownloadUrl);
        }

        private void ShowTip(string message)
        {
            // Tips go out as a ShowTipEvent carrying a TipWindowViewModel, and whichever
            // subscriber handles that event shows the message.
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = message,
            });
        }
        #endregion

        #region 事件响应

        private void OnConfirm()
        {
            // Returns before any request is built, so DevIds is never sent empty.
            if (VehicleTreeVm.SelectedNodes.Count < 1)
            {
                ShowTip(ResourceHelper.FindKey("NoDeviceSelected"));
                return;
            }

            // Set before sending and cleared at the start of both callbacks, before the response
            // is parsed.
            IsBusy = true;

            UpdatePortraitRequest request = new UpdatePortraitRequest()
            {
                Cmd = "notifyDriverPictureUpdate",
                Certificate = DriverLicenseNum,
                Url = PhotoDownloadUrl,
                Version = UpdateVersion.ToString("yyyy-MM-dd HH:mm:ss"),
                DevIds = VehicleTreeVm.SelectedNodes.Select(d => d.NodeId).ToList().JoinTogether(','),
            };

            _jt808NetService.WebSocketRequest(request,
                jsonData =>
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { IsBusy = false; });
                    var data = jsonData.DeserializeJsonToObject<ResponseBaseModel>();
                    // ErrorCode 0 counts as success: the dialog is closed through OnCancel and a
                    // success tip follows, while any other code leaves it open with a failure tip.
                    if (data.ErrorCode == 0)
                    {
                        OnCancel();
                        ShowTip(ResourceHelper.FindKey("OperateSuccess"));
                    }
                    else
                    {
                        ShowTip(ResourceHelper.FindKey("OperateFail"));
                    }
                },
                () =>
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { IsBusy = false; });
                    ShowTip(ResourceHelper.FindKey("OperateFail"));
                },
                30000u);
        }


        private void OnCancel()
        {
            // The payload is an empty string; publishing the close event is itself the signal.
            _eventAggregator.GetEvent<CloseUpdateDriverLicenseWindowEvent>().Publish(string.Empty);
        }

        #endregion
    }
}
