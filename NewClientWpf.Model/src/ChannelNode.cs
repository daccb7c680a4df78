using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    /// <summary>
    /// A channel node of the vehicle tree, below its VehicleNode.
    /// </summary>
    public class ChannelNode : DeviceNode
    {
        private uint _channelIndex;
        public uint ChannelIndex { get => _channelIndex; set => Set(() => ChannelIndex, ref _channelIndex, value); }
        private bool _isPrivacy;
        public bool IsPrivacy { get => _isPrivacy; set => Set(() => IsPrivacy, ref _isPrivacy, value); }
        private bool _isMonitor;
        /// <summary>Preview of the channel is running.</summary>
        public bool IsMonitor { get => _isMonitor; set => Set(() => IsMonitor, ref _isMonitor, value); }
        private bool _isPlayView;
        public bool IsPlayView { get => _isPlayView; set => Set(() => IsPlayView, ref _isPlayView, value); }
        private bool _isPreviewMainChannelOpen;
        public bool IsPreviewMainChannelOpen { get => _isPreviewMainChannelOpen; set => Set(() => IsPreviewMainChannelOpen, ref _isPreviewMainChannelOpen, value); }
        private bool _isPreviewSubChannelOpen;
        public bool IsPreviewSubChannelOpen { get => _isPreviewSubChannelOpen; set => Set(() => IsPreviewSubChannelOpen, ref _isPreviewSubChannelOpen, value); }
        private int _recordHandle;
        public int RecordHandle { get => _recordHandle; set => Set(() => RecordHandle, ref _recordHandle, value); }
    }
}
