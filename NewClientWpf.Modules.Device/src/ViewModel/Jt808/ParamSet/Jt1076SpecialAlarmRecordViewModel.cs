/*
 * Lets the user edit a device's special-alarm recording settings, a storage limit and two minute
 * values, and write them back to one or more devices. LoadParams fills CurrentData from the first
 * usable query result and then snapshots it into _defaultConfig, which OnRefresh copies back.
 * OnSave targets the loaded device, while OnSaveToMultiDevice gets its targets from a device
 * picker callback. Both go through SaveToDevice, which sends a "setSpecialAlarmRecording" command
 * and shows a tip with the outcome.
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

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    public class Jt1076SpecialAlarmRecordViewModel : JtParamSetBaseViewModel
    {
        private IJt808NetService _jt808NetService;
        private IEventAggregator _eventAggregator;
        private Jt1076SpecialAlarmRecordModel _defaultConfig; //保存下发设备的值用于回滚
        /// <summary>
        /// Stays null until LoadParams accepts a result, and OnSave uses it as its only target.
        /// </summary>
        private string _devId;
        public Jt1076SpecialAlarmRecordModel CurrentData { get; private set; } //当前值

        public Jt1076SpecialAlarmRecordViewModel()
        {
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _defaultConfig = new Jt1076SpecialAlarmRecordModel();
            CurrentData = new Jt1076SpecialAlarmRecordModel();
        }
        /// <summary>
        ///     弹出提示框
        /// </summary>
        /// <param name="message"></param>
        private void ShowTip(string message)
        {
            // Published as a ShowTipEvent; a subscriber to that event does the actual display.
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = message
            });
        }

        public override void LoadParams(QueryJtParamResultModel param)
        {
            // Returns with nothing changed when the result has no recording block or a load
            // already happened, so later queries on the same instance are ignored.
            if (param?.Data.SpecialAlarmRecordParams == null || HasLoaded)
            {
                return;
            }
            HasLoaded = true;
            _devId = param.DevId;

            // The three values are copied as they arrive; nothing here checks their ranges.
            CurrentData.MaxRecordingMinute = param.Data.SpecialAlarmRecordParams.MaxRecordingMinute;
            CurrentData.StorageLimit = param.Data.SpecialAlarmRecordParams.StorageLimit;
            CurrentData.BeforeAlarmMinute = param.Data.SpecialAlarmRecordParams.BeforeAlarmMinute;
            
            //保存数据
            _defaultConfig.MemberClone(CurrentData);
        }

        /// <summary>
        ///     刷新当前数据
        /// </summary>
        public override void OnRefresh()
        {
            // Copies the load-time snapshot back into CurrentData, discarding unsaved edits.
            CurrentData.MemberClone(_defaultConfig);
        }

        /// <summary>
        ///     保存到一个设备
        /// </summary>
        public override void OnSave()
        {
            SaveToDevice(new List<string>() { _devId });
        }

        /// <summary>
        ///     保存到多个设备
        /// </summary>
        public override void OnSaveToMultiDevice()
        {
            // The save happens only when the picker calls SaveToMultiDevice with the chosen nodes;
            // the flags ask for checkable, online-only nodes.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = true,
                Callback = SaveToMultiDevice
            });
        }

        /// <summary>
        ///     保存到多个设备
        /// </summary>
        /// <param name="devices"></param>
        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            // Each node's NodeId becomes a device ID in the command.
            var devs = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devs);
        }

        /// <summary>
        ///     保存到设备
        /// </summary>
        /// <param name="devs"></param>
        private void SaveToDevice(List<string> devs)
        {
            // base.OnSave runs before the empty check; with no target, IsBusy is cleared and
            // nothing is sent.
            base.OnSave();
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }
            //设备ID
            var devIds = new System.Text.StringBuilder();
            // The trailing comma is trimmed when DevIds is set below, so {"A1","B2"} is sent as
            // "A1,B2".
            devs.ForEach(dev => { devIds.Append(dev + ","); });
            // One command covers every target, so all devices get the same three values from
            // CurrentData.
            var cmd = new SetDevParamRequestModel<SpecialAlarmRecordingParametersModel>
            {
                Cmd = "setSpecialAlarmRecording",
                DevIds = devIds.ToString().Trim(','),
                Params = new SpecialAlarmRecordingParametersModel
                {
                    StorageLimit = CurrentData.StorageLimit,
                    MaxRecordingMinute = CurrentData.MaxRecordingMinute,
                    BeforeAlarmMinute = CurrentData.BeforeAlarmMinute
                }
            };

            // Only ErrorCode 0 in a parsed reply counts as success. The timeout callback, after
            // 30000 ms, clears IsBusy and shows a failure tip.
            _jt808NetService.WebSocketRequest(cmd, p =>
            {
                // IsBusy is cleared before the reply is parsed, so the view leaves its busy state
                // whichever tip follows.
                IsBusy = false;
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                if (result != null && result.ErrorCode == 0)
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                else
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, () => { IsBusy = false; ShowTip(ResourceHelper.FindKey("SaveFailed")); }, 30000);
        }
    }
}
