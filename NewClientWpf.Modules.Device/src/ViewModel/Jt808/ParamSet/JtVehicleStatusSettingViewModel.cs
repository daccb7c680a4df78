/*
 * Edits the vehicle status properties of JT808 devices. LoadParams takes the status block from a
 * typed query result once, copies it into CurrentData and keeps a snapshot in _defaultConfig for
 * OnRefresh. The volume and resolution option lists each end in a not-modified entry whose value
 * is the text of byte.MaxValue. Saving sends CurrentData with the commonSetJT808Properties command
 * to the loaded device or to devices chosen in the picker, and the outcome is shown as a published
 * tip.
 */
namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    using Infrastructure;
    using Infrastructure.Interfaces;
    using NewClientWpf.Model;
    using Model.Jt808;
    using NewClientWpf.Model.JsonModel;
    using PubStubEvents;
    using Prism.Events;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Util;
    using Util.Extensions;
    using CommonServiceLocator;

    /// <summary>
    /// 车辆状态参数设置
    /// </summary>
    public class JtVehicleStatusSettingViewModel : JtParamSetBaseViewModel
    {
        private IJt808NetService _jt808NetService;
        private IEventAggregator _eventAggregator;
        private string _devId;
        /// <summary>
        /// Text of byte.MaxValue, "255", used as the value of every not-modified option.
        /// </summary>
        private readonly string _byteMaxString;
        /// <summary>
        /// Snapshot taken after loading. OnRefresh copies it back into CurrentData.
        /// </summary>
        private JtVehicleStatusModel _defaultConfig;

        /// <summary>
        /// 车辆状态数据
        /// </summary>
        public JtVehicleStatusModel CurrentData { get; private set; }

        /// <summary>
        /// 报警提示音量
        /// </summary>
        public List<KeyValueModel> AlarmPromptVolumeDataSource { get; private set; }

        /// <summary>
        /// 视频录像分辨率
        /// </summary>
        public List<KeyValueModel> VideoRecordResolutionDataSource { get; private set; }

        /// <summary>
        /// 拍照分辨率
        /// </summary>
        public List<KeyValueModel> TakePhotoResolutionDataSource { get; private set; }

        /// <summary>
        /// ctor.
        /// </summary>
        public JtVehicleStatusSettingViewModel()
        {
            _byteMaxString = byte.MaxValue.ToString();
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _defaultConfig = new JtVehicleStatusModel();
            CurrentData = new JtVehicleStatusModel();
            InitDataSource();
        }

        private void InitDataSource()
        {
            AlarmPromptVolumeDataSource = new List<KeyValueModel>();
            // Volume choices run from 0 to 8, since the loop stops before 9.
            for (int i = 0; i < 9; i++)
            {
                AlarmPromptVolumeDataSource.Add(new KeyValueModel
                {
                    Name = i.ToString(),
                    Value = i.ToString()
                });
            }
            AlarmPromptVolumeDataSource.Add(new KeyValueModel
            {
                Name = ResourceHelper.FindKey("Jt808NotModified"),
                Value = _byteMaxString
            });

            // Values 1 to 3 are the option codes in list order, followed by the not-modified
            // entry. The names come from fixed text or resource keys.
            TakePhotoResolutionDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = "1280*720",
                    Value = "1"
                },
                new KeyValueModel
                {
                    Name = "1920*1080",
                    Value = "2"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("MaxResolution"),
                    Value = "3"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Jt808NotModified"),
                    Value = _byteMaxString
                }
            };

            // Video resolution codes run from 1 to 5, followed by the not-modified entry.
            VideoRecordResolutionDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = "D1",
                    Value = "1"
                },
                new KeyValueModel
                {
                    Name = "WD1",
                    Value = "2"
                },
                new KeyValueModel
                {
                    Name = "720P",
                    Value = "3"
                },
                new KeyValueModel
                {
                    Name = "1080P",
                    Value = "4"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("MaxResolution"),
                    Value = "5"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Jt808NotModified"),
                    Value = _byteMaxString
                }
            };
        }

        /// <summary>
        /// Publishes a ShowTipEvent carrying the message for the tip window.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }

        /// <summary>
        /// 加载参数
        /// </summary>
        /// <param name="param"></param>
        public override void LoadParams(QueryJtParamResultModel param)
        {
            // The base type is cast to the vehicle-status result. A result of another type, a
            // missing status block or an earlier load all return without changes.
            var model = param as VehicleStatusJtParamResultModel;
            if (model?.VehicleStatusParams == null || HasLoaded)
            {
                return;
            }
            HasLoaded = true;
            _devId = param.DevId;
            // DiffMemberClone fills CurrentData from the status block. The snapshot is then taken
            // from CurrentData, so OnRefresh restores exactly these values.
            CurrentData.DiffMemberClone(model.VehicleStatusParams);
            _defaultConfig.MemberClone(CurrentData);
        }

        public override void OnRefresh()
        {
            // Copies the snapshot back, discarding unsaved edits.
            CurrentData.MemberClone(_defaultConfig);
        }

        public override void OnSave()
        {
            // Sends only to the loaded device. Before LoadParams that ID is null, which gives a
            // one-item list.
            SaveToDevice(new List<string> { _devId });
        }

        public override void OnSaveToMultiDevice()
        {
            // Opens the picker, limited to online devices with check boxes. SaveToMultiDevice runs
            // later as its callback.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = true,
                Callback = SaveToMultiDevice
            });
        }

        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            // Each selected node's NodeId becomes a device ID. Status properties have no separate
            // 2019 path.
            var devs = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devs);
        }

        private void SaveToDevice(List<string> devs)
        {
            // The base OnSave runs first. The early return for a null or empty list and both
            // callbacks clear IsBusy.
            base.OnSave();
            if (devs?.Any() != true)
            {
                IsBusy = false;
                return;
            }
            // The IDs become one comma-separated string with the trailing comma trimmed.
            var devIds = new StringBuilder();
            devs.ForEach(dev =>
            {
                devIds.Append(dev + ",");
            });
            var sendModel =
                new SetDevParamRequestModel<SetVehicleStatusParamsModel>
                {
                    Cmd = "commonSetJT808Properties",
                    DevIds = devIds.ToString().Trim(','),
                    Params = new SetVehicleStatusParamsModel()
                };
            // Copies the status values from CurrentData into the request's VehicleStatus object
            // with DiffMemberClone before sending.
            sendModel.Params.VehicleStatus.DiffMemberClone(CurrentData);
            _jt808NetService.WebSocketRequest(sendModel, p =>
            {
                // 设置成功
                IsBusy = false;
                // Success requires a reply that parses to a CommonResultModel with ErrorCode 0.
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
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
                // On failure, the busy state is cleared and the tip is shown.
                IsBusy = false;
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, 30 * 1000);
        }
    }
}
