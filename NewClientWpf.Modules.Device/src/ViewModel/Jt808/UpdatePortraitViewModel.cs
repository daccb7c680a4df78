/*
 * Dialog view model that sends an updateFacePhotoLibrary command to JT808 devices checked in a
 * vehicle tree. The constructor gets the event aggregator and the JT808 net service from the
 * service locator, sets the tree to online JT devices with the given name preselected, then
 * creates the commands. Confirm needs the licence number, the photo version and the photo URL all
 * non-empty, and each of their setters re-queries it. The request goes out through
 * WebSocketRequest, and both outcomes are reported only as tips, so the dialog stays open until
 * Cancel publishes its close event.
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
    public class UpdatePortraitViewModel : BaseDialogViewModel
    {
        #region 字段

        private readonly IJt808NetService _jt808NetService;
        private readonly IEventAggregator _eventAggregator;
        private string _driverLicenseNum;
        private string _photoVersion;
        private string _photoDownloadUrl;

        #endregion

        #region 构造函数

        public UpdatePortraitViewModel(string devId,string devName)
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            VehicleTreeVm = new VehicleTreeViewModel
            {
                IsSupportSearch = true,
                IsSupportCheck = true,
                ShowChannels = false,
                IsOnlyShowOnline = true,
                IsJtDevOnly = true
            };
            // Preselection in the tree uses the device name passed in.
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
                ConfirmCommand?.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Here the version is free text entered by the user and is sent unchanged, unlike the
        /// driver-licence dialog, which formats a date.
        /// </summary>
        public string PhotoVersion
        {
            get => _photoVersion;
            set
            {
                Set(() => PhotoVersion, ref _photoVersion, value);
                ConfirmCommand?.RaiseCanExecuteChanged();
            }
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
            // All three fields must be non-empty, and whitespace-only text still passes
            // IsNullOrEmpty.
            return !string.IsNullOrEmpty(DriverLicenseNum) &&
                   !string.IsNullOrEmpty(PhotoVersion) &&
                   !string.IsNullOrEmpty(PhotoDownloadUrl);
        }

        private void ShowTip(string message)
        {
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

            // Same request type as the driver-licence dialog with a different Cmd, and Version
            // here is the raw PhotoVersion string.
            UpdatePortraitRequest request = new UpdatePortraitRequest()
            {
                Cmd = "updateFacePhotoLibrary",
                Certificate = DriverLicenseNum,
                Version = PhotoVersion,
                Url = PhotoDownloadUrl,
                DevIds = VehicleTreeVm.SelectedNodes.Select(d => d.NodeId).ToList().JoinTogether(','),
            };

            _jt808NetService.WebSocketRequest(request,
                jsonData =>
                {
                    var data = jsonData.DeserializeJsonToObject<ResponseBaseModel>();
                    // ErrorCode 0 counts as success, but the dialog is not closed here, so the
                    // user can send again or cancel.
                    if (data.ErrorCode == 0)
                    {
                        ShowTip(ResourceHelper.FindKey("OperateSuccess"));
                    }
                    else
                    {
                        ShowTip(ResourceHelper.FindKey("OperateFail"));
                    }
                },
                () =>
                {
                    // The second callback receives no response data and reports failure.
                    ShowTip(ResourceHelper.FindKey("OperateFail"));
                },
                30000u);
        }


        private void OnCancel()
        {
            // The payload is an empty string; publishing the close event is itself the signal.
            _eventAggregator.GetEvent<CloseUpdatePortraitWindowEvent>().Publish(string.Empty);
        }

        #endregion
    }
}
