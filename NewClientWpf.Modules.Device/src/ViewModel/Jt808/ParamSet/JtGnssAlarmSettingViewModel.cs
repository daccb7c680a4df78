/*
 * Drives a parameter page for a GNSS alarm block: it loads the block from one device's query
 * result into CurrentData, offers fixed option lists for the editable codes, and sends the edited
 * block to one or several devices. The first usable LoadParams call also stores a copy in
 * _defaultConfig, and OnRefresh copies that back to undo edits. Saving to one device uses the id
 * recorded at load time. Saving to several publishes a device-picker event that later calls
 * SaveToMultiDevice. Both routes finish in SaveToDevice, which sends a commonSetJT808Properties
 * request and publishes a success or failure tip.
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
    public class JtGnssAlarmSettingViewModel : JtParamSetBaseViewModel
    {
        private readonly IJt808NetService _jt808NetService = null;
        private readonly IEventAggregator _eventAggregator = null;
        /// <summary>
        /// Holds "255" (byte.MaxValue as text), the Value given to the final entry of each option
        /// list.
        /// </summary>
        private readonly string _byteMaxString = null;

        /// <summary>
        /// Set by LoadParams from the accepted result and used by OnSave; it is null before any
        /// load.
        /// </summary>
        private string _devId = null;
        /// <summary>
        /// Copy of the loaded values. Only LoadParams writes to it, and OnRefresh reads from it.
        /// </summary>
        private JtGnssAlarmModel _defaultConfig = null;
        /// <summary>
        /// The constructor creates this instance, and the class writes into it afterwards instead
        /// of swapping it, so references held elsewhere stay on the same object.
        /// </summary>
        public JtGnssAlarmModel CurrentData { get; private set; }
        public List<KeyValueModel> AlarmPromptVolumeDataSource { get; private set; }
        public List<KeyValueModel> VideoRecordResolutionDataSource { get; private set; }
        public List<KeyValueModel> TakePhotoResolutionDataSource { get; private set; }        

        //构造方法
        public JtGnssAlarmSettingViewModel()
        {
            // Has to precede InitDataSource, which reads this field for the last entry of every
            // list.
            _byteMaxString = byte.MaxValue.ToString();
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _defaultConfig = new JtGnssAlarmModel();
            CurrentData = new JtGnssAlarmModel();
            InitDataSource();
        }
        /// <summary>
        /// 初始化数据源
        /// </summary>
        private void InitDataSource()
        {
            AlarmPromptVolumeDataSource = new List<KeyValueModel>();
            // Nine volume entries, 0 through 8, with matching Name and Value, then the 255 entry,
            // ten items in total.
            for (int i = 0; i < 9; i++)
            {
                AlarmPromptVolumeDataSource.Add(new KeyValueModel { Name = i.ToString(), Value = i.ToString() });
            }
            AlarmPromptVolumeDataSource.Add(new KeyValueModel {Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString});

            // Codes 1 to 6 named by pixel size, with no entry for 0, then the 255 entry.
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
            // Seven named formats on codes 1 to 7, then 255, in the same layout as the photo list.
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
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = message
            });
        }

        public override void LoadParams(QueryJtParamResultModel param)
        {
            // A result of another parameter type casts to null, and the next check then returns
            // without changing anything.
            var temp = param as GnssAlarmJtParamResultModel;
            if (temp?.GnssAlarmParams == null)
                return;
            // Later results are ignored once one has been accepted. The null check comes first, so
            // an empty result does not set HasLoaded.
            if (HasLoaded)
            {
                return;
            }
            HasLoaded = true;
            _devId = param.DevId;
            CurrentData.DiffMemberClone(temp.GnssAlarmParams);
            // Taken after CurrentData is filled, so the snapshot matches what was loaded.
            _defaultConfig.MemberClone(CurrentData);
        }

        public override void OnRefresh()
        {
            // Restores the loaded snapshot into the same CurrentData object.
            CurrentData.MemberClone(_defaultConfig);
        }

        public override void OnSave()
        {
            SaveToDevice(new List<string> { _devId });
        }
        public override void OnSaveToMultiDevice()
        {
            // Only opens the picker, limited by IsOnlyShowOnline and with IsSupportCheck set; the
            // save runs when the picker calls SaveToMultiDevice.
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
            // The device ids sent are the picked nodes' NodeId values.
            var devs = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devs);
        }

        //保存到设备
        private void SaveToDevice(List<string> devs)
        {
            // IsBusy is cleared on every path after this call: at the empty-list return or in
            // either request callback.
            base.OnSave();
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }
            // A trailing comma follows each id and Trim(',') removes it, so ids X and Y become
            // "X,Y".
            var devIds = new StringBuilder();
            devs.ForEach(dev => devIds.Append(dev + ","));
            var data = new SetDevParamRequestModel<SetGnssAlarmParamsModel>
            {
                Cmd = "commonSetJT808Properties",
                DevIds = devIds.ToString().Trim(','),
                Params = new SetGnssAlarmParamsModel()
            };
            // Only the GnssAlarm part of the new Params model is filled from CurrentData, at send
            // time.
            data.Params.GnssAlarm.DiffMemberClone(CurrentData);
            _jt808NetService.WebSocketRequest(data, p =>
            {
                IsBusy = false;
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                // A save counts as done only if the reply deserializes to a non-null result with
                // ErrorCode 0.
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
                // This handler clears IsBusy and shows the failure notice.
                IsBusy = false;
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            });
        }
    }
}
