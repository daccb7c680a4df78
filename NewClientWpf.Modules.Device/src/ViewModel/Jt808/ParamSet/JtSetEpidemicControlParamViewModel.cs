/*
 * Dialog view model that reads a device's body temperature threshold and nucleic acid time limit
 * and writes them back to one device or to several. OnLoaded sends a commonExtQueryJT808Properties
 * request for parameter id 2 and fills CurrentData from the JSON response. The confirm and
 * multi-save commands both go through DoSave, which sends commonExtSetJT808Properties. The
 * temperature is a decimal value in CurrentData but is exchanged with the device in hundredths.
 * Busy state and values set from service callbacks go through
 * DispatcherHelper.CheckBeginInvokeOnUI, and results are shown as tip events.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.Modules.Device.Model.Jt808;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    public class JtSetEpidemicControlParamViewModel : BaseDialogViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IJt808NetService _webNetService;
        private readonly string _devId;
        /// <summary>
        /// devId is fixed for the dialog's lifetime and used for the title, the query and
        /// OnConfirm. CurrentData is created before the commands that read it.
        /// </summary>
        public JtSetEpidemicControlParamViewModel(string devId)
        {
            _devId = devId;
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _webNetService = ServiceLocator.Current.GetInstance<IJt808NetService>();

            CurrentData = new EpidemicControlParamModel();
            InitDataSource();
            InitCommand();
        }

        #region 命令
        public ICommand ConfirmCommand { get; private set; }
        public ICommand SaveToMultiCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        #endregion

        #region 参数
        public EpidemicControlParamModel CurrentData { get; }
        #endregion

        #region 数据源
        /// <summary>
        /// 核酸检测数据源
        /// </summary>
        public List<KeyValueModel> TimeOverLimitDataSource { get; private set; }
        #endregion

        #region 界面属性
        /// <summary>
        /// 加载文本
        /// </summary>
        private string _loadingTip;
        /// <summary>
        /// Shows "BusySearching" text while OnLoaded queries and "Saving" text while DoSave runs.
        /// </summary>
        public string LoadingTip
        {
            get { return _loadingTip; }
            set { SetProperty(ref _loadingTip, value); }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 初始命令
        /// </summary>
        private void InitCommand()
        {
            ConfirmCommand = new DelegateCommand(OnConfirm);
            SaveToMultiCommand = new DelegateCommand(OnSaveToMulti);
            CancelCommand = new DelegateCommand(OnCancel);
        }

        /// <summary>
        /// 初始数据源
        /// </summary>
        private void InitDataSource()
        {
            // Four fixed choices with Value strings "0", "24", "48" and "72". Their labels come
            // from resource keys.
            TimeOverLimitDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = ResourceHelper.FindKey("NucleicAcidOverTimeLimit0"), Value = "0" },
                new KeyValueModel { Name = ResourceHelper.FindKey("NucleicAcidOverTimeLimit24"), Value = "24" },
                new KeyValueModel { Name = ResourceHelper.FindKey("NucleicAcidOverTimeLimit48"), Value = "48" },
                new KeyValueModel { Name = ResourceHelper.FindKey("NucleicAcidOverTimeLimit72"), Value = "72" },
            };
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>()
                .Publish(new TipWindowViewModel
                {
                    Message = message
                });
        }

        /// <summary>
        /// 展示忙碌指示
        /// </summary>
        /// <param name="show"></param>
        private void ShowBusyLoading(bool show)
        {
            // Response callbacks use this so the IsBusy change goes through the dispatcher helper
            // whichever thread they run on.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsBusy = show;
            });
        }

        private void DoSave(List<string> devIds)
        {
            // The busy overlay and its text are set through the dispatcher before the request is
            // built and sent.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                LoadingTip = ResourceHelper.FindKey("Saving");
                IsBusy = true;
            });
            // JoinTogether builds the comma-separated id list. Crc32 is computed from a new Guid
            // string, so each request carries a fresh value.
            var requestModel = new CommonExtParamSetRequest<EpidemicControlExtParams>
            {
                Cmd = "commonExtSetJT808Properties",
                DevIds = devIds.JoinTogether(','),
                ExtParams = new EpidemicControlExtParams(),
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
            };
            // The value is converted to hundredths: 37.3 × 100 = 3730. Convert.ToInt32 rounds to
            // the nearest integer, with ties going to even, instead of truncating, so a product
            // such as 3729.9999 still gives 3730.
            requestModel.ExtParams.EpidemicParams.TemperatureThreshold = Convert.ToInt32(CurrentData.TemperatureThreshold * 100d);
            requestModel.ExtParams.EpidemicParams.NucleicAcidTimeOverLimit = CurrentData.NucleicAcidTimeOverLimit;

            _webNetService.WebSocketRequest(requestModel, (p) =>
            {
                ShowBusyLoading(false);

                var result = JsonConvert.DeserializeObject<CommonResultModel>(p);
                if (result != null && result.ErrorCode == 0)
                {
                    // On success the dialog is closed first and then the tip is shown. On failure
                    // the dialog stays open with the user's values.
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
            }, 30000);
        }

        private void OnConfirm()
        {
            DoSave(new List<string> { _devId });
        }

        private void OnCancel()
        {
            // The close event is published with an empty string payload.
            _eventAggregator.GetEvent<CloseSetEpidemicControlParamWindowEvent>().Publish(string.Empty);
        }

        private void OnSaveToMulti()
        {
            // The picker shows checkable online devices filtered by FilterDevType 1, without
            // channels. Every chosen NodeId is sent in one DoSave request.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>()
            .Publish(new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                ShowChannels = false,
                SelectChannelsOnly = false,
                IsOnlyShowOnline = true,
                FilterDevType = 1,
                Callback = (devices) =>
                {
                    DoSave(devices.Select(d => d.NodeId).ToList());
                }
            });
        }
        #endregion
        #region 实现基类虚方法
        /// <summary>
        /// 窗口加载
        /// </summary>
        public override void OnLoaded()
        {
            var dev = DeviceManager.Instance.GetDevice(_devId);
            // If the device is not found, the name part is empty and the title begins with an
            // underscore.
            Title = $"{dev?.DevName}_{ResourceHelper.FindKey("EpidemicControlParamSet")}";

            IsBusy = true;
            LoadingTip = ResourceHelper.FindKey("BusySearching");
            var requestModel = new CommonExtParamQueryRequest
            {
                Cmd = "commonExtQueryJT808Properties",
                DevIds = _devId,
                ParamIds = "2",
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
            };
            _webNetService.WebSocketRequest(requestModel, (p) =>
            {
                ShowBusyLoading(false);

                var jObjPeripheral = JsonConvert.DeserializeObject<JObject>(p);
                // Only status 0 is treated as success. A non-zero status or a missing
                // epidemicManagerParams node shows SearchFailed and leaves CurrentData at its
                // defaults.
                if (jObjPeripheral.GetToken<int>("$.status") == 0)
                {
                    var hardwareParams = jObjPeripheral.SelectToken("$.data.parameters.epidemicManagerParams");
                    if (hardwareParams != null)
                    {
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            // This reverses the save scaling: 3730 × 0.01f gives about 37.3.
                            CurrentData.TemperatureThreshold = hardwareParams.GetToken<int>("$.bodyTemperatureThsld") * 0.01f;
                            CurrentData.NucleicAcidTimeOverLimit = hardwareParams.GetToken<int>("$.nucleicacidTimeOverLimit");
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
                // The parameterless callback clears busy and shows SearchFailed. The query passes
                // 60000 where the save passes 30000.
                ShowBusyLoading(false);
                ShowTip(ResourceHelper.FindKey("SearchFailed"));
            }, 60000);
        }
        #endregion
    }
}
