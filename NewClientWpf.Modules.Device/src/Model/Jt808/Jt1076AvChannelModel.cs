/*
 * Models the audio/video channel layout of a device. It has three channel counts plus a collection
 * of per-channel entries, and each entry carries a physical and a logical channel number, a
 * channel type and two PTZ flags. Each channel also owns its own list of key/value choices for its
 * type. SetChannelTypesDataSource refills that list in place rather than replacing it. Both
 * collections are created in the constructors, so a freshly built model never exposes a null
 * Channels or ChannelTypesDataSource.
 */
using NewClientWpf.Infrastructure;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    /// <summary>
    /// 音视频通道
    /// </summary>
    public class Jt1076AvChannelModel : ObservableBase
    {
        public Jt1076AvChannelModel()
        {
            // Creating the collection here lets callers add channels straight away. Replacing
            // Channels later goes through a plain auto-property, not through Set.
            Channels = new ObservableCollection<Jt1076Channel>();
        }
        private int _avChannel;
        /// <summary>
        /// 必须通道个数
        /// </summary>
        public int AvChannel
        {
            get { return _avChannel; }
            set { Set(() => AvChannel, ref _avChannel, value); }
        }

        private int _audioChannel;
        /// <summary>
        /// 单音频通道个数
        /// </summary>
        public int AudioChannel
        {
            get { return _audioChannel; }
            set { Set(() => AudioChannel, ref _audioChannel, value); }
        }

        private int _videoChannel;
        /// <summary>
        /// 单视频通道个数
        /// </summary>
        public int VideoChannel
        {
            get { return _videoChannel; }
            set { Set(() => VideoChannel, ref _videoChannel, value); }
        }

        /// <summary>
        /// Unlike the count properties, this setter does not call Set, so assigning a new
        /// collection is a bare field write.
        /// </summary>
        public ObservableCollection<Jt1076Channel> Channels { get; set; }
    }

    public class Jt1076Channel : ObservableBase
    {
        public Jt1076Channel()
        {
            // PTZ configuration starts enabled, while PtzConnected keeps its default of false.
            EnablePtz = true;
            // The backing field is assigned directly, so Set is not called during construction for
            // the data source.
            _channelTypesDataSource = new ObservableCollection<NewClientWpf.Model.KeyValueModel>();
        }
        private int _channel;
        /// <summary>
        /// 物理通道号
        /// </summary>
        public int Channel
        {
            get { return _channel; }
            set { Set(() => Channel, ref _channel, value); }
        }

        private int _logicalChannel;
        /// <summary>
        /// 逻辑通道号
        /// </summary>
        public int LogicalChannel
        {
            get { return _logicalChannel; }
            set { Set(() => LogicalChannel, ref _logicalChannel, value); }
        }

        private int _channelType;
        /// <summary>
        /// 通道类型
        /// </summary>
        public int ChannelType
        {
            get { return _channelType; }
            set { Set(() => ChannelType, ref _channelType, value); }
        }

        private bool _ptzConnected;
        /// <summary>
        /// PTZ云台父控制器已连接
        /// </summary>
        public bool PtzConnected
        {
            get { return _ptzConnected; }
            set { Set(() => PtzConnected, ref _ptzConnected, value); }
        }

        private bool _enablePtz;
        /// <summary>
        /// 可设置PTZ云台
        /// </summary>
        public bool EnablePtz
        {
            get { return _enablePtz; }
            set { Set(() => EnablePtz, ref _enablePtz, value); }
        }

        private ObservableCollection<NewClientWpf.Model.KeyValueModel> _channelTypesDataSource;
        /// <summary>
        /// 通道类型数据源
        /// </summary>
        public ObservableCollection<NewClientWpf.Model.KeyValueModel> ChannelTypesDataSource
        {
            get { return _channelTypesDataSource; }
            set { Set(() => ChannelTypesDataSource, ref _channelTypesDataSource, value); }
        }

        /// <summary>
        /// Refills the existing ChannelTypesDataSource instance instead of assigning a new one, so
        /// anything holding that collection sees the new items. Given [a, b, a], the collection
        /// ends as exactly a, b, a, keeping duplicates and order. An empty list leaves it empty. A
        /// null list throws when ForEach is called, after Clear has already run.
        /// </summary>
        public void SetChannelTypesDataSource(List<NewClientWpf.Model.KeyValueModel> items)
        {
            ChannelTypesDataSource.Clear();
            items.ForEach(model =>
            {
                ChannelTypesDataSource.Add(model);
            });
        }
    }
}
