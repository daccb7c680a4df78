using System.Collections.ObjectModel;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    /// <summary>
    /// A group of the video polling list, or a channel in it (IsChannel); the channels of a group
    /// are played in turn every TimeInterval seconds.
    /// </summary>
    public class PollingGroupModel : ObservableBase
    {
        private string _name;
        public string Name { get => _name; set => Set(() => Name, ref _name, value); }
        private string _text;
        public string Text { get => _text; set => Set(() => Text, ref _text, value); }
        private string _groupText;
        public string GroupText { get => _groupText; set => Set(() => GroupText, ref _groupText, value); }
        private string _icon;
        public string Icon { get => _icon; set => Set(() => Icon, ref _icon, value); }
        private bool _isChannel;
        public bool IsChannel { get => _isChannel; set => Set(() => IsChannel, ref _isChannel, value); }
        private string _devID;
        public string DevID { get => _devID; set => Set(() => DevID, ref _devID, value); }
        private uint _channelID;
        public uint ChannelID { get => _channelID; set => Set(() => ChannelID, ref _channelID, value); }
        private string _timeInterval;
        public string TimeInterval { get => _timeInterval; set => Set(() => TimeInterval, ref _timeInterval, value); }
        private int _nextIndex;
        public int NextIndex { get => _nextIndex; set => Set(() => NextIndex, ref _nextIndex, value); }
        private bool _isBegin;
        public bool IsBegin { get => _isBegin; set => Set(() => IsBegin, ref _isBegin, value); }
        private ObservableCollection<PollingGroupModel> _childs = new ObservableCollection<PollingGroupModel>();
        public ObservableCollection<PollingGroupModel> Childs { get => _childs; set => Set(() => Childs, ref _childs, value); }
    }
}
