/*
 * Dialog view model that reads and saves an extended JT808 alarm parameter set for one device, or
 * pushes the same values to several devices. OnLoaded queries parameter group "3" with
 * commonExtQueryJT808Properties and copies recordTime into CurrentData. SaveCommand and
 * SaveToMultiCommand both end in DoSave, which sends CurrentData's values with
 * commonExtSetJT808Properties to the given device ids. A busy state and LoadingTip cover each
 * request, and tips go out through ShowTipEvent. A successful save closes the window through
 * CloseJK6AExtAlarmParamSetWindowEvent.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    public class JK6AAlarmParamSetViewModel : BaseDialogViewModel
    {
        #region 字段

        private readonly IEventAggregator _eventAggregator;
        private readonly IJt808NetService _jt808NetService;
        /// <summary>
        /// Device used by OnLoaded and OnSave; the multi-device save ignores it and uses only the
        /// devices picked in the selector.
        /// </summary>
        private string _devId;
        private string _loadingTip;

        #endregion 字段

        #region 构造

        public JK6AAlarmParamSetViewModel(string devId)
        {
            // Resolved from the global ServiceLocator, so both services must be registered before
            // construction.
            _eventAggregator = CommonServiceLocator.ServiceLocator.Current.GetInstance<IEventAggregator>();
            _jt808NetService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IJt808NetService>();

            _devId = devId;
            CurrentData = new Model.Jt808.JK6AAlarmParamModel();

            InitCommand();
        }

        #endregion 构造

        #region 属性

        /// <summary>
        /// 保存命令
        /// </summary>
        public ICommand SaveCommand { get; private set; }

        /// <summary>
        /// 保存到多台设备命令
        /// </summary>
        public ICommand SaveToMultiCommand { get; private set; }
        /// <summary>
        /// 取消命令
        /// </summary>
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// 当前数据
        /// </summary>
        public Model.Jt808.JK6AAlarmParamModel CurrentData { get; private set; }

        public string LoadingTip
        {
            get { return _loadingTip; }
            set { SetProperty(ref _loadingTip, value, "LoadingTip"); }
        }

        #endregion 属性

        #region private method

        private void InitCommand()
        {
            SaveCommand = new DelegateCommand(OnSave);
            SaveToMultiCommand = new DelegateCommand(OnSaveToMulti);
            CancelCommand = new DelegateCommand(OnCancel);
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
            {
                Message = message
            });
        }

        /// <summary>
        /// Request callbacks clear the busy state through this dispatcher call rather than setting
        /// IsBusy directly.
        /// </summary>
        private void ShowBusyLoading(bool show)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsBusy = show;
            });
        }

        /// <summary>
        /// Shared by the single-device and multi-device saves; the device id list is turned into
        /// one DevIds string with JoinTogether(',').
        /// </summary>
        private void DoSave(List<string> devIds)
        {
            // Busy state goes through the dispatcher here, unlike in OnLoaded, because DoSave is
            // also called from the device picker's Callback.
            DispatcherHelper.CheckBeginInvokeOnUI(() => { LoadingTip = ResourceHelper.FindKey("Saving"); IsBusy = true; });
            var request = new CommonExtParamSetRequest<JK6AAlarmExtParams>
            {
                Cmd = "commonExtSetJT808Properties",
                DevIds = devIds.JoinTogether(','),
                ExtParams = new JK6AAlarmExtParams(),
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
            };
            // The fresh AlarmParams object goes through DiffMemberClone with CurrentData; this is
            // the only step that puts CurrentData into the request.
            request.ExtParams.AlarmParams.DiffMemberClone(CurrentData);
            _jt808NetService.WebSocketRequest(request, p =>
            {
                ShowBusyLoading(false);
                var result = JsonConvert.DeserializeObject<CommonResultModel>(p);
                // The save reply is read as CommonResultModel and judged by ErrorCode 0, while the
                // load reply is judged by status; a null result counts as a failure.
                if (result != null && result.ErrorCode == 0)
                {
                    // The window is closed before the success tip is shown.
                    OnCancel();
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
                }
            }, () =>
            {
                ShowBusyLoading(false);
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, 30 * 1000);
        }

        private void OnSave()
        {
            // Saves to the dialog's own device only.
            DoSave(new List<string> { _devId });
        }

        private void OnCancel()
        {
            this._eventAggregator.GetEvent<CloseJK6AExtAlarmParamSetWindowEvent>().Publish(string.Empty);
        }

        private void OnSaveToMulti()
        {
            // Opens the shared device picker with these options; the current device is included
            // only if the user checks it there.
            this._eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                ShowChannels = false,
                SelectChannelsOnly = false,
                IsOnlyShowOnline = true,
                FilterDevType = 1,
                Callback = devices =>
                {
                    // Each picked device contributes its NodeId, and the ids reach DoSave in the
                    // order the picker returns them.
                    DoSave(devices.Select(d => d.NodeId).ToList());
                }
            });
        }

        public override void OnLoaded()
        {
            IsBusy = true;
            LoadingTip = ResourceHelper.FindKey("BusySearching");
            // Only parameter group "3" is requested for this device.
            var request = new CommonExtParamQueryRequest()
            {
                Cmd = "commonExtQueryJT808Properties",
                DevIds = _devId,
                ParamIds = "3",
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
            };
            _jt808NetService.WebSocketRequest(request, p =>
            {
                ShowBusyLoading(false);
                JObject result = JsonConvert.DeserializeObject<JObject>(p);
                if (result.GetToken<int>("$.status") == 0)
                {
                    // Only recordTime under voiceKeywordManagerParams is read. A missing node is
                    // reported as a failed search, the same as a non-zero status.
                    JToken hardwareParams = result.SelectToken("$.data.parameters.voiceKeywordManagerParams");
                    if (hardwareParams != null)
                    {
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            CurrentData.RecordTime = hardwareParams.GetToken<int>("$.recordTime");
                        });
                    }
                    else
                    {
                        ShowTip(ResourceHelper.FindKey("SearchFailed"));
                    }
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("SearchFailed"));
                }
            }, () =>
            {
                ShowBusyLoading(false);
                ShowTip(ResourceHelper.FindKey("SearchFailed"));
            }, 30 * 1000);
        }

        #endregion private method
    }
}
