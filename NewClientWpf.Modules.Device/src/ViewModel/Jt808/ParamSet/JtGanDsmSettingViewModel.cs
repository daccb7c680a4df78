/*
 * Backs a parameter page that reads a GanDsm parameter block for one device, lets the user edit it
 * through CurrentData and fixed option lists, and writes it back to one or many devices.
 * LoadParams fills CurrentData from the first usable query result and keeps a copy in
 * _defaultConfig, which OnRefresh copies back to drop edits. OnSave targets the device remembered
 * by LoadParams. OnSaveToMultiDevice publishes a device-picker request whose callback is
 * SaveToMultiDevice. Both save paths end in SaveToDevice, which sends one commonSetJT808Properties
 * request through the JT808 service and reports the outcome by publishing a tip event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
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
    public class JtGanDsmSettingViewModel : JtParamSetBaseViewModel
    {
        private IJt808NetService _jt808NetService = null;
        private IEventAggregator _eventAggregator = null;
        /// <summary>
        /// Device id taken from the loaded result; OnSave sends only to this id, and it stays null
        /// until LoadParams has accepted a result.
        /// </summary>
        private string _devId = null;
        /// <summary>
        /// Text form of byte.MaxValue, that is "255", used as the Value of the last entry in every
        /// option list, the entry labelled through the Jt808NotModified resource key.
        /// </summary>
        private string _byteMaxString = null;
        /// <summary>
        /// Snapshot of CurrentData as loaded. Only LoadParams writes it, so edits and saves leave
        /// it unchanged, and OnRefresh restores from it.
        /// </summary>
        private JtGanDsmModel _defaultConfig = null;
        /// <summary>
        /// The object the page edits. The class never assigns a new instance after the constructor;
        /// LoadParams and OnRefresh write into this one, so anything holding a reference keeps the
        /// same object.
        /// </summary>
        public JtGanDsmModel CurrentData { get; private set; }
        public List<KeyValueModel> AlarmPromptVolumeDataSource { get; private set; } 
        public List<KeyValueModel> VideoRecordResolutionDataSource { get; private set; } 
        public List<KeyValueModel> ActiveTakePhotoStrategyDataSource { get; private set; } 
        public List<KeyValueModel> TakePhotoResolutionDataSource { get; private set; } 

        //构造方法
        public JtGanDsmSettingViewModel()
        {
            // Must be set before InitDataSource runs, because each list's last entry reads it; if
            // the order were swapped, those entries would get a null Value.
            _byteMaxString = byte.MaxValue.ToString();
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _defaultConfig = new JtGanDsmModel();
            CurrentData = new JtGanDsmModel();
            InitDataSource();
        }
        /// <summary>
        /// 初始化数据源
        /// </summary>
        private void InitDataSource()
        {
            AlarmPromptVolumeDataSource = new List<KeyValueModel>();
            // Volume choices 0 to 8, since i < 9 gives nine entries whose Name and Value are the
            // same digit; the 255 entry added after them makes ten in all.
            for (int i = 0; i < 9; i++)
            {
                AlarmPromptVolumeDataSource.Add(new KeyValueModel {Name = i.ToString(), Value = i.ToString()});
            }
            AlarmPromptVolumeDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString });

            // Codes 0 to 3 as strings, each with a localized label, then the 255 entry, so the
            // list has five items.
            ActiveTakePhotoStrategyDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyDisable"),
                    Value = "0"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyFixTime"),
                    Value = "1"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyFixDistance"),
                    Value = "2"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyInsertCard"),
                    Value = "3"
                },
                new KeyValueModel {Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString}
            };

            // Codes start at 1, with no 0 entry; the six codes 1 to 6 are labelled with the pixel
            // sizes shown as names, and 255 closes the list.
            TakePhotoResolutionDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = "352*288",
                    Value = "1"
                },
                new KeyValueModel
                {
                    Name = "704*288",
                    Value = "2"
                },
                new KeyValueModel
                {
                    Name = "704*576",
                    Value = "3"
                },
                new KeyValueModel
                {
                    Name = "640*480",
                    Value = "4"
                },
                new KeyValueModel
                {
                    Name = "1280*720",
                    Value = "5"
                },
                new KeyValueModel
                {
                    Name = "1920*1080",
                    Value = "6"
                },                        
                new KeyValueModel {Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString}
            };
            // Same layout as the photo list but with seven named formats on codes 1 to 7, followed
            // by 255.
            VideoRecordResolutionDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = "CIF",
                    Value = "1"
                },
                new KeyValueModel
                {
                    Name = "HD1",
                    Value = "2"
                },
                new KeyValueModel
                {
                    Name = "D1",
                    Value = "3"
                },
                new KeyValueModel
                {
                    Name = "WD1",
                    Value = "4"
                },
                new KeyValueModel
                {
                    Name = "VGA",
                    Value = "5"
                },
                new KeyValueModel
                {
                    Name = "720P",
                    Value = "6"
                },
                new KeyValueModel
                {
                    Name = "1080P",
                    Value = "7"
                },
                new KeyValueModel {Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString}
            };
        }

        /// <summary>
        /// 显示提示
        /// </summary>
        /// <param name="message"></param>
        private void ShowTip(string message)
        {
            // The tip is not shown here; it is published as a ShowTipEvent carrying a
            // TipWindowViewModel, and whatever subscribes to that event displays it.
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = message
            });
        }

        public override void LoadParams(QueryJtParamResultModel param)
        {
            // An as cast, so a result of another parameter type becomes null and is dropped by the
            // next check instead of throwing.
            var temp = param as GanDsmJtParamResultModel;
            if (temp?.DsmParams == null)
                return;
            // Only the first usable result is applied; later calls leave CurrentData and any user
            // edits alone. The flag is set after the null check, so an empty result does not block
            // a later real one.
            if (HasLoaded)
            {
                return;
            }
            HasLoaded = true;
            _devId = param.DevId;
            CurrentData.DiffMemberClone(temp.DsmParams);
            // The snapshot is taken from CurrentData after it has been filled, so what OnRefresh
            // brings back is the loaded values, not the model's initial state.
            _defaultConfig.MemberClone(CurrentData);
        }

        public override void OnRefresh()
        {
            // Writes into the existing CurrentData instead of replacing it; before any load,
            // _defaultConfig is still a newly constructed model.
            CurrentData.MemberClone(_defaultConfig);
        }

        public override void OnSave()
        {
            SaveToDevice(new List<string> {_devId});
        }
        public override void OnSaveToMultiDevice()
        {
            // Nothing is saved here. The picker is asked to run with IsSupportCheck and
            // IsOnlyShowOnline set, and the save happens only when it invokes SaveToMultiDevice
            // with the chosen nodes.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
            {                                                                                                                                                                                                                    
                IsSupportCheck = true,                                                                                                                                                                                            
                IsOnlyShowOnline = true,                                                                                                                                                                                          
                Callback = SaveToMultiDevice                                                                                                                                                                                      
            });
        }

        //保存到多台设备
        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            // Each picked node's NodeId is used as the device id for the request.
            var devs = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devs);
        }

        //保存到设备
        private void SaveToDevice(List<string> devs)
        {
            // base.OnSave runs first. Every exit below sets IsBusy back to false: here for an
            // empty or null list, otherwise in one of the request callbacks.
            base.OnSave();
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }
            // Ids are joined with commas and Trim(',') strips the trailing one: for ids A and B
            // the builder holds "A,B," and DevIds becomes "A,B".
            var devIds = new StringBuilder();
            devs.ForEach(dev => devIds.Append(dev + ","));
            var data = new SetDevParamRequestModel<SetGanDsmParamsModel>
            {
                Cmd = "commonSetJT808Properties",
                DevIds = devIds.ToString().Trim(','),
                Params = new SetGanDsmParamsModel()
            };
            // Params starts as a new model, and its DsmParams part is filled from CurrentData just
            // before sending, so every edit made up to this call is included.
            data.Params.DsmParams.DiffMemberClone(CurrentData);
            // The first callback receives the reply text p; the second takes no argument.
            _jt808NetService.WebSocketRequest(data, p =>
            {
                IsBusy = false;
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                // Success needs both a non-null deserialized result and ErrorCode 0; a null result
                // or any other code shows the failure tip.
                if (result!=null && result.ErrorCode==0)
                {
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
                }
            }, () =>
            {
                // On this failure path IsBusy is cleared here, as in the reply handler.
                IsBusy = false;
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            });
        }
    }
}
