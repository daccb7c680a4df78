/*
 * Backs the driver-comparison parameter page. LoadParams fills CurrentData once from the device
 * reply and keeps the loaded values in _defaultConfig for OnRefresh. Single-device and
 * multi-device saves both go through SaveToDevice, which sends a setXiangFaceRecognitionProperties
 * request and publishes a success or failure tip. AudioPlayResultEnable is shifted down by one
 * when loaded and up by one when sent, so the page edits a value one lower than the one the device
 * reports.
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
using System.Collections.Generic;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    public class JtHuNanDriverComparisonSettingViewModel : JtParamSetBaseViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IJt808NetService _jt808NetService;

        private string _devId;
        private readonly string _byteMaxString = System.Byte.MaxValue.ToString();

        private readonly JtHuNanDriverComparisonModel _defaultConfig;
        public JtHuNanDriverComparisonModel CurrentData { get; private set; }

        public JtHuNanDriverComparisonSettingViewModel()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();

            _defaultConfig = new JtHuNanDriverComparisonModel();

            CurrentData = new JtHuNanDriverComparisonModel();
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }

        public override void LoadParams(QueryJtParamResultModel param)
        {
            // The device id is stored before any check, so even an ignored or repeated reply
            // changes which device OnSave targets.
            _devId = param.DevId;
            if (!(param is HuNanDriverComparisonJtParamResultModel driverComparisonParam) ||
                driverComparisonParam.DriverComparisonParams == null || HasLoaded)
            {
                return;
            }

            HasLoaded = true;

            CurrentData.DiffMemberClone(driverComparisonParam.DriverComparisonParams);

            // Lowers values above zero by one, e.g. 2 from the device shows as 1, while 0 stays 0.
            // This happens before the snapshot is taken, so OnRefresh restores the shifted value.
            if (CurrentData.AudioPlayResultEnable > 0)
            {
                CurrentData.AudioPlayResultEnable -= 1;
            }

            _defaultConfig.MemberClone(CurrentData);
        }

        public override void OnRefresh()
        {
            CurrentData.MemberClone(_defaultConfig);
        }

        public override void OnSave()
        {
            SaveToDevice(new List<string> { _devId });
        }

        public override void OnSaveToMultiDevice()
        {
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam {IsSupportCheck = true, IsOnlyShowOnline = true, Callback = SaveToMultiDevice});
        }

        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            // Each selected node contributes its NodeId. An empty selection stops at the
            // empty-list check in SaveToDevice.
            var devs = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devs);
        }

        private void SaveToDevice(List<string> devs)
        {
            base.OnSave();

            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }

            var devIds = new StringBuilder();
            // Joins the ids with commas, and Trim drops the trailing one, e.g. ["A","B"] becomes
            // "A,B".
            devs.ForEach(dev => { devIds.Append(dev + ","); });

            var jsonModel = new SetDevParamRequestModel<HuNanDriverComparisonParamsModel>
            {
                Cmd = "setXiangFaceRecognitionProperties",
                DevIds = devIds.ToString().Trim(','),
                Params = new HuNanDriverComparisonParamsModel()
            };
            jsonModel.Params.DiffMemberClone(CurrentData);
            // Overwrites the copied value with CurrentData's value plus one to undo the load
            // shift. A loaded 2, shown as 1, is sent as 2, but a loaded 0, left at 0, is sent as
            // 1.
            jsonModel.Params.AudioPlayResultEnable = CurrentData.AudioPlayResultEnable + 1;

            _jt808NetService.WebSocketRequest(jsonModel, param =>
            {
                IsBusy = false;

                // Counts the save as a success only when the reply deserializes and ErrorCode is
                // 0. Otherwise the failure tip is shown.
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
                // Timeout clears IsBusy and shows the failure tip.
                IsBusy = false;
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, 30000);
        }
    }
}
