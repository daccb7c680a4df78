/*
 * Backs the vehicle monitoring settings page of a JT808 device and follows the same flow as the
 * DSM page. LoadParams copies the first matching query result into CurrentData and snapshots it
 * into _defaultConfig, and OnRefresh restores that snapshot. OnSave, or the device picker, routes
 * into SaveToDevice, which sends the values with the setXiangVehicleMonitorProperties command over
 * the WebSocket service and reports the result through ShowTipEvent. Photo resolution is the only
 * option list offered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model.Jt808;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    public class JtHuNanVehicleMonitorSettingViewModel : JtParamSetBaseViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private string _devId;
        private readonly IJt808NetService _jt808NetService;
        /// <summary>
        /// "255", the value of the Jt808NotModified entry in the photo resolution list.
        /// </summary>
        private readonly string _byteMaxString = byte.MaxValue.ToString();

        /// <summary>
        /// Restore point for OnRefresh, taken from CurrentData on the first successful load.
        /// </summary>
        private readonly JtHuNanVehiMonitorModel _defaultConfig;

        public JtHuNanVehiMonitorModel CurrentData { get; private set; }
        public List<KeyValueModel> TakePhotoResolutionDataSource { get; private set; }


        public JtHuNanVehicleMonitorSettingViewModel()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _defaultConfig = new JtHuNanVehiMonitorModel();
            CurrentData = new JtHuNanVehiMonitorModel();
            InitDataSource();
        }

        private void InitDataSource()
        {
            // Codes 1 to 6 name the sizes; the final entry carries "255".
            TakePhotoResolutionDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name = "352*288", Value = "1"},
                new KeyValueModel{Name = "704*288", Value = "2"},
                new KeyValueModel{Name = "704*576", Value = "3"},
                new KeyValueModel{Name = "640*480", Value = "4"},
                new KeyValueModel{Name = "1280*720", Value = "5"},
                new KeyValueModel{Name = "1920*1080", Value = "6"},
                new KeyValueModel{Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString}
            };
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = message });
        }

        public override void LoadParams(QueryJtParamResultModel param)
        {
            // Stored before the type check, so the save target follows the latest call even after
            // HasLoaded blocks the data copy.
            _devId = param.DevId;
            var vmModel = param as HuNanVehiMonitorJtParamResultModel;
            // Applies only the first HuNanVehiMonitorJtParamResultModel with non-null
            // VehiMonitorParams; the snapshot is taken after CurrentData is filled so OnRefresh
            // returns to the loaded values.
            if (vmModel?.VehiMonitorParams != null && !HasLoaded)
            {
                HasLoaded = true;
                CurrentData.DiffMemberClone(vmModel.VehiMonitorParams);
                _defaultConfig.MemberClone(CurrentData);
            }
        }

        public override void OnRefresh()
        {
            //恢复本地默认
            CurrentData.MemberClone(_defaultConfig);
        }

        public override void OnSave()
        {
            var devs = new List<string>
            {
                _devId
            };
            SaveToDevice(devs);
        }

        /// <summary>
        /// Nothing is sent here; the picker, showing online devices only with multi-select enabled,
        /// calls SaveToMultiDevice with the chosen nodes.
        /// </summary>
        public override void OnSaveToMultiDevice()
        {
            var param = new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = true,
                Callback = SaveToMultiDevice
            };
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(param);
        }

        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            // devices must not be null, since Select would throw before the empty-list guard in
            // SaveToDevice is reached.
            var devIds = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devIds);
        }

        private void SaveToDevice(List<string> devs)
        {
            base.OnSave();
            // Clears IsBusy so an empty list, such as an empty picker selection, does not leave
            // the page busy.
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }

            // Builds a comma-separated list, e.g. ["A", "B", "C"] gives "A,B,C" once the trailing
            // comma is trimmed.
            var devIds = new StringBuilder();
            devs.ForEach(dev => { devIds.Append(dev + ","); });

            var jt808CustomSetModel = new SetDevParamRequestModel<HuNanVehiMonitorParamsModel>
            {
                Cmd = "setXiangVehicleMonitorProperties",
                DevIds = devIds.ToString().Trim(','),
                Params = new HuNanVehiMonitorParamsModel()
            };
            // The request gets its own HuNanVehiMonitorParamsModel filled from CurrentData.
            jt808CustomSetModel.Params.DiffMemberClone(CurrentData);

            // Every outcome clears IsBusy; success needs a parsed result with ErrorCode 0, and
            // anything else, including the second callback, shows SaveFailed. 30000 is passed as
            // the final argument.
            _jt808NetService.WebSocketRequest(jt808CustomSetModel, (p) =>
            {
                IsBusy = false;

                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                if (result != null && result.ErrorCode == 0)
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
