/*
 * Lets the user edit a device's JT/T 1076 audio/video channel table, load it from a queried
 * parameter result, restore it, and write it back to one or several devices over the JT808 network
 * service. LoadParams turns the three per-type setting lists into one list of Jt1076Channel
 * objects sorted by channel number, and keeps member copies in _defaultConfig for OnRefresh. While
 * editing, the two commands keep each channel's type choices, the per-type counts and the PTZ
 * flags consistent. SaveToDevice regroups the channels by ChannelType into a "setAvChannel"
 * request and reports the device's answer through tip events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using log4net;
using NewClientWpf.Apis;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Modules.Device.Model.Jt808;
using NewClientWpf.Modules.Device.View.Jt808.ParamSet;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    /// <summary>
    /// Channel type codes used throughout are 0 for audio/video, 1 for audio only and 2 for video
    /// only, matching the Value strings of _channelTypesDataSourceCache.
    /// </summary>
    public class Jt1076AvChannelViewModel : JtParamSetBaseViewModel
    {

        /// <summary>
        /// Both services are resolved from the service locator when the instance is constructed, so
        /// a container must already be configured by then.
        /// </summary>
        private readonly IJt808NetService _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();

        private readonly IEventAggregator _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

        /// <summary>
        /// Set only by LoadParams and used by OnSave as the single target device.
        /// </summary>
        private string _devId;

        /// <summary>
        /// 默认配置
        /// </summary>
        private readonly Jt1076AvChannelModel _defaultConfig;


        public Jt1076AvChannelModel CurrentData { get; private set; }

        /// <summary>
        /// 逻辑通道数据源
        /// </summary>
        public List<KeyValueModel> LogicalChannelsDataSource { get; private set; }


        /// <summary>
        /// 当前选中的逻辑通道
        /// </summary>
        private Jt1076Channel _selectedJt1076Channel;


        /// <summary>
        /// 当前选中的逻辑通道
        /// </summary>
        public Jt1076Channel SelectedJt1076Channel
        {
            get => _selectedJt1076Channel;
            set => Set(() => SelectedJt1076Channel, ref _selectedJt1076Channel, value);
        }

        /// <summary>
        /// 逻辑通道发生变更
        /// </summary>
        public ICommand LogicalChannelChangedCommand { get; private set; }

        /// <summary>
        /// 通道类型发生变更
        /// </summary>
        public ICommand ChannelTypeChangedCommand { get; private set; }


        /// <summary>
        /// InitDataSource fills _channelTypesDataSourceCache, which UpdateChannelTypeInfo hands to
        /// any channel outside logical channels 1, 33, 36 and 37, so it must run before any load or
        /// command call.
        /// </summary>
        public Jt1076AvChannelViewModel()
        {
            _defaultConfig = new Jt1076AvChannelModel();
            CurrentData = new Jt1076AvChannelModel();
            InitCommand();
            InitDataSource();
        }

        private void InitCommand()
        {
            ChannelTypeChangedCommand = new DelegateCommand<Jt1076Channel>(OnChannelTypeChanged);
            LogicalChannelChangedCommand = new DelegateCommand<Jt1076Channel>(OnLogicalChannelChanged);
        }

        /// <summary>
        /// A new logical channel can narrow or widen the allowed channel types, so the type list
        /// and value are rebuilt for that channel.
        /// </summary>
        private void OnLogicalChannelChanged(Jt1076Channel channel)
        {
            UpdateChannelTypeInfo(channel);
        }

        /// <summary>
        /// 根据逻辑通道类型获取通道类型的数据源
        /// </summary>
        /// <param name="channel">通道信息</param>
        private void UpdateChannelTypeInfo(Jt1076Channel channel)
        {
            // Logical channel 1 allows only audio/video (0), while 33, 36 and 37 allow only audio
            // (1), and every other number gets all three types.
            switch (channel.LogicalChannel)
            {
                case 1:
                    channel.SetChannelTypesDataSource(new List<KeyValueModel>() { new KeyValueModel() { Name = ResourceHelper.FindKey("Jt1076ChannelTypeAv"), Value = "0" } });
                    channel.ChannelType = 0;
                    channel.ChannelType = 0;
                    break;
                case 33:
                case 36:
                case 37:
                    channel.SetChannelTypesDataSource(new List<KeyValueModel>() { new KeyValueModel() { Name = ResourceHelper.FindKey("Jt1076ChannelTypeAudio"), Value = "1" } });
                    // The value is written as 0 before 1, so the final assignment always changes
                    // ChannelType away from a different value.
                    channel.ChannelType = 0;
                    channel.ChannelType = 1;
                    break;
                default:
                    {
                        // The shared cache list is passed to every such channel, so all of them
                        // hold the same list instance.
                        channel.SetChannelTypesDataSource(_channelTypesDataSourceCache);
                        var newValue = channel.ChannelType;

                        // The current value is stepped down by one and then written back, so the
                        // final assignment always differs from the value just before it; a channel
                        // of type 2 goes 2, 1, 2, and one of type 0 briefly holds -1.
                        channel.ChannelType = channel.ChannelType - 1;
                        channel.ChannelType = newValue;
                    }
                    break;
            }
        }


        private List<KeyValueModel> _channelTypesDataSourceCache;

        /// <summary>
        /// Recounts every type over all channels rather than adjusting by one, so the totals stay
        /// right whichever channel changed; types [0, 0, 1, 2] give AvChannel 2, AudioChannel 1 and
        /// VideoChannel 1.
        /// </summary>
        private void OnChannelTypeChanged(Jt1076Channel ch)
        {
            CurrentData.AvChannel = CurrentData.Channels.Count(c => c.ChannelType == 0);
            CurrentData.AudioChannel = CurrentData.Channels.Count(c => c.ChannelType == 1);
            CurrentData.VideoChannel = CurrentData.Channels.Count(c => c.ChannelType == 2);

            // An audio-only channel can have no PTZ, so it is disconnected and PTZ editing is
            // disabled for it; any other type re-enables editing but leaves PtzConnected as it
            // was.
            if (ch.ChannelType == 1)
                ch.PtzConnected = false;
            ch.EnablePtz = ch.ChannelType != 1;
        }

        private void InitDataSource()
        {
            //内存加载完，初始化数据源
            _channelTypesDataSourceCache = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("Jt1076ChannelTypeAv"),Value = "0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Jt1076ChannelTypeAudio"),Value = "1"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Jt1076ChannelTypeVideo"),Value = "2"},

            };

            // Values 33, 36 and 37 reuse the display names of 1, 4 and 5; they are the logical
            // channels that UpdateChannelTypeInfo limits to audio only.
            LogicalChannelsDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("Jt1076LogicalChannelTypeDriver"),Value = "1"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Jt1076LogicalChannelTypeFront"),Value = "2"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Jt1076LogicalChannelTypeFrontDoor"),Value = "3"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Jt1076LogicalChannelTypeHead"),Value = "4"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Jt1076LogicalChannelTypeBack"),Value = "5"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Jt1076LogicalChannelTypeBackDoor"),Value = "6"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Jt1076LogicalChannelTypeLuggage"),Value = "7"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Jt1076LogicalChannelTypeLeft"),Value = "8"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Jt1076LogicalChannelTypeRight"),Value = "9"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Jt1076LogicalChannelTypeDirectBack"),Value = "10"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Jt1076LogicalChannelTypeMiddle"),Value = "11"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Jt1076LogicalChannelTypeMiddleDoor"),Value = "12"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Jt1076LogicalChannelTypeDriverSeatDoor"),Value = "13"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Jt1076LogicalChannelTypeDriver"),Value = "33"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Jt1076LogicalChannelTypeHead"),Value = "36"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Jt1076LogicalChannelTypeBack"),Value = "37"},

            };
        }

        /// <summary>
        /// Tips are shown by publishing a ShowTipEvent rather than by opening a window here.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = message });
        }


        public override void LoadParams(QueryJtParamResultModel param)
        {
            // Loads only once per instance: HasLoaded is set before any channel is built, and
            // later calls return at once, as does a call with no channel detail.
            if (param?.Data.AvChannelDetail == null || HasLoaded)
            {
                return;
            }
            HasLoaded = true;

            //加载音视频通道信息
            var channels = new List<Jt1076Channel>();

            _devId = param.DevId;

            // The counts first come straight from the device's reply and are recomputed from the
            // channels only after a type change or a refresh.
            CurrentData.AvChannel = param.Data.AvChannelDefine.AvChannel;
            CurrentData.AudioChannel = param.Data.AvChannelDefine.AudioChannel;
            CurrentData.VideoChannel = param.Data.AvChannelDefine.VideoChannel;

            param.Data.AvChannelDefine.AvChannelSettings?.ForEach(c =>
            {
                var tempChannel = new Jt1076Channel()
                {
                    LogicalChannel = c.LogicalChannel,
                    Channel = c.Channel,
                    ChannelType = c.ChannelType,
                    PtzConnected = c.PtzConnected == 1,
                };
                channels.Add(tempChannel);
            });

            // Audio-only channels start with PTZ editing disabled, as OnChannelTypeChanged would
            // set them.
            param.Data.AvChannelDefine.AudioChannelSettings?.ForEach(c =>
            {
                var tempChannel = new Jt1076Channel()
                {
                    LogicalChannel = c.LogicalChannel,
                    Channel = c.Channel,
                    ChannelType = c.ChannelType,
                    PtzConnected = c.PtzConnected == 1,
                    EnablePtz = false
                };
                channels.Add(tempChannel);
            });

            param.Data.AvChannelDefine.VideoChannelSettings?.ForEach(c =>
            {
                var tempChannel = new Jt1076Channel()
                {
                    LogicalChannel = c.LogicalChannel,
                    Channel = c.Channel,
                    ChannelType = c.ChannelType,
                    PtzConnected = c.PtzConnected == 1,
                };
                channels.Add(tempChannel);
            });

            //加载完数据，格式化通道类型集合
            channels.ForEach((c) =>
            {
                // Each channel gets the type list allowed by its logical channel before it is
                // shown.
                UpdateChannelTypeInfo(c);
            });

            // The three lists are merged and sorted by physical channel number, so the table no
            // longer groups by type.
            CurrentData.Channels.AddRange(channels.OrderBy(c => c.Channel));

            // Member copies are stored, so edits to CurrentData do not alter the snapshot that
            // OnRefresh restores.
            CurrentData.Channels.ToList().ForEach(c =>
            {
                var newChannel = new Jt1076Channel();
                newChannel.MemberClone(c);
                _defaultConfig.Channels.Add(newChannel);
            });
        }

        /// <summary>
        /// Restores copies, not the stored objects themselves, so the defaults stay intact for
        /// later restores. The per-type counts are recomputed from the restored channels.
        /// </summary>
        public override void OnRefresh()
        {
            CurrentData.Channels.Clear();
            _defaultConfig.Channels.ToList().ForEach((c =>
            {
                var channel = new Jt1076Channel();
                channel.MemberClone(c);
                CurrentData.Channels.Add(channel);
            }));
            CurrentData.AvChannel = CurrentData.Channels.Count(c => c.ChannelType == 0);
            CurrentData.AudioChannel = CurrentData.Channels.Count(c => c.ChannelType == 1);
            CurrentData.VideoChannel = CurrentData.Channels.Count(c => c.ChannelType == 2);
        }




        public override void OnSave()
        {
            SaveToDevice(new List<string>() { _devId });
        }


        /// <summary>
        /// The device picker offers only online devices with checkboxes, and SaveToMultiDevice runs
        /// with the chosen nodes as its callback.
        /// </summary>
        public override void OnSaveToMultiDevice()
        {
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam()
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = true,
                Callback = SaveToMultiDevice
            });
        }

        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            // Each selected node's NodeId is used as the device id.
            var ids = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(ids);
        }

        /// <summary>
        /// IsBusy is cleared on every exit path: the early return for a null or empty list, the
        /// response callback and the failure callback.
        /// </summary>
        private void SaveToDevice(List<string> devs)
        {
            base.OnSave();
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }

            // Ids are joined with a trailing comma, which Trim removes; ["a", "b"] becomes "a,b,",
            // then "a,b".
            var devIds = new System.Text.StringBuilder();
            devs.ForEach((dev =>
            {
                devIds.Append(dev + ",");
            }));

            // The totals sent are the CurrentData counts as they stand, not recounted here.
            var requestParams = new SetDevParamRequestModel<AvChannelDefineModel>
            {
                Cmd = "setAvChannel",
                DevIds = devIds.ToString().Trim(','),
                Params = new AvChannelDefineModel()
                {
                    AvChannel = CurrentData.AvChannel,
                    AudioChannel = CurrentData.AudioChannel,
                    VideoChannel = CurrentData.VideoChannel,
                }
            };

            //获取普通通道集合
            if (CurrentData.Channels.Count(c => c.ChannelType == 0) > 0)
            {
                requestParams.Params.AvChannelSettings = CurrentData.Channels.Where(ch => ch.ChannelType == 0).Select((c =>
                {
                    return new AvChannelModel()
                    {
                        LogicalChannel = c.LogicalChannel,
                        Channel = c.Channel,
                        ChannelType = c.ChannelType,
                        PtzConnected = c.PtzConnected ? 1 : 0
                    };
                })).ToList();
            }

            //获取纯音频通道集合
            if (CurrentData.Channels.Count(c => c.ChannelType == 1) > 0)
            {
                requestParams.Params.AudioChannelSettings = CurrentData.Channels.Where(ch => ch.ChannelType == 1).Select((c =>
                {
                    return new AvChannelModel()
                    {
                        LogicalChannel = c.LogicalChannel,
                        Channel = c.Channel,
                        ChannelType = c.ChannelType,
                        PtzConnected = c.PtzConnected ? 1 : 0
                    };
                })).ToList();
            }

            //获取纯视频通道集合
            if (CurrentData.Channels.Count(c => c.ChannelType == 2) > 0)
            {
                requestParams.Params.VideoChannelSettings = CurrentData.Channels.Where(ch => ch.ChannelType == 2).Select((c =>
                {
                    return new AvChannelModel()
                    {
                        LogicalChannel = c.LogicalChannel,
                        Channel = c.Channel,
                        ChannelType = c.ChannelType,
                        PtzConnected = c.PtzConnected ? 1 : 0
                    };
                })).ToList();
            }

            _jt808NetService.WebSocketRequest(requestParams, (p) =>
            {
                IsBusy = false;
                var tempResponse = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                // Success needs a reply that deserializes and has ErrorCode 0; an unparsable reply
                // is reported as a failed save.
                if (tempResponse != null && tempResponse.ErrorCode == 0)
                {
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
                }
            }, () =>
            {
                // The failure callback also resets IsBusy.
                IsBusy = false;
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, 30000u);
        }
    }
}
