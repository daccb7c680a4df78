using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Newtonsoft.Json;
using Prism.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    /// <summary>
    /// JT808 parameter window of one device: one page per ParamSectionType. On load the terminal
    /// parameters (getParam) and the ADAS, DSM and TPMS settings are queried; each reply is read
    /// into the result type of every page that takes it, and the page keeps its own group. The
    /// window is busy until the terminal parameters arrive; a device without the optional settings
    /// groups leaves those pages at their defaults.
    /// </summary>
    public class JtParamSettingViewModel : BaseDialogViewModel
    {
        private readonly string _devId;
        private readonly IJt808NetService _jt808NetService;
        private readonly IEventAggregator _eventAggregator;
        private readonly List<Section> _sections = new List<Section>();
        private KeyValueModel _selectedSection;
        private JtParamSetBaseViewModel _currentPage;

        public JtParamSettingViewModel(string devId)
        {
            _devId = devId;
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Title = ResourceHelper.FindKey("DeviceParameterSetting");

            // Pages read from the terminal parameters.
            Add<QueryJtParamResultModel>(ParamSectionType.Jt808DevInfo, new JtDeviceInfoViewModel());
            Add<QueryJtParamResultModel>(ParamSectionType.Jt808TalkMonitor, new JtTalkMonitorViewModel());
            Add<QueryJtParamResultModel>(ParamSectionType.Jt808VehicleSetting, new JtVehicleSettingViewModel());
            Add<QueryJtParamResultModel>(ParamSectionType.Jt808ServerSetting, new JtServerSettingViewModel());
            Add<QueryJtParamResultModel>(ParamSectionType.Jt808AlarmSetting, new JtAlarmSettingViewModel());
            Add<QueryJtParamResultModel>(ParamSectionType.Jt1076AvProperties, new Jt1076AvPropertiesViewModel());
            Add<QueryJtParamResultModel>(ParamSectionType.Jt1076VideoChannel, new Jt1076VideoChannelViewModel());
            Add<QueryJtParamResultModel>(ParamSectionType.Jt1076AlarmShield, new Jt1076AlarmShieldViewModel());
            Add<QueryJtParamResultModel>(ParamSectionType.Jt1076SpecialAlarmRecord, new Jt1076SpecialAlarmRecordViewModel());
            Add<QueryJtParamResultModel>(ParamSectionType.Jt1076VideoAnalyze, new Jt1076VideoAnalyzeViewModel());
            Add<QueryJtParamResultModel>(ParamSectionType.Jt1076SleepAndWakeUp, new Jt1076SleepAndWakeUpViewModel());
            Add<QueryJtParamResultModel>(ParamSectionType.Jt1076AvChannel, new Jt1076AvChannelViewModel());

            // Pages read from the settings replies, each from its own group.
            Add<AdasJtParamResultModel>(ParamSectionType.Jt808AdasProperties, new JtAdasSettingViewModel());
            Add<JaltaRioAdasJtParamResultModel>(ParamSectionType.Jt808JaltaRioAdasProperties, new JtJaltaRioAdasSettingViewModel());
            Add<HuNanAdasJtParamResultModel>(ParamSectionType.Jt808HuNanAdasProperties, new JtHuNanAdasSettingViewModel());
            Add<YueAdasJtParamResultModel>(ParamSectionType.Jt808YueAdasProperties, new JtYueAdasSettingViewModel());
            Add<JiAdasJtParamResultModel>(ParamSectionType.Jt808JiAdasProperties, new JtJiAdasSettingViewModel());
            Add<JingAdasJtParamResultModel>(ParamSectionType.Jt808JingAdasProperties, new JtJingAdasSettingViewModel());
            Add<SiChuanAdasJtParamResultModel>(ParamSectionType.Jt808SiChuanAdasProperties, new JtSiChuanAdasSettingViewModel());
            Add<TpmsJtParamResultModel>(ParamSectionType.Jt808TpmsProperties, new JtTpmsSettingViewModel());
            Add<DsmJtParamResultModel>(ParamSectionType.Jt808DsmProperties, new JtDsmSettingViewModel());
            Add<JaltaRioDsmJtParamResultModel>(ParamSectionType.Jt808JaltaRioDsmProperties, new JtJaltaRioDsmSettingViewModel());
            Add<HuNanDsmJtParamResultModel>(ParamSectionType.Jt808HuNanDsmProperties, new JtHuNanDsmSettingViewModel());
            Add<YueDsmJtParamResultModel>(ParamSectionType.Jt808YueDsmProperties, new JtYueDsmSettingViewModel());
            Add<JiDsmJtParamResultModel>(ParamSectionType.Jt808JiDsmProperties, new JtJiDsmSettingViewModel());
            Add<GanDsmJtParamResultModel>(ParamSectionType.Jt808GanDsmProperties, new JtGanDsmSettingViewModel());
            Add<JingDsmJtParamResultModel>(ParamSectionType.Jt808JingDsmProperties, new JtJingDsmSettingViewModel());
            Add<SiChuanDsmJtParamResultModel>(ParamSectionType.Jt808SiChuanDsmProperties, new JtSiChuanDsmSettingViewModel());
            Add<BsdJtParamResultModel>(ParamSectionType.Jt808BsdProperties, new JtBsdSettingViewModel());
            Add<JingBsdJtParamResultModel>(ParamSectionType.Jt808JingBsdProperties, new JtJingBsdSettingViewModel());
            Add<HuNanVehiMonitorJtParamResultModel>(ParamSectionType.Jt808HuNanVehicleMonitorProperties, new JtHuNanVehicleMonitorSettingViewModel());
            Add<HuNanDriverComparisonJtParamResultModel>(ParamSectionType.Jt808HuNanDriverComparisonProperties, new JtHuNanDriverComparisonSettingViewModel());
            Add<HuNanDriverSnapshotJtParamResultModel>(ParamSectionType.Jt808HuNanDriverSnapshotProperties, new JtHuNanDriverSnapshotSettingViewModel());
            Add<DriverIdentityJtParamResultModel>(ParamSectionType.Jt808DriverIdentityProperties, new JtDriverIdentitySettingViewModel());
            Add<VehicleStatusJtParamResultModel>(ParamSectionType.Jt808VehicleStatusProperties, new JtVehicleStatusSettingViewModel());
            Add<DrivingStatusJtParamResultModel>(ParamSectionType.Jt808DrivingStatusProperties, new JtDrivingStatusSettingViewModel());
            Add<VehicleFailureJtParamResultModel>(ParamSectionType.Jt808VehicleFailureProperties, new JtVehicleFailureSettingViewModel());
            Add<SmartVideoJtParamResultModel>(ParamSectionType.Jt808YueSmartVideoProperties, new JtYueSmartVideoSettingViewModel());
            Add<GnssAlarmJtParamResultModel>(ParamSectionType.Jt808GnssAlarmProperties, new JtGnssAlarmSettingViewModel());
            Add<LoadMonitorJtParamResultModel>(ParamSectionType.Jt808LoadMonitorProperties, new JtLoadMonitorSetViewModel());
            Add<HeightLimitMonitorJtParamResultModel>(ParamSectionType.Jt808HeightLimitMonitorProperties, new JtHeightLimitMonitorSettingViewModel());
            Add<SiChuanIntenseDrivingJtParamResultModel>(ParamSectionType.Jt808SiChuanIntenseDrivingProperties, new JtChuanIntenseDrivingSettingViewModel());

            Sections = _sections.Select(s => s.Item).ToList();
            SelectedSection = Sections.First();
        }

        /// <summary>
        /// Page names: the section type is the language key, and the value.
        /// </summary>
        public List<KeyValueModel> Sections { get; }

        public KeyValueModel SelectedSection
        {
            get { return _selectedSection; }
            set
            {
                Set(() => SelectedSection, ref _selectedSection, value);
                CurrentPage = _sections.FirstOrDefault(s => s.Item == value)?.Page;
            }
        }

        public JtParamSetBaseViewModel CurrentPage
        {
            get { return _currentPage; }
            private set
            {
                Set(() => CurrentPage, ref _currentPage, value);
                RaisePropertyChanged(() => CurrentPageData);
            }
        }

        /// <summary>
        /// The edited model of the current page, as a one-row list for the parameter grid; the
        /// video channel page gives its channels, one row each.
        /// </summary>
        public IEnumerable CurrentPageData
        {
            get
            {
                if (CurrentPage is Jt1076VideoChannelViewModel videoChannel)
                {
                    return videoChannel.Channels;
                }
                var data = CurrentPage?.GetType().GetProperty("CurrentData")?.GetValue(CurrentPage);
                return data == null ? new List<object>() : new List<object> { data };
            }
        }

        public override void OnLoaded()
        {
            IsBusy = true;
            Query(JtMsgType.GetParam, true);
            Query(JtMsgType.GetAdasSettings, false);
            Query(JtMsgType.GetDsmSettings, false);
            Query(JtMsgType.GetTpmsSettings, false);
        }

        public override void OnUnloaded()
        {
            _sections.ForEach(s => s.Page.Unload());
        }

        /// <summary>
        /// Hands one reply to the pages that read it: the terminal parameters to the pages of
        /// QueryJtParamResultModel, a settings reply to the pages of its subclasses.
        /// </summary>
        public void LoadReply(string json, bool terminalParams)
        {
            foreach (var section in _sections.Where(s => (s.ResultType == typeof(QueryJtParamResultModel)) == terminalParams))
            {
                var result = (QueryJtParamResultModel)JsonConvert.DeserializeObject(json, section.ResultType);
                if (result != null && result.ErrorCode == 0)
                {
                    section.Page.LoadParams(result);
                }
            }
        }

        private void Query(string cmd, bool terminalParams)
        {
            _jt808NetService.WebSocketRequest(new QueryParamModel { Cmd = cmd, DevId = _devId }, json =>
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    if (terminalParams)
                    {
                        IsBusy = false;
                    }
                    try
                    {
                        LoadReply(json, terminalParams);
                    }
                    catch (Exception ex)
                    {
                        CommonHelper.LogDebug(cmd + " " + ex.Message);
                    }
                });
            }, () =>
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    if (terminalParams)
                    {
                        IsBusy = false;
                        _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                        {
                            Message = ResourceHelper.FindKey("SearchFailed")
                        });
                    }
                });
            });
        }

        private void Add<TResult>(string sectionType, JtParamSetBaseViewModel page) where TResult : QueryJtParamResultModel
        {
            _sections.Add(new Section
            {
                Item = new KeyValueModel { Name = ResourceHelper.FindKey(sectionType) ?? sectionType, Value = sectionType },
                Page = page,
                ResultType = typeof(TResult)
            });
        }

        private class Section
        {
            public KeyValueModel Item { get; set; }
            public JtParamSetBaseViewModel Page { get; set; }
            public Type ResultType { get; set; }
        }
    }
}
