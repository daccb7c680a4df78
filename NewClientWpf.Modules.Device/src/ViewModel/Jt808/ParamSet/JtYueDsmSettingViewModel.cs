/*
 * Edits one device's DsmParams block and writes it back to one or more devices through the JT808
 * WebSocket service. LoadParams fills CurrentData once from the query result and keeps a copy in
 * _defaultConfig, which OnRefresh copies back to discard edits. OnSave sends to the device that
 * supplied the values; OnSaveToMultiDevice asks a device picker for targets and its callback
 * reaches the same SaveToDevice method. Each dropdown list built in the constructor ends with a
 * not-modified entry valued 255.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model.Jt808;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using CommonServiceLocator;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    public class JtYueDsmSettingViewModel:JtParamSetBaseViewModel
    {
        public JtYueDsmModel CurrentData { get; private set; }

        private IJt808NetService _jt808NetService;
        private IEventAggregator _eventAggregator;
        private string _devId;
        /// <summary>
        /// Holds "255", the text of byte.MaxValue, used as the value of every Jt808NotModified
        /// dropdown entry.
        /// </summary>
        private string _byteMaxString;

        /// <summary>
        /// Holds the values as they were when first loaded; OnRefresh restores CurrentData from it.
        /// </summary>
        private JtYueDsmModel _defaultConfig;

        public JtYueDsmSettingViewModel()
        {
            _byteMaxString = byte.MaxValue.ToString();

            // Both services are resolved through the global service locator, which must already
            // have them registered when this constructor runs.
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            _defaultConfig = new JtYueDsmModel();

            CurrentData = new JtYueDsmModel();

            InitDataSource();
        }

        #region 下拉内容源
        private void InitDataSource()
        {
            AlarmPromptVolumeDataSource = new List<KeyValueModel>();
            // Nine volume entries, 0 to 8, come first; the not-modified entry makes ten.
            for (var volume = 0; volume < 0x09; volume++)
            {
                AlarmPromptVolumeDataSource.Add(new KeyValueModel { Name = volume.ToString(), Value = volume.ToString() });
            }
            AlarmPromptVolumeDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString });
            
            // Strategy codes run 0 to 3, with InsertCard as code 3, and then the not-modified
            // entry.
            ActiveTakePhotoStrategyDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyDisable"), Value = "0" },
                new KeyValueModel { Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyFixTime"), Value = "1" },
                new KeyValueModel { Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyFixDistance"), Value = "2" },
                new KeyValueModel { Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyInsertCard"), Value = "3" },
                new KeyValueModel { Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString }
            };

            // Photo resolution codes 1 to 6 are stored as strings and shown under their resolution
            // text.
            TakePhotoResolutionDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel() {Name = "352*288", Value = ((byte) 1).ToString()},
                new KeyValueModel() {Name = "704*288", Value = ((byte) 2).ToString()},
                new KeyValueModel() {Name = "704*576", Value = ((byte) 3).ToString()},
                new KeyValueModel() {Name = "640*480", Value = ((byte) 4).ToString()},
                new KeyValueModel() {Name = "1280*720", Value = ((byte) 5).ToString()},
                new KeyValueModel() {Name = "1920*1080", Value = ((byte) 6).ToString()},
                new KeyValueModel() {Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString},
            };
            // Video recording codes 1 to 7 map to the format labels shown.
            VideoRecordResolutionDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel() {Name = "CIF", Value = ((byte) 1).ToString()},
                new KeyValueModel() {Name = "HD1", Value = ((byte) 2).ToString()},
                new KeyValueModel() {Name = "D1", Value = ((byte) 3).ToString()},
                new KeyValueModel() {Name = "WD1", Value = ((byte) 4).ToString()},
                new KeyValueModel() {Name = "VGA", Value = ((byte) 5).ToString()},
                new KeyValueModel() {Name = "720P", Value = ((byte) 6).ToString()},
                new KeyValueModel() {Name = "1080P", Value = ((byte) 7).ToString()},
                new KeyValueModel() {Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString}
            };
        }
        #endregion

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = message
            });
        }

        #region 下拉内容源
        public List<KeyValueModel> AlarmPromptVolumeDataSource { get; private set; }
        public List<KeyValueModel> VideoRecordResolutionDataSource { get; private set; }
        public List<KeyValueModel> ActiveTakePhotoStrategyDataSource { get; private set; }
        public List<KeyValueModel> TakePhotoResolutionDataSource { get; private set; }
        #endregion

        public override void LoadParams(QueryJtParamResultModel param)
        {
            var query = param as YueDsmJtParamResultModel;
            // Loads once: a result of another type, a missing DsmParams, or a call after HasLoaded
            // is set leaves everything unchanged.
            if (query?.DsmParams == null || HasLoaded)
                return;
            HasLoaded = true;

            _devId = param.DevId;
            CurrentData.DiffMemberClone(query.DsmParams);
            // The copy is taken after CurrentData is filled, so a refresh returns to the loaded
            // values.
            _defaultConfig.MemberClone(CurrentData);
        }

        public override void OnRefresh()
        {
            CurrentData.MemberClone(_defaultConfig);
        }

        public override void OnSave()
        {
            // Targets only the device whose parameters were loaded.
            SaveToDevice(new List<string> { _devId });
        }

        public override void OnSaveToMultiDevice()
        {
            // The chosen device nodes are delivered to SaveToMultiDevice, which turns them into
            // IDs.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = true,
                Callback = SaveToMultiDevice
            });
        }

        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            var ids = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(ids);
        }

        private void SaveToDevice(List<string> devs)
        {
            // base.OnSave is called before the list is checked; for a null or empty list IsBusy is
            // cleared here and no request goes out.
            base.OnSave();
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }
            var devIds = new StringBuilder();
            // Each ID gets a trailing comma and the last one is trimmed, so ["x","y","z"] becomes
            // "x,y,z".
            devs.ForEach(dev => devIds.Append(dev + ","));

            var paramData = new SetDevParamRequestModel<SetYueDsmParamsModel>
            {
                Cmd = "commonSetJT808Properties",
                DevIds = devIds.ToString().Trim(','),
                Params = new SetYueDsmParamsModel()
            };

            // The request's DsmParams receives the edited values from CurrentData.
            paramData.Params.DsmParams.DiffMemberClone(CurrentData);

            // IsBusy is cleared on both paths: the reply counts as success only when it parses and
            // ErrorCode is 0, and the second callback shows SaveFailed without a reply.
            _jt808NetService.WebSocketRequest(paramData, param =>
            {
                IsBusy = false;
                var ret = param.DeserializeJsonToObject<CommonResultModel>();
                if (ret != null && ret.ErrorCode == 0)
                {
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
                }
            }, () => { IsBusy = false; ShowTip(ResourceHelper.FindKey("SaveFailed")); }, 30000);
        }
    }
}
