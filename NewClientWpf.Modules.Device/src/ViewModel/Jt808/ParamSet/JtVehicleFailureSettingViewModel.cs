/*
 * Edits vehicle-failure settings for JT808 devices and sends them with the
 * "commonSetJT808Properties" command. The page offers option lists for alarm prompt volume, photo
 * resolution and video recording resolution. LoadParams takes only a
 * VehicleFailureJtParamResultModel, copies its VehicleFailureParams into CurrentData and clones
 * CurrentData into _defaultConfig for OnRefresh. OnSave targets the loaded device, and
 * OnSaveToMultiDevice targets devices chosen in a picker. Both reach SaveToDevice, which copies
 * the data into Params.VehicleFailure and reports the reply as a tip.
 */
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
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    /// <summary>
    /// View model for the vehicle-failure page. CurrentData is the edited state, and the three
    /// lists are the option sets it exposes.
    /// </summary>
    public class JtVehicleFailureSettingViewModel : JtParamSetBaseViewModel
    {
        /// <summary>
        /// 808
        /// </summary>
        private IJt808NetService _jt808NetService;

        /// <summary>
        /// 事件
        /// </summary>
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// 设备id，单个设置时使用
        /// </summary>
        private string _devId;

        /// <summary>
        /// byte最大
        /// </summary>
        private readonly string _byteMaxString;

        /// <summary>
        /// 默认参数
        /// </summary>
        private readonly JtVehicleFailureModel _defaultConfig;

        /// <summary>
        /// 当前参数
        /// </summary>
        public JtVehicleFailureModel CurrentData { get; private set; }

        /// <summary>
        /// 报警音量数据源
        /// </summary>
        public List<KeyValueModel> AlarmPromptVolumeDataSource { get; private set; }

        /// <summary>
        /// 视频录制分辨率数据源
        /// </summary>
        public List<KeyValueModel> VideoRecordResolutionDataSource { get; private set; }

        /// <summary>
        /// 拍照分辨率数据源
        /// </summary>
        public List<KeyValueModel> TakePhotoResolutionDataSource { get; private set; }

        /// <summary>
        /// byte.MaxValue is cached as "255" before InitDataSource runs, because InitDataSource
        /// appends it to all three option lists.
        /// </summary>
        public JtVehicleFailureSettingViewModel()
        {
            _byteMaxString = byte.MaxValue.ToString();
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _defaultConfig = new JtVehicleFailureModel();
            CurrentData = new JtVehicleFailureModel();
            InitDataSource();
        }

        /// <summary>
        /// Builds the three option lists once. Each list ends with an entry whose label comes from
        /// the Jt808NotModified key and whose value is "255".
        /// </summary>
        private void InitDataSource()
        {
            AlarmPromptVolumeDataSource = new List<KeyValueModel>();
            // Volume options 0 to 8 use the same number for Name and Value, and the loop stops
            // before 9.
            for (var i = 0; i < 9; i++) AlarmPromptVolumeDataSource.Add(new KeyValueModel { Name = i.ToString(), Value = i.ToString() });
            AlarmPromptVolumeDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString });

            // Photo values run from "1" to "3". The first two labels are literal sizes, and the
            // third is looked up by the MaxResolution key.
            TakePhotoResolutionDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){ Name = "1280*720", Value = "1"},
                new KeyValueModel(){ Name = "1920*1080", Value = "2"},
                new KeyValueModel(){ Name = ResourceHelper.FindKey("MaxResolution"), Value = "3"},
                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString},

            };
            // Video values run from "1" to "5", with literal labels for the first four. Neither
            // this list nor the photo list has a "0" option.
            VideoRecordResolutionDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){ Name = "D1", Value = "1"},
                new KeyValueModel(){ Name = "WD1", Value = "2"},
                new KeyValueModel(){ Name = "720P", Value = "3"},
                new KeyValueModel(){ Name = "1080P", Value = "4"},
                new KeyValueModel(){ Name = ResourceHelper.FindKey("MaxResolution"), Value = "5"},
                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString},

            };
        }

        /// <summary>
        /// 显示提示
        /// </summary>
        /// <param name="message">提示信息</param>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = message });
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="param">参数</param>
        public override void LoadParams(QueryJtParamResultModel param)
        {
            var vehicleParamResult = param as VehicleFailureJtParamResultModel;
            // Any other result type, or a missing VehicleFailureParams, returns before HasLoaded
            // is set. Only a matching result locks the page to its first load.
            if (vehicleParamResult?.VehicleFailureParams == null || HasLoaded) return;
            HasLoaded = true;
            _devId = param.DevId;
            CurrentData.DiffMemberClone(vehicleParamResult.VehicleFailureParams);
            // The loaded values are cloned into _defaultConfig, and OnRefresh makes the reverse
            // call into CurrentData.
            _defaultConfig.MemberClone(CurrentData);
        }

        /// <summary>
        /// 恢复默认
        /// </summary>
        public override void OnRefresh()
        {
            CurrentData.MemberClone(_defaultConfig);
        }

        /// <summary>
        /// 保存
        /// </summary>
        public override void OnSave()
        {
            SaveToDevice(new List<string>() { _devId });
        }

        /// <summary>
        /// 保存到一组设备
        /// </summary>
        public override void OnSaveToMultiDevice()
        {
            // Sending is left to the picker's callback, SaveToMultiDevice.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam()
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = true,
                Callback = SaveToMultiDevice
            });
        }

        /// <summary>
        /// 保存到一组设备
        /// </summary>
        /// <param name="devices"></param>
        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            var devs = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devs);
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        private void SaveToDevice(List<string> devs)
        {
            // When the id list is null or empty, no request is made and IsBusy is cleared
            // directly, because neither WebSocketRequest callback will run.
            base.OnSave();
            if (devs == null || !devs.Any())
            {
                IsBusy = false; return;
            }
            var devIds = new StringBuilder();
            devs.ForEach(dev => { devIds.Append(dev + ","); });
            var rt = new SetDevParamRequestModel<SetVehicleFailureParamsModel>()
            {
                Cmd = "commonSetJT808Properties",
                DevIds = devIds.ToString().Trim(','),
                Params = new SetVehicleFailureParamsModel()
            };
            // Unlike the flat params of the talk-monitor and TPMS pages, CurrentData is copied
            // into the nested VehicleFailure member of Params.
            rt.Params.VehicleFailure.DiffMemberClone(CurrentData);
            // Only a parsed reply with ErrorCode 0 is reported as success. The failure callback
            // shows a tip and clears IsBusy.
            _jt808NetService.WebSocketRequest(rt, p =>
            {
                IsBusy = false; // 收到响应，修改限制标识
                var json = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                if (json != null && json.ErrorCode == 0)
                {
                    ShowTip(ResourceHelper.FindKey("SaveSuccess")); return;
                }
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, () =>
            {
                IsBusy = false;
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            });
        }
    }
}
