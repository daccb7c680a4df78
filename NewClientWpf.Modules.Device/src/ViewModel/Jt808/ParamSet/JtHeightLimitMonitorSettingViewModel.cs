/*
 * Runs a parameter page for a height-limit monitoring block, with no option lists: LoadParams
 * fills CurrentData from the first usable query result and keeps a copy in _defaultConfig so
 * OnRefresh can restore it. Saving sends CurrentData to the device remembered at load time, or,
 * through a published device-picker event, to the devices chosen there. Both routes meet in
 * SaveToDevice, which issues one commonSetJT808Properties request and publishes a success or
 * failure tip.
 */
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
    public class JtHeightLimitMonitorSettingViewModel : JtParamSetBaseViewModel
    {
        private readonly IJt808NetService _jt808NetService;
		private readonly IEventAggregator _eventAggregator;

	    /// <summary>
	    /// Recorded by LoadParams and used as the only target of OnSave; null until a result is
	    /// accepted.
	    /// </summary>
	    private string _devId;
        /// <summary>
        /// Snapshot filled only by LoadParams and read by OnRefresh.
        /// </summary>
        private readonly JtHeightLimitMonitorModel _defaultConfig;
        /// <summary>
        /// Get-only, so the instance created in the constructor is the one the page edits for its
        /// whole life.
        /// </summary>
        public JtHeightLimitMonitorModel CurrentData { get; }

        //构造方法
        public JtHeightLimitMonitorSettingViewModel()
        {
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
			_eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
			_defaultConfig = new JtHeightLimitMonitorModel();
            CurrentData = new JtHeightLimitMonitorModel();
        }

        /// <summary>
        /// 显示提示
        /// </summary>
        /// <param name="message"></param>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = message
            });
        }

        public override void LoadParams(QueryJtParamResultModel param)
        {
            // A result of any other type becomes null here and is ignored.
            var temp = param as HeightLimitMonitorJtParamResultModel;
            if (temp?.HeightLimitMonitorParams == null)
                return;
            // Only the first non-empty result is applied. Because the null check runs first, an
            // empty result never sets HasLoaded.
            if (HasLoaded)
            {
                return;
            }
            HasLoaded = true;
            _devId = param.DevId;
            CurrentData.DiffMemberClone(temp.HeightLimitMonitorParams);
            // Copied after CurrentData is filled so the snapshot holds the loaded values.
            _defaultConfig.MemberClone(CurrentData);
        }

        public override void OnRefresh()
        {
            CurrentData.MemberClone(_defaultConfig);
        }

        public override void OnSave()
        {
            SaveToDevice(new System.Collections.Generic.List<string> { _devId });
        }
        public override void OnSaveToMultiDevice()
        {
            // Shows the picker with IsSupportCheck and IsOnlyShowOnline set; nothing is sent until
            // it calls SaveToMultiDevice.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = true,
                Callback = SaveToMultiDevice
            });
        }

        //保存到多台设备
        private void SaveToMultiDevice(System.Collections.Generic.List<DeviceNode> devices)
        {
            var devs = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devs);
        }

        //保存到设备
        private void SaveToDevice(System.Collections.Generic.List<string> devs)
        {
            // After base.OnSave, IsBusy is reset on each path: here for a null or empty list,
            // otherwise in either request callback.
            base.OnSave();
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }
            // Ids are comma-joined and the trailing comma trimmed, so ids P and Q give "P,Q".
            var devIds = new StringBuilder();
            devs.ForEach(dev => devIds.Append(dev + ","));
            var data = new SetDevParamRequestModel<SetHeightLimitMonitorParamsModel>
            {
                Cmd = "commonSetJT808Properties",
                DevIds = devIds.ToString().Trim(','),
                Params = new SetHeightLimitMonitorParamsModel()
            };

            // The HeightLimit part of the fresh Params model is filled from CurrentData at send
            // time.
            data.Params.HeightLimit.DiffMemberClone(CurrentData);
            _jt808NetService.WebSocketRequest(data, p =>
            {
                IsBusy = false;
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                // Only a non-null result with ErrorCode 0 counts as success; anything else shows
                // the failure tip.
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
                IsBusy = false;
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            });
        }
    }

}
