/*
 * Backs a settings page for DSM parameters of a JT808 device. CurrentData holds the editable
 * values, _defaultConfig keeps a snapshot of the first loaded values, and fixed option lists feed
 * the page's combo boxes. LoadParams fills both objects from a query result, and OnRefresh
 * restores CurrentData from the snapshot. Both save commands converge on SaveToDevice, which sends
 * the values to one or many devices over the WebSocket service and reports the outcome through a
 * tip event. LoadParams has to run before OnSave, since it sets the device ID that OnSave targets.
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
    /// <summary>
    /// Overrides the load, refresh and save hooks of JtParamSetBaseViewModel; HasLoaded and IsBusy
    /// are not declared here and come from that base.
    /// </summary>
    public class JtHuNanDsmSettingViewModel : JtParamSetBaseViewModel
    {
        private readonly IJt808NetService _jt808NetService;
        private readonly IEventAggregator _eventAggregator;
        private string _devId;
        /// <summary>
        /// Text of byte.MaxValue, "255"; every option list built below uses it as the value of its
        /// Jt808NotModified entry.
        /// </summary>
        private readonly string _byteMaxString = byte.MaxValue.ToString();

        /// <summary>
        /// Snapshot of the values as first loaded; OnRefresh copies it back into CurrentData.
        /// </summary>
        private readonly JtHuNanDsmModel _defaultConfig;

        public JtHuNanDsmModel CurrentData { get; private set; }
        public List<KeyValueModel> AlarmPromptVolumeDataSource { get; private set; }
        public List<KeyValueModel> VideoRecordResolutionDataSource { get; private set; }
        public List<KeyValueModel> ActiveTakePhotoStrategyDataSource { get; private set; }
        public List<KeyValueModel> TakePhotoResolutionDataSource { get; private set; }

        public JtHuNanDsmSettingViewModel()
        {
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _defaultConfig = new JtHuNanDsmModel();
            CurrentData = new JtHuNanDsmModel();
            InitDataSource();
        }

        /// <summary>
        /// Builds the option lists once, from the constructor; each Value is the string code stored
        /// for a choice and each Name is its display text.
        /// </summary>
        private void InitDataSource()
        {
            AlarmPromptVolumeDataSource = new List<KeyValueModel>();
            // Volume levels 0 to 8 use the digit as both name and value, so with the entry added
            // after the loop the list holds 10 items.
            for (int i = 0; i < 9; i++)
            {
                AlarmPromptVolumeDataSource.Add(new KeyValueModel() { Name = i.ToString(), Value = i.ToString() });
            }
            AlarmPromptVolumeDataSource.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString });

            // Strategy codes 0 to 4 in order, then the 255 entry.
            ActiveTakePhotoStrategyDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyDisable"), Value = "0"},
                new KeyValueModel{Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyFixTime"), Value = "1"},
                new KeyValueModel{Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyFixDistance"), Value = "2"},
                new KeyValueModel{Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyInsertCard"), Value = "3"},
                new KeyValueModel{Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyFire"), Value = "4"},
                new KeyValueModel{Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString}
            };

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

            // Video resolution codes run from 1 to 7 and are separate from the photo resolution
            // codes above, which stop at 6.
            VideoRecordResolutionDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name = "CIF", Value = "1"},
                new KeyValueModel{Name = "HD1", Value = "2"},
                new KeyValueModel{Name = "D1", Value = "3"},
                new KeyValueModel{Name = "WD1", Value = "4"},
                new KeyValueModel{Name = "VGA", Value = "5"},
                new KeyValueModel{Name = "720P", Value = "6"},
                new KeyValueModel{Name = "1080P", Value = "7"},
                new KeyValueModel{Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString}
            };
        }

        /// <summary>
        /// Shows a message by publishing ShowTipEvent rather than opening a window itself; here it
        /// only reports save results.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = message });
        }

        /// <summary>
        /// _devId is taken on every call, even when the data copy below is skipped because
        /// HasLoaded is already set.
        /// </summary>
        public override void LoadParams(QueryJtParamResultModel param)
        {
            _devId = param.DevId;
            var hnDsmModel = param as HuNanDsmJtParamResultModel;
            // Only the first result that is a HuNanDsmJtParamResultModel with non-null DsmParams
            // is applied; later calls leave the edits in CurrentData untouched.
            if (hnDsmModel?.DsmParams == null || HasLoaded) return;
            HasLoaded = true;
            // CurrentData is filled first and the snapshot is then taken from it, so a refresh
            // returns to the loaded device values rather than to a fresh model's defaults.
            CurrentData.DiffMemberClone(hnDsmModel.DsmParams);
            _defaultConfig.MemberClone(CurrentData);
        }

        public override void OnRefresh()
        {
            //恢复本地默认
            CurrentData.MemberClone(_defaultConfig);
        }

        /// <summary>
        /// Saves to the single device named by the latest LoadParams call.
        /// </summary>
        public override void OnSave()
        {
            var devs = new List<string>
            {
                _devId
            };
            SaveToDevice(devs);
        }


        /// <summary>
        /// Opens the device picker, limited to online devices and with multi-select enabled;
        /// nothing is sent here, and the save happens when the picker invokes SaveToMultiDevice.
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

        /// <summary>
        /// devices must not be null, since Select would throw before SaveToDevice's empty-list
        /// guard runs; an empty selection reaches that guard and only clears IsBusy.
        /// </summary>
        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            var devIds = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devIds);
        }

        private void SaveToDevice(List<string> devs)
        {
            // The base call is expected to set IsBusy; every exit path below clears it.
            base.OnSave();
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }

            // Joins the IDs with commas and trims the trailing one, e.g. ["A", "B"] becomes "A,B,"
            // and then "A,B".
            var devIds = new StringBuilder();
            devs.ForEach(dev => { devIds.Append(dev + ","); });

            var jt808CustomSetModel = new SetDevParamRequestModel<HuNanDsmParamsModel>
            {
                Cmd = "setXiangDsmProperties",
                DevIds = devIds.ToString().Trim(','),
                Params = new HuNanDsmParamsModel()
            };
            // The request carries its own HuNanDsmParamsModel filled from CurrentData, so the
            // object bound to the page is not itself sent.
            jt808CustomSetModel.Params.DiffMemberClone(CurrentData);

            // IsBusy is cleared in the response handler before parsing, and only a parsed result
            // with ErrorCode 0 counts as success; a null result or any other code shows
            // SaveFailed. The second callback also clears IsBusy and shows SaveFailed. 30000 is
            // passed as the final argument.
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
