/*
 * Backs the ADAS parameter page for a device. LoadParams fills CurrentData once from the device
 * reply and keeps the loaded values in _defaultConfig, and OnRefresh copies them back.
 * Single-device and multi-device saves both end in SaveToDevice. SaveToDevice sends CurrentData as
 * a setXiangAdasProperties request through the JT808 net service and reports the result by
 * publishing a tip event. Each of the four lists that feed selection controls ends with an entry
 * whose value is the string form of byte.MaxValue, "255".
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model.Jt808;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Events;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    public class JtHuNanAdasSettingViewModel : JtParamSetBaseViewModel
    {
        private IJt808NetService _jt808NetService;
        private IEventAggregator _eventAggregator;

        private string _devId;
        /// <summary>
        /// Holds "255", the value of the last entry in every list that InitDataSource builds.
        /// </summary>
        private readonly string _byteMaxString = System.Byte.MaxValue.ToString();

        /// <summary>
        /// Holds the values as first loaded. LoadParams writes it only once, guarded by HasLoaded,
        /// so OnRefresh always returns to that first load.
        /// </summary>
        private readonly JtHuNanAdasModel _defaultConfig;

        public JtHuNanAdasModel CurrentData { get; private set; }

        public List<KeyValueModel> AlarmPromptVolumeDataSource { get; private set; }
        public List<KeyValueModel> VideoRecordResolutionDataSource { get; private set; }
        public List<KeyValueModel> ActiveTakePhotoStrategyDataSource { get; private set; }
        public List<KeyValueModel> TakePhotoResolutionDataSource { get; private set; }

        public JtHuNanAdasSettingViewModel()
        {
            // Services are taken from the global ServiceLocator, so the locator must be set up
            // before this view model is created.
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            _defaultConfig = new JtHuNanAdasModel();

            CurrentData = new JtHuNanAdasModel();

            InitDataSource();
        }

        private void InitDataSource()
        {
            AlarmPromptVolumeDataSource = new List<KeyValueModel>();

            // Adds volume choices 0 through 8 (nine entries, with Name and Value both the digit),
            // followed by the "255" entry, for ten in all.
            for (int i = 0; i < 9; i++)
            {
                AlarmPromptVolumeDataSource.Add(new KeyValueModel { Name = i.ToString(), Value = i.ToString() });
            }

            AlarmPromptVolumeDataSource.Add(new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString});

            ActiveTakePhotoStrategyDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyDisable"), Value = "0"},
                new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyFixTime"), Value = "1"},
                new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyFixDistance"), Value = "2"},
                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString}
            };

            // Resolution codes start at 1. The photo list holds six sizes and the video list below
            // holds seven named formats.
            TakePhotoResolutionDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){ Name = "352*288", Value = "1"},
                new KeyValueModel(){ Name = "704*288", Value = "2"},
                new KeyValueModel(){ Name = "704*576", Value = "3"},
                new KeyValueModel(){ Name = "640*480", Value = "4"},
                new KeyValueModel(){ Name = "1280*720", Value = "5"},
                new KeyValueModel(){ Name = "1920*1080", Value = "6"},
                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString}
            };

            VideoRecordResolutionDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){ Name = "CIF", Value = "1"},
                new KeyValueModel(){ Name = "HD1", Value = "2"},
                new KeyValueModel(){ Name = "D1", Value = "3"},
                new KeyValueModel(){ Name = "WD1", Value = "4"},
                new KeyValueModel(){ Name = "VGA", Value = "5"},
                new KeyValueModel(){ Name = "720P", Value = "6"},
                new KeyValueModel(){ Name = "1080P", Value = "7"},
                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString}
            };
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }

        public override void LoadParams(QueryJtParamResultModel param)
        {
            // Ignores a reply that is not the ADAS result type, has null AdasParams, or arrives
            // after a first successful load. In each of these cases _devId is also left unchanged,
            // so OnSave uses whatever id was set before, or null if none was.
            if (!(param is HuNanAdasJtParamResultModel adasParam) || adasParam.AdasParams == null || HasLoaded)
            {
                return;
            }

            HasLoaded = true;

            _devId = param.DevId;

            // The reply fills CurrentData first and the snapshot is then taken from CurrentData,
            // so both hold the same values right after loading.
            CurrentData.DiffMemberClone(adasParam.AdasParams);

            _defaultConfig.MemberClone(CurrentData);
        }

        public override void OnRefresh()
        {
            CurrentData.MemberClone(_defaultConfig);
        }

        public override void OnSave()
        {
            SaveToDevice(new List<string>() { _devId });
        }

        public override void OnSaveToMultiDevice()
        {
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam {IsSupportCheck = true, IsOnlyShowOnline = true, Callback = SaveToMultiDevice});
        }

        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            // Each selected node contributes its NodeId. An empty selection reaches SaveToDevice
            // as an empty list and stops at the check there.
            var devs = devices.Select(d => d.NodeId).ToList();

            SaveToDevice(devs);
        }

        private void SaveToDevice(List<string> devs)
        {
            // The base OnSave runs first; every path below clears IsBusy again.
            base.OnSave();

            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }

            // Joins the ids with commas and then trims them, e.g. ["A","B"] builds "A,B," and is
            // sent as "A,B".
            var devIds = new StringBuilder();
            devs.ForEach(dev => { devIds.Append(dev + ","); });

            var jsonModel = new SetDevParamRequestModel<HuNanAdasParamsModel>
            {
                Cmd = "setXiangAdasProperties",
                DevIds = devIds.ToString().Trim(','),
                Params = new HuNanAdasParamsModel()
            };

            // Fills a fresh params model from CurrentData, so the edited values are sent rather
            // than the loaded snapshot.
            jsonModel.Params.DiffMemberClone(CurrentData);

            _jt808NetService.WebSocketRequest(jsonModel, param =>
            {
                IsBusy = false;

                // Counts the save as a success only when the reply deserializes and ErrorCode is
                // 0. An unparseable reply or any other code shows the failure tip.
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(param);
                if (result != null && result.ErrorCode == 0)
                {
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
                }
            }, () =>
            {
                // On timeout after 30000 ms IsBusy is reset and the failure tip is shown.
                IsBusy = false;
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, 30000);
        }
    }
}
