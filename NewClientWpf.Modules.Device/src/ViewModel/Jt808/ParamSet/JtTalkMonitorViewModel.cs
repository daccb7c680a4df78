/*
 * Holds the JT808 talk, monitoring and image parameters for one settings page and sends them to
 * one or several devices. LoadParams fills CurrentData from the first query result and records the
 * device id. It then calls MemberClone on _defaultConfig with CurrentData, the reverse of the call
 * in OnRefresh. OnSave sends to the recorded device. OnSaveToMultiDevice publishes a device-picker
 * event whose callback feeds the chosen node ids into the same SaveToDevice path. SaveToDevice
 * logs the request, sends a "setParam" WebSocket request, reports the outcome through ShowTipEvent
 * and clears IsBusy on each path that ends the save.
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
    /// 监控回拨和监听设置实现类
    /// </summary>
    public class JtTalkMonitorViewModel : JtParamSetBaseViewModel
    {
        /// <summary>
        /// 默认参数
        /// </summary>
        private readonly JtTalkMonitorModel _defaultConfig;

        /// <summary>
        /// 设备id，单个设备设置时赋值
        /// </summary>
        private string _devId;

        /// <summary>
        /// 事件
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// 808协议相关网络访问接口
        /// </summary>
        private readonly IJt808NetService _jt808NetService;

        /// <summary>
        /// 当前设置参数数据
        /// </summary>
        public JtTalkMonitorModel CurrentData { get; }

        /// <summary>
        /// 设备拾音策略数据源
        /// </summary>
        public List<KeyValueModel> DevicePickUpStrategyDataSource { get; private set; }

        /// <summary>
        /// 图像视频质量数据源
        /// </summary>
        public List<KeyValueModel> ImageOrVideoQualityDataSource { get; private set; }

        /// <summary>
        /// Both services come from the global ServiceLocator, so they must be registered before
        /// this view model is built. The option lists are filled once here, since InitDataSource is
        /// private and called only from the constructor.
        /// </summary>
        public JtTalkMonitorViewModel()
        {
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _defaultConfig = new JtTalkMonitorModel();
            CurrentData = new JtTalkMonitorModel();
            InitDataSource();
        }

        /// <summary>
        /// 初始化数据源
        /// </summary>
        private void InitDataSource()
        {
            // The option values are the strings "0" and "1". Their labels come from
            // ResourceHelper.FindKey at construction time.
            DevicePickUpStrategyDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DevicePickUpStrategyAuto"), Value = "0"},
                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DevicePickUpStrategyAccOn"), Value = "1"}
            };
            ImageOrVideoQualityDataSource = new List<KeyValueModel>();
            // Produces ten entries, 1 through 10, where Name and Value are the same number as
            // text. For example, i = 1 gives "1"/"1", and the loop stops before 11.
            for (var i = 1; i < 11; i++) ImageOrVideoQualityDataSource.Add(new KeyValueModel { Name = i.ToString(), Value = i.ToString() });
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
            // Only the first non-null result is applied. Once HasLoaded is true, later calls
            // return at once, so a second query result cannot overwrite edits made on the page. A
            // null param leaves HasLoaded false, so a later result can still load.
            if (param == null || HasLoaded) return;
            HasLoaded = true;
            // _devId is the only target OnSave uses, so a single-device save depends on this
            // method having run.
            _devId = param.DevId;
            CurrentData.Brightness = param.Data.Jt808ParamSetting.Brightness;
            CurrentData.Chroma = param.Data.Jt808ParamSetting.Chroma;
            CurrentData.Contrast = param.Data.Jt808ParamSetting.Contrast;
            CurrentData.DevicePickUpStrategy = param.Data.Jt808ParamSetting.DevicePickUpStrategy;
            CurrentData.ImageOrVideoQuality = param.Data.Jt808ParamSetting.ImageOrVideoQuality;
            CurrentData.MaxTalkLengthPerMonth = param.Data.Jt808ParamSetting.MaxTalkLengthPerMonth;
            CurrentData.MaxTalkLengthPerTime = param.Data.Jt808ParamSetting.MaxTalkLengthPerTime;
            CurrentData.MonitoringPhoneNumber = param.Data.Jt808ParamSetting.MonitoringPhoneNumber;
            CurrentData.PlatformPhoneNumber = param.Data.Jt808ParamSetting.PlatformPhoneNumber;
            CurrentData.PlatformSmsPhoneNumber = param.Data.Jt808ParamSetting.PlatformSmsPhoneNumber;
            CurrentData.PrivilegeSmsPhoneNumber = param.Data.Jt808ParamSetting.PrivilegeSmsPhoneNumber;
            CurrentData.ReceiveDeviceSmsPhoneNumber = param.Data.Jt808ParamSetting.ReceiveDeviceSmsPhoneNumber;
            CurrentData.ResetPhoneNumber = param.Data.Jt808ParamSetting.ResetPhoneNumber;
            CurrentData.RestartPhoneNumber = param.Data.Jt808ParamSetting.RestartPhoneNumber;
            CurrentData.Saturation = param.Data.Jt808ParamSetting.Saturation;
            // Called on _defaultConfig with CurrentData, the reverse of the call in OnRefresh, so
            // the values just loaded are what a refresh returns to.
            _defaultConfig.MemberClone(CurrentData);
        }

        /// <summary>
        /// 加载默认数据
        /// </summary>
        public override void OnRefresh()
        {
            // CurrentData is filled from _defaultConfig, which holds what LoadParams copied into
            // it. Before any load, _defaultConfig is a freshly constructed model.
            CurrentData.MemberClone(_defaultConfig);
        }

        /// <summary>
        /// 保存
        /// </summary>
        public override void OnSave()
        {
            // Wraps the single id in a list so that single and multi-device saves share
            // SaveToDevice.
            SaveToDevice(new List<string>() { _devId });
        }

        /// <summary>
        /// 保存到一组设备
        /// </summary>
        public override void OnSaveToMultiDevice()
        {
            // Nothing is sent here. The save runs only when the picker invokes SaveToMultiDevice
            // with its selection.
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
            // Only the NodeId of each selected node is kept. An empty selection yields an empty
            // list, which SaveToDevice ends early.
            var devs = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devs);
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        private void SaveToDevice(List<string> devs)
        {
            // The base save step runs before the empty check. When there is nothing to send,
            // IsBusy is cleared below, because no request callback will run to clear it.
            base.OnSave();
            if (devs == null || !devs.Any())
            {
                IsBusy = false; return;
            }
            // Ids are joined with a trailing comma and then trimmed. For example, ["A", "B"]
            // builds "A,B," and DevIds becomes "A,B".
            var devIds = new StringBuilder();
            devs.ForEach(dev => { devIds.Append(dev + ","); });
            var rt = new SetDevParamRequestModel<TalkMonitorParamModel>()
            {
                Cmd = "setParam",
                DevIds = devIds.ToString().Trim(','),
                Params = new TalkMonitorParamModel
                {
                    Brightness = CurrentData.Brightness,
                    Chroma = CurrentData.Chroma,
                    Contrast = CurrentData.Contrast,
                    DevicePickUpStrategy = CurrentData.DevicePickUpStrategy,
                    ImageOrVideoQuality = CurrentData.ImageOrVideoQuality,
                    MaxTalkLengthPerMonth = CurrentData.MaxTalkLengthPerMonth,
                    MaxTalkLengthPerTime = CurrentData.MaxTalkLengthPerTime,
                    MonitoringPhoneNumber = CurrentData.MonitoringPhoneNumber,
                    PlatformPhoneNumber = CurrentData.PlatformPhoneNumber,
                    PlatformSmsPhoneNumber = CurrentData.PlatformSmsPhoneNumber,
                    PrivilegeSmsPhoneNumber = CurrentData.PrivilegeSmsPhoneNumber,
                    ReceiveDeviceSmsPhoneNumber = CurrentData.ReceiveDeviceSmsPhoneNumber,
                    ResetPhoneNumber = CurrentData.ResetPhoneNumber,
                    RestartPhoneNumber = CurrentData.RestartPhoneNumber,
                    Saturation = CurrentData.Saturation,
                }
            };
            // The log entry is published before sending. It uses the untrimmed builder, so two ids
            // appear as "SaveToDevice(A,B,)", followed by the parameters as JSON.
            _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog
            {
                Content = "JtTalkMonitor SaveToDevice(" + devIds + ") params: " +
                          JsonHelper.SerializeObject(rt.Params)
            });
            // The first callback handles a reply and the second handles the request failing. Both
            // paths clear IsBusy.
            _jt808NetService.WebSocketRequest(rt, p =>
            {
                IsBusy = false; // 收到响应，修改限制标识
                var json = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                // A reply that does not parse into CommonResultModel, or that has a non-zero
                // ErrorCode, is shown as a failure.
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
