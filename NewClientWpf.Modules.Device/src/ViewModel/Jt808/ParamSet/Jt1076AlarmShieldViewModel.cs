/*
 * Alarm-shield settings page that takes values from a shared parameter query result, keeps a
 * snapshot for reverting, and sends edited values back. LoadParams copies AlarmShieldSetting into
 * CurrentData once and clones it into _defaultConfig, and OnRefresh restores CurrentData from that
 * snapshot. OnSave targets the loaded device, while OnSaveToMultiDevice opens a device picker
 * whose selection also goes to SaveToDevice. SaveToDevice calls the base OnSave first, then sends
 * a setAlarmShield request and clears IsBusy on every exit path.
 */
using CommonServiceLocator;
using Newtonsoft.Json;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Modules.Device.Model.Jt808;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    public class Jt1076AlarmShieldViewModel:JtParamSetBaseViewModel
    {
        private IJt808NetService _jt808NetService;
        private IEventAggregator _eventAggregator;
        private string _devId;

        /// <summary>
        /// Snapshot of the values as loaded; OnRefresh reverts to it, and saving does not update
        /// it.
        /// </summary>
        private Jt1076AlarmShieldModel _defaultConfig;
        public Jt1076AlarmShieldModel CurrentData { get; private set; }

        public Jt1076AlarmShieldViewModel()
        {
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            _defaultConfig = new Jt1076AlarmShieldModel();
            CurrentData = new Jt1076AlarmShieldModel();
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
            {
                Message = message
            });
        }

        #region PublicMethods

        public override void LoadParams(QueryJtParamResultModel param)
        {
            // Returns without change when param is null, no AlarmShieldSetting is present, or
            // values were already loaded. A later query result therefore never overwrites the
            // user's edits.
            if (param?.Data.AlarmShieldSetting == null || this.HasLoaded)
            {
                return;
            }
            HasLoaded = true;
            // The device id comes from the query result, so OnSave targets the device that
            // supplied these values.
            _devId = param.DevId;
            CurrentData.AbnormalDrivingBehavior = param.Data.AlarmShieldSetting.AbnormalDrivingBehavior;
            CurrentData.BusOverload = param.Data.AlarmShieldSetting.BusOverload;
            CurrentData.CameraCovered = param.Data.AlarmShieldSetting.CameraCoverd;
            CurrentData.OtherVideoDeviceFault = param.Data.AlarmShieldSetting.OtherVideoDeviceFault;
            CurrentData.Storage = param.Data.AlarmShieldSetting.Storage;
            CurrentData.VideoLost = param.Data.AlarmShieldSetting.VideoLost;
            CurrentData.SpecialAlarmStorageFullWarning = param.Data.AlarmShieldSetting.SpecialAlarmStorageFullWarning;

            // Copies the loaded values into the snapshot used by OnRefresh.
            _defaultConfig.MemberClone(CurrentData);          
        }

        public override void OnRefresh()
        {
            // Throws away edits by copying the snapshot back; before LoadParams has run, both
            // objects are fresh defaults.
            CurrentData.MemberClone(_defaultConfig);
        }

        public override void OnSave()
        {
            SaveToDevice(new List<string>() {_devId});
        }
        public override void OnSaveToMultiDevice()
        {
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam()
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = true,
                Callback = SaveToMultiDevice
            });
        }
        /// <summary>
        /// Picker callback; each selected device's NodeId becomes a target id.
        /// </summary>
        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            List<string> devIds = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devIds);
        }


        private void SaveToDevice(List<string> devs)
        {
            // The base OnSave runs before the list is checked, and the empty-list branch clears
            // IsBusy itself.
            base.OnSave();

            // A null or empty list sends no request.
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }

            // Builds a comma list and trims it, e.g. ["A","B"] gives "A,B," then "A,B".
            StringBuilder devIds = new StringBuilder();
            devs.ForEach((dev) =>
            {
                devIds.Append(dev + ',');
            });

            var request = new SetDevParamRequestModel<AlarmShieldSettingsModel>
            {
                Cmd = "setAlarmShield", 
                DevIds = devIds.ToString().Trim(','),
                Params = new AlarmShieldSettingsModel()
                {
                    AbnormalDrivingBehavior = CurrentData.AbnormalDrivingBehavior,
                    BusOverload = CurrentData.BusOverload,
                    CameraCoverd = CurrentData.CameraCovered,
                    OtherVideoDeviceFault = CurrentData.OtherVideoDeviceFault,
                    Storage = CurrentData.Storage,
                    VideoLost = CurrentData.VideoLost,
                    SpecialAlarmStorageFullWarning = CurrentData.SpecialAlarmStorageFullWarning
                }
            };
            _jt808NetService.WebSocketRequest(request, (p) =>
            {
                IsBusy = false;
                var response = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                // A reply that does not parse or has a nonzero ErrorCode is reported as failed; on
                // success this page stays open.
                if (response != null && response.ErrorCode == 0)
                {
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
                }
            }, () =>
            {
                // Request failure: clears busy and reports a failed save.
                IsBusy = false;
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            });

        }

        #endregion
    }
}
