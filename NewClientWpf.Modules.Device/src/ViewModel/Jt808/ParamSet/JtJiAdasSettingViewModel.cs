/*
 * Backs the ADAS settings page of a JT808 device in the same pattern as the other parameter pages.
 * The first matching query result is copied into CurrentData and snapshotted in _defaultConfig,
 * OnRefresh restores the snapshot, and both save commands converge on SaveToDevice. Unlike
 * JtHuNanDsmSettingViewModel, it sends the generic commonSetJT808Properties command with the
 * values in a nested AdasParams object, and it records the device ID only when data is actually
 * loaded. Four option lists feed the page's combo boxes, and save results are shown through
 * ShowTipEvent.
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
    public class JtJiAdasSettingViewModel : JtParamSetBaseViewModel
    {
        private IJt808NetService _jt808NetService;
        private IEventAggregator _eventAggregator;
        private string _devId;
        /// <summary>
        /// "255", the value of the Jt808NotModified entry at the end of every option list.
        /// </summary>
        private string _byteMaxString = byte.MaxValue.ToString();

        /// <summary>
        /// Copy of the loaded values that OnRefresh writes back into CurrentData.
        /// </summary>
        private JtJiAdasModel _defaultConfig;

        public JtJiAdasModel CurrentData { get; private set; }
        public List<KeyValueModel> AlarmPromptVolumeDataSource { get; private set; }
        public List<KeyValueModel> VideoRecordResolutionDataSource { get; private set; }
        public List<KeyValueModel> ActiveTakePhotoStrategyDataSource { get; private set; }
        public List<KeyValueModel> TakePhotoResolutionDataSource { get; private set; }


        public JtJiAdasSettingViewModel()
        {
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _defaultConfig = new JtJiAdasModel();
            CurrentData = new JtJiAdasModel();
            InitDataSource();
        }

        /// <summary>
        /// Called once from the constructor; the lists are not rebuilt later, so resource text is
        /// read only at that time.
        /// </summary>
        private void InitDataSource()
        {
            AlarmPromptVolumeDataSource = new List<KeyValueModel>();
            // Volume levels 0 to 8 with matching name and value, then the 255 entry, for 10 items.
            for (int i = 0; i < 9; i++)
            {
                AlarmPromptVolumeDataSource.Add(new KeyValueModel() { Name = i.ToString(), Value = i.ToString() });
            }
            AlarmPromptVolumeDataSource.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString });

            // Only codes 0 to 2 are offered here before the 255 entry; the DSM page's list also
            // has codes 3 and 4.
            ActiveTakePhotoStrategyDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyDisable"), Value = "0"},
                new KeyValueModel{Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyFixTime"), Value = "1"},
                new KeyValueModel{Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyFixDistance"), Value = "2"},
                new KeyValueModel{Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString}
            };

            // Photo resolution codes 1 to 6; the video list below uses its own codes 1 to 7.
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

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = message });
        }

        /// <summary>
        /// _devId is set only inside the branch, so the first call that carries AdasParams records
        /// it and later calls do not change it.
        /// </summary>
        public override void LoadParams(QueryJtParamResultModel param)
        {
            var jiAdasModel = param as JiAdasJtParamResultModel;
            // Guards on both the cast and AdasParams; the snapshot is taken after CurrentData is
            // filled, so a refresh returns to the loaded device values.
            if (jiAdasModel?.AdasParams != null && !HasLoaded)
            {
                HasLoaded = true;
                _devId = param.DevId;
                CurrentData.DiffMemberClone(jiAdasModel.AdasParams);
                _defaultConfig.MemberClone(CurrentData);
            }
        }

        public override void OnRefresh()
        {
            //恢复本地默认
            CurrentData.MemberClone(_defaultConfig);
        }

        /// <summary>
        /// Targets the single device recorded by LoadParams.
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
        /// Shows the picker with online devices only and multi-select on; SaveToMultiDevice
        /// receives the selection later.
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
        /// Maps the chosen nodes to their NodeId values; a null list makes Select throw, and an
        /// empty one ends in SaveToDevice's empty-list guard.
        /// </summary>
        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            var devIds = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devIds);
        }

        private void SaveToDevice(List<string> devs)
        {
            base.OnSave();
            // Clears IsBusy so an empty selection does not leave the page busy.
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }

            // Comma-joins the IDs and trims the trailing comma, e.g. ["A"] gives "A," and then
            // "A".
            var devIds = new StringBuilder();
            devs.ForEach(dev => { devIds.Append(dev + ","); });

            // The generic command carries the ADAS values inside a SetJiAdasParamsModel wrapper
            // rather than a flat parameter model.
            var requestModel = new SetDevParamRequestModel<SetJiAdasParamsModel>
            {
                Cmd = "commonSetJT808Properties",
                DevIds = devIds.ToString().Trim(','),
                Params = new SetJiAdasParamsModel()
            };
            // Relies on a new SetJiAdasParamsModel already holding a non-null AdasParams;
            // CurrentData is copied into that nested object, not into Params itself.
            requestModel.Params.AdasParams.DiffMemberClone(CurrentData);

            // The response handler clears IsBusy first, then treats only a parsed result with
            // ErrorCode 0 as success; the second callback also clears IsBusy and shows SaveFailed.
            // 30000 is passed as the final argument.
            _jt808NetService.WebSocketRequest(requestModel, (p) =>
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
