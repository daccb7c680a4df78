/*
 * Edits the per-channel audio and video settings of a device, shown as an editable Channels list
 * with a selected index, and sends every channel back in one request. LoadParams turns each
 * ChannelSettings entry of the query result into a flat Jt1076VideoChannelModel, numbering
 * channels from 1, and keeps separate copies of them in _defaultConfig. OnRefresh rebuilds
 * Channels from fresh copies of that backup, so edits made after a refresh do not reach it.
 * SaveToDevice reverses the mapping, nesting the OSD fields again, and sends a setVideoChannel
 * request to the current device or to the devices chosen in the picker.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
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
    public class Jt1076VideoChannelViewModel : JtParamSetBaseViewModel
    {
        private readonly IJt808NetService _jt808NetService;
        private readonly IEventAggregator _eventAggregator;
        private string _devId;

        /// <summary>
        /// Holds model objects separate from those in Channels, in load order; entries are added
        /// only by LoadParams, which fills it once.
        /// </summary>
        public List<Jt1076VideoChannelModel> _defaultConfig;
        public ObservableCollection<Jt1076VideoChannelModel> Channels { get; private set; }

        /// <summary>
        /// 编码方式
        /// </summary>
        public List<KeyValueModel> EncodingDataSource { get; private set; }

        /// <summary>
        /// 分辨率
        /// </summary>
        public List<KeyValueModel> ResolutionDataSource { get; private set; }

        private int _selectIndex;

        /// <summary>
        /// Index into Channels; -1 until LoadParams finds at least one channel, then 0.
        /// </summary>
        public int SelectIndex
        {
            get { return _selectIndex; }
            set { Set(() => SelectIndex, ref _selectIndex, value); }
        }

        public Jt1076VideoChannelViewModel()
        {
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _defaultConfig = new List<Jt1076VideoChannelModel>();
            Channels = new ObservableCollection<Jt1076VideoChannelModel>();
            SelectIndex = -1;
            InitDataSource();
        }

        private void InitDataSource()
        {
            // Encoding choices: display names come from resources, and values are the strings "0"
            // to "2".
            EncodingDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("EncodingCbr"),
                    Value = "0"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("EncodingVbr"),
                    Value = "1"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("EncodingAbr"),
                    Value = "2"
                }
            };
            // Resolution choices use fixed names, with values "0" to "6" in list order.
            ResolutionDataSource = new List<KeyValueModel>
             {
                 new KeyValueModel{Name="QCIF",Value="0"},
                 new KeyValueModel{Name="CIF",Value="1"},
                 new KeyValueModel{Name="WCIF",Value="2"},
                 new KeyValueModel{Name="D1",Value="3"},
                 new KeyValueModel{Name="WD1",Value="4"},
                 new KeyValueModel{Name="720P",Value="5"},
                 new KeyValueModel{Name="1080P",Value="6"}
             };
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = message
            });
        }

        public override void LoadParams(QueryJtParamResultModel param)
        {
            // Applied only once per instance; after HasLoaded is set, later results are ignored,
            // so Channels is never filled twice.
            if (param?.Data.AvChannelDetail == null || HasLoaded) return;
            HasLoaded = true;
            _devId = param.DevId;
            // i numbers the channels from 1 in list order and is also the display name, whatever
            // the device reports: three settings give logical channels 1, 2 and 3, named "1", "2"
            // and "3".
            var i = 1;
            param.Data.AvChannelDetail.ChannelSettings.ForEach(c =>
            {
                // Flattens the nested Osd block and the real-time and stored stream settings into
                // one model per channel.
                var model = new Jt1076VideoChannelModel
                {
                    LogicalChannel = i,
                    ChannelName = i.ToString(),
                    Channel = c.Osd.Channel,
                    DrivingTime = c.Osd.DrivingTime,
                    VssSpeed = c.Osd.VssSpeed,
                    GnssSpeed = c.Osd.GnssSpeed,
                    OsdDateTime = c.Osd.DateTime,
                    Plate = c.Osd.Plate,
                    Position = c.Osd.Position,

                    RealStreamBitRate = c.RealStreamBitRate,
                    RealStreamEncodingMode = c.RealStreamEncodingMode,//编码方式
                    RealStreamFrameRate = c.RealStreamFrameRate,
                    RealStreamKeyFrameCount = c.RealStreamKeyFrameCount,
                    RealStreamResolution = c.RealStreamResolution,

                    StoredStreamBitRate = c.StoredStreamBitRate,
                    StoredStreamEncodingMode = c.StoredStreamEncodingMode,
                    StoredStreamFrameRate = c.StoredStreamFrameRate,
                    StoredStreamKeyFrameCount = c.StoredStreamKeyFrameCount,
                    StoredStreamResolution = c.StoredStreamResolution,
                };
                Channels.Add(model);
                i++;
            });
            // With no channels, SelectIndex stays at -1.
            if (Channels.Any())
            {
                SelectIndex = 0;
            }
            //备份配置
            Channels.ToList().ForEach(c =>
            {
                // Each backup entry is a new model filled by MemberClone, so edits to Channels
                // leave the backup unchanged.
                var m = new Jt1076VideoChannelModel();
                m.MemberClone(c);
                _defaultConfig.Add(m);
            });

        }

        public override void OnRefresh()
        {
            // Clearing and refilling the collection can disturb a bound selection, so the index is
            // kept and put back; it still points to the same channel because the backup keeps load
            // order.
            var tempIndex = SelectIndex;
            Channels.Clear();
            _defaultConfig.ForEach(c =>
            {
                // Fresh copies again, so the rebuilt Channels never shares objects with
                // _defaultConfig.
                var m = new Jt1076VideoChannelModel();
                m.MemberClone(c);
                Channels.Add(m);
            });
            SelectIndex = tempIndex;
        }

        public override void OnSave()
        {
            SaveToDevice(new List<string>(1) { _devId });
        }

        public override void OnSaveToMultiDevice()
        {
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = true,
                Callback = SaveToMultiDevice
            });
        }

        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            List<string> devs = devices.Select(d => d.NodeId).ToList();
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
            devs.ForEach(dev => devIds.Append(dev + ","));
            // ChannelCount is taken from the list, and ChannelSettings is pre-sized to the same
            // count.
            var request = new SetDevParamRequestModel<AvChannelDetailsModel>
            {
                Cmd = "setVideoChannel",
                DevIds = devIds.ToString().Trim(','),
                Params = new AvChannelDetailsModel
                {
                    ChannelCount = Channels.Count,
                    ChannelSettings = new List<AvSingleVideoChannelModel>(Channels.Count)
                }
            };
            Channels.ToList().ForEach(c =>
            {
                // Rebuilds the nested device shape from each flat model; ChannelName is not sent,
                // only LogicalChannel.
                var model = new AvSingleVideoChannelModel
                {
                    LogicalChannel = c.LogicalChannel,

                    RealStreamBitRate = c.RealStreamBitRate,
                    RealStreamEncodingMode = c.RealStreamEncodingMode,
                    RealStreamFrameRate = c.RealStreamFrameRate,
                    RealStreamKeyFrameCount = c.RealStreamKeyFrameCount,
                    RealStreamResolution = c.RealStreamResolution,

                    StoredStreamBitRate = c.StoredStreamBitRate,
                    StoredStreamEncodingMode = c.StoredStreamEncodingMode,
                    StoredStreamFrameRate = c.StoredStreamFrameRate,
                    StoredStreamKeyFrameCount = c.StoredStreamKeyFrameCount,
                    StoredStreamResolution = c.StoredStreamResolution,

                    Osd = new AvOsdModel
                    {
                        Channel = c.Channel,
                        DrivingTime = c.DrivingTime,
                        VssSpeed = c.VssSpeed,
                        GnssSpeed = c.GnssSpeed,
                        DateTime = c.OsdDateTime,
                        Plate = c.Plate,
                        Position = c.Position
                    }
                };
                request.Params.ChannelSettings.Add(model);
            });
            // Waits 30000 ms. The timeout callback clears IsBusy and shows the failure tip.
            _jt808NetService.WebSocketRequest(request, p =>
            {
                IsBusy = false;
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                // An unparsable response (null) or a non-zero ErrorCode is reported as a failed
                // save.
                if (result != null && result.ErrorCode == 0)
                {
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                    return;
                }
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, () => { IsBusy = false; ShowTip(ResourceHelper.FindKey("SaveFailed")); }, 30000);
        }
    }
}
